using System;
using Belsavel.Core.Protobuf;
using ProtoBuf;
using Belsavel.Tutorials.Actions;

namespace Belsavel.Tutorials
{
    [Serializable]
    [ProtoContract]
    public class TutorialActionMessage : ProtobufMessage
    {
        private const string kSharedActionClassPrefix = "Belsavel.Tutorials.Actions.TutorialAction";
        private const string kAppActionClassPrefix = "Belsavel.Game.Tutorials.Actions.TutorialAction";

        [ProtoMember(1)]
        public int actionId;
        [ProtoMember(2)]
        public string type;
        [ProtoMember(3)]
        public int delayMs;
        [ProtoMember(4)]
        public bool revertsOnEnded;
        [ProtoMember(5)]
        public int order;

        [ProtoMember(100)]
        public TutorialActionDialogInfoMessage dialogInfo;
        [ProtoMember(101)]
        public TutorialActionGameObjectInfoMessage gameObjectInfo;
        [ProtoMember(102)]
        public TutorialActionCellInfoMessage cellInfo;
        [ProtoMember(103)]
        public TutorialActionStateInfoMessage stateInfo;
        [ProtoMember(104)]
        public TutorialActionCraftInfoMessage craftInfo;
        [ProtoMember(105)]
        public TutorialActionPositionInfoMessage positionInfo;

        public TutorialActionMessage() {
            dialogInfo = new TutorialActionDialogInfoMessage();
            gameObjectInfo = new TutorialActionGameObjectInfoMessage();
            cellInfo = new TutorialActionCellInfoMessage();
            stateInfo = new TutorialActionStateInfoMessage();
            craftInfo = new TutorialActionCraftInfoMessage();
            positionInfo = new TutorialActionPositionInfoMessage();
        }

        public ITutorialAction MakeAction()
        {
            ITutorialAction action = new NullTutorialAction();
                       
            Type type = Type.GetType(kSharedActionClassPrefix + this.type);
            if (type == null)
            {
                type = Type.GetType(kAppActionClassPrefix + this.type);
            }

            if (type == null)
            {
#if UNITY_EDITOR
                UnityEngine.Debug.LogWarning("Could not find a type to create: " + this.type);
#endif
            }
            else
            {
                action = (ITutorialAction)Activator.CreateInstance(type);
            }
           
            action.LoadFromMessage(this);
            return action;
        }
    }
}
