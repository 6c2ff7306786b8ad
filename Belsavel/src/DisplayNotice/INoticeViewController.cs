/*
 * A notice view controller that takes an INoticeMessage and presents itself with a
 * ViewPresentation.
 */
using Belsavel.UI;

namespace Belsavel.DisplayNotice
{
    public interface INoticeViewController
    {
        void Present(ViewPresentation type);

        void SetNoticeMessage(INoticeMessage inputMessage);
    }
}
