using Belsavel.Social;

namespace Belsavel.Game
{
	/// <summary>
	/// One friend row of the social friend picker: the friend, the row index and the picker that
	/// keeps the selection.
	/// </summary>
	public class SocialRowController
	{
		public SocialController parentController;
		public IFBUserProfile profile;
		public int index;

		public void RowSelected(bool selected)
		{
			parentController.RowSelected(index, selected);
		}
	}
}
