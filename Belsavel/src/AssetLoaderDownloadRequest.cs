/*
 * Adapts a download of an asset bundle to the AssetLoadRequest contract by forwarding error,
 * completion and progress to the wrapped download request.
 */
using System;
using Belsavel.Core;
using UnityEngine;

public class AssetLoaderDownloadRequest : AssetLoadRequest
{
	private DownloadRequest<AssetBundle> DownloadRequest { get; set; }

	public AssetLoaderDownloadRequest(DownloadRequest<AssetBundle> downloadRequest)
	{
		this.DownloadRequest = downloadRequest;
	}

	public override string Error
	{
		get
		{
			return this.DownloadRequest.Error;
		}
	}

	public override bool IsFinished
	{
		get
		{
			return this.DownloadRequest.IsFinished;
		}
	}

	public override float Progress
	{
		get
		{
			return this.DownloadRequest.Progress;
		}
	}	

	public override T Asset<T>()
	{
		// Only an exact AssetBundle type argument returns the download; any other T, including a
		// base type, yields null.
		if (typeof(T).Equals(typeof(AssetBundle)))
		{
			return this.DownloadRequest.DownloadAsset as T;
		}
		return null;
	}
}
