/*
 * Base class for tutorial actions. DelayMs and RevertsOnEnded are set only by LoadFromMessage,
 * which subclass overrides call after reading their own settings, so they stay 0 and false until
 * then. Loading and exit checks default to done.
 */
namespace Belsavel.Tutorials
{
    public abstract class TutorialAction : ITutorialAction
    {
        public int DelayMs { get; private set; }
        public bool RevertsOnEnded { get; private set; }

        public abstract void OnActionStarted();
        public abstract void OnActionEnded();

        protected TutorialAction()
        {

        }


        public virtual void LoadFromMessage(TutorialActionMessage message)
        {
            DelayMs = message.delayMs;
            RevertsOnEnded = message.revertsOnEnded; 

        }   

        public virtual bool IsExitConditionMet()
        {
            return true;
        }

        public virtual bool IsFinishedLoading()
        {
            return true;
        }
    }
}
