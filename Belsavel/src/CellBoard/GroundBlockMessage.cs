/*
 * Stores the ground tile ids of one rectangular block as a flat list. The expansion-based
 * constructor copies the origin and size of an expansion from SharedExpansionList and can pre-fill
 * the list. Tile coordinates become list indices one column at a time. A tile past the end of the
 * list reads as 0, and writes to it are dropped.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;

namespace Belsavel.CellBoard
{
    [Serializable]
    [ProtoContract]
    public class GroundBlockMessage : Belsavel.Core.Protobuf.ProtobufMessage
    {
        [ProtoMember(1)]
        public int expansionId;

        /// <summary>
        // x,y are world coordinates
        /// </summary>
        [ProtoMember(2)]
        private int x;

        [ProtoMember(3)]
        private int z;

        /// <summary>
        // width and height are world scaled
        /// </summary>
        [ProtoMember(4)]
        public int width;

        [ProtoMember(5)]
        public int height;

        [ProtoMember(6, OverwriteList = true)]
        public List<int> groundTiles;    // ground tile ids

        public GroundBlockMessage()
        {}

        public GroundBlockMessage(int expansionId, int defaultGroundTileId = 0)
        {
            this.expansionId = expansionId;

            // The expansion must exist in SharedExpansionList. Its server origin and size are
            // copied into this block as plain ints.
            var expansion = Singleton<SharedExpansionList>.Instance.GetExpansionById(expansionId);

            x = expansion.BaseExpansion.ServerX;
            z = expansion.BaseExpansion.ServerZ;
            width = expansion.BaseExpansion.width;
            height = expansion.BaseExpansion.height;
            groundTiles = new List<int>();
            // With the default tile id of 0 the list stays empty, so every GetTileId returns 0 and
            // every SetTileId is dropped until tiles are added.
            if (defaultGroundTileId > 0)
            {
                for (int i = 0; i < NumTilesX * NumTilesZ; i++)
                {
                    groundTiles.Add(defaultGroundTileId);
                }
            }

        }

        public int NumTilesX
        {
            // The tile count is the server size converted to a client distance and rounded to the
            // nearest integer.
            get { return UnityEngine.Mathf.RoundToInt(width.ServerToClientDistance()); }
        }

        public int NumTilesZ
        {
            get { return UnityEngine.Mathf.RoundToInt(height.ServerToClientDistance()); }
        }

        public int X
        {
            get { return UnityEngine.Mathf.RoundToInt(x.ServerToClientDistance()); }
        }

        public int Z
        {
            get { return UnityEngine.Mathf.RoundToInt(z.ServerToClientDistance()); }
        }

        private int getIndexForTile(int x, int z)
        {
            // Columns of NumTilesZ tiles are stored one after another: with NumTilesZ 4, tile
            // (2,1) maps to 1 + 2*4 = 9. Only the upper end is checked against Count.
            int index = z + (x * NumTilesZ);
            if (index >= groundTiles.Count)
            {
                return -1;
            }
            return index;
        }

        public int GetTileId(int x, int z)
        {
            // Tiles beyond the end of the list read as 0.
            int index = getIndexForTile(x, z);
            if (index < 0)
            {
                return 0;
            }
            return groundTiles[index];
        }

        public void SetTileId(int x, int z, int tileId)
        {
            int index = getIndexForTile(x, z);
            if (index < 0)
            {
                return;
            }
            groundTiles[index] = tileId;
        }

        public UnityEngine.Vector3 Position
        {
            get { return CellBoardExtensions.ServerToClientVector(x, 0, z); }
        }

        public bool IsExpansion
        {
            // Blocks whose expansionId is 0 or less count as ground that belongs to no expansion.
            get { return expansionId > 0; }
        }
    }
}
