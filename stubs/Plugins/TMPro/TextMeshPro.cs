// Stand-in for TextMeshPro's 3D text component, as the project's own TMPro/TMPro_UpdateManager.cs uses it:
// only as the element type of its list of objects scheduled for update. No text is laid out here.
using UnityEngine;

namespace TMPro
{
	public class TextMeshPro : MonoBehaviour
	{
	}
}
