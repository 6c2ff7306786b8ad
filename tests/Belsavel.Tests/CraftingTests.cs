using System.Collections.Generic;
using System.Linq;
using Belsavel.CellBoard;
using Belsavel.Core;
using Belsavel.Core.ChangeEvents;
using Belsavel.Crafting;
using Belsavel.Currency;
using Belsavel.GlobalCraftQueue;
using UnityEngine;
using Xunit;

namespace Belsavel.Tests
{
	/// <summary>
	/// J19 (construction speed-up), J20 (crafting in a building) and J21 (the global craft queue
	/// "Kitchen", id 1: one slot, up to three, 5 favor more for each extra slot) on the city board of the
	/// Player's first scene: an Oven (item 106) crafts Bread (105) with craft 1, a Mill (107), a craft
	/// building too, is built over 600 s; their change events as the server receives them.
	/// </summary>
	[Collection("Game")]
	public class CraftingTests
	{
		const int Bakery = 101, Bread = 105, Oven = 106, Mill = 107, BreadCraft = 1, CakeCraft = 2;

		static GameHarness Start()
		{
			var game = new GameHarness();
			try {
				game.RunUntilState("Map");
				Assert.True(PlayerLoop.RunUntil(() => Object.FindObjectsOfType<Cell>().Length == 3, 10));
			}
			catch {
				game.Dispose();
				throw;
			}
			return game;
		}

		/// <summary>Buys and places an item; its cell once the board has added it.</summary>
		static Cell Place(int itemId)
		{
			Cell cell = null;
			BoardCellFactory.Instance.CreateCell(itemId, created => cell = created);
			Assert.True(cell.AddItem());
			PlayerLoop.RunFrame();
			return cell;
		}

		static int Favor
		{
			get { return CurrencyManager.Instance.CurrencyAmount(CurrencyManager.CurrencyType.FAVORPOINTS); }
		}

		static int Cash
		{
			get { return CurrencyManager.Instance.CurrencyAmount(CurrencyManager.CurrencyType.CASH); }
		}


		/// <summary>
		/// Starts the game with the server's flower pot cell (id 2) as an Oven, the crafting
		/// building the player owns; its craft behaviour once the board has it.
		/// </summary>
		static CraftCellBehaviour StartWithOven(GameHarness game, int favor = 25)
		{
			var board = (BoardMessage)game.Server.Data.Models["Board"];
			board.cells.OfType<CellMessage>().Single(cell => cell.cellId == 2).itemId = Oven;
			((Belsavel.Game.AppUserInfoMessage)game.Server.Data.Models["UserInfo"]).userInfo.favorAmount = favor;
			game.RunUntilState("Map");
			Assert.True(PlayerLoop.RunUntil(() => Cell.GetCellWithCellId(2) != null && Cell.GetCellWithCellId(2).GetComponent<CraftCellBehaviour>() != null, 10), "no oven");
			return Cell.GetCellWithCellId(2).GetComponent<CraftCellBehaviour>();
		}

		/// <summary>The craft menu's buttons on the oven's cell, as the Player's send presses them.</summary>
		static void Press(CraftCellBehaviour oven, string method, params string[] arguments)
		{
			PlayerStandIn.Program.Send(oven.gameObject, "CraftCellBehaviour." + method, arguments);
			PlayerLoop.RunFrame();
		}

		/// <summary>The kitchen queue's buttons on its queue list, as the Player's send presses them.</summary>
		static void PressKitchen(string method, params string[] arguments)
		{
			PlayerStandIn.Program.Send(Singleton<GlobalCraftQueueList>.Instance.gameObject, "GlobalCraftQueueList." + method, arguments);
		}

		[Fact]
		public void OvenCraftIsStartedSpedUpHarvestedAndCollected()
		{
			using (var game = new GameHarness()) {
				CraftCellBehaviour oven = StartWithOven(game);
				Assert.True(oven.IsIdle());

				Press(oven, "StartCraft", BreadCraft.ToString());
				Assert.Equal(190, Cash);
				Assert.True(oven.IsCrafting());

				int cost = oven.FertilizeCost;
				Assert.InRange(cost, 1, 10);
				Press(oven, "Fertilize");
				Assert.Equal(25 - cost, Favor);
				PlayerLoop.RunFrame();
				Assert.True(oven.IsReadyToHarvest());

				PlayerStandIn.Program.Tap(oven.gameObject);
				PlayerLoop.RunFrame();
				Assert.True(oven.IsReadyToCollect());
				PlayerStandIn.Program.Tap(oven.gameObject);
				PlayerLoop.RunFrame();
				Assert.True(oven.IsIdle());
				Assert.Equal(1, BoardStorageManager.Instance.GetNumberInStorage(Bread));
				Assert.Equal(0, SharedBoard.Instance.GetCellById(2).BaseCell.craftId);

				Assert.Equal(BreadCraft, game.Sent<StartCraftChangeEventMessage>().Single().craftId);
				Assert.Single(game.Sent<FertilizeCraftChangeEventMessage>());
				Assert.Single(game.Sent<HarvestCraftChangeEventMessage>());
			}
		}

		[Fact]
		public void SpeedUpWithoutEnoughGemsLeavesTheCraftRunning()
		{
			using (var game = new GameHarness()) {
				CraftCellBehaviour oven = StartWithOven(game, 2);
				Press(oven, "StartCraft", BreadCraft.ToString());
				Assert.True(oven.FertilizeCost > 2);
				Press(oven, "Fertilize");
				PlayerLoop.RunFrame();
				Assert.True(oven.IsCrafting());
				Assert.Equal(2, Favor);
				Assert.Empty(game.Sent<FertilizeCraftChangeEventMessage>());
			}
		}

		[Fact]
		public void KitchenQueueEnqueuesUnlocksASlotSpeedsUpAndStores()
		{
			using (var game = Start()) {
				PressKitchen("OnEnqueueButtonPressed", "1", BreadCraft.ToString());
				Assert.Equal(190, Cash);
				// The one slot is taken: a second craft is refused.
				PressKitchen("OnEnqueueButtonPressed", "1", BreadCraft.ToString());
				Assert.Equal(190, Cash);

				PressKitchen("OnUnlockSlotButtonPressed", "1");
				Assert.Equal(20, Favor);
				PressKitchen("OnEnqueueButtonPressed", "1", BreadCraft.ToString());
				Assert.Equal(180, Cash);

				int cost = GlobalCraftQueueManagerFactory.GetGlobalCraftQueueManager().GetFertilizeCost(1, 0, TimeUtils.Now);
				Assert.InRange(cost, 1, 10);
				PressKitchen("OnSpeedUpButtonPressed", "1", "0");
				Assert.Equal(20 - cost, Favor);
				PressKitchen("OnStoreButtonPressed", "1");
				Assert.Equal(1, BoardStorageManager.Instance.GetNumberInStorage(Bread));
				Assert.Single(UserGlobalCraftQueueList.Instance.LoadByCraftQueueId(1).queueCrafts);

				Assert.Equal(new[] { 0, 1 }, game.Sent<EnqueueGlobalCraftChangeEventMessage>().Select(e => e.slotIndex));
				Assert.Equal(1, game.Sent<UnlockGlobalCraftSlotChangeEventMessage>().Single().slotIndex);
				Assert.Single(game.Sent<FertilizeGlobalCraftChangeEventMessage>());
				Assert.Equal(Bread, game.Sent<StoreGlobalCraftChangeEventMessage>().Single().productItemId);
			}
		}

		[Fact]
		public void KitchenRefusesCraftsItCannotMakeUnfinishedStoresAndSlotsPastItsMaximumOrMeans()
		{
			using (var game = Start()) {
				PressKitchen("OnEnqueueButtonPressed", "1", CakeCraft.ToString());
				PressKitchen("OnEnqueueButtonPressed", "1", BreadCraft.ToString());
				PressKitchen("OnStoreButtonPressed", "1");

				IGlobalCraftQueueManager kitchen = GlobalCraftQueueManagerFactory.GetGlobalCraftQueueManager();
				Assert.Equal(5, kitchen.UnlockNextSlotCost(1));
				PressKitchen("OnUnlockSlotButtonPressed", "1");
				Assert.Equal(10, kitchen.UnlockNextSlotCost(1));
				// 20 favor left: the second extra slot costs 10, then the queue is at its maximum.
				CurrencyManager.Instance.SpendCurrency(11, CurrencyManager.CurrencyType.FAVORPOINTS);
				PressKitchen("OnUnlockSlotButtonPressed", "1");
				Assert.Equal(9, Favor);
				CurrencyManager.Instance.AddCurrency(1, CurrencyManager.CurrencyType.FAVORPOINTS);
				PressKitchen("OnUnlockSlotButtonPressed", "1");
				PressKitchen("OnUnlockSlotButtonPressed", "1");
				Assert.Equal(0, Favor);
				Assert.Equal(190, Cash);
				Assert.Equal(new[] { 1, 2 }, game.Sent<UnlockGlobalCraftSlotChangeEventMessage>().Select(e => e.slotIndex));
				Assert.Single(game.Sent<EnqueueGlobalCraftChangeEventMessage>());
				Assert.Empty(game.Sent<StoreGlobalCraftChangeEventMessage>());
			}
		}

		[Fact]
		public void MillUnderConstructionIsSpedUpWithFavor()
		{
			using (var game = Start()) {
				// Bought from the shop's button and placed by the edit menu's confirm, as the Player does.
				Cell[] before = Object.FindObjectsOfType<Cell>();
				PlayerStandIn.Program.Send(GameObject.Find("Board"), "BoardManager.EnterCellPlacementMode", Mill.ToString());
				Cell mill = Object.FindObjectsOfType<Cell>().Except(before).Single();
				// Lifted, the edit menu shows.
				PlayerLoop.RunSeconds(1);
				PlayerStandIn.Program.Send(mill.gameObject, "CellEditModeHandler.OnConfirmButtonPressed");
				PlayerLoop.RunFrame();
				Assert.Equal("item_construction", mill.CellItemPrefabName(Mill));
				Assert.Null(mill.GetComponent<CraftCellBehaviour>());
				int cost = mill.GetComponent<CellBuildingBehaviour>().FertilizeCost;
				Assert.InRange(cost, 1, 10);

				PlayerStandIn.Program.Send(mill.gameObject, "CellBuildingBehaviour.FertilizeBuilding");
				PlayerLoop.RunFrame();
				Assert.Equal(25 - cost, Favor);
				Assert.Null(mill.GetComponent<CellBuildingBehaviour>());
				Assert.True(mill.GetComponent<CraftCellBehaviour>().IsIdle());
				Assert.Equal("item_107", mill.CellItemPrefabName(Mill));
				Assert.Single(game.Sent<FertilizeBuildingChangeEventMessage>());
			}
		}

		[Fact]
		public void CraftsAreRefusedBelowTheirLevelOnABusyOvenAndHarvestWaitsForMaturity()
		{
			using (var game = new GameHarness()) {
				CraftCellBehaviour oven = StartWithOven(game);
				Press(oven, "StartCraft", CakeCraft.ToString());
				Assert.Equal(200, Cash);
				Assert.True(oven.IsIdle());

				Press(oven, "StartCraft", BreadCraft.ToString());
				Press(oven, "StartCraft", BreadCraft.ToString());
				Assert.Equal(190, Cash);

				// A tap on the crafting oven before the bread's minute is up harvests nothing.
				PlayerStandIn.Program.Tap(oven.gameObject);
				PlayerLoop.RunFrame();
				Assert.True(oven.IsCrafting());
				Assert.Single(game.Sent<StartCraftChangeEventMessage>());
				Assert.Empty(game.Sent<HarvestCraftChangeEventMessage>());
			}
		}

		[Fact]
		public void CollectIsRefusedWhileStorageIsFull()
		{
			using (var game = new GameHarness()) {
				CraftCellBehaviour oven = StartWithOven(game);
				Press(oven, "StartCraft", BreadCraft.ToString());
				Press(oven, "Fertilize");
				PlayerLoop.RunFrame();
				PlayerStandIn.Program.Tap(oven.gameObject);
				PlayerLoop.RunSeconds(0.2f);
				Assert.True(oven.IsReadyToCollect());

				PlayerStandIn.Program.Send(Cell.GetCellWithCellId(1).gameObject, "AppCell.StoreEditableItem");
				PlayerStandIn.Program.Tap(oven.gameObject);
				PlayerLoop.RunFrame();
				Assert.True(oven.IsReadyToCollect());
				Assert.Equal(0, BoardStorageManager.Instance.GetNumberInStorage(Bread));
			}
		}
	}
}
