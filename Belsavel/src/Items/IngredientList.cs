/*
 * Singleton that rebuilds the public ingredients map whenever the game context delivers a new
 * Items dictionary, keeping every cell-board item whose category code is 23. The map stays null
 * until the first such update. Each update assigns a fresh dictionary instead of changing the old
 * one, so a caller holding the previous map keeps seeing old contents.
 */
using System.Collections.Generic;
using Belsavel.Core.GameContext;
using Belsavel.Core;

namespace Belsavel.Items
{
	public class IngredientList : Singleton<IngredientList>
	{

		public Dictionary<int, ICellBoardItemMessage> ingredients;
		
		void Awake()
		{
			GameContextController.OnGameContextUpdated += HandleOnGameContextUpdated;
		}
		
		protected override void OnDestroy()
		{
			GameContextController.OnGameContextUpdated -= HandleOnGameContextUpdated;

			base.OnDestroy();
		}

		private void HandleOnGameContextUpdated( Dictionary<string,object> updatedKeys )
		{
			if( updatedKeys.ContainsKey("Items") )
			{
				ItemDictionaryMessage message = (ItemDictionaryMessage)updatedKeys["Items"];

				ingredients = new Dictionary<int, ICellBoardItemMessage>();

				foreach (object item in message.data.Values)
				{
					ICellBoardItemMessage ingredient = (ICellBoardItemMessage)item;
					if( ingredient.CellBoardItem.category == 23 )
					{
						ingredients[ingredient.BaseItem.itemId] = ingredient;
					}
				}
			}
		}
		
	}
}
