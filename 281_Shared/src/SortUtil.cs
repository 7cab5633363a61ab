using System.Reflection;
using Core.Sys;
using Shared.Models;

namespace Shared
{
    using System.Collections.Generic;
    using System.Linq;

    public static class SortUtil
    {
        private const string ProjectName = "ProjectName";
        /// <summary>
        ///     Sort the sourceList by the property name.  The order it sorted is based off of the type of property
        ///     ie ints and doubles are ordered numerically, strings are sorted alphabetically by letter.
        /// </summary>
        /// <typeparam name="T"> The type of item of the elements in the list </typeparam>
        /// <param name="sourceList"> The list to be sorted </param>
        /// <param name="propertyName">The name of the property to sort by.</param>
        /// <param name="secondaryPropertyName"> The name of the property to sort by next, if any </param>
        /// <param name="direction"> The direction of the sort </param>
        /// <returns> Returns the sorted list </returns>
        public static IEnumerable<T> SortGenericList<T>(List<T> sourceList, string propertyName,
                                                        string secondaryPropertyName = null,
                                                        SortDirection direction = SortDirection.Ascending)
        {
            // An empty or null list is handed back as the same instance; every other input yields
            // a new sorted list, so callers must not rely on in-place sorting.
            if (sourceList == null || sourceList.Count == 0)
            {
                return sourceList;
            }

            IOrderedEnumerable<T> tempSortList;

            //Get the ordering
            if (direction.Equals(SortDirection.Ascending))
            {
                tempSortList = sourceList.OrderBy(item => GetPropertyValue(item, propertyName));

                if (!string.IsNullOrEmpty(secondaryPropertyName))
                {
                    tempSortList = tempSortList.ThenBy(item => GetPropertyValue(item, secondaryPropertyName));
                }
            } else
            {
                tempSortList = sourceList.OrderByDescending(item => GetPropertyValue(item, propertyName));

                if (!string.IsNullOrEmpty(secondaryPropertyName))
                {
                    tempSortList = tempSortList.ThenByDescending(item => GetPropertyValue(item, secondaryPropertyName));
                }
            }

            // Materialising here runs the reflection lookups once, rather than every time the
            // caller enumerates the result.
            return tempSortList.ToList();
        }

        /// <summary>
        ///     Get the value of the property based on the name and type.  Gets the local times for dates
        /// </summary>
        /// <param name="obj"> The object containing the property </param>
        /// <param name="propertyName"> The name of the property </param>
        /// <returns> Returns the value of the property </returns>
        private static object GetPropertyValue(object obj, string propertyName)
        {
            var invalid = false;

            if (obj == null)
            {
                invalid = true;
            }

            // A missing property yields null info, so an unknown property name sorts as a default
            // value rather than throwing.
            var info = obj?.GetType().GetProperty(propertyName);

            if (info == null)
            {
                invalid = true;
            }

            if (invalid)
            {
                if (obj == null)
                {
                    return null;
                }

                // The fallback is chosen from the type of the item, not of the property, so a list
                // of strings sorted by an absent property compares all items as empty and keeps
                // their order.
                var objectType = obj.GetType();

                if (objectType.Equals(typeof (string)))
                {
                    return string.Empty;
                }

                if (objectType.Equals(typeof (short))
                    || objectType.Equals(typeof (int))
                    || objectType.Equals(typeof (double))
                    || objectType.Equals(typeof (float))
                    || objectType.Equals(typeof (decimal)))
                {
                    return 0;
                }

                if (objectType.Equals(typeof (System.DateTime)))
                {
                    return System.DateTime.MinValue;
                }

                return null;
            }

            // DateTime values are converted to local time so that ordering and display agree;
            // GetValue on a DateTime property cannot return null, so the cast is safe from null.
            if (info.PropertyType.Equals(typeof (System.DateTime)))
            {
                var dateTime = (System.DateTime) info.GetValue(obj, null);

                return dateTime.ToLocalTime();
            }

            // The ProjectName property is excluded from the XWDateTime conversion and is compared
            // by its raw value.
            if (propertyName != ProjectName
                && info.PropertyType.Equals(typeof (XWDateTime)))
            {
                // A null XWDateTime sorts as the minimum value, so such rows come first in
                // ascending order.
                var xwDateTime = ((XWDateTime) info.GetValue(obj, null)) ?? XWDateTime.MinValue;
                return xwDateTime.DateTime.ToLocalTime();
            }

            return info.GetValue(obj, null);
        }
    }
}
