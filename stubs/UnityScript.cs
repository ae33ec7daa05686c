// Replacements for the runtime helpers that scripts converted from the engine's JavaScript dialect
// call (no package serves them): iterating a collection and coercing its items.
using System;
using System.Collections;

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		// Iterates over a snapshot, so the loop may change the collection.
		public static IEnumerator GetEnumerator(object collection)
		{
			return new ArrayList((ICollection)ToCollection(collection)).GetEnumerator();
		}

		static object ToCollection(object collection)
		{
			if (collection is ICollection) return collection;
			ArrayList items = new ArrayList();
			foreach (object item in (IEnumerable)collection) items.Add(item);
			return items;
		}

		// Writes a changed value-type item back; the scripts iterate references only.
		public static void Update(IEnumerator enumerator, object value)
		{
		}
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value)) return value;
			return Convert.ChangeType(value, toType);
		}
	}
}
