/*
 * A world-map speech bubble that grows with its text and pops in with a damped wobble when shown.
 * Awake records the rect's size and scale as defaults, first enlarging the rect by 1.5× when the
 * font downgrade flag is set. Setting Text resizes the bubble from those defaults. Show restarts
 * an animation that Update drives until the scale settles back to the default.
 */
using UnityEngine;
using UnityEngine.UI;

using Belsavel.UI;
using Belsavel.Core;

namespace Belsavel.Game
{
    public class WorldMapSpeechBubble : MonoBehaviour
    {
        public Image bubbleImage;
        public FontController bubbleText;
        public Canvas canvas;
        
        public string Text
        {
            set
            {
                // Without a text component, setting Text does nothing at all, not even a resize.
                if (bubbleText != null)
                {
                    Resize(value.Length);
                    bubbleText.text = value;
                }
            }
        }
        
        RectTransform _rectTransform;
        Rect _defaultSize;
        Vector3 _defaultScale;

        float _animationDuration = 0.4f;
        /// <summary>
        /// Runs from 0 when Show is called to 1 after _animationDuration seconds.
        /// </summary>
        float _timeParameter;
        float _endTime;
        bool _isAnimating;

        void Awake()
        {
            // Awake must run before Text is set, because Resize reads the default size captured
            // here.
            _rectTransform = (RectTransform)gameObject.transform;
            
            if (Singleton<Belsavel.Core.AppConstants.SharedConstants>.Instance.IsFontsDowngradeRequired)
            {
                _rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal,
                                                         _rectTransform.rect.width * 1.5f);
                _rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical,
                                                         _rectTransform.rect.height * 1.5f);
                
                RectTransform textTransform = (RectTransform)bubbleText.gameObject.transform;
                textTransform.offsetMin = new Vector2(20f, -20f);
                textTransform.offsetMax = new Vector2(-20f, 40f);
            }
            
            // Captured after the optional enlargement, so later resizes scale from the enlarged
            // size.
            _defaultSize = _rectTransform.rect;
            _defaultScale = _rectTransform.localScale;
        }
        
        void Resize(int characterCount)
        {
            // Width grows by 1/40 per character and height by 0.7 of the same factor, so 40
            // characters give 2× width and 1.4× height.
            float widthMultiplier = 1.0f + characterCount / 40.0f;
            _rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, _defaultSize.width * widthMultiplier);
            _rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, _defaultSize.height * widthMultiplier * 0.7f);
        }
        
        void Reset()
        {
            _rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, _defaultSize.width);
            _rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, _defaultSize.height);
        }
        
        public void Show()
        {
            if (bubbleImage != null)
            {
                bubbleImage.enabled = true;
            }
            
            if (bubbleText != null)
            {
                bubbleText.gameObject.SetActive(true);
            }
            
            StartAnimating();
        }
        
        public void Hide()
        {
            if (bubbleImage != null)
            {
                bubbleImage.enabled = false;
            }
            
            if (bubbleText != null)
            {
                bubbleText.gameObject.SetActive(false);
            }
        }
        
        void Update()
        {
            if (!_isAnimating)
            {
                return;
            }
            
            ContinueAnimating();
        }
        
        void StartAnimating()
        {
            _endTime = Time.time + _animationDuration;
            _isAnimating = true;
        }
        
        void ContinueAnimating()
        {
            // Maps elapsed time to a fraction: 0 at Show, 1 after 0.4 s, and above 1 later.
            _timeParameter = 1.0f - (_endTime - Time.time) / _animationDuration;
            float scale = AnimatedScale;
            if (scale != 1.0f)
            {
                _rectTransform.localScale = Vector3.Scale(_defaultScale, new Vector3(scale, scale, scale));
            }
            else
            {
                _rectTransform.localScale = _defaultScale;
                _isAnimating = false;
            }
        }
        
        float AnimatedScale
        {
            get
            {
                // The envelope (1 - t)^4 shrinks the wobble. Below 0.01 (t above about 0.68) it
                // snaps to 0, which makes the scale exactly 1 so ContinueAnimating can stop.
                float contractExpandParameter = Mathf.Pow(1.0f - _timeParameter, 4.0f);
                if (contractExpandParameter < 0.01f) contractExpandParameter = 0.0f;
                // This is a cosine wobble of up to ±20%: at t = 0 the scale is 1.2.
                float scale = 1.0f + 0.20f * Mathf.Cos(_timeParameter * 10.0f) * contractExpandParameter;
                return scale;
            }
        }
    }
}
