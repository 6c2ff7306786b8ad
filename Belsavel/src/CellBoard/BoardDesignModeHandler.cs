/*
 * When a tap ends on this object while BoardDesignMode is active, this component puts the object
 * into cell edit mode through its CellEditModeHandler and then enables EditableItemEditMode.
 */
using UnityEngine;
using Belsavel.GameModes;
using Belsavel.InputHandling;

namespace Belsavel.CellBoard
{
    [ShouldAttachWhileBuilding(true)]
    public class BoardDesignModeHandler : MonoBehaviour 
	{	
        void BoardDesignModeOnObjectTapEnded(TappableObject tappableObject)
        {
            if (GameMode.IsActive(typeof(BoardDesignMode)) == false)
            {
                return;
            }
			GetComponent<CellEditModeHandler>().EnterEditMode();
			Singleton<GameModeManager>.Instance.EnableGameMode<EditableItemEditMode>();
        }
    }
}
