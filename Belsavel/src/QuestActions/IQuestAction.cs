/*
 * A quest action performed from command parts. It is named by its command and ranked either
 * game-specific or shared.
 */
namespace Belsavel.QuestActions
{
	public enum QuestActionPriority
	{
		GameSpecific,
		Shared,
	}

	public interface IQuestAction
	{
		bool Perform(string[] commandComponents);
		string GetCommand();
		QuestActionPriority GetPriority();
	}
}
