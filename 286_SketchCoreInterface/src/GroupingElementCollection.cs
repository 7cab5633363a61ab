/*
 * A list of GroupingElement objects; the copy constructor builds a new list over the same element
 * objects.
 */
using System.Collections.Generic;

namespace Sketch.CoreInterface
{
    public class GroupingElementCollection : List<GroupingElement>
    {
        public GroupingElementCollection(GroupingElementCollection copyFrom)
            : base(copyFrom)
        {
        }

        public GroupingElementCollection()
        {
        }
    }
}
