using UnityEngine;
using Belsavel.Core;

namespace Belsavel.CellBoard {
	/// <summary>
	/// Grid is the model of a grid on the board.
	/// </summary>
	/// <remarks>
	/// The Grid is a rectangle like this
	/// 
	/// 			]		
	///  _________|
	///  
	/// This translate into a grid like:
	/// 
	/// o = grid slot.
	/// 
	/// [0,0] [0,1] ..
	/// o     o   
	/// o     o
	/// o     o
	/// 
	/// </remarks>
	public class WallDecoGrid : Grid {
		
		/// <summary>
		/// This grid has the functionality that it must be modified from the 
		/// most to least significant piece. i.e. start at [0,0], then [0,1], [1,0], [1,1] and so on.
		/// </summary>
		public override bool IsObjectPlacementValid (IGridObject gridObject) {
			
			// Rejects positions with both x and y above zero, limiting placement to row 0 or
			// column 0. Example: (0,3) and (2,0) pass, (1,1) fails.
			if (gridObject.GridPosition.x > 0 && 
			    gridObject.GridPosition.y > 0) {
				return false;
			}
			
			return base.IsObjectPlacementValid(gridObject);
		}
		
		
	}
}
