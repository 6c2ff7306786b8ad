/*
 * Each Set method pairs with its Get method under the same key. Nothing records which kind a key
 * holds, so reading a key with another kind's getter gives a wrong value or throws.
 */
using System;
using System.Globalization;
using Belsavel.Core.Protobuf;
using UnityEngine;

/// <summary>
/// PlayerPrefs for more value kinds: bools as 1/0 ints, longs and int arrays as text, protobuf
/// messages as their base64 bytes. A missing key reads as false, 0, an empty array or null.
/// </summary>
public static class PlayerPrefsX
{
	public static bool GetBool(string name)
	{
		// Any stored int other than 1, for example 2 or -1, reads as false.
		return PlayerPrefs.GetInt(name) == 1;
	}

	public static void SetBool(string name, bool value)
	{
		PlayerPrefs.SetInt(name, value ? 1 : 0);
	}

	public static long GetLong(string key)
	{
		long value;
		// TryParse leaves value at 0 on failure, so missing or unparsable text reads as 0 instead
		// of throwing. The invariant culture keeps the stored text independent of device locale.
		long.TryParse(PlayerPrefs.GetString(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
		return value;
	}

	public static void SetLong(string key, long value)
	{
		PlayerPrefs.SetString(key, value.ToString(CultureInfo.InvariantCulture));
	}

	public static int[] GetIntArray(string key)
	{
		string text = PlayerPrefs.GetString(key);
		if (string.IsNullOrEmpty(text))
		{
			return new int[0];
		}

		string[] parts = text.Split(',');
		int[] values = new int[parts.Length];
		for (int i = 0; i < parts.Length; i++)
		{
			// int.Parse throws on a malformed element, for example the empty middle part of
			// "1,,2".
			values[i] = int.Parse(parts[i], CultureInfo.InvariantCulture);
		}
		return values;
	}

	public static void SetIntArray(string key, int[] values)
	{
		// An empty array is stored as an empty string, which GetIntArray reads back as an empty
		// array. A null array throws.
		string[] parts = new string[values.Length];
		for (int i = 0; i < values.Length; i++)
		{
			parts[i] = values[i].ToString(CultureInfo.InvariantCulture);
		}
		PlayerPrefs.SetString(key, string.Join(",", parts));
	}

	public static T GetProtobufMessage<T>(string key) where T : ProtobufMessage
	{
		// HasKey separates a missing key from stored text. Stored text that is not valid base64
		// makes FromBase64String throw a FormatException.
		if (!PlayerPrefs.HasKey(key))
		{
			return null;
		}
		return ProtobufMessage.Deserialize<T>(Convert.FromBase64String(PlayerPrefs.GetString(key)));
	}

	public static void SetProtobufMessage(string key, ProtobufMessage message)
	{
		PlayerPrefs.SetString(key, Convert.ToBase64String(message.Serialize()));
	}
}
