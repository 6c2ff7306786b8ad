/*
 * Protobuf-serialised description of one tutorial step, which MakeStep turns into a TutorialStep
 * with its actions. Actions are built in ascending order, with actionId breaking ties.
 */
using System;
using System.Linq;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Tutorials
{
    [Serializable]
    [ProtoContract]
    public class TutorialStepMessage : ProtobufMessage
    {
        [ProtoMember(1)]
        public int stepId;

        [ProtoMember(2)]
        public int delayMs;

        [ProtoMember(3)]
        public bool checkpoint;

        [ProtoMember(4)]
        public int order; 

        /// <summary>
        /// Starts as an empty array rather than null.
        /// </summary>
        [ProtoMember(100)]
        public TutorialActionMessage[] actions = { };

        public ITutorialStep MakeStep()
        {
            // delayMs becomes seconds for the step; for example, 1500 gives 1.5.
            var step = new TutorialStep(stepId, delayMs * .001f, checkpoint);

            var sortedActions = actions
                .OrderBy(action => action.order)
                .ThenBy(action => action.actionId);

            foreach (var action in sortedActions)
            {
                ITutorialAction modelAction = action.MakeAction();
                step.AddAction(modelAction);
            }

            return step;
        }
    }
}
