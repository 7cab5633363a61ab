/*
 * One entry of an item field map, tagged ITEM_FIELD_MAP_ENTRY. It has a field-name attribute tag
 * and a cached localized-string child for the mapped value.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data.SollaTro
{
    public class ItemFieldMapEntryDoc : XactDocContained
    {
        #region Tag Definitions

        /// <summary>
        /// The tag name
        /// </summary>
        public static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ITEM_FIELD_MAP_ENTRY");

        private static readonly XMLTag ATTR_FIELD_NAME = XMLTagStrings.GetTag("fieldName");

        #endregion

        #region Internal Data Members

        private LocalizedStringDoc _mappedValue;

        #endregion

        public ItemFieldMapEntryDoc() : base(TAG_NAME)
        {            
        }

        #region Overrides

        /// <inheritdoc />
        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        /// <inheritdoc />
        protected override void DestroySubElements()
        {
            // Resets the cached mapped-value child reference, so it is not reused after the
            // sub-elements are torn down.
            _mappedValue = null;
        }
        #endregion
    }
}
