using System;
using System.Globalization;
using System.Runtime.InteropServices;
using UnityEngine;

namespace Belsavel.Core
{
    /// <summary>
    /// What the device tells about itself: its ids, locale, OS and model, as sent with login and
    /// every request header. An id the device does not have is null.
    /// </summary>
    public class DeviceUtils
    {
        private static DeviceUtils _instance;
        private static object _lock = new object();

        /// <summary>
        /// Plain object rather than a component: request headers read it as they are built, also
        /// off the main thread.
        /// </summary>
        public static DeviceUtils Instance
        {
            get
            {
                lock (_lock)
                {
                    if (_instance == null)
                    {
                        _instance = new DeviceUtils();
                    }
                    return _instance;
                }
            }
        }

        /// <summary>
        /// Android secure id. This build has no Android id; the machine name stands for it, so the
        /// same device is recognised at every login.
        /// </summary>
        public string Asid
        {
            get { return System.Environment.MachineName; }
        }

        /// <summary>
        /// Amazon device id; only Amazon devices have one.
        /// </summary>
        public string Adid
        {
            get { return null; }
        }

        /// <summary>
        /// iOS advertising id; only iOS devices have one.
        /// </summary>
        public string Idfa
        {
            get { return null; }
        }

        /// <summary>
        /// iOS vendor id; only iOS devices have one.
        /// </summary>
        public string Idfv
        {
            get { return null; }
        }

        /// <summary>
        /// Google advertising id; only devices with Play services have one.
        /// </summary>
        public string AdvertisingId
        {
            get { return null; }
        }

        /// <summary>
        /// Locale as language_COUNTRY, for example "en_US".
        /// </summary>
        public string LocaleCode
        {
            get { return CultureInfo.CurrentCulture.Name.Replace('-', '_'); }
        }

        /// <summary>
        /// Two-letter language code, for example "en".
        /// </summary>
        public string LanguageCode
        {
            get { return CultureInfo.CurrentCulture.TwoLetterISOLanguageName; }
        }

        public bool IsAmazonDevice
        {
            get { return false; }
        }

        public string OSName
        {
            get
            {
                if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                {
                    return "Windows";
                }
                if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
                {
                    return "OSX";
                }
                return "Linux";
            }
        }

        public string OSVersion
        {
            get { return System.Environment.OSVersion.VersionString; }
        }

        public string Model
        {
            get { return RuntimeInformation.OSArchitecture.ToString(); }
        }

        /// <summary>
        /// The screen is taller than wide (a square screen counts as portrait).
        /// </summary>
        public static bool IsGamePortraitOrientation()
        {
            return Screen.height >= Screen.width;
        }

        public static bool IsGameLandscapeOrientation()
        {
            return !IsGamePortraitOrientation();
        }
    }
}
