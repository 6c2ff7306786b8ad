using System.Collections.Generic;
using Belsavel.Core;

namespace Belsavel.Game
{
	/// <summary>
	/// The story vignettes of the world map by level id, from the "WorldMapVignettes" entry of the
	/// game context.
	/// </summary>
	public class WorldMapVignettes : GameContextModel<WorldMapVignetteDictionaryMessage, WorldMapVignettes>
	{
		/// <summary>
		/// Empty until the game context has delivered the vignettes.
		/// </summary>
		public Dictionary<int, WorldMapVignetteMessage> Vignettes
		{
			get { return Data != null ? Data.data : new Dictionary<int, WorldMapVignetteMessage>(); }
		}
	}
}
