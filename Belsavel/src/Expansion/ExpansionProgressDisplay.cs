/*
 * Shows a construction placeholder for an expansion. It creates a sibling "ExpansionBlock" holding
 * one ground tile per cell of the bounding rect, plus a single wall piece when the rect starts at
 * x 0 or y 0, and presents a progress bar built from time left and maturity. hideExpansionBlock
 * destroys the block and deactivates the bar.
 */
namespace Belsavel.Expansion
{
using UnityEngine;

using Belsavel.Core;
using Belsavel.Items;
using Belsavel.CellBoard;

public class ExpansionProgressDisplay : MonoBehaviour
{
    private const string EXPANSION_GROUND_TILE_PREFAB_NAME = "tile_construction";
    private const string EXPANSION_WALL_TILE_PREFAB_NAME = "wall_construction";
    private const float kYWallRotation = 90.0f;
    private const float kWallOffset = -.5f;
        
    private GameObject _expansionBlock;
    private ProgressBarViewController _progressBarViewController;

    public void ShowExpansionBlock(ExpansionModel expansionModel)
    {
        var expansionMessage = expansionModel.ExpansionMessage;

        // The block is added under this object's parent, so it is a sibling and not a child.
        _expansionBlock = transform.parent.AddChild("ExpansionBlock");

        var itemInstantiator = _expansionBlock.AddComponent<ItemInstantiator>();
        
        var boundingRect = expansionMessage.BoundingRect;
        // The rect's float values are truncated to int, so a width of 2.9 gives 2 tile columns.
        int width = (int)boundingRect.width;
        int height = (int)boundingRect.height;
        int x = (int)boundingRect.x;
        int y = (int)boundingRect.y;
        
        // Ground tiles
        for (int i = 0; i < width; i++)
        {
            for (int j = 0; j < height; j++)
            {
                // position is declared inside the loop, so each callback captures its own value. A
                // rect at x 3, y 1 that is 2 by 2 gives (3,0,1), (3,0,2), (4,0,1) and (4,0,2).
                Vector3 position = new Vector3(x + i, 0, y + j);
                
                itemInstantiator.InstantiateItem(EXPANSION_GROUND_TILE_PREFAB_NAME, (expansionGroudTile) => 
                {
                    expansionGroudTile.transform.localPosition = position;
                });
            }
        }

        // Top wall/column (if needed)
        if (x == 0 || y == 0)
        {
            Vector3 position;
            Quaternion rotation;

            // Left wall
            if (x == 0)
            {
                // The wall sits half a unit before x 0 at the rect's y, turned 90 degrees about y;
                // it is a single piece, not one per row.
                position = new Vector3(kWallOffset, 0, y);
                rotation = Quaternion.Euler(0, kYWallRotation, 0);
            }
            // Column
            else
            {
                position = new Vector3(x, 0, kWallOffset);
                rotation = Quaternion.Euler(0, 0, 0);
            }
            
            itemInstantiator.InstantiateItem(EXPANSION_WALL_TILE_PREFAB_NAME, (expansionWallTile) => 
            {
                expansionWallTile.transform.localPosition = position;
                expansionWallTile.transform.localRotation = rotation;
            });
        }

        _progressBarViewController = new ProgressBarViewController(
            gameObject, expansionModel.TimeLeft, expansionModel.Maturity);
        ProgressBarViewController.PresentWithViewInObject(_progressBarViewController);
    }
    
    public void hideExpansionBlock(ExpansionModel expansionModel)
    {
        // This uses Unity's object test, so a block that was already destroyed also counts as
        // absent.
        if (_expansionBlock)
        {
            Destroy(_expansionBlock);
            _expansionBlock = null;
        }
            
        if (_progressBarViewController != null)
        {
            // The bar is only deactivated here and the reference dropped; it is not destroyed.
            _progressBarViewController.SetActive(false);
            _progressBarViewController = null;
        }
    }
}
}
