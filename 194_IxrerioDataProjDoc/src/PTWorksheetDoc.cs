/*
 * Acts as a worksheet element whose children are PTHeaderDoc elements, and provides ways to
 * iterate them and to total values across them. Iteration is offered through GetFirst/GetNext,
 * IEnumerable and an indexer, and each binds a new PTHeaderDoc wrapper to a child position. The
 * sum methods walk every header and add up each header's own GetDataPiece result, rounding only
 * the final total. The non-empty search methods skip headers until one reports an item under the
 * given coverage, category, receipt and item-act filters. Item acts are found by a string ID made
 * of a prefix and the numeric ID.
 */
using Core.Sys;

using Core.Data;



namespace Ixrerio.Data.ProjDoc
{
    public partial class PTWorksheetDoc : XactDoc, System.Collections.IEnumerable, VelroFenDocGetFirst<PTHeaderDoc>
    {
        #region PTWorksheetDoc: General Members

        /// <summary>
        /// Element name used by the tag-taking constructors and by EleTag.
        /// </summary>
        static private readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PT_WORKSHEET");

        ////////////////////////////////////////////////
        override protected XMLTag EleTag
        {
            get
            {
                return TAG_NAME;
            }
        }

        #endregion General Members


        #region PTWorksheetDoc: Constructors

        ////////////////////////////////////////////////
        public PTWorksheetDoc()
            : base(TAG_NAME)
        { }


        ////////////////////////////////////////////////
        public PTWorksheetDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        { }


        ////////////////////////////////////////////////
        public PTWorksheetDoc([NotNull] PTWorksheetDoc peer)
            : base(peer)
        {
        }

        #endregion PTWorksheetDoc: Constructors



        #region PTWorksheetDoc: Get/Set methods

        ////////////////////////////////////////////////
        public void Add([NotNull] PTHeaderDoc headerDoc)
        {
            // Appends the header as the last child, so later iteration reaches it after the
            // existing headers.
            AppendChild(headerDoc);
        }


        ////////////////////////////////////////////////
        public void Remove(PTHeaderDoc doc)
        {
            RemoveChild(doc);
        }


        ////////////////////////////////////////////////
        public bool Get(int id, out PTItemActDoc doc)
        {
            // The ID string is PTItemActDoc.IDPrefix followed by the decimal digits of id, so id
            // 42 gives the prefix followed by "42". doc is always non-null on return, even when
            // the lookup fails, so test the boolean result rather than doc.
            string idString = PTItemActDoc.IDPrefix + id.ToString();
            doc = new PTItemActDoc();
            return GetDocFromID(idString, doc);
        }


        ////////////////////////////////////////////////
        /// <returns>returns false if there are none</returns>
        public bool GetFirst(out PTHeaderDoc doc)
        {
            // Each call returns a new wrapper; the out value is null and the result false when
            // there are no headers.
            PTHeaderDoc headerDoc = new PTHeaderDoc();

            if (GetFirstChild(headerDoc) == true)
            {
                doc = headerDoc;
                return true;
            }
            else
            {
                doc = null;
                return false;
            }
        }

        ////////////////////////////////////////////////
        /// <returns>returns false if there are no more</returns>
        public bool GetNext([NotNull] PTHeaderDoc doc, out PTHeaderDoc nextDoc)
        {
            // doc marks the current position; the next header is bound to a new wrapper.
            PTHeaderDoc headerDoc = new PTHeaderDoc();

            if (GetNextChild(doc, headerDoc) == true)
            {
                nextDoc = headerDoc;
                return true;
            }
            else
            {
                nextDoc = null;
                return false;
            }
        }

        ////////////////////////////////////////////////
        /// <returns>returns false if there are no more</returns>
        public bool GetNext(ref PTHeaderDoc doc)
        {
            // Reads header as the position before overwriting it; it becomes null after the last
            // header.
            return GetNext(doc, out doc);
        }


        ////////////////////////////////////////////////
        public bool GetFirstNonEmpty(
            out PTHeaderDoc header,
            [NotNull] CoverageIDList covIDList,
            KeyList categoryList,
            bool mustHaveReceipt,
            bool mustHaveItemAct)
        {
            // On success, header is left on the first header that has a matching item; the matched
            // item itself is discarded. On failure, header ends up null.
            if (GetFirst(out header))
            {
                do
                {
                    PTItemDoc itemDoc;
                    if (header.GetFirstNonEmpty(
                                out itemDoc, covIDList, categoryList, mustHaveReceipt, mustHaveItemAct))
                        return true;

                } while (GetNext(ref header));
            }

            return false;
        }

        ////////////////////////////////////////////////
        public bool GetNextNonEmpty(ref PTHeaderDoc header,
            [NotNull] CoverageIDList covIDList,
            KeyList categoryList,
            bool mustHaveReceipt,
            bool mustHaveItemAct)
        {
            // Starts from the header after the one passed in, so the current header is not tested
            // again; use it after GetFirstNonEmpty to walk through the matching headers.
            if (GetNext(ref header))
            {
                do
                {
                    PTItemDoc itemDoc;
                    if (header.GetFirstNonEmpty(
                                out itemDoc, covIDList, categoryList, mustHaveReceipt, mustHaveItemAct))
                        return true;

                } while (GetNext(ref header));
            }

            return false;
        }


        ////////////////////////////////////////////////////////////
        public int Count
        {
            // Counts all direct children through the base class, not only the matching headers.
            [SchemaMethod(ExcludeFromSchema = true)]
            get { return GetChildCount(); }
        }
        #endregion PTWorksheetDoc: Get/Set methods



        #region PTWorksheetDoc: Public Sum Methods

        //////////////////////////////////////////////////////
        internal double GetDataPiece(PTDataPiece dp, [NotNull] CoverageIDList covIDList)
        {
            // Forwards null for the category list, which the next overload passes on unchanged.
            return GetDataPiece(dp, covIDList, null);
        }


        //////////////////////////////////////////////////////
        internal double GetDataPiece(PTDataPiece dp, [NotNull] CoverageIDList covIDList, KeyList catList)
        {
            // Forwards null for the sub-limit list and passes catList through as given.
            return GetDataPiece(dp, covIDList, null, catList);
        }


        //////////////////////////////////////////////////////
        internal double GetDataPiece(PTDataPiece dp, [NotNull] CoverageIDList covIDList, SubLimitIDList subIDList, KeyList catList)
        {
            PTHeaderDoc headerDoc;
            // Each header's value is added unrounded and only the total is rounded to two places.
            // For example, 10.004 + 10.004 = 20.008 becomes 20.01, whereas rounding each header
            // first would give 20.00. An empty worksheet yields 0.
            double sum = 0;

            if (GetFirst(out headerDoc))
            {
                do
                {
                    sum += headerDoc.GetDataPiece(dp, covIDList, subIDList, catList);

                } while (GetNext(ref headerDoc));
            }

            return SysMath.Round(sum, 2);
        }

        //////////////////////////////////////////////////////
        internal double GetDataPiece(PTDataPiece dp, int covID, int subCovID)
        {
            PTHeaderDoc headerDoc;
            double sum = 0;

            if (GetFirst(out headerDoc))
            {
                do
                {
                    // Single coverage and sub-coverage variant; it sums and rounds like the
                    // list-based overload.
                    sum += headerDoc.GetDataPiece(dp, covID, subCovID);
                } while (GetNext(ref headerDoc));
            }

            return SysMath.Round(sum, 2);
        }

        //////////////////////////////////////////////////////
        internal bool CheckForNonZeroPiece(PTDataPiece dp, [NotNull] CoverageIDList covIDList)
        {
            PTHeaderDoc headerDoc;

            if (GetFirst(out headerDoc))
            {
                do
                {
                    // Stops at the first header that reports a non-zero piece; false means no
                    // header did, including when there are no headers.
                    if (headerDoc.CheckForNonZeroPiece(dp, covIDList))
                        return true;

                } while (GetNext(ref headerDoc));
            }

            return false;

        }

        //////////////////////////////////////////////////////
        internal static bool CheckForNonZeroPiece([NotNull] ProjectDoc projDoc, PTDataPiece dp,
            [NotNull] ItemActIDList itemActIDList)
        {
            PTItemActDoc itemActDoc;
            
            // Each ID is looked up through projDoc, and IDs that are not found or are marked
            // Deleted are skipped. CompareDoubles against 0 decides whether a value counts as
            // non-zero, and the first such item act returns true. An empty ID list returns false.
            foreach (int id in itemActIDList)
            {
                if (projDoc.Get(id, out itemActDoc) && !itemActDoc.Deleted)
                {
                    if (SysMath.CompareDoubles(itemActDoc.GetDataPiece(dp), 0) != 0)
                        return true;
                }
            }

            return false;
        }

        #endregion PTWorksheetDoc: Public Sum Methods

        #region PTWorksheetDoc: IEnumerable

        /////////////////////////////////////////////////////////
        /// <summary>
        /// Member of IEnumerable
        /// </summary>
        /// <returns>A new enumerator</returns>
        /// ///////////////////////////////////////////////////////
        public System.Collections.IEnumerator GetEnumerator()
        {
            // The enumerator yields PTHeaderDoc wrappers in child order, using the
            // GetFirst/GetNext pair that the generic interface requires.
            return new XactDocGetFirstNextEnumerator<PTHeaderDoc>(this);
        }

        #endregion

        #region PTWorksheetDoc: Indexed Gets

        /////////////////////////////////////////////////////////
        /// <summary>
        /// Indexed Get
        /// </summary>
        /// <param name="n">The index</param>
        /// <returns>The matching document, null if not found</returns>
        /// ///////////////////////////////////////////////////////
        public PTHeaderDoc this[int n]
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                PTHeaderDoc doc = new PTHeaderDoc();
                // Binds a new wrapper to the nth child; it returns null, not an exception, when
                // there is no such child.
                if (GetNthChild(n, doc))
                    return doc;
                else
                    return null;
            }
        }
        #endregion
    }
}
