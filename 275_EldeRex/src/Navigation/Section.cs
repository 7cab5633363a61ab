/*
 * A group of navigation items that shows all of them when expanded and only the first when
 * collapsed; Count and CurrentlyExpandedItems follow the same rule.
 */
using System.Collections.Generic;
using System.Linq;

namespace EldeRex.Navigation
{
    public class Section<T>
    {
        public bool IsExpanded { get; set; }

        public List<T> SectionData { get; set; }

        public IEnumerable<T> CurrentlyExpandedItems
        {
            get
            {
                // When collapsed, First() throws if SectionData is empty.
                return !IsExpanded ? new List<T>{SectionData.First()} : SectionData;
            }
        }

        public int Count => IsExpanded ? SectionData.Count : 1;
    }
}
