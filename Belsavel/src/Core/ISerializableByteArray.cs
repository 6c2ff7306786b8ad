/*
 * Converts an object to a byte array and restores its state from one.
 */
namespace Belsavel.Core
{
	public interface ISerializableByteArray
	{
		byte[] Serialize();
		void Deserialize(byte[] message);
	}
}
