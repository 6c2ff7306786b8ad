namespace Belsavel.Game
{
	/// <summary>
	/// Only Dialog and PreBossToss are still in use.
	/// </summary>
	public enum TutorialActionType
	{
		Dialog, // Puts dialog up on the screen
		Swap, // Deprecated. Used to swap two tiles into a match.
		SelectBoost, // Deprecated. Used to select a boost from the menu.
		UseBoostOnSlot, // Deprecated. Used to click on a slot to use a boost.
		/// <summary>
		/// Automates the boss toss after the scripted swaps.
		/// </summary>
		PreBossToss, // Swap two tiles into matches and automate the boss toss at the end of level.
	}
}
