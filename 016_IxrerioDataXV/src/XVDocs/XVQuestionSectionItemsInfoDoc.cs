/*
 * Abstract ordered collection of question-section items kept as child elements of one XML element.
 * The traversal methods wrap the XactDoc child calls and fill an item object that the caller
 * supplies. The lookups walk the children from first to last, passing the same object as both
 * current and next, so a single cursor is advanced in place. Subclasses choose the concrete item
 * type by implementing CreateItemInfoDoc, and the tag-based lookups use it to obtain their cursor.
 */
using System.Collections.Generic;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.XV.XVDocs
{
    public abstract class XVQuestionSectionItemsInfoDoc : XactDoc
    {
        protected XVQuestionSectionItemsInfoDoc()
            : base(TAG_NAME)
        {
        }

        protected XVQuestionSectionItemsInfoDoc(XMLTag tag)
            : base(tag)
        {
        }

        protected XVQuestionSectionItemsInfoDoc([NotNull] XVQuestionSectionItemsInfoDoc peer)
            : base(peer)
        {
        }

        protected XVQuestionSectionItemsInfoDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        protected XVQuestionSectionItemsInfoDoc([NotNull] XactDoc parent, XMLTag tag)
            : base(parent, tag)
        {
        }

        protected override XMLTag EleTag
        {
            get { return (TAG_NAME); }
        }

        /// <summary>
        /// Factory for an empty cursor of the concrete item type. GetSectionItemPercent and
        /// GetSectionTotalPercent depend on it, because they have no caller-supplied item.
        /// </summary>
        [NotNull]
        public abstract XVQuestionSectionItemInfoDoc CreateItemInfoDoc();

        public void Add([NotNull] XVQuestionSectionItemInfoDoc doc)
        {
            base.AppendChild(doc);
        }

        public int GetCount()
        {
            return (base.GetChildCount());
        }

        public bool GetFirst([NotNull] XVQuestionSectionItemInfoDoc doc)
        {
            return (base.GetFirstChild(doc));
        }

        public bool GetNext([NotNull] XVQuestionSectionItemInfoDoc doc, [NotNull] XVQuestionSectionItemInfoDoc nextDoc)
        {
            return (base.GetNextChild(doc, nextDoc));
        }

        public bool GetNth(int n, [NotNull] XVQuestionSectionItemInfoDoc doc)
        {
            return (base.GetNthChild(n, doc));
        }

        public bool GetPrev([NotNull] XVQuestionSectionItemInfoDoc doc, [NotNull] XVQuestionSectionItemInfoDoc prevDoc)
        {
            return (base.GetPrevChild(doc, prevDoc));
        }

        public void Remove(XVQuestionSectionItemInfoDoc doc)
        {
            RemoveChild(doc);
        }

        public void RemoveAll()
        {
            RemoveAllChildren();
        }

        /// <summary>
        /// Linear scan from the first child. On true, doc is left on the first item whose Desc
        /// equals itemDesc exactly, so with duplicate descriptions the earliest wins. An empty
        /// collection returns false without comparing anything.
        /// </summary>
        public bool GetItemByDesc(string itemDesc, [NotNull] XVQuestionSectionItemInfoDoc doc)
        {
            if (GetFirst(doc))
            {
                do
                {
                    if (doc.Desc == itemDesc)
                    {
                        return (true);
                    }
                } while (GetNext(doc, doc));
            }

            return (false);
        }

        /// <summary>
        /// Returns the Percent of the first item whose Tag equals itemTag. It returns 0 when the
        /// collection is empty or nothing matches, so a missing tag cannot be told apart from an
        /// item stored with 0 percent.
        /// </summary>
        public double GetSectionItemPercent(string itemTag)
        {
            XVQuestionSectionItemInfoDoc item = CreateItemInfoDoc();
            if (GetFirst(item))
            {
                do
                {
                    if (item.Tag == itemTag)
                    {
                        return (item.Percent);
                    }
                } while (GetNext(item, item));
            }
            return (0);
        }

        /// <summary>
        /// Sums Percent over the items whose Tag is not in countTags; a tag found in the list
        /// excludes its item. Example: items A=30, B=20, C=50 with countTags [B] give 30 + 50 = 80.
        /// An empty list sums every item, an empty collection gives 0, and duplicates in countTags
        /// do not change the result.
        /// </summary>
        public double GetSectionTotalPercent([NotNull] List<string> countTags)
        {
            double totalPercent = 0;

            XVQuestionSectionItemInfoDoc item = CreateItemInfoDoc();
            if (GetFirst(item))
            {
                // Read once outside the loop, since the list is not changed while iterating.
                int count = countTags.Count;
                do
                {
                    // Each item starts as included and flips to excluded on the first matching
                    // tag, after which the inner search stops.
                    bool countBlock = true;
                    string itemTag = item.Tag;
                    for (int index = 0; index < count; index++)
                    {
                        string countTag = countTags[index];
                        if (itemTag == countTag)
                        {
                            countBlock = false;
                            break;
                        }
                    }

                    if (countBlock)
                    {
                        totalPercent += item.Percent;
                    }
                }
                while (GetNext(item, item));
            }
            return (totalPercent);
        }

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_QUESTION_SECTION_ITEMS_INFO");
    }
}
