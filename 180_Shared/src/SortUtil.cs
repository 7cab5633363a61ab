/*
 * Sorts a list by one or two property names looked up by reflection on each item, with both keys
 * in the same direction. Property values go through GetPropertyValue, which turns DateTime and
 * XWDateTime values into local times and substitutes a default when an item lacks the property.
 * The result is a new list, while null or empty input is returned as is.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Core.Sys;
using Shared.Models;

namespace Shared
{
    public static class SortUtil
    {
        private const string ProjectName = "ProjectName";

        /// <summary>
        /// sorting generic lists
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sourceList"></param>
        /// <param name="propertyName"></param>
        /// <param name="secondaryPropertyName"></param>
        /// <param name="direction"></param>
        /// <returns></returns>
        public static IEnumerable<T> SortGenericList<T>(List<T> sourceList, string propertyName,
            string secondaryPropertyName = null, SortDirection direction = SortDirection.Ascending)
        {
            if (sourceList == null ||
                sourceList.Count == 0)
            {
                return sourceList;
            }

            IOrderedEnumerable<T> filteredList;

            if (direction.Equals(SortDirection.Ascending))
            {
                // OrderBy is stable, so items with equal keys keep their list order. Keys are
                // compared by the default object comparer, which puts null first and needs
                // IComparable values of matching types.
                filteredList = sourceList.OrderBy(item => GetPropertyValue(item, propertyName));

                if (!string.IsNullOrEmpty(secondaryPropertyName))
                {
                    filteredList = filteredList.ThenBy(item => GetPropertyValue(item, secondaryPropertyName));
                }
            }
            else
            {
                filteredList = sourceList.OrderByDescending(item => GetPropertyValue(item, propertyName));
                // The secondary key always follows the primary key's direction.
                if (!string.IsNullOrEmpty(secondaryPropertyName))
                {
                    filteredList = filteredList.ThenByDescending(item => GetPropertyValue(item, secondaryPropertyName));
                }
            }

            // ToList runs every reflection lookup now, so a throwing getter or an incomparable key
            // fails here rather than during later enumeration.
            return filteredList.ToList();
        }

        private static object GetPropertyValue(object obj, string propertyName)
        {
            // sometimes we are getting alot of properties that throw errors.  
            // Move the property tests to the top and don't run the logic if not 
            // meeting the bar.
            bool dumpValue = false;
            if (obj == null)
            {
                return null;
            }

            // GetProperty matches a public property by exact, case-sensitive name.
            PropertyInfo info = obj.GetType().GetProperty(propertyName);
            if (info == null)
            {
                dumpValue = true;
            }
            
            // The fallback looks at the item's own type, not a property type. A string item gives
            // "", an Int16, Int32, Double, Single or Decimal item gives a boxed int 0, a DateTime
            // item gives MinValue, and any other item gives null. Example: sorting strings by
            // "Name" gives every item "" and keeps their order.
            if (dumpValue)
            {
                // give them something here to sort by even though the column they tried doesnt exist....
                // we should never Not sort.
                Type t = obj.GetType();
                if (t.Equals(typeof(String)))
                    return string.Empty;
                else if (t.Equals(typeof(Int16)) ||
                    t.Equals(typeof(Int32)) ||
                    t.Equals(typeof(Double)) ||
                    t.Equals(typeof(Single)) ||
                    t.Equals(typeof(Decimal)))
                    return 0;
                else if (t.Equals(typeof(DateTime)))
                    return DateTime.MinValue;

                //UNKNOWN TYPE (default)
                return null;
            }

            // ToLocalTime treats a DateTime of Unspecified kind as UTC and shifts it.
            if (info.PropertyType.Equals(typeof(DateTime)))
            {
                DateTime d = (DateTime)info.GetValue(obj, null);
                return d.ToLocalTime();
            }
            else if (propertyName != ProjectName
                     && info.PropertyType.Equals(typeof(XWDateTime)))
            {
                // XWDateTime values are converted unless the property is named ProjectName, which
                // falls through to the raw value. A null XWDateTime becomes XWDateTime.MinValue
                // before conversion.
                return ((XWDateTime)info.GetValue(obj, null) ?? XWDateTime.MinValue).DateTime.ToLocalTime();
                
            }
            


            // Any other property's value is returned boxed as is, including null.
            return info.GetValue(obj, null);
        }
    }
}
