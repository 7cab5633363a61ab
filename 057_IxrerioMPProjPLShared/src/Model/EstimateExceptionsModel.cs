namespace Ixrerio.MP.ProjPLShared.Model {
    using System.Collections.Generic;
    using Core.MP.Model;
    using Core.Sys;
    using Ixrerio.Busi.EDPL;
    using Ixrerio.Busi.EstimateData;
    using Ixrerio.Data.ProjPLShared;

    /// <summary>
    /// Edits a copy of the exceptions document; the original changes only on Save, so cancelling
    /// drops all edits.
    /// </summary>
    public class EstimateExceptionsModel : IModel {
        [NotNull]
        internal ExceptionsDoc Doc { get; private set; }
        [NotNull]
        internal EDPL Edpl { get; private set; }
        internal bool IsReadOnly { get; private set; }

        private ExceptionsDoc _originalExceptionsDoc;


        public EstimateExceptionsModel([NotNull] EDPL edpl, [NotNull] ExceptionsDoc exceptionsDoc, bool isReadOnly) {
            this.Edpl = edpl;
            _originalExceptionsDoc = exceptionsDoc;
            this.Doc = new ExceptionsDoc();
            this.Doc.Assign(_originalExceptionsDoc);
            this.IsReadOnly = isReadOnly;
        }


        public Result DialogResult { get; set; }

        /// <summary>
        /// Overwrites the original with the edited copy.
        /// </summary>
        internal void Save() {
            _originalExceptionsDoc.Assign(this.Doc);
        }

        //With the new version of the exceptions dialog, you can hit new without making an entry and it will save the blank row.  This method will remove
        //blank rows as they don't provide any value.  The second 'If' is there for isolated edge cases where there is more than one blank row
        //all blank rows are not next to each other - it could mean there were more than one #new clicked.
        internal void RemoveEmptyException() {
            ExceptionDoc exceptionEdit;

            if (!this.Doc.GetFirst(out exceptionEdit))
                return;

            // An empty first entry is removed and the method stops, so any later blank ones stay.
            if (exceptionEdit.ExceptionName.Length == 0) {
                this.Doc.Remove(exceptionEdit);
                return;
            }

            ExceptionDoc exceptionNext = null;

            if (this.Doc.GetNext(ref exceptionEdit)) {
                bool hasNext;
                do {
                    // The next entry is fetched before the current one may be removed, so the walk
                    // can go on after the removal.
                    hasNext = this.Doc.GetNext(exceptionEdit, out exceptionNext);

                    if (exceptionEdit.ExceptionName.Length == 0)
                        this.Doc.Remove(exceptionEdit);

                    if (hasNext) {
                        ((XactDoc)exceptionEdit).CloneReferenceFrom(exceptionNext);
                    }
                } while (hasNext);
            }
        }
    }
}
