using System.Collections.Generic;

namespace Belsavel.Game
{
	/// <summary>
	/// The board animations playing: each starts when added; Animating drops the finished ones and
	/// tells whether any still plays.
	/// </summary>
	public class BoardAnimationList
	{
		private readonly List<IBoardAnimation> _animations = new List<IBoardAnimation>();

		public void Add(IBoardAnimation animation)
		{
			_animations.Add(animation);
			animation.StartAnimation();
		}

		public void Add(List<IBoardAnimation> animations)
		{
			foreach (IBoardAnimation animation in animations) {
				Add(animation);
			}
		}

		public bool Animating()
		{
			for (int i = _animations.Count - 1; i >= 0; i--) {
				if (_animations[i].ShouldDestroy()) {
					_animations[i].Destroy();
					_animations.RemoveAt(i);
				}
			}
			return _animations.Count > 0;
		}

		public void Clear()
		{
			foreach (IBoardAnimation animation in _animations) {
				animation.Destroy();
			}
			_animations.Clear();
		}
	}
}
