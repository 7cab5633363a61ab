using System.Collections.Generic;
using System.Linq;

namespace Core.Sys.Extensions
{
    public static class ListExtensions
    {
        /// <summary>
        /// Split this list into a list of lists of the this list.
        /// A list of 16 items split in length of 5 will become a list of 4 lists:
        /// 0,1, 2, 3, 4
        /// 
        /// 5, 6, 7, 8, 9
        /// 
        /// 10,11,12,13,14
        /// 
        /// 15
        /// </summary>
        public static List<List<T>> Split<T>(this List<T> @this, int smallerListSize)
        {
            if (@this.Count <= smallerListSize)
            {
                return new List<List<T>> { @this };
            }

            return @this
                .Select((item, index) => new { item, index })
                .GroupBy(pair => pair.index / smallerListSize, pair => pair.item)
                .Select(group => group.ToList())
                .ToList();
        }
    }
}
