/*
 * Forwards an ended tap to the assigned ICTATap delegate and always reports itself active.
 */
using UnityEngine;
using Belsavel.Core;
using Belsavel.InputHandling;

namespace Belsavel.Game
{
	public class CTATapResponder : MonoBehaviour {
		public ICTATap OnTapDelegate;

		public void OnObjectTapEnded()
		{
			OnTapDelegate.OnCTATap();
		}

		public bool IsActive()
		{
			return true;
		}
	}
}
