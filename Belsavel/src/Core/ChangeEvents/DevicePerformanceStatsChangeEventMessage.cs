/*
 * Reports the device's sampled frame-rate statistics as a change event. The parameterless
 * constructor stamps the header with the current time, and the caller sets the four stat fields
 * afterwards.
 */
using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace Belsavel.Core.ChangeEvents
{
    /// <summary>
    /// Frame-rate statistics of the device at a camera zoom level.
    /// </summary>
    [ProtoContract]
    public class DevicePerformanceStatsChangeEventMessage : ProtobufMessage, IChangeEvent
    {
        public DevicePerformanceStatsChangeEventMessage()
        {
            this.ChangeEventMessage = new ChangeEventMessage();
        }

        /// <summary>
        /// The private setter means only the constructor, or protobuf-net when reading, assigns the
        /// header.
        /// </summary>
        [ProtoMember(1, Name = "changeEventMessage", IsRequired = true)]
        public ChangeEventMessage ChangeEventMessage
        {
            get;
            private set;
        }

        [ProtoMember(2)]
        public float averageFrameRate;

        [ProtoMember(3)]
        public float frameRateDeviation;

        [ProtoMember(4)]
        public int numberOfSamples;

        [ProtoMember(5)]
        public float zoomLevel;
    }
}
