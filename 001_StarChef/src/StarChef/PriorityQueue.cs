using System;
using System.Collections;
using System.Collections.Generic;

namespace StarChef
{
    /// <summary>
    /// The queue of key/value pairs that SCDialogManager keeps its waiting dialogs in. The pairs
    /// stay sorted by key with the comparer: Peek gives the pair with the lowest key, and pairs
    /// with equal keys come out in the order they were added. Enumeration runs in that order.
    /// </summary>
    public class PriorityQueue<TPriority, TValue> : ICollection<KeyValuePair<TPriority, TValue>>
    {
        private readonly List<KeyValuePair<TPriority, TValue>> mItems;
        private readonly IComparer<TPriority> mComparer;

        public PriorityQueue(int inCapacity, IComparer<TPriority> inComparer)
        {
            mItems = new List<KeyValuePair<TPriority, TValue>>(inCapacity);
            mComparer = inComparer ?? Comparer<TPriority>.Default;
        }

        public int Count
        {
            get { return mItems.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Puts the pair after every pair whose key is not greater than its own.
        /// </summary>
        public void Add(KeyValuePair<TPriority, TValue> inItem)
        {
            int index = mItems.Count;
            while (index > 0 && mComparer.Compare(mItems[index - 1].Key, inItem.Key) > 0)
            {
                --index;
            }
            mItems.Insert(index, inItem);
        }

        public KeyValuePair<TPriority, TValue> Peek()
        {
            if (mItems.Count == 0)
            {
                throw new InvalidOperationException("The queue is empty.");
            }
            return mItems[0];
        }

        public bool Remove(KeyValuePair<TPriority, TValue> inItem)
        {
            return mItems.Remove(inItem);
        }

        public bool Contains(KeyValuePair<TPriority, TValue> inItem)
        {
            return mItems.Contains(inItem);
        }

        public void Clear()
        {
            mItems.Clear();
        }

        public void CopyTo(KeyValuePair<TPriority, TValue>[] inArray, int inIndex)
        {
            mItems.CopyTo(inArray, inIndex);
        }

        public IEnumerator<KeyValuePair<TPriority, TValue>> GetEnumerator()
        {
            return mItems.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
