/*
 * Keeps DocumentMergeListDoc children under a DOCMERGELISTS element. They can be reached either
 * through the base container's GetFirst/GetNext walk or through Items, a lazily built list typed
 * by interface. New entries come from CreateItem and are added through Items.
 */
using System.Collections.Generic;
using Core.Sys;
using Jalterel.Core.Project;

namespace Core.Data
{
    /// <summary>
    /// Summary description for DocumentMergeListsDoc.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class DocumentMergeListsDoc : XactDocContainer<DocumentMergeListDoc>, IDocumentMergeListsDoc
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("DOCMERGELISTS");

        #region Constructors
        public DocumentMergeListsDoc() : base(TAG_ID) { }

        public DocumentMergeListsDoc([NotNull] DocumentMergeListsDoc peer) : base(peer) { }


        public DocumentMergeListsDoc([NotNull] XactDoc parent) : base(parent, TAG_ID) { }
        #endregion Constructors

        #region Implementation
        protected override XMLTag EleTag { get { return TAG_ID; } }

        /// <summary>
        /// Built on first access to Items and set back to null in DestroySubElements, so the next
        /// access wraps the container afresh.
        /// </summary>
        private XactDocList<IDocumentMergeListDoc, DocumentMergeListDoc> _documentMergeListsDoc;

        public IList<IDocumentMergeListDoc> Items
        {
            get { return _documentMergeListsDoc ?? (_documentMergeListsDoc = new XactDocList<IDocumentMergeListDoc, DocumentMergeListDoc>(this)); }
        }

        /// <summary>
        /// Returns a detached item; it joins this container once added through Items.
        /// </summary>
        public IDocumentMergeListDoc CreateItem() { return new DocumentMergeListDoc(); }

        protected override void DestroySubElements() { _documentMergeListsDoc = null; }
        #endregion Implementation

        #region API
        /// <summary>
        /// Linear scan in container order in which the first entry whose Report equals name wins,
        /// using an ordinal, case-sensitive comparison; with no match, dmlDoc is set to null and
        /// false is returned.
        /// </summary>
        public bool GetByName(string name, out DocumentMergeListDoc dmlDoc)
        {
            if (GetFirst(out dmlDoc))
                do
                {
                    if (dmlDoc.Report.Equals(name))
                        return true;
                }
                while (GetNext(ref dmlDoc));
            dmlDoc = null;
            return false;
        }
        #endregion
    }
}
