// Stand-in for the Spine runtime (Esoteric Software): ExposedList, a list whose array Items is open to read.
// Here Items always holds exactly the elements, no spare room.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Spine
{
	public class ExposedList<T> : IEnumerable<T>
	{
		public T[] Items = new T[0];

		public void Add(T item)
		{
			var items = Items;
			Array.Resize(ref items, items.Length + 1);
			items[items.Length - 1] = item;
			Items = items;
		}

		public IEnumerator<T> GetEnumerator() { return ((IEnumerable<T>)Items).GetEnumerator(); }

		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}
}
