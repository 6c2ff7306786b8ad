using System;
using System.Collections.Generic;
using ProtoBuf.Meta;
using UnityEngine;

namespace Belsavel.Core.Protobuf
{
	/// <summary>
	/// Marks a type whose serializer is built at runtime from its generic base by
	/// ProtobufTemplateManager.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
	public class ProtoContractTemplate : Attribute
	{
		public ProtoContractTemplate() { }

		public ProtoContractTemplate(bool isDynamic) 
		{
			IsDynamic = isDynamic;
		}
		
		public bool IsDynamic { get; private set; }
	}

	[Serializable]
	[ProtoContractTemplate]
	public class IntToIntDictionaryMessage : ProtobufDictionary<int, int>
	{
		public IntToIntDictionaryMessage() {}
		
		public IntToIntDictionaryMessage(IntToIntDictionaryMessage other)
		{
			data = new Dictionary<int, int>(other.data);
		}
		
		public IntToIntDictionaryMessage(Dictionary<int, int> other)
		{
			data = new Dictionary<int, int>(other);
		}
	}
	
	[Serializable]
	[ProtoContractTemplate]
	public class IntToStringDictionaryMessage : ProtobufDictionary<int, string>
	{
		public IntToStringDictionaryMessage() {}
	}

	[Serializable]
	[ProtoContractTemplate]
	public class StringToIntDictionaryMessage : ProtobufDictionary<string, int>
	{
		public StringToIntDictionaryMessage() {}
	}
	
	[Serializable]
	[ProtoContractTemplate]
	public class StringToStringDictionaryMessage : ProtobufDictionary<string, string>
	{
		public StringToStringDictionaryMessage() {}
	}

	public class ProtobufTemplateManager
	{
		/// <summary>
		/// Must run before any tagged type is serialized, since those types have no protobuf
		/// attributes of their own.
		/// </summary>
		public static void InitSerialization()
		{
			var assembly = System.Reflection.Assembly.GetAssembly(typeof(ProtobufTemplateManager));
			foreach(var typ in assembly.GetTypes())
			{
				var attr = typ.GetCustomAttributes(typeof(ProtoContractTemplate), true);
				if(attr.Length > 0)
				{
					// Only a base type declaring a non-public static InitSerializer(Type, bool)
					// qualifies; ProtobufVertex's one-argument version would fail when invoked.
					var init = typ.BaseType.GetMethod("InitSerializer", 
						System.Reflection.BindingFlags.NonPublic | 
						System.Reflection.BindingFlags.Static);
					if(init == null)
					{
						UnityEngine.Debug.LogWarning("BaseType for :" + 
							typ.FullName + " is not a template");
					}
					else
					{
						var  memberAttribs = typ.GetCustomAttributes(false);
						foreach(var attrib in memberAttribs)
						{
							if(attrib.GetType() == typeof(ProtoBuf.ProtoMemberAttribute))
							{
								UnityEngine.Debug.LogWarning("ProtoMember attribute " +
									"found in class using ProtoContractTemplate. " +
									"This field will be ignored.");
								break;
							}
						}
						// A type with its own ProtoContract keeps that contract and is skipped, to
						// avoid registering it twice.
						if(typ.GetCustomAttributes(typeof(ProtoBuf.ProtoContractAttribute), true).Length > 0)
						{
							UnityEngine.Debug.LogWarning("ProtoContract attribute found in class using " +
								"ProtoContractTemplate. Template will not be applied.");
						}
						else
						{
							var attrData = attr[0] as ProtoContractTemplate;
							init.Invoke(null, new object[]{typ, attrData.IsDynamic});
						}
					}
				}
			}
		}
	}

	// Note: this does not preserve the ordering of keys in the C# dictionary as it calls
	// clear when re-initing. This means you should not rely on ordering when using dictionaries
	// sent within a message. If ordering is important, you can use two lists instead.
	public abstract class ProtobufDictionary<K, V> : ProtobufMessage, UnityEngine.ISerializationCallbackReceiver
	{
		[SerializeField]
		protected K[] keys;
		[SerializeField]
		protected V[] values;
		[SerializeField]
		public Dictionary<K, V> data = new Dictionary<K, V>();

		protected ProtobufDictionary() {}
		
		protected static void InitSerializer(Type type, bool isDynamic)
		{
			// Fields 1 and 2 set the wire layout; renumbering them breaks data already written.
			var model = RuntimeTypeModel.Default;
			MetaType metaType = model.Add(type, true);
			// The callback names must match the methods below by spelling, including the missing
			// "u" in "Protbuf".
			metaType.SetCallbacks("BeforeProtbufSerialize", string.Empty, 
				string.Empty, "AfterProtobufDeserialize");
			var keysMember = metaType.AddField(1, "keys", typeof(K[]), typeof(K[]));
			var valuesMember = metaType.AddField(2, "values", typeof(V[]), typeof(V[]));
			// Replaces arrays on deserialize instead of appending, so keys and values stay paired.
			keysMember.OverwriteList = true;
			valuesMember.OverwriteList = true;
			valuesMember.DynamicType = isDynamic;
		}

		public void OnBeforeSerialize()
		{
			data.CopyTo(out keys, out values);
		}
		
		public void OnAfterDeserialize()
		{
			// Cleared before refilling so that stale entries don't survive; this is also why order
			// is lost.
			data.Clear();
			data.CopyFrom(keys, values);
		}
		
		protected void AfterProtobufDeserialize()
		{
			data.Clear();
			data.CopyFrom(keys, values);
		}
		
		protected void BeforeProtbufSerialize()
		{
			data.CopyTo(out keys, out values);
		}

		/// <summary>
		/// Merges entry by entry: keys in the patch are updated, and keys it lacks are kept, never
		/// removed.
		/// </summary>
		protected override void Patch(ProtobufMessage patchMessage)
		{
			var patchType = patchMessage as ProtobufDictionary<K, V>;
			foreach(var diff in patchType.data)
			{
				data.Update(diff);
			}
		}
	}

	// Some considerations must be made when using this abstraction of protobuf messages as opposed
	// to the usual approach of having a "repeated" value within the actual protobuf message structure.
	// The only reason this exists is because it models nicely as a 1 dimensional array C# and UnityScript.
	// This also simplifies type conversions between main game code which uses existing list representations
	// and requires a more robust approach.
	public abstract class ProtobufList<T> : ProtobufMessage
	{
		public T[] values;

		protected ProtobufList() {}
		
		protected static void InitSerializer(Type type, bool isDynamic)
		{
			var model = RuntimeTypeModel.Default;
			MetaType metaType = model.Add(type, true);
			// Field 1 holds the whole array, replaced on each deserialize.
			var valuesMember = metaType.AddField(1, "values", typeof(T[]), typeof(T[]));
			valuesMember.OverwriteList = true;
			valuesMember.DynamicType = isDynamic;
		}
	}

	public abstract class ProtobufVertex<T> : ProtobufMessage
	{
		public T x;
		public T y;
		public T z;

		protected ProtobufVertex() {}
		
		protected static void InitSerializer(Type type)
		{
			var model = RuntimeTypeModel.Default;
			MetaType metaType = model.Add(type, true);
			metaType.AddField(1, "x", typeof(T), typeof(T));
			metaType.AddField(2, "y", typeof(T), typeof(T));
			metaType.AddField(3, "z", typeof(T), typeof(T));
		}
	}
}
