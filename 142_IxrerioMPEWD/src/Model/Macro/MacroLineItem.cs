/*
 * Carries a macro line for IMacroLineItem: its Cat, Sel, Act and Calc text, display flags, note,
 * coverage, tags, division, component code and MIL identifiers. Every member is an auto-property
 * with no logic. A new instance therefore starts at false, 0 and null, unlike ExtraItemInfo, which
 * starts its IDs, Recov and DeprecType at -1 and its text at empty.
 */
using Core.Data;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.MP.EWD.Model.Macro
{
    class MacroLineItem : IMacroLineItem
    {
        public bool Attached { get; set; }
        public bool InternalNote { get; set; }
        public bool Bold { get; set; }
        public bool Excluded { get; set; }
        public bool IsMILItem { get; set; }
        public decimal MILDeptID { get; set; }
        public decimal MILGroupID { get; set; }
        public decimal MILItemID { get; set; }
        public bool PWI { get; set; }
        public bool Underline { get; set; }
        public bool UseDefaultAct { get; set; }
        public string Act { get; set; }
        public string Calc { get; set; }
        public string Cat { get; set; }
        public string Sel { get; set; }
        public bool IsNote { get; set; }
        public string NoteText { get; set; }
        public int DeprecType { get; set; }
        public int Recov { get; set; }
        public string Cov { get; set; }
        public CovBaseType CovType { get; set; }
        public string PriceNote { get; set; }
        public TagCollection Tags { get; set; }
        public bool TagsEdited { get; set; }
        public string Div { get; set; }
        public string CompCode { get; set; }
        public bool IsComponent { get; set; }

        public MacroLineItem()
        {

        }
    }
}
