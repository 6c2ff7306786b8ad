/*
 * This is the singleton expansion list, which keeps every entry typed only as IExpansionMessage.
 */
namespace Belsavel.CellBoard
{
using UnityEngine;

using Belsavel.Core;

public class SharedExpansionList : ExpansionList<IExpansionMessage, SharedExpansionList>
{
}
}
