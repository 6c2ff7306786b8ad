/*
 * Fills in the pre-level dialog from its LevelStartViewController: header with level id, mode
 * description, mode icon, earned stars, leaderboard and the replay-recording toggle. Button and
 * toggle handlers pass the player's choices back to the controller. Energy decides between
 * starting the level and opening the out-of-energy store.
 */
using UnityEngine;
using Belsavel.Core;
using Belsavel.UI;
using Belsavel.Levels;
using UnityEngine.UI;

namespace Belsavel.Game.UI
{
    public class LevelStartView : MonoBehaviour, IConfigurable<LevelStartViewController>
    {
        [SerializeField]
        private GameObject boostsHolder;
        
        [SerializeField]
        private FontController _headerText = null;

        [SerializeField]
        private FontController _levelDescriptionText = null;

        [SerializeField]
        private UnityEngine.UI.Image _levelIconImage = null;

        [SerializeField]
        private UnityEngine.UI.Image[] _starImages = null;

        [SerializeField]
        private LevelsLeaderboardView _leaderboardView = null;

        [SerializeField]
        private Toggle _replayToggle = null;

        [SerializeField]
        private GameObject _replayParentObject = null;

        private LevelStartViewController _controller = null;

        /// <summary>
        /// Relies on Configure having set _controller before Unity's first Start on this object.
        /// </summary>
        private void Start()
        {
            _controller.SetupBoosts(boostsHolder);
        }

        public void Configure(LevelStartViewController inputController)
        {
            _controller = inputController;
            // Appends the level id to the prefab's header text, so a second Configure on the same
            // view would append it twice.
            _headerText.text = _headerText.text + " " + _controller.levelDataMessage.levelData.levelId;
            _levelDescriptionText.text = _controller.GetLevelDescriptionText ();
            LoadLevelIconImage (_controller.levelDataMessage.appLevel.goal.levelType);

            //Setup stars based off of success
            int stars = _controller.GetNumberOfStars ();
            // Only disables images, so the prefab's star images must start enabled. Example: 2
            // stars and 3 images keep the first two and hide the third.
            foreach (UnityEngine.UI.Image star in _starImages)
            {
                if(stars <= 0)
                {
                    star.enabled = false;
                }
                stars--;
            }

            _controller.SetupLeaderboard (_leaderboardView);

            // Reflects a recording that may still be running from an earlier dialog.
            _replayToggle.SetIsOn(_controller.IsRecording());

            if (_controller.IsReplayKitAvailable())
            {
                _replayParentObject.SetActive(true);
            }
            else
            {
                _replayParentObject.SetActive(false);
            }
        }

        private void LoadLevelIconImage(LevelType levelType)
        {
            string imageName = "dialog_avatar_penguin.png";

            if(levelType == LevelType.Boss) {
                imageName = "dialog_avatar_yeti.png";
            }
            else if(levelType == LevelType.Drop) {
                imageName = "dialog_avatar_walrus.png";
            }
            else if(levelType == LevelType.Glass) {
                imageName = "dialog_avatar_cat.png";
            }
            
            
            // Skips the async load when the current sprite already has this name, and expects a
            // sprite to be assigned in the prefab.
            if(_levelIconImage.sprite.name != imageName) {
                _levelIconImage.AsyncLoadSprite (imageName);
            }
        }

        public void ReplayToggled(bool enable)
        {
            if (enable) {
                _controller.StartRecording();
            }
            else {
                _controller.StopAndDiscardRecording();
            }
        }

        public void LevelStartButtonPressed ()
        {
            // The energy check lets play start when energy equals the cost. Below the cost, the
            // store dialog opens, and a successful purchase starts the level from there.
            if(_controller.CanPlayLevel())
            {
                _controller.PlayLevel ();
            }
            else
            {
                _controller.ShowOutOfEnergyDialog ();
            }
        }
    }
}
