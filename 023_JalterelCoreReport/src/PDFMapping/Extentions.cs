/*
 * Helpers that copy and split sequences for the template adaptors. SubArray copies a clamped range
 * into a new array. SubLists cuts a sequence into consecutive chunks whose lengths come from a
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Project.Busi;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Jalterel.Core.Report.PDFMapping {
    public static class Extentions {
        public static T[] SubArray<T>(this IEnumerable<T> enumerable, int index) {
            return enumerable.SubArray(index, enumerable.Count());
        }

        public static T[] SubArray<T>(this IEnumerable<T> enumerable, int index, int count) {
            // The count is clamped to what remains after index. For example, 5 items with index 3
            // and count 4 give count 2. The one-argument overload passes the full length, so it
            // always takes everything from index to the end.
            count = ((count + index) > (enumerable.Count())) ? (enumerable.Count() - index) : count; //if index used, how long?
            var subArray = new T[count];
            enumerable.ToList().CopyTo(index, subArray, 0, count);
            return subArray;
        }
        public static T[] SubArray<T>(this IEnumerable<T> enumerable) {
            return SubArray(enumerable, 0);
        }
        public static T[] Copy<T>(this IEnumerable<T> enumerable) {
            return SubArray(enumerable, 0, enumerable.Count());
        }

        /// <summary>
        /// Empty input returns an empty list.
        /// </summary>
        public static List<List<T>> SubLists<T>(this IEnumerable<T> enumerable, params uint[] subArrayLengths) {
            var index = 0;
            var subArrayIndex = 0;
            var enumAsList = enumerable.ToList();
            var subLists = new List<List<T>>();
            while (index < enumAsList.Count()) {
                var subListCount = subArrayLengths[subArrayIndex];
                var subArray = enumAsList.SubArray(index, (int)subListCount);
                subLists.Add(subArray.ToList());
                index += (int)subListCount;
                // The index moves to the next length, but once the last length is reached it is
                // reused while items remain. For example, 7 items with lengths (2, 3) give chunks
                // of 2, 3 and 2, because the final SubArray call is clamped.
                subArrayIndex = subArrayIndex == (subArrayLengths.Length - 1) && index < enumAsList.Count() ? subArrayIndex : (subArrayIndex + 1);
            }
            return subLists;
        }
    }
}
