/*
 * Tracks all packages, and the ones eligible for download, as string-keyed maps. A package is
 * marked eligible by its name.
 */
using System.Collections.Generic;

namespace Belsavel.Core
{
	public interface IPackageReporter
	{
		IDictionary<string, IPackage> Packages { get; }
		IDictionary<string, IPackage> PackagesEligibleForDownload { get; }
		void AddPackageToEligibleDownloads(string packageName);
	}
}
