/*
 * Thread-safe queue backed by a list, whose Next blocks until an item is added or the queue is
 * disposed. A lock guards the list, and an AutoResetEvent wakes one waiting consumer per signal.
 * Next raises the signal again while items remain, because several Adds before a Next leave only
 * one signal. Items can be put at the front, and matching items can be removed or tested with a
 * predicate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Core.Sys;

namespace Ixrerio.Busi.Search.SearchCore
{
    public sealed class BlockingQueue<T> : IDisposable
    {
        [NotNull]
        private readonly object _lockSync;
        [NotNull]
        private readonly List<T> _list;
        /// <summary>
        /// Set to null in Dispose; every use checks for null first.
        /// </summary>
        private AutoResetEvent _nextSignal;
        private bool _disposed;

        public BlockingQueue()
        {
            _list = new List<T>();
            _lockSync = new object();
            _nextSignal = new AutoResetEvent(false);
        }

        [NotNull]
        public IEnumerable<T> Remove([NotNull]Func<T, bool> func)
        {
            // Walks backwards so RemoveAt does not shift entries not yet tested, which returns
            // matches in reverse queue order; for example, matches at positions 1 and 3 come back
            // as 3, then 1.
            var list = new List<T>();
            if (!_disposed)
            {
                lock (_lockSync)
                {
                    for (var i = _list.Count - 1; i >= 0; i--)
                    {
                        if (func.Invoke(_list[i]))
                        {
                            list.Add(_list[i]);
                            _list.RemoveAt(i);
                        }
                    }
                }
            }
            return list;
        }

        public bool HasItems([NotNull] Func<T, bool> func)
        {
            if (_disposed) return false;
            bool search;
            lock (_lockSync)
            {
                search = _list.Any(func);
            }

            return search;
        }

        /// <summary>
        /// Null items are accepted, and Next cannot tell them from an empty wake-up.
        /// </summary>
        public void Add([CanBeNull]T item, bool moveToFront = false)
        {
            if (_disposed) return;
            lock (_lockSync)
            {
                if (moveToFront)
                    _list.Insert(0, item);
                else
                    _list.Add(item);
            }

            if (_nextSignal != null)
                _nextSignal.Set();
        }

        [CanBeNull]
        public T Next()
        {
            var result = default(T);
            if (!_disposed)
            {
                if (_nextSignal != null)
                    _nextSignal.WaitOne();
                var next = false;
                lock (_lockSync)
                {
                    if (_list.Count > 0)
                    {
                        result = _list[0];
                        _list.RemoveAt(0);
                        next = _list.Count > 0;
                    }
                }
                // Example: two Adds before any Next set the event only once; taking the first item
                // leaves one, so the event is set again and the next call does not block.
                if (next && !_disposed && _nextSignal != null)
                    _nextSignal.Set();
            }
            return result;
        }

        public void Clear()
        {
            if (_disposed) return;
            lock (_lockSync)
            {
                _list.Clear();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Sets the event before disposing it, so a consumer blocked in Next wakes and returns
        /// default(T).
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposing) return;
            lock (_lockSync)
            {
                _list.Clear();
            }
            if (_nextSignal != null)
            {
                _nextSignal.Set();
                _nextSignal.Dispose();
                _nextSignal = null;
            }
            _disposed = true;
        }
    }
}
