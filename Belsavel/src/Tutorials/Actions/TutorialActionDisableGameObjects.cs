/*
 * Tutorial action that hides a configured list of GameObjects when started and shows them again
 * when ended. The list comes from the message through TutorialActionGameObjectInfo and is fetched
 * again on each call. Ending activates whatever that list returns at that point, whether or not
 * each object was active before the action.
 */
using UnityEngine;

namespace Belsavel.Tutorials.Actions
{
    public class TutorialActionDisableGameObjects : TutorialAction
    {
        private TutorialActionGameObjectInfo _gameObjectInfo;

        public TutorialActionDisableGameObjects()
        {
        }

        public override void OnActionStarted()
        {
            foreach (var go in _gameObjectInfo.GetObjectList())
            {
                // Entries that are null or already destroyed are skipped.
                if (go == null)
                {
                    continue;
                }

                go.SetActive(false);
            }
        }

        public override void OnActionEnded()
        {
            foreach (var go in _gameObjectInfo.GetObjectList())
            {
                if (go == null)
                {
                    continue;
                }

                go.SetActive(true);
            }
        }

        public override void LoadFromMessage(TutorialActionMessage message)
        {
            _gameObjectInfo = new TutorialActionGameObjectInfo(message);
            base.LoadFromMessage(message);
        }
    }
}
