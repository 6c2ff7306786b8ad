/*
 * Looks up expansion messages by id in the dictionary held as the model's data, casting each one
 * to the message type the subclass names.
 */
namespace Belsavel.CellBoard
{
using System.Collections;

using Belsavel.Core;

public abstract class ExpansionList<TExpansionMessage, TSingleton>
    : GameContextModel<ExpansionDictionaryMessage, TSingleton>
    where TExpansionMessage : IExpansionMessage
    where TSingleton : UnityEngine.MonoBehaviour
{
    public TExpansionMessage GetExpansionById(int expansionId)
    {
        if (!Data.data.ContainsKey(expansionId))
        {
            // An unknown id gives default, which is null when the message type is a class or
            // interface.
            return default(TExpansionMessage);
        }
        return (TExpansionMessage)Data.data[expansionId];
    }

    public ICollection Expansions
    {
        get
        {
            return Data.data.Values;
        }
    }
}
}
