namespace Belsavel.Game
{
	/// <summary>
	/// Interface for board/gameplay animations that play a sequence.
	/// 
	/// At any given time the destroy method may be called without the 
	/// sequence either beginning or completing. It is up to the object to hide
	/// itself if needed during the destruction process.
	/// </summary>
	public interface IBoardAnimation
	{
		/// <summary>
		/// Check to see if this object can be destroyed
		/// </summary>
		bool ShouldDestroy();

		/// <summary>
		/// Called to begin the animation sequence
		/// </summary>
		void StartAnimation();

		/// <summary>
		/// Called to destroy this object. This is called possibly even if the sequences 
		/// are not completed.
		/// 
		/// It is safe to flag as complete during this step, because the animation pool ignores these calls.
		/// </summary>
		void Destroy();
	}
}
