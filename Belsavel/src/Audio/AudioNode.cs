/*
 * Wraps one AudioSource whose clip is fetched through AudioController on the first Play and then
 * kept on the node. Init must come before Play, because it creates the AudioSource and stores the
 * controller. _shouldPlay records whether playback is still wanted when an asynchronous load
 * returns. The effective volume is the nominal volume times the master volume. A node destroys its
 * GameObject once a non-looping clip reaches its end, and a managed node also does so when a load
 * comes back empty.
 */
using System;

using UnityEngine;

namespace Belsavel.Audio
{
    public class AudioNode : MonoBehaviour
    {
        private AudioController _audioController;
        private string _audioFileName;
        private AudioClip _cachedClip;

        private AudioSource _source;

        /// <summary>
        /// Unmanaged nodes, such as the music source, are not registered with the controller and
        /// survive a load that returns no clip.
        /// </summary>
        public bool Unmanaged;

        private bool _loop;

        /// <summary>
        /// Set by Play and cleared by Stop and Pause. It is checked when the clip arrives, so a
        /// stop during loading prevents playback.
        /// </summary>
        private bool _shouldPlay;

        private float _nominalVolume = 1.0f;
        private float _masterVolume = 1.0f;

        public float Volume
        {
            get
            {
                if ( _source )
                {
                    return _source.volume;
                }
                return 0f;
            }
        }

        public float Progress
        {
            get
            {
                if ( _source == null || _cachedClip == null )
                {
                    return 0f;
                }

                // Example: 22050 of 44100 samples played gives 0.5.
                return ((float) _source.timeSamples / (float) _cachedClip.samples);
            }
        }

        public bool IsFinished
        {
            get
            {
                // Looping nodes never count as finished, so Update never destroys them.
                return !_loop && Progress >= 1.0f;
            }
        }

        public bool IsPlaying
        {
            get
            {
                return _source != null && _source.isPlaying;
            }
        }

        public string FileName
        {
            get
            {
                return _audioFileName;
            }
        }
        #region Initialization
        public void Init( AudioController controller, string audioName, bool loop )
        {
            _audioController = controller;
            _loop = loop;

            if ( _source == null )
            {
                _source = this.gameObject.AddComponent<AudioSource>();
                // loop is applied only when the AudioSource is first added.
                _source.loop = _loop;
            }

            // Changing the file stops playback and clears the old cached clip.
            if ( _audioFileName != audioName )
            {
                _audioFileName = audioName;

                // Flushing drops the previous clip, so the next Play fetches the new file.
                StopAndFlush ();
            }

            if ( false == Unmanaged )
            {
                _audioController.RegisterAudioNode ( this );
            }
        }
        #endregion // Initialization

        #region Play
        public void RewindAudio()
        {
            if ( false == _source )
            {
                return;
            }

            _source.time = 0f;
        }

        public void Play( float delay = 0f )
        {
            if ( false == _source )
            {
                return;
            }

            _shouldPlay = true;

            if ( _cachedClip == null )
            {
                // The callback stores the clip and calls Play again, which then takes the branch
                // below.
                _audioController.GetAsycAudioAsset( _audioFileName, delay, OnAudioAssetLoadResponse );
            }
            else if ( false == _source.isPlaying )
            {
                // Does nothing while the source is already playing, so repeated Play calls do not
                // restart the sound.
                _source.clip = _cachedClip;
                _source.PlayDelayed(delay);
            }
        }

        public void Stop()
        {
            if ( _source )
            {
                _source.Stop();
            }

            _shouldPlay = false;
        }

        public void StopAndFlush()
        {
            Stop();
            _cachedClip = null;
            if ( _source )
            {
                _source.clip = null;
            }
        }

        public void Pause()
        {
            if ( _source )
            {
                _source.Pause();
            }

            _shouldPlay = false;
        }
        #endregion // Play

        #region Volume

        public void SetVolume ( float newVolume )
        {
            SetVolume ( newVolume, _masterVolume );
        }

        public void SetVolume( float newVolume, float masterVolume )
        {
            // Negative volumes clamp to 0. The master value is not clamped here.
            newVolume = Mathf.Max ( 0f, newVolume );
            _nominalVolume = newVolume;

            ChangeMasterVolume ( masterVolume );
        }

        public void ChangeMasterVolume ( float masterVolume )
        {
            _masterVolume = masterVolume;

            if ( _source )
            {
                // Example: a nominal 0.5 with a master of 0.8 gives an AudioSource volume of 0.4.
                _source.volume = _nominalVolume * _masterVolume;
            }
        }
        #endregion // Volume

        #region Behavior Methods

        private void Update()
        {
            // Checked every frame. Once it fires, CleanUp destroys this GameObject.
            if ( IsFinished )
            {
                OnAudioClipFinished();
            }
        }
        #endregion // Behavior Methods

        #region Callback Methods

        private void OnAudioAssetLoadResponse( AudioClip clip, float delay )
        {
            // Only managed nodes are destroyed on a failed load. An unmanaged node stays and
            // remains silent.
            if ( clip == null && !Unmanaged)
            {
                CleanUp ();
                return;
            }

            // A Stop or Pause during loading cleared _shouldPlay, so the late clip is dropped
            // without being cached.
            if ( false == _shouldPlay || clip == null )
            {
                return;
            }

            _cachedClip = clip;

            Play( delay );
        }

        private void OnAudioClipFinished()
        {
            CleanUp ();
        }
        #endregion // Callback Methods

        #region Resource Management
        private void CleanUp()
        {
            // Unregisters first, so the controller's set keeps no destroyed node, then destroys
            // the whole GameObject together with its AudioSource.
            if (_audioController != null)
            {
                _audioController.UnregisterAudioNode (this);
            }

            GameObject.Destroy (base.gameObject);

            return;
        }
        #endregion // Resource Management
    }

}
