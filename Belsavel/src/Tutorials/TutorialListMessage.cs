/*
 * Serializable list of TutorialMessage entries, built on the ProtobufList base.
 */
using System;
using Belsavel.Core.Protobuf;

namespace Belsavel.Tutorials
{
    [Serializable]
    [ProtoContractTemplate]
    public class TutorialListMessage : ProtobufList<TutorialMessage>
    {

    }
}
