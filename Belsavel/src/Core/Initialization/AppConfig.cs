using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using UnityEngine;

namespace Belsavel.Core.Initialization
{
    /// <summary>
    /// The app's build settings: server address, client version, environment. Each value starts at
    /// its AppConfigDefaults value, and the settings file "AppConfig" (JSON, shipped in Resources)
    /// overrides the values it names.
    /// </summary>
    public class AppConfig
    {
        public enum BuildEnvironment
        {
            DEV,
            QA,
            PROD
        }

        public enum Brand
        {
            BELSAVEL_STUDIOS
        }

        /// <summary>
        /// Name of the settings file loaded through Resources.
        /// </summary>
        public const string SETTINGS_FILE_NAME = "AppConfig";

        private static AppConfig _instance;
        private static object _lock = new object();

        /// <summary>
        /// Loaded on first access. Request messages read it as they are built, which may happen off
        /// the main thread.
        /// </summary>
        public static AppConfig Instance
        {
            get
            {
                lock (_lock)
                {
                    if (_instance == null)
                    {
                        _instance = Load();
                    }
                    return _instance;
                }
            }
        }

        public BuildEnvironment Environment { get; set; } = AppConfigDefaults.DEFAULT_ENVIRONMENT;

        public string GameName { get; set; } = AppConfigDefaults.DEFAULT_GAME_NAME;

        public string Version { get; set; } = AppConfigDefaults.DEFAULT_VERSION;

        public int Points { get; set; } = AppConfigDefaults.DEFAULT_POINTS;

        public int AppIndex { get; set; }

        /// <summary>
        /// URL the API calls are posted to. If its host differs from Host, it is used as a proxy.
        /// </summary>
        public string ApiConnectUrl { get; set; }

        /// <summary>
        /// Host name of the game server.
        /// </summary>
        public string Host { get; set; }

        /// <summary>
        /// Reads the settings file; a missing or empty file leaves the defaults.
        /// </summary>
        private static AppConfig Load()
        {
            TextAsset settings = Resources.Load<TextAsset>(SETTINGS_FILE_NAME);
            if (settings == null || string.IsNullOrEmpty(settings.text))
            {
                Debug.LogWarning("AppConfig: no settings file \"" + SETTINGS_FILE_NAME + "\", using the defaults");
                return new AppConfig();
            }

            var options = new JsonSerializerOptions();
            options.Converters.Add(new JsonStringEnumConverter());
            return JsonSerializer.Deserialize<AppConfig>(settings.text, options) ?? new AppConfig();
        }
    }
}
