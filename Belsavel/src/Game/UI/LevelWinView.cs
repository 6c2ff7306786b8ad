/*
 * Fills in the level-won dialog from a LevelCompletionViewController: level number, score,
 * leaderboard and the replay-preview button, whose visibility is decided after any recording has
 * stopped. PlayCharacterAnimation loads the win animation into a placeholder, scaled for
 * orientation, and sets its stars. The next and replay handlers hide the placeholder before the
 * controller moves on.
 */
using UnityEngine;
using System.Collections;
using Belsavel.UI;
using Belsavel.Core;
using Belsavel.Levels;
using UnityEngine.UI;

namespace Belsavel.Game.UI
{
    public class LevelWinView : MonoBehaviour, IConfigurable<LevelCompletionViewController>
    {
        const float _characterAnimationDelay = 0.0f;

        [SerializeField]
        private FontController _levelNumberText = null;

        [SerializeField]
        private FontController _scoreText = null;

        [SerializeField]
        private UnityEngine.UI.Image[] _starImages = null;

        [SerializeField]
        private LevelsLeaderboardView _leaderboardView = null;

        [SerializeField]
        private GameObject _animationPlaceholder = null;
        
        [SerializeField]
        private GameObject _replayKitObject = null;

        private LevelCompletionViewController _controller = null;

        public void Configure(LevelCompletionViewController inputController)
        {
            _controller = inputController;
            // Appends the number to the prefab's label text, so Configure should run once per
            // view.
            _levelNumberText.text = _levelNumberText.text + " " + _controller.GetLevelNumber();
            _scoreText.text = _controller.GetScoreText();
            _controller.SetupLeaderboard(_leaderboardView);
            // Called before ShouldShowReplayKitButton, so the button check sees the recording
            // already stopped.
            _controller.StopRecordingIfNeeded();

            if (_controller.ShouldShowReplayKitButton())
            {
                _replayKitObject.SetActive(true);
            }
            else
            {
                _replayKitObject.SetActive(false);
            }
        }

        public void UpdateScore()
        {
            // The controller's coroutine runs on this view and stops if the view is destroyed.
            StartCoroutine(_controller.UpdateScore(_scoreText));
        }

        public IEnumerator PlayCharacterAnimation()
        {
            yield return new WaitForSeconds(_characterAnimationDelay);

            float scale = 0.7f;

            if(DeviceUtils.IsGamePortraitOrientation())
            {
                Rect animationRect = ((RectTransform)_animationPlaceholder.transform).rect;
                // Portrait only: scale comes from the placeholder height relative to 1136.
                // Example: a height of 568 gives 0.5 × 2.4 = 1.2. Landscape keeps 0.7.
                float scaleY = (animationRect.height) / 1136.0f; //convert to a percentage
                scale = scaleY * 2.4f;    
            }

            // Read before the asynchronous load, so the callback uses this captured count.
            int stars = _controller.GetStarsCompleted ();
    
            PrefabLoader.InstantiateOnObject (_animationPlaceholder, _controller.levelCompleteAnimationPrefabName, (GameObject loadedObject) => {
                PostGameWin winAnimation = loadedObject.GetComponent<PostGameWin>();
                loadedObject.transform.localScale = 
                    Vector3.Scale(loadedObject.transform.localScale, new Vector3(scale, scale, 1.0f));
                // Only Y is scaled, keeping the animation's vertical offset in proportion to its
                // new size.
                loadedObject.transform.localPosition = 
                    Vector3.Scale(loadedObject.transform.localPosition, new Vector3(1.0f, scale, 1.0f));
                    
                if(winAnimation != null)
                {
                    winAnimation.SetupStars(stars, loadedObject);
                }
            });
        }

        public void OnNextClick()
        {
            _animationPlaceholder.SetActive(false);
            // Goes back to the map targeting the following level number.
            _controller.ExitToMap (true, _controller.GetLevelNumber () + 1);
        }

        public void OnClickReplayKit()
        {
            _controller.ShowReplayPreview();
        }

        public void OnClickReplay()
        {
            _animationPlaceholder.SetActive(false);
            _controller.ReplayLevel (true);
        }
    }
}
