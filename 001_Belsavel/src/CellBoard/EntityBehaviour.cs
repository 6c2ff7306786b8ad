using UnityEngine;
using Belsavel.CellBoard;
using Belsavel.Core;
using Belsavel.Data;
using Belsavel.Framework;
using Belsavel.GameObjectStateMachine;
using Belsavel.Items;
using Belsavel.Items.StateMachine;

namespace Belsavel.CellBoard {
/// <summary>
/// Holds the EntityMessage given at initialisation; it stays null until InitWithMessage is called.
/// </summary>
public class EntityBehaviour : MonoBehaviour 
{
	public EntityMessage EntityMessage {get; private set;}

	public void InitWithMessage(EntityMessage entityMessage) 
	{
		EntityMessage = entityMessage;
	}
}
}
