namespace Belsavel.UI.Snapshotter
{
	/// <summary>
	/// The main canvas snapshotter (global Snapshotter.MainCanvasSnapshotter) as the files that
	/// import Belsavel.UI.Snapshotter, or are in namespace Belsavel.UI, name it.
	/// </summary>
	public static class MainCanvasSnapshotter
	{
		public static void PauseAndDisplay()
		{
			global::Snapshotter.MainCanvasSnapshotter.PauseAndDisplay();
		}

		public static void ResumeAndHide()
		{
			global::Snapshotter.MainCanvasSnapshotter.ResumeAndHide();
		}
	}
}
