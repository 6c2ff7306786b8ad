/*
 * Game-context model typed on UserItemDictionaryMessage; UserItems simply returns the base class's
 * Data, adding no copy, filter or null check.
 */
using System.Collections.Generic;
using Belsavel.Core;
using Belsavel.Core.GameContext;
using Belsavel.Items;

namespace Belsavel.CellBoard
{
    /// <summary>
    /// List of user's unplaced items
    /// </summary>
    public class UserItemList : GameContextModel<UserItemDictionaryMessage, UserItemList>
    {
        public UserItemDictionaryMessage UserItems
        {
            get { return Data; }
        }
    }
}
