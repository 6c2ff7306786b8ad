/*
 * Opens the dialog prefab named by dialogName when the button is clicked. It calls the main canvas
 * snapshotter's PauseAndDisplay and creates the dialog through the main ViewManager. It then adds
 * the default back-button hide and SnapshotRemovalBehavior components and shows the dialog. An
 * empty or null name does nothing.
 */
using Belsavel.Core;
using UnityEngine;
using UnityEngine.UI;

namespace Belsavel.UI
{
    [RequireComponent(typeof(Button))]
    public class OpenDialogBehaviour : MonoBehaviour
    {
        public string dialogName;

        void Awake()
        {
            Button button = gameObject.GetRequiredComponent<Button>();
            button.onClick.AddListener(OnButtonPressed);
        }

        public void OnButtonPressed()
        {
            if (string.IsNullOrEmpty(dialogName))
            {
                return;
            }

            Snapshotter.MainCanvasSnapshotter.PauseAndDisplay();

            ViewManagerRegistry.MainViewManager.Create(dialogName, (Dialog dialog) =>
            {
                dialog.GetOrAddComponent<AndroidBackDefaultHideBehavior>();

                dialog.GetOrAddComponent<SnapshotRemovalBehavior>();

                dialog.Show();
            });
        }

    }
}
