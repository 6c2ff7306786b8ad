/*
 * Plays a sound effect when the sibling Toggle changes value. Awake caches the Toggle and
 * subscribes OnToggleEvent to onValueChanged. Each change then plays ToggleOnSFX for true or
 * ToggleOffSFX for false through AudioController.
 */
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;
using Belsavel.UI;

namespace Belsavel.Audio
{
    [RequireComponent(typeof(Toggle))]
    public class AudioToggleClick : MonoBehaviour
    {
        [SerializeField]
        private string _toggleOnSFX = null;

        [SerializeField]
        private string _toggleOffSFX = null;

        public string ToggleOnSFX { get { return _toggleOnSFX; } set { _toggleOnSFX = value; } }
        public string ToggleOffSFX { get { return _toggleOffSFX; } set { _toggleOffSFX = value; } }

        private Toggle _toggle;

        private void Awake()
        {
            _toggle = GetComponent<Toggle>();
            _toggle.onValueChanged.AddListener(OnToggleEvent);
        }

        /// <summary>
        /// Needs Awake to have run first, because it reads _toggle.
        /// </summary>
        public void OnToggleEvent(bool value)
        {
            // Value changes for which WasTouched() is false on the Toggle make no sound.
            if (!_toggle.WasTouched())
            {
                return;
            }

            if (value)
            {
                AudioController.Instance.PlaySFX(ToggleOnSFX, 1.0f, 0.0f);
            }
            else
            {
                AudioController.Instance.PlaySFX(ToggleOffSFX, 1.0f, 0.0f);
            }
        }
    }
}
