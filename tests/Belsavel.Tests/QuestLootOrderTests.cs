/*
 * Starts the game with GameHarness, runs it to the "Map" state, and checks four areas: scheduled
 * item grants at login, loot from selling cells, quests, and the order board. Where a test needs a
 * different player, it edits the server's model data before the start. It then acts through
 * Program.Send on scene objects or through the singletons directly. Each test checks local storage
 * and currency, and also the change events the server received. Sent<T> is the shared step that
 * flushes the queued events and waits until the server holds them. The "Game" collection keeps
 * xUnit from running these tests in parallel with the others in it.
 */
using System.Collections.Generic;
using System.Linq;
using Belsavel.CellBoard;
using Belsavel.Core;
using Belsavel.Core.ChangeEvents;
using Belsavel.Currency;
using Belsavel.Events;
using Belsavel.Game;
using Belsavel.Items;
using Belsavel.Items.ChangeEvents;
using Belsavel.Loot;
using Belsavel.OrderBoard;
using Belsavel.OrderBoard.ChangeEvents;
using Belsavel.Quests;
using UnityEngine;
using Xunit;

namespace Belsavel.Tests
{
	/// <summary>J22–J25: scheduled item grants, loot, quests and the order board, from the Player's start.</summary>
	[Collection("Game")]
	public class QuestLootOrderTests
	{
		/// <summary>
		/// Reads the client's own balance, so a test can compare it right after an action without
		/// waiting on the server.
		/// </summary>
		static int Currency(CurrencyManager.CurrencyType type)
		{
			return CurrencyManager.Instance.CurrencyAmount(type);
		}

		/// <summary>
		/// Client-side storage count; the login tests compare it with ServerStored to see what a
		/// grant added.
		/// </summary>
		static int Stored(int itemId)
		{
			return BoardStorageManager.Instance.GetNumberInStorage(itemId);
		}

		/// <summary>Sends the queued change events; the server's events of type T once it has count of them.</summary>
		static List<T> Sent<T>(GameHarness game, int count)
		{
			// The flush sends the queued events now, so the wait does not depend on the
			// controller's timer.
			Singleton<ChangeEventController>.Instance.FlushChangeEvents();
			// The query is rebuilt on each call, so the wait sees events that arrive while the
			// loop runs. OfType keeps only T, in the server's list order.
			System.Func<List<T>> received = () => game.Server.ChangeEvents.Select(e => e.message).OfType<T>().ToList();
			// Passes once at least count events have arrived, so more than count also passes;
			// callers that need exactly one wrap the result in Assert.Single. On failure the
			// message gives the count received and the type name.
			Assert.True(PlayerLoop.RunUntil(() => received().Count >= count, 25), received().Count + " " + typeof(T).Name);
			return received();
		}

		/// <summary>How many of the item the server's board data stores.</summary>
		static int ServerStored(GameHarness game, int itemId)
		{
			UserItemMessage item;
			// Casts the server's "Board" model to BoardMessage; an item with no entry counts as 0.
			return ((BoardMessage)game.Server.Data.Models["Board"]).userItems.data.TryGetValue(itemId, out item) ? item.count : 0;
		}

		static void RunUntilBoardLoaded()
		{
			// Cell 2 existing is the sign the board has loaded; the loot tests act on cells 1 and
			// 2.
			Assert.True(PlayerLoop.RunUntil(() => Cell.GetCellWithCellId(2) != null, 20), "board cells");
		}

		#region J22 scheduled item grants

		/// <summary>The player's level in the server's data; a level-2 player has had its milestone.</summary>
		static void SetLevel(GameHarness game, int level)
		{
			((AppUserInfoMessage)game.Server.Data.Models["UserInfo"]).userInfo.level = level;
		}

		[Fact]
		public void LevelMilestoneGrantsItsItemsAtLogin()
		{
			using (var game = new GameHarness()) {
				// Level 3 reaches threshold 2 of the "levels" schedule but not threshold 3, so
				// only threshold 2's items are due at this login.
				SetLevel(game, 3);
				game.RunUntilState("Map");
				// Local storage exceeds the server's count by exactly what the grant added: 2 of
				// item 802 and 1 of item 102.
				Assert.Equal(ServerStored(game, 802) + 2, Stored(802));
				Assert.Equal(ServerStored(game, 102) + 1, Stored(102));
				// The grant list records the granted quantity per item under the schedule key and
				// the threshold id.
				Assert.Equal(2, Singleton<UserScheduledItemGrantList>.Instance.GetGrantedItemsForScheduleAtThreshold("levels", 2)[802]);
				// Threshold 1 was granted before; threshold 3 (level 5) is not reached.
				var grants = Sent<GrantScheduledItemChangeEventMessage>(game, 2).Select(g => (g.scheduleKey, g.thresholdId, g.itemId, g.quantity));
				// One event per item, in this order, each carrying the quantity granted.
				Assert.Equal(new[] { ("levels", 2, 802, 2), ("levels", 2, 102, 1) }, grants);
			}
		}

		[Fact]
		public void GrantsOnlyTheShortfallOfAThreshold()
		{
			using (var game = new GameHarness()) {
				SetLevel(game, 3);
				// Before the start, the server records 1 of the 2 floor tiles as already granted
				// at threshold 2, so login must grant only the difference.
				var granted = (UserScheduledItemGrantsMessage)game.Server.Data.Models["UserScheduledItemGrant"];
				// The replaced record lists only item 802, so item 102 counts as not granted at
				// all.
				granted.data["levels"].data[2] = new UserScheduledItemGrantPerThresholdMessage { itemQuantities = new List<ItemQuantityMessage> { new ItemQuantityMessage(802, 1) } };
				game.RunUntilState("Map");

				// Threshold 2 misses one floor tile and the pot.
				var grants = Sent<GrantScheduledItemChangeEventMessage>(game, 2).Select(g => (g.thresholdId, g.itemId, g.quantity));
				// Shortfall per item: 2 − 1 = 1 for item 802 and 1 − 0 = 1 for item 102.
				Assert.Equal(new[] { (2, 802, 1), (2, 102, 1) }, grants);
				// After the top-up, the record for 802 holds the full 2, not the 1 just sent.
				Assert.Equal(2, Singleton<UserScheduledItemGrantList>.Instance.GetGrantedItemsForScheduleAtThreshold("levels", 2)[802]);
			}
		}

		#endregion

		#region J23 loot

		/// <summary>A held cell sold through its edit menu, as the Player does.</summary>
		static void Sell(Cell cell)
		{
			// The cell is held before the sell handler is sent. The frame that follows lets the
			// sale's bubble appear before the caller looks for it.
			PlayerStandIn.Program.Hold(cell.gameObject);
			PlayerStandIn.Program.Send(cell.gameObject, "CellEditModeHandler.OnSellButtonPressed");
			PlayerLoop.RunFrame();
		}

		static GameObject Bubble
		{
			// Looked up by path on each read, so it is null once no object remains at that path.
			get { return GameObject.Find("MainCanvas/Doober"); }
		}

		[Fact]
		public void ASoldPotsLootShowsAsBubblesAppliedWhenTappedOrExpiredAndWrapsTheEvent()
		{
			using (var game = new GameHarness()) {
				game.RunUntilState("Map");
				RunUntilBoardLoaded();
				// Counts taken before the sale, so later asserts can add whatever the drops give.
				int pots = Stored(102);
				int windows = Stored(701);

				Sell(Cell.GetCellWithCellId(2));
				// Shown, not yet applied; a tap on a bubble collects them all.
				Assert.NotNull(Bubble);
				// The sale alone leaves storage untouched; the loot waits on the bubble.
				Assert.Equal((pots, windows), (Stored(102), Stored(701)));
				PlayerStandIn.Program.Send(Bubble, "InteractiveRewardView.OnClick");
				PlayerLoop.RunFrame();
				// The one tap has removed everything at the bubble's path, so the storage counts
				// below include every drop of the sale.
				Assert.Null(Bubble);

				// Only a loot event is sent, and the sell event rides inside it as the wrapped
				// message.
				var loot = Assert.Single(Sent<LootChangeEventMessage>(game, 1));
				var sell = Assert.IsType<SellCellChangeEventMessage>(loot.wrappedChangeEventMessage.GetMessage());
				// Cell ids are unsigned 64-bit here, hence 2ul.
				Assert.Equal(2ul, sell.cellChangeEventMessage.cellId);
				Dictionary<int, int> drops = loot.lootDropIds.data;
				// One drop of each pool of the entry (10 gives nothing); the bonus pool's key
				// reward leads to one drop of the rare pool instead of its own.
				Assert.Equal(1, drops.Keys.Count(id => id == 10 || id == 11));
				Assert.Equal(1, drops.Keys.Count(id => id == 31 || id == 32));
				Assert.Equal(2, drops.Count);
				// Worked case: drops {11, 32} add 1 + 2 = 3 pots to storage. Drops {10, 31} add no
				// pot; 31 adds a window instead (next assert).
				Assert.Equal(pots + (drops.ContainsKey(11) ? 1 : 0) + (drops.ContainsKey(32) ? 2 : 0), Stored(102));
				Assert.Equal(windows + (drops.ContainsKey(31) ? 1 : 0), Stored(701));

				// A stored pot placed and sold again: its rare drop at least is shown, and applies
				// itself once its bubble has been up 10 s.
				PlayerStandIn.Program.Send(GameObject.Find("Board"), "BoardManager.EnterCellPlacementMode", "102");
				PlayerLoop.RunSeconds(1);
				// Single requires exactly one cell of item 102 in the scene at this point.
				Cell placed = Object.FindObjectsOfType<Cell>().Single(cell => cell.ItemId == 102);
				PlayerStandIn.Program.Send(placed.gameObject, "CellEditModeHandler.OnConfirmButtonPressed");
				PlayerLoop.RunFrame();
				// Both items are summed, since the rare drop may land as either one.
				int before = Stored(102) + Stored(701);
				Sell(placed);
				Assert.NotNull(Bubble);
				// At 9 s the bubble is still up; by 10.5 s it has gone and its loot is applied.
				// Together these bracket the 10 s expiry.
				PlayerLoop.RunSeconds(9);
				Assert.NotNull(Bubble);
				PlayerLoop.RunSeconds(1.5f);
				Assert.Null(Bubble);
				Assert.True(Stored(102) + Stored(701) > before);
			}
		}

		[Fact]
		public void EventsWithNoValidLootGoOutUnwrapped()
		{
			using (var game = new GameHarness()) {
				game.RunUntilState("Map");
				RunUntilBoardLoaded();
				// The sell loot is for the pot (item 102), not the bakery.
				Cell.GetCellWithCellId(1).SellEditableItem();
				Assert.Equal(1ul, Assert.Single(Sent<SellCellChangeEventMessage>(game, 1)).cellChangeEventMessage.cellId);
				// Checks every event the server holds, not just those of this flush.
				Assert.DoesNotContain(game.Server.ChangeEvents, e => e.message is LootChangeEventMessage);
			}
		}

		[Fact]
		public void RollsAreSpreadByWeightAndAMissedDropIsForcedAfterItsMaxRolls()
		{
			using (var game = new GameHarness()) {
				game.RunUntilState("Map");
				// The pool under drop key "garden_rare" chooses between drops 31 and 32.
				LootPoolMessage rare = Singleton<LootPoolList>.Instance.LoadByDropKey("garden_rare");
				// Every hash falls in a weight range (weights 1 and 3), the same one each time.
				var ids = Enumerable.Range(0, 400).Select(i => rare.SelectReward("roll" + i).BaseLootDrop().id).ToList();
				// Weights 1 and 3 give drop 32 about 3/4 of the rolls. That is 300 of 400
				// expected, and the range allows ±60.
				Assert.InRange(ids.Count(id => id == 32), 240, 360);
				// The same seed gives the same drop, so selection depends only on the seed string
				// while no roll tracking is set.
				Assert.Equal(ids[7], rare.SelectReward("roll7").BaseLootDrop().id);

				// Drop 32 (maxRolls 2) missed once is forced on the next roll, whatever the hash;
				// dropping it resets its count.
				string missed = "roll" + ids.IndexOf(31);
				// Recording a drop of 31 counts a miss for drop 32; 31 itself gets no tracking
				// entry.
				Singleton<LootManager>.Instance.UpdateNumRollsAfterLootPoolDrop(rare, 31);
				Assert.Equal(1, Singleton<UserLootTrackingList>.Instance.LoadByDropId(32).numRolled);
				Assert.False(Singleton<UserLootTrackingList>.Instance.ContainsDropId(31));
				// The next roll would be drop 32's second without it, reaching its maxRolls of 2,
				// so the hash is overridden.
				Assert.Equal(32, rare.SelectReward(missed).BaseLootDrop().id);
				Singleton<LootManager>.Instance.UpdateNumRollsAfterLootPoolDrop(rare, 32);
				// With the count back at 0, the same seed goes back to the drop its hash picks.
				Assert.Equal(0, Singleton<UserLootTrackingList>.Instance.LoadByDropId(32).numRolled);
				Assert.Equal(31, rare.SelectReward(missed).BaseLootDrop().id);
			}
		}

		#endregion

		#region J24 quests and rewards

		[Fact]
		public void QuestTracksGainsCompletesRewardsAndStartsItsChild()
		{
			using (var game = new GameHarness()) {
				game.RunUntilState("Map");
				QuestManager quests = QuestManager.Instance;
				// At the start only quest 1 is active. Quest 2 becomes active when quest 1
				// completes, and quest 3 shows only at a higher level.
				Assert.True(quests.IsActiveQuest(1));
				Assert.False(quests.IsActiveQuest(2));
				Assert.False(quests.IsActiveQuest(3));
				int cash = Currency(CurrencyManager.CurrencyType.CASH);
				int favor = Currency(CurrencyManager.CurrencyType.FAVORPOINTS);
				int experience = UserInfo.Instance.Experience;

				// One pot plus three of item 701 leave quest 1 active; the second pot below
				// completes it.
				EventManager.BroadcastEvent(new GainItemEvent(102, 1));
				EventManager.BroadcastEvent(new GainItemEvent(701, 3));
				// The frame lets the quest manager handle the broadcast gains before the check.
				PlayerLoop.RunFrame();
				Assert.True(quests.IsActiveQuest(1));
				EventManager.BroadcastEvent(new GainItemEvent(102, 1));
				PlayerLoop.RunFrame();

				Assert.Contains(1, quests.GetCompletedQuests().Keys);
				Assert.True(quests.IsActiveQuest(2));
				// Quest 1's reward, as these asserts give it: 30 cash, 1 favor and 5 experience.
				Assert.Equal(cash + 30, Currency(CurrencyManager.CurrencyType.CASH));
				Assert.Equal(favor + 1, Currency(CurrencyManager.CurrencyType.FAVORPOINTS));
				Assert.Equal(experience + 5, UserInfo.Instance.Experience);
				// Quest 1 was started before (it has progress); its child starts now.
				Sent<StartQuestChangeEventMessage>(game, 1);
				Sent<QuestCompleteChangeEventMessage>(game, 1);
				// Every other message maps to null and is filtered out, leaving the quest events
				// in the server's order.
				var questEvents = game.Server.ChangeEvents.Select(e => e.message).Select(e =>
					e is StartQuestChangeEventMessage ? "Start " + ((StartQuestChangeEventMessage)e).questId :
					e is QuestCompleteChangeEventMessage ? "Complete " + ((QuestCompleteChangeEventMessage)e).questId : null);
				// No "Start 1" appears, so starting an already started quest sends nothing.
				Assert.Equal(new[] { "Complete 1", "Start 2" }, questEvents.Where(e => e != null));
			}
		}

		/// <summary>The quest view's skip button, as the Player's send presses it on the quest manager.</summary>
		static void SkipTask(int questId, int taskIndex)
		{
			// The ids go as strings, matching how the send passes arguments to the handler.
			PlayerStandIn.Program.Send(QuestManager.Instance.gameObject, "QuestManager.SkipQuestTask", questId.ToString(), taskIndex.ToString());
			PlayerLoop.RunFrame();
		}

		[Fact]
		public void SkippingATaskCostsTheFavorForWhatIsLeftAndGrantsTheSkipItems()
		{
			using (var game = new GameHarness()) {
				game.RunUntilState("Map");
				QuestManager quests = QuestManager.Instance;
				int favor = Currency(CurrencyManager.CurrencyType.FAVORPOINTS);

				// Half the task done: half of the skip cost (4).
				EventManager.BroadcastEvent(new GainItemEvent(102, 1));
				// This reduced cost is what the skip charges and what its event reports.
				Assert.Equal(2, quests.LoadQuestById(1).GetTaskWithIndex(0).SkipCost);
				SkipTask(1, 0);
				// Net −1: the skip charges 2, and quest 1's reward gives 1 favor back.
				Assert.Equal(favor - 2 + 1, Currency(CurrencyManager.CurrencyType.FAVORPOINTS));
				Assert.Contains(1, quests.GetCompletedQuests().Keys);

				// The have-task counts the pots on and off the board (2 of 4); its skip fills
				// storage up to the skip reward's quantity (2).
				IQuestTask have = quests.LoadQuestById(2).GetTaskWithIndex(1);
				Assert.Equal(2, have.GetProgress());
				Assert.Equal(4, have.SkipCost);
				// Leaves exactly 3 favor, one short of the cost of 4.
				CurrencyManager.Instance.SpendCurrency(Currency(CurrencyManager.CurrencyType.FAVORPOINTS) - 3, CurrencyManager.CurrencyType.FAVORPOINTS);
				SkipTask(2, 1);
				// With too little favor the skip does nothing and the task stays open.
				Assert.False(have.IsComplete());
				CurrencyManager.Instance.AddCurrency(1, CurrencyManager.CurrencyType.FAVORPOINTS);
				// With 4 favor the skip spends all of it.
				SkipTask(2, 1);
				Assert.Equal(0, Currency(CurrencyManager.CurrencyType.FAVORPOINTS));
				// Storage of item 102 ends at 2, the skip reward's quantity.
				Assert.Equal(2, Stored(102));
				Assert.True(have.IsComplete());
				// Quest 2 stays active, so completing this task does not finish the quest.
				Assert.True(quests.IsActiveQuest(2));

				var skips = Sent<SkipQuestTaskChangeEventMessage>(game, 2).Select(s => (s.questId, s.taskIndex, s.skipCost));
				// The refused attempt sends nothing: two events, each with the cost charged.
				Assert.Equal(new[] { (1, 0, 2), (2, 1, 4) }, skips);
			}
		}

		[Fact]
		public void QuestSliderCountsTheVisibleQuestsAfterAQuestCompletes()
		{
			using (var game = new GameHarness()) {
				// At the quests' minimum level the map shows the slider: quests 1 and 3 are active.
				((AppUserInfoMessage)game.Server.Data.Models["UserInfo"]).userInfo.level = 10;
				// Level 10 is written into the server's data before the start, as SetLevel does.
				game.RunUntilState("Map");
				System.Func<string> count = () => {
					GameObject slider = GameObject.Find("MainCanvas/WorldMapRootView/_questSliderHolder/QuestsSliderView(Clone)");
					// Null until the slider exists, so the wait below and the later checks share
					// one lookup.
					return slider == null ? null : slider.GetComponent<Belsavel.UI.FontController>().text;
				};
				Assert.True(PlayerLoop.RunUntil(() => count() != null, 5), "no quest slider");
				// The slider's text is the number of visible quests.
				Assert.Equal("2", count());

				// Skipping task 0 completes quest 3, so the count drops from 2 to 1.
				SkipTask(3, 0);
				PlayerLoop.RunFrame();
				Assert.Contains(3, QuestManager.Instance.GetCompletedQuests().Keys);
				Assert.Equal("1", count());
			}
		}

		[Fact]
		public void PlacingAPotCompletesTheChildQuestAndGrantsItsItem()
		{
			using (var game = new GameHarness()) {
				game.RunUntilState("Map");
				RunUntilBoardLoaded();
				QuestManager quests = QuestManager.Instance;
				// Two pots gained at once complete quest 1 and start quest 2.
				EventManager.BroadcastEvent(new GainItemEvent(102, 2));
				PlayerLoop.RunFrame();
				Assert.True(quests.IsActiveQuest(2));
				// Two more pots as a reward: 4 on and off the board.
				new Belsavel.Rewards.ItemReward(102, 2, true, false).Apply();
				Assert.True(quests.LoadQuestById(2).GetTaskWithIndex(1).IsComplete());
				int windows = Stored(701);

				// A stored pot placed on the board.
				Cell placed = null;
				// CreateCell hands over the cell through its callback, possibly frames later,
				// hence the wait.
				BoardCellFactory.Instance.CreateCell(102, cell => placed = cell);
				Assert.True(PlayerLoop.RunUntil(() => placed != null, 5));
				// Adding the placed pot to the board completes quest 2's remaining task.
				placed.AddItem();
				PlayerLoop.RunFrame();

				Assert.Contains(2, quests.GetCompletedQuests().Keys);
				// Quest 2's reward: one item 701 into storage.
				Assert.Equal(windows + 1, Stored(701));
			}
		}

		#endregion

		#region J25 order board

		/// <summary>The order view's buttons, as the Player's send presses them on the board's manager, which the start set up.</summary>
		static void Press(string method, params string[] arguments)
		{
			// Arguments go as strings to the manager's singleton object, found by path.
			PlayerStandIn.Program.Send(GameObject.Find(OrderBoardPath), "OrderBoardManager." + method, arguments);
		}

		const string OrderBoardPath = "Singletons/(singleton) Belsavel.OrderBoard.OrderBoardManager";

		[Fact]
		public void OrderIsFilledFromStorageCompletedAndReplacedByTheNextTicket()
		{
			using (var game = new GameHarness()) {
				game.RunUntilState("Map");
				Assert.NotNull(GameObject.Find(OrderBoardPath));
				OrderBoardManager board = OrderBoardManager.Instance;
				int cash = Currency(CurrencyManager.CurrencyType.CASH);
				int pots = Stored(102);
				// Without its pot the order is not completed.
				Press("CompleteSlot", "1");
				Assert.Equal(cash, Currency(CurrencyManager.CurrencyType.CASH));

				// Asks for 5 of item 102, but only 1 leaves storage and the event reports 1.
				Press("AddQuantity", "1", "102", "5");
				Assert.Equal(pots - 1, Stored(102));
				Assert.True(board.CanCompleteSlot(1));
				Press("CompleteSlot", "1");

				// Completing the order pays 40 cash.
				Assert.Equal(cash + 40, Currency(CurrencyManager.CurrencyType.CASH));
				SingleOrderSlotMessage slot = OrderSlotList.Instance.Slots[0];
				Assert.Equal("Florist", slot.name);
				// The slot's cooldown starts at 600 s; the lower bound allows for time passing
				// since completion.
				Assert.InRange(board.GetCooldownForSlot(1), 599, 600);
				// "florist-1" went to the slot as its next ticket (see the event below), leaving
				// "glazier-1" on top.
				Assert.Equal("glazier-1", OrderTicketList.Instance.PeekTopTicket());

				var add = Assert.Single(Sent<OrderBoardAddQuantityChangeEventMessage>(game, 1));
				Assert.Equal(1, add.slotId);
				// itemList and countList are parallel: item 102 with count 1.
				Assert.Equal(new[] { 102 }, add.itemList);
				Assert.Equal(new[] { 1 }, add.countList);
				var complete = Assert.Single(Sent<OrderBoardCompleteOrderChangeEventMessage>(game, 1));
				Assert.Equal((1, "florist-1"), (complete.slotId, complete.nextTicketId));
			}
		}

		[Fact]
		public void CooldownBlocksTheSlotUntilSpedUpForItsShareOfFavor()
		{
			using (var game = new GameHarness()) {
				game.RunUntilState("Map");
				OrderBoardManager board = OrderBoardManager.Instance;
				int favor = Currency(CurrencyManager.CurrencyType.FAVORPOINTS);
				// With no cooldown the speed-up is free. The favor check near the end shows this
				// press charged nothing.
				Assert.Equal(0, board.GetFavorCostToSpeedUpSlot(1));
				Press("SpeedUpSlot", "1");

				Press("DiscardTicket", "1");
				// Only one discard event reaches the server, so this second press, made during the
				// cooldown the first one started, sends nothing.
				Press("DiscardTicket", "1");
				Assert.False(board.AddQuantity(1, new[] { new KeyValuePair<int, int>(102, 1) }));
				// The full 600 s cooldown costs 10 favor.
				Assert.Equal(10, board.GetFavorCostToSpeedUpSlot(1));
				// Half the cooldown has passed.
				OrderSlotList.Instance.Slots[0].startTime -= 300;
				// Both times move back 300 s, so 300 of 600 s have passed and the cost scales to
				// 10 × 300 / 600 = 5.
				OrderSlotList.Instance.Slots[0].readyTime -= 300;
				Assert.Equal(5, board.GetFavorCostToSpeedUpSlot(1));

				Press("SpeedUpSlot", "1");
				Assert.Equal(favor - 5, Currency(CurrencyManager.CurrencyType.FAVORPOINTS));
				Assert.Equal(0, board.GetCooldownForSlot(1));
				// After the speed-up the slot takes items again.
				Assert.True(board.AddQuantity(1, new[] { new KeyValuePair<int, int>(102, 1) }));

				Assert.Equal("florist-1", Assert.Single(Sent<OrderBoardDiscardTicketChangeEventMessage>(game, 1)).nextTicketId);
				Assert.Equal(5, Assert.Single(Sent<SpeedUpOrderBoardCooldownChangeEventMessage>(game, 1)).favorCost);
			}
		}

		[Fact]
		public void PartlyFilledOrderCompletesForTheFavorOfTheMissingItems()
		{
			using (var game = new GameHarness()) {
				// Per-item favor costs are set in the server's item data before the start, so the
				// client loads them.
				var items = (Belsavel.Items.ItemDictionaryMessage)game.Server.Data.Models["Items"];
				((ICellBoardItemMessage)items.data[102]).CellBoardItem.favorCost = 2;
				((ICellBoardItemMessage)items.data[701]).CellBoardItem.favorCost = 5;
				game.RunUntilState("Map");
				OrderBoardManager board = OrderBoardManager.Instance;
				int favor = Currency(CurrencyManager.CurrencyType.FAVORPOINTS);
				int cash = Currency(CurrencyManager.CurrencyType.CASH);

				// Slot 2 gets one of item 102. The cost below shows two more of 102 and one of 701
				// still missing.
				Press("AddQuantity", "2", "102", "1");
				Assert.False(board.CanCompleteSlot(2));
				// Missing items priced by favorCost: 2 × 2 + 1 × 5 = 9.
				Assert.Equal(2 * 2 + 5, board.GetPartialCompleteFavorCost(2));
				// Leaves 8 favor, one short of 9.
				CurrencyManager.Instance.SpendCurrency(favor - 8, CurrencyManager.CurrencyType.FAVORPOINTS);
				Press("PartialCompleteSlot", "2");
				// Short of the cost, the partial complete charges nothing.
				Assert.Equal(8, Currency(CurrencyManager.CurrencyType.FAVORPOINTS));
				CurrencyManager.Instance.AddCurrency(1, CurrencyManager.CurrencyType.FAVORPOINTS);

				// With 9 favor it charges all 9, leaving 1, and pays the order's 100 cash.
				Press("PartialCompleteSlot", "2");
				Assert.Equal(1, Currency(CurrencyManager.CurrencyType.FAVORPOINTS));
				Assert.Equal(cash + 100, Currency(CurrencyManager.CurrencyType.CASH));
				var partial = Assert.Single(Sent<OrderBoardCompletePartialOrderChangeEventMessage>(game, 1));
				// The event carries the slot, the next ticket and the 9 favor charged.
				Assert.Equal((2, "florist-1", 9), (partial.slotId, partial.nextTicketId, partial.favorAmount));
			}
		}

		#endregion
	}
}
