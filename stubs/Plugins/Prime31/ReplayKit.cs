// Stand-in for Prime31's iOS ReplayKit plug-in, as Game/ReplayKitUtils.cs calls it (fully qualified,
// Prime31.ReplayKit). Screen recording is not available on this machine: isReplayKitAvailable is false,
// and the recording calls only keep the recording flag. The Social/SocialPlatformUtils*.cs files also
// import the Prime31 namespace.
namespace Prime31
{
	public static class ReplayKit
	{
		private static bool _recording;

		public static bool isReplayKitAvailable() {
			return false;
		}

		public static bool isCurrentlyRecording() {
			return _recording;
		}

		public static void startRecording(bool enableMicrophone) {
			_recording = isReplayKitAvailable();
		}

		public static void stopRecording(bool showPreviewViewController) {
			_recording = false;
		}

		public static void discardRecording() {
		}

		public static void showPreviewViewController() {
		}
	}
}
