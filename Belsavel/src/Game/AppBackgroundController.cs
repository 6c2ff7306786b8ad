using UnityEngine;
using Belsavel.Core;

namespace Belsavel.Game
{
    /// <summary>
    /// Places and scales the board background to fill the orthographic camera view.
    /// </summary>
    public class AppBackgroundController : MonoBehaviour
    {
        public MeshRenderer backgroundRenderer = null;

        private int _regionId;

        public void SetupForRegion (int regionId)
        {
            // Region ids of zero or less are ignored, and the same region is not reloaded.
            if (regionId > 0 && _regionId != regionId) {
                _regionId = regionId;
                // Region number is zero-padded to two digits, e.g. region 3 becomes
                // region03_gameboard_bg_material.
                string backgroundMaterialName = "region" + _regionId.ToString("00") + "_gameboard_bg_material";
                backgroundRenderer.enabled = true;
                MaterialLoader.LoadMaterialOnObjectWithRenderer (this.gameObject, backgroundMaterialName, backgroundRenderer);
            }
        }

        public void Clear ()
        {
            // Destroys the material instance; resetting the region lets the same region load
            // again.
            DestroyImmediate(backgroundRenderer.material);
            _regionId = 0;
        }

        public void FitBackground()
        {
            if (Camera.main != null)
            {
                float height = Camera.main.orthographicSize * 2; // visible height of orthographic camera is twice its view size
                float width = height * Screen.width / Screen.height; // normal width per height ratio for the screen
                
                // Uses the larger side so a square background covers the screen; e.g. height 10 at
                // 16:9 gives width 17.8, scale 17.8.
                float scale = Mathf.Max( height, width );

                Vector3 camPosition = Camera.main.transform.position;
                // Z is dropped so the renderer keeps its own depth.
                camPosition.z = 0;

                // the renderers are billboards, so the scale can be interpreted as world units
                backgroundRenderer.transform.localScale = new Vector3(scale, scale, 1);
                // the renderers are billboards, so if we move it down by what it is off from the middle + the height offset it will align with the bottom of the screen!
                backgroundRenderer.transform.position = new Vector3(0.0f, (height - scale) / 2, backgroundRenderer.transform.position.z) + camPosition;
            } 
        }
    }
}
