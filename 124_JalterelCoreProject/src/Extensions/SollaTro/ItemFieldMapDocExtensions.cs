/*
 * Looks up header text for item fields in an item field map, and copies whole maps. Each
 * Get...Header method finds the map entry for one fixed field name through GetChildByFieldName and
 * takes its translation for the requested lcid via GetTranslationOrDefaultValue. It falls back to
 * a fixed RS value when the field is absent, lcid is null or empty, or the chosen translation is
 * missing or empty. CopyTo clears the destination map and copies each entry, and each entry copies
 * its localized value.
 */
using System.Linq;
using Jalterel.Core.Project.SollaTro;
using Jalterel.Core.ResourceStrings.Data;

namespace Jalterel.Core.Project.Extensions.SollaTro
{
    public static class ItemFieldMapDocExtensions
    {
        #region "Private Constants"
        /// <summary>
        /// These must equal an entry's FieldName exactly, including case and spacing: "Value at
        /// Time of Loss" would not find an entry named "Value At Time Of Loss".
        /// </summary>
        private const string LINE_NUMBER_FIELD_NAME = "Line Number";
        private const string BRAND_MANUFACTURER_FIELD_NAME = "Brand Manufacturer";
        private const string MODEL_NUMBER_FIELD_NAME = "Model Number";
        private const string ITEM_DESCRIPTION_FIELD_NAME = "Item Description";
        private const string QUANTITY_LOST_FIELD_NAME = "Quantity Lost";
        private const string AGE_YEARS_FIELD_NAME = "Age Years";
        private const string AGE_MONTHS_FIELD_NAME = "Age Months";
        private const string COST_TO_REPLACE_FIELD_NAME = "Cost To Replace";
        private const string REPLACEMENT_COST_SOURCE_FIELD_NAME = "Replacement Cost Source";
        private const string ORIGINAL_COST_FIELD_NAME = "Original Cost";
        private const string VALUE_AT_TIME_OF_LOSS_FIELD_NAME = "Value at Time of Loss";
        private const string PURCHASED_FROM_FIELD_NAME = "Purchased From";
        private const string METHOD_FIELD_NAME = "Method";
        private const string IMAGES_FIELD_NAME = "Image";
        private const string USE_FIELD_NAME = "Use";
        private const string BUSINESS_USE_FIELD_NAME = "Business Use";
        #endregion

        /// <summary>
        /// Worked case: take an entry "Replacement Cost Source" with translations en-us "Source"
        /// followed by fr-fr "Origine". With lcid "fr-fr" this returns "Origine". With "de-de" it
        /// returns "Source", the first translation. With lcid null it skips the map and returns
        /// RS.COLLABORATION_IMPORT_REPLACEMENT_SOURCE.
        /// </summary>
        public static string GetReplacementCostSourceHeader(this IItemFieldMapDoc doc, string lcid, string defaultValue)
        {
            string header = string.Empty;

            var headerNameValue = doc.GetChildByFieldName(REPLACEMENT_COST_SOURCE_FIELD_NAME);

            // An empty lcid skips the map entirely, even when the field is mapped.
            if(headerNameValue != null && !string.IsNullOrEmpty(lcid))
            {
                header = headerNameValue.GetTranslationOrDefaultValue(lcid);
            }

            // Reached for a missing field, an empty lcid, a localized string with no translations
            // (null), or a translation whose value is empty.
            if(string.IsNullOrEmpty(header))
            {
                header = RS.COLLABORATION_IMPORT_REPLACEMENT_SOURCE;
            }
            return header;
        }
        
        /// <summary>
        /// Same lookup and fallback as GetReplacementCostSourceHeader, keyed on "Original Cost" and
        /// falling back to RS.COLLABORATION_IMPORT_ORIGINAL_COST.
        /// </summary>
        public static string GetOriginalCostHeader(this IItemFieldMapDoc doc, string lcid, string defaultValue)
        {
            string header = string.Empty;

            var headerNameValue = doc.GetChildByFieldName(ORIGINAL_COST_FIELD_NAME);

            if(headerNameValue != null && !string.IsNullOrEmpty(lcid))
            {
                header = headerNameValue.GetTranslationOrDefaultValue(lcid);
            }

            if(string.IsNullOrEmpty(header))
            {
                header = RS.COLLABORATION_IMPORT_ORIGINAL_COST;
            }
            return header;
        }

        /// <summary>
        /// Same pattern, keyed on "Value at Time of Loss" and falling back to
        /// RS.COLLABORATION_IMPORT_VALUE_AT_TIME_OF_LOSS.
        /// </summary>
        public static string GetValueAtTimeOfLossHeader(this IItemFieldMapDoc doc, string lcid, string defaultValue)
        {
            string header = string.Empty;

            var headerNameValue = doc.GetChildByFieldName(VALUE_AT_TIME_OF_LOSS_FIELD_NAME);

            if(headerNameValue != null && !string.IsNullOrEmpty(lcid))
            {
                header = headerNameValue.GetTranslationOrDefaultValue(lcid);
            }

            if(string.IsNullOrEmpty(header))
            {
                header = RS.COLLABORATION_IMPORT_VALUE_AT_TIME_OF_LOSS;
            }
            return header;
        }

        /// <summary>
        /// Same pattern, keyed on "Purchased From" and falling back to
        /// RS.COLLABORATION_IMPORT_PURCHASED_FROM.
        /// </summary>
        public static string GetPurchasedFromHeader(this IItemFieldMapDoc doc, string lcid, string defaultValue)
        {
            string header = string.Empty;

            var headerNameValue = doc.GetChildByFieldName(PURCHASED_FROM_FIELD_NAME);

            if(headerNameValue != null && !string.IsNullOrEmpty(lcid))
            {
                header = headerNameValue.GetTranslationOrDefaultValue(lcid);
            }

            if(string.IsNullOrEmpty(header))
            {
                header = RS.COLLABORATION_IMPORT_PURCHASED_FROM;
            }
            return header;
        }

        /// <summary>
        /// Same pattern for the field named just "Method"; the fallback is
        /// RS.COLLABORATION_IMPORT_PURCHASE_METHOD.
        /// </summary>
        public static string GetMethodHeader(this IItemFieldMapDoc doc, string lcid, string defaultValue)
        {
            string header = string.Empty;

            var headerNameValue = doc.GetChildByFieldName(METHOD_FIELD_NAME);

            if(headerNameValue != null && !string.IsNullOrEmpty(lcid))
            {
                header = headerNameValue.GetTranslationOrDefaultValue(lcid);
            }

            if(string.IsNullOrEmpty(header))
            {
                header = RS.COLLABORATION_IMPORT_PURCHASE_METHOD;
            }
            return header;
        }

        /// <summary>
        /// Same pattern, keyed on "Business Use" and falling back to
        /// RS.COLLABORATION_IMPORT_BUSINESS_USE.
        /// </summary>
        public static string GetBusinessUseHeader(this IItemFieldMapDoc doc, string lcid, string defaultValue)
        {
            string header = string.Empty;

            var headerNameValue = doc.GetChildByFieldName(BUSINESS_USE_FIELD_NAME);

            if(headerNameValue != null && !string.IsNullOrEmpty(lcid))
            {
                header = headerNameValue.GetTranslationOrDefaultValue(lcid);
            }

            if(string.IsNullOrEmpty(header))
            {
                header = RS.COLLABORATION_IMPORT_BUSINESS_USE;
            }
            return header;
        }

        /// <summary>
        /// Returns the mapped value of the first non-null entry whose FieldName equals fieldName by
        /// ordinal, case-sensitive comparison. With duplicate names the earlier entry wins. Returns
        /// null when nothing matches or the map is empty.
        /// </summary>
        public static ILocalizedStringDoc GetChildByFieldName(this IItemFieldMapDoc doc, string fieldName)
        {
            var mapEntry = doc.Items
                .Where(itemFieldMapEntry => itemFieldMapEntry != null && itemFieldMapEntry.FieldName.Equals(fieldName))
                .FirstOrDefault();
            if(mapEntry != null)
                return mapEntry.MappedValue;
            return null;
        }

        /// <summary>
        /// Replaces all entries of dest. Each entry is created by dest.CreateItem, filled, then
        /// appended in source order.
        /// </summary>
        public static void CopyTo(this IItemFieldMapDoc source, IItemFieldMapDoc dest)
        {
            dest.Items.Clear();

            foreach (IItemFieldMapEntryDoc item in source.Items)
            {
                IItemFieldMapEntryDoc newItem = dest.CreateItem();
                item.CopyTo(newItem);
                dest.Items.Add(newItem);
            }
        }
    }
}
