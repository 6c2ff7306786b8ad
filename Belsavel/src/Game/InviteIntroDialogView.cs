/*
 * Passes the invite button tap to the controller set in Configure.
 */
using UnityEngine;

using Belsavel.Core;
using Belsavel.Core.API;

namespace Belsavel.Game
{
	public class InviteIntroDialogView : MonoBehaviour, IConfigurable<InviteIntroDialogController>
	{
		private InviteIntroDialogController _controller;

		public InviteIntroDialogView()
		{
		}
		
		public void Configure(InviteIntroDialogController controller)
		{
			_controller = controller;
		}
		
		public void OnInviteButtonTapped()
		{
			_controller.InviteFriends();
		}
	}
}
