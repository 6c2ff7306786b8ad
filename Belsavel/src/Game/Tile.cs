using UnityEngine;
using Belsavel.Puzzle;

namespace Belsavel.Game
{
	/// <summary>
	/// A tile on the board. Its primary property says what it is; AssignSlot moves it to a slot, and
	/// while it swaps or falls it glides there, returning to Idle on arrival.
	/// </summary>
	public class Tile : MonoBehaviour, ITile
	{
		public enum State
		{
			Idle,
			Swapping,
			Falling,
			Removing
		}

		public const float SWAP_SPEED = 6f;
		public const float FALL_SPEED = 10f;

		public int SlotX { get; set; }
		public int SlotY { get; set; }

		public State TileState { get; set; }

		public TileSlot Slot { get; private set; }

		private ITilePrimaryProperty _primaryProperty;

		/// <summary>
		/// Setting it sets the tile up for the new property, which is told the one it replaces.
		/// </summary>
		public ITilePrimaryProperty PrimaryProperty {
			get { return _primaryProperty; }
			set {
				ITilePrimaryProperty previous = _primaryProperty;
				_primaryProperty = value;
				if (previous != null && previous != value) {
					previous.DestroyGameObject(false, false);
				}
				if (value != null) {
					value.SetupGameObject(this, previous);
				}
			}
		}

		public T PrimaryPropertyForType<T>() where T : class, ITilePrimaryProperty
		{
			return _primaryProperty as T;
		}

		/// <summary>
		/// The tile's colour, -1 for a tile without one.
		/// </summary>
		public int TileColor {
			get {
				TilePrimaryProperty property = _primaryProperty as TilePrimaryProperty;
				return property == null ? -1 : property.TileColor;
			}
		}

		/// <summary>
		/// The tile leaves its slot (if it still holds it) for the given one.
		/// </summary>
		public void AssignSlot(TileSlot slot)
		{
			if (Slot != null && Slot.TileObject == this) {
				Slot.TileObject = null;
			}
			Slot = slot;
			if (slot != null) {
				slot.TileObject = this;
				SlotX = slot.X;
				SlotY = slot.Y;
			}
		}

		/// <summary>
		/// Turns the tile into a special of its colour.
		/// </summary>
		public void MakeSpecial(SpecialTileType specialTileType)
		{
			TilePrimaryPropertySpecialMessage message = new TilePrimaryPropertySpecialMessage();
			message.tileColor = TileColor < 0 ? 0 : TileColor;
			message.specialType = (int)specialTileType;
			TilePrimaryPropertySpecial special = new TilePrimaryPropertySpecial();
			special.SetupWithMessage(message);
			PrimaryProperty = special;
		}

		public bool CanMatchWith(Tile other)
		{
			return _primaryProperty != null && other != null && _primaryProperty.CanMatchWith(other);
		}

		/// <summary>
		/// Removes the tile: its property plays its removal and the object goes after the delay.
		/// </summary>
		public void Remove(float delay, bool shouldScore, bool isRecipe)
		{
			TileState = State.Removing;
			AssignSlot(null);
			if (_primaryProperty != null) {
				_primaryProperty.DestroyGameObject(shouldScore, isRecipe);
			}
			Destroy(gameObject, delay);
		}

		private void Update()
		{
			if ((TileState != State.Swapping && TileState != State.Falling) || Slot == null) {
				return;
			}
			Vector3 target = Slot.transform.position;
			float speed = TileState == State.Swapping ? SWAP_SPEED : FALL_SPEED;
			Vector3 toTarget = target - transform.position;
			float step = speed * Time.deltaTime;
			if (toTarget.magnitude <= step) {
				transform.position = target;
				TileState = State.Idle;
			}
			else {
				transform.position = transform.position + toTarget.normalized * step;
			}
		}
	}
}
