/*
 * A change event that bundles one FPS sample as field 2 and a batch of load-time records as field
 * 3, with the change-event header as field 1.
 */
using Belsavel.Core.ChangeEvents;
using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace Belsavel.PerformanceTracking.ChangeEvents
{
    [ProtoContract]
    public class PerformanceTrackingChangeEventMessage : ProtobufMessage, IChangeEvent
    {

        public PerformanceTrackingChangeEventMessage()
        {

        }

        public PerformanceTrackingChangeEventMessage(FPSSampleMessage fpsData, LoadTimeEventMessage[] loadTimeData)
        {
            // Only this constructor creates the header. fpsData may be null, because
            // PerformanceTracker passes along the FPS tracker's flush result, and that is null
            // when no samples were taken.
            ChangeEventMessage = new ChangeEventMessage();
            this.fpsSample = fpsData;
            this.loadTimes = loadTimeData;
        }

        [ProtoMember(1, Name = "changeEventMessage")]
        public ChangeEventMessage ChangeEventMessage { get; set; }

        [ProtoMember(2)]
        public FPSSampleMessage fpsSample;

        [ProtoMember(3)]
        public LoadTimeEventMessage[] loadTimes;
    }
}
