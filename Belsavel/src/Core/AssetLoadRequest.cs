/*
 * Defines the common request shape that every loader returns, and lets a request be passed to
 * StartCoroutine, which keeps waiting while MoveNext reports it unfinished.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Belsavel.Core
{
	public abstract class AssetLoadRequest : IEnumerator, IAsyncRequest
	{
		public abstract string Error { get; }

		public abstract bool IsFinished { get; }
		public abstract float Progress { get; }

		public abstract T Asset<T>() where T : class;

		//IEnumerator interface methods

		public object Current { get { return null; } }
		/// <summary>
		/// Coroutine waits poll this once per frame; Current is always null, so each step waits one
		/// frame.
		/// </summary>
		public bool MoveNext() { return !IsFinished; }
		public void Reset() { }
	}

	public class AssetLoadRequestError: AssetLoadRequest 
	{
		private string _errorMessage;

		public AssetLoadRequestError(string errorMessage)
		{
			this._errorMessage = errorMessage;
		}
		public override T Asset<T>()
		{
			return null;
		}

		public override string Error
		{
			get
			{
				return _errorMessage;
			}
		}

		public override bool IsFinished
		{
			get
			{
				return true;
			}
		}

		public override float Progress
		{
			get
			{
				return 1.0f;
			}
		}
	}
}
