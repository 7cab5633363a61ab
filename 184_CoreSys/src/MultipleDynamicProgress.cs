/*
 * Sends progress calls to several reporters: Item, Value, Push and Pop go to each one, while
 * CurrentIndex and Cancelled are read only from the first non-null reporter, the primary. The
 * caller's list is copied at construction with nulls dropped, so later changes to that list have
 * no effect. With no usable handlers each broadcast does nothing, CurrentIndex is 0 and Cancelled
 * is false.
 */
using System.Collections.Generic;

namespace Core.Sys
{
    public class MultipleDynamicProgress : IDynamicProgress
    {
        private readonly IDynamicProgress _primary;
        private readonly List<IDynamicProgress> _handlers = new List<IDynamicProgress>();

        public MultipleDynamicProgress(List<IDynamicProgress> handlers)
        {
            _handlers.Clear();
            if (handlers != null)
            {
                foreach (IDynamicProgress handler in handlers)
                {
                    if (handler == null)
                    {
                        continue;
                    }
                    _handlers.Add(handler);
                    // The first non-null handler becomes primary; for [null, A, B] the primary is
                    // A.
                    if (_primary == null)
                    {
                        _primary = handler;
                    }
                }
            }
        }

        public int CurrentIndex
        {
            get
            {
                if (_primary != null)
                {
                    return _primary.CurrentIndex;
                }
                return 0;
            }
        }

        public string Item
        {
            set
            {
                foreach (IDynamicProgress h in _handlers)
                {
                    h.Item = value;
                }
            }
        }

        public int Value
        {
            set
            {
                foreach (IDynamicProgress h in _handlers)
                {
                    h.Value = value;
                }
            }
        }

        public bool Cancelled
        {
            get { return _primary != null && _primary.Cancelled; }
        }

        /// <summary>
        /// Returns a new array, so callers cannot change the internal list.
        /// </summary>
        public IDynamicProgress[] Handlers
        {
            get { return _handlers.ToArray(); }
        }

        public void Push(string action, int maximum, AllowCancelEnum allowCancel)
        {
            foreach (IDynamicProgress h in _handlers)
            {
                h.Push(action, maximum, allowCancel);
            }
        }

        /// <summary>
        /// Each handler is popped even after an earlier one fails. The result is true only when
        /// none fail, which includes an empty list.
        /// </summary>
        public bool Pop()
        {
            int popFailures = 0;
            foreach (IDynamicProgress h in _handlers)
            {
                if (!h.Pop())
                {
                    popFailures++;
                }
            }
            return popFailures == 0;
        }
    }
}
