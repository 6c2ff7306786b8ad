using Belsavel.Core;
using Belsavel.Core.GameContext;
using System.Collections.Generic;

namespace Belsavel.DisplayNotice
{
    /// <summary>
    /// Game context model for the server's notice list.
    /// </summary>
    public class DisplayNotices : GameContextModel<DisplayNoticesMessage, DisplayNotices>
    {
        public List<object> Notices
        {
            get
            {
                // Returns a new empty list when the data is unavailable or has no notices, so
                // callers always get a list they can loop over.
                if (!IsAvailable())
                {
                    return new List<object>();
                }

                return Data.displayNotices ?? new List<object>();
            }
        }
    }
}
