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
	/// "Items", expansion and storage models; its jobs driven as the Player drives them (the handlers
	/// it sends to, its holds, drags and taps), their change events as the server receives them.
	/// </summary>
	[Collection("Game")]
	public class CityBoardTests
	{
		const int Bakery = 101, FlowerPot = 102, BigBakery = 103, Brick = 104, Oven = 106, Window = 701, Grass = 801, Sand = 803, BrickWall = 901, WoodWall = 902;

		/// <summary>Starts the game and runs until the map shows and the board holds its cells.</summary>
		static GameHarness Start()
		{
			var game = new GameHarness();
			// If either wait fails, the harness is disposed before the exception goes on, so no
			// half-started game is left for the next test of the "Game" collection, which xUnit
			// runs one at a time.
			try {
				// A player with no notices waiting, so that no dialog covers the board.
				game.Server.Data.Models.Remove("DisplayNotices");
				game.RunUntilState("Map");
				// RunUntil gives up after 10 seconds of game time, about 300 frames at
				// PlayerLoop's default 30 per second, and returns whether three cells were found
				// by then.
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
			// Single throws when no cell or more than one cell has the item, so this is only
			// usable while the item stands once on the board.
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

		static GameObject Board
		{
			get { return GameObject.Find("Board"); }
		}

		/// <summary>What the Player's send does: the handler, then a frame.</summary>
		static void Send(Component component, string method, params object[] arguments)
		{
			// Each argument passes through ToString, so an item id of 101 reaches the handler as
			// "101".
			PlayerStandIn.Program.Send(component.gameObject, method, arguments.Select(a => a.ToString()).ToArray());
			PlayerLoop.RunFrame();
		}

		/// <summary>The shop's (or the storage's) button for the item: the new cell, lifted for placement.</summary>
		static Cell NewCell(int itemId)
		{
			// A snapshot of the existing cells, so that Except below leaves exactly the cell the
			// placement mode made; Single fails if it made none or several.
			Cell[] before = Object.FindObjectsOfType<Cell>();
			Send(Board.transform, "BoardManager.EnterCellPlacementMode", itemId);
			// Lifted, the edit menu shows.
			PlayerLoop.RunSeconds(1);
			return Object.FindObjectsOfType<Cell>().Except(before).Single();
		}

		/// <summary>A button of the edit menu of the item in edit mode.</summary>
		static void Press(Component item, string button)
		{
			// The handler's runtime type name is used, so a component of type CellEditModeHandler
			// with button "Confirm" gets "CellEditModeHandler.OnConfirmButtonPressed".
			Send(item, item.GetComponent<CellEditModeHandler>().GetType().Name + ".On" + button + "ButtonPressed");
		}

		static void TapOutside()
		{
			// A tap on the board's WaypointEnd object, off the held item; the tests expect it to
			// end edit mode and commit a move or rotation.
			PlayerStandIn.Program.Tap(GameObject.Find("Board/WaypointEnd"));
		}

		static bool InEditMode
		{
			get { return Belsavel.GameModes.GameMode.IsActive(typeof(EditableItemEditMode)); }
		}

		/// <summary>Where the cell stands on the board, in the server's units, as its change events say.</summary>
		static Vector3 ServerPosition(Cell cell)
		{
			return cell.transform.localPosition.ClientToServerVector();
		}

		static List<IEvent> Listen(string eventName)
		{
			// The list's Add is the listener, so it collects every event of that name raised from
			// now on; nothing removes the listener.
			var heard = new List<IEvent>();
			Messenger.AddListener<IEvent>(eventName, heard.Add);
			return heard;
		}

		[Fact]
		public void BoardLoadsCellsGroundWallsDecorationAndExpansionSign()
		{
			using (var game = Start()) {
				// One more second of frames before any counts are taken.
				PlayerLoop.RunSeconds(1);
				// Names are sorted, so the order FindObjectsOfType returns does not matter.
				Assert.Equal(new[] { "Bakery", "Flower Pot", "Shed" }, Object.FindObjectsOfType<Cell>().Select(cell => cell.item.Name).OrderBy(n => n));
				// Positions are floats, so equality is checked within 0.001 units.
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
		public void BoughtItemsArePlacedWhereDraggedAndAnUnaffordableOneIsRefused()
		{
			using (var game = Start()) {
				var gained = Listen("GainItem");
				var placed = Listen("PlaceItem");
				Cell bakery = NewCell(Bakery);
				Assert.True(InEditMode);
				Vector3 recommended = bakery.transform.localPosition;
				// Put beside the board's Bakery (2,0,1), the nearest free spot, not left at the origin.
				Assert.InRange(Vector3.Distance(new Vector3(2, 0, 1), new Vector3(recommended.x, 0, recommended.z)), 0.5f, 1.5f);
				// Dragged away from the recommended spot; the check below needs the result more
				// than one unit from it, which proves the drag, not the recommendation, decided
				// the position.
				PlayerStandIn.Program.Drag(bakery.gameObject, new Vector3(1, 0, 4));
				Press(bakery, "Confirm");
				Assert.False(InEditMode);
				Assert.True(Vector3.Distance(recommended, bakery.transform.localPosition) > 1);
				// Cash starts at 200 in these tests, so the Bakery cost 50; the Oven below takes
				// it from 150 to 100.
				Assert.Equal(150, Cash);
				Cell oven = NewCell(Oven);
				Press(oven, "Confirm");
				Assert.Equal(100, Cash);
				// Three loaded cells plus the two bought ones.
				Assert.Equal(5, SharedBoard.Instance.Cells.Count);
				Assert.Equal(new[] { Bakery, Oven }, gained.Select(e => ((GainItemEvent)e).ItemId));
				Assert.Equal(2, placed.Count);

				// 100 minus 90 leaves 10, too little for a second Bakery, so Confirm is refused,
				// edit mode stays and the board gets no cell with its id.
				Assert.True(CurrencyManager.Instance.SpendCurrency(90, CurrencyManager.CurrencyType.CASH));
				Cell unaffordable = NewCell(Bakery);
				Press(unaffordable, "Confirm");
				Assert.True(InEditMode);
				Assert.Null(SharedBoard.Instance.GetCellById(unaffordable.CellId));
				Press(unaffordable, "Cancel");
				Assert.False(InEditMode);
				// A frame runs before counting, since objects queued for destruction are only
				// removed at PlayerLoop's frame steps.
				PlayerLoop.RunFrame();
				Assert.Equal(5, Object.FindObjectsOfType<Cell>().Length);

				List<AddCellChangeEventMessage> added = game.Sent<AddCellChangeEventMessage>();
				Assert.Equal(new[] { Bakery, Oven }, added.Select(sent => sent.itemId));
				// Only the two paid cells were sent, with ids 4 and 5; the refused Bakery produced
				// no add event.
				Assert.Equal(new ulong[] { 4, 5 }, added.Select(sent => sent.cellChangeEventMessage.cellId));
				// The target position is sent in whole server units, so the cell's converted
				// position is rounded before comparing.
				Assert.Equal(Mathf.RoundToInt(ServerPosition(bakery).x), added[0].targetX);
				Assert.Equal(Mathf.RoundToInt(ServerPosition(bakery).z), added[0].targetZ);
			}
		}

		[Fact]
		public void NewItemStartsBesideTheNearestCellOfItsCategoryWhateverItsSubcategory()
		{
			// A harness of its own instead of Start, because the server models must be changed
			// before the game loads them.
			using (var game = new GameHarness()) {
				game.Server.Data.Models.Remove("DisplayNotices");
				// The board's Bakery in another subcategory than a Big Bakery at the board's centre.
				((Belsavel.Game.AppItemMessage)((Belsavel.Items.ItemDictionaryMessage)game.Server.Data.Models["Items"]).data[Bakery]).cellBoardItem.subCategory = 1;
				((BoardMessage)game.Server.Data.Models["Board"]).cells.Add(new CellMessage { cellId = 4, itemId = BigBakery, Position = CellBoardExtensions.ServerToClientVector(360, 0, 360) });
				// The edited Items and Board models are in place before the game runs, so the
				// loaded board already holds the Big Bakery at server (360, 0, 360).
				game.RunUntilState("Map");
				// Four cells now, the added Big Bakery included.
				Assert.True(PlayerLoop.RunUntil(() => Object.FindObjectsOfType<Cell>().Length == 4, 10));
				Vector3 bakery = NewCell(Bakery).transform.localPosition;
				// The new Bakery must land nearer the Big Bakery than the board's own Bakery, cell
				// 1, whose subcategory was changed.
				Assert.True(Vector3.Distance(bakery, CellOf(BigBakery).transform.localPosition) < Vector3.Distance(bakery, CellRegistry.Instance.GetCellById(1).transform.localPosition));
			}
		}

		[Fact]
		public void HeldItemsAreMovedRotatedStoredAndSoldWithLoot()
		{
			using (var game = Start()) {
				Cell bakery = CellOf(Bakery);
				// Holding the cell enters edit mode; the drag then moves it and the outside tap
				// commits.
				PlayerStandIn.Program.Hold(bakery.gameObject);
				Assert.True(InEditMode);
				PlayerStandIn.Program.Drag(bakery.gameObject, new Vector3(4, 0, 4));
				TapOutside();
				Assert.False(InEditMode);
				CellMessage moved = SharedBoard.Instance.GetCellById(1).BaseCell;
				Assert.True(Vector3.Distance(new Vector3(2, 0, 1), moved.Position) > 1);
				// Named after where it now stands, as the Player finds it.
				Assert.Equal(string.Format("Bakery ({0},{1})", moved.ServerX, moved.ServerZ), bakery.name);

				PlayerStandIn.Program.Hold(bakery.gameObject);
				// Rotated while held; the outside tap commits a second move event carrying
				// rotation 90.
				Send(bakery, "AppCell.RotateEditableItem");
				TapOutside();
				Assert.Equal(90, Mathf.RoundToInt(SharedBoard.Instance.GetCellById(1).BaseCell.Rotation.eulerAngles.y));

				PlayerStandIn.Program.Hold(bakery.gameObject);
				// Storing removes the cell from the shared board and counts one Bakery in storage.
				Press(bakery, "Store");
				Assert.False(InEditMode);
				Assert.Equal(1, BoardStorageManager.Instance.GetNumberInStorage(Bakery));
				Assert.Null(SharedBoard.Instance.GetCellById(1));

				PlayerStandIn.Program.Hold(CellOf(FlowerPot).gameObject);
				Press(CellOf(FlowerPot), "Sell");
				Assert.False(InEditMode);
				// Sold for 5; the pots the loot drops may complete a quest that pays too.
				Assert.True(Cash >= 205);
				// A frame for queued destruction; then only the Shed remains, the Bakery stored
				// and the pot sold.
				PlayerLoop.RunFrame();
				Assert.Single(Object.FindObjectsOfType<Cell>());

				List<MoveCellChangeEventMessage> moves = game.Sent<MoveCellChangeEventMessage>();
				// One move event for the drag and one for the rotation, in that order.
				Assert.Equal(2, moves.Count);
				Assert.Equal(90, moves[1].targetRotation);
				Assert.Single(game.Sent<StoreCellChangeEventMessage>());
				// The pot's sale drops its loot: the event reaches the server wrapped with it.
				var loot = (LootChangeEventMessage)game.Server.ChangeEvents.Single(e => e.message is LootChangeEventMessage).message;
				// Cell 2 is the sold flower pot; its sell event travels inside the loot event.
				Assert.Equal(2ul, Assert.IsType<SellCellChangeEventMessage>(loot.wrappedChangeEventMessage.GetMessage()).cellChangeEventMessage.cellId);
			}
		}

		[Fact]
		public void FullStorageRefusesAnItemDiscardingMakesRoomAndAStoredItemIsPlacedFree()
		{
			using (var game = Start()) {
				PlayerStandIn.Program.Hold(CellOf(Bakery).gameObject);
				Press(CellOf(Bakery), "Store");
				// After the Bakery went in, no space is left for a FlowerPot.
				Assert.Equal(0, BoardStorageManager.Instance.GetAvailableSpaceForItem(FlowerPot));
				PlayerStandIn.Program.Hold(CellOf(FlowerPot).gameObject);
				Press(CellOf(FlowerPot), "Store");
				// The refused store keeps the pot held and on the board.
				Assert.True(InEditMode);
				Assert.NotNull(SharedBoard.Instance.GetCellById(2));
				TapOutside();
				Assert.False(InEditMode);

				StorageCellBehaviour shed = Object.FindObjectsOfType<StorageCellBehaviour>().Single(s => s.enabled);
				// Two discards of one pot each leave room for one FlowerPot again.
				Send(shed, "StorageCellBehaviour.DiscardItem", FlowerPot, 1);
				Send(shed, "StorageCellBehaviour.DiscardItem", FlowerPot, 1);
				Assert.Equal(1, BoardStorageManager.Instance.GetAvailableSpaceForItem(FlowerPot));

				Cell unstored = NewCell(Bakery);
				Press(unstored, "Confirm");
				// Cash stays at 200: the Bakery comes out of storage unpaid, sent as an unstore
				// event and not as an add.
				Assert.Equal(200, Cash);
				Assert.Equal(0, BoardStorageManager.Instance.GetNumberInStorage(Bakery));
				Assert.Equal(FlowerPot, game.Sent<DiscardStoredItemChangeEventMessage>().Single().itemId);
				Assert.Equal(Bakery, game.Sent<UnstoreCellChangeEventMessage>().Single().itemId);
				Assert.Empty(game.Sent<AddCellChangeEventMessage>());
			}
		}

		[Fact]
		public void GroundAndWallTilesAreRetiledAndTheOldOnesStored()
		{
			using (var game = Start()) {
				Send(Board.transform, "BoardManager.EnterGroundEditMode", Sand);
				// Sand replaces the first Grass tile found; cash falls from 200 to 195 and the old
				// Grass tile goes into storage.
				PlayerStandIn.Program.Tap(Object.FindObjectsOfType<GroundBlock>().First(block => block.TileID == Grass).gameObject);
				PlayerLoop.RunFrame();
				Assert.Equal(195, Cash);
				Assert.Equal(1, SharedBoard.Instance.Ground.groundBlocks[0].groundTiles.Count(tile => tile == Sand));
				Assert.Equal(1, BoardStorageManager.Instance.GetNumberInStorage(Grass));
				// Ground edit mode is left before the wall edit mode is entered.
				Send(GameObject.Find("GameModeManager").transform, "GameModeManager.DisableCurrentGameMode");

				Send(Board.transform, "BoardWallFeature.EnterWallEditMode", WoodWall);
				PlayerStandIn.Program.Tap(Object.FindObjectsOfType<WallBlock>().First(block => block.TileId == BrickWall).gameObject);
				PlayerLoop.RunFrame();
				// 195 to 190 for the wood wall; the replaced brick wall is stored.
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
				WallDecoBlock loaded = Object.FindObjectsOfType<WallDecoBlock>().Single(deco => deco.ItemId == Window);
				Send(Board.transform, "BoardWallFeature.EnterWallDecoPlacementMode", Window);
				// The bought decoration is the one that was not loaded with the board.
				WallDecoBlock bought = Object.FindObjectsOfType<WallDecoBlock>().Single(deco => deco != loaded);
				// Onto the free wall at the board's left edge (x -0.5, z 1).
				PlayerStandIn.Program.Drag(bought.gameObject, new Vector3(0.2f, 0, 1.5f));
				Press(bought, "Confirm");
				Assert.False(InEditMode);
				// 200 to 190 for the Window; selling it later brings cash to 192.
				Assert.Equal(190, Cash);
				// The wall it was dropped on points back at it.
				Assert.Same(bought, bought.Wall.decorBlock);

				WallBlock first = loaded.Wall;
				PlayerStandIn.Program.Hold(loaded.gameObject);
				// Onto the free wall at the board's near edge (x 1, z -0.5).
				PlayerStandIn.Program.Drag(loaded.gameObject, new Vector3(1.5f, 0, 0.2f));
				TapOutside();
				// The drag moved the loaded Window onto a different wall.
				Assert.NotSame(first, loaded.Wall);
				PlayerStandIn.Program.Hold(loaded.gameObject);
				Press(loaded, "Store");
				Assert.Equal(1, BoardStorageManager.Instance.GetNumberInStorage(Window));
				PlayerStandIn.Program.Hold(bought.gameObject);
				Press(bought, "Sell");
				Assert.False(InEditMode);
				Assert.Equal(192, Cash);

				Assert.Single(game.Sent<AddWallDecoChangeEventMessage>());
				Assert.Single(game.Sent<MoveWallDecoChangeEventMessage>());
				Assert.Single(game.Sent<StoreWallDecoChangeEventMessage>());
				Assert.Single(game.Sent<SellWallDecoChangeEventMessage>());
			}
		}

		[Fact]
		public void ExpansionIsPaidSpedUpAndFinishedByItsStatesGrowingTheBoard()
		{
			using (var game = Start()) {
				Belsavel.Expansion.ExpansionBehaviour sign = null;
				// The lambda assigns sign as it polls, so sign holds the found expansion once
				// RunUntil returns.
				Assert.True(PlayerLoop.RunUntil(() => (sign = Object.FindObjectOfType<Belsavel.Expansion.ExpansionBehaviour>()) != null, 5));
				// 101 spent of 200 leaves 99, one short of the 100 the expansion costs, so the
				// first start is refused and the sign stays idle.
				Assert.True(CurrencyManager.Instance.SpendCurrency(101, CurrencyManager.CurrencyType.CASH));
				Send(sign, "AppExpansionBehaviour.StartExpansion");
				Assert.False(Singleton<UserInfo>.Instance.HasUnlockedItem("expansion1"));
				Assert.True(sign.IsIdle());
				CurrencyManager.Instance.AddCurrency(101, CurrencyManager.CurrencyType.CASH);

				Send(sign, "AppExpansionBehaviour.StartExpansion");
				Assert.True(Singleton<UserInfo>.Instance.HasUnlockedItem("expansion1"));
				// 200 less the 100 paid.
				Assert.Equal(100, Cash);
				PlayerLoop.RunFrame();
				Assert.True(sign.IsExpanding());

				int cost = sign.FertilizeCost;
				Assert.InRange(cost, 1, 10);
				Send(sign, "AppExpansionBehaviour.ExpansionFertilize");
				// Favor starts at 25 and falls by the speed-up's cost.
				Assert.Equal(25 - cost, Favor);
				PlayerLoop.RunSeconds(1);
				// The finished expansion removes its sign, and the board's grid grows to a height
				// of 8.
				Assert.Null(Object.FindObjectOfType<Belsavel.Expansion.ExpansionBehaviour>());
				Assert.Equal(8, Mathf.RoundToInt(BoardManager.Instance.grid.bounds.height));

				Assert.False(Assert.Single(game.Sent<Belsavel.CellBoard.ChangeEvents.AddExpansionChangeEventMessage>()).withFavor);
				Assert.Single(game.Sent<Belsavel.CellBoard.ChangeEvents.FertilizeExpansionChangeEventMessage>());
			}
		}

		[Fact]
		public void UpgradeWaitsForItsPartsBuysThemUsesThemAndSwapsTheItem()
		{
			using (var game = Start()) {
				var upgraded = Listen("UpgradeItem");
				Cell bakery = CellOf(Bakery);
				// Without its parts the upgrade changes nothing.
				Send(bakery, "AppCell.OnUpgradePressed");
				Assert.Equal(Bakery, bakery.ItemId);

				Send(bakery, "AppCell.OnBuyUpgradePartsPressed");
				// Two bricks cost 4 favor, 25 to 21; the second purchase below charges nothing,
				// since the parts are already held.
				Assert.Equal(21, Favor);
				Assert.Equal(2, BoardStorageManager.Instance.GetNumberInStorage(Brick));
				Send(bakery, "AppCell.OnBuyUpgradePartsPressed");
				Assert.Equal(21, Favor);

				// The upgrade uses both bricks and swaps cell 1 to the Big Bakery; pressing again
				// leaves it as it is.
				Send(bakery, "AppCell.OnUpgradePressed");
				Assert.Equal(0, BoardStorageManager.Instance.GetNumberInStorage(Brick));
				Assert.Equal(BigBakery, SharedBoard.Instance.GetCellById(1).BaseCell.itemId);
				Assert.Single(upgraded);
				Send(bakery, "AppCell.OnUpgradePressed");
				Assert.Equal(BigBakery, bakery.ItemId);

				BuyAllItemsChangeEventMessage bought = game.Sent<BuyAllItemsChangeEventMessage>().Single();
				Assert.Equal(new[] { Brick }, bought.itemIds);
				Assert.Equal(new[] { 2 }, bought.quantities);
				// One upgrade reaches the server: the cell and its new item.
				UpgradeCellChangeEventMessage upgrade = game.Sent<UpgradeCellChangeEventMessage>().Single();
				// Cell id and new item are compared together as one tuple.
				Assert.Equal((1ul, BigBakery), (upgrade.cellChangeEventMessage.cellId, upgrade.itemId));
			}
		}
	}
}
