using UnityEngine;

/****************************************************************/
namespace Belsavel.InputHandling
{

/// <summary>
/// Tapping its object (the ground, a wall) clears the current selection.
/// </summary>
[RequireComponent(typeof(TappableObject))]
public class DeselectionTrigger : MonoBehaviour {
	void OnObjectTapEnded(TappableObject tappableObject) {
		SelectionManager.Instance.Deselect();
	}
}

/****************************************************************/
}
