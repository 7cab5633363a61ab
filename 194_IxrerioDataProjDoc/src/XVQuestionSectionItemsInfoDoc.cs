using System.Collections.Generic;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
   /// <summary>
   /// Base for a list of question section items. CreateItemInfoDoc supplies a cursor of the
   /// matching item type.
   /// </summary>
   public abstract class XVQuestionSectionItemsInfoDoc : XactDoc
   {
      [ NotNull ]
      public abstract XVQuestionSectionItemInfoDoc CreateItemInfoDoc();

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

      // This is for the inherited class which will support another TAG_NAME
      protected XVQuestionSectionItemsInfoDoc( [NotNull] XactDoc parent, XMLTag tag )
         : base( parent, tag )
      {
      }

        /// <summary>
        /// Appends an item info doc to the end of the collection
        /// </summary>
        /// <param name="doc"> Item info doc to append</param>
        public void Add([NotNull] XVQuestionSectionItemInfoDoc doc)
        {
            // Items are kept in insertion order with no duplicate check.
            AppendChild(doc);
        }

        /// <summary>
        /// Returns item info doc count
        /// </summary>
        /// <returns>Item info doc count</returns>
        public int GetCount()
        {
            return GetChildCount();
        }


        
        /// <summary>
        /// Returns first item in the collection
        /// </summary>
        /// <param name="doc">An item info base class</param>
        /// <returns>True if there is a first item, otherwise false</returns>
        public bool GetFirst([NotNull] XVQuestionSectionItemInfoDoc doc)
        {
            return GetFirstChild(doc);
        }

        /// <summary>
        /// Get next item in the collection
        /// </summary>
        /// <param name="doc">The current item</param>
        /// <param name="nextDoc">The next item</param>
        /// <returns>True if there is a next item, otherwise false</returns>
        public bool GetNext([NotNull] XVQuestionSectionItemInfoDoc doc, [NotNull] XVQuestionSectionItemInfoDoc nextDoc)
        {
            return GetNextChild(doc, nextDoc);
        }

        /// <summary>
        /// Gets nth item info doc
        /// </summary>
        /// <param name="n">Index into collection</param>
        /// <param name="doc">Doc to get nth document into</param>
        /// <returns>True if there was an item, otherwise false</returns>
        public bool GetNth( int n, [NotNull] XVQuestionSectionItemInfoDoc doc )
        {
            return GetNthChild( n, doc );
        }

        /// <summary>
        /// Gets previous item in collection
        /// </summary>
        /// <param name="doc">The current item</param>
        /// <param name="prevDoc">The previous item</param>
        /// <returns>True if there is a previous item, otherwise false</returns>
        public bool GetPrev([NotNull] XVQuestionSectionItemInfoDoc doc, [NotNull] XVQuestionSectionItemInfoDoc prevDoc)
        {
            return GetPrevChild(doc, prevDoc);
        }


        /// <summary>
        /// Removes an item info doc from the collection
        /// </summary>
        /// <param name="doc"> Item info doc to remove</param>
        public void Remove(XVQuestionSectionItemInfoDoc doc)
        {
            RemoveChild(doc);
        }

        /// <summary>
        /// Removes all items in the collection
        /// </summary>
        public void RemoveAll()
        {
            RemoveAllChildren();
        }

        /// <summary>
        /// Gets an item by item desc
        /// </summary>
        /// <param name="itemDesc">Desc of item info doc to locate</param>
        /// <param name="doc">Doc object updated if item is found</param>
        /// <returns>True if item found, otherwise false</returns>
        public bool GetItemByDesc(string itemDesc, [NotNull] XVQuestionSectionItemInfoDoc doc)
        {
            // The supplied doc is used as the cursor. On a false result it is left pointing at the
            // last item visited.
            if (GetFirst(doc))
            {
                do
                {
                    if (doc.Desc == itemDesc)
                    {
                        return true;
                    }
                } while (GetNext(doc, doc));
            }

            return false;
        }

        /// <summary>
        /// Get percent value for an item at any level in the collection
        /// </summary>
        /// <param name="itemTag">Tag for item whose percent is being asked for</param>
        /// <returns>Percent for the specified item</returns>
        public double GetSectionItemPercent(string itemTag)
        {
            XVQuestionSectionItemInfoDoc doc = CreateItemInfoDoc();

            if (GetFirst(doc))
            {
                do
                {
                    // The first item with a matching tag wins. If no tag matches, or the list is
                    // empty, the result is 0.
                    if (doc.Tag == itemTag)
                    {
                        return doc.Percent;
                    }
                } while (GetNext(doc, doc));
            }

            return 0;
        }


        /// <summary>
        /// Get total of percents where the item is not included in a tag exclusion list
        /// </summary>
        /// <param name="countTags">Strings of tags for items whose percents are not to be added
        /// into total percent</param>
        /// <returns>Sum of the percentages for the items not in the tag exclusion list</returns>
        public double GetSectionTotalPercent([NotNull] List<string> countTags)
        {
            // Despite the parameter name, countTags lists the tags to leave out. An empty list
            // sums every item.
            double sectionPercent = 0.0;
            XVQuestionSectionItemInfoDoc doc = CreateItemInfoDoc();

            if (GetFirst(doc))
            {
                int count = countTags.Count;
                do
                {
                    bool addPercent = true;
                    string itemTag = doc.Tag;

                    for (int i = 0; i < count; ++i)
                    {
                        string countTag = countTags[i];
                        // Tags are compared with ordinal string equality, so case matters.
                        if (itemTag == countTag)
                        {
                            addPercent = false;
                            break;
                        }
                    }

                    if (addPercent)
                    {
                        // The total is not capped and may go above 100.
                        sectionPercent += doc.Percent;
                    }
                } while (GetNext(doc, doc));
            }

            return sectionPercent;
        }

        /// <summary>
        /// A virtual function to return tag name of the object's
        /// element. This value must match the xml spec docs.
        /// </summary>
        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_QUESTION_SECTION_ITEMS_INFO");
    }
}
