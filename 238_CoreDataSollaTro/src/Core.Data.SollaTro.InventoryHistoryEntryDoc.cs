/*
 * History entry for inventory, tagged INVENTORY_ENTRY. Through the history-entry base each new
 * instance gets a created timestamp, and this class adds a cached documents child reference.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data.SollaTro
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class InventoryHistoryEntryDoc : BaseHistoryEntryDoc
    {
        #region Tag Defintions

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("INVENTORY_ENTRY");

        #endregion

        #region Internal Data Members

        private DocumentsDoc _documents;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="InventoryHistoryEntryDoc"/> class.
        /// </summary>
        public InventoryHistoryEntryDoc()
            : base(TAG_NAME)
        {
        }

        #region Overrides

        /// <inheritdoc/>
        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        /// <inheritdoc/>
        protected override void DestroySubElements()
        {
            // The base teardown clears the room and field-map caches first, and then this class's
            // own documents cache is cleared.
            base.DestroySubElements();
            _documents = null;
        }
        #endregion
    }
}
