/*
 * Lists the downloadable content packages and decides which ones the current user may download.
 * Packages is built lazily from the ContentPackages singleton and is thrown away when a game
 * context update mentions "ContentPackages", so the next read rebuilds it.
 * PackagesEligibleForDownload filters that list by user level, plus any names queued through
 * AddPackageToEligibleDownloads. It caches its result and recomputes only when the level changes
 * or a new name has been queued.
 */
using System;
using System.Collections.Generic;
using Belsavel.Core;
using System.Linq;

namespace Belsavel.Game
{
    public class AppPackageReporter : IPackageReporter
    {
        public AppPackageReporter()
        {
            Belsavel.Core.GameContext.GameContextController.OnGameContextUpdated += HandleOnGameContextUpdated;
        }

        public IDictionary<string, IPackage> Packages {
            get {
                if (_packages == null) {
                    _packages = new Dictionary<string, IPackage>();

                    if (Singleton<ContentPackages>.Instance != null && Singleton<ContentPackages>.Instance.Packages != null) {
                        for (int i = 0; i < Singleton<ContentPackages>.Instance.Packages.Count; i++) {
                            PackageMessage packageMessage = Singleton<ContentPackages>.Instance.Packages [i];
                            if (packageMessage != null) {
                                Package package = new Package(packageMessage);
                                // Keyed by name, so a later message with the same name replaces an
                                // earlier one.
                                _packages[package.Name] = package;
                            }
                        }
                    }
                }

                return _packages;
            }
        }

        public IDictionary<string, IPackage> PackagesEligibleForDownload {
            get {
                int userLevel = Singleton<UserInfo>.Instance.Level;

                // Example: with a minimum download level of 10, a level-5 user gets the cached
                // dictionary unchanged, which is empty if it was never filled.
                if(Singleton<AppConstants>.Instance.IsAvailable() && userLevel < Singleton<AppConstants>.Instance.MinPackageDownloadLevel) {
                    return _packagesEligibleForDownload;
                }

                // _oldUserLevel starts at 0, so a level-0 user sees an empty result until a name
                // is queued.
                if (_shouldUpdateEligiblePackages || userLevel != _oldUserLevel)
                {
                    _packagesEligibleForDownload.Clear();
                    _oldUserLevel = userLevel;

                    var enumerator1 = Packages.GetEnumerator();

                    while (enumerator1.MoveNext() == true)
                    {
                        var pair1 = enumerator1.Current;
                        var downloadPackage = false;

                        // Packages at or below the user's level always qualify. Higher-level
                        // packages qualify only if they were queued by name.
                        if (userLevel >= pair1.Value.MinLevel)
                        {
                            downloadPackage = true;
                        }
                        else if (_packageNamesToDownloadNow.Contains(pair1.Value.Name) == true)
                        {
                            downloadPackage = true;
                        }

                        if (downloadPackage == true)
                        {
                            _packagesEligibleForDownload[pair1.Value.Name] = pair1.Value;
                        }
                    }
                }

                return _packagesEligibleForDownload;
            }
        }

        public void AddPackageToEligibleDownloads(string packageName)
        {
            // A duplicate name returns early and does not force a recompute.
            if (_packageNamesToDownloadNow.Contains(packageName) == true) {
                return;
            }

            _packageNamesToDownloadNow.Add(packageName);
            _shouldUpdateEligiblePackages = true;
        }

        /* Private Instance Properties/Fields */

        private int _oldUserLevel;
        private bool _shouldUpdateEligiblePackages;
        private HashSet<string> _packageNamesToDownloadNow = new HashSet<string>();
        private Dictionary<string, IPackage> _packages;
        private Dictionary<string, IPackage> _packagesEligibleForDownload = new Dictionary<string, IPackage>();

        private void HandleOnGameContextUpdated (Dictionary<string, object> updatedKeys)
        {
            //only update if the dictionary contains content packages!
            if (updatedKeys.ContainsKey ("ContentPackages")) {
                _packages = null;
            }
        }
    }
}
