using System.Collections.Generic;

namespace Belsavel.Core
{
	/// <summary>
	/// A downloadable content package made of one or more asset bundles.
	/// </summary>
	public interface IPackage
	{
		IList<string> Bundles { get; }
		string Name { get; }
		
		///<summary>
		///Most of the time in the sample project this will be synonymous with level
		///For games with another advancement mechanism it can be different
		///</summary>
		int Priority { get; }       
		
		///<summary>
		///The minimum level that the user needs to be before this package downloads
		///</summary>
		int MinLevel { get; }
	}
}
