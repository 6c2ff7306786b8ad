/*
 * Serializes and reads back protobuf messages the way the client sends and receives them, without
 * starting the game. It checks round trips, reading into an existing instance, errors on bad
 * input, patching of dictionary and context messages, and that queued change events keep their
 * concrete type through the list message. The static constructor registers the template
 * serializers before any test here runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Belsavel.Core.API;
using Belsavel.Core.ChangeEvents;
using Belsavel.Core.GameContext;
using Belsavel.Core.Protobuf;
using Xunit;

namespace Belsavel.Tests
{
	/// <summary>The protobuf layer as the client sends and reads messages (J39's runtime side).</summary>
	public class ProtobufTests
	{
		/// <summary>
		/// The template serializers are registered once per process; TestStart marks them done so
		/// the game's own start does not add them again.
		/// </summary>
		static ProtobufTests()
		{
			TestStart.InitSerialization();
		}

		[Fact]
		public void LoginMessageRoundTripsAsTheServerReadsIt()
		{
			var login = new LoginMessage();
			login.udid = "device-1";
			var read = ProtobufMessage.Deserialize<LoginMessage>(login.Serialize());
			// The method name is not set by the test, so the message supplies it itself.
			Assert.Equal("login", read.RequestMessage.method);
			Assert.Equal("device-1", read.udid);
			Assert.Equal(login.clientVersion, read.clientVersion);
		}

		[Fact]
		public void ResponseIsReadIntoTheSameInstanceFromAStreamAtItsEnd()
		{
			var response = new ResponseMessage();
			response.callResult.success = true;
			response.gameContext = new GameContextMessage { SystemDataVersion = "v1", ChangeEventVersion = 7u }.Serialize();
			response.modelKeys = new[] { "AppStrings" };
			byte[] bytes = response.Serialize();
			var body = new MemoryStream();
			// Writing leaves the stream positioned at its end, and the read below still has to
			// recover the fields.
			body.Write(bytes, 0, bytes.Length);

			var received = new ResponseMessage { startTime = 1 };
			received.Deserialize(body);

			// The received instance is filled in place: startTime is absent from the bytes and
			// keeps its value of 1.
			Assert.Equal(1, received.startTime);
			Assert.Equal("AppStrings", received.modelKeys.Single());
			var context = ProtobufMessage.Deserialize<GameContextMessage>(received.gameContext);
			Assert.Equal(7u, context.ChangeEventVersion);
			// A context read from bytes rejects later writes to its properties.
			Assert.Throws<InvalidOperationException>(() => context.SystemDataVersion = "changed");
		}

		[Fact]
		public void MalformedReplyThrowsProtoException()
		{
			// These bytes do not form a complete message, so reading throws instead of returning a
			// partly filled response.
			Assert.Throws<ProtoBuf.ProtoException>(() => new ResponseMessage().Deserialize(new MemoryStream(new byte[] { 0x0A, 0x05, 0x01 })));
		}

		[Fact]
		public void DictionaryTemplateKeepsPairsAndPatchUpserts()
		{
			var dict = new IntToIntDictionaryMessage { data = new Dictionary<int, int> { { 1, 10 }, { 2, 20 } } };
			var read = ProtobufMessage.Deserialize<IntToIntDictionaryMessage>(dict.Serialize());
			Assert.Equal(10, read.data[1]);
			Assert.Equal(20, read.data[2]);

			var patch = new IntToIntDictionaryMessage { data = new Dictionary<int, int> { { 2, 200 }, { 3, 30 } } };
			read.ApplyPatch(ProtobufMessage.Deserialize<IntToIntDictionaryMessage>(patch.Serialize()));
			// The patch upserts: key 1 is kept (10), key 2 is replaced (20 → 200) and key 3 is
			// added (30).
			Assert.Equal(new[] { 10, 200, 30 }, read.data.OrderBy(kv => kv.Key).Select(kv => kv.Value));
		}

		[Fact]
		public void GameContextPatchSetsOnlyPatchedPropertiesAndStaysFrozen()
		{
			var context = ProtobufMessage.Deserialize<GameContextMessage>(new GameContextMessage { SystemDataVersion = "v1", ChangeEventVersion = 7u }.Serialize());
			// Clearing the record of read properties makes the check below list only what the
			// patch sets.
			context.ClearDeserializedProperties();
			context.ApplyPatch(ProtobufMessage.Deserialize<GameContextMessage>(new GameContextMessage { SystemDataPatchId = "p9" }.Serialize()));

			Assert.Equal("p9", context.SystemDataPatchId);
			Assert.Equal("v1", context.SystemDataVersion);
			Assert.Equal(new[] { "SystemDataPatchId" }, context.DeserializedProperties.Keys);
			Assert.Throws<InvalidOperationException>(() => context.SystemDataVersion = "x");
		}

		[Fact]
		public void QueuedChangeEventsKeepTheirTypeThroughTheCacheList()
		{
			// The third argument is the skip cost checked after the round trip.
			var skip = new SkipQuestTaskChangeEventMessage(4, 1, 25);
			skip.ChangeEventMessage.version = 12;
			var list = new ChangeEventMessageList(new IChangeEvent[] { skip });
			var events = ProtobufMessage.Deserialize<ChangeEventMessageList>(list.Serialize()).GetChangeEventList();
			// The list must rebuild the concrete event type, not a base message, and keep its
			// version of 12.
			var read = Assert.IsType<SkipQuestTaskChangeEventMessage>(Assert.Single(events));
			Assert.Equal(25, read.skipCost);
			Assert.Equal(12u, read.ChangeEventMessage.version);
		}
	}
}
