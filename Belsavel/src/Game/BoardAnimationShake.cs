using UnityEngine;

namespace Belsavel.Game
{
	/// <summary>
	/// Shakes a GameObject (the camera, for the board) up and down for a while.
	/// </summary>
	public class BoardAnimationShake : BoardAnimationTimed
	{
		private GameObject _target;
		private float _magnitude;

		public static BoardAnimationShake MakeObject(GameObject target, float duration, float magnitude)
		{
			BoardAnimationShake shake = MakeOn<BoardAnimationShake>("BoardAnimationShake", Vector3.zero, duration);
			shake._target = target;
			shake._magnitude = magnitude;
			return shake;
		}

		protected override void OnAnimationStart()
		{
			if (_target != null) {
				gameObject.AddComponent<AnimationShake>().StartAnimation(_target, _duration, _magnitude);
			}
		}

		protected override void OnAnimationEnd()
		{
			Destroy();
		}
	}
}
