// Stand-in for the UnityScript runtime: the JavaScript-style Array.
using System;
using System.Collections;
using Boo.Lang.Runtime;

namespace UnityScript.Lang
{
	[Serializable]
	public class Array : ICollection
	{
		private ArrayList items;

		public Array()
		{
			items = new ArrayList();
		}

		// new Array(n) gives n empty (null) slots, as in JavaScript.
		public Array(int length)
		{
			items = new ArrayList(length);
			for (int i = 0; i < length; i++)
				items.Add(null);
		}

		// Copies the items of another Array, a typed array or any other collection.
		public Array(IEnumerable source)
		{
			items = new ArrayList();
			foreach (object item in source)
				items.Add(item);
		}

		public static implicit operator Array(System.Array source)
		{
			return source == null ? null : new Array(source);
		}

		public int length
		{
			get { return items.Count; }
		}

		// Reading past the end throws; writing past the end grows the array with null slots.
		public object this[int index]
		{
			get { return items[index]; }
			set
			{
				while (items.Count <= index)
					items.Add(null);
				items[index] = value;
			}
		}

		public void Add(object value)
		{
			items.Add(value);
		}

		public int Push(object value)
		{
			items.Add(value);
			return items.Count;
		}

		public object Shift()
		{
			if (items.Count == 0)
				return null;
			object first = items[0];
			items.RemoveAt(0);
			return first;
		}

		public void RemoveAt(int index)
		{
			items.RemoveAt(index);
		}

		public void Clear()
		{
			items.Clear();
		}

		public Array Concat(ICollection value, params ICollection[] more)
		{
			Array result = new Array(items);
			result.items.AddRange(value);
			foreach (ICollection collection in more)
				result.items.AddRange(collection);
			return result;
		}

		// A null slot gives the default value of the element type.
		public System.Array ToBuiltin(Type type)
		{
			System.Array result = System.Array.CreateInstance(type, items.Count);
			for (int i = 0; i < items.Count; i++)
			{
				if (items[i] != null)
					result.SetValue(RuntimeServices.Coerce(items[i], type), i);
			}
			return result;
		}

		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}

		int ICollection.Count
		{
			get { return items.Count; }
		}

		bool ICollection.IsSynchronized
		{
			get { return false; }
		}

		object ICollection.SyncRoot
		{
			get { return items.SyncRoot; }
		}

		void ICollection.CopyTo(System.Array array, int index)
		{
			items.CopyTo(array, index);
		}
	}
}
