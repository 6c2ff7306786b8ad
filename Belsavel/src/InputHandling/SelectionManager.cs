using System.Collections.Generic;
using UnityEngine;

/****************************************************************/
namespace Belsavel.InputHandling
{

/// <summary>
/// Keeps the one selected object. Selecting tells the ISelectionSubscriber components of the
/// newly selected object (OnManagedSelection) and of the one it replaces (OnManagedDeselection);
/// inactive subscribers are skipped. While disabled nothing can be selected, though Deselect still
/// works. While the white list holds objects, only those can be selected.
/// </summary>
public class SelectionManager : Singleton<SelectionManager> {
	private GameObject _selected;
	private List<GameObject> _whiteList = new List<GameObject>();

	/// <summary>
	/// Selecting null deselects. Selecting the selected object again does nothing.
	/// </summary>
	public void SelectObject(GameObject obj) {
		if(obj == null) {
			Deselect();
			return;
		}

		if(!enabled || _selected == obj) {
			return;
		}

		if(_whiteList.Count > 0 && !_whiteList.Contains(obj)) {
			return;
		}

		Deselect();

		_selected = obj;
		foreach(var subscriber in obj.GetComponents<ISelectionSubscriber>()) {
			if(subscriber.IsActive()) {
				subscriber.OnManagedSelection();
			}
		}
	}

	public void Deselect() {
		if(_selected == null) {
			return;
		}

		var previous = _selected;
		_selected = null;
		foreach(var subscriber in previous.GetComponents<ISelectionSubscriber>()) {
			if(subscriber.IsActive()) {
				subscriber.OnManagedDeselection();
			}
		}
	}

	public bool IsSelected(GameObject obj) {
		return obj != null && _selected == obj;
	}

	/// <summary>
	/// Returns true when the object was added, false when it was already on the list.
	/// </summary>
	public bool WhiteListGameObject(GameObject obj) {
		if(obj == null || _whiteList.Contains(obj)) {
			return false;
		}
		_whiteList.Add(obj);
		return true;
	}

	public void RemoveGameObjectFromWhiteList(GameObject obj) {
		_whiteList.Remove(obj);
	}
}

/****************************************************************/
}
