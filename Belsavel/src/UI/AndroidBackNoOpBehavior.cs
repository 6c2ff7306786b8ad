/*
 * While its handler is the newest back-button subscriber, back presses reach an empty method and
 * do nothing. OnDestroy removes the handler, so the previous subscriber gets presses again.
 */
namespace Belsavel.UI
{
    public class AndroidBackNoOpBehavior : UnityEngine.MonoBehaviour
    {
        private void Start()
        {
            AndroidBackButtonManager.Instance.AndroidBackButtonPressedStack += NoOp;
        }

        private void NoOp() {}

        private void OnDestroy()
        {
            if (AndroidBackButtonManager.Instance != null) {
                AndroidBackButtonManager.Instance.AndroidBackButtonPressedStack -= NoOp;
            }
        }
    }
}
