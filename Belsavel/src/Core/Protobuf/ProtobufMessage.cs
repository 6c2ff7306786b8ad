using System;
using System.IO;
using System.Reflection;
using ProtoBuf.Meta;

namespace Belsavel.Core.Protobuf
{
	/// <summary>
	/// Base of every protobuf message. Serializes the runtime type of the message through
	/// RuntimeTypeModel.Default, so ProtobufTemplateManager.InitSerialization() must have run before
	/// a template type is serialized.
	/// </summary>
	public abstract class ProtobufMessage : ISerializableByteArray
	{
		protected ProtobufMessage() {}

		public byte[] Serialize()
		{
			using(var stream = new MemoryStream())
			{
				RuntimeTypeModel.Default.Serialize(stream, this);
				return stream.ToArray();
			}
		}

		public void Deserialize(byte[] message)
		{
			Deserialize(new MemoryStream(message));
		}

		/// <summary>
		/// Fills this instance from the whole stream. The stream is read from its start, since the
		/// HTTP reply stream arrives positioned at its end. A malformed body throws ProtoException.
		/// </summary>
		public void Deserialize(Stream stream)
		{
			stream.Position = 0;
			RuntimeTypeModel.Default.Deserialize(stream, this, GetType());
		}

		/// <summary>
		/// Builds a new T from the bytes; its ProtoBeforeDeserialization and
		/// ProtoAfterDeserialization callbacks run.
		/// </summary>
		public static T Deserialize<T>(byte[] message) where T : ProtobufMessage
		{
			using(var stream = new MemoryStream(message))
			{
				return (T)RuntimeTypeModel.Default.Deserialize(stream, null, typeof(T));
			}
		}

		/// <summary>
		/// Applies a patch message of the same type onto this one (see Patch).
		/// </summary>
		public void ApplyPatch(ProtobufMessage patchMessage)
		{
			Patch(patchMessage);
		}

		/// <summary>
		/// Copies every member the patch has set (not null, not the type's default) onto this
		/// message through its setters; members the patch leaves unset keep their values.
		/// </summary>
		protected virtual void Patch(ProtobufMessage patchMessage)
		{
			foreach(ValueMember member in RuntimeTypeModel.Default[GetType()].GetFields())
			{
				var field = member.Member as FieldInfo;
				var property = member.Member as PropertyInfo;
				Type memberType = field != null ? field.FieldType : property.PropertyType;
				object value = field != null ? field.GetValue(patchMessage) : property.GetValue(patchMessage, null);
				if(value == null || (memberType.IsValueType && value.Equals(Activator.CreateInstance(memberType))))
				{
					continue;
				}
				if(field != null)
				{
					field.SetValue(this, value);
				}
				else
				{
					property.SetValue(this, value, null);
				}
			}
		}
	}
}
