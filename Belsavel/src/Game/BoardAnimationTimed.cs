using UnityEngine;

namespace Belsavel.Game
{
	/// <summary>
	/// A board animation on its own GameObject that lasts a set time from StartAnimation; once the
	/// time is up it may be destroyed, and Destroy removes its GameObject.
	/// </summary>
	public abstract class BoardAnimationTimed : MonoBehaviour, IBoardAnimation
	{
		protected float _duration;
		protected bool _started;
		protected bool _finished;
		private float _endTime;

		public virtual bool ShouldDestroy()
		{
			return _finished;
		}

		public virtual void StartAnimation()
		{
			if (_started) {
				return;
			}
			_started = true;
			_endTime = Time.time + _duration;
			OnAnimationStart();
		}

		public virtual void Destroy()
		{
			_finished = true;
			if (gameObject != null) {
				Object.Destroy(gameObject);
			}
		}

		protected virtual void Update()
		{
			if (_started && !_finished && Time.time >= _endTime) {
				_finished = true;
				OnAnimationEnd();
			}
		}

		protected virtual void OnAnimationStart()
		{
		}

		protected virtual void OnAnimationEnd()
		{
		}

		protected static T MakeOn<T>(string name, Vector3 position, float duration) where T : BoardAnimationTimed
		{
			GameObject animationObject = new GameObject(name);
			animationObject.transform.position = position;
			T animation = animationObject.AddComponent<T>();
			animation._duration = duration;
			return animation;
		}
	}
}
