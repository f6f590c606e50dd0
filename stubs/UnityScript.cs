// Stand-in for UnityScript's runtime library (UnityScript.Lang): the dynamic Array that the
// scripts call; it is not served by NuGet.
using System.Collections.Generic;

namespace UnityScript.Lang
{
	public class Array
	{
		readonly List<object> items = new List<object>();
		public Array() { }
		/// <summary>An array of n empty slots.</summary>
		public Array(int n) { for (int i = 0; i < n; i++) items.Add(null); }
		public int length => items.Count;
		public object this[int index] { get => items[index]; set => items[index] = value; }
		public void Add(object value) => items.Add(value);
		public void sort() => items.Sort(Comparer<object>.Default);
		public void reverse() => items.Reverse();
	}
}
