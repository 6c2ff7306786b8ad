/*
 * Relays the notification-accept button to the controller, which sets the push device token and
 * hides the dialog; Configure must run first.
 */
using Belsavel.Core;
using UnityEngine;

namespace Belsavel.Game.UI {
	
	public class PreAuthorizationView : MonoBehaviour, IConfigurable<PreAuthorizationViewController> {
		
		private PreAuthorizationViewController _controller;
		
		public void Configure (PreAuthorizationViewController inputController) {
			_controller = inputController;	
		}
		
		public void AcceptNotifications() {
			_controller.SetDeviceToken();
		}
	}
}
