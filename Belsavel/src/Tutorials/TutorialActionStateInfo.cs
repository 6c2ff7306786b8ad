/*
 * Copies a state name, an animator parameter and a parameter value from a tutorial message's state
 * info into properties that only this class can set.
 */
using UnityEngine;

namespace Belsavel.Tutorials
{
	public class TutorialActionStateInfo : ITutorialActionInfo
	{
		public string StateName { get; private set; }
		public string AnimatorParameter { get; private set; }
		public string ParameterValue { get; private set; }

		public TutorialActionStateInfo()
		{
		}

		public TutorialActionStateInfo(TutorialActionMessage message)
		{
			LoadFromMessage(message);
		}

		public void LoadFromMessage(TutorialActionMessage message)
		{
			this.StateName = message.stateInfo.stateName;
			this.AnimatorParameter = message.stateInfo.animatorParameter;
			this.ParameterValue = message.stateInfo.parameterValue;
		}
	}
}
