using Belsavel.Core.Protobuf;

namespace Belsavel.Game
{
	/// <summary>
	/// A special tile made by a long match: it matches with its colour (a type destroyer has none)
	/// and, when removed, clears its row, its column, both, or every tile of a colour.
	/// </summary>
	public class TilePrimaryPropertySpecial : TilePrimaryProperty
	{
		public TilePrimaryPropertySpecialMessage message;

		public SpecialTileType SpecialType {
			get { return (SpecialTileType)message.specialType; }
		}

		public override TilePrimaryPropertyType PropertyType()
		{
			return TilePrimaryPropertyType.Special;
		}

		public override void SetupWithMessage(ProtobufMessage msg)
		{
			message = (TilePrimaryPropertySpecialMessage)msg;
		}

		protected override ProtobufMessage Message {
			get { return message; }
		}

		public override int TileColor {
			get { return SpecialType == SpecialTileType.TypeDestroyer ? -1 : message.tileColor; }
		}

		public override string PrefabName()
		{
			return "Tiles/" + SpecialType + (TileColor < 0 ? "" : "_" + TileColor);
		}

		public override bool CanMatchWith(Tile t)
		{
			return TileColor >= 0 && t != null && t.TileColor == TileColor;
		}
	}
}
