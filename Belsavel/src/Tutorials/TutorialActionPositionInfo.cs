/*
 * Copies position, rotation, distance, direction and anchor from a tutorial message's position
 * info into properties that only this class can set.
 */
using Belsavel.Core;
using UnityEngine;

namespace Belsavel.Tutorials
{
	public class TutorialActionPositionInfo : ITutorialActionInfo
	{
		public Vector3 Position { get; private set; }
		public Vector3 Rotation { get; private set; }

		public Direction Direction { get; private set; }

		public Anchor Anchor { get; private set; }

		public float Distance { get; private set; }

		/// <summary>
		/// Leaves every property at its default until LoadFromMessage is called.
		/// </summary>
		public TutorialActionPositionInfo()
		{
		}

		public TutorialActionPositionInfo(TutorialActionMessage message)
		{
			LoadFromMessage(message);
		}

		public void LoadFromMessage(TutorialActionMessage message)
		{
			this.Position  = message.positionInfo.Position;
			this.Rotation  = message.positionInfo.Rotation;
			this.Distance  = message.positionInfo.distance;
			this.Direction = message.positionInfo.direction;
			this.Anchor    = message.positionInfo.anchor;
		}
	}
}
