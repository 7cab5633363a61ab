/*
 * Builds sketch symbol categories from the symbol cache and fetches single symbols and thumbnails.
 * A symbol's Description is its category key, either "parent|category" or just "category", and the
 * parts are title-cased with the shared state's culture. Results are gathered in callbacks passed
 * to SymbolCache methods. The returned collection and bytes hold only what those callbacks filled
 * in before the call returned.
 */
using System;
using System.Collections.Generic;
using Sketch.Interface;
using Core.Interface.ITables;
using Shared.Data;
using System.Linq;
using System.Globalization;
using Jalterel.Core.Pricelist;
using Shared.IoC;
using Shared.Managers;

namespace Shared
{
    /// <summary>
    /// Represents a full collection of sketch symbols with its associated categorization.
    /// </summary>
    public static class SketchSymbolsData
    {
        public static IEnumerable<SymbolCategoryData> GetSymbolCategories(IHost host)
        {
            TextInfo capitalizer = new CultureInfo(GlobalXm8StateWrapper.Xm8State.CultureCode, false).TextInfo;

            // Keyed by the raw Description with the default case-sensitive comparer, so
            // descriptions differing only in case become separate categories even when their
            // title-cased names match.
            Dictionary<string, SymbolCategoryData> categories = new Dictionary<string, SymbolCategoryData>();

            // gather all symbols from Sketch by each category.
            SymbolCache.GetInitialSymbolInfoAsync(host, symbols => {

                // push into a custom structure.
                foreach (SymObject symbol in symbols)
                {
                    // create if non-existent
                    if (!categories.ContainsKey(symbol.Description))
                    {
                        SymbolCategoryData theCategory = new SymbolCategoryData();
                        theCategory.CategoryName = GetCategoryFromDescription(symbol.Description, capitalizer);
                        theCategory.ParentCategoryName = GetParentCategoryFromDescription(symbol.Description, capitalizer);
                        categories.Add(symbol.Description, theCategory);
                    }

                    // store in the category
                    categories[symbol.Description].AddSymbol(symbol);
                }
            });

            // Returns the dictionary's value collection as a view, not a copy.
            return categories.Values;
        }

        public static SymbolData GetSymbolById(int id)
        {
            // SymbolData keeps the cached symbol's thumbnail array reference as is.
            var symbol = SymbolCache.GetSymbolFromCache(id);
            return new SymbolData(symbol);
        }

        public static byte[] LoadSymbolImageData(int id, IHost host)
        {
            // Stays null unless the callback has run by the time GetSymbolByIdAsync returns.
            byte[] symbolThumbnail = null;
            SymbolCache.GetSymbolByIdAsync(id, host, fullSymbol => {
                symbolThumbnail = fullSymbol.Thumbnail;
            });
            return symbolThumbnail;
        }

        /// <summary>
        /// Example: "doors|interior" gives parent "Doors", and "windows" gives an empty parent.
        /// Anything after a second '|' is ignored, and ToTitleCase leaves all-uppercase words
        /// unchanged.
        /// </summary>
        private static string GetParentCategoryFromDescription(string categoryDescription, TextInfo capitalizer)
        {
            var parts = categoryDescription.Split('|');
            if (parts.Length == 1)
                return string.Empty;
            return capitalizer.ToTitleCase(parts[0]);
        }

        /// <summary>
        /// Example: "doors|interior" gives "Interior", and "windows" gives "Windows".
        /// </summary>
        private static string GetCategoryFromDescription(string categoryDescription, TextInfo capitalizer)
        {
            // get current category
            var parts = categoryDescription.Split('|');
            if (parts.Length == 1)
                return capitalizer.ToTitleCase(parts[0]);
            return capitalizer.ToTitleCase(parts[1]);
        }
    }

    /// <summary>
    /// Copies a symbol's id, name and thumbnail from a SymObject. GetDisplayName maps the stored
    /// name through the translator.
    /// </summary>
    public class SymbolData
    {
        public int ID { get; set; }
        public byte[] Thumbnail { get; set; }
        public string Name { get; private set; }

        public SymbolData(SymObject symbol)
        {
            ID = symbol.Id;
            Name = symbol.Name;
            Thumbnail = symbol.Thumbnail;
        }

        public string GetDisplayName(ITranslator translator)
        {
            return translator.SketchSymbolToDisplay(Name);
        }
    }
}
