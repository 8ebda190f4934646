// Stands in for the Advanced C# Messenger: named events with one argument, over the Callback<T> delegates in src.
// Each T keeps its own table, so one name may carry different T; an event without listeners is ignored.
using System.Collections.Generic;

public static class Messenger<T>
{
	static readonly Dictionary<string, Callback<T>> s_Events = new Dictionary<string, Callback<T>>();

	public static void AddListener(string eventType, Callback<T> handler)
	{
		s_Events.TryGetValue(eventType, out Callback<T> d);
		s_Events[eventType] = d + handler;
	}

	public static void RemoveListener(string eventType, Callback<T> handler)
	{
		if (s_Events.TryGetValue(eventType, out Callback<T> d)) s_Events[eventType] = d - handler;
	}

	public static void Invoke(string eventType, T arg1)
	{
		if (s_Events.TryGetValue(eventType, out Callback<T> d)) d?.Invoke(arg1);
	}
}
