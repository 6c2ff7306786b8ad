/*
 * Exposes the package list from the loaded content-package data. It returns a new empty list while
 * the model reports it is unavailable, and otherwise returns the stored list as it is.
 */
using System.Collections.Generic;

using UnityEngine;

namespace Belsavel.Core
{
    public class ContentPackages : GameContextModel<ContentPackagesMessage, ContentPackages>
    {
        public List<PackageMessage> Packages
        {
            get
            {
                if ( !IsAvailable () )
                {
                    return new List<PackageMessage>();
                }

                return Data.packages;
            }
        }
    }
}
