/*
 * Orders packages by ascending Priority into a new list. OrderBy is stable, so packages with equal
 * priorities keep their incoming order.
 */
using System.Linq;
using System.Collections.Generic;

namespace Belsavel.Core
{
    public class DefaultPackageManagerAssistant : IPackageManagerAssistant
    {

        //
        // IPackageManagerAssistant
        //
        public IList<IPackage> PrioritizePackages(ICollection<IPackage> packages)
        {
            return packages.OrderBy(p => p.Priority).ToList();
        }
    }
}
