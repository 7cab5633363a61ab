using System.Collections.Generic;

namespace Sketch.Sys
{
    /// <summary>
    /// The event queue of the self-intersection sweep (SelfIntersectionEventQueue): Dequeue gives
    /// the event that sorts first by SelfIntersectionEventQueueNode.CompareTo; events that compare
    /// equal come out in the order they were queued.
    /// </summary>
    class PriorityQueue
    {
        private readonly List<SelfIntersectionEventQueueNode> _items = new List<SelfIntersectionEventQueueNode>();

        public int Count { get { return _items.Count; } }

        public void Enqueue(SelfIntersectionEventQueueNode node)
        {
            // Binary search for the first item that sorts after the new one.
            int lo = 0;
            int hi = _items.Count;
            while (lo < hi)
            {
                int mid = (lo + hi) / 2;
                if (_items[mid].CompareTo(node) <= 0)
                {
                    lo = mid + 1;
                }
                else
                {
                    hi = mid;
                }
            }
            _items.Insert(lo, node);
        }

        public SelfIntersectionEventQueueNode Dequeue()
        {
            SelfIntersectionEventQueueNode first = _items[0];
            _items.RemoveAt(0);
            return first;
        }
    }
}
