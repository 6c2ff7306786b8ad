using System;
using UnityEngine;

namespace Belsavel.UI
{
	/// <summary>
	/// Plays the tweens on its object (TweenRectTranslationPoints) from start to end over
	/// DurationInSeconds while the object is active. Play is true while playing and turns false at
	/// the end; PlayOneShot plays once from the start and then calls back.
	/// </summary>
	public class TweenController : MonoBehaviour
	{
		[SerializeField]
		float _durationInSeconds = 1.0f;

		[SerializeField]
		bool _play;

		float _elapsedTime;
		Action _oneShotCallback;

		public float DurationInSeconds
		{
			get { return _durationInSeconds; }
			set { _durationInSeconds = value; }
		}

		/// <summary>
		/// Setting it true (again) plays from the start.
		/// </summary>
		public bool Play
		{
			get { return _play; }
			set
			{
				_play = value;
				_elapsedTime = 0.0f;
			}
		}

		public void PlayOneShot(Action callback)
		{
			_oneShotCallback = callback;
			Play = true;
			ApplyTweens(0.0f);
		}

		void Update()
		{
			if (!_play)
			{
				return;
			}

			_elapsedTime += Time.deltaTime;
			float progress = _durationInSeconds > 0.0f ? Mathf.Clamp01(_elapsedTime / _durationInSeconds) : 1.0f;
			ApplyTweens(progress);

			if (progress >= 1.0f)
			{
				_play = false;

				Action callback = _oneShotCallback;
				_oneShotCallback = null;
				if (callback != null)
				{
					callback();
				}
			}
		}

		void ApplyTweens(float progress)
		{
			foreach (TweenRectTranslationPoints translation in GetComponents<TweenRectTranslationPoints>())
			{
				translation.ApplyTween(progress);
			}
		}
	}
}
