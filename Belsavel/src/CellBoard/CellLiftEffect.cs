/*
 * Raises the object along y when the component is added and puts it back down when the component
 * is destroyed. Each frame, _lerp grows by deltaTime times liftSpeed. With a speed of 9 it reaches
 * 1 in about 0.11 s, and y becomes baseY + curve(1) × 0.3. When the lift completes,
 * OnCellLiftFinished is sent to the listener, or to this object if no listener is set.
 */
using UnityEngine;
using System.Collections;

namespace Belsavel.CellBoard
{
	public class CellLiftEffect : MonoBehaviour 
	{
		public float baseY;
		public AnimationCurve liftCurve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
		public float liftAmount = 0.3f;
		public float liftSpeed = 9f;
		public GameObject listener;

		private bool _lifting = false;
		private float _lerp = 0f;

		void Awake()
		{
			LiftObject();
		}

		void OnDestroy()
		{
			DropObject();
		}

		void LiftObject()
		{
			StartCoroutine(SmoothLift());
		}

		void DropObject()
		{
			// Stops a lift that is still running and sets the height to baseY + curve(0) ×
			// liftAmount.
			_lifting = false;
			_lerp = 0f;
			UpdateTransform();
		}

		void UpdateTransform()
		{
			gameObject.transform.position = new Vector3(gameObject.transform.position.x,
				baseY + liftCurve.Evaluate(_lerp) * liftAmount, gameObject.transform.position.z);
		}

		IEnumerator SmoothLift()
		{
			_lerp = 0f;
			_lifting = true;
			
			while (_lerp < 1f)
			{
				if (!_lifting)
				{
					break;
				}
				
				_lerp = Mathf.Clamp(_lerp + Time.deltaTime * liftSpeed, 0, 1);
				UpdateTransform();
				
				if (_lerp >= 1f)
				{
					HandleLiftFinished();
				}
				
				yield return new WaitForEndOfFrame();
			}
			
			UpdateTransform();
			yield return null;
		}

		void HandleLiftFinished()
		{
			var sendMessage = listener ?? gameObject;
			sendMessage.SendMessage("OnCellLiftFinished", this, SendMessageOptions.DontRequireReceiver);
		}
	}
}
