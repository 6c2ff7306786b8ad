using Belsavel.GameModes;

namespace Belsavel.CellBoard {
	/// <summary>
	/// Local board mode. Unlike the global board a local board is located in the game world
	/// and can be viewd at any time.
	/// </summary>
	public class LocalBoardMode : GameMode {

	}
}
