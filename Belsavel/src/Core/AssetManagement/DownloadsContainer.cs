using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace Belsavel.Core.AssetManagement
{
    /// <summary>
    /// Container that holds and manages all downloads.
    /// It will execute <see cref="MaxActiveDownloads"/> downloads at a time, and will
    /// queue up <see cref="Download"/> downloads as needed.
    /// </summary>
    public class DownloadsContainer : MonoBehaviour
    {
        /// <summary>
        /// Pending is FIFO, so downloads start in the order they were queued.
        /// </summary>
        private Queue<Download> _pendingDownloads = new Queue<Download>();
        private HashSet<Download> _activeDownloads = new HashSet<Download> ();

        /// <summary>
        /// Keyed by URL so that a second request for a URL that is pending or active joins the
        /// existing Download instead of fetching it twice.
        /// </summary>
        private Dictionary<string, Download> _downloads = new Dictionary<string, Download> ();

        public int MaxActiveDownloads
        {
            get;
            set;
        }

        public DownloadRequest<T> QueueDownload<T>( Download download )
            where T : class
        {
            if ( _downloads.ContainsKey ( download.Url ) )
            {
                return new DownloadRequest<T> ( _downloads[ download.Url ] );
            }

            // The entry is removed when processing ends, so the same URL queued later downloads
            // again.
            _downloads [ download.Url ] = download;

            _pendingDownloads.Enqueue ( download );

            return new DownloadRequest<T> ( download );
        }

        public bool StartNextDownload()
        {
            bool downloadStarted = false;

            // Always fill up all active slots as available
            while ( _activeDownloads.Count < MaxActiveDownloads && _pendingDownloads.Count > 0 )
            {
                var nextDownload = _pendingDownloads.Dequeue ();

                StartCoroutine ( ProcessDownload ( nextDownload ) );

                downloadStarted = true;
            }

            // True when at least one download was started by this call.
            return downloadStarted;
        }

        private IEnumerator ProcessDownload( Download download )
        {
            // The slot is taken here, inside the coroutine, which runs synchronously up to its
            // first yield, so the loop in StartNextDownload sees the new count.
            _activeDownloads.Add ( download );

            download.StartRequest ();

            yield return StartCoroutine ( download );

            if ( download.Error != null )
            {
                Debug.LogWarningFormat ( "Download {0} failed:\n{1}", download.Url, download.Error );
            }

            _activeDownloads.Remove ( download );
            // Removed before the next start so a re-queue of this URL is not collapsed into a
            // Download that is about to be disposed.
            _downloads.Remove ( download.Url );

            // Since we're done another one can now be started!
            StartNextDownload ();

            // Frame delay to ensure coroutines get to clean up
            yield return 0;

            // Disposal waits a frame so that requests still waiting on this download can finish
            // reading it first.
            download.Dispose ();
        }
    }
}
