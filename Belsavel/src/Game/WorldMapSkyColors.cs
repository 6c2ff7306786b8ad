/*
 * Stores two serialized colors: top of sky and bottom ground.
 */
using UnityEngine;

namespace Belsavel.Game
{
    public class WorldMapSkyColors : MonoBehaviour
    {
        public Color topSkyColor;
        public Color bottomGroundColor;
    }
}
