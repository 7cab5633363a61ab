/*
 * A list of ints carrying one extra integer Tag that callers set.
 */
namespace Sketch.Sys
{
    using System.Collections.Generic;

    public class ListIntTaged : List<int>
    {
        public int Tag;

        public ListIntTaged()
            : base() { }
    }
}
