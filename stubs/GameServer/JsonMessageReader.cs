// Stand-in for the game's server (see GameServer.cs): turns the data folder's JSON into the game's
// own message objects. Written from the client's message classes, not from any server code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text.Json;

namespace GameServerStandIn
{
	/// <summary>
	/// Fills an object of a given type from JSON by member name: public and private fields and
	/// properties, nested objects, arrays, lists, dictionaries (JSON object keys converted to the key
	/// type) and enums (by name or number). Where the declared type is an interface, an abstract
	/// class or object, the JSON object names its class in "$type" (a full type name of the game).
	/// </summary>
	public static class JsonMessageReader
	{
		const BindingFlags MemberFlags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

		public static object Read(JsonElement json, Type type)
		{
			if (json.ValueKind == JsonValueKind.Null) {
				return null;
			}

			Type underlying = Nullable.GetUnderlyingType(type);
			if (underlying != null) {
				type = underlying;
			}

			if (type == typeof(string)) {
				return json.ValueKind == JsonValueKind.String ? json.GetString() : json.GetRawText();
			}
			if (type == typeof(bool)) {
				return json.ValueKind == JsonValueKind.String ? bool.Parse(json.GetString()) : json.GetBoolean();
			}
			if (type.IsEnum) {
				if (json.ValueKind == JsonValueKind.String) {
					return Enum.Parse(type, json.GetString());
				}
				return Enum.ToObject(type, json.GetInt64());
			}
			if (type.IsPrimitive || type == typeof(decimal)) {
				string text = json.ValueKind == JsonValueKind.String ? json.GetString() : json.GetRawText();
				return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
			}
			if (type == typeof(byte[])) {
				return Convert.FromBase64String(json.GetString());
			}
			if (type.IsArray) {
				Type elementType = type.GetElementType();
				Array array = Array.CreateInstance(elementType, json.GetArrayLength());
				int i = 0;
				foreach (JsonElement item in json.EnumerateArray()) {
					array.SetValue(Read(item, elementType), i++);
				}
				return array;
			}

			Type concrete = ConcreteType(json, type);
			if (IsGeneric(concrete, typeof(List<>))) {
				IList list = (IList)Activator.CreateInstance(concrete);
				Type elementType = concrete.GetGenericArguments()[0];
				foreach (JsonElement item in json.EnumerateArray()) {
					list.Add(Read(item, elementType));
				}
				return list;
			}
			if (IsGeneric(concrete, typeof(Dictionary<,>))) {
				IDictionary dictionary = (IDictionary)Activator.CreateInstance(concrete);
				Type[] arguments = concrete.GetGenericArguments();
				foreach (JsonProperty entry in json.EnumerateObject()) {
					object key = arguments[0] == typeof(string) ? entry.Name : Convert.ChangeType(entry.Name, arguments[0], CultureInfo.InvariantCulture);
					dictionary[key] = Read(entry.Value, arguments[1]);
				}
				return dictionary;
			}

			object target = Activator.CreateInstance(concrete, true);
			Fill(target, json);
			return target;
		}

		/// <summary>
		/// Sets the members of target that the JSON object names.
		/// </summary>
		public static void Fill(object target, JsonElement json)
		{
			Type type = target.GetType();
			foreach (JsonProperty property in json.EnumerateObject()) {
				if (property.Name == "$type") {
					continue;
				}
				MemberInfo member = FindMember(type, property.Name);
				if (member == null) {
					throw new FormatException(type.FullName + " has no member " + property.Name);
				}
				FieldInfo field = member as FieldInfo;
				if (field != null) {
					field.SetValue(target, Read(property.Value, field.FieldType));
				}
				else {
					PropertyInfo prop = (PropertyInfo)member;
					prop.GetSetMethod(true).Invoke(target, new[] { Read(property.Value, prop.PropertyType) });
				}
			}
		}

		/// <summary>
		/// A member by its exact name, else by its name ignoring case, in the type or its bases.
		/// </summary>
		static MemberInfo FindMember(Type type, string name)
		{
			foreach (bool ignoreCase in new[] { false, true }) {
				for (Type t = type; t != null; t = t.BaseType) {
					foreach (MemberInfo member in t.GetMembers(MemberFlags | BindingFlags.DeclaredOnly)) {
						bool settable = member is FieldInfo
							|| (member is PropertyInfo && ((PropertyInfo)member).GetSetMethod(true) != null && ((PropertyInfo)member).GetIndexParameters().Length == 0);
						if (settable && string.Equals(member.Name, name, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal)) {
							return member;
						}
					}
				}
			}
			return null;
		}

		static Type ConcreteType(JsonElement json, Type declared)
		{
			JsonElement typeName;
			if (json.ValueKind == JsonValueKind.Object && json.TryGetProperty("$type", out typeName)) {
				return FindType(typeName.GetString());
			}
			if (declared.IsInterface || declared.IsAbstract || declared == typeof(object)) {
				throw new FormatException("A value of declared type " + declared.FullName + " needs \"$type\"");
			}
			return declared;
		}

		/// <summary>
		/// A type of the game (the assembly of its messages) or of the runtime, by full name.
		/// </summary>
		public static Type FindType(string fullName)
		{
			Type type = typeof(Belsavel.Core.Protobuf.ProtobufMessage).Assembly.GetType(fullName) ?? Type.GetType(fullName);
			if (type == null) {
				throw new FormatException("Unknown type " + fullName);
			}
			return type;
		}

		static bool IsGeneric(Type type, Type definition)
		{
			return type.IsGenericType && type.GetGenericTypeDefinition() == definition;
		}
	}
}
