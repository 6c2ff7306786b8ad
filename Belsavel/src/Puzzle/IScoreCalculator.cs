/*
 * Holds a settable score and a read-only star count, with Initialize and Reset.
 */
namespace Belsavel.Puzzle
{
	public interface IScoreCalculator
	{
		int Score { get; set; }
		int Stars { get; }
		void Initialize();
		void Reset();
	}
}
