// Stand-in for the Messenger plug-in (a string-keyed event bus), written from the game's calls:
// listeners are kept per name, and broadcasting a name nobody listens to throws unless told not to.
using System;
using System.Collections.Generic;

public delegate void Callback();
public delegate void Callback<T>(T arg1);
public delegate void Callback<T, U>(T arg1, U arg2);

public enum MessengerMode { DONT_REQUIRE_LISTENER, REQUIRE_LISTENER }

public class BroadcastException : Exception
{
	public BroadcastException(string message) : base(message) { }
}

static class MessengerTable
{
	static Dictionary<string, Delegate> s_listeners = new Dictionary<string, Delegate>();

	internal static void Add(string name, Delegate listener)
	{
		Delegate old;
		s_listeners.TryGetValue(name, out old);
		if (old != null && old.GetType() != listener.GetType())
			throw new BroadcastException("Listener for " + name + " has the wrong signature");
		s_listeners[name] = Delegate.Combine(old, listener);
	}

	internal static void Remove(string name, Delegate listener)
	{
		Delegate old;
		if (!s_listeners.TryGetValue(name, out old)) return;
		Delegate rest = Delegate.Remove(old, listener);
		if (rest == null) s_listeners.Remove(name); else s_listeners[name] = rest;
	}

	internal static T Get<T>(string name, MessengerMode mode) where T : Delegate
	{
		Delegate found;
		s_listeners.TryGetValue(name, out found);
		if (found == null && mode == MessengerMode.REQUIRE_LISTENER)
			throw new BroadcastException("Broadcasting " + name + " but nobody listens");
		if (found != null && !(found is T))
			throw new BroadcastException("Broadcasting " + name + " with the wrong signature");
		return (T)found;
	}
}

public static class Messenger
{
	public static void AddListener(string name, Callback handler) { MessengerTable.Add(name, handler); }
	public static void RemoveListener(string name, Callback handler) { MessengerTable.Remove(name, handler); }
	public static void Broadcast(string name, MessengerMode mode = MessengerMode.REQUIRE_LISTENER)
	{
		Callback c = MessengerTable.Get<Callback>(name, mode);
		if (c != null) c();
	}
}

public static class Messenger<T>
{
	public static void AddListener(string name, Callback<T> handler) { MessengerTable.Add(name, handler); }
	public static void RemoveListener(string name, Callback<T> handler) { MessengerTable.Remove(name, handler); }
	public static void Broadcast(string name, T arg1, MessengerMode mode = MessengerMode.REQUIRE_LISTENER)
	{
		Callback<T> c = MessengerTable.Get<Callback<T>>(name, mode);
		if (c != null) c(arg1);
	}
}

public static class Messenger<T, U>
{
	public static void AddListener(string name, Callback<T, U> handler) { MessengerTable.Add(name, handler); }
	public static void RemoveListener(string name, Callback<T, U> handler) { MessengerTable.Remove(name, handler); }
	public static void Broadcast(string name, T arg1, U arg2, MessengerMode mode = MessengerMode.REQUIRE_LISTENER)
	{
		Callback<T, U> c = MessengerTable.Get<Callback<T, U>>(name, mode);
		if (c != null) c(arg1, arg2);
	}
}
