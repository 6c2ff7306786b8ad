/*
 * Button handlers on a Dialog prefab that invoke the controller's positive or negative callbacks,
 * which also hide the dialog; Configure must run before a button is pressed.
 */
using Belsavel.Core;
using UnityEngine;

namespace Belsavel.UI {

	[RequireComponent(typeof(Dialog))]
	public class GenericConfirmationView : MonoBehaviour, IConfigurable<GenericConfirmationViewController> {
		private GenericConfirmationViewController _controller;

		public void Configure(GenericConfirmationViewController inputController) {
			_controller = inputController;
		}
			
		public void ConfirmPositive() {
			_controller.confirmPositive();
		}

		public void ConfirmNegative() {
			_controller.confirmNegative();
		}
	}
}
