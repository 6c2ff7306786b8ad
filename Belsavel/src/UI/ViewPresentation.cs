namespace Belsavel.UI
{
	/// <summary>
	/// How ViewPresentationManager treats a pushed presentation: Immediate runs at once, Background
	/// waits until no other presentation is showing.
	/// </summary>
	public enum ViewPresentation
	{
		Immediate,
		Background
	}
}
