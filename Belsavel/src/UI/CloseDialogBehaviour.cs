/*
 * Hides the nearest Dialog above this button when the button is clicked. The dialog is looked up
 * once in Awake, and a button with no Dialog ancestor does nothing.
 */
using Belsavel.Core;
using UnityEngine;
using UnityEngine.UI;

namespace Belsavel.UI
{
    [RequireComponent(typeof(Button))]
        public class CloseDialogBehaviour : MonoBehaviour
    {
        private Dialog _dialog;

        void Awake()
        {
            _dialog = GetComponentInParent<Dialog>();

            Button button = gameObject.GetRequiredComponent<Button>();
            button.onClick.AddListener(OnButtonPressed);
        }

        public void OnButtonPressed()
        {
            if (_dialog != null) {
                _dialog.Hide();
            }
        }
    }
}
