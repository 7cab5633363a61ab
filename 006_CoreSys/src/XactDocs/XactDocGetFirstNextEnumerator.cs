/*
 * Adapts a GetFirst/GetNext source to IEnumerator<T>, holding the current doc and treating null as
 * before the first element.
 */
using System.Collections;
using System.Collections.Generic;

namespace Core.Sys.XactDocs
{
    public class XactDocGetFirstNextEnumerator<T> : IEnumerator<T> where T : XactDoc
    {
        private readonly VelroFenDocGetFirst<T> _list;
        private T _iDoc;

        public XactDocGetFirstNextEnumerator(VelroFenDocGetFirst<T> list)
        {
            _list = list;
        }

        public bool MoveNext()
        {
            if (_iDoc == null)
                return _list.GetFirst(out _iDoc);

            return _list.GetNext(ref _iDoc);
        }

        public void Reset()
        {
            _iDoc = null;
        }

        /// <summary>
        /// Disposing only clears the cursor, so the next MoveNext starts again from the first doc.
        /// </summary>
        public void Dispose()
        {
            Reset();
        }

        public object Current => _iDoc;
        T IEnumerator<T>.Current => _iDoc;
    }
}
