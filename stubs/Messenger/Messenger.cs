// Stand-in for the C# Messenger plug-in: named events with 0 to 2 typed arguments (Messenger, Callback delegates).
using System;
using System.Collections.Generic;

public delegate void Callback();
public delegate void Callback<T>(T arg1);
public delegate void Callback<T, U>(T arg1, U arg2);

public static class Messenger
{
	// Event name -> listeners; an event whose last listener leaves is dropped from the table.
	public static Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();

	public static void Cleanup()
	{
		eventTable.Clear();
	}

	static void Add(string eventType, Delegate listener)
	{
		Delegate d;
		// A listener with a different signature throws InvalidOperationException in this stub,
		// where the plug-in throws its own ListenerException.
		if (eventTable.TryGetValue(eventType, out d) && d != null && d.GetType() != listener.GetType())
			throw new InvalidOperationException(string.Format("Attempting to add listener with inconsistent signature for event type {0}. Current listeners have type {1} and listener being added has type {2}", eventType, Name(d.GetType()), Name(listener.GetType())));
		eventTable[eventType] = Delegate.Combine(d, listener);
	}

	static void Remove(string eventType, Delegate listener)
	{
		Delegate d;
		// Removing from an event the table doesn't hold returns quietly here, while the plug-in
		// throws ListenerException for an unknown event type.
		if (!eventTable.TryGetValue(eventType, out d))
			return;
		if (d != null && d.GetType() != listener.GetType())
			throw new InvalidOperationException(string.Format("Attempting to remove listener with inconsistent signature for event type {0}. Current listeners have type {1} and listener being removed has type {2}", eventType, Name(d.GetType()), Name(listener.GetType())));
		d = Delegate.Remove(d, listener);
		if (d == null)
			eventTable.Remove(eventType);
		else
			eventTable[eventType] = d;
	}

	// Callback<Single, String> rather than Callback`2.
	static string Name(Type t)
	{
		if (!t.IsGenericType)
			return t.Name;
		string[] args = Array.ConvertAll(t.GetGenericArguments(), Name);
		return t.Name.Substring(0, t.Name.IndexOf('`')) + "<" + string.Join(", ", args) + ">";
	}

	static T Find<T>(string eventType) where T : Delegate
	{
		Delegate d;
		if (!eventTable.TryGetValue(eventType, out d) || d == null)
			return null;
		T callback = d as T;
		// Here the mismatch throws InvalidOperationException, in place of the plug-in's
		// BroadcastException.
		if (callback == null)
			throw new InvalidOperationException(string.Format("Broadcasting message \"{0}\" but listeners have a different signature than the broadcaster: listeners are {1}, broadcast is {2}", eventType, Name(d.GetType()), Name(typeof(T))));
		return callback;
	}

	public static void AddListener(string eventType, Callback handler) { Add(eventType, handler); }
	public static void AddListener<T>(string eventType, Callback<T> handler) { Add(eventType, handler); }
	public static void AddListener<T, U>(string eventType, Callback<T, U> handler) { Add(eventType, handler); }

	public static void RemoveListener(string eventType, Callback handler) { Remove(eventType, handler); }
	public static void RemoveListener<T>(string eventType, Callback<T> handler) { Remove(eventType, handler); }
	public static void RemoveListener<T, U>(string eventType, Callback<T, U> handler) { Remove(eventType, handler); }

	public static void Broadcast(string eventType)
	{
		Callback c = Find<Callback>(eventType);
		if (c != null) c();
	}

	public static void Broadcast<T>(string eventType, T arg1)
	{
		Callback<T> c = Find<Callback<T>>(eventType);
		if (c != null) c(arg1);
	}

	public static void Broadcast<T, U>(string eventType, T arg1, U arg2)
	{
		Callback<T, U> c = Find<Callback<T, U>>(eventType);
		if (c != null) c(arg1, arg2);
	}
}
