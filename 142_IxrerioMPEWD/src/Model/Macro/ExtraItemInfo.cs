/*
 * Takes a snapshot of a macro line item's flags, note, coverage, tags, division, component code
 * and MIL identifiers. Both constructors first set the numeric IDs, Recov and DeprecType to -1 and
 * the text fields to empty rather than leaving 0 and null. The item constructor then has SetFields
 * copy every property across from an IMacroLineItem. PlainNoteText is the one property SetFields
 * does not fill.
 */
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Core.Data;
using Core.Sys;

namespace Ixrerio.MP.EWD.Model.Macro
{
    class ExtraItemInfo
    {
        public ExtraItemInfo()
        {
            Cov = string.Empty;
            Recov = -1;
            DeprecType = -1;
            NoteText = string.Empty;
            MILItemID = -1;
            MILGroupID = -1;
            MILDeptID = -1;
        }

        public ExtraItemInfo(IMacroLineItem item)
        {
            Cov = string.Empty;
            Recov = -1;
            DeprecType = -1;
            NoteText = string.Empty;
            MILItemID = -1;
            MILGroupID = -1;
            MILDeptID = -1;

            SetFields(item);
        }

        /// <summary>
        /// The item must not be null, because each property is read straight from it. The bool,
        /// int, decimal and string values are fixed at construction, so later edits on the item do
        /// not reach this copy.
        /// </summary>
        private void SetFields([NotNull]IMacroLineItem item)
        {
            Attached = item.Attached;
            InternalNote = item.InternalNote;
            Bold = item.Bold;
            Excluded = item.Excluded;
            IsMILItem = item.IsMILItem;
            MILDeptID = item.MILDeptID;
            MILGroupID = item.MILGroupID;
            MILItemID = item.MILItemID;
            PWI = item.PWI;
            Underline = item.Underline;
            IsNote = item.IsNote;
            NoteText = item.NoteText;
            DeprecType = item.DeprecType;
            Recov = item.Recov;
            Cov = item.Cov;
            CovType = item.CovType;
            PriceNote = item.PriceNote;
            TagsEdited = item.TagsEdited;
            Tags = item.Tags;
            Div = item.Div;
            CompCode = item.CompCode;
        }

        public bool Attached { get; set; }
        public bool InternalNote { get; set; }
        public bool Bold { get; set; }
        public bool Excluded { get; set; }
        public bool IsMILItem { get; set; }
        /// <summary>
        /// The three MIL identifiers are decimals, copied unchanged from the item. When an instance
        /// is built without an item, they start at -1.
        /// </summary>
        public decimal MILDeptID { get; set; }
        public decimal MILGroupID { get; set; }
        public decimal MILItemID { get; set; }
        public bool PWI { get; set; }
        public bool Underline { get; set; }
        public bool IsNote { get; set; }
        public string NoteText { get; set; }
        /// <summary>
        /// SetFields never assigns this, so it stays null until a caller sets it.
        /// </summary>
        public string PlainNoteText { get; set; }
        public int DeprecType { get; set; }
        public int Recov { get; set; }
        public string Cov { get; set; }
        public CovBaseType CovType { get; set; }
        public string PriceNote { get; set; }
        /// <summary>
        /// Assigned straight from item.Tags in SetFields, with no new collection built here.
        /// </summary>
        public TagCollection Tags { get; set; }
        public bool TagsEdited { get; set; }
        public string Div { get; set; }
        public string CompCode { get; set; }
    }
}
