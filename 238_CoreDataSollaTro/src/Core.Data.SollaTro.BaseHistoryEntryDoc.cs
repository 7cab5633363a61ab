/*
 * Abstract base for history-entry XML elements, with the concrete tag supplied by each subclass.
 * The constructor writes a created attribute holding the current UTC time. It also holds cached
 * room and item-field-map child references, which DestroySubElements clears after the base
 * teardown has run.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using System;

namespace Core.Data.SollaTro
{
    /// <summary>
    /// The BaseHistoryEntryDoc class.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public abstract class BaseHistoryEntryDoc : XactDocContained
    {
        #region Tag Defintions

        private static readonly XMLTag ATTR_GUID = XMLTagStrings.GetTag("guid");
        private static readonly XMLTag ATTR_CREATED_DATETIME = XMLTagStrings.GetTag("created");
        private static readonly XMLTag ATTR_IMPORTED = XMLTagStrings.GetTag("imported");
        private static readonly XMLTag ATTR_COMPLETED = XMLTagStrings.GetTag("completed");
        private static readonly XMLTag ATTR_RECEIVED = XMLTagStrings.GetTag("received");
        private static readonly XMLTag ATTR_ACCEPTED_AGREEMENT_DATE = XMLTagStrings.GetTag("agr");

        #endregion

        #region Internal Data Members

        private RoomsDoc _rooms;
        private ItemFieldMapDoc _itemFieldMap;

        #endregion

        protected BaseHistoryEntryDoc(XMLTag tag) : base(tag)
        {
            InitCreatedDateTime();
        }

        /// <summary>
        /// Uses DateTime.UtcNow, so the stamp does not depend on the machine's local time zone.
        /// </summary>
        private void InitCreatedDateTime()
        {
            Write(ATTR_CREATED_DATETIME, new XWDateTime(DateTime.UtcNow, SaveFormat.Write));
        }

        /// <inheritdoc/>
        protected override void DestroySubElements()
        {
            // The base teardown runs first, and only then are this class's two cached child
            // references reset to null.
            base.DestroySubElements();
            _rooms = null;
            _itemFieldMap = null;
        }
    }
}
