/*
 * Deactivates its GameObject at the end of the frame the coroutine starts in, then removes itself.
 * Calling Remove before that stops the coroutine, so the object stays active.
 */
using System.Collections;
using Belsavel.Core;
using UnityEngine;

namespace Belsavel.UI
{
    public class DelayedDeactivate : UnityEngine.MonoBehaviour
    {
        public void Remove()
        {
            StopAllCoroutines();
            Destroy(this);
        }
        
        private void Start()
        {
            StartCoroutine(DeactivateCoroutine());
        }

        private IEnumerator DeactivateCoroutine()
        {
            yield return new WaitForEndOfFrame();

            gameObject.SetActive(false);
            Destroy(this);
        }
    }
}
