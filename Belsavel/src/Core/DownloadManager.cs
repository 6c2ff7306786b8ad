/*
 * Singleton front end for asset and bundle downloads. It builds full URLs from BaseUrl, hands each
 * Download to a DownloadsContainer on the same GameObject and returns a DownloadRequest that the
 * caller can yield on. The container runs at most MaxActiveDownloads at once, merges requests for
 * a URL that is already queued or running, and starts the next queued item when one completes.
 * Awake must run first, because it sets up the container that every other method uses.
 */
using System.IO;
using UnityEngine;

using Belsavel.Core.AssetManagement;

namespace Belsavel.Core
{
    /// <summary>
    /// Controls all downloaded assets. Any requests to download new assets
    /// will be delegated out.
    /// </summary>
    /// <seealso cref="Singleton{DownloadManager}" />
    public class DownloadManager : Singleton<DownloadManager>
    {
        /// <summary>
        /// Copied into the container once, in Awake.
        /// </summary>
        private const int kDefaultMaxActiveDownloads = 2;
        private const string kDefaultBaseUrl = "";
        private const int kDefaultVersion = 1;

        private bool _isPaused = false;

        private DownloadsContainer _downloads;

        [SerializeField]
        private string _baseUrl;

        #region Accessors

        public bool IsPaused
        {
            get { return _isPaused; }
        }

        public int MaxActiveDownloads
        {
            get
            {
                return kDefaultMaxActiveDownloads;
            }
        }

        public string ContentUrl
        {
            get
            {
                var config = Initialization.AppConfig.Instance;
                var platformName = DeviceUtils.Instance.OSName;
                string platformHost = string.Empty;

                switch ( config.Environment )
                {
                    case Initialization.AppConfig.BuildEnvironment.QA:
                        platformHost = config.GameName + ".working.qa.content-host.example/images/";
                        break;
                    case Initialization.AppConfig.BuildEnvironment.PROD:
                        platformHost = "static.content-host.example/" + config.GameName + "/images/";
                        break;
                    default:
                        platformHost = config.Host + "/images/";
                        break;
                }

                return "https://" + platformHost + platformName;
            }
        }

        public string BaseUrl
        {
            get
            {
                // An empty or unset value is replaced by ContentUrl on first read and then kept.
                // Assigning an empty string makes the next read compute it again.
                if ( string.IsNullOrEmpty( _baseUrl ) )
                {
                    _baseUrl = ContentUrl;
                }

                return _baseUrl;
            }

            set
            {
                _baseUrl = value;
            }
        }

        #endregion // Accessors

        #region Unity Methods

        private void Awake()
        {
            _downloads = gameObject.GetOrAddComponent<DownloadsContainer>();
            // Fixes the container's concurrency limit at 2.
            _downloads.MaxActiveDownloads = MaxActiveDownloads;
        }

        #endregion // Unity Methods

        #region Multi Asset Downloading

        /// <summary>
        /// The location should be a url that points directly to the file being downloaded.
        /// When <paramref name="useBasePath"/> is set, the location is combined with <see cref="BaseUrl"/>.
        /// </summary>
        /// <param name="fullPathToAsset"></param>
        /// <returns></returns>
        public DownloadRequest<T> DownloadAsset<T>( string fullPathToAsset, bool useBasePath = true ) where T : class
        {
            string fullUrl = fullPathToAsset;

            // With useBasePath false, the given string is used as the whole URL.
            if ( useBasePath )
            {
                fullUrl = Path.Combine( BaseUrl, fullPathToAsset );
            }

            // Only spaces are escaped: 'my file.png' becomes 'my%20file.png', and other characters
            // pass unchanged.
            fullUrl = fullUrl.Replace( " ", "%20" );

            var download = new Download( fullUrl );

            // If the container already holds a download for this URL, the returned request wraps
            // that download, and this new Download object is not queued.
            return QueueDownload<T>( download );
        }

        public DownloadRequest<AssetBundle> DownloadAssetBundle( string fullPathToAssetBundle, int version = kDefaultVersion )
        {
            if ( string.IsNullOrEmpty( fullPathToAssetBundle ) )
            {
                // An empty path yields a request that has already finished with an error, and
                // nothing is queued.
                return new DownloadRequestError<AssetBundle>( "Path is empty" );
            }

            string fullUrl = Path.Combine( BaseUrl, fullPathToAssetBundle);
            fullUrl = fullUrl.Replace( " ", "%20" );

            // The version number goes to AssetBundleDownload. The overload below passes a Hash128
            // instead.
            Download download = new AssetBundleDownload( fullUrl, version );

            return QueueDownload<AssetBundle>( download );
        }

        public DownloadRequest<AssetBundle> DownloadAssetBundle(string fullPathToAssetBundle, Hash128 hash)
        {
            if (string.IsNullOrEmpty(fullPathToAssetBundle)) {
                return new DownloadRequestError<AssetBundle> ("Path is empty");
            }

            string fullUrl = Path.Combine(BaseUrl, fullPathToAssetBundle);
            fullUrl = fullUrl.Replace(" ", "%20");

            Download download = new AssetBundleDownload(fullUrl, hash);

            return QueueDownload<AssetBundle>(download);
        }

        private DownloadRequest<T> QueueDownload<T>( Download download ) where T : class
        {
            DownloadRequest<T> request = _downloads.QueueDownload<T>(download);

            // While paused, queued downloads stay pending until ResumeDownloading calls this
            // again.
            StartNextDownload();

            return request;
        }

        public bool IsAssetBundleDownloaded(string assetBundleName, Hash128 hash){
            // Asks Unity's cache whether this bundle name and hash pair is stored. No download is
            // started.
            return Caching.IsVersionCached(assetBundleName, hash);
        }

        #endregion // Multi Asset Downloading

        #region Management

        /// <summary>
        /// Prohibits starting new downloads.
        /// </summary>
        public void PauseDownloading()
        {
            // Sets the flag that this manager's StartNextDownload checks before asking the
            // container to start queued items.
            _isPaused = true;
        }

        /// <summary>
        /// Starts the next downloads, if not suspended.
        /// </summary>
        public void ResumeDownloading()
        {
            _isPaused = false;
            StartNextDownload();
        }

        private void StartNextDownload()
        {
            if ( IsPaused )
                return;

            _downloads.StartNextDownload();

        }

        #endregion // Management
    }
}
