/*
 * Centers the camera on this object when the selection system reports it selected. Deselection
 * does nothing.
 */
using UnityEngine;
using Belsavel.Core;
using Belsavel.Actions;


namespace Belsavel.Core
{
public class CenterCameraOnSelect : MonoBehaviour, Belsavel.InputHandling.ISelectionSubscriber
{
	public void OnManagedSelection()
	{
		var centerAction = new GameActionCenterCameraOnTransform(this.transform);
		centerAction.Execute();
	}

	public void OnManagedDeselection()
	{
		// do nothing
	}

	public bool IsActive()
	{
		// Reports the object's own active flag, whether or not its parents are active.
		return this.gameObject.activeSelf;
	}
}


}
