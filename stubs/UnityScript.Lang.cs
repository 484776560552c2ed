// Stand-in for UnityScript's runtime library (UnityScript.Lang): the growable Array, parseInt and
// parseFloat, and the empty enumerator that converted coroutines return.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace UnityScript.Lang
{
	public class Array : IEnumerable
	{
		List<object> _items = new List<object>();

		public Array() { }
		public Array(IEnumerable items) { foreach (object o in items) _items.Add(o); }

		/// <summary>
		/// Read-only here, unlike UnityScript's Array, whose length can be set to grow or cut the
		/// list.
		/// </summary>
		public int length { get { return _items.Count; } }

		// Setting past the end grows the list with nulls.
		public object this[int index]
		{
			get { return _items[index]; }
			set { while (_items.Count <= index) _items.Add(null); _items[index] = value; }
		}

		public void push(object value) { _items.Add(value); }
		public void Push(object value) { _items.Add(value); }

		public Array concat(IEnumerable items)
		{
			Array joined = new Array(_items);
			foreach (object o in items) joined.push(o);
			return joined;
		}

		public System.Array ToBuiltin(Type type)
		{
			System.Array array = System.Array.CreateInstance(type, _items.Count);
			for (int i = 0; i < _items.Count; i++) array.SetValue(_items[i], i);
			return array;
		}

		public IEnumerator GetEnumerator() { return _items.GetEnumerator(); }
	}

	public static class UnityBuiltins
	{
		public static int parseInt(string value) { return int.Parse(value, CultureInfo.InvariantCulture); }
		public static float parseFloat(string value) { return float.Parse(value, CultureInfo.InvariantCulture); }
	}

	public static class UnityRuntimeServices
	{
		public static IEnumerator EmptyEnumerator { get { return new object[0].GetEnumerator(); } }
	}
}
