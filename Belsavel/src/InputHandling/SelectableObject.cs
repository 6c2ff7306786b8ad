using UnityEngine;

/****************************************************************/
namespace Belsavel.InputHandling
{

/// <summary>
/// Makes its object selectable by tapping it: a tap selects it through the SelectionManager.
/// </summary>
[RequireComponent(typeof(TappableObject))]
public class SelectableObject : MonoBehaviour {
	void OnObjectTapEnded(TappableObject tappableObject) {
		SelectionManager.Instance.SelectObject(gameObject);
	}
}

/****************************************************************/
}
