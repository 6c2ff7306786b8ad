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


		[Fact]
		public void OvenCraftsIsSpedUpHarvestedAndCollectedByTaps()
		{
			using (var game = Start()) {
				CraftCellBehaviour oven = Place(Oven).GetComponent<CraftCellBehaviour>();
				Assert.True(oven.IsIdle());

				Assert.True(oven.StartCraft(BreadCraft));
				Assert.Equal(140, Cash);
				PlayerLoop.RunFrame();
				Assert.True(oven.IsCrafting());

				int cost = oven.FertilizeCost;
				Assert.InRange(cost, 1, 10);
				Assert.True(oven.Fertilize());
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
				Assert.Equal(0, SharedBoard.Instance.GetCellById(oven.Cell.CellId).BaseCell.craftId);

				Assert.Equal(BreadCraft, game.Sent<StartCraftChangeEventMessage>().Single().craftId);
				Assert.Single(game.Sent<FertilizeCraftChangeEventMessage>());
				Assert.Single(game.Sent<HarvestCraftChangeEventMessage>());
			}
		}

		[Fact]
		public void KitchenQueueEnqueuesUnlocksASlotSpeedsUpAndStores()
		{
			using (var game = Start()) {
				IGlobalCraftQueueManager kitchen = GlobalCraftQueueManagerFactory.GetGlobalCraftQueueManager();
				Assert.True(kitchen.EnqueueGlobalCraft(1, BreadCraft));
				Assert.Equal(190, Cash);
				Assert.True(kitchen.IsGlobalCraftQueueFull(1));

				Assert.True(kitchen.UnlockNextSlot(1));
				Assert.Equal(20, Favor);
				Assert.True(kitchen.EnqueueGlobalCraft(1, BreadCraft));

				int cost = kitchen.GetFertilizeCost(1, 0, TimeUtils.Now);
				Assert.InRange(cost, 1, 10);
				Assert.True(kitchen.FertilizeGlobalCraft(1, 0));
				Assert.Equal(20 - cost, Favor);
				Assert.True(kitchen.StoreGlobalCraft(1));
				Assert.Equal(1, BoardStorageManager.Instance.GetNumberInStorage(Bread));
				Assert.Single(UserGlobalCraftQueueList.Instance.LoadByCraftQueueId(1).queueCrafts);

				Assert.Equal(new[] { 0, 1 }, game.Sent<EnqueueGlobalCraftChangeEventMessage>().Select(e => e.slotIndex));
				Assert.Equal(1, game.Sent<UnlockGlobalCraftSlotChangeEventMessage>().Single().slotIndex);
				Assert.Single(game.Sent<FertilizeGlobalCraftChangeEventMessage>());
				Assert.Equal(Bread, game.Sent<StoreGlobalCraftChangeEventMessage>().Single().productItemId);
			}
		}

		[Fact]
		public void KitchenRefusesCraftsItCannotMakeUnfinishedStoresAndSlotsPastItsMaximum()
		{
			using (var game = Start()) {
				IGlobalCraftQueueManager kitchen = GlobalCraftQueueManagerFactory.GetGlobalCraftQueueManager();
				Assert.False(kitchen.EnqueueGlobalCraft(1, CakeCraft));
				Assert.True(kitchen.EnqueueGlobalCraft(1, BreadCraft));
				Assert.False(kitchen.StoreGlobalCraft(1));

				Assert.Equal(5, kitchen.UnlockNextSlotCost(1));
				Assert.True(kitchen.UnlockNextSlot(1));
				Assert.Equal(10, kitchen.UnlockNextSlotCost(1));
				Assert.True(kitchen.UnlockNextSlot(1));
				Assert.False(kitchen.UnlockNextSlot(1));
				Assert.Equal(10, Favor);
				Assert.Equal(190, Cash);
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
			using (var game = Start()) {
				CraftCellBehaviour oven = Place(Oven).GetComponent<CraftCellBehaviour>();
				Assert.False(oven.StartCraft(CakeCraft));
				Assert.Equal(150, Cash);

				Assert.True(oven.StartCraft(BreadCraft));
				Assert.False(oven.StartCraft(BreadCraft));
				Assert.Equal(140, Cash);

				var harvest = new HarvestCraftModel(oven.Cell.CellId);
				Assert.False(harvest.HarvestCraft());
				Assert.Equal(HarvestCraftModel.kErrorNotReady, harvest.ErrorCode());
				Assert.Single(game.Sent<StartCraftChangeEventMessage>());
				Assert.Empty(game.Sent<HarvestCraftChangeEventMessage>());
			}
		}

		[Fact]
		public void CollectIsRefusedWhileStorageIsFull()
		{
			using (var game = Start()) {
				CraftCellBehaviour oven = Place(Oven).GetComponent<CraftCellBehaviour>();
				Assert.True(oven.StartCraft(BreadCraft));
				Assert.True(oven.Fertilize());
				Assert.True(oven.HarvestCraft());
				PlayerLoop.RunSeconds(0.2f);
				Assert.True(oven.IsReadyToCollect());

				Object.FindObjectsOfType<Cell>().Single(cell => cell.ItemId == Bakery).StoreEditableItem();
				PlayerStandIn.Program.Tap(oven.gameObject);
				PlayerLoop.RunFrame();
				Assert.True(oven.IsReadyToCollect());
				Assert.Equal(0, BoardStorageManager.Instance.GetNumberInStorage(Bread));
			}
		}
	}
}
