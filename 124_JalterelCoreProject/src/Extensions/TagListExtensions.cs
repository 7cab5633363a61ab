using System;
using System.Linq;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.Extensions
{
    public static class TagListExtensions
    {
        /// <summary>
        /// This method is a simple wrapper around the method that returns the date within the tag with name "Date"
        /// </summary>
        /// <param name="tags">The list of tags to check</param>
        /// <param name="dateTagValue">The date to use to join the data</param>
        public static bool GetDateTagValue(this IReadOnlyList<Tag> tags, out DateTime dateTagValue)
        {
            dateTagValue = DateTime.MinValue;

            Tag matchingTag;
            if (tags.GetTagByName("Date", out matchingTag))
            {
                // Only Date or DateTime tags count; a MinValue value counts as unset.
                if (matchingTag.Type == TagTypeEnum.Date || matchingTag.Type == TagTypeEnum.DateTime)
                {
                    dateTagValue = matchingTag.GetValueDateTime();
                    if (dateTagValue != DateTime.MinValue)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// A helper method to return tags with a specific name
        /// </summary>
        public static bool GetTagByName(this IReadOnlyList<Tag> tags, string nameToFind, out Tag tag)
        {
            tag = tags.FirstOrDefault(t => t.Name == nameToFind);
            return tag != null;
        }
    }
}
