/*
 * Builds and skins a grid of border tiles that frames the puzzle board, with one tile per grid
 * corner, so (Height+1) by (Width+1) tiles. SetupForLevel copies the board size, marks every
 * corner touched by an Empty slot with a direction, then gives each tile the level's material and
 * the UVs for its direction. The tiles are created on the first access to BorderTiles and parented
 * under the scene object named "Border". Clear destroys them and drops the cached array, so the
 * next setup rebuilds the grid.
 */
using UnityEngine;

namespace Belsavel.Game
{
    public class AppBorderController : MonoBehaviour
    {
        private Transform _borderTileParent;
        /// <summary>
        /// Static, so every controller shares one loaded prefab after the first load.
        /// </summary>
        private static Transform _borderTilePrefab;

        /// <summary>
        /// Shifts grid coordinates so that corner (0,0) lands 4.5 units left of and below the board
        /// offset.
        /// </summary>
        private Vector3 _worldOffset = new Vector3 (-4.5f + AppBoardController.board_offset.x, -4.5f + AppBoardController.board_offset.y, 0);

        [SerializeField]
        private int _width;
        [SerializeField]
        private int _height;

        private BorderTile[,] _borderTiles;

        private Transform BorderTileParent
        {
            get 
            {
                if(_borderTileParent == null) 
                {
                    _borderTileParent = GameObject.Find("Border").transform;
                }
                return _borderTileParent;
            }
        }

        private static Transform BorderTilePrefab
        {
            get 
            {
                if(_borderTilePrefab == null)
                {
                    _borderTilePrefab = Resources.Load<Transform>("Prefabs/TileBorder");
                }
                return _borderTilePrefab;
            }
        }

        public int Width {
            get {
                return _width;
            }
            set {
                _width = value;
            }
        }

        public int Height {
            get {
                return _height;
            }
            set {
                _height = value;
            }
        }

        /// <summary>
        /// Built once, at the Width and Height in effect on first access, and kept until Clear sets
        /// it to null. Clear must therefore run before a level of a different size, or the indexes
        /// will not match the new grid.
        /// </summary>
        private BorderTile[,] BorderTiles {
            get {
                if(_borderTiles == null) 
                {
                    _borderTiles = new BorderTile[Height+1, Width+1];
                    
                    for(int y = 0; y <= Height; y++) 
                    {
                        for(int x = 0; x <= Width; x++) 
                        {
                            _borderTiles[y,x] = MakeBorderTile(x,y);
                        }
                    }
                }

                return _borderTiles;
            }
        }
        
        public void SetupForLevel (Levels.ILevelDataMessage levelData, Puzzle.IPuzzleBoard board)
        {
            AppLevelDataMessage castLevelData = (AppLevelDataMessage)levelData;
            Width = board.Width;
            Height = board.Height;

            //For each slot, mark all of the borders around that 1x1 grid so that we can properly UV the border tiles to appear 'dug in'
            int[,] grid = new int[Height+1, Width+1]; 

            foreach (AppTileSlotMessage slotMsg in castLevelData.appLevel.slots)
            {
                int x = slotMsg.tileSlot.x;
                int y = slotMsg.tileSlot.y;
                
                TileSlot.Type type = slotMsg.type;

                // Example: an Empty slot at x=2, y=3 adds Left at corner [3,2], Up at [3,3], Right
                // at [4,3] and Down at [4,2]. A corner shared by two Empty slots holds the sum of
                // both values.
                if(type == TileSlot.Type.Empty) 
                {
                    grid[y, x] += (int)BorderTile.BorderDirection.Left;
                    grid[y, x+1] += (int)BorderTile.BorderDirection.Up;
                    grid[y+1, x+1] += (int)BorderTile.BorderDirection.Right;
                    grid[y+1, x] += (int)BorderTile.BorderDirection.Down;
                }
            }

            // The level type's integer value picks the material, so type value 2 gives
            // "border_tile_material_2".
            string materialName = "border_tile_material_" + (int)castLevelData.appLevel.goal.levelType;

            int upperY = grid.GetUpperBound(0);
            int upperX = grid.GetUpperBound(1);
            
            for(int y = 0; y <= upperY; y++) 
            {
                for(int x = 0; x <= upperX; x++) 
                {
                    // Every corner gets the material, including corners with a direction of 0 that
                    // no Empty slot touched.
                    SetupBorderTile(x, y, materialName, (BorderTile.BorderDirection) grid[y,x]);
                }
            }
        }
        
        private BorderTile MakeBorderTile(int x, int y)
        {
            // Placed in world space here, then parented with worldPositionStays false, so the tile
            // keeps these coordinates as its local position.
            Transform newBorderTile = Instantiate(BorderTilePrefab, WorldPositionFromGamePosition(x,y), Quaternion.identity) as Transform;
            BorderTile newBorderTileComponent = (newBorderTile.gameObject.GetComponent<BorderTile> ());
            
            newBorderTileComponent.X = x;
            newBorderTileComponent.Y = y;
            
            newBorderTile.gameObject.name = "BorderTile (" + x + "," + y + ")";

            newBorderTile.SetParent (BorderTileParent, false);
            
            return newBorderTileComponent;
        }

        private void SetupBorderTile(int x, int y, string materialName, BorderTile.BorderDirection direction)
        {
            BorderTiles[y,x].UpdateMaterial(materialName);
            BorderTiles[y,x].UpdateUVsForDirection(direction);
        }

        private void DestroyBorderTile(int x, int y) 
        {
            // Destroys the BorderTile component stored in the array, not its game object. Clear
            // removes the objects separately through the parent's children.
            Destroy(BorderTiles[y,x]);
        }

        public Vector3 WorldPositionFromGamePosition(int x, int y) 
        {
            // Y is flipped so row 0 sits at the top. With Height 9, row 0 maps to 9 - 4.5 +
            // board_offset.y and row 9 maps to -4.5 + board_offset.y.
            return new Vector3(x + _worldOffset.x, Height - y + _worldOffset.y, 0);
        }

        public void Clear() 
        {
            if (_borderTiles != null)
            {
                // Used only to get loop bounds that match the cached tile array.
                var grid = new int[Height+1, Width+1];

                var upperY = grid.GetUpperBound(0);
                var upperX = grid.GetUpperBound(1);

                for (int y = 0; y <= upperY; ++y)
                {
                    for (int x = 0; x <= upperX; ++x)
                    {
                        DestroyBorderTile(x,y);
                    }
                }

                _borderTiles = null;
            }

            // Reads the field, not the property, so Clear never searches the scene for "Border"
            // when no tile was ever made.
            if (_borderTileParent != null)
            {
                foreach (Transform child in _borderTileParent)
                {
                    Destroy(child.gameObject);
                }
            }
        }
    }
}
