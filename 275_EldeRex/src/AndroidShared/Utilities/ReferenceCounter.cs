/*
 * Counter that never goes below zero: Remove at zero is ignored, and Reset sets the count back to
 * zero.
 */
namespace EldeRex.AndroidShared.Utilities
{
    public class ReferenceCounter
    {
        private int _count;

        public ReferenceCounter()
        {
            Reset();
        }

        public void Add()
        {
            _count++;
        }

        public void Remove()
        {
            if (_count > 0)
            {
                _count--;
            }
        }

        public void Reset()
        {
            _count = 0;
        }

        public int GetCount()
        {
            return _count;
        }
    }
}
