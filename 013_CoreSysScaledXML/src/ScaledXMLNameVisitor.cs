/*
 * Collects elements whose Name equals the given tag name during a depth-first walk from the
 * visited element. Matches are kept in walk order and read back by index or with a first/next
 * cursor.
 */
using System.Collections.Generic;
using Core.Sys.NoRes;
using Core.Sys.PCL;

namespace Core.Sys.ScaledXML
{
    public class ScaledXMLNameVisitor : ScaledXMLVisitor
    {
        private int _index;
        private int _maxElements;
        private int _size;

        private List<Element> _pElems = new List<Element>();
        private string _tagName = "";

        /// <summary>
        /// With no limit given, the limit is 1.
        /// </summary>
        public ScaledXMLNameVisitor(string tagName)
        {
            _tagName = tagName;
            _maxElements = 1;
        }

        public ScaledXMLNameVisitor(string tagName, int maxElements)
        {
            _tagName = tagName;
            _maxElements = maxElements;
        }

        public Element GetFirstElement()
        {
            _index = 0;
            if (_size > _index)
            {
                return _pElems[_index];
            }
            return null;
        }

        /// <summary>
        /// Advances before checking, so past the end it keeps returning null while _index keeps
        /// growing.
        /// </summary>
        public Element GetNextElement()
        {
            _index++;
            if (_size > _index)
            {
                return _pElems[_index];
            }
            return null;
        }

        public int GetSize()
        {
            return _size;
        }

        public Element GetElement(int index)
        {
            if (index < _size && index >= 0)
            {
                return _pElems[index];
            }
            return null;
        }

        public override void VisitObject([NotNull] Element pElem)
        {
            if (_tagName == pElem.Name)
            {
                _size++;
                _pElems.Add(pElem);
                // Once the match count reaches the limit, the matching element's children are
                // skipped, but siblings and other branches are still walked. With limit 1, a later
                // match elsewhere is still added.
                if (_size >= _maxElements)
                {
                    return;
                }
            }
            VisitChildren(pElem);
        }
    }
}
