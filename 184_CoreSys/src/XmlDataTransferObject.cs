/*
 * Base class for objects that convert themselves to and from one XML element, with static helpers
 * that derived classes use to write optional attributes and read them back with defaults. The
 * writers skip null or empty strings, zero numbers and null or default dates; the readers return
 * null, 0 or null when an attribute is missing or does not parse.
 */
using System;
using System.IO.Compression;
using System.Xml.Linq;
using System.Runtime.Serialization;
using System.Globalization;

namespace Core.Sys
{
    [DataContract]
    public abstract class XmlDataTransferObject
    {
        public abstract XElement ToXmlFragment();

        /// <summary>
        /// Derived types return false here when the element is not the one they expect.
        /// </summary>
        public abstract bool LoadFromXmlFragment(XElement element);


        public static void AddAttributeToElementIfNotEmpty(string attributeName, string attributeValue, XElement element)
        {

            if (!string.IsNullOrEmpty(attributeValue))
            {
                element.Add(new XAttribute(attributeName, attributeValue));
            }
        }

        public static void AddAttributeToElementIfNotZero(string attributeName, long attributeValue, XElement element)
        {
            if ((0 != attributeValue))
            {
                // The invariant culture keeps the digits free of culture-specific formatting, so
                // 1234 is written as "1234".
                element.Add(new XAttribute(attributeName, attributeValue.ToString(CultureInfo.InvariantCulture)));
            }
        }

        public static void AddAttributeToElementIfNotEmptyDate(string attributeName, DateTime? attributeValue, XElement element)
        {
            // A null date and default(DateTime) collapse to the same value, so neither is written.
            DateTime dateValue = attributeValue ?? default(DateTime);
            if (dateValue != (default(DateTime)))
            {
                // One fractional digit keeps tenths of a second; finer fractions are dropped and
                // do not survive a round trip.
                element.Add(new XAttribute(attributeName, dateValue.ToString("yyyy-MM-dd HH:mm:ss.f", CultureInfo.InvariantCulture)));
            }
        }

        /// <summary>
        /// Returns null for a missing attribute but an empty string for one present with no text.
        /// </summary>
        public static string GetStringAttributeValue(XElement element, string attributeName)
        {
            XAttribute attr = element.Attribute(attributeName);

            if (attr != null)
            {
                return attr.Value;
            }
            else
            {
                return null;
            }
        }

        public static long GetLongAttributeValue(XElement element, string attributeName)
        {
            XAttribute attr = element.Attribute(attributeName);
            long longValue;

            // Missing and unparseable values both return 0, the same as a real 0.
            if (attr != null && long.TryParse(attr.Value, out longValue))
                return longValue;
            else
                return 0;
        }

        /// <summary>
        /// Same missing-or-invalid-to-0 rule as GetLongAttributeValue; text outside the int range
        /// also fails TryParse and gives 0.
        /// </summary>
        public static int GetIntAttributeValue(XElement element, string attributeName)
        {
            XAttribute attr = element.Attribute(attributeName);
            int intValue;

            if (attr != null && int.TryParse(attr.Value, out intValue))
                return intValue;
            else
                return 0;
        }

        /// <summary>
        /// Returns null when the attribute is missing or fails to parse.
        /// </summary>
        public static DateTime? GetDateAttributeValue(XElement element, string attributeName)
        {
            XAttribute attr = element.Attribute(attributeName);
            DateTime dateValue;

            // Parses with the invariant culture, matching the culture used for writing.
            if (attr != null && DateTime.TryParse(attr.Value, CultureInfo.InvariantCulture, DateTimeStyles.None, out dateValue))
                return dateValue;
            else
                return null;
        }

    }
}
