/*
 * Read-only IPackage view over a PackageMessage that returns the message's fields directly.
 */
using System;
using System.Collections.Generic;

namespace Belsavel.Core
{
    [Serializable]
    public class Package : IPackage
    {
        private PackageMessage packageMessage;
        
        public Package (PackageMessage packageMessage)
        {
            this.packageMessage = packageMessage;
        }
        
        public IList<string> Bundles 
        {
            // When the message has no list, a new empty list is created on each read, so callers
            // never get null and additions to that list are not kept.
            get { return packageMessage.bundles == null ?
                    new List<string>() : packageMessage.bundles; }
        }
        
        public string Name                       
        { 
            get { return packageMessage.name; }
        }
        
        public int Priority         
        {
            get { return packageMessage.priority; }
        }
        
        public int MinLevel       
        {
            get { return packageMessage.minLevel; }
        }
    };
}
