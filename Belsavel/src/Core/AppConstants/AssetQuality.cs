namespace Belsavel.Core.AppConstants
{
	/// <summary>
	/// The device tier that picks which quality of assets to load.
	/// </summary>
	public enum AssetQuality
	{
		Low = 0,
		Medium,
		High,
	}
}
