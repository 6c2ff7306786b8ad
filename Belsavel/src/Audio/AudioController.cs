/*
 * Central audio hub: one looping, unregistered node plays background music, and each sound effect
 * played gets its own child node. That node registers here, loads its clip through this controller
 * and destroys its GameObject when the clip ends. Clips are looked up by a filename normalized by
 * ValidateAudioFilename and cached in _cacheClips, which is filled either from introMusic in Awake
 * or by a coroutine that loads through AssetManager. Music volume is stored in PlayerPrefs, and
 * the sound-effect master volume is pushed live to registered nodes. Awake must run before any
 * other call, because it creates the cache, the node set and the music node.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using Belsavel.Core;

namespace Belsavel.Audio
{
    public class AudioController : Singleton<AudioController>
    {
        /// <summary>
        /// Receives the loaded clip together with the delay passed to the request, so the caller
        /// can start playback with that delay.
        /// </summary>
        public delegate void OnRetrieveAudioAsset ( AudioClip clip, float delay );

        /// <summary>
        /// PlayerPrefs key under which the music master volume is written and read back in Awake.
        /// </summary>
        private const string MASTER_VOLUME_MUSIC = "MasterVolumeMusic";

        /// <summary>
        /// Created as unmanaged, so it never enters _availableSFXSources and is not destroyed by
        /// UnloadAll.
        /// </summary>
        private AudioNode _sourceMusic = null;

        /// <summary>
        /// Filled by AudioNode.Init for managed nodes. UnloadAll destroys these nodes, and
        /// SetMasterVolumeSFX updates their volume.
        /// </summary>
        private HashSet <AudioNode> _availableSFXSources = null;

        /// <summary>
        /// Frame number at which each filename was last accepted by PlaySFXNoOverlap. A name that
        /// is absent reads as frame 0.
        /// </summary>
        private Dictionary<string, int> _lastPlayedSFX = new Dictionary<string, int>();

        /// <summary>
        /// Keyed by the name after ValidateAudioFilename, so 'theme' and 'theme.wav' share one
        /// entry.
        /// </summary>
        private Dictionary< string, AudioClip > _cacheClips = null;

        public AudioClip introMusic;

        private float _masterVolumeMusic = 1f;
        private float _masterVolumeSFX = 1f;

        public float MasterVolumeMusic
        {
            get
            {
                return _masterVolumeMusic;
            }
        }

        public float MasterVolumeSFX
        {
            get
            {
                return _masterVolumeSFX;
            }
        }

        #region Initialization
        private void Awake ()
        {
            _cacheClips = new Dictionary< string, AudioClip >();
            _availableSFXSources = new HashSet< AudioNode >();

            // Create a cache reference to the introMusic in a sound effect, this helps us get around
            // setup music before asset system has spun up
            if ( introMusic != null )
            {
                // Cached under the validated name, so PlayBGMusic, which validates again, finds
                // the clip here without going to AssetManager.
                var introMusicName = ValidateAudioFilename ( introMusic.name );
                _cacheClips [ introMusicName ] = introMusic;
            }

            // Must exist before SetMasterVolumeMusic runs, because that call pushes the volume
            // into this node.
            _sourceMusic = CreateNewSource ( "music_source", true );

            // Masters set
            SetMasterVolumeMusic ( PlayerPrefs.GetFloat( MASTER_VOLUME_MUSIC, 1f ) );

            if ( introMusic != null )
            {
                // Played after the saved volume is restored, so the intro starts at the stored
                // level.
                AudioController.Instance.PlayBGMusic ( introMusic.name );
            }
        }
        #endregion // Initialization

        #region Unload

        public void UnloadAll()
        {
            // Stops the music, destroys every registered effect node and unloads all cached clips.
            // The music node itself stays, so a later PlayBGMusic still works and simply reloads
            // its clip.
            StopBGMusic();

            foreach ( AudioNode SFXSource in _availableSFXSources )
            {
                GameObject.Destroy( SFXSource.gameObject );
            }          
            _availableSFXSources.Clear();

            foreach ( var audioClip in _cacheClips )
            {
                Resources.UnloadAsset( audioClip.Value );
            }
            _cacheClips.Clear();
        }
        #endregion // Unload

        #region Background Music

        /// <summary>
        /// forceReplay defaults to true, which restarts the track even when the same file is
        /// already playing.
        /// </summary>
        public void PlayBGMusic ( string filename, bool forceReplay = true )
        {
            PlayBGMusic ( filename, 1f, forceReplay );
        }

        /// <summary>
        /// Trace with forceReplay true on the file already playing: StopBGMusic flushes the clip,
        /// and Init sees the same name so it does not flush again. Play then finds no clip, asks
        /// GetAsycAudioAsset, gets a synchronous cache hit and starts again from the beginning.
        /// </summary>
        private void PlayBGMusic ( string filename, float volume, bool forceReplay )
        {
            filename = ValidateAudioFilename ( filename );

            if ( _sourceMusic.IsPlaying )
            {
                // Skipped only when replay is not forced, the node is playing and the normalized
                // names match.
                if ( false == forceReplay && _sourceMusic.FileName == filename )
                {
                    return; // Already the same file playing, just exit
                }

                StopBGMusic();
            }

            // Init with a different name flushes the old clip. With the same name, the node keeps
            // whatever clip it still holds.
            _sourceMusic.Init ( this, filename, true );
            _sourceMusic.SetVolume ( volume, MasterVolumeMusic );

            _sourceMusic.Play ();
        }

        /// <summary>
        /// Appends .wav only when the name has no dot at all: 'jump' becomes 'jump.wav', while
        /// 'jump.ogg' or 'sfx.v2' pass through unchanged.
        /// </summary>
        private string ValidateAudioFilename ( string filename )
        {
            if ( false == filename.Contains( "." ) )
            {
                filename += ".wav";
            }

            return filename;
        }

        public void StopBGMusic ()
        {
            _sourceMusic.StopAndFlush ();
        }

        public void SetMasterVolumeMusic ( float newVolume )
        {
            // Negative values clamp to 0. There is no upper clamp, so a value of 1.5 is stored and
            // applied as given.
            _masterVolumeMusic = Mathf.Max ( 0f, newVolume );

            _sourceMusic.ChangeMasterVolume ( _masterVolumeMusic );

            // Written on every change, including the restore done in Awake.
            PlayerPrefs.SetFloat( MASTER_VOLUME_MUSIC, _masterVolumeMusic );
        }
        #endregion // Background Music

        #region SoundEffect Audio

        public void PlaySFX ( string filename, float volume = 1f, float delay = 0f )
        {
            // A non-positive volume or SFX master volume returns before any node is created, so
            // muted effects create no GameObject.
            if ( volume <= 0f || MasterVolumeSFX <= 0f )
            {
                return;
            }


            if ( false == string.IsNullOrEmpty ( filename ) )
            {
                // Each call gets a fresh child node, so overlapping plays of one file each have
                // their own AudioSource. The node is managed and registers itself during Init.
                AudioNode source = CreateNewSource ( "source_" + filename );
                source.Init ( this, filename, false );   
                source.SetVolume ( volume, MasterVolumeSFX );
                // The delay is in seconds and travels through the asset request to
                // AudioSource.PlayDelayed.
                source.Play (delay);
            }
        }

        public void PlaySFXNoOverlap ( string filename, int period = 10, float volume = 1f )
        {
            // A name never played reads as frame 0, so its first request passes as soon as the
            // frame count is above period.
            int lastPlayedFrame = _lastPlayedSFX.GetValueOrDefault(filename);
            var diffFrame = Time.frameCount - lastPlayedFrame;
            
            // Example with period 10 and the last play at frame 100: frame 110 gives 10 and is
            // skipped, while frame 111 gives 11 and plays.
            if ( diffFrame > period ) 
            {
                PlaySFX(filename, volume);
                // Recorded even when PlaySFX returned early because of zero volume, so the gate
                // still counts that call.
                _lastPlayedSFX[filename] = Time.frameCount;
            }
        }

        public void SetMasterVolumeSFX ( float newVolume )
        {
            _masterVolumeSFX = Mathf.Max ( 0f, newVolume );

            // Only registered nodes are touched. The music node is unmanaged and keeps the music
            // master volume.
            foreach ( AudioNode SFXSource in _availableSFXSources )
            {
                SFXSource.ChangeMasterVolume ( MasterVolumeSFX );
            }
        }
        #endregion // SoundEffect Audio

        #region Asset Loading

        /// <summary>
        /// A cache hit invokes the callback at once, on the calling frame. A miss starts a
        /// coroutine, and the callback arrives later.
        /// </summary>
        public void GetAsycAudioAsset( string filename, float delay, OnRetrieveAudioAsset callback )
        {
            filename = ValidateAudioFilename ( filename );

            if (_cacheClips.ContainsKey( filename ) )
            {
                if ( callback != null)
                {
                    callback(_cacheClips [ filename ], delay);
                }
                return;
            }

            StartCoroutine ( StartLoadingNewAudioAsset ( filename, delay, callback ) );
        }

        private IEnumerator StartLoadingNewAudioAsset( string filename, float delay, OnRetrieveAudioAsset callback)
        {
            // The request is awaited only when it has not finished yet, so an asset that is
            // already loaded is read without waiting.
            var assetLoadRequest = AssetManager.Instance.LoadAsset ( filename, true );

            // If the asset was downloaded just now, it won't be finished yet!
            // Wait for it to complete, if necessary
            if ( false == assetLoadRequest.IsFinished )
            {
                yield return StartCoroutine ( assetLoadRequest );
            }

            AudioClip clip = assetLoadRequest.Asset<AudioClip>();

            // A missing clip ends the coroutine without invoking the callback or caching anything.
            if ( clip == null )
            {
                yield break;
            }

            // Maximum potential delay to let everyone clean up
            yield return null;

            if ( clip )
            {
                // Another load of the same name may have cached its clip during the wait. The
                // cached instance wins, so all callers share one clip per name.
                if ( _cacheClips.ContainsKey ( filename ) )
                {
                    clip = _cacheClips[filename];
                }
                else
                {
                    _cacheClips.Add ( filename, clip );
                }
            }

            if ( callback != null )
            {
                callback (clip, delay);
            }
        }
        #endregion // Asset Loading

        #region Child Sources

        /// <summary>
        /// Registers within the current manager, so that we are not garbage collected improperly.
        /// </summary>
        /// <param name="node">Node.</param>
        public void RegisterAudioNode(AudioNode node)
        {
            // Set membership makes registering the same node again harmless.
            if (_availableSFXSources.Contains (node))
            {
                return;
            }

            _availableSFXSources.Add (node);
        }

        /// <summary>
        /// Removes the audio node from the current manager.
        /// </summary>
        /// <param name="node">Node.</param>
        public void UnregisterAudioNode(AudioNode node)
        {
            // Removing a node that is not registered does nothing.
            if (false == _availableSFXSources.Contains (node))
            {
                return;
            }

            _availableSFXSources.Remove (node);
        }

        /// <summary>
        /// Creates the audio node from scratch for retrieval and audio playback.
        /// </summary>
        /// <returns>The new source.</returns>
        /// <param name="name">Name.</param>
        private AudioNode CreateNewSource (string name, bool unmanaged = false)
        {
            // Parented under the controller, so destroying the controller's GameObject also
            // destroys every node.
            GameObject gO = new GameObject (name);
            gO.transform.SetParent (this.transform);

            var node = gO.AddComponent<AudioNode> ();
            // Set before AudioNode.Init runs, because Init uses this flag to decide whether to
            // register with the controller.
            node.Unmanaged = unmanaged;

            return node;
        }

        #endregion // Child Sources

        #region Settings

        public void UpdateMusicVolumeWithUserSettings()
        {
            // Switches between full and zero volume. Zero is also saved to PlayerPrefs through
            // SetMasterVolumeMusic.
            SetMasterVolumeMusic (Singleton<UserInfo>.Instance.MusicSoundEnabled ? 1.0f : 0f);
        }

        public void UpdateSFXVolumeWithUserSettings()
        {
            // With 0, the gate in PlaySFX skips all later effects until this is called again with
            // effects enabled.
            SetMasterVolumeSFX (Singleton<UserInfo>.Instance.EffectsSoundEnabled ? 1.0f : 0f);
        }
        #endregion
    }

}
