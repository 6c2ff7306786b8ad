// Stand-in for TextMeshPro's TMPro_EventManager, as the project's own TMPro/TMPro_UpdateManager.cs calls it
// from a camera's OnPreRender: the notice that text objects may re-render. No text is rendered here, so
// there is nothing to notify.
namespace TMPro
{
	public static class TMPro_EventManager
	{
		public static void ON_PRE_RENDER_OBJECT_CHANGED() {
		}
	}
}
