using System;

namespace Belsavel.Ads
{
    /// <summary>
    /// A Google Play application id (package name), wrapped so it cannot be mixed up with other strings.
    /// </summary>
    [Serializable]
    public class AndroidAppId
    {
        public string value;

        public AndroidAppId(string value)
        {
            this.value = value;
        }
    }
}
