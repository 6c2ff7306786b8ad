using System.Collections.Generic;
using UnityEngine;
using Belsavel.Core.Protobuf;
using Belsavel.Puzzle;

namespace Belsavel.Game
{
	/// <summary>
	/// The board's grid of slots and their tiles. Row 0 is the top row: tiles fall toward higher rows.
	/// Slot centres sit one world unit apart, on the same grid as the border's corners.
	/// </summary>
	public class AppPuzzleBoard : IPuzzleBoard
	{
		public int Width { get; set; }
		public int Height { get; set; }
		public IBoardInitializer BoardInitializer { get; set; }
		public ITilePicker TilePicker { get; set; }
		public IMatchFinder MatchFinder { get; set; }
		public ITileSlotFactory SlotFactory { get; set; }
		public ITileFactory TileFactory { get; set; }

		private TileSlot[,] _slots;
		private readonly List<ITileSlot> _boardSlots = new List<ITileSlot>();

		public bool SlotsInitialized {
			get { return _slots != null; }
		}

		/// <summary>
		/// Every slot that is on the board (not Empty), row by row.
		/// </summary>
		public List<ITileSlot> BoardSlots {
			get { return _boardSlots; }
		}

		public AppPuzzleBoard(Transform parent)
		{
			SlotFactory = new AppTileSlotFactory(parent);
			TileFactory = new AppTileFactory(this, parent);
			MatchFinder = new AppMatchFinder(this);
			TilePicker = new AppTilePicker();
			BoardInitializer = new AppBoardInitializer();
		}

		/// <summary>
		/// Makes the grid's slots; Empty slots are kept out of every lookup.
		/// </summary>
		public void MakeSlots(int width, int height, Dictionary<int, AppTileSlotMessage> slotMessages)
		{
			Width = width;
			Height = height;
			_slots = new TileSlot[width, height];
			_boardSlots.Clear();
			for (int y = 0; y < height; y++) {
				for (int x = 0; x < width; x++) {
					TileSlot slot = (TileSlot)SlotFactory.MakeTileSlot(WorldPositionFromGamePosition(x, y), x, y);
					AppTileSlotMessage slotMessage;
					if (slotMessages.TryGetValue(y * width + x, out slotMessage)) {
						slot.message = slotMessage;
						slot.SlotType = slotMessage.type;
					}
					_slots[x, y] = slot;
					if (slot.SlotType != TileSlot.Type.Empty) {
						_boardSlots.Add(slot);
					}
				}
			}
			foreach (TileSlot slot in _boardSlots) {
				slot.Neighbors = new List<ITileSlot>();
				AddNeighbor(slot, slot.X, slot.Y - 1);
				AddNeighbor(slot, slot.X, slot.Y + 1);
				AddNeighbor(slot, slot.X - 1, slot.Y);
				AddNeighbor(slot, slot.X + 1, slot.Y);
			}
		}

		private void AddNeighbor(TileSlot slot, int x, int y)
		{
			TileSlot neighbor = SlotAtPosition<TileSlot>(x, y);
			if (neighbor != null) {
				slot.Neighbors.Add(neighbor);
			}
		}

		public T SlotAtPosition<T>(float x, float y) where T : ITileSlot
		{
			Vector3 origin = WorldPositionFromGamePosition(0, 0);
			int gridX = Mathf.FloorToInt(x - origin.x + 0.5f);
			int gridY = Mathf.FloorToInt(origin.y - y + 0.5f);
			return SlotAtPosition<T>(gridX, gridY);
		}

		public T SlotAtPosition<T>(int x, int y) where T : ITileSlot
		{
			if (_slots == null || x < 0 || y < 0 || x >= Width || y >= Height || _slots[x, y].SlotType == TileSlot.Type.Empty || !(_slots[x, y] is T)) {
				return default(T);
			}
			return (T)(ITileSlot)_slots[x, y];
		}

		/// <summary>
		/// The slot under a screen position, or null.
		/// </summary>
		public TileSlot SlotAtTouchPosition(Vector2 touchPosition)
		{
			if (Camera.main == null) {
				return null;
			}
			Vector3 world = Camera.main.ScreenToWorldPoint(new Vector3(touchPosition.x, touchPosition.y, 0));
			return SlotAtPosition<TileSlot>(world.x, world.y);
		}

		public ITile AddTileAtSlot(int x, int y, ProtobufMessage message)
		{
			return AddTileAtSlot(SlotAtPosition<TileSlot>(x, y), message);
		}

		public ITile AddTileAtSlot(ITileSlot slot, ProtobufMessage message)
		{
			return slot == null ? null : TileFactory.MakeTileForSlot(message, slot);
		}

		public ITile AddFallingTile(ITileSlot slot, Vector3 position, ProtobufMessage message)
		{
			return TileFactory.MakeFallingTileForSlot(message, slot, position, this);
		}

		public Vector3 WorldPositionFromGamePosition(int x, int y)
		{
			return new Vector3(x + 0.5f - 4.5f + AppBoardController.board_offset.x, Height - y - 0.5f - 4.5f + AppBoardController.board_offset.y, 0);
		}

		public List<ITileSlot> SlotsInRow(int row)
		{
			List<ITileSlot> slots = new List<ITileSlot>();
			foreach (ITileSlot slot in _boardSlots) {
				if (slot.Y == row) {
					slots.Add(slot);
				}
			}
			return slots;
		}

		public List<ITileSlot> SlotsInColumn(int column)
		{
			List<ITileSlot> slots = new List<ITileSlot>();
			foreach (ITileSlot slot in _boardSlots) {
				if (slot.X == column) {
					slots.Add(slot);
				}
			}
			return slots;
		}

		/// <summary>
		/// Two neighbouring slots whose tiles may both be swapped.
		/// </summary>
		public bool IsValidMove(params ITileSlot[] slots)
		{
			if (slots.Length != 2) {
				return false;
			}
			TileSlot a = slots[0] as TileSlot;
			TileSlot b = slots[1] as TileSlot;
			return a != null && b != null && a.Neighbors.Contains(b) && a.CanSwap() && b.CanSwap();
		}

		public SlotEnumerator<T> SlotEnumerator<T>() where T : ITileSlot
		{
			return new SlotEnumerator<T>(_boardSlots);
		}

		public SlotWithTileEnumerator<T> SlotWithTileEnumerator<T>() where T : ITileSlot
		{
			return new SlotWithTileEnumerator<T>(_boardSlots);
		}

		/// <summary>
		/// A boss may throw onto an ordinary tile away from the entrances, on a slot the level allows,
		/// and a slot property only onto a slot that does not have it yet.
		/// </summary>
		public bool SlotIsValidBossTarget(TileSlot slot, List<TileSlot> entrances, IBossTossDescriptor descriptor)
		{
			if (slot == null || slot.SlotType == TileSlot.Type.Empty || (slot.message != null && slot.message.noBossToss)) {
				return false;
			}
			if (entrances != null && entrances.Contains(slot)) {
				return false;
			}
			if (slot.TileObject == null || slot.TileObject.PrimaryProperty == null || slot.TileObject.PrimaryProperty.PropertyType() != TilePrimaryPropertyType.Colored) {
				return false;
			}
			BossTossDescriptorTileSlotProperty slotDescriptor = descriptor as BossTossDescriptorTileSlotProperty;
			return slotDescriptor == null || !slot.properties.ContainsKey(slotDescriptor.PropertyType());
		}

		public void Clear()
		{
			foreach (TileSlot slot in _boardSlots) {
				slot.Reset();
			}
			SlotFactory.Clear();
			_slots = null;
			_boardSlots.Clear();
		}
	}
}
