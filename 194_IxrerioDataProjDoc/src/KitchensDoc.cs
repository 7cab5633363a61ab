/*
 * Holds KitchenItemDoc children under the as-built kitchens element and gives typed access to
 * them. The navigation methods each create a new KitchenItemDoc, ask the base to fill it from a
 * child, and return it, or return null if the base reports failure. Get walks the children from
 * first to last with GetFirst and GetNext and matches on Tag. Both Remove overloads end in the
 * base RemoveChild.
 */
using Core.Sys;
using Ixrerio.Data.SystemDoc;
using Core.Data;

namespace Ixrerio.Data.ProjDoc
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class KitchensDoc : XactDoc
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_AS_BUILT_KITCHENS");
        public KitchensDoc()
            : base(TAG_NAME)
        {
        }

        public KitchensDoc(KitchensDoc peer)
            : base(peer)
        {
        }

        public KitchensDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        /// <summary>
        /// Appends the given document as the last child, with no check for a duplicate Tag. If two
        /// kitchens share a tag, Get finds only the first one.
        /// </summary>
        public void Add(KitchenItemDoc doc)
        {
            AppendChild(doc);
        }

        public int GetCount()
        {
            return GetChildCount();
        }

        /// <summary>
        /// A new wrapper is created on every call. When false is returned, doc is set to null.
        /// </summary>
        public bool GetFirst(out KitchenItemDoc doc)
        {
            KitchenItemDoc doc1 = new KitchenItemDoc();

            if (GetFirstChild(doc1))
            {
                doc = doc1;

                return true;
            }

            doc = null;
            return false;
        }

        /// <summary>
        /// Uses doc as the position to move from and fills a new wrapper for the following child.
        /// Returns false, with nextDoc set to null, once no next child exists.
        /// </summary>
        public bool GetNext(KitchenItemDoc doc, out KitchenItemDoc nextDoc)
        {
            KitchenItemDoc doc1 = new KitchenItemDoc();

            if (GetNextChild(doc, doc1))
            {
                nextDoc = doc1;

                return true;
            }

            nextDoc = null;
            return false;
        }

        /// <summary>
        /// Passes n to the base GetNthChild unchanged. The valid range is whatever that method
        /// accepts, and a failed lookup gives null and false.
        /// </summary>
        public bool GetNth(int n, out KitchenItemDoc doc)
        {
            KitchenItemDoc doc1 = new KitchenItemDoc();

            if (GetNthChild(n, doc1))
            {
                doc = doc1;

                return true;
            }

            doc = null;
            return false;
        }

        /// <summary>
        /// Mirror of GetNext that moves toward the first child.
        /// </summary>
        public bool GetPrev(KitchenItemDoc doc, out KitchenItemDoc prevDoc)
        {
            KitchenItemDoc doc1 = new KitchenItemDoc();

            if (GetPrevChild(doc, doc1))
            {
                prevDoc = doc1;

                return true;
            }

            prevDoc = null;
            return false;
        }

        /// <summary>
        /// Runs a linear scan in child order and returns the first kitchen whose Tag equals
        /// kitchenTag. C# string == is ordinal and case-sensitive, so "Main" and "main" do not
        /// match. An empty collection returns false at once.
        /// </summary>
        public bool Get(string kitchenTag, out KitchenItemDoc doc)
        {
            //we are using the tag to match with existing kitchen doc 
            //we have been unique about our tags
            KitchenItemDoc kitchenDoc;

            if (GetFirst(out kitchenDoc))
            {
                do
                {
                    // In the loop condition, GetNext reads the current kitchenDoc before its out
                    // argument replaces it, so the walk moves forward one child per pass.
                    string tag = kitchenDoc.Tag;

                    if (tag == kitchenTag)
                    {
                        doc = kitchenDoc;

                        return true;
                    }
                } while (GetNext(kitchenDoc, out kitchenDoc));
            }

            doc = null;

            return false;
        }

        /// <summary>
        /// Passes null as the second argument to the base RemoveChild.
        /// </summary>
        public void Remove(KitchenItemDoc doc)
        {
            RemoveChild(doc, null);
        }

        /// <summary>
        /// Does nothing when no kitchen has this tag. Otherwise it removes only the first match Get
        /// finds.
        /// </summary>
        public void Remove(string kitchenTag)
        {
            KitchenItemDoc doc;

            if (Get(kitchenTag, out doc))
            {
                Remove(doc);
            }
        }

        /// <summary>
        /// Clears every kitchen child through the base in one call.
        /// </summary>
        public void RemoveAll()
        {
            RemoveAllChildren();
        }

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }
    }
}
