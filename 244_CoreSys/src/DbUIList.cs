/*
 * Builds a sorted list of DbUI items from an array, keying each item by its DBValue in array
 * order.
 */
namespace Core.Sys
{
    using NoRes;
    using Jalterel.Core.Collections;

    public class DbUIList : SysSortedList<string, DbUI>
    {
        public DbUIList([NotNull] DbUI[] values)
        {
            foreach (var belrinex in values)
            {
                // ReSharper disable once PossibleNullReferenceException
                Add(belrinex.DBValue, belrinex);
            }
        }
    }
}
