/*
 * Setters that store a value and report a change; Clamp limits first, so Clamp(ref f, 12, 0, 10)
 * with f at 10 stores nothing and returns false.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Eclipse
{
	// Setter helpers: store a value and tell whether the field changed.
	public static class CoreValidator
	{
		public static bool Clamp(ref float field, float value, float min, float max)
		{
			return Different(ref field, Mathf.Clamp(value, min, max));
		}

		public static bool Clamp(ref int field, int value, int min, int max)
		{
			return Different(ref field, Mathf.Clamp(value, min, max));
		}

		public static bool Different<T>(ref T field, T value)
		{
			if (EqualityComparer<T>.Default.Equals(field, value)) return false;
			field = value;
			return true;
		}
	}
}
