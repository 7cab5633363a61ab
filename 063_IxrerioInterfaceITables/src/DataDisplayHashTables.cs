using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data.SystemDoc;
using Core.Data;

namespace Ixrerio.Interface.ITables // This code is included in big programs, so using a specific namespace is needed.
{
    /// <summary>
    /// Data translation and display for the mutual exclusion of any database when there is multiple profiles.
    /// </summary>
    ///
    /// <remarks>
    /// This class is based on hash table sets, one for each type that needs to be translated.
    /// </remarks>
    internal class DataDisplayHashTables : Core.Interface.ITables.DataDisplayHashTables
    {
        #region Construction

        // Public methods.

        public DataDisplayHashTables(IGlobalData globalData) : base(globalData)
        {
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// Converts EldaVio string from the database form to the selected "display" language.
        /// </summary>
        public static string EldaVioRealToDisp(Core.Interface.ITables.DataDisplayHashTables ddht, string realString, string profileCode)
        {
            // The table is built once on first use for the profile given then. Later calls with
            // another profileCode reuse that first table.
            if (ddht.IHEldaVio == null)
            {
                // Lookups stay case-sensitive, so display text must match exactly.
                BuildEldaVioHashTables(ddht, profileCode, false); // We don't want this to have case-insensitive searches.
            }

            return ddht.IHEldaVio.RealToDisplay(realString);
        }

        /// <summary>
        /// Converts EldaVio string from the selected "display" language to the database form.
        /// </summary>
        public static string EldaVioDispToReal(Core.Interface.ITables.DataDisplayHashTables ddht, string dispString, string profileCode)
        {
            if (ddht.IHEldaVio == null)
            {
                BuildEldaVioHashTables(ddht, profileCode, false); // We don't want this to have case-insensitive searches.
            }

            return ddht.IHEldaVio.DisplayToReal(dispString);
        }

        /// <summary>
        /// Builds the EldaVio translation table for a specific profile.
        /// </summary>
        private static void BuildEldaVioHashTables(Core.Interface.ITables.DataDisplayHashTables ddht, string profileCode, bool ignoreCase)
        {
            // Create a TranslationStringPair object for EldaVio names.
            TranslationStringPair ih = new TranslationStringPair(ignoreCase);

            // The whole profile translation list is walked once to fill both directions.
            ItemHierarchy hierarchy = ItemHierarchy.OpenCurrentProfileDatabase(profileCode);
            IHDataBlockTranslationItemsDoc translationsDoc = hierarchy.EldaVioDoc.TranslationsDoc;
            IHDataBlockTranslationItemDoc item;

            // Get the first translation item.
            if (translationsDoc.GetFirst(out item))
            {
                do
                {
                    // Translate the EldaVio item based on the selected IXRERIO language.
                    string name = item.GetTranslationForLang(ddht.Culture);

                    // Add the name if translation succeeds.
                    if (name != null)
                    {
                        // The English description is the stored form, and the culture's text is
                        // the display form.
                        ih.Add(item.EnglishDescription, name);
                    }
                }
                while (translationsDoc.GetNext(ref item));
            }

            // Set the table.
            ddht.IHEldaVio = ih;
        }
        #endregion
    }
}
