using UnityEngine;
using System.Collections.Generic;

public static class ExtensionMethods
{
	// Shuffles the list in place (Fisher-Yates).
	public static void Shuffle<T>(this List<T> list)
	{
		for(int i = list.Count - 1; i > 0; --i)
		{
			int j = Random.Range(0, i + 1);
			T item = list[i];
			list[i] = list[j];
			list[j] = item;
		}
	}
	
	// The enum value of that name, case ignored; an unknown name throws.
	public static T GetEnumFromString<T>(this string name)
	{
		return (T)System.Enum.Parse(typeof(T), name, true);
	}
}
