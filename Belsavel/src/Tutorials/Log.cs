namespace Belsavel.Tutorials
{
	/// <summary>
	/// Formatted log lines for the tutorial code, written through the engine's debug log.
	/// </summary>
	public static class Log
	{
		public static void Warn(string format, params object[] args)
		{
			UnityEngine.Debug.LogWarningFormat(format, args);
		}
	}
}
