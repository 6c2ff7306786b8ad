using System;

namespace Belsavel.Core.Initialization
{
    /// <summary>
    /// If you know that your initialization stage will take some time,
    /// provide the InitializationStage a call back and continue to
    /// notify it when you complete more and more work.
    /// 
    /// Note: You do not have to notify the stage when you are 100% complete.
    /// 
    /// Note: You may provide a fraction  greater than one if you still need to work for more time.
    /// </summary>
    public interface IProgressNotifier
    {
        /// <summary>
        /// Notify that you have completed some more work
        /// </summary>
        event Action<IProgressNotifier, float> ProgressUpdatedEvent;

        /// <summary>
        /// Notify the stage that you have finsihed, event after calling
        /// ProgressUpdatedEvent or not.
        /// </summary>
        event Action<IProgressNotifier> ProgressCompleteEvent;
	}
}
