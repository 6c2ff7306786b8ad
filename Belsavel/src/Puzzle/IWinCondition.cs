/*
 * A win condition: complete the goal, check whether it is reached, and reset.
 */
namespace Belsavel.Puzzle
{
	public interface IWinCondition
	{
		void CompleteGoal();
		bool ReachedGoal();
		void Reset();
	}
}
