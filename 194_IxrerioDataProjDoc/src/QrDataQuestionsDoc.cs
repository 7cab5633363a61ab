/*
 * Holds questions as child elements placed by their Order value, replacing any existing question
 * with the same ID. Add first looks the ID up anywhere in the list and swaps a match in place;
 * only new IDs are positioned by Order. Traversal follows the same GetFirst/next pattern as the
 * group container. GetCount(groupID) and GetByID are linear scans.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
    [SchemaElement(AsContainerInSchemaFor = "Ixrerio.Data.ProjDoc.QrDataQuestionDoc")]
    public partial class QrDataQuestionsDoc : XactDoc
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("QUESTIONS");

        public QrDataQuestionsDoc() : base(TAG_NAME) { }

        public QrDataQuestionsDoc(QrDataQuestionsDoc peer) : base(peer) { }

        public QrDataQuestionsDoc(XactDoc parent) : base(parent, TAG_NAME) { }

        protected override XMLTag EleTag { get { return TAG_NAME; } }

        /// <summary>
        /// Counts every child regardless of group; GetCount(groupID) counts one group only.
        /// </summary>
        public int Count
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get { return GetChildCount(); }
        }

        public void Assign(QrDataQuestionsDoc peer) { base.Assign(peer); }

        public void Add(QrDataQuestionDoc questionDoc)
        {
            QrDataQuestionDoc aDoc;
            int id = questionDoc.ID;
            int order = questionDoc.Order;
            QrDataQuestionDoc oldDoc;
            // A replacement keeps the old question's slot even when its Order changed, so the list
            // can fall out of Order sequence after an update.
            if (GetByID(id, out oldDoc))
            {
                // re-assign in the old position
                AddChildBefore(oldDoc, questionDoc);
                RemoveChild(oldDoc);
                return;
            }
            // Inserts before the first question with a strictly greater Order, so equal orders
            // land after those already present. Example: with orders 1, 3, 3, 5, a new order 3
            // goes between the second 3 and the 5, and a new order 6 is appended.
            if (GetFirst(out aDoc))
            {
                do
                {
                    int aDocOrder = aDoc.Order;
                    if (aDocOrder > order)
                    {
                        AddChildBefore(aDoc, questionDoc);
                        return;
                    }
                } while (GetNextChild(aDoc, aDoc));
            }
            AppendChild(questionDoc);
        }

        public void Remove(QrDataQuestionDoc doc) { RemoveChild(doc); }

        public bool GetFirst(out QrDataQuestionDoc doc)
        {
            QrDataQuestionDoc firstDoc = new QrDataQuestionDoc();
            if (GetFirstChild(firstDoc))
            {
                doc = firstDoc;
                return true;
            }
            doc = null;
            return false;
        }

        public bool GetNext(QrDataQuestionDoc doc, out QrDataQuestionDoc nextDoc)
        {
            QrDataQuestionDoc next = new QrDataQuestionDoc();
            if (GetNextChild(doc, next))
            {
                nextDoc = next;
                return true;
            }
            nextDoc = null;
            return false;
        }

        /// <summary>
        /// Replaces the caller's variable with the next wrapper, or with null at the end, which
        /// ends the scans below.
        /// </summary>
        public bool GetNext(ref QrDataQuestionDoc doc) { return GetNext(doc, out doc); }

        public bool GetLast(out QrDataQuestionDoc doc)
        {
            QrDataQuestionDoc last = new QrDataQuestionDoc();
            if (GetLastChild(last))
            {
                doc = last;
                return true;
            }
            doc = null;
            return false;
        }

        public bool GetPrev(QrDataQuestionDoc doc, out QrDataQuestionDoc prevDoc)
        {
            QrDataQuestionDoc prev = new QrDataQuestionDoc();
            if (GetPrevChild(doc, prev))
            {
                prevDoc = prev;
                return true;
            }
            prevDoc = null;
            return false;
        }

        public bool GetPrev(ref QrDataQuestionDoc doc) { return GetPrev(doc, out doc); }

        /// <summary>
        /// Compares each question's Group with groupID, so a group with no questions, or an unknown
        /// ID, gives 0.
        /// </summary>
        public int GetCount(int groupID)
        {
            int count = 0;
            QrDataQuestionDoc aDoc;
            if (GetFirst(out aDoc))
            {
                do
                {
                    if (groupID == aDoc.Group)
                        ++count;
                } while (GetNext(ref aDoc));
            }
            return count;
        }

        /// <summary>
        /// Returns the first question with the ID in document order; the out value is null when
        /// none matches.
        /// </summary>
        public bool GetByID(int id, out QrDataQuestionDoc questionDoc)
        {
            QrDataQuestionDoc aDoc;
            if (GetFirst(out aDoc))
            {
                do
                {
                    if (aDoc.ID == id)
                    {
                        questionDoc = aDoc;
                        return true;
                    }
                } while (GetNext(ref aDoc));
            }
            questionDoc = null;
            return false;
        }
    }
}
