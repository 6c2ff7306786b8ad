/*
 * Combines a list of async requests into one object that a coroutine can yield on. MoveNext
 * returns true until every request has finished or any request reports an error. Each read of
 * Error, IsFinished or Progress first sweeps the list: finished requests are removed and counted
 * in _completedRequests. The first error found empties the list and becomes the batch error. The
 * list passed to the constructor is the one that gets mutated.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Assertions;

namespace Belsavel.Core
{
    public class BatchAsyncRequest : IEnumerator, IAsyncRequest
    {
        public BatchAsyncRequest(List<IAsyncRequest> bundleRequests)
        {
            _error = null;
            _requests = bundleRequests;
        }

        public string Error
        {
            get
            {
                UpdateCompletionState();
                return _error;
            }
        }

        public bool IsFinished
        {
            get
            {
                if (Error != null)
                {
                    return true;
                }
                
                UpdateCompletionState();
                
                return _requests.Count == 0;
            }
        }

        /// <summary>
        /// Completed requests count as 1 each and pending ones add their own progress; e.g. 2 done
        /// and 2 pending at 0.5 each gives (2 + 0.5 + 0.5) / 4 = 0.75.
        /// </summary>
        public float Progress
        {
            get
            {
                if (IsFinished)
                {
                    return 1.0f;
                }

                float totalRequests = _requests.Count + _completedRequests;
                float totalProgress = _completedRequests;

                for (int i = 0; i < _requests.Count; i ++)
                {
                    IAsyncRequest request = _requests[i];
                    
                    totalProgress += request.Progress;
                }

                return totalProgress / totalRequests;
            }
        }

        private void UpdateCompletionState() {
            for (int i = 0; i < _requests.Count; i ++)
            {
                IAsyncRequest request = _requests[i];

                if (request.Error != null)
                {
                    // The remaining requests are counted as completed before the list is emptied,
                    // so the count plus the list size still equals the original total.
                    _completedRequests += _requests.Count;
                    _requests.Clear();
                    _error = request.Error;
                    break;
                }
                else if (request.IsFinished)
                {
                    _requests.RemoveAt(i);
                    // Step back so the element that shifted into slot i is checked on the next
                    // pass.
                    i --;
                    _completedRequests ++;
                }
            }
        }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return !IsFinished;
        }

        public void Reset()
        {
        }

        private List<IAsyncRequest> _requests;
        private string _error;
        private int _completedRequests;
    }
}
