/*
 * Shows a friend's profile picture on a sprite while keeping the sprite's on-screen size. Awake
 * records the starting sprite's bounds and scale. After each download, and on every enable, the
 * scale is set so that the new sprite covers that same size.
 */
using System.Collections;
using Belsavel.Core;
using Belsavel.Social;
using UnityEngine;

namespace Belsavel.Levels
{
    public class LevelsLeaderboardMapItemView : MonoBehaviour, IConfigurable<LevelsLeaderboardMapItemView.Config>
    {
		public SpriteRenderer sprite;
        private Vector2 _originalSpriteSize;
        private Vector3 _originalScale;
        
        void Awake()
        {
            _originalSpriteSize = sprite.sprite.bounds.size;
            _originalScale = sprite.transform.localScale;
        }
        
        void OnEnable()
        {
            RescaleSprite();
        }

        public void Configure(Config config) {
            StartCoroutine(LoadImage(config.fbuid, config.defaultImage));
        }

        public class Config {
            public string fbuid;
            public string defaultImage;
        }

        /// <summary>
        /// Waits for the download, which is given the default image name, before rescaling.
        /// </summary>
        private IEnumerator LoadImage(string fbuid, string defaultImage)
        {
            yield return StartCoroutine(Singleton<FacebookHelper>.Instance.DownloadProfileSpriteForFbuid(
            fbuid,
            FacebookImageSizeConstants.kFacebookImageSizeLarge, 
            sprite,
            defaultImage));

            RescaleSprite();
        }

        void RescaleSprite()
        {
            if (sprite.sprite == null) {
                return;
            }
            
            Vector2 newSpriteSize = sprite.sprite.bounds.size;
            // Example: original bounds of 2 by 2 and a new sprite of 4 by 2 give factors 0.5 and
            // 1, halving the x scale.
            var scaleFactor = new Vector3(_originalSpriteSize.x / newSpriteSize.x, _originalSpriteSize.y / newSpriteSize.y, 1);
            
            sprite.transform.localScale = new Vector3(_originalScale.x * scaleFactor.x, _originalScale.y * scaleFactor.y, 1);
        }
    }
}
