/*
 * Runs a world-map vignette, a scene whose animation prefabs replace sprite placeholders once it
 * is unlocked and whose characters then talk through up to five speech bubbles. Setup stores the
 * message, sorting order and lock state, and collects and hides the bubbles. For unlocked scenes
 * it loads the animations without the unlock effect. Unlock loads them with an effect, a sound and
 * a conversation. Each script line shows in its character's bubble for the line's delay, and taps
 * skip ahead. The unlock callback fires when loading, the conversation or skipping finishes.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

using Belsavel.Core;
using Belsavel.Audio;

namespace Belsavel.Game
{
    [DisallowMultipleComponent]
    public class WorldMapVignetteController : MonoBehaviour
    {
        public int levelId;
        public List<SpriteRenderer> _animationPlaceholders;

        [Header("Character Speech Bubbles:")]
        [Tooltip("1st character's bubble")]
        public WorldMapSpeechBubble speechBubble1;
        
        [Tooltip("2nd character's bubble")]
        public WorldMapSpeechBubble speechBubble2;

        [Tooltip("3rd character's bubble")]
        public WorldMapSpeechBubble speechBubble3;

        [Tooltip("4th character's bubble")]
        public WorldMapSpeechBubble speechBubble4;
        
        [Tooltip("5th character's bubble")]
        public WorldMapSpeechBubble speechBubble5;

        [Tooltip("An invisible button needs to be placed in front of the animated scene")]
        public Button invisibleButton;

        /// <summary>
        /// Filled from the five bubble fields in order, skipping unassigned ones, so a script's
        /// characterPosition indexes this list rather than the field numbers: with speechBubble2
        /// unset, position 1 is speechBubble3.
        /// </summary>
        List<WorldMapSpeechBubble> _speechBubbles = new List<WorldMapSpeechBubble>();
        WorldMapVignetteMessage _message;
        int _sortingOrder;
        /// <summary>
        /// -1 means no line has shown yet; SpeedupConversation increments it to pick the next line.
        /// </summary>
        int _currentScriptIndex = -1;
        bool _unlocked;
        /// <summary>
        /// Invoked at most once by OnUnlock and then cleared.
        /// </summary>
        Action _unlockCallback;

        public bool Unlocked
        {
            get { return _unlocked; }
        }

        public void Setup(WorldMapVignetteMessage message, int sortingOrder, bool unlocked)
        {
            // A null message only hides any bubbles; the previous message and lock state are kept.
            if (message == null)
            {
                ResetConversation();
                return;
            }

            _message = message;
            _sortingOrder = sortingOrder;
            _unlocked = unlocked;
            SetupConversation();
            
            // Unlocked scenes load their animations without the unlock effect; locked scenes keep
            // their placeholders until Unlock.
            if (_unlocked)
            {
                SetupAnimations(false);
                
                if (invisibleButton != null)
                {
                    invisibleButton.onClick.AddListener(OnTap);
                }
            }
        }

        public void SetupLocked()
        {
            ResetConversation();
        }

        /// <summary>
        /// Relies on Setup having stored a message, because SetupAnimations reads its animation
        /// names.
        /// </summary>
        public void Unlock(Action callback = null)
        {
            _unlockCallback = callback;
            _unlocked = true;
            SetupAnimations(true);
            
            if (invisibleButton != null)
            {
                invisibleButton.onClick.AddListener(OnTap);
            }
        }

        void OnUnlock()
        {
            if (_unlockCallback != null)
            {
                _unlockCallback();
                // Cleared after invoking, so later paths that reach OnUnlock do not fire it again.
                _unlockCallback = null;
            }
        }

        void DisablePlaceholders()
        {
            if (_animationPlaceholders != null)
            {
                for (int i = 0; i < _animationPlaceholders.Count; ++i)
                {
                    if (_animationPlaceholders[i] != null)
                    {
                        _animationPlaceholders[i].enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Loads each animation asynchronously. With several animation names, each one's callback
        /// runs the placeholder and unlock steps (when autoplaying, only the first to load does),
        /// but OnUnlock fires the callback only the first time.
        /// </summary>
        void SetupAnimations(bool autoplay)
        {
            bool unlockEffectStarted = false;
            for (int i = 0; i < _message.animationNames.Count; ++i)
            {
                PrefabLoader.InstantiateOnObject(gameObject, _message.animationNames[i], (GameObject animation) => 
                {
                    if (animation != null)
                    {
                        // Shifts every renderer of the loaded animation by the vignette's sorting
                        // order, with no range limit.
                        animation.OffsetRenderersSortingOrderInRange(_sortingOrder, int.MinValue, int.MaxValue);
                        if (autoplay)
                        {
                            if (unlockEffectStarted) return;
                            unlockEffectStarted = true;
                            // The unlock effect is loaded as its own prefab; the placeholder swap,
                            // sound and conversation wait until it arrives.
                            string assetId = AssetRegistry.Instance.GetAssetName("WORLD_MAP_SCENE_UNLOCK");
                            PrefabLoader.InstantiateOnObject(gameObject, assetId, (GameObject loadedObject) => 
                            {
                                DisablePlaceholders();
                                Singleton<AudioController>.Instance.PlaySFX("sfx_level_progress.wav");
                                // Plays the conversation after a 2 s delay. If none can start, the
                                // unlock completes right away instead.
                                if (!StartConversation(0, 2.0f))
                                {
                                    OnUnlock();
                                }
                            });
                        }
                        else
                        {
                            DisablePlaceholders();
                            OnUnlock();
                        }
                    }
                });
            }
        }

        void SetupConversation()
        {
            if (speechBubble1 != null) _speechBubbles.Add(speechBubble1);
            if (speechBubble2 != null) _speechBubbles.Add(speechBubble2);
            if (speechBubble3 != null) _speechBubbles.Add(speechBubble3);
            if (speechBubble4 != null) _speechBubbles.Add(speechBubble4);
            if (speechBubble5 != null) _speechBubbles.Add(speechBubble5);

            // Each bubble's canvas is put on the map's sorting layer and offset by this vignette's
            // sorting order so it renders with the scene, then hidden until its line plays.
            if (_speechBubbles != null)
            {
                for (int i = 0; i < _speechBubbles.Count; ++i)
                {
                    var canvas = _speechBubbles[i].canvas;
                    if (canvas != null)
                    {
                        canvas.overrideSorting = true;
                        canvas.sortingLayerName = WorldMapRegionsController.SORTING_LAYER_NAME;
                        canvas.sortingOrder += _sortingOrder;
                    }
                    
                    _speechBubbles[i].Hide();
                }
            }
        }

        void ResetConversation()
        {
            if (_speechBubbles != null)
            {
                for (int i = 0; i < _speechBubbles.Count; ++i)
                {
                    _speechBubbles[i].Hide();
                }
            }
        }

        bool StartConversation(int scriptIndex = 0, float initialDelay = 0.0f)
        {
            // With no message, no bubbles or no scripts there is nothing to say, and false tells
            // the autoplay path to finish the unlock itself.
            if (_message == null || _speechBubbles == null || _speechBubbles.Count == 0 || _message.scripts == null)
            {
                return false;
            }
            
            StartCoroutine(ContinueConversation(scriptIndex, initialDelay));
            return true;
        }
        
        IEnumerator ContinueConversation(int scriptIndex, float initialDelay = 0.0f)
        {
            yield return new WaitForSeconds(initialDelay);

            for (int i = scriptIndex; i < _message.scripts.Count; ++i)
            {
                _currentScriptIndex = i;

                var scriptMessage = _message.scripts[i];
                // Script delays are in milliseconds: 1500 keeps a line up for 1.5 s, followed by a
                // fixed 0.5 s gap with the bubble hidden.
                var delay = scriptMessage.delay / 1000.0f;
                ShowSpeechBubble(scriptMessage.characterPosition, scriptMessage.script);
                yield return new WaitForSeconds(delay);
                ShowSpeechBubble(scriptMessage.characterPosition, null);
                yield return new WaitForSeconds(0.5f);
            }
            
            // Reaching the end hides all bubbles and completes any pending unlock.
            ResetConversation();
            OnUnlock();
        }
        
        void SpeedupConversation()
        {
            // Stopping the coroutine before advancing keeps two conversations from running at
            // once.
            StopAllCoroutines();
            ResetConversation();

            _currentScriptIndex++;
            
            if (_currentScriptIndex >= 0 && _currentScriptIndex < _message.scripts.Count)
            {
                // Restarts at the chosen line with no initial delay.
                StartConversation(_currentScriptIndex);
            }
            else
            {
                _currentScriptIndex = -1;
                OnUnlock();
            }
        }

        void RestartConversation()
        {
            StopAllCoroutines();
            ResetConversation();
            
            _currentScriptIndex = -1;
            
            StartConversation();
        }
        
        void ShowSpeechBubble(int characterPosition, string text)
        {
            // Positions past the collected bubbles are ignored, and empty or null text hides the
            // bubble.
            if (_speechBubbles == null || characterPosition >= _speechBubbles.Count)
            {
                return;
            }

            WorldMapSpeechBubble bubble = _speechBubbles[characterPosition];
            if (!string.IsNullOrEmpty(text))
            {
                // Showing restarts the pop animation each time a new line appears.
                bubble.Show();
                bubble.Text = text;
            }
            else
            {
                bubble.Hide();
            }
        }

        /// <summary>
        /// Taps on the invisible button only ever skip forward.
        /// </summary>
        void OnTap()
        {
            SpeedupConversation();
        }
    }
}
