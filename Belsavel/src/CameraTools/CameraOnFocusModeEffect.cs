/*
 * Switches between normal rendering and a focus view as CellFocusMode is entered or left. On
 * entry, the image effect is turned on, this camera stops drawing the focus layer, and the
 * separate focus camera is enabled, resumed and set to draw that layer. On exit the effect is
 * turned off, this camera shows the layer again and the focus camera is disabled, but its own
 * layer setting is left unchanged.
 */
using UnityEngine;

using Belsavel.CellBoard;
using Belsavel.Core;
using UnityStandardAssets.ImageEffects;

namespace Belsavel.CameraTools {
    [RequireComponent(typeof(Camera))]
    public class CameraOnFocusModeEffect : MonoBehaviour
    {

        public ImageEffectBase imageEffect;

        // The camera which is used to render the focus layer.
        public Camera focusCamera;

        void Awake()
        {
            if (imageEffect == null)
            {
                // Without an image effect, the component removes itself before it subscribes to
                // any events.
                Destroy(this);
                return;
            }

            imageEffect.enabled = false;

            CellFocusMode.OnCellFocusModeEntered += HandleFocusModeEnter;
            CellFocusMode.OnCellFocusModeLeft += HandleFocusModeExit;
        }

        void OnDestroy()
        {
            CellFocusMode.OnCellFocusModeEntered -= HandleFocusModeEnter;
            CellFocusMode.OnCellFocusModeLeft -= HandleFocusModeExit;
        }

        void HandleFocusModeEnter(Cell cell)
        {
            imageEffect.enabled = true;
            GetComponent<Camera>().LayerCullingHide(CellFocusMode.focusLayer);

            focusCamera.enabled = true;
            focusCamera.Resume();
            focusCamera.LayerCullingShow(CellFocusMode.focusLayer);
        }

        void HandleFocusModeExit(Cell cell)
        {
            imageEffect.enabled = false;
            GetComponent<Camera>().LayerCullingShow(CellFocusMode.focusLayer);

            focusCamera.enabled = false;
        }
    }
}
