/*
 * Holds a map node's level and region IDs with its LevelNodeController, and drops that reference
 * when destroyed.
 */
using UnityEngine;

using Belsavel.Core;

namespace Belsavel.Game
{
    public class WorldMapNode : MonoBehaviour
    {
        [ReadOnly]
        public int levelId;
        
        [ReadOnly]
        public int regionId;
        
        public LevelNodeController nodeController;

        void OnDestroy()
        {
            nodeController = null;
        }
    }
}
