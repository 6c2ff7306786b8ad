using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace Belsavel.PerformanceTracking.ChangeEvents
{
    /// <summary>
    /// One FPS summary covering every sample taken since the last flush.
    /// </summary>
    [ProtoContract]
    public class FPSSampleMessage : ProtobufMessage
    {

        /// <summary>
        /// Running mean of the per-sample frame rates. It is not weighted by the length of each
        /// sample.
        /// </summary>
        [ProtoMember(1)]
        public float fpsAvg;

        /// <summary>The standard deviation of the average fps</summary>
        [ProtoMember(2)]
        public float fpsStdDeviation;

        /// <summary>
        /// The minimum value of any of the samples
        /// but may not be minimum value of all the framerates because min is tracked on client end
        /// </summary>
        [ProtoMember(3)]
        public float fpsMin;

        /// <summary>Used to map to counts for expected framerates defined in framerate tracker</summary>
        [ProtoMember(4)]
        public int[] fpsBuckets;

        /// <summary>array of how many frames fall within the buckets specified in fpsBuckets</summary>
        [ProtoMember(5)]
        public int[] fpsBucketCounts;

        /// <summary>array of how much time is spent at the specific fps defined in fpsBuckets</summary>
        [ProtoMember(6)]
        public float[] fpsBucketTimes;
    }
}
