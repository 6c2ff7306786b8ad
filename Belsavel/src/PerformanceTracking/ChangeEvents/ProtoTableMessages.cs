// Message types that only the protobuf type model (BradeVexbufTypeModel) names; fields are
// those its Write/Read bodies show, and none where it holds no body.
using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.PerformanceTracking.ChangeEvents
{
	[Serializable, ProtoContract]
	public class DialogShowTimeMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class DownloadSampleMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class PerformanceDiagnosticsMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class StallSampleMessage : ProtobufMessage
	{
	}
}
