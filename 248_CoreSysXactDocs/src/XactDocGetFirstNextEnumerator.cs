/*
 * Adapts any VelroFenDocGetFirst<T> to IEnumerator<T>. A null current doc means iteration has not
 * started, so MoveNext calls GetFirst, and after that GetNext(ref), which sets the doc to null at
 * the end. Reset and Dispose both clear the position, so the next MoveNext starts again from the
 * first doc.
 */
using System.Collections;
using System.Collections.Generic;

namespace Core.Sys.XactDocs
{
    public class XactDocGetFirstNextEnumerator<T> : IEnumerator<T> where T : XactDoc
    {
        private readonly VelroFenDocGetFirst<T> _list;
        public XactDocGetFirstNextEnumerator(VelroFenDocGetFirst<T> list)
        {
            _list = list;
        }
        #region IEnumerator<T> Members

        public bool MoveNext()
        {
            if(null == _iDoc)
                return _list.GetFirst(out _iDoc);

            return _list.GetNext(ref _iDoc);
        }

        public void Reset()
        {
            _iDoc = null;
        }

        #endregion

        #region IDisposable Members

        public void Dispose() => Reset();

        #endregion

        #region IEnumerator Members


        public object Current => _iDoc;

        T IEnumerator<T>.Current => _iDoc;

        private T _iDoc;

        #endregion

    }
}
