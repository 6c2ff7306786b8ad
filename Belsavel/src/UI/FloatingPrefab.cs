/*
 * Spawns named prefabs on the main ViewManager at a world point or a screen point. The creation
 * callback starts the prefab's TweenController if it has one, activates the object and can
 * optionally call MoveToBottom. PopupPrefabFollower also attaches a FollowTransformUIObject, so
 * the popup keeps tracking targetTransform after it appears.
 */
using Belsavel.Core;

namespace Belsavel.UI
{
    public static class FloatingPrefab
    {
        public static void PopupPrefabFollower(string prefabName, UnityEngine.Transform targetTransform, bool moveToBottom=false)
        {
            // The target's position is read only once here, for the spawn point. The follower
            // script takes over tracking from its first LateUpdate.
            ViewManagerRegistry.MainViewManager.CreateAtWorldPoint(prefabName, targetTransform.position, (obj) => {
                HandleSetup(obj);
                
                if (moveToBottom)
                    ViewManagerRegistry.MainViewManager.MoveToBottom(obj);
                
                var followScript = obj.gameObject.GetOrAddComponent<FollowTransformUIObject>();
                followScript.TargetTransform = targetTransform;
            });
        }
        
        public static void PopupPrefabAtWorldPoint(string prefabName, UnityEngine.Vector3 worldPoint, bool moveToBottom=false)
        {
            ViewManagerRegistry.MainViewManager.CreateAtWorldPoint(prefabName, worldPoint, (obj) => {
                HandleSetup(obj);
                
                if (moveToBottom)
                    ViewManagerRegistry.MainViewManager.MoveToBottom(obj);
            });
        }
        
        public static void PopupPrefabAtScreenPoint(string prefabName, UnityEngine.Vector3 screenPoint, bool moveToBottom=false)
        {
            ViewManagerRegistry.MainViewManager.CreateAtScreenPoint(prefabName, screenPoint, (obj) => {
                HandleSetup(obj);
                
                if (moveToBottom)
                    ViewManagerRegistry.MainViewManager.MoveToBottom(obj);
            });
        }
        
        private static void HandleSetup(UnityEngine.GameObject gameObject)
        {
            var tweenController = gameObject.GetComponent<TweenController>();
            if (tweenController != null) {
                // Play is set before SetActive, so the tween is already flagged to play when the
                // object becomes active.
                tweenController.Play = true;
            }
            gameObject.SetActive(true);
        }
    }
}
