/*
 * True for a null sequence or an empty one; Any() reads at most one element to decide.
 */
namespace Core.Sys.Extensions
{
    using System.Collections.Generic;
    using System.Linq;

    public static partial class IEnumerableExtensions
    {
        public static bool IsNullOrEmpty<T>(this IEnumerable<T> collection)
        {
            return collection == null || !collection.Any();
        }
    }
}
