/*
 * Turns a serialized tutorial into a runtime Tutorial with the same id. MakeTutorial builds each
 * step and each action from its message and adds all steps before any action.
 */
using System;
using Belsavel.Core.Protobuf;
using ProtoBuf;
using System.Linq;

namespace Belsavel.Tutorials
{
    [Serializable]
    [ProtoContract]
    public class TutorialMessage : ProtobufMessage
    {
        [ProtoMember(1)]
        public int tutorialId;
        [ProtoMember(2)]
        public TutorialStepMessage[] steps = new TutorialStepMessage[0];
        [ProtoMember(3)]
        public TutorialActionMessage[] actions = new TutorialActionMessage[0];

        public Tutorial MakeTutorial()
        {
            Tutorial tutorial = new Tutorial(tutorialId);
            // Sorts by order, then by stepId to break ties, so steps with order 2 and ids 7 and 3
            // are added as 3, then 7.
            var orderedSteps = from step in steps
                               orderby step.order, step.stepId
                               select step;

            foreach (TutorialStepMessage step in orderedSteps)
            {
                ITutorialStep stepProcessor = step.MakeStep();
                tutorial.AddStep(stepProcessor);
            }

            // Actions follow the same rule, sorted by order and then by actionId.
            var orderedActions = from action in actions
                               orderby action.order, action.actionId
                               select action;

            foreach (TutorialActionMessage action in orderedActions)
            {
                ITutorialAction actionProcessor = action.MakeAction();
                tutorial.AddAction(actionProcessor);
            }

            return tutorial;
        }
    }
}
