using System;
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.Extensions
{
    public static class TagCollectionExtensions
    {
        /// <summary>
        /// Copies a tag's value onto the collection's tag of the same name. If no tag has that
        /// name, nothing happens.
        /// </summary>
        public static void ReplaceInCollection(this TagCollection collection, Tag t)
        {
            Tag collectionTag;
            if (collection.GetTagByName(t.Name, out collectionTag))
            {
                // The value is read according to the collection tag's type, not the incoming
                // tag's, so the stored type is kept.
                switch (collectionTag.Type)
                {
                    case TagTypeEnum.Date:
                    case TagTypeEnum.DateTime:
                        collectionTag.SetValue(t.GetValueDateTime());
                        break;

                    case TagTypeEnum.Currency:
                    case TagTypeEnum.Number:
                        collectionTag.SetValue(t.GetValueNumber());
                        break;

                    default:
                        collectionTag.SetValue(t.GetValueString());
                        break;
                }
            }
        }

        /// <summary>
        /// This method is a simple wrapper around the method that returns the date within the tag with name "Date"
        /// </summary>
        /// <param name="collection">The collection of tags to check</param>
        /// <param name="dateTagValue">The date to use to join the data</param>
        public static bool GetDateTagValue(this TagCollection collection, out DateTime dateTagValue)
        {
            // MinValue stands for "no date" both here and in the check below.
            dateTagValue = DateTime.MinValue;

            Tag matchingTag;
            if (collection.GetTagByName("Date", out matchingTag))
            {
                // A tag named Date of any other type counts as absent.
                if (matchingTag.Type == TagTypeEnum.Date || matchingTag.Type == TagTypeEnum.DateTime)
                {
                    dateTagValue = matchingTag.GetValueDateTime();
                    // A date tag holding MinValue is treated as unset and returns false.
                    if (dateTagValue != DateTime.MinValue)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
