/*
 * Sets up the native logging library and prepares trackers that write structured rows into it.
 * Awake subscribes to game context updates and runs Initialize, which configures the root and
 * schema categories, the network appender and the schema key lists, builds the track id strings
 * and applies stored priority preferences. RegisterTracker gives a category its priority and a
 * schema digest, then sends that schema to the schema category. GetLogMessage builds native
 * messages prefixed with a track id. Each later context update rebuilds the track ids, and an
 * AppConstants update reapplies and saves fresh preferences.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using Belsavel.Core;
using Belsavel.Core.GameContext;
using Belsavel.Core.AppConstants;
using Belsavel.Core.Initialization;
using System.Text;

namespace Belsavel.S8Log
{
    class S8Logger : Singleton<S8Logger>
    {
        /// <summary>
        /// This category receives one message per registered tracker, listing its column names;
        /// Initialize sets it to INFO without extended info.
        /// </summary>
        private const string CAT_SCHEMA = "com.belsavel.sys.schema";
        private const string NETWORK_APPENDER_NAME = "network";
        private const string CONSOLE_APPENDER_NAME = "console";

        private const string LOG_PREFERENCE_KEY = "logPref";     
        private const string NETWORK_APPENDER_URL_QA = "https://qaclientlog.example";
        private const string NETWORK_APPENDER_URL_PROD = "https://clientlog.example";
        /// <summary>
        /// SetLogEnv joins this to the environment host as host:port.
        /// </summary>
        private const int NETWORK_APPENDER_PORT = 3091;

        private const string CACHED_LOG_PATH = "cached_client_logs";
        public const string CAT_IAP = "com.belsavel.prod.iapv2";
        /// <summary>
        /// These are the last applied preferences, null until a stored or received preference
        /// exists; RegisterTracker treats null as no per-category level.
        /// </summary>
        private TrackingPreferenceMessage _logPref;

        /// <summary>
        /// Trackers are keyed by category name; Dictionary.Add in RegisterTracker throws if the
        /// same category is registered twice.
        /// </summary>
        private Dictionary <string, S8LogTracker> _trackerInstanceMap;
        /// <summary>
        /// These key names precede a tracker's own keys in its schema: ten standard names, and the
        /// extended list adds four device and user names after them.
        /// </summary>
        private List<string> _extendedTrackIdKeys;
        private List<string> _standardTrackIdKeys;
        
        /// <summary>
        /// RefreshTrackId builds these pipe-joined prefixes; the extended one begins with the whole
        /// standard one.
        /// </summary>
        private string _extendedTrackId;
        private string _standardTrackId;
        private S8LogEnv _logEnv;
        private string _hostName;
        /// <summary>
        /// Handle to the network appender created on the root category; SetLogEnv points it at a
        /// host.
        /// </summary>
        private IntPtr _networkAppender;

        [System.Runtime.InteropServices.DllImport("S8Log")]
        private static extern void SetNonRootCategoryPriorities(int priority);

        [System.Runtime.InteropServices.DllImport("S8Log")]
        private static extern IntPtr GetLogMessageWithTrackIdAndSchemaMd5(string trackId, string schemaMd5);
        
        [System.Runtime.InteropServices.DllImport("S8Log")]
        private static extern IntPtr DeleteLogMessage(IntPtr logMessage);
        
        [System.Runtime.InteropServices.DllImport("S8Log")]
        private static extern void AddValueToLogMessage(IntPtr logMessage, string message);
        
        [System.Runtime.InteropServices.DllImport("S8Log")]
        private static extern void SetMessageMd5(IntPtr logMessage, string messageMd5);
        
        [System.Runtime.InteropServices.DllImport("S8Log")]
        private static extern void SetNetworkAppenderUrl(IntPtr networkAppender, string serverUrl);

        
        /// <summary>
        /// Until SetupWithEnvironment is called with QA or Prod, this class gives the network
        /// appender no host.
        /// </summary>
        private void Awake() {
            GameContextController.OnGameContextUpdated += HandleOnGameContextUpdated;
            
            Initialize();
        }

        protected override void OnDestroy() {
            base.OnDestroy();
            GameContextController.OnGameContextUpdated -= HandleOnGameContextUpdated;
        }

        /// <summary>
        /// Track ids are rebuilt on every update because user id, level, payer flag and source come
        /// from UserInfo, which may only become available or change through the context.
        /// </summary>
        private void HandleOnGameContextUpdated(Dictionary<string, object> updatedKeys) {
            RefreshTrackId();

            // Preferences from shared constants are taken only when that model changed and is
            // available; passing them non-null also saves them.
            if (updatedKeys.ContainsKey("AppConstants") && Singleton<Belsavel.Core.AppConstants.SharedConstants>.Instance.IsAvailable()) {
                SetupWithLogPreference(Singleton<Belsavel.Core.AppConstants.SharedConstants>.Instance.TrackingPreference);
            }
        }
        
        private void Initialize() {
            //extract the test cert
            string certPath = Application.persistentDataPath + "/s8bundle.pem";
            if (!File.Exists(certPath)) {
                var asset = Resources.Load("cacert") as TextAsset;
                if (asset != null && asset.bytes.Length > 0) {
                    File.WriteAllBytes(certPath, asset.bytes);
                }
            }

            
            _trackerInstanceMap = new Dictionary<string, S8LogTracker>();
            // create the root category
            var rootCategory = Category.GetRoot();
            // Root stays at EMERG until a root entry in the preferences replaces it.
            rootCategory.Priority = PriorityLevel.EMERG; // default to emergency logging
            
            // The appender starts with an empty URL; SetLogEnv supplies the host later.
            _networkAppender = rootCategory.AddNewS8AppenderWithS8Layout(NETWORK_APPENDER_NAME, string.Empty, certPath);
            
            SetLogEnv(S8LogEnv.S8LogEnvUnset); // default to unset env
            
            // create the schema category at info
            var schemaCategory = Category.GetInstanceWithName(CAT_SCHEMA);
            // If the schema category cannot be obtained, the key lists, track ids and preferences
            // are not set up here.
            if (schemaCategory == null) {
                Debug.Log("Could not get the schema category");
                return;
            }
            schemaCategory.Priority = PriorityLevel.INFO;
            schemaCategory.UsesExtendedInfo = false;

            // populate the track id key array
            this._standardTrackIdKeys = new List<string>() {
                "Timestamp",
                "SchemaMd5",
                "DeviceIdMd5",
                "AppIndex",
                "ClientVersion",
                "ClientPoints",
                "DeviceType",
                "UserId",
                "UserLevel",
                "IsPayer",
            };

            // GetRange copies the standard list, so adding the four extended names leaves the
            // standard list at ten entries and makes the extended one fourteen.
            this._extendedTrackIdKeys = this._standardTrackIdKeys.GetRange(0, _standardTrackIdKeys.Count);
            this._extendedTrackIdKeys.AddRange(new List<string>() {
                "DeviceModel",
                "OSVersion",
                "Locale",
                "UserSource",
            });
            
            RefreshTrackId();

            // retrieve the preferences from storage, if present
            SetupWithLogPreference(null);
        }
        
        /// <summary>
        /// This is the public way to pick QA or Prod; any other value leaves the current host
        /// unchanged.
        /// </summary>
        public void SetupWithEnvironment(S8LogEnv env) {
            SetLogEnv(env);
        }

        private void OnApplicationPause(bool pauseStatus) {
            if (pauseStatus) {
                // suspended
            }
        }
        
        /// <summary>
        /// The switch has no default, so S8LogEnvUnset keeps the previous host; at startup that is
        /// null and no URL is sent. Example: Prod sets the URL to the prod host followed by :3091.
        /// </summary>
        private void SetLogEnv(S8LogEnv env) {
            _logEnv = env;
            switch(_logEnv) {
                case S8LogEnv.S8LogEnvQA:
                    _hostName = NETWORK_APPENDER_URL_QA;
                    break;
                case S8LogEnv.S8LogEnvProd:
                    _hostName = NETWORK_APPENDER_URL_PROD;
                    break;
            }
            if (_hostName != null && _hostName.Length > 0) {
                string networkAppenderUrl = string.Format("{0}:{1}", _hostName, NETWORK_APPENDER_PORT);
                SetNetworkAppenderUrl(this._networkAppender, networkAppenderUrl);
            }
            
        }

        private void RefreshTrackId() {
            // Whichever device identifiers are present are concatenated in this fixed order with
            // no separators and then passed through MD5Utils.EncryptString; missing ones simply
            // drop out.
            StringBuilder deviceIdMaterial = new StringBuilder();
            if (DeviceUtils.Instance.Idfa != null) {
                deviceIdMaterial.Append(DeviceUtils.Instance.Idfa);
            }
            if (DeviceUtils.Instance.Idfv != null) {
                deviceIdMaterial.Append(DeviceUtils.Instance.Idfv);
            }
            if (DeviceUtils.Instance.Asid != null) {
                deviceIdMaterial.Append(DeviceUtils.Instance.Asid);
            }
            if (DeviceUtils.Instance.Adid != null) {
                deviceIdMaterial.Append(DeviceUtils.Instance.Adid);
            }
            if (DeviceUtils.Instance.AdvertisingId != null) {
                deviceIdMaterial.Append(DeviceUtils.Instance.AdvertisingId);
            }
            string deviceIdMd5 = MD5Utils.EncryptString(deviceIdMaterial.ToString());
            
            string clientVersion = AppConfig.Instance.Version;
            // The version's last character picks the device type: a trailing g gives
            // DeviceAndroid, a trailing a gives the third type, and anything else keeps the
            // default.
            DeviceType deviceType = DeviceType.DeviceApple;
            if (clientVersion.EndsWith("g")) {
                deviceType = DeviceType.DeviceAndroid;
            } else if (clientVersion.EndsWith("a")) {
                deviceType = DeviceType.DeviceAmazon;
            }
                   
            int appIndex = AppConfig.Instance.AppIndex;
            
            int clientPoints = AppConfig.Instance.Points;  
            
            // These defaults stay when UserInfo is unavailable, so the last three standard fields
            // read 0, 0 and False.
            int userId = 0;
            int userLevel = 0;
            bool isPayer = false; 
            int userSource = 0;

            if (Singleton<UserInfo>.Instance.IsAvailable()) {
                userId = Singleton<UserInfo>.Instance.Id;
                userLevel = Singleton<UserInfo>.Instance.Level;
                isPayer = Singleton<UserInfo>.Instance.IsPayer;
                userSource = Singleton<UserInfo>.Instance.Source;
            }

            string deviceModel = DeviceUtils.Instance.Model;
            string osVersion = DeviceUtils.Instance.OSVersion;

            string localeCode = DeviceUtils.Instance.LocaleCode;
            
            // Example: with no user info, the standard id reads
            // digest|appIndex|version|points|typeNumber|0|0|False, with the bool written by its
            // ToString.
            _standardTrackId = string.Format("{0}|{1}|{2}|{3}|{4}|{5}|{6}|{7}",
                deviceIdMd5,
                appIndex,
                clientVersion,
                clientPoints,
                (int)deviceType,
                userId,
                userLevel,
                isPayer);
            
            // The extended id is the standard id followed by model, OS version, locale and user
            // source, all separated by pipes.
            _extendedTrackId = string.Format("{0}|{1}|{2}|{3}|{4}",
                _standardTrackId,
                deviceModel,
                osVersion,
                localeCode,
                userSource);
        }

        /// <summary>
        /// A null argument means load from PlayerPrefsX; if nothing is stored, nothing changes and
        /// earlier preferences stay in force. A non-null argument is saved first so the next launch
        /// starts from it.
        /// </summary>
        private void SetupWithLogPreference(TrackingPreferenceMessage logPreference) {
            if (logPreference == null) {
                logPreference = PlayerPrefsX.GetProtobufMessage<TrackingPreferenceMessage>("logPreference");
                if (logPreference == null) {
                    return;
                }
            }
            else {
                PlayerPrefsX.SetProtobufMessage("logPreference", logPreference);
            }
            
            this._logPref = logPreference;
            
            // check to see if the root category is set
            // this will delete any individual category logging
            if (this._logPref.HasRootPriority()) {
                Category.GetRoot().Priority = this._logPref.RootPriority;
                SetNonRootCategoryPriorities((int)PriorityLevel.NOTSET); // disable all non-root categories
            } else {
                // Without a root entry, each listed category that already exists takes its level.
                // Categories created later get theirs in RegisterTracker, and unlisted existing
                // categories keep their current level.
                foreach(KeyValuePair<string, TrackingPreferenceDetailsMessage> entry in this._logPref.data) {
                    string categoryKey = entry.Key;
                    TrackingPreferenceDetailsMessage details = entry.Value;
                    
                    Category category = Category.GetExisting(categoryKey);
                    if (category != null) {
                        category.Priority = (PriorityLevel)details.priority;
                    }
                }
            }
        }
        
        /// <summary>
        /// The category's level follows the same rule as SetupWithLogPreference: NOTSET when there
        /// are no preferences, when a root entry exists or when the category is unlisted, and
        /// otherwise the listed level.
        /// </summary>
        public void RegisterTracker(S8LogTracker tracker, string category) {
            if (_standardTrackId == null || _extendedTrackId == null) {
                RefreshTrackId();
            }
            
            Category logCategory = Category.GetInstanceWithName(category);
            if (logCategory == null) {
                return;
            }
            
            if (this._logPref == null || this._logPref.HasRootPriority() || !this._logPref.HasPriorityForCategory(category)) {
                logCategory.Priority = PriorityLevel.NOTSET;
            } else {
                logCategory.Priority = this._logPref.GetPriorityForCategory(category);
            }

            // The schema digest covers the track id key names followed by the tracker's keys,
            // concatenated with no separator; for example, the ten standard names, then Amount,
            // then Sku.
            StringBuilder schemaMaterial = new StringBuilder();
            List<string> schemaKeys = null;
            List<string> trackerKeyArray = tracker.SchemaKeyArray;
            
            if (tracker.UseExtendedTrackId) {
                schemaKeys = this._extendedTrackIdKeys.GetRange(0, this._extendedTrackIdKeys.Count);
            } else { // prepend the track id keys 
                schemaKeys = this._standardTrackIdKeys.GetRange(0, this._standardTrackIdKeys.Count);
            }
            schemaKeys.AddRange(trackerKeyArray);
            foreach(string schemaKey in schemaKeys) {
                schemaMaterial.Append(schemaKey);
            }

            string schemaMd5 = MD5Utils.EncryptString(schemaMaterial.ToString());
            // The metadata records the digest, which track id kind is used, and only the tracker's
            // own key count, not the prefixed names.
            logCategory.SetMetadata(schemaMd5, tracker.UseExtendedTrackId, trackerKeyArray.Count);
            
            Category schemaCategory = Category.GetInstanceWithName(CAT_SCHEMA);
            // The schema row sends the key names themselves as values, and the native message is
            // freed right after SendInfo.
            IntPtr logMessage = GetLogMessage(schemaKeys, schemaMd5, false);
            
            schemaCategory.SendInfo(logMessage);
            
            DeleteLogMessage(logMessage);
            
            tracker.category = logCategory;

            _trackerInstanceMap.Add(category, tracker);
        }

        /// <summary>
        /// The ids are built here if they never were. The returned native message holds the chosen
        /// track id, the schema digest, each value with pipes replaced, and a digest of the raw
        /// values. RegisterTracker frees its message with DeleteLogMessage after sending it.
        /// </summary>
        public IntPtr GetLogMessage(List<string> valueArr, string schemaMd5, bool useExtendedTrackId) {
            if (_standardTrackId == null || _extendedTrackId == null) {
                RefreshTrackId();
            }
            
            IntPtr logMessage = IntPtr.Zero;
            
            // add track data
            if (useExtendedTrackId) {
                logMessage = GetLogMessageWithTrackIdAndSchemaMd5(_extendedTrackId, schemaMd5);
            } else {
                logMessage = GetLogMessageWithTrackIdAndSchemaMd5(_standardTrackId, schemaMd5);
            }

            // The digest input is each raw value followed by a colon, then the current Unix time.
            // So values a and b at time T give a:b:T, and identical values sent at different times
            // get different digests.
            StringBuilder messageMaterial = new StringBuilder();

            // append data
            foreach(string value in valueArr) {
                AddValueToLogMessage(logMessage, SanitizeValue(value));
                
                messageMaterial.Append(value);
                messageMaterial.Append(":");
            }

            // append time
            messageMaterial.Append(TimeUtils.UnixTime);
            
            // add the message md5
            string messageMd5 = MD5Utils.EncryptString(messageMaterial.ToString());
            SetMessageMd5(logMessage, messageMd5);
            
            return logMessage;
        }

        /// <summary>
        /// Returns null for a category with no registered tracker; otherwise that tracker builds
        /// the track data.
        /// </summary>
        public T GetTrackDataWithCategory<T>(string category) where T: S8LogTrackData  {
            if (_trackerInstanceMap.ContainsKey(category)) {
                S8LogTracker tracker = _trackerInstanceMap[category];
                return tracker.CreateTrackData<T>();
            }
            
            return null;
        }
        
        /// <summary>
        /// Pipes separate the track id fields, so each value sent to the native message has them
        /// swapped for underscores; for example, x|y becomes x_y.
        /// </summary>
        private string SanitizeValue(string value) {
            return value.Replace("|", "_");
        }
    }
}
