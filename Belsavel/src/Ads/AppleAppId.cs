using System;

namespace Belsavel.Ads
{
    /// <summary>
    /// An App Store application id, wrapped so it cannot be mixed up with other strings.
    /// </summary>
    [Serializable]
    public class AppleAppId
    {
        public string value;

        public AppleAppId(string value)
        {
            this.value = value;
        }
    }
}
