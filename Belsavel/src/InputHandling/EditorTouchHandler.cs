using UnityEngine;

/****************************************************************/
namespace Belsavel.InputHandling
{

/// <summary>
/// Reads the left mouse button as a single touch, for the editor.
/// </summary>
public class EditorTouchHandler : ITouchHandler {
	public bool IsTouchDown {
		get { return Input.GetMouseButtonDown(0); }
	}

	public bool IsTouchUp {
		get { return Input.GetMouseButtonUp(0); }
	}

	public bool IsTouching {
		get { return Input.GetMouseButton(0); }
	}

	public int TouchCount {
		get { return Input.GetMouseButton(0) ? 1 : 0; }
	}

	public Vector2 TouchPosition {
		get { return Input.mousePosition; }
	}
}

/****************************************************************/
}
