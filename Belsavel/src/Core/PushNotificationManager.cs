using UnityEngine;
using System.Collections;
using Belsavel.Core.API;

//This class manages registration for remote push notifications via DeviceNotifications,
//as well as sending the device token to the server.

namespace Belsavel.Core
{
	public class PushNotificationManager : Singleton<PushNotificationManager> {
	
		public void Initialize()
		{
            LoginController.OnLoginSuccess += HandleOnLoginSuccess;
		}

        public void PromptForNotificationPermissions()
        {
			#if UNITY_IPHONE
            SetDeviceToken();
			#endif
        }

        void HandleOnLoginSuccess( IAPIRequest request, ResponseMessage response)
        {
            SetDeviceToken();
        }

		#region APNS Support

        public void SetDeviceToken() 
        {
            AcceptNotifications();
            DeviceNotifications.Instance.RegisterForRemoteNotification();
            DeviceNotifications.Instance.GetNotificationTokenAsync(gameObject.name, "SendTokenToServerWithToken");
        }

        private bool DidAcceptNotifications() {
			return PlayerPrefsX.GetBool("AcceptedNotifications");
        }

        private void AcceptNotifications() {
			PlayerPrefsX.SetBool("AcceptedNotifications", true);
        }

		private bool SendTokenToServer() {
			string deviceToken = DeviceNotifications.Instance.NotificationToken;
			
			if (!string.IsNullOrEmpty(deviceToken)) 
			{
                SendTokenToServerWithToken(deviceToken);
				return true;
			}
			return false;
		}

        public void SendTokenToServerWithToken(string deviceToken) 
        {
			SetDeviceTokenMessage message = new SetDeviceTokenMessage();
			message.deviceToken = deviceToken;
			StormAPI.Instance.PerformRequest<SetDeviceTokenMessage>(message, null);
        }
        
        private IEnumerator SendTokenToServerRoutine() 
        {
			int attempts = 0;
                
			while (attempts < 3) 
			{
				attempts++;
				if (!string.IsNullOrEmpty(DeviceNotifications.Instance.RegistrationError)) {
					//error.
					break;
				}
				if (SendTokenToServer()) {
					//success
					break;
				}
                    
				yield return new WaitForSeconds(1.0f);
			}
        }

		#endregion

		protected override void OnDestroy()
		{
			LoginController.OnLoginSuccess -= HandleOnLoginSuccess;
		}
	}
}
