/*
 * Wraps the ITEM_TYPES element that holds JewelryDataItemDoc children, with add, remove, count and
 * GetFirst/GetNext iteration. The two lookup methods walk the children in order and return a list
 * attribute from the first item whose EnumValue matches. They give null and false when no item
 * matches.
 */
using System;
using Core.Sys;

namespace Core.Data
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class JewelryDataItemsDoc : XactDoc
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag(@"ITEM_TYPES");
        public JewelryDataItemsDoc() : base(TAG_NAME) {}

        public JewelryDataItemsDoc(JewelryDataItemsDoc peer) : base(peer) {}

        public JewelryDataItemsDoc(XactDoc parent) : base(parent, TAG_NAME) {}

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        public void Assign(JewelryDataItemsDoc peer)
        {
            base.Assign(peer);
        }

        public void Add(JewelryDataItemDoc doc)
        {
            AppendChild(doc);
        }

        public void Remove(JewelryDataItemDoc doc)
        {
            RemoveChild(doc);
        }

        public bool GetFirst(JewelryDataItemDoc doc)
        {
            return GetFirstChild(doc);
        }

        /// <summary>
        /// The supplied doc is only the starting point; a newly allocated doc receives the next
        /// child. nextDoc is null once GetNextChild reports that no sibling follows.
        /// </summary>
        public bool GetNext(JewelryDataItemDoc doc, out JewelryDataItemDoc nextDoc)
        {
            JewelryDataItemDoc newDoc = new JewelryDataItemDoc();
            if (GetNextChild(doc, newDoc))
            {
                nextDoc = newDoc;
                return true;
            }

            nextDoc = null;
            return false;
        }

        public int Count
        {
            get { return GetChildCount(); }
        }

        /// <summary>
        /// The match uses String.Compare, which is culture-sensitive and case-sensitive. The first
        /// matching child wins, so a duplicate enum value hides the later entries. On a miss
        /// requiredQuestions is null, not an empty array.
        /// </summary>
        public bool GetRequiredQuestionsForType(string jewelryType, out string[] requiredQuestions)
        {
            JewelryDataItemDoc jewelryTempDoc = new JewelryDataItemDoc();        
            if(GetFirst(jewelryTempDoc))
            {
                do
                {
                    if (String.Compare(jewelryType, jewelryTempDoc.EnumValue) == 0) //compare enum value with jewelry type
                    {
                        requiredQuestions = jewelryTempDoc.RequiredQuestions;
                        return true;
                    }
                } while (GetNext(jewelryTempDoc, out jewelryTempDoc));
            }

            requiredQuestions = null;
            return false;
        }

        /// <summary>
        /// Walks the children the same way as GetRequiredQuestionsForType, returning the
        /// MetalStyles of the first match, or null with false.
        /// </summary>
        public bool GetMetalStylesForType(string jewelryType, out string[] metalStyles)
        {
            JewelryDataItemDoc jewelryTempDoc = new JewelryDataItemDoc();
            if(GetFirst(jewelryTempDoc))
            {
                do
                {
                    if (String.Compare(jewelryType, jewelryTempDoc.EnumValue) == 0) //compare enum value with jewelry type
                    {
                        metalStyles = jewelryTempDoc.MetalStyles;
                        return true;
                    }
                } while (GetNext(jewelryTempDoc, out jewelryTempDoc));
            }
            metalStyles = null;
            return false;
        }
    }
}
