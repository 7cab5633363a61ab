/*
 * Value type holding four margin values, set together by its constructor in left, right, top,
 * bottom order.
 */
namespace Jalterel.Core.Report.Print
{
    public struct InchMargins
    {
        public InchMargins(float l, float r, float t, float b)
        {
            left = l;
            right = r;
            top = t;
            bottom = b;
        }

        public float left;
        public float right;
        public float top;
        public float bottom;
    }
}
