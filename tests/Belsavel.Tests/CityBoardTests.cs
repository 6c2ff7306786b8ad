using System.Collections.Generic;
using System.Linq;
using Belsavel.CellBoard;
using Belsavel.Core;
using Belsavel.Core.ChangeEvents;
using Belsavel.Currency;
using Belsavel.Events;
using UnityEngine;
using Xunit;

namespace Belsavel.Tests
{
	/// <summary>
	/// J14–J19: the city board of the Player's first scene, loaded from the server stand-in's "Board",
	/// "Items", expansion and storage models; its jobs through the board's own classes, their change
	/// events as the server receives them.
	/// </summary>
	[Collection("Game")]
	public class CityBoardTests
	{
		const int Bakery = 101, FlowerPot = 102, BigBakery = 103, Brick = 104, Window = 701, Grass = 801, Sand = 803, BrickWall = 901, WoodWall = 902;

		/// <summary>Starts the game and runs until the map shows and the board holds its cells.</summary>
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

		static Cell CellOf(int itemId)
		{
			return Object.FindObjectsOfType<Cell>().Single(cell => cell.ItemId == itemId);
		}

		static int Favor
		{
			get { return CurrencyManager.Instance.CurrencyAmount(CurrencyManager.CurrencyType.FAVORPOINTS); }
		}

		static int Cash
		{
			get { return CurrencyManager.Instance.CurrencyAmount(CurrencyManager.CurrencyType.CASH); }
		}


		static List<IEvent> Listen(string eventName)
		{
			var heard = new List<IEvent>();
			Messenger.AddListener<IEvent>(eventName, heard.Add);
			return heard;
		}

		[Fact]
		public void BoardLoadsCellsGroundWallsDecorationAndExpansionSign()
		{
			using (var game = Start()) {
				PlayerLoop.RunSeconds(1);
				Assert.Equal(new[] { "Bakery", "Flower Pot", "Shed" }, Object.FindObjectsOfType<Cell>().Select(cell => cell.item.Name).OrderBy(n => n));
				Assert.True(Vector3.Distance(new Vector3(2, 0, 1), CellOf(Bakery).transform.localPosition) < 0.001f);
				Assert.Same(CellOf(Bakery), CellRegistry.Instance.GetCellById(1));
				Assert.Equal(36, Object.FindObjectsOfType<GroundBlock>().Length);
				Assert.Equal(4, Object.FindObjectsOfType<WallBlock>().Length);
				Assert.Equal(1, Object.FindObjectsOfType<WallDecoBlock>().Count(deco => deco.ItemId == Window));
				Assert.Single(Object.FindObjectsOfType<Belsavel.Expansion.ExpansionBehaviour>());
				Assert.Equal(2, BoardStorageManager.Instance.GetCapacityForItem(Bakery));
			}
		}

		[Fact]
		public void BuyingAnItemPlacesItAndSpendsItsCost()
		{
			using (var game = Start()) {
				var gained = Listen("GainItem");
				var placed = Listen("PlaceItem");
				Cell cell = null;
				BoardCellFactory.Instance.CreateCell(Bakery, created => cell = created);
				Assert.True(cell.AddItem());
				Assert.Equal(150, Cash);
				Assert.Equal(4, SharedBoard.Instance.Cells.Count);
				Assert.Equal(Bakery, ((GainItemEvent)gained.Single()).ItemId);
				Assert.Single(placed);
				AddCellChangeEventMessage sent = game.Sent<AddCellChangeEventMessage>().Single();
				Assert.Equal(Bakery, sent.itemId);
				Assert.Equal(4ul, sent.cellChangeEventMessage.cellId);
			}
		}

		[Fact]
		public void PlacingAStoredItemUnstoresItAndAnUnaffordableOneIsRefused()
		{
			using (var game = Start()) {
				Cell stored = null;
				BoardCellFactory.Instance.CreateCell(FlowerPot, created => stored = created);
				Assert.True(stored.AddItem());
				Assert.Equal(200, Cash);
				Assert.Equal(0, BoardStorageManager.Instance.GetNumberInStorage(FlowerPot));

				Assert.True(CurrencyManager.Instance.SpendCurrency(180, CurrencyManager.CurrencyType.CASH));
				Cell unaffordable = null;
				BoardCellFactory.Instance.CreateCell(Bakery, created => unaffordable = created);
				Assert.False(unaffordable.AddItem());
				Assert.Equal(4, SharedBoard.Instance.Cells.Count);
				Assert.Single(game.Sent<UnstoreCellChangeEventMessage>());
				Assert.Empty(game.Sent<AddCellChangeEventMessage>());
			}
		}

		[Fact]
		public void PlacedItemsMoveStoreAndSell()
		{
			using (var game = Start()) {
				Cell bakery = CellOf(Bakery);
				Assert.True(bakery.UpdatePosition(new Vector3(3, 0, 3), Quaternion.identity));
				Assert.True(Vector3.Distance(new Vector3(3, 0, 3), SharedBoard.Instance.GetCellById(1).BaseCell.Position) < 0.001f);

				Assert.True(bakery.StoreEditableItem());
				Assert.Equal(1, BoardStorageManager.Instance.GetNumberInStorage(Bakery));
				Assert.Null(SharedBoard.Instance.GetCellById(1));

				CellOf(FlowerPot).SellEditableItem();
				Assert.Equal(205, Cash);
				PlayerLoop.RunFrame();
				Assert.Single(Object.FindObjectsOfType<Cell>());

				Assert.Single(game.Sent<MoveCellChangeEventMessage>());
				Assert.Single(game.Sent<StoreCellChangeEventMessage>());
				Assert.Single(game.Sent<SellCellChangeEventMessage>());
			}
		}

		[Fact]
		public void FullStorageRefusesAnItemAndDiscardingMakesRoom()
		{
			using (var game = Start()) {
				Assert.True(CellOf(Bakery).StoreEditableItem());
				Assert.Equal(0, BoardStorageManager.Instance.GetAvailableSpaceForItem(FlowerPot));
				Assert.False(CellOf(FlowerPot).StoreEditableItem());
				Assert.NotNull(SharedBoard.Instance.GetCellById(2));

				StorageCellBehaviour shed = Object.FindObjectsOfType<StorageCellBehaviour>().Single(s => s.enabled);
				Assert.True(shed.DiscardItem(FlowerPot, 1));
				Assert.False(shed.DiscardItem(FlowerPot, 1));
				Assert.Equal(1, BoardStorageManager.Instance.GetAvailableSpaceForItem(FlowerPot));
				Assert.Equal(FlowerPot, game.Sent<DiscardStoredItemChangeEventMessage>().Single().itemId);
			}
		}
	
		[Fact]
		public void GroundAndWallTilesAreRetiledAndTheOldOnesStored()
		{
			using (var game = Start()) {
				BoardCellFactory.Instance.EnterGroundEditModeWithId(Sand);
				PlayerStandIn.Program.Tap(Object.FindObjectsOfType<GroundBlock>().First(block => block.TileID == Grass).gameObject);
				PlayerLoop.RunFrame();
				Assert.Equal(195, Cash);
				Assert.Equal(1, SharedBoard.Instance.Ground.groundBlocks[0].groundTiles.Count(tile => tile == Sand));
				Assert.Equal(1, BoardStorageManager.Instance.GetNumberInStorage(Grass));

				EventManager.BroadcastEvent(new EnterWallEditModeEvent(WoodWall));
				PlayerStandIn.Program.Tap(Object.FindObjectsOfType<WallBlock>().First(block => block.TileId == BrickWall).gameObject);
				PlayerLoop.RunFrame();
				Assert.Equal(190, Cash);
				Assert.Equal(1, SharedBoard.Instance.Walls.walls.Count(wall => wall.itemId == WoodWall));
				Assert.Equal(1, BoardStorageManager.Instance.GetNumberInStorage(BrickWall));

				Assert.Equal(Sand, game.Sent<Belsavel.Game.ChangeEvents.PlaceGroundTileChangeEventMessage>().Single().tileId);
				Assert.Equal(WoodWall, game.Sent<Belsavel.Game.ChangeEvents.PlaceWallTileChangeEventMessage>().Single().tileId);
			}
		}

		[Fact]
		public void WallDecorationIsPlacedMovedStoredAndSold()
		{
			using (var game = Start()) {
				PlayerLoop.RunSeconds(1);
				WallDecoBlock bought = null;
				EventManager.BroadcastEvent(new InstantiateWallDecoItemEvent(Window, created => bought = created));
				Assert.True(PlayerLoop.RunUntil(() => bought != null, 5));
				bought.transform.position = new Vector3(0, 0, 1);
				bought.transform.rotation = Quaternion.Euler(0, 90, 0);
				Assert.True(bought.AddItem());
				Assert.Equal(190, Cash);

				WallDecoBlock loaded = Object.FindObjectsOfType<WallDecoBlock>().Single(deco => deco.ItemId == Window && deco != bought);
				loaded.transform.position = new Vector3(1, 0, 0);
				Assert.True(loaded.CommitPosition());
				Assert.True(loaded.StoreEditableItem());
				Assert.Equal(1, BoardStorageManager.Instance.GetNumberInStorage(Window));
				bought.SellEditableItem();
				Assert.Equal(192, Cash);

				Assert.Single(game.Sent<AddWallDecoChangeEventMessage>());
				Assert.Single(game.Sent<MoveWallDecoChangeEventMessage>());
				Assert.Single(game.Sent<StoreWallDecoChangeEventMessage>());
				Assert.Single(game.Sent<SellWallDecoChangeEventMessage>());
			}
		}

		[Fact]
		public void ExpansionStartsIsSpedUpAndFinishedGrowingTheBoard()
		{
			using (var game = Start()) {
				Belsavel.Expansion.ExpansionBehaviour sign = null;
				Assert.True(PlayerLoop.RunUntil(() => (sign = Object.FindObjectOfType<Belsavel.Expansion.ExpansionBehaviour>()) != null, 5));
				Assert.True(sign.StartExpansion());
				Assert.True(Singleton<UserInfo>.Instance.HasUnlockedItem("expansion1"));
				Assert.False(sign.IsExpansionTimerFinished);
				Assert.False(sign.StartExpansion());

				int cost = sign.FertilizeCost;
				Assert.InRange(cost, 1, 10);
				Assert.True(sign.ExpansionFertilize());
				Assert.Equal(25 - cost, Favor);
				Assert.False(sign.ExpansionFertilize());

				Object.FindObjectOfType<BoardExpansionFeature>().FinishUserExpansion(1);
				PlayerLoop.RunSeconds(1);
				Assert.Null(Object.FindObjectOfType<Belsavel.Expansion.ExpansionBehaviour>());
				Assert.Equal(8, Mathf.RoundToInt(BoardManager.Instance.grid.bounds.height));

				Assert.Single(game.Sent<Belsavel.CellBoard.ChangeEvents.AddExpansionChangeEventMessage>());
				Assert.Single(game.Sent<Belsavel.CellBoard.ChangeEvents.FertilizeExpansionChangeEventMessage>());
			}
		}

		/// <summary>The upgrade screen's answer: a cell upgrades to the next item of its chain.</summary>
		class NextLevelUpgrade : Belsavel.Items.ICellBoardItemUpgradeDataSource
		{
			public bool CanUpgrade(Cell cell) { return Singleton<Belsavel.Items.ItemUpgradeManager>.Instance.NextLevelItem(cell.ItemId) != null; }
			public int UpgradedItemId(Cell cell) { return Singleton<Belsavel.Items.ItemUpgradeManager>.Instance.NextLevelItem(cell.ItemId).BaseItem.itemId; }
		}

		[Fact]
		public void UpgradeBuysTheMissingPartsUsesThemAndSwapsTheItem()
		{
			using (var game = Start()) {
				var upgrade = new Belsavel.Items.ItemUpgradeModel(Bakery);
				Assert.Equal(BigBakery, upgrade.UpgradedItem.BaseItem.itemId);
				Assert.True(upgrade.NeedsParts);
				Assert.Equal(4, upgrade.BuyAllCost);
				Assert.True(upgrade.BuyAllParts());
				Assert.Equal(21, Favor);
				Assert.Equal(2, BoardStorageManager.Instance.GetNumberInStorage(Brick));
				Assert.False(upgrade.NeedsParts);
				Assert.True(upgrade.UseAllParts());
				Assert.Equal(0, BoardStorageManager.Instance.GetNumberInStorage(Brick));
				Assert.False(upgrade.UseAllParts());

				var upgraded = Listen("UpgradeItem");
				Assert.True(CellOf(Bakery).Upgrade(new NextLevelUpgrade(), null));
				Assert.Equal(BigBakery, SharedBoard.Instance.GetCellById(1).BaseCell.itemId);
				Assert.Single(upgraded);
				Assert.False(CellOf(BigBakery).Upgrade(new NextLevelUpgrade(), null));

				BuyAllItemsChangeEventMessage bought = game.Sent<BuyAllItemsChangeEventMessage>().Single();
				Assert.Equal(new[] { Brick }, bought.itemIds);
				Assert.Equal(new[] { 2 }, bought.quantities);
			}
		}
}
}
