// Stand-in for the Unity engine's API (rendering, physics and audio components and assets, kept as state only:
// Camera, Canvas, CanvasGroup, Renderer, Collider, AudioSource, Material, Shader, Texture, Sprite, TextAsset,
// AssetBundle; attributes; the namespaces only imported), written from the game's callers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Flags]
	public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }

	public class Camera : Behaviour
	{
		[SerializeField] float m_OrthographicSize = 5f;
		/// <summary>
		/// A new camera is orthographic here, while in Unity it starts as a perspective camera.
		/// </summary>
		[SerializeField] bool m_Orthographic = true;
		[SerializeField] float m_FieldOfView = 60f;
		[SerializeField] int m_CullingMask = -1;
		[SerializeField] RenderTexture m_TargetTexture;

		internal int m_EnabledOrder;

		/// <summary>Of the enabled cameras tagged "MainCamera", the one enabled last: a camera that a level's scenery
		/// brings in is the main one while it is active, and the scene's again once it is gone.</summary>
		public static Camera main
		{
			get {
				Camera main = null;
				foreach (Camera c in allCameras) if (c.CompareTag("MainCamera") && (main == null || c.m_EnabledOrder > main.m_EnabledOrder)) main = c;
				return main;
			}
		}

		/// <summary>
		/// Always null here; Unity gives the camera being rendered while inside its render
		/// callbacks.
		/// </summary>
		public static Camera current { get { return null; } }

		public static Camera[] allCameras
		{
			get {
				List<Camera> list = new List<Camera>();
				foreach (Camera c in Object.FindObjectsOfType<Camera>()) if (c.enabled) list.Add(c);
				return list.ToArray();
			}
		}

		public float orthographicSize { get { return m_OrthographicSize; } set { m_OrthographicSize = value; } }
		public bool orthographic { get { return m_Orthographic; } set { m_Orthographic = value; } }
		public float fieldOfView { get { return m_FieldOfView; } set { m_FieldOfView = value; } }
		public int cullingMask { get { return m_CullingMask; } set { m_CullingMask = value; } }
		public RenderTexture targetTexture { get { return m_TargetTexture; } set { m_TargetTexture = value; } }
		/// <summary>
		/// Always the screen size, even with a targetTexture; Unity gives the pixel size of the
		/// camera's viewport on its target.
		/// </summary>
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }

		/// <summary>
		/// Draws nothing; Unity renders the camera once on call.
		/// </summary>
		public void Render() { }

		float UnitsPerPixel { get { return 2f * m_OrthographicSize / Screen.height; } }

		/// <summary>A plain orthographic mapping: the screen centre looks along the camera's forward from its position.</summary>
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(ScreenToWorldPoint(position), transform.forward); }

		/// <summary>
		/// Always the orthographic mapping, even when orthographic is false, unlike Unity, which
		/// projects through fieldOfView for a perspective camera. With a screen 1080 high and
		/// orthographicSize 5, a pixel is 10 / 1080 units, so 108 pixels above centre at z 10 lands
		/// one unit up and ten forward of the camera.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Transform t = transform;
			float u = UnitsPerPixel;
			return t.position + t.right * ((position.x - Screen.width / 2f) * u) + t.up * ((position.y - Screen.height / 2f) * u) + t.forward * position.z;
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Transform t = transform;
			Vector3 d = position - t.position;
			float u = UnitsPerPixel;
			return new Vector3(Vector3.Dot(d, t.right) / u + Screen.width / 2f, Vector3.Dot(d, t.up) / u + Screen.height / 2f, Vector3.Dot(d, t.forward));
		}
	}

	public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }

	public sealed class Canvas : Behaviour
	{
		[SerializeField] Camera m_WorldCamera;
		[SerializeField] int m_SortingOrder;
		[SerializeField] bool m_OverrideSorting;
		[SerializeField] string m_SortingLayerName = "Default";
		[SerializeField] RenderMode m_RenderMode;

		public Camera worldCamera { get { return m_WorldCamera; } set { m_WorldCamera = value; } }
		public int sortingOrder { get { return m_SortingOrder; } set { m_SortingOrder = value; } }
		public bool overrideSorting { get { return m_OverrideSorting; } set { m_OverrideSorting = value; } }
		public string sortingLayerName { get { return m_SortingLayerName; } set { m_SortingLayerName = value; } }
		public RenderMode renderMode { get { return m_RenderMode; } set { m_RenderMode = value; } }
	}

	public sealed class CanvasGroup : Behaviour
	{
		[SerializeField] float m_Alpha = 1f;
		[SerializeField] bool m_Interactable = true;
		[SerializeField] bool m_BlocksRaycasts = true;
		[SerializeField] bool m_IgnoreParentGroups;

		public float alpha { get { return m_Alpha; } set { m_Alpha = Mathf.Clamp01(value); } }
		public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
		public bool blocksRaycasts { get { return m_BlocksRaycasts; } set { m_BlocksRaycasts = value; } }
		public bool ignoreParentGroups { get { return m_IgnoreParentGroups; } set { m_IgnoreParentGroups = value; } }
	}

	public class Renderer : Component
	{
		[SerializeField] bool m_Enabled = true;
		[SerializeField] Material m_Material;
		[SerializeField] int m_SortingOrder;
		[SerializeField] string m_SortingLayerName = "Default";
		bool m_Instanced;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		/// <summary>
		/// Enabled and active counts as visible here; Unity reports whether any camera actually
		/// draws the renderer.
		/// </summary>
		public bool isVisible { get { return m_Enabled && gameObject.activeInHierarchy; } }
		public int sortingOrder { get { return m_SortingOrder; } set { m_SortingOrder = value; } }
		public string sortingLayerName { get { return m_SortingLayerName; } set { m_SortingLayerName = value; } }
		/// <summary>
		/// A box at the transform's position sized by lossyScale; Unity bounds the drawn mesh or
		/// sprite in world space.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }

		/// <summary>Reading it makes this renderer's own copy of the shared material (as the engine does).</summary>
		public Material material
		{
			get {
				if (!m_Instanced && m_Material != null) {
					m_Material = new Material(m_Material);
					m_Instanced = true;
				}
				return m_Material;
			}
			set { m_Material = value; m_Instanced = true; }
		}

		public Material sharedMaterial { get { return m_Material; } set { m_Material = value; m_Instanced = false; } }
	}

	public class SpriteRenderer : Renderer
	{
		[SerializeField] Sprite m_Sprite;
		[SerializeField] Color m_Color = Color.white;
		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
		public Color color { get { return m_Color; } set { m_Color = value; } }
	}

	public class MeshRenderer : Renderer { }
	public sealed class MeshFilter : Component { }

	public class Collider : Component
	{
		[SerializeField] bool m_Enabled = true;
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		/// <summary>
		/// A zero-size box at the transform's position; Unity gives the world-space bounds of the
		/// collider's shape.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		/// <summary>The ray's first hit on this collider within maxDistance (no simulation: the shape where its transform puts it).</summary>
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			float distance;
			hitInfo = new RaycastHit();
			if (!m_Enabled || !Intersect(ray, out distance) || distance > maxDistance) return false;
			// Fills only point, collider and distance; Unity also gives the surface normal of the
			// hit.
			hitInfo = new RaycastHit { point = ray.GetPoint(distance), collider = this, distance = distance };
			return true;
		}

		/// <summary>The distance along the ray to its first point inside the shape; a shape of no volume is hit by nothing.</summary>
		internal virtual bool Intersect(Ray ray, out float distance) { distance = 0f; return false; }
	}

	public class BoxCollider : Collider
	{
		[SerializeField] Vector3 m_Center;
		[SerializeField] Vector3 m_Size = Vector3.one;
		public Vector3 center { get { return m_Center; } set { m_Center = value; } }
		public Vector3 size { get { return m_Size; } set { m_Size = value; } }

		/// <summary>The slab test in the box's own space (its transform's position, rotation and scale).</summary>
		internal override bool Intersect(Ray ray, out float distance)
		{
			distance = 0f;
			Transform t = transform;
			Vector3 scale = t.lossyScale;
			Quaternion inverse = Quaternion.Inverse(t.rotation);
			Vector3 origin = inverse * (ray.origin - t.position);
			Vector3 direction = inverse * ray.direction;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int axis = 0; axis < 3; axis++) {
				float half = Mathf.Abs(m_Size[axis] * scale[axis]) / 2f, centre = m_Center[axis] * scale[axis];
				float o = origin[axis] - centre, d = direction[axis];
				if (Mathf.Abs(d) < 1e-7f) {
					if (o < -half || o > half) return false;
					continue;
				}
				float t1 = (-half - o) / d, t2 = (half - o) / d;
				near = Mathf.Max(near, Mathf.Min(t1, t2));
				far = Mathf.Min(far, Mathf.Max(t1, t2));
			}
			if (near > far || far < 0f) return false;
			distance = Mathf.Max(near, 0f);
			return true;
		}
	}

	public class Collider2D : Behaviour { }

	public class Collision
	{
		public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
		public Collider collider { get; internal set; }
	}

	public class Collision2D
	{
		public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
		public Collider2D collider { get; internal set; }
	}

	// ---- audio: state only, no sound ----

	public class AudioBehaviour : Behaviour { }

	public sealed class AudioSource : AudioBehaviour
	{
		[SerializeField] AudioClip m_Clip;
		[SerializeField] float m_Volume = 1f;
		[SerializeField] bool m_Loop;
		bool m_Playing;
		float m_StartTime;
		float m_Offset;

		public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
		public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
		public bool loop { get { return m_Loop; } set { m_Loop = value; } }
		public bool mute { get; set; }
		public float pitch { get; set; } = 1f;

		/// <summary>
		/// Play time follows Time.time, so Time.timeScale speeds, slows or stops it; Unity's audio
		/// runs on its own clock, untouched by timeScale.
		/// </summary>
		float Elapsed { get { return m_Offset + (m_Playing ? Math.Max(0f, Time.time - m_StartTime) : 0f); } }
		float Length { get { return m_Clip != null ? m_Clip.length : 0f; } }

		/// <summary>Playing until stopped; a clip with a length ends after it unless looping.</summary>
		public bool isPlaying { get { return m_Playing && (m_Loop || Length <= 0f || Elapsed < Length); } }

		public float time
		{
			get { float e = Elapsed; return Length > 0f ? e % Length : e; }
			set { m_Offset = value; m_StartTime = Time.time; }
		}

		public int timeSamples { get { return m_Clip != null && m_Clip.frequency > 0 ? (int)(time * m_Clip.frequency) : 0; } set { time = m_Clip != null && m_Clip.frequency > 0 ? (float)value / m_Clip.frequency : 0f; } }

		public void Play() { PlayDelayed(0f); }
		public void PlayDelayed(float delay) { m_Playing = true; m_Offset = 0f; m_StartTime = Time.time + delay; }
		public void Stop() { m_Playing = false; m_Offset = 0f; }
		public void Pause() { m_Offset = Elapsed; m_Playing = false; }
		public void UnPause() { m_Playing = true; m_StartTime = Time.time; }
		/// <summary>
		/// Plays nothing and leaves isPlaying and time as they were; Unity plays the clip once over
		/// this source.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public sealed class AudioListener : AudioBehaviour
	{
		static float s_Volume = 1f;
		public static float volume { get { return s_Volume; } set { s_Volume = value; } }
		public static bool pause { get; set; }
	}

	public sealed class AudioClip : Object
	{
		[SerializeField] int m_Samples;
		[SerializeField] int m_Frequency = 44100;
		/// <summary>
		/// samples can be set here and frequency stays 44100, while in Unity both are read-only;
		/// length is samples / frequency, so 88200 samples last 2 seconds.
		/// </summary>
		public int samples { get { return m_Samples; } set { m_Samples = value; } }
		public int frequency { get { return m_Frequency; } }
		public float length { get { return m_Frequency > 0 ? (float)m_Samples / m_Frequency : 0f; } }
	}

	// ---- assets ----

	public sealed class Shader : Object
	{
		static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

		/// <summary>One shader object per name.</summary>
		public static Shader Find(string name)
		{
			Shader s;
			// Makes a shader for any name; Unity returns null when no shader by that name is
			// found.
			if (!s_Shaders.TryGetValue(name, out s) || s == null) s_Shaders[name] = s = new Shader { m_Name = name };
			return s;
		}

		/// <summary>
		/// Always true here; Unity reports whether the shader runs on the current graphics
		/// hardware.
		/// </summary>
		public bool isSupported { get { return true; } }
	}

	public class Material : Object
	{
		[SerializeField] Shader m_Shader;
		[SerializeField] Texture m_MainTexture;
		[SerializeField] Color m_Color = Color.white;
		readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();

		public Material(Shader shader) { m_Shader = shader; m_Name = ""; }

		public Material(Material source)
		{
			m_Shader = source.m_Shader;
			m_MainTexture = source.m_MainTexture;
			m_Color = source.m_Color;
			m_Name = source.name;
			foreach (KeyValuePair<string, float> kv in source.m_Floats) m_Floats[kv.Key] = kv.Value;
		}

		Material() { }

		public Shader shader { get { return m_Shader; } set { m_Shader = value; } }
		public Texture mainTexture { get { return m_MainTexture; } set { m_MainTexture = value; } }
		public Color color { get { return m_Color; } set { m_Color = value; } }
		public void SetFloat(string name, float value) { m_Floats[name] = value; }
		public float GetFloat(string name) { float v; return m_Floats.TryGetValue(name, out v) ? v : 0f; }
	}

	public class Texture : Object
	{
		[SerializeField] internal int m_Width;
		[SerializeField] internal int m_Height;
		public virtual int width { get { return m_Width; } set { m_Width = value; } }
		public virtual int height { get { return m_Height; } set { m_Height = value; } }
	}

	public class Texture2D : Texture
	{
		Texture2D() { }
		public Texture2D(int width, int height) { m_Width = width; m_Height = height; }
	}

	public class RenderTexture : Texture
	{
		RenderTexture() { }
		/// <summary>
		/// The depth argument is dropped; Unity keeps it as the depth buffer's bit count.
		/// </summary>
		public RenderTexture(int width, int height, int depth) { m_Width = width; m_Height = height; }
	}

	public sealed class Sprite : Object
	{
		[SerializeField] Texture2D m_Texture;
		[SerializeField] Rect m_Rect;
		[SerializeField] Vector2 m_Pivot;
		[SerializeField] float m_PixelsPerUnit = 100f;

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return Create(texture, rect, pivot, 100f); }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			return new Sprite { m_Texture = texture, m_Rect = rect, m_Pivot = pivot, m_PixelsPerUnit = pixelsPerUnit, m_Name = texture != null ? texture.name : "" };
		}

		public Texture2D texture { get { return m_Texture; } }
		public Rect rect { get { return m_Rect; } }

		public Bounds bounds
		{
			get {
				Vector3 size = new Vector3(m_Rect.width / m_PixelsPerUnit, m_Rect.height / m_PixelsPerUnit, 0f);
				Vector3 center = new Vector3((0.5f - m_Pivot.x / Math.Max(1f, m_Rect.width)) * size.x, (0.5f - m_Pivot.y / Math.Max(1f, m_Rect.height)) * size.y, 0f);
				return new Bounds(center, size);
			}
		}
	}

	public class TextAsset : Object
	{
		byte[] m_Bytes = new byte[0];

		public TextAsset() { }
		public TextAsset(string text) { m_Bytes = System.Text.Encoding.UTF8.GetBytes(text ?? ""); }

		/// <summary>Host side: an asset holding these bytes (register it with Resources.Register).</summary>
		public TextAsset(byte[] bytes) { m_Bytes = bytes ?? new byte[0]; }

		public byte[] bytes { get { return m_Bytes; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(m_Bytes); } }

		internal override void OnCloned(Object source, Dictionary<Object, Object> map) { m_Bytes = ((TextAsset)source).m_Bytes; }
	}

	/// <summary>A bundle made with new holds every name: loads by name give placeholders, as Resources does. One made
	/// from a downloaded file (LoadFromMemory; the stand-in's bundle file is UTF-8 text, one asset name a line) holds
	/// those names only (matched without extension, ignoring case); other names load null.</summary>
	public sealed class AssetBundle : Object
	{
		string[] m_AssetNames;

		public static AssetBundle LoadFromMemory(byte[] binary)
		{
			return new AssetBundle { m_AssetNames = System.Text.Encoding.UTF8.GetString(binary).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries) };
		}

		bool Holds(string name)
		{
			return m_AssetNames == null || Array.Exists(m_AssetNames, n => string.Equals(System.IO.Path.GetFileNameWithoutExtension(n), System.IO.Path.GetFileNameWithoutExtension(name), StringComparison.OrdinalIgnoreCase));
		}

		public Object LoadAsset(string name) { return Holds(name) ? Resources.Load(Resources.RegisteredName(name)) : null; }
		public Object LoadAsset(string name, Type type) { return Holds(name) ? Resources.Load(Resources.RegisteredName(name), type) : null; }
		public T LoadAsset<T>(string name) where T : Object { return Holds(name) ? Resources.Load<T>(Resources.RegisteredName(name)) : null; }
		public AssetBundleRequest LoadAssetAsync(string name) { return new AssetBundleRequest(LoadAsset(name)); }
		public AssetBundleRequest LoadAssetAsync(string name, Type type) { return new AssetBundleRequest(LoadAsset(name, type)); }
		public string[] GetAllAssetNames() { return m_AssetNames ?? new string[0]; }
		/// <summary>
		/// Does nothing; Unity frees the bundle's data and, when passed true, also destroys the
		/// objects loaded from it.
		/// </summary>
		public void Unload(bool unloadAllLoadedObjects) { }
	}

	public class AssetBundleRequest : AsyncOperation
	{
		readonly Object m_Asset;
		internal AssetBundleRequest(Object asset) { m_Asset = asset; }
		public Object asset { get { return m_Asset; } }
	}

	public interface ISerializationCallbackReceiver
	{
		void OnBeforeSerialize();
		void OnAfterDeserialize();
	}

	// ---- attributes ----

	[AttributeUsage(AttributeTargets.All)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.All)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public Type m_Type1;
		public Type m_Type2;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; m_Type2 = requiredComponent3; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
		public AddComponentMenu(string menuName, int order) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class DisallowMultipleComponent : Attribute { }

	public abstract class PropertyAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public class TooltipAttribute : PropertyAttribute
	{
		public readonly string tooltip;
		public TooltipAttribute(string tooltip) { this.tooltip = tooltip; }
	}

	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = true)]
	public class HeaderAttribute : PropertyAttribute
	{
		public readonly string header;
		public HeaderAttribute(string header) { this.header = header; }
	}

	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public sealed class RangeAttribute : PropertyAttribute
	{
		public readonly float min;
		public readonly float max;
		public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
	}
}

// Namespaces the game only imports: one placeholder type each.
namespace UnityEngine.SceneManagement
{
	/// <summary>The one scene; host side, its root objects are the top of the tree the player prints.</summary>
	public struct Scene
	{
		public string name { get { return UnityEngine.Application.loadedLevelName; } }

		public UnityEngine.GameObject[] GetRootGameObjects()
		{
			System.Collections.Generic.List<UnityEngine.GameObject> roots = new System.Collections.Generic.List<UnityEngine.GameObject>();
			foreach (UnityEngine.GameObject go in UnityEngine.PlayerLoop.s_GameObjects) {
				if (!go.m_Destroyed && go.transform.parent == null && !go.m_IsTemplate) roots.Add(go);
			}
			return roots.ToArray();
		}
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene() { return new Scene(); }
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixer : UnityEngine.Object { }
}

namespace UnityEngine.Assertions
{
	public static class Assert
	{
		/// <summary>
		/// Always compiled in and reports through Debug.LogError; Unity's Assert calls exist only
		/// when UNITY_ASSERTIONS is defined and report as assertion failures.
		/// </summary>
		public static void IsTrue(bool condition) { if (!condition) UnityEngine.Debug.LogError("Assertion failed"); }
	}
}

namespace UnityEngine.Serialization
{
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true, Inherited = false)]
	public class FormerlySerializedAsAttribute : Attribute
	{
		public FormerlySerializedAsAttribute(string oldName) { }
	}
}
