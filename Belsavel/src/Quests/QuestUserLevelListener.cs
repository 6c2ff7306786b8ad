/*
 * Asks the quest manager to post a quest map update whenever the user's level changes, ignoring
 * other user info keys. The static subscription is removed on destroy so it stops calling this
 * component.
 */
using UnityEngine;
using Belsavel.Core;

namespace Belsavel.Quests
{
    public class QuestUserLevelListener : MonoBehaviour
    {
        private void Awake()
        {
            UserInfo.OnUserInfoChanged += HandleOnUserInfoChanged;
        }
        
        private void OnDestroy()
        {
            UserInfo.OnUserInfoChanged -= HandleOnUserInfoChanged;
        }
        
        private void HandleOnUserInfoChanged(UserInfo.UserInfoKeyType keyUpdated)
        {
            if (keyUpdated == UserInfo.UserInfoKeyType.Level)
            {
                QuestManager.Instance.PostQuestMapUpdate();
            }
        }
    }
}
