/*
 * Wraps the ITEM_NOTES element as a container of VarItemNoteDoc entries. VarItemDoc creates it
 * lazily as its ItemNotes child, with itself as parent.
 */
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class VarItemNotesDoc : XactDocContainer<VarItemNoteDoc>
    {
        /// <summary>
        /// Private, so other classes cannot refer to this tag directly, unlike the internal tags of
        /// VarItemNoteDoc.
        /// </summary>
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("ITEM_NOTES");

        #region constructors

        public VarItemNotesDoc()
            : base(TAG_ID) { }

        public VarItemNotesDoc([NotNull] VarItemNotesDoc peer)
            : base(peer) { }

        public VarItemNotesDoc([NotNull] XactDoc parent)
            : base(parent, TAG_ID) { }

        #endregion

        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }

        public void Assign([NotNull] VarItemNotesDoc peer)
        {
            base.Assign(peer);
        }
    }
}
