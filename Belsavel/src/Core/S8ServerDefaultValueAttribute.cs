using System;

namespace Belsavel.Core
{
	/// <summary>
	/// Records the value the server assumes when it leaves a field out. It is only a marker:
	/// unlike DefaultValue, it does not make protobuf-net skip writing that value.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class S8ServerDefaultValueAttribute : Attribute
	{
		public S8ServerDefaultValueAttribute(int value)
		{
			Value = value;
		}

		public int Value { get; private set; }
	}
}
