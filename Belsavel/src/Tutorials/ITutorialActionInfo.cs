namespace Belsavel.Tutorials
{
	/// <summary>
	/// A part of an action's settings, read from its message.
	/// </summary>
	public interface ITutorialActionInfo
	{
		void LoadFromMessage(TutorialActionMessage message);
	}
}
