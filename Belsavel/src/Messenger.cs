using System;
using System.Collections.Generic;

/// <summary>
/// Broadcasts to listeners registered under a message name. Listeners of a name all take the same
/// argument type; a broadcast with no listeners does nothing.
/// </summary>
public static class Messenger
{
	/// <summary>
	/// Messages broadcast without an argument; each is sent under its own name.
	/// </summary>
	public enum MessageType
	{
		CellReenterEditMode,
	}

	private static Dictionary<string, Delegate> _eventTable = new Dictionary<string, Delegate>();

	public static void AddListener(string eventType, Callback handler)
	{
		AddDelegate(eventType, handler);
	}

	public static void AddListener<T>(string eventType, Action<T> handler)
	{
		AddDelegate(eventType, handler);
	}

	public static void RemoveListener(string eventType, Callback handler)
	{
		RemoveDelegate(eventType, handler);
	}

	public static void RemoveListener<T>(string eventType, Action<T> handler)
	{
		RemoveDelegate(eventType, handler);
	}

	public static void Broadcast(MessageType messageType)
	{
		Broadcast(messageType.ToString());
	}

	public static void Broadcast(string eventType)
	{
		Delegate d;
		if (_eventTable.TryGetValue(eventType, out d))
		{
			Callback callback = d as Callback;
			if (callback != null)
			{
				callback();
			}
		}
	}

	public static void Broadcast<T>(string eventType, T arg1)
	{
		Delegate d;
		if (_eventTable.TryGetValue(eventType, out d))
		{
			Action<T> callback = d as Action<T>;
			if (callback != null)
			{
				callback(arg1);
			}
		}
	}

	private static void AddDelegate(string eventType, Delegate handler)
	{
		Delegate d;
		_eventTable.TryGetValue(eventType, out d);
		_eventTable[eventType] = Delegate.Combine(d, handler);
	}

	private static void RemoveDelegate(string eventType, Delegate handler)
	{
		Delegate d;
		if (_eventTable.TryGetValue(eventType, out d))
		{
			d = Delegate.Remove(d, handler);
			if (d == null)
			{
				_eventTable.Remove(eventType);
			}
			else
			{
				_eventTable[eventType] = d;
			}
		}
	}
}
