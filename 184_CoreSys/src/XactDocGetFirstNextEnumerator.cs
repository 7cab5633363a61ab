using System.Collections;

namespace Core.Sys
{

    /// <summary>
    /// Walks an VelroFenDocGetFirst list by calling GetFirst on the first MoveNext and GetNext after
    /// that; Reset clears the cursor so the next MoveNext starts from the first item again.
    /// </summary>
    public class XactDocGetFirstNextEnumerator<T> : IEnumerator
        where T : XactDoc
    {
        private readonly VelroFenDocGetFirst<T> _list;
        private T _iDoc;

        public XactDocGetFirstNextEnumerator(VelroFenDocGetFirst<T> list)
        {
            _list = list;
        }

        #region IEnumerator Members

        public bool MoveNext()
        {
            // A null cursor is the signal that enumeration has not started, so GetFirst runs only
            // on the first call.
            if (_iDoc == null)
                return _list.GetFirst(out _iDoc);
            return _list.GetNext(ref _iDoc);
        }

        public void Reset()
        {
            _iDoc = default(T);
        }

        public object Current
        {
            get
            {
                return _iDoc;
            }
        }

        #endregion
    }
}
