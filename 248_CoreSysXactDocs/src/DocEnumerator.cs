/*
 * Presents two delegates as an enumerable of documents: one fetches the first document and the
 * other fetches the document after a given one. Each GetEnumerator call returns a new
 * XactDocGetFirstNextEnumerator built over this instance.
 */
using System.Collections;
using System.Collections.Generic;

namespace Core.Sys.XactDocs
{
    public class DocEnumerator<T> : IEnumerable<T>, VelroFenDocGetFirst<T> where T : XactDoc
    {
        private First<T> _first;
        private Next<T> _next;

        public DocEnumerator(First<T> first, Next<T> next)
        {
            _first = first;
            _next = next;
        }

        private XactDocGetFirstNextEnumerator<T> XDocEnumerator
        {
            get
            {
                return new XactDocGetFirstNextEnumerator<T>(this);
            }
        }

        public IEnumerator GetEnumerator()
        {
            return XDocEnumerator;
        }

        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            return XDocEnumerator;
        }

        public IEnumerator<T> GetTypeEnumerator()
        {
            return XDocEnumerator;
        }

        public bool GetFirst(out T doc)
        {
            return _first(out doc);
        }

        /// <summary>
        /// Replaces doc only when the next delegate succeeds. Otherwise it sets doc to null, since
        /// T is constrained to the XactDoc class, and returns false.
        /// </summary>
        public bool GetNext(ref T doc)
        {
            T newDoc;
            if (_next(doc, out newDoc))
            {
                doc = newDoc;
                return true;
            }
            doc = default(T);
            return false;
        }
    }
}
