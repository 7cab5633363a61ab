using System;
using Core.Sys;
using Core.Sys.XactDocs;
using Core.Sys.PCL.DataFoundation;
using Core.Sys.ScaledXML;

namespace Ixrerio.Data.XV.XVDocs {
    /// <summary>
    /// Year built definitions document.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class XVYearBuiltsDoc : XactDoc {
        static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_YEAR_BUILTS");

        /// <summary>
        /// The xml schema tag name that identifies this class as representing markup in XactXML.
        /// </summary>
        protected override XMLTag EleTag {
            get { return TAG_NAME; }
        }

        /// <summary>
        /// Creates and returns a new instance of <see cref="XVYearBuiltsDoc"/>.
        /// </summary>
        public XVYearBuiltsDoc() : base(TAG_NAME) {
        }

        /// <summary>
        /// Creates and returns a new instance of <see cref="XVYearBuiltsDoc"/> taking values
        /// from the specified instance.
        /// </summary>
        /// <param name="peer"><see cref="XVYearBuiltsDoc"/> to get values from.</param>
        public XVYearBuiltsDoc(XVYearBuiltsDoc peer) : base(peer) {
        }

        /// <summary>
        /// Creates and returns a new instance of <see cref="XVYearBuiltsDoc"/> with the
        /// specified parent.
        /// </summary>
        /// <param name="parent">Parent <see cref="XactDoc"/> object.</param>
        public XVYearBuiltsDoc(XactDoc parent) : base(parent, TAG_NAME) {
        }

        /// <summary>
        /// Assigns the speceifed instance to this instance.
        /// </summary>
        /// <param name="peer"><see cref="XVYearBuiltsDoc"/> object to assign.</param>
        public new void Assign(XVYearBuiltsDoc peer) {
            base.Assign(peer);
        }

        /// <summary>
        /// Adds an <see cref="XVYearBuiltDoc"/> to this year builts document.
        /// </summary>
        /// <param name="xvYearBuiltDoc"><see cref="XVYearBuiltDoc"/> instance to add.</param>
        public void Add(XVYearBuiltDoc xvYearBuiltDoc) {
            // Scratch cursor that walks the existing children. The incoming entry is linked into
            // the list itself, not copied into this object.
            XVYearBuiltDoc doc = new XVYearBuiltDoc();
            int year = xvYearBuiltDoc.YearBuilt;
            if (GetFirstChild(doc)) {
                do {
                    int docYear = doc.YearBuilt;
                    // Children are kept in ascending YearBuilt order. The walk stops at the first
                    // child whose year is equal or greater, so the list stays sorted without a
                    // full scan.
                    int result = docYear.CompareTo(year);
                    if (result == 0) {
                        // When the year matches, the new entry is inserted first and the old one
                        // removed second. The replacement then takes the old entry's exact
                        // position, and at most one child per year remains. For example, adding
                        // 1990 to [1980, 1990, 2000] yields [1980, new 1990, 2000].
                        AddChildBefore(doc, xvYearBuiltDoc);
                        RemoveChild(doc, null);
                        return;
                    }

                    // The first child with a later year marks the insertion point. Adding 1985 to
                    // [1980, 1990] places it before 1990.
                    if (result > 0) {
                        AddChildBefore(doc, xvYearBuiltDoc);
                        return;
                    }
                } while (GetNextChild(doc, doc));
            }

            // Reached when the list is empty or every existing year is earlier than the new one,
            // so the entry belongs at the end.
            AppendChild(xvYearBuiltDoc);
        }

        /// <summary>
        /// Removes the <see cref="XVYearBuiltDoc"/> with a YearBuilt value of the one specified.
        /// </summary>
        /// <param name="yearBuilt">The YearBuilt value of the <see cref="XVYearBuiltDoc"/> 
        /// that will be removed.</param>
        public void Remove(int yearBuilt) {
            XVYearBuiltDoc doc = new XVYearBuiltDoc();
            // If no entry has the given year, nothing happens.
            if (Get(yearBuilt, doc)) {
                Remove(doc);
            }
        }

        /// <summary>
        /// Removes the <see cref="XVYearBuiltDoc"/> from this document.
        /// </summary>
        /// <param name="doc"><see cref="XVYearBuiltDoc"/> instance to remove.</param>
        public void Remove(XVYearBuiltDoc doc) {
            RemoveChild(doc, null);
        }

        /// <summary>
        /// Gets the <see cref="XVYearBuiltDoc"/> document with a YearBuilt value of the one specified.
        /// </summary>
        /// <param name="yearBuilt">YearBuilt value of the <see cref="XVYearBuiltDoc"/>
        /// to get.</param>
        /// <param name="doc"><see cref="XVYearBuiltDoc"/> instance to stuff the value into.</param>
        /// <returns>True if doc is non-null and a valid <see cref="XVYearBuiltDoc"/> was found,
        /// false otherwise.</returns>
        public bool Get(int yearBuilt, XVYearBuiltDoc doc) {
            if (GetFirst(doc)) {
                do {
                    int docYear = doc.YearBuilt;
                    // This relies on the ascending order that Add keeps. Entries added by any
                    // other means could be missed by this early-exit search.
                    int result = docYear.CompareTo(yearBuilt);
                    if (result == 0) {
                        return true;
                    }

                    // Once a later year is seen, the year cannot appear further on, so the search
                    // stops early.
                    if (result > 0) {
                        // On a miss, doc is reset so the caller never gets a partly positioned
                        // cursor that looks like a hit. The reset also happens after running off
                        // the end of the list.
                        doc.ResetDoc();
                        return false;
                    }
                } while (GetNext(doc, doc));
                // The whole list was walked without finding a match. The cursor is cleared before
                // returning false.
                doc.ResetDoc();
            }

            return false;
        }

        /// <summary>
        /// Gets the nth <see cref="XVYearBuiltDoc"/> document from this document.
        /// </summary>
        /// <param name="n">Which <see cref="XVYearBuiltDoc"/> to get.</param>
        /// <param name="doc"><see cref="XVYearBuiltDoc"/> instance to stuff value into.</param>
        /// <returns>True if doc provided is non-null and the <see cref="XVYearBuiltDoc"/> document
        /// was found, false otherwise.</returns>
        public bool GetNth(int n, XVYearBuiltDoc doc) {
            // This counts positions, not years. With [1980, 1990], the entry returned for position
            // 1 depends on the base class's indexing.
            return GetNthChild(n, doc);
        }

        /// <summary>
        /// Gets the first <see cref="XVYearBuiltDoc"/> document in this document.
        /// </summary>
        /// <param name="doc"><see cref="XVYearBuiltDoc"/> instance to stuff value into.</param>
        /// <returns>True if the doc provided is non-null and the <see cref="XVYearBuiltDoc"/> was found,
        /// false otherwise.</returns>
        public bool GetFirst(XVYearBuiltDoc doc) {
            return GetFirstChild(doc);
        }

        /// <summary>
        /// Gets the next <see cref="XVYearBuiltDoc"/> document in this document.
        /// </summary>
        /// <param name="doc"><see cref="XVYearBuiltDoc"/> that defines position in 
        /// iterating collection of documents in this document.</param>
        /// <param name="nextDoc"><see cref="XVYearBuiltDoc"/> instance to stuff value into.</param>
        /// <returns>True if doc and nextDoc are non-null and the <see cref="XVYearBuiltDoc"/> was found,
        /// false otherwise.</returns>
        public bool GetNext(XVYearBuiltDoc doc, XVYearBuiltDoc nextDoc) {
            return GetNextChild(doc, nextDoc);
        }

        /// <summary>
        /// Gets the prev <see cref="XVYearBuiltDoc"/> document in this document.
        /// </summary>
        /// <param name="doc"><see cref="XVYearBuiltDoc"/> that defines position in 
        /// iterating collection of documents in this document.</param>
        /// <param name="prevDoc"><see cref="XVYearBuiltDoc"/> instance to stuff value into.</param>
        /// <returns>True if doc and prevDoc are non-null and the <see cref="XVYearBuiltDoc"/> was found,
        /// false otherwise.</returns>
        public bool GetPrev(XVYearBuiltDoc doc, XVYearBuiltDoc prevDoc) {
            return GetPrevChild(doc, prevDoc);
        }

        /// <summary>
        /// Gets the count of <see cref="XVYearBuiltDoc"/> objects in this document.
        /// </summary>
        public int Count { get { return GetChildCount(); } }
    }
}
