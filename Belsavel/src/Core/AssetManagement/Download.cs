using System;
using System.Collections;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

using UnityEngine;

namespace Belsavel.Core.AssetManagement
{
    /// <summary>
    /// One file fetched over HTTP from <see cref="Url"/>. <see cref="StartRequest"/> begins the
    /// transfer on a worker; as an enumerator it goes on until the transfer has ended, so a
    /// coroutine yields on it. The asset is made from the received bytes when first asked for.
    /// </summary>
    public class Download : IEnumerator, IDisposable
    {
        private static readonly HttpClient s_client = new HttpClient();

        private CancellationTokenSource _cancel;
        private byte[] _bytes;
        private object _asset;
        private long _received;
        private long _length = -1;
        private volatile string _error;
        private volatile bool _isFinished;

        public Download( string url )
        {
            Url = url;
        }

        #region Accessors

        public string Url { get; private set; }

        /// <summary>
        /// Null unless the transfer failed (no answer, or an answer other than 2xx).
        /// </summary>
        public string Error
        {
            get { return _error; }
        }

        public bool IsFinished
        {
            get { return _isFinished; }
        }

        /// <summary>
        /// Received bytes over the announced length; 0 while the length is unknown, 1 when done.
        /// </summary>
        public float Progress
        {
            get
            {
                if ( _isFinished )
                    return 1f;

                long length = Interlocked.Read( ref _length );
                return length > 0 ? (float)Interlocked.Read( ref _received ) / length : 0f;
            }
        }

        /// <summary>
        /// The asset made from the bytes: byte[], string (UTF-8), Texture2D, or what a subclass
        /// makes. Null while running, after an error, or for a type that can't be made.
        /// </summary>
        public T GetAsset<T>() where T : class
        {
            if ( !_isFinished || _error != null )
                return null;

            if ( _asset == null && _bytes != null )
                _asset = MakeAsset( typeof( T ), _bytes );

            return _asset as T;
        }

        #endregion // Accessors

        /// <summary>
        /// Starts the transfer and returns at once; a second call does nothing.
        /// </summary>
        public void StartRequest()
        {
            if ( _cancel != null )
                return;

            _cancel = new CancellationTokenSource();
            CancellationToken token = _cancel.Token;
            Task.Run( () => Fetch( token ) );
        }

        private async Task Fetch( CancellationToken token )
        {
            try
            {
                using ( HttpResponseMessage response = await s_client.GetAsync( Url, HttpCompletionOption.ResponseHeadersRead, token ) )
                {
                    if ( !response.IsSuccessStatusCode )
                    {
                        _error = (int)response.StatusCode + " " + response.ReasonPhrase;
                        return;
                    }

                    Interlocked.Exchange( ref _length, response.Content.Headers.ContentLength ?? -1 );

                    using ( Stream stream = await response.Content.ReadAsStreamAsync( token ) )
                    using ( MemoryStream bytes = new MemoryStream() )
                    {
                        byte[] buffer = new byte[ 81920 ];
                        int count;
                        while ( ( count = await stream.ReadAsync( buffer, 0, buffer.Length, token ) ) > 0 )
                        {
                            bytes.Write( buffer, 0, count );
                            Interlocked.Add( ref _received, count );
                        }
                        _bytes = bytes.ToArray();
                    }
                }
            }
            catch ( Exception e )
            {
                _error = e.Message;
            }
            finally
            {
                _isFinished = true;
            }
        }

        /// <summary>
        /// A Texture2D takes its size from a PNG header; other images come as 8x8, as the engine
        /// gives for data it can't decode.
        /// </summary>
        protected virtual object MakeAsset( Type type, byte[] bytes )
        {
            if ( type == typeof( byte[] ) )
                return bytes;

            if ( type == typeof( string ) )
                return System.Text.Encoding.UTF8.GetString( bytes );

            if ( type == typeof( Texture2D ) )
            {
                bool isPng = bytes.Length >= 24 && bytes[ 1 ] == 'P' && bytes[ 2 ] == 'N' && bytes[ 3 ] == 'G';
                return isPng ? new Texture2D( BigEndian( bytes, 16 ), BigEndian( bytes, 20 ) ) : new Texture2D( 8, 8 );
            }

            return null;
        }

        private static int BigEndian( byte[] bytes, int at )
        {
            return ( bytes[ at ] << 24 ) | ( bytes[ at + 1 ] << 16 ) | ( bytes[ at + 2 ] << 8 ) | bytes[ at + 3 ];
        }

        #region IEnumerator

        public object Current
        {
            get { return null; }
        }

        /// <summary>
        /// True (wait a frame) until the transfer has ended; several coroutines may poll one
        /// Download.
        /// </summary>
        public bool MoveNext()
        {
            return !_isFinished;
        }

        public void Reset()
        {
            // No-op
        }

        #endregion // IEnumerator

        /// <summary>
        /// Stops a transfer still running (it then ends with an error); a finished one keeps its
        /// result for requests that read it late.
        /// </summary>
        public void Dispose()
        {
            if ( _cancel != null )
                _cancel.Cancel();
        }
    }
}
