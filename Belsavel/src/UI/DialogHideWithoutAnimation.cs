/*
 * Makes a Dialog close without its animator. Start destroys the AnimatorShowHideDelegate, and
 * after destructionDelay seconds the coroutine calls Hide on the Dialog on the same object, if
 * there is one.
 */
using UnityEngine;

namespace Belsavel.UI
{
    public class DialogHideWithoutAnimation : MonoBehaviour
    {
        public float destructionDelay;

        private void Start()
        {
            var animatorDelegate = gameObject.GetComponent<AnimatorShowHideDelegate>();
            Destroy(animatorDelegate);
            StartCoroutine(HideDialogCoroutine());
        }

        private System.Collections.IEnumerator HideDialogCoroutine()
        {
            yield return new WaitForSeconds(destructionDelay);

            var dialog = gameObject.GetComponent<Dialog>();

            if (dialog != null)
            {
                dialog.Hide();
            }
        }
    }
}
