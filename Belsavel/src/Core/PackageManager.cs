/*
 * Downloads the asset bundles of eligible content packages one package at a time, in the order the
 * optional assistant gives, and reports overall and per-package progress. The reporter supplies
 * the package tables and must be registered before any download or lookup by name. A run starts
 * when AssetManager announces its server manifest or when a caller asks for it. It runs as a
 * coroutine started by name and resets its counters when it ends or is stopped. A package counts
 * as downloaded when AssetManager reports each of its bundles as finished.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;

using UnityEngine;

namespace Belsavel.Core
{
	public class PackageManager : Singleton<PackageManager>
	{
        /// <summary>
        /// Maps a package name to its running batch request. Only the package currently in flight
        /// is present.
        /// </summary>
        private Dictionary<string, IAsyncRequest> ActiveRequests { get; set; }

        private IPackageReporter Reporter { get; set; }
        
        private IPackageManagerAssistant Assistant { get; set; }
        
        /// <summary>
        /// Set to the package count when a run begins and reset to 0 when the run ends.
        /// </summary>
        private int TotalPackagesDownloading { get; set; }

        private int CompletedDownloadedPackages { get; set; }
        
		#region Registration
		public void RegisterPackageReporter(IPackageReporter reporter)
		{
            Reporter = reporter;
		}
        
        public void RegisterPackageManagerAssistant(IPackageManagerAssistant assistant)
        {
            Assistant = assistant;
        }
        #endregion
        
        #region Downloading
        public void StartDownloading ()
        {
            // A call during a run is ignored, and so is any call before the server manifest has
            // loaded.
            if (IsDownloading() || !AssetManager.Instance.HasLoadedServerManifest)
            {
                return;
            }
            
            StopDownloading();
            
            // Started by name so that StopCoroutine with the same string can stop it. Unity stops
            // coroutines by string only when they were started by string.
            StartCoroutine("DownloadPackages");
        }
        
        public void StopDownloading ()
        {
            StopCoroutine("DownloadPackages");
            // Counters drop to 0, so afterwards Progress() reports 1 and IsDownloading() reports
            // false.
            ActiveRequests.Clear();
            
            CompletedDownloadedPackages = 0;
            TotalPackagesDownloading = 0;
        }

        public void AddPackageNameAndStartDownloading(string packageName)
        {
            // The eligible set is read only when a run begins, so a name added during a run waits
            // for the next run.
            Reporter.AddPackageToEligibleDownloads(packageName);
            StartDownloading();
        }
        #endregion
        
        #region Progress
        public bool IsDownloading ()
        {
            return TotalPackagesDownloading > 0;
        }
        
        public float Progress()
        {
            if (TotalPackagesDownloading == 0)
            {
                return 1.0f;
            }
            // Example: 3 of 4 packages handled gives 0.75. Skipped and failed packages count as
            // handled.
            return (float)CompletedDownloadedPackages / (float)TotalPackagesDownloading;
        }

        #region Package

        public bool IsDownloaded(string packageName)
        {
            // Unknown names are reported as not downloaded, and PackageDownloadProgress returns 0
            // for them.
            return Reporter.Packages.ContainsKey(packageName) && IsDownloaded(Reporter.Packages[packageName]);
        }
        
        public bool IsDownloaded(IPackage package)
        {
            return PackageDownloadProgress(package) >= 1.0d;
        }
        
        public bool IsDownloading(string packageKey)
        {
            return Reporter.Packages.ContainsKey(packageKey) && IsDownloading(Reporter.Packages[packageKey]);
        }
        
        public bool IsDownloading(IPackage p)
        {
            return ActiveRequests.ContainsKey(p.Name);
        }

        public float PackageDownloadProgress(string packageKey)
        {
            if (Reporter.Packages.ContainsKey(packageKey))
            {
                return PackageDownloadProgress(Reporter.Packages[packageKey]);
            }
            return 0.0f;
        }
        
        public float PackageDownloadProgress(IPackage package)
        {
            // A package with no bundles counts as fully downloaded.
            if (package.Bundles.IsEmpty())
            {
                return 1.0f;
            }
            
            int numReady = 0;

            AssetManager assetManger = AssetManager.Instance;

            for (int i = 0; i < package.Bundles.Count; i++)
            {
                string bundle = package.Bundles[i];
                
                if (assetManger.IsLoaderFinishedDownloading(bundle))
                {
                    numReady++;
                }
            }
            
            // Example: 2 ready bundles out of 5 gives 0.4, and IsDownloaded needs all 5.
            return (float)numReady / (float)package.Bundles.Count;
        }
        
        #endregion
        #endregion
        
        #region Package
        public bool PackageExists (string packageName)
        {
            return Reporter.Packages.ContainsKey(packageName);
        }
        #endregion
		
        #region Private
        private IEnumerator DownloadPackages ()
        {
            // Snapshot of the eligible packages. Without an assistant, they keep the order of the
            // reporter's Values.
            IList<IPackage> packagesToDownload = Reporter.PackagesEligibleForDownload.Values.ToList();
            if (Assistant != null)
            {
                packagesToDownload = Assistant.PrioritizePackages(packagesToDownload);
            }
            TotalPackagesDownloading = packagesToDownload.Count;
            CompletedDownloadedPackages = 0;
            
            for (int i = 0; i < packagesToDownload.Count; ++i)
            {
                IPackage package = packagesToDownload[i];
                
                // Packages that are already complete are not requested, but they still advance the
                // completed count.
                if (!IsDownloaded(package))
                {
                    BatchAsyncRequest request = StartDownloadingPackage(package);
                    ActiveRequests[package.Name] = request;
                    // Waits for every bundle of this package before the next package begins, so
                    // packages download one after another.
                    yield return StartCoroutine(request);

                    // A failed package is logged and counted as completed, and the run continues.
                    if (request.Error != null)
                    {
                        Debug.LogWarningFormat("Failed package {0} with error {1}", package.Name, request.Error);
                    }
                }
                
                CompletedDownloadedPackages++;
                ActiveRequests.Remove(package.Name);
            }       
            
            // Ends the run and resets the counters, which also stops this coroutine by name.
            StopDownloading();
        }
        
        private BatchAsyncRequest StartDownloadingPackage (IPackage package)
        {
            AssetManager assetManager = AssetManager.Instance;

            
			List<IAsyncRequest> requests = new List<IAsyncRequest> ();
			
			for ( int i = 0; i < package.Bundles.Count; i++ )
			{
				var bundle = package.Bundles[ i ];
				
				if ( assetManager.IsLoaderFinishedDownloading ( bundle ) )
				{
					continue;
				}
                
				var request = assetManager.CacheLoader ( bundle );
				
				// Bundles for which CacheLoader returns no request are left out. A package whose
				// bundles are all left out yields a batch over an empty list.
				if ( request != null )
				{
					requests.Add ( request );
				}				
			}

			return new BatchAsyncRequest( requests );
        }

        #region Initialization
        private void OnServerManifestLoaded()
        {
            StartDownloading();
        }

        private void Awake()
        {
            ActiveRequests = new Dictionary<string, IAsyncRequest>();
            // Subscribed for the manager's lifetime and removed in OnDestroy, so the manifest
            // event starts downloading automatically.
            AssetManager.OnServerManifestLoaded += OnServerManifestLoaded;
        }
        
        protected override void OnDestroy()
        {
            AssetManager.OnServerManifestLoaded -= OnServerManifestLoaded;
        }
        #endregion
		#endregion
	}
}
