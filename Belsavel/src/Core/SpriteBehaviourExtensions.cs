/*
 * Extension methods on UI Image and Button attach helper components that load sprites in the
 * background and then remove themselves. ImageLoadingBehaviour loads a texture by asset name or by
 * URL, shows a spinner prefab while an asset that is not yet downloaded loads, and turns the
 * texture into a sprite. ButtonSpriteStateLoadingBehaviour does the same for a button's pressed
 * and disabled sprites. Both retry from Update whenever a name is set and no load is running, so a
 * load requested while inactive starts once the object is active.
 */
using System.Collections;
using Belsavel.Core;
using UnityEngine;
using UnityEngine.UI;

namespace Belsavel.Core
{
	public static class SpriteBehaviourExtensions
	{
		public static void AsyncLoadSprite(this Image imageComponent, string spriteName)
		{
			ImageLoadingBehaviour imageLoader = imageComponent.gameObject.GetOrAddComponent<ImageLoadingBehaviour>();
			imageLoader.LoadSpriteWhenActive(spriteName, false);
		}

		public static void AsyncLoadSpriteFromURL(this Image imageComponent, string url)
		{
			ImageLoadingBehaviour imageLoader = imageComponent.gameObject.GetOrAddComponent<ImageLoadingBehaviour>();
			imageLoader.LoadSpriteWhenActive(url, true);
		}

		public static void AsyncLoadSprites(this Button buttonComponent, string backgroundSpriteName, string pressedSpriteName = null, string disabledSpriteName = null)
		{
			ImageLoadingBehaviour imageLoader = buttonComponent.gameObject.GetOrAddComponent<ImageLoadingBehaviour>();
			imageLoader.LoadSpriteWhenActive(backgroundSpriteName, false);
			// The state loader is added only when at least one extra sprite is named; the
			// background always goes through the image loader.
			if (!string.IsNullOrEmpty(pressedSpriteName) || !string.IsNullOrEmpty(disabledSpriteName))
			{
				var spriteStateLoader = buttonComponent.gameObject.GetOrAddComponent<ButtonSpriteStateLoadingBehaviour>();
				spriteStateLoader.LoadButtonSpritesWhenActive(pressedSpriteName, disabledSpriteName);
			}
		}
	}

	[RequireComponent(typeof(Image))]
	public class ImageLoadingBehaviour : MonoBehaviour
	{
		bool _hasLoadingIndicator;
		bool _isLoading;

		Image _imageComponent;
		GameObject _spinner;

		bool _complete;
		bool _loadFromURL;
		string _spriteNameOrURL = string.Empty;
		string _spinnerName = "LoadingSpinner";
		Vector2 defaultCenter = new Vector2(0.5f, 0.5f);

		Image ImageComponent
		{
			get
			{
				if (_imageComponent == null)
				{
					_imageComponent = GetComponent<Image>();
				}

				return _imageComponent;
			}
		}

		void OnEnable()
		{
			// An image without a sprite stays hidden until the loaded sprite is assigned.
			if (this.ImageComponent.sprite == null)
			{
				this.ImageComponent.enabled = false;
			}
		}

		void Update()
		{
			this.StartSpriteLoad();
		}

		void OnDisable()
		{
			// Any deactivation destroys the component, and OnDestroy then re-enables the image, so
			// a load cut short by disabling is not resumed.
			Destroy(this);
		}

		void OnDestroy()
		{
			if (_hasLoadingIndicator && _spinner != null)
			{
				Destroy(_spinner);
			}

			// Re-enables the image even when no sprite was loaded, so a failed or aborted load
			// still leaves the image visible.
			this.ImageComponent.enabled = true;
		}

		public void LoadSpriteWhenActive(string spriteNameOrURL, bool isURL)
		{
			_spriteNameOrURL = spriteNameOrURL;
			// Clearing the flag lets a new name restart loading even while an earlier load is
			// running; StartSpriteLoad stops the old coroutines first.
			_isLoading = false;
			_loadFromURL = isURL;
			if (isActiveAndEnabled)
			{
				StartSpriteLoad();
			}
		}

		void StartSpriteLoad()
		{
			if (!string.IsNullOrEmpty(_spriteNameOrURL) && !_isLoading)
			{
				_isLoading = true;

				StopAllCoroutines();
				// The spinner is requested only for assets that are not yet downloaded; assets
				// already available load without it.
				if (!AssetManager.Instance.IsAssetDownloaded(_spriteNameOrURL))
				{
					_hasLoadingIndicator = true;
					StartCoroutine(this.AddLoadingIndicatorPrefab());
				}

				StartCoroutine(AsyncLoadImageSprite());
			}
		}

		IEnumerator AsyncLoadImageSprite()
		{
			Texture2D loadedTexture = null;

			if (_loadFromURL)
			{
				DownloadRequest<Texture2D> request = DownloadManager.Instance.DownloadAsset<Texture2D>(_spriteNameOrURL, false);
				yield return StartCoroutine(request);
				loadedTexture = request.DownloadAsset;
			}
			else
			{
				AssetLoadRequest assetLoadRequest = AssetManager.Instance.LoadAsset(_spriteNameOrURL, true);
				// A finished request, such as a cached one, is read at once without waiting a
				// frame.
				if (!assetLoadRequest.IsFinished)
				{
					yield return StartCoroutine(assetLoadRequest);
				}

				loadedTexture = assetLoadRequest.Asset<Texture2D>();
			}
			if (loadedTexture == null)
			{
				// On failure the component and any spinner remain and _isLoading stays true, so
				// Update makes no further attempt.
				yield break;
			}

			// The rect covers the whole texture and the pivot is its centre, so a 128x64 texture
			// gives a 128x64 sprite pivoted at (0.5, 0.5).
			this.ImageComponent.sprite = Sprite.Create(loadedTexture, new Rect(0f, 0f, loadedTexture.width, loadedTexture.height), defaultCenter);
			this.ImageComponent.enabled = true;

			if (_hasLoadingIndicator)
			{
				Destroy(_spinner);
				_spinner = null;
			}
			_complete = true;

			Destroy(this);
		}

		IEnumerator AddLoadingIndicatorPrefab()
		{
			this.ImageComponent.enabled = false;

			AssetLoadRequest assetLoadRequest = AssetManager.Instance.LoadAsset("LoadingSpinner.prefab", true);

			yield return StartCoroutine(assetLoadRequest);
			// If the sprite finished first, no spinner is created; the null check below also
			// prevents a second spinner when loads restart.
			if (_complete)
			{
				yield break;
			}

			GameObject prefab = assetLoadRequest.Asset<GameObject>();

			if (prefab == null)
			{
				yield break;
			}

			if (_spinner == null)
			{
				_spinner = Instantiate(prefab);
				_spinner.name = _spinnerName;

				_spinner.transform.SetParent(this.gameObject.transform, false);
			}
		}
	}

	[RequireComponent(typeof(Button))]
	public class ButtonSpriteStateLoadingBehaviour : MonoBehaviour
	{
		string _buttonPressedSpriteName;
		string _buttonDisabledSpriteName;

		bool _isLoading;

		Button _buttonComponent;
		Vector2 defaultCenter = new Vector2(0.5f, 0.5f);

		Button ButtonComponent
		{
			get
			{
				if (_buttonComponent == null)
				{
					_buttonComponent = GetComponent<Button>();
				}

				return _buttonComponent;
			}
		}

		void Update()
		{
			this.StartSpriteLoad();
		}

		void OnDisable()
		{
			// Coroutines stop when the object is deactivated, so loading restarts once it is active again.
			_isLoading = false;
		}

		public void LoadButtonSpritesWhenActive(string pressedSpriteName, string disabledSpriteName)
		{
			_buttonPressedSpriteName = pressedSpriteName;
			_buttonDisabledSpriteName = disabledSpriteName;
			_isLoading = false;

			if (isActiveAndEnabled)
			{
				StartSpriteLoad();
			}
		}

		void StartSpriteLoad()
		{
			if (!string.IsNullOrEmpty(_buttonPressedSpriteName) || !string.IsNullOrEmpty(_buttonDisabledSpriteName))
			{
				if (!_isLoading)
				{
					_isLoading = true;
					StopAllCoroutines();
					StartCoroutine(AsyncLoadSprites());
				}
			}
		}

		IEnumerator AsyncLoadSprites()
		{
			Sprite pressedSprite = null;
			Sprite disabledSprite = null;

			if (!string.IsNullOrEmpty(_buttonPressedSpriteName))
			{
				AssetLoadRequest assetLoadRequest = AssetManager.Instance.LoadAsset(_buttonPressedSpriteName, true);
				if (!assetLoadRequest.IsFinished)
				{
					yield return StartCoroutine(assetLoadRequest);
				}

				Texture2D loadedTexture = assetLoadRequest.Asset<Texture2D>();
				if (loadedTexture == null)
				{
					// A missing pressed texture ends the coroutine before the disabled sprite is
					// tried and keeps the component with _isLoading true, so it is not retried
					// while enabled.
					yield break;
				}

				pressedSprite = Sprite.Create(loadedTexture, new Rect(0f, 0f, loadedTexture.width, loadedTexture.height), defaultCenter);
			}

			if (!string.IsNullOrEmpty(_buttonDisabledSpriteName))
			{
				AssetLoadRequest assetLoadRequest = AssetManager.Instance.LoadAsset(_buttonDisabledSpriteName, true);
				if (!assetLoadRequest.IsFinished)
				{
					yield return StartCoroutine(assetLoadRequest);
				}

				Texture2D loadedTexture = assetLoadRequest.Asset<Texture2D>();
				if (loadedTexture == null)
				{
					yield break;
				}

				disabledSprite = Sprite.Create(loadedTexture, new Rect(0f, 0f, loadedTexture.width, loadedTexture.height), defaultCenter);
			}

			// The whole sprite state is replaced, so any highlighted or selected sprite set
			// earlier is cleared.
			if (pressedSprite != null || disabledSprite != null)
			{
				SpriteState state = new SpriteState();
				state.pressedSprite = pressedSprite;
				state.disabledSprite = disabledSprite;
				ButtonComponent.spriteState = state;
			}

			Destroy(this);
		}
	}
}
