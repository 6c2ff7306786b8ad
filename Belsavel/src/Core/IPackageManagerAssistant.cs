using System.Collections.Generic;

namespace Belsavel.Core
{
	/// <summary>
	/// The order of the returned list sets the order in which packages are downloaded; the input
	/// collection has no order of its own.
	/// </summary>
	public interface IPackageManagerAssistant
	{
		/// <summary>
		/// This method gets called to order the IPackages based on priority.
		/// The logic is provided by the game. 
		/// </summary>
		/// <returns>Properly ordered list of packages to download.</returns>
		/// <param name="packages">Packages that are game context eligble for download.</param>
		IList<IPackage> PrioritizePackages(ICollection<IPackage> packages);
	}
}
