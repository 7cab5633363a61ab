/*
 * Returns column headers for six item fields of an ItemFieldMapDoc, each method following one
 * pattern: look the field up by its English name, translate it for the given culture code, and
 * fall back to a resource string. The translation step relies on GetTranslationOrDefaultValue,
 * which already falls back to the first stored translation.
 */
using Core.Data.SollaTro;
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Busi.Collaboration
{
    public static class ItemFieldMapDocExtensions
    {
        public static string GetReplacementCostSourceHeader(
            [NotNull] this ItemFieldMapDoc doc, 
            string lcid)
        {
            var header = string.Empty;
            // The indexer is keyed by the field's English name and may yield null when the map has
            // no such field.
            var fieldName = doc["Replacement Cost Source"];

            // A null or empty lcid skips the lookup entirely, so the resource default is used;
            // otherwise an unmatched lcid still gets the first stored translation.
            if (fieldName != null && !string.IsNullOrEmpty(lcid))
            {
                header = fieldName.GetTranslationOrDefaultValue(lcid);
            }
            // Catches both a missing field and a translation that is absent or has an empty value,
            // since GetTranslationOrDefaultValue returns null when the entry holds no
            // translations.
            if (string.IsNullOrEmpty(header))
            {
                header = RS.COLLABORATION_IMPORT_REPLACEMENT_SOURCE;
            }

            return header;
        }

        public static string GetOriginalCostHeader(
            [NotNull] this ItemFieldMapDoc doc,
            string lcid)
        {
            var header = string.Empty;
            // Same lookup-then-fallback steps as GetReplacementCostSourceHeader, for the Original
            // Cost field.
            var fieldName = doc["Original Cost"];

            if (fieldName != null && !string.IsNullOrEmpty(lcid))
            {
                header = fieldName.GetTranslationOrDefaultValue(lcid);
            }
            if (string.IsNullOrEmpty(header))
            {
                header = RS.COLLABORATION_IMPORT_ORIGINAL_COST;
            }

            return header;
        }

        public static string GetValueAtTimeOfLossHeader(
            [NotNull] this ItemFieldMapDoc doc,
            string lcid)
        {
            var header = string.Empty;
            // Same steps, for the Value at Time of Loss field.
            var fieldName = doc["Value at Time of Loss"];

            if (fieldName != null && !string.IsNullOrEmpty(lcid))
            {
                header = fieldName.GetTranslationOrDefaultValue(lcid);
            }
            if (string.IsNullOrEmpty(header))
            {
                header = RS.COLLABORATION_IMPORT_VALUE_AT_TIME_OF_LOSS;
            }

            return header;
        }

        public static string GetPurchasedFromHeader(
            [NotNull] this ItemFieldMapDoc doc,
            string lcid)
        {
            var header = string.Empty;
            // Same steps, for the Purchased From field.
            var fieldName = doc["Purchased From"];

            if (fieldName != null && !string.IsNullOrEmpty(lcid))
            {
                header = fieldName.GetTranslationOrDefaultValue(lcid);
            }
            if (string.IsNullOrEmpty(header))
            {
                header = RS.COLLABORATION_IMPORT_PURCHASED_FROM;
            }

            return header;
        }

        public static string GetMethodHeader(
            [NotNull] this ItemFieldMapDoc doc,
            string lcid)
        {
            var header = string.Empty;
            // Same steps, for the Method field.
            var fieldName = doc["Method"];

            if (fieldName != null && !string.IsNullOrEmpty(lcid))
            {
                header = fieldName.GetTranslationOrDefaultValue(lcid);
            }
            if (string.IsNullOrEmpty(header))
            {
                header = RS.COLLABORATION_IMPORT_PURCHASE_METHOD;
            }

            return header;
        }

        public static string GetBusinessUseHeader(
            [NotNull] this ItemFieldMapDoc doc,
            string lcid)
        {
            var header = string.Empty;
            // Same steps, for the Business Use field.
            var fieldName = doc["Business Use"];

            if (fieldName != null && !string.IsNullOrEmpty(lcid))
            {
                header = fieldName.GetTranslationOrDefaultValue(lcid);
            }
            if (string.IsNullOrEmpty(header))
            {
                header = RS.COLLABORATION_IMPORT_BUSINESS_USE;
            }

            return header;
        }
    }
}
