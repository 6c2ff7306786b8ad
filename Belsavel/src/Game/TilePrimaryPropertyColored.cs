using Belsavel.Core.Protobuf;

namespace Belsavel.Game
{
	/// <summary>
	/// An ordinary tile of one colour; three or more of a colour in a line match.
	/// </summary>
	public class TilePrimaryPropertyColored : TilePrimaryProperty
	{
		public TilePrimaryPropertyColoredMessage message;

		public override TilePrimaryPropertyType PropertyType()
		{
			return TilePrimaryPropertyType.Colored;
		}

		public override void SetupWithMessage(ProtobufMessage msg)
		{
			message = (TilePrimaryPropertyColoredMessage)msg;
		}

		protected override ProtobufMessage Message {
			get { return message; }
		}

		public override int TileColor {
			get { return message.tileColor; }
		}

		public override bool CanMatchWith(Tile t)
		{
			return t != null && t.PrimaryProperty != null && t.TileColor == TileColor;
		}

		public override bool Reshufflable()
		{
			return true;
		}
	}
}
