/*
 * Holds question groups as child elements in ascending ID order, with at most one group per ID as
 * long as every insert goes through Add. Each walk starts from GetFirst and moves on with a
 * next-child call. Every wrapper is created empty and filled by the base child lookup, so a null
 * out value means the list ran out. Lookups by ID scan the list linearly.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
    [SchemaElement(AsContainerInSchemaFor = "Ixrerio.Data.ProjDoc.QrDataQuestionGroupDoc")]
    public partial class QrDataQuestionGroupsDoc : XactDoc
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("QUESTION_GROUPS");

        public QrDataQuestionGroupsDoc() : base(TAG_NAME) { }

        public QrDataQuestionGroupsDoc(QrDataQuestionGroupsDoc peer) : base(peer) { }

        public QrDataQuestionGroupsDoc(XactDoc parent) : base(parent, TAG_NAME) { }

        protected override XMLTag EleTag { get { return TAG_NAME; } }

        public void Assign(QrDataQuestionGroupsDoc peer) { base.Assign(peer); }

        /// <summary>
        /// Walks the children in order and stops at the first one whose ID is equal or greater.
        /// Example: with IDs 2, 5, 9, a new ID 5 replaces the existing 5 in place, a new ID 7 goes
        /// before 9, and a new ID 12 matches nothing and is appended. Ascending order holds only if
        /// the list was already sorted.
        /// </summary>
        public void Add(QrDataQuestionGroupDoc questionGroupDoc)
        {
            QrDataQuestionGroupDoc aDoc;
            int id = questionGroupDoc.ID;
            if (GetFirst(out aDoc))
            {
                do
                {
                    int aDocID = aDoc.ID;
                    if (aDocID == id)
                    {
                        // re-assign
                        AddChildBefore(aDoc, questionGroupDoc);
                        RemoveChild(aDoc);
                        return;
                    }
                    if (aDocID > id)
                    {
                        AddChildBefore(aDoc, questionGroupDoc);
                        return;
                    }
                } while (GetNextChild(aDoc, aDoc));
            }
            AppendChild(questionGroupDoc);
        }

        public void Remove(QrDataQuestionGroupDoc doc) { RemoveChild(doc); }

        /// <summary>
        /// Removes only the first group with a matching ID and does nothing when none matches.
        /// </summary>
        public void Remove(int id)
        {
            QrDataQuestionGroupDoc aDoc;
            if (GetFirst(out aDoc))
            {
                do
                {
                    if (aDoc.ID == id)
                    {
                        RemoveChild(aDoc);
                        break;
                    }
                } while (GetNextChild(aDoc, aDoc));
            }
        }

        public bool GetFirst(out QrDataQuestionGroupDoc doc)
        {
            QrDataQuestionGroupDoc firstDoc = new QrDataQuestionGroupDoc();
            if (GetFirstChild(firstDoc))
            {
                doc = firstDoc;
                return true;
            }
            doc = null;
            return false;
        }

        public bool GetNext(QrDataQuestionGroupDoc doc, out QrDataQuestionGroupDoc nextDoc)
        {
            QrDataQuestionGroupDoc next = new QrDataQuestionGroupDoc();
            if (GetNextChild(doc, next))
            {
                nextDoc = next;
                return true;
            }
            nextDoc = null;
            return false;
        }

        /// <summary>
        /// Overwrites the caller's variable with the next wrapper, or with null at the end, which
        /// ends the do/while loops below.
        /// </summary>
        public bool GetNext(ref QrDataQuestionGroupDoc doc) { return GetNext(doc, out doc); }

        public bool GetLast(out QrDataQuestionGroupDoc doc)
        {
            QrDataQuestionGroupDoc last = new QrDataQuestionGroupDoc();
            if (GetLastChild(last))
            {
                doc = last;
                return true;
            }
            doc = null;
            return false;
        }

        public bool GetPrev(QrDataQuestionGroupDoc doc, out QrDataQuestionGroupDoc prevDoc)
        {
            QrDataQuestionGroupDoc prev = new QrDataQuestionGroupDoc();
            if (GetPrevChild(doc, prev))
            {
                prevDoc = prev;
                return true;
            }
            prevDoc = null;
            return false;
        }

        public bool GetPrev(ref QrDataQuestionGroupDoc doc) { return GetPrev(doc, out doc); }

        public bool IDExists(int id)
        {
            QrDataQuestionGroupDoc aDoc;
            if (GetFirst(out aDoc))
            {
                do
                {
                    if (aDoc.ID == id)
                        return true;
                } while (GetNext(ref aDoc));
            }
            return false;
        }

        /// <summary>
        /// Returns an empty string, not null, when no group has the ID, so a caller cannot tell a
        /// missing group from one with empty notes.
        /// </summary>
        public string GetNotesByID(int id)
        {
            QrDataQuestionGroupDoc aDoc;
            if (GetFirst(out aDoc))
            {
                do
                {
                    if (aDoc.ID == id)
                        return aDoc.Notes;
                } while (GetNext(ref aDoc));
            }
            return string.Empty;
        }
    }
}
