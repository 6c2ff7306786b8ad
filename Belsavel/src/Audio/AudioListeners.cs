/*
 * Small components that each forward a Unity event to AudioController.PlaySFX with a configured
 * filename. The events are collision, trigger, Awake, visibility, a named message or a Messenger
 * event. They hold no state beyond the names, so every sound passes through the controller's
 * volume gate and gets its own node.
 */
using UnityEngine;

namespace Belsavel.Audio
{
	#region On Collision
	[RequireComponent(typeof(Collider))]
	public class AudioOnCollisionEnter : MonoBehaviour
	{
		public string AudioFilename;

		private void OnCollisionEnter ( Collision collision )
		{
			// Fires for every collision entered, so repeated contacts each start a separate sound
			// node.
			AudioController.Instance.PlaySFX( AudioFilename );
		}
	}

	[RequireComponent(typeof(Collider2D))]
	public class AudioOnCollisionEnter2D : MonoBehaviour
	{
		public string AudioFilename;

		private void OnCollisionEnter2D ( Collision2D coll )
		{
			AudioController.Instance.PlaySFX( AudioFilename );
		}
	}

	[RequireComponent(typeof(Collider))]
	public class AudioOnTriggerEnter : MonoBehaviour
	{
		public string AudioFilename;

		private void OnTriggerEnter ( Collider other )
		{
			AudioController.Instance.PlaySFX( AudioFilename );
		}
	}

	[RequireComponent(typeof(Collider2D))]
	public class AudioOnTriggerEnter2D : MonoBehaviour
	{
		public string AudioFilename;

		private void OnTriggerEnter2D ( Collider2D other )
		{
			AudioController.Instance.PlaySFX( AudioFilename );
		}
	}
	#endregion // On Collision

	#region Instantiation
	public class AudioOnAwake : MonoBehaviour
	{
		public string AudioFilename;

		private void Awake()
		{
			// Runs in Awake, so AudioController.Instance must be reachable at the moment this
			// object is created.
			AudioController.Instance.PlaySFX( AudioFilename );
		}
	}
	#endregion // Instantiation

	#region Visibility
	public class AudioOnVisibility : MonoBehaviour
	{
		public string AudioFilenameWhenVisible;
		public string AudioFilenameWhenInvisible;

		private void OnBecameVisible()
		{
			// Unity calls this when a Renderer on this object becomes visible to any camera. Empty
			// names are skipped here, before the controller is touched.
			if ( string.IsNullOrEmpty( AudioFilenameWhenVisible ) )
			{
				return;
			}
			
			AudioController.Instance.PlaySFX( AudioFilenameWhenVisible );		
		}
		
		private void OnBecameInvisible()
		{
			if ( string.IsNullOrEmpty( AudioFilenameWhenInvisible ) )
			{
				return;
			}
			
			AudioController.Instance.PlaySFX( AudioFilenameWhenInvisible );
		}
	}
	#endregion // Visibility

    #region Misc
    public class AudioOnObjectTapEnded : MonoBehaviour
    {
		public string AudioFilename;

        /// <summary>
        /// Private and not a built-in Unity message, so it runs only when other code invokes it by
        /// name.
        /// </summary>
        private void OnObjectTapEnded()
        {
            AudioController.Instance.PlaySFX( AudioFilename );
        }
    }
    #endregion // Misc

    #region Custom Events
    public class AudioCustomListener : MonoBehaviour
    {
        public string EventName;
        public string AudioFilename;

        private void Awake()
        {
            // Without an event name, the component removes itself instead of listening.
            if ( false == string.IsNullOrEmpty( EventName ) )
            {
                Messenger.AddListener( EventName, OnEventListener );
            }
            else
            {
                UnityEngine.Object.Destroy( this );
            }
        }

        private void OnDestroy()
        {
            // Mirrors the Awake check, so only a listener that was actually added gets removed.
            if ( false == string.IsNullOrEmpty( EventName ) )
            {
                Messenger.RemoveListener( EventName, OnEventListener );
            }
        }

        private void OnEventListener()
        {
            AudioController.Instance.PlaySFX( AudioFilename );
        }
    }
    #endregion // Custom Events
}
