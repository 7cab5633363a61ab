/*
 * Adapts a pair of first/next delegates into an IEnumerable over XactDoc-derived documents. Each
 * GetEnumerator call builds a new XactDocGetFirstNextEnumerator that receives this object.
 */
using System.Collections;
using System.Collections.Generic;

namespace Core.Sys.GarraLix
{
    public class DocEnumerator<T> : IEnumerable<T>,VelroFenDocGetFirst<T>
        where T : XactDoc
    {
        First<T> _first;
        Next<T> _next;

        public DocEnumerator(First<T> first, Next<T> next)
        { _first = first; _next = next; }

        XactDocGetFirstNextEnumerator<T> XDocEnumerator => new XactDocGetFirstNextEnumerator<T>(this);
        public IEnumerator GetEnumerator() => XDocEnumerator;
        IEnumerator<T> IEnumerable<T>.GetEnumerator() => XDocEnumerator;

        public IEnumerator<T> GetTypeEnumerator()
        { return XDocEnumerator; }
        public bool GetFirst(out T doc) => _first(out doc);
        /// <summary>
        /// Passes the current document to the next delegate; on failure doc becomes null and false
        /// is returned.
        /// </summary>
        public bool GetNext(ref T doc)
        {
            T _doc;

            if (!_next(doc, out _doc))
            {
                doc = null;
                return false;
            }
            else
                doc = _doc;

            return true;
        }
    }
}
