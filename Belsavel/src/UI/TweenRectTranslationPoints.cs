using UnityEngine;

namespace Belsavel.UI
{
	/// <summary>
	/// A translation tween between two local positions, driven by the TweenController on the same
	/// object.
	/// </summary>
	public class TweenRectTranslationPoints : MonoBehaviour
	{
		[SerializeField]
		Vector3 _startLocalPosition;

		[SerializeField]
		Vector3 _targetLocalPosition;

		public Vector3 StartLocalPosition
		{
			get { return _startLocalPosition; }
			set { _startLocalPosition = value; }
		}

		public Vector3 TargetLocalPosition
		{
			get { return _targetLocalPosition; }
			set { _targetLocalPosition = value; }
		}

		/// <summary>
		/// Progress 0 is the start position and 1 the target.
		/// </summary>
		public void ApplyTween(float progress)
		{
			transform.localPosition = Vector3.Lerp(_startLocalPosition, _targetLocalPosition, progress);
		}
	}
}
