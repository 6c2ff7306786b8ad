/*
 * Decides when a tutorial dialog may close. It closes at once when dismissal isn't required;
 * otherwise it waits until the view reports it was dismissed or an auto-advance timer runs out.
 * The timer only runs after StartAutoAdvanceTimer is called with a positive dismissAfterMs.
 */
using System.Diagnostics;

namespace Belsavel.Tutorials
{
    public class TutorialActionDialogInfo : ITutorialActionInfo
    {
        private readonly ITutorialActionDialogDataSource _datasource;
        bool _requireDismiss;
        int _dismissAfterMs;
        Stopwatch _stopwatch;

        public TutorialActionDialogInfo(TutorialActionMessage message, ITutorialActionDialogDataSource datasource)
        {
            _datasource = datasource;
            LoadFromMessage(message);
        }

        public void LoadFromMessage(TutorialActionMessage message)
        {
            // message.dialogInfo must be set.
            _requireDismiss = message.dialogInfo.requireDismiss;
            _dismissAfterMs = message.dialogInfo.dismissAfterMs;
            _stopwatch = new Stopwatch();
        }

        public void StartAutoAdvanceTimer()
        {
            if (_dismissAfterMs <= 0)
            {
                return;
            }

            _stopwatch.Start();
        }

        public bool IsExitConditionMet()
        {
            if (!_requireDismiss)
            {
                return true;
            }

            if (_datasource.IsViewDismissed)
            {
                return true;
            }

            // The comparison is strictly greater: with dismissAfterMs 3000, the condition holds
            // from 3001 ms of elapsed time.
            if (_dismissAfterMs > 0 && _stopwatch.ElapsedMilliseconds > _dismissAfterMs)
            {
                return true;
            }

            return false;
        }
    }
}
