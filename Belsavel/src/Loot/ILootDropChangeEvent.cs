using Belsavel.Core.AppConstants;
using Belsavel.Core.Protobuf;
using Belsavel.Items;
using UnityEngine;

namespace Belsavel.Loot
{
	
	/// <summary>
	/// Loot drop change event.
	/// This interface is for app-specific loot events to broadcast themselves.
	/// All new loot events added to the app need to implement this interface before they are stored to the server.
	/// </summary>
	public interface ILootDropChangeEvent
	{
		/// <summary>
		/// Is the loot valid when the user taps on it and it renders on screen.
		/// Ideally, all the loot matrix if filled out in the game contexts.
		/// </summary>
		/// <param name="itemLoot">Item loot.</param>
		bool IsValid(ItemLootMessage itemLoot);

		/// <summary>
		/// Each individual app must create a unique loot Hash.
		/// When the user taps on that item and a qt-complete event is fired off.
		/// We identify the specific loot tapped through the loot hash on the client and similarly on the server.
		/// </summary>
		string LootHashPrefix();

		/// <summary>
		/// Where does the loot drop occurs in our app. Pass back a Vector3.
		/// </summary>
		Vector3 DropPosition();
	}
}
