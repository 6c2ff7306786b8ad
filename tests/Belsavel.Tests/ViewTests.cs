/*
 * Checks the view system: a message dialog's buttons reach the caller's callbacks, the back key
 * closes dialogs but not the busy one, notices from the login reply open one after another, a
 * background presentation waits for the current one, and a dismiss before the busy dialog loads
 * stops it ever showing. Tests that do not build a GameHarness call PlayerLoop.Reset first, and
 * all steps use view paths under MainCanvas.
 */
using System;
using System.Linq;
using Belsavel.Core;
using Belsavel.DisplayNotice.UI;
using Belsavel.Game;
using Belsavel.UI;
using UnityEngine;
using Xunit;

namespace Belsavel.Tests
{
	/// <summary>J9 (views: dialogs through ViewManager, the back key) and J10 (display notices after login).</summary>
	[Collection("Game")]
	public class ViewTests
	{
		/// <summary>The active view of that name under the main canvas, or null.</summary>
		static GameObject View(string name)
		{
			return GameObject.Find("MainCanvas/" + name);
		}

		static void RunUntilShown(string name)
		{
			Assert.True(PlayerLoop.RunUntil(() => View(name) != null, 5), name + " did not open");
		}

		static void PressBack()
		{
			// Escape is the back key; half a second of frames lets the dialog finish closing
			// before the caller checks.
			PlayerLoop.PressKey(KeyCode.Escape);
			PlayerLoop.RunSeconds(0.5f);
		}

		[Fact]
		public void DialogButtonsReachTheCallerAndBackClosesIt()
		{
			// No GameHarness here, so the loop is reset before presenting views on its own.
			PlayerLoop.Reset();
			int positive = 0, negative = 0;
			// The two callbacks only count their calls, so the asserts can see each button reach
			// the caller exactly once.
			var controller = new MessageViewController("Header", "Body", "MessageDialog", "Yes", "No", () => positive++, () => negative++);
			MessageViewController.Present(controller, ViewPresentation.Immediate);
			RunUntilShown("MessageDialog");
			PlayerLoop.RunSeconds(0.5f);
			Assert.Equal("Yes", View("MessageDialog/_positiveButtonText").GetComponent<FontController>().text);
			// One dialog is not dimmed: the underlay comes from the second dialog up.
			Assert.Null(View("Dialog Underlay"));

			MessageView view = View("MessageDialog").GetComponent<MessageView>();
			// Both buttons are pressed on the same view, and each callback runs once.
			view.ConfirmPositiveButtonPressed();
			view.ConfirmNegativeButtonPressed();
			Assert.Equal(1, positive);
			Assert.Equal(1, negative);

			// The back key still closes the dialog after its buttons were pressed.
			PressBack();
			Assert.Null(View("MessageDialog"));
		}

		[Fact]
		public void NoticesFromTheLoginReplyOpenInOrder()
		{
			using (var game = new GameHarness()) {
				game.RunUntilState("Map");
				RunUntilShown("MandatoryNoticeDialog");
				// The mandatory notice comes first, and the rate dialog waits until it is closed.
				Assert.Equal("Welcome back", View("MandatoryNoticeDialog/headerText").GetComponent<FontController>().text);
				Assert.Null(View("RateThisGameDialog"));

				View("MandatoryNoticeDialog").GetComponent<MandatoryNoticeView>().ButtonPressed();
				RunUntilShown("RateThisGameDialog");
				Assert.Null(View("MandatoryNoticeDialog"));
				Assert.Null(View("FBConnectDialog"));

				// Rating closes that notice and opens the connect dialog, the last one in order.
				View("RateThisGameDialog").GetComponent<RateThisGameNoticeView>().Rate();
				RunUntilShown("FBConnectDialog");
				Assert.Null(View("RateThisGameDialog"));

				View("FBConnectDialog").GetComponent<FBLoginView>().OnClosePressed();
				PlayerLoop.RunSeconds(0.5f);
				Assert.Null(View("FBConnectDialog"));
			}
		}

		[Fact]
		public void QueuedPresentationWaitsForTheCurrentOne()
		{
			PlayerLoop.Reset();
			// Both use Background presentation, so the second is queued behind the first.
			MessageViewController.Present(new MessageViewController("First"), ViewPresentation.Background);
			MessageViewController.Present(new MessageViewController("Second", prefabName: "SecondDialog"), ViewPresentation.Background);
			RunUntilShown("MessageDialog");
			PlayerLoop.RunSeconds(0.5f);
			Assert.Null(View("SecondDialog"));

			// Closing the first with back lets the queued second one open.
			PressBack();
			RunUntilShown("SecondDialog");
			Assert.Null(View("MessageDialog"));
		}

		[Fact]
		public void DismissBeforeTheDialogLoadsIsHonoured()
		{
			PlayerLoop.Reset();
			bool shown = false;
			// Dismissed in the same frame it is presented, before its prefab has loaded.
			ProcessingViewController.Present(new ProcessingViewController(), ViewPresentation.Immediate);
			ProcessingViewController.Dismiss();
			// Queued behind the busy dialog, this message only shows if that presentation ended.
			MessageViewController.Present(new MessageViewController("Next"), ViewPresentation.Background);
			// Thirty frames are checked one by one so a brief appearance of the busy dialog is
			// caught.
			for (int i = 0; i < 30; i++) {
				PlayerLoop.RunFrame();
				shown |= View("ProcessingViewDialog") != null;
			}
			Assert.False(shown);
			// The presentation ended, so the queued one runs.
			RunUntilShown("MessageDialog");

			// A new busy dialog can be presented, and the back key does not close it (modal).
			ProcessingViewController.Present(new ProcessingViewController(), ViewPresentation.Immediate);
			RunUntilShown("ProcessingViewDialog");
			// Back does not close the busy dialog; only Dismiss does.
			PressBack();
			Assert.NotNull(View("ProcessingViewDialog"));
			ProcessingViewController.Dismiss();
			PlayerLoop.RunSeconds(0.5f);
			Assert.Null(View("ProcessingViewDialog"));
		}
	}
}
