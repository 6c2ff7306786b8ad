/*
 * Holds the EntityMessage passed to InitWithMessage. Other code can read it, but only that call
 * can set it.
 */
using UnityEngine;
using Belsavel.CellBoard;
using Belsavel.Core;
using Belsavel.Items;

namespace Belsavel.CellBoard {
public class EntityBehaviour : MonoBehaviour 
{
	public EntityMessage EntityMessage {get; private set;}

	public void InitWithMessage(EntityMessage entityMessage) 
	{
		EntityMessage = entityMessage;
	}
}
}
