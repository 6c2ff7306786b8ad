/*
 * Yieldable handle over a Download. The accessors read through to the download. As an IEnumerator
 * it lets a coroutine wait: MoveNext forwards to the download and Current is always null.
 * DownloadRequestError is a request with no download behind it, already finished and carrying a
 * fixed message.
 */
using System.Collections;

using UnityEngine;

using Belsavel.Core.AssetManagement;

namespace Belsavel.Core
{
    public class DownloadRequest<T> : IEnumerator, IAsyncRequest
        where T: class
    {
        private Download _download;

        #region Accessors

        public virtual string Error
        {
            get { return _download.Error; }
        }

        public virtual T DownloadAsset
        {
            get { return _download.GetAsset<T>(); }
        }

        public virtual bool IsFinished
        {
            get { return _download.IsFinished; }
        }

        public virtual float Progress
        {
            get { return _download.Progress; }
        }
        #endregion // Accessors

        public DownloadRequest( Download download )
        {
            _download = download;
        }

        #region IEnumerator

        public object Current
        {
          get
          {
            return null;
          }
        }

        public virtual bool MoveNext()
        {
            // While this returns true, a coroutine yielding on the request keeps waiting.
            return _download.MoveNext();
        }

        public void Reset()
        {
            // No-op
        }
        #endregion // IEnumerator
    }

    public class DownloadRequestError<T> : DownloadRequest<T>
        where T: class
    {
        private string _errorMessage;

        #region Accessors

        public override string Error
        {
            get { return _errorMessage; }
        }

        public override T DownloadAsset
        {
            get { return null; }
        }

        public override bool IsFinished
        {
            get { return true; }
        }

        public override float Progress
        {
            get { return 1f; }
        }

        #endregion

        public DownloadRequestError( string errorMessage )
            : base( null )
        {
            _errorMessage = errorMessage;
        }

        #region IEnumerator Overrides

        public override bool MoveNext()
        {
            // Returning false ends any coroutine yielding on this request without waiting on a
            // download.
            return false;
        }

        #endregion // IEnumerator Overrides
    }
}
