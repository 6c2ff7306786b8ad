/*
 * Checks BradeVexbufTypeModel when used as a protobuf-net TypeModel: a TutorialMessage it writes
 * reads back the same through it and through RuntimeTypeModel.Default, it reads what the message's
 * own Serialize writes, and it throws InvalidOperationException for types it has no body for. The
 * static constructor runs the serialization setup before any test in the class.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Belsavel.Core.Protobuf;
using Belsavel.Game;
using ProtoBuf.Meta;
using Xunit;

namespace Belsavel.Tests
{
	/// <summary>J39: the precompiled model (002) as a protobuf-net TypeModel that a caller uses.</summary>
	public class TypeModelTests
	{
		/// <summary>
		/// A static constructor runs once before the class's first use, so the setup is done before
		/// either test.
		/// </summary>
		static TypeModelTests()
		{
			TestStart.InitSerialization();
		}

		static TutorialMessage Tutorial()
		{
			// A fresh message on each call, with nested action, swap and components plus repeated
			// lists, so nested and repeated fields are all written; a test can change its copy
			// without touching the other tests.
			return new TutorialMessage {
				seed = 42,
				disablePauseButton = true,
				disabledSpecialTileTypes = new List<int> { 3, 4 },
				steps = new List<TutorialStepMessage> {
					new TutorialStepMessage {
						delay = 1.5f,
						grayOutBoard = true,
						action = new TutorialActionMessage { actionType = 2, swap = new TutorialActionSwapMessage { slot1X = 1, slot1Y = 2, slot2X = 1, slot2Y = 3 } },
						components = new TutorialComponentsMessage { types = new List<TutorialComponentType> { TutorialComponentType.Arrow, TutorialComponentType.Dialog } },
					} },
			};
		}

		static void AssertSameTutorial(TutorialMessage read)
		{
			Assert.Equal(42, read.seed);
			Assert.True(read.disablePauseButton);
			// Never set in Tutorial, so it must read back as the default false.
			Assert.False(read.disableReplayButton);
			Assert.Equal(new[] { 3, 4 }, read.disabledSpecialTileTypes);
			TutorialStepMessage step = Assert.Single(read.steps);
			Assert.Equal(1.5f, step.delay);
			Assert.Equal(3, step.action.swap.slot2Y);
			Assert.Equal(new[] { TutorialComponentType.Arrow, TutorialComponentType.Dialog }, step.components.types);
		}

		[Fact]
		public void PrecompiledModelWritesWhatItAndTheRuntimeModelReadBack()
		{
			var model = new BradeVexbufTypeModel();
			var stream = new MemoryStream();
			model.Serialize(stream, Tutorial());
			byte[] bytes = stream.ToArray();

			AssertSameTutorial((TutorialMessage)model.Deserialize(new MemoryStream(bytes), null, typeof(TutorialMessage)));
			AssertSameTutorial((TutorialMessage)RuntimeTypeModel.Default.Deserialize(new MemoryStream(bytes), null, typeof(TutorialMessage)));
			// Bytes from the message's own Serialize must also read back through the model.
			AssertSameTutorial((TutorialMessage)model.Deserialize(new MemoryStream(Tutorial().Serialize()), null, typeof(TutorialMessage)));
		}

		[Fact]
		public void PrecompiledModelRefusesTypesItHasNoBodyFor()
		{
			var model = new BradeVexbufTypeModel();
			// A top-level type without a body is refused when writing.
			Assert.Throws<InvalidOperationException>(() => model.Serialize(new MemoryStream(), new Belsavel.Currency.CostMessage()));
			// A nested message without a body is refused too, and so is a read-only body's missing writer.
			var withSlot = Tutorial();
			// One empty tile slot in the step makes a nested message without a body, which must
			// make writing the whole tutorial fail.
			withSlot.steps[0].slotsToHighlight = new List<Belsavel.Puzzle.TileSlotMessage> { new Belsavel.Puzzle.TileSlotMessage() };
			Assert.Throws<InvalidOperationException>(() => model.Serialize(new MemoryStream(), withSlot));
			// Reading that type fails even from an empty stream, before any bytes are read.
			Assert.Throws<InvalidOperationException>(() => model.Deserialize(new MemoryStream(new byte[0]), null, typeof(AppTileSlotMessage)));
		}
	}
}
