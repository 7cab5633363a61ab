using System.Collections;
using System.Collections.Generic;

namespace Sketch.Sys
{
    /// <summary>
    /// A list whose members take a lock, so sketch objects can be collected from the timer thread
    /// and the UI thread at once (Sketch.Busi names it as Rooms, Walls and LevelVerts). Enumeration
    /// runs over a copy taken under the lock.
    /// </summary>
    public class SktThreadSafeList<T> : IList<T>
    {
        private readonly List<T> _list;
        private readonly object _lock = new object();

        public SktThreadSafeList()
        {
            _list = new List<T>();
        }

        public SktThreadSafeList(IEnumerable<T> items)
        {
            _list = new List<T>(items);
        }

        public T this[int index]
        {
            get { lock (_lock) return _list[index]; }
            set { lock (_lock) _list[index] = value; }
        }

        public int Count
        {
            get { lock (_lock) return _list.Count; }
        }

        public bool IsReadOnly => false;

        public void Add(T item)
        {
            lock (_lock) _list.Add(item);
        }

        public void AddRange(IEnumerable<T> items)
        {
            lock (_lock) _list.AddRange(items);
        }

        public void Clear()
        {
            lock (_lock) _list.Clear();
        }

        public bool Contains(T item)
        {
            lock (_lock) return _list.Contains(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            lock (_lock) _list.CopyTo(array, arrayIndex);
        }

        public int IndexOf(T item)
        {
            lock (_lock) return _list.IndexOf(item);
        }

        public void Insert(int index, T item)
        {
            lock (_lock) _list.Insert(index, item);
        }

        public bool Remove(T item)
        {
            lock (_lock) return _list.Remove(item);
        }

        public void RemoveAt(int index)
        {
            lock (_lock) _list.RemoveAt(index);
        }

        public IEnumerator<T> GetEnumerator()
        {
            List<T> copy;
            lock (_lock) copy = new List<T>(_list);
            return copy.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
