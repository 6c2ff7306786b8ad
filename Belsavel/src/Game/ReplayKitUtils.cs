/*
 * Static pass-throughs to the Prime31 ReplayKit plugin for screen recording, with an availability
 * check that also depends on the level.
 */
using UnityEngine;
using Belsavel.Game;
using Belsavel.Core;
using UnityEngine.SocialPlatforms;
using Belsavel.UI;
using Belsavel.Game.UI;
using Belsavel.Puzzle;

namespace Belsavel.Game
{
	public class ReplayKitUtils 
	{
		// Util functions
		public static bool IsReplayKitAvailable(int levelId)
		{
			if (!Prime31.ReplayKit.isReplayKitAvailable()) {
				return false;
			}

			// Level ids at or above MinLevelForReplayKit qualify, and only when the plugin reports
			// ReplayKit as available.
			return levelId >= Singleton<AppConstants>.Instance.MinLevelForReplayKit;
		}
		
		public static bool IsCurrentlyRecording()
		{
			return Prime31.ReplayKit.isCurrentlyRecording();
		}

		public static void StartRecording(bool enableMic)
		{
			Prime31.ReplayKit.startRecording(enableMic);
		}

		public static void StopRecording(bool showPreviewViewController)
		{
			Prime31.ReplayKit.stopRecording(showPreviewViewController);
		}

		public static void DiscardRecording()
		{
			Prime31.ReplayKit.discardRecording();
		}

		public static void StopAndDiscardRecording(bool showPreviewViewController)
		{
			// The recording is stopped before it is discarded, and showPreviewViewController is
			// passed on to the stop.
			StopRecording(showPreviewViewController);
			DiscardRecording();
		}

		public static void ShowReplayPreview()
		{
			Prime31.ReplayKit.showPreviewViewController();
		}
	}
}
