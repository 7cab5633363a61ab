using System;
using System.Collections.Generic;

namespace Core.Sys
{
    public abstract class ScaledXMLVisitor
    {
        public abstract void VisitObject(ScaledXML.Element pElem);
        public void VisitChildren([NotNull] ScaledXML.Element pElem)
        {
            // Only direct children are walked here. Deeper levels are reached only if an override
            // of VisitObject calls back into VisitChildren.
            ScaledXML.Element pSib = pElem.FirstChild;
            while (pSib != null)
            {
                VisitObject(pSib);
                pSib = pSib.NextSib;
            }
        }
    }
    /// <summary>
    /// Count the elements in our document
    /// </summary>
    public class ScaledXMLCountVisitor : ScaledXMLVisitor
    {
        private int _count = 0;

        public override void VisitObject([NotNull] ScaledXML.Element pElem)
        {
            // The element passed in is counted along with all its descendants, so the total
            // includes the starting element.
            _count++;
            VisitChildren(pElem);
        }

        /// <summary>
        /// Return the count of the elements
        /// </summary>
        public int GetCount()
        {
            return _count;
        }
    }
    /// <summary>
    /// Index through the XML tree and pull out all the named elements.
    /// </summary>
    public class ScaledXMLNameVisitor : ScaledXMLVisitor
    {
        public ScaledXMLNameVisitor(string tagName)
        {
            _tagName = tagName;
            // By default, the children of the first match are not searched.
            _maxElements = 1;
        }
        /// <summary>
        /// Class that looks for given tag name under this elements children
        /// </summary>
        /// <param name="tagName">The tag name to search for</param>
        /// <param name="maxElements">Once this many matches are found, the children of further matches are not searched</param>
        public ScaledXMLNameVisitor(string tagName, int maxElements)
        {
            _tagName = tagName;
            _maxElements = maxElements;
        }
        // Return the first element
        public ScaledXML.Element GetFirstElement()
        {
            _index = 0;
            if (_size > _index)
                return _pElems[_index];

            return null;
        }
        // Return the next element
        public ScaledXML.Element GetNextElement()
        {
            // Each call advances the index even past the end. Once exhausted it keeps returning
            // null until GetFirstElement resets it.
            _index++;
            if (_size > _index)
                return _pElems[_index];

            return null;
        }
        // Return the total number of elements found matching tagName
        public int GetSize()
        {
            return _size;
        }
        public ScaledXML.Element GetElement(int index)
        {
            if (index < _size && index >= 0)
            {
                return _pElems[index];
            }
            return null;
        }
        public override void VisitObject([NotNull] ScaledXML.Element pElem)
        {
            if (_tagName == pElem.Name)
            {
                _size++;
                _pElems.Add(pElem);
                // The limit only stops descent below a match, and sibling branches are still
                // visited. With the default limit of 1, two matching siblings are both collected.
                if (_size >= _maxElements)
                    return;
            }

            VisitChildren(pElem);
        }
        /// <summary>
        /// Let's store off all matching elements
        /// </summary>
        List<ScaledXML.Element> _pElems = new List<ScaledXML.Element>();
        /// <summary>
        /// Where to return from GetFirstElement/GetNextElement calls
        /// </summary>   
        int _index;
        /// <summary>
        /// Let's keep a copy of _pElems size
        /// </summary>  
        int _size;
        /// <summary>
        /// Let's look for this tag
        /// </summary>
        string _tagName = "";
        /// <summary>
        /// Once this many matches are found, the children of further matches are not visited
        /// </summary>
        int _maxElements = 0;
    };

    public class SnapShotsDoc : XactDocContainer<SnapShotDoc>
    {
        static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("SnapShots");
        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }
        public SnapShotsDoc()
            : base(TAG_ID)
        {
        }

        public SnapShotsDoc(SnapShotsDoc peer)
            : base(peer)
        {
        }

        public SnapShotsDoc(XactDoc parent)
            : base(parent, TAG_ID)
        {
        }

        /// <summary>
        /// Compare the last two snapshot docs. 
        /// </summary>
        /// <param name="results">Returns a string description of what's changed</param>
        /// <returns>Returns false if there are fewer than two docs, otherwise the result of
        /// comparing the last doc with the one before it</returns>
        public bool Compare(out string results, out bool newAttributesNotFoundInOld, out bool oldAttributesNotFoundInNew)
        {
            // With fewer than two snapshots, every out value is still assigned before the method
            // returns false.
            if (this.Count < 2)
            {
                results = string.Format("Doc Count = {0} - Nothing to compare", this.Count);
                newAttributesNotFoundInOld = false;
                oldAttributesNotFoundInNew = false;
                return false;
            }

            // The newest snapshot is compared against the one before it. Older snapshots are not
            // considered.
            return this[this.Count - 1].Compare(this[this.Count - 2], out results, out newAttributesNotFoundInOld,
                                                out oldAttributesNotFoundInNew);
        }
    }
}
