/*
 * Joins the descriptive texts of every filter in the collection into one string. The localized AND
 * or OR word goes between neighbours, chosen by FilterAnd. An empty collection gives an empty
 * string. The translator is used only for each filter's own text, not for the joining words.
 */
using Jalterel.Core.Pricelist;
using Jalterel.Core.ResourceStrings.General;

namespace Jalterel.Core.Project.Extensions
{
    public static class TagFilterCollectionExtensions
    {
        public static string GetDescriptiveText(this TagFilterCollection doc, ITranslator translator)
        {
            var returnValue = string.Empty;
            foreach (var filter in doc.Items)
            {
                if (returnValue.Length > 0)
                {
                    if (doc.FilterAnd)
                    {
                        returnValue = returnValue + " " + GeneralStrings.TAG_FILTER_AND_TEXT + " ";
                    }
                    else
                    {
                        returnValue = returnValue + " " + GeneralStrings.TAG_FILTER_OR_TEXT + " ";
                    }
                }

                returnValue += filter.GetDescriptiveText(translator);
            }

            return returnValue;
        }
    }
}
