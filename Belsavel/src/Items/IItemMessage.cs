/*
 * Gives read-only access to a base ItemMessage.
 */
using Belsavel.Core.Protobuf;

namespace Belsavel.Items
{
    public interface IItemMessage
    {
        ItemMessage BaseItem { get; }
    }
}
