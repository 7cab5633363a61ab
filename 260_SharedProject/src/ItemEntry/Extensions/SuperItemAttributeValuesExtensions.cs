/*
 * Reads one attribute value's text in a requested culture, falling back to the dictionary's first
 * entry when that culture is absent.
 */
using Shared.Data;
using System.Linq;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Project.ItemEntry.Extensions
{
    public static class SuperItemAttributeValuesExtensions
    {
        public static string GetValueFor(this SuperItemAttributeValues values, string culture)
        {
            if (values.Value.LanguageValues.TryGetValue(culture, out var value))
            {
                return value.ToString();
            }

            //return first language value if none match the passed in culture
            return values.Value.LanguageValues.FirstOrDefault().Value?.ToString();
        }
    }
}
