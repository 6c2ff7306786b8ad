/*
 * Plays a named sound effect whenever the Button on the same GameObject is clicked, by sending the
 * click through AudioController's shared PlaySFX path.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Belsavel.Audio
{
    [RequireComponent( typeof( Button ) )]
    public class AudioButtonClick : MonoBehaviour
    {
        [SerializeField]
        private string _audioFileName;

        #region Getters/Setters
        public string AudioFileName
        {
            get
            {
                return _audioFileName;
            }

            set
            {
                _audioFileName = value;
            }
        }

        #endregion // Getters/Setters

        #region MonoBehavior
        private void Awake()
        {
            var button = GetComponent<Button> ();
            // The listener is added once, in Awake. RequireComponent keeps a Button on this
            // object, and GetComponent relies on that.
            button.onClick.AddListener (OnClickEvent);
        }
        #endregion // MonoBehavior

        #region Event

        public void OnClickEvent()
        {
            // The name is read when the click happens, so a change made through AudioFileName
            // after Awake applies to the next click.
            AudioController.Instance.PlaySFX (AudioFileName);
        }
        #endregion // Event
    }
}
