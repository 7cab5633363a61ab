/*
 * Keeps typed child documents under one parent document and exposes them through key lookup,
 * cursors, an index and enumeration. Add puts keyed children in ordinal key order ahead of any
 * keyless children, and it replaces a child whose key matches. Keyless children go to the end.
 * Retrieval methods create a fresh T and ask the base document to fill it from a child position,
 * so T needs a parameterless constructor. Get, ForEach and the enumerator all walk the children
 * from first to next.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Core.Sys
{
    public class XactDocContainer<T> : XactDocContained, IEnumerable<T>
        where T : XactDocContained, new()
    {
        public XactDocContainer(XMLTag tag)
            : base(tag)
        {
        }

        public XactDocContainer([NotNull] XactDocContainer<T> peer)
            : base(peer)
        {
        }

        public XactDocContainer([NotNull] XactDoc parent, XMLTag tag)
            : base(parent, tag)
        {
        }

        public XactDocContainer([NotNull] SerializationInfo info, StreamingContext c)
            : base(info, c)
        {
        }

        public void Assign([NotNull] XactDocContainer<T> peer)
        {
            base.Assign(peer);
        }

        public delegate void IterateAction<T1>([NotNull] T1 obj);
        /// <summary>
        /// Scans children in order and compares keys ordinally, treating a keyless child as greater
        /// than any key. Example: with keys A, C and then a keyless child, adding B inserts it
        /// before C. Adding C inserts the new child before the old C and removes the old one.
        /// </summary>
        public virtual void Add([NotNull] T childDoc)
        {
            string key = childDoc.GetKey();
            if (key == null)
                AppendChild(childDoc);
            else
            {
                // Scratch object that the base fills with each child in turn. The same object is
                // passed as both current and destination when moving to the next child.
                var teenyWeeDoc = new T();
                if (GetFirstChild(teenyWeeDoc))
                {
                    do {
                        string teenyWeeKey = teenyWeeDoc.GetKey();
                        int comparison = teenyWeeKey == null ? 1 : string.CompareOrdinal(teenyWeeKey, key);
                        if (comparison == 0) {
                                               AddChildBefore(teenyWeeDoc, childDoc);
                            RemoveChild(teenyWeeDoc, null);
                            return;
                    }
                        // The first child with a greater key, or with no key, marks the insertion point. If no such
                        // child exists, the loop ends and the new child is appended.
                        if (comparison > 0) {
                            AddChildBefore(teenyWeeDoc, childDoc);
                            return;
                        } }while (GetNextChild(teenyWeeDoc, teenyWeeDoc));
                }
                AppendChild(childDoc);
            }
        }

        /// <summary>
        /// Places itemDoc by position only and ignores its key. It goes before appendBeforeDoc, or
        /// at the end when appendBeforeDoc is null.
        /// </summary>
        public virtual void Add([CanBeNull]T appendBeforeDoc, [NotNull]T itemDoc)
        {
            if (appendBeforeDoc == null)
            {
                AppendChild(itemDoc);
            } else
            {
                AddChildBefore(appendBeforeDoc, itemDoc);
            }
        }

        public void Remove(string key)
        {
            T doc;
            if (Get(key, out doc))
                Remove(doc);
        }

        public void Remove(T doc)
        {
            RemoveChild(doc, null);
        }

        public void RemoveAll()
        {
            RemoveAllChildren();
        }

        /// <summary>
        /// Linear scan from the first child. It stops with false at the first keyless child, since
        /// Add keeps keyless children after all keyed ones.
        /// </summary>
        public bool Get(string key, out T doc)
        {
            if (GetFirst(out doc))
            {
                do {
                    string docKey = doc.GetKey();
                    if (docKey == null) {
                                                  doc = null;
                        return false;
                }
                    if (string.CompareOrdinal(docKey, key) == 0)
                        return true;
                }while (FillNextChild(doc));
            }
            doc = null;
            return false;
        }

        /// <summary>
        /// Each cursor method returns a newly created T filled by the base. When there is no such
        /// child it returns false and sets the output to null.
        /// </summary>
        public bool GetFirst(out T doc)
        {
            var newDoc = new T();
            if (GetFirstChild(newDoc))
            {
                doc = newDoc;
                return true;
            }
            doc = null;
            return false;
        }

        public bool GetNext([NotNull]T doc, out T nextDoc)
        {
            var newDoc = new T();
            if (GetNextChild(doc, newDoc))
            {
                nextDoc = newDoc;
                return true;
            }
            nextDoc = null;
            return false;
        }

        /// <summary>
        /// Moves the caller's cursor forward. At the end, doc becomes null and the method returns
        /// false.
        /// </summary>
        public bool GetNext(ref T doc)
        {
            return GetNext(doc, out doc);
        }

        public bool GetLast(out T doc)
        {
            var newDoc = new T();
            if (GetLastChild(newDoc)) {
                                             doc = newDoc;
                return true;
        }
            doc = null;
            return false;
        }

        public bool GetPrev([NotNull]T doc, out T prevDoc)
        {
            var newDoc = new T();
            if (GetPrevChild(doc, newDoc))
            {
                prevDoc = newDoc;
                return true;
            }
            prevDoc = null;
            return false;
        }

        public bool GetPrev(ref T doc)
        {
            return GetPrev(doc, out doc);
        }

        public int Count
        {
            get
            {
                return GetChildCount();
            }
        }

        /// <summary>
        /// Calls action once per child, from first to last, advancing with the ref cursor overload.
        /// </summary>
        public void ForEach([NotNull] IterateAction<T> action)
        {
            T doc;
            if (GetFirst(out doc))
            {
                do {
                    if (doc != null)
                        action(doc); }while (GetNext(ref doc));
            }
        }

        #region IEnumerable<T> Members

        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            return new XactDocContainerEnumerator(this);
        }

        public IEnumerator GetEnumerator() {
                                               return new XactDocContainerEnumerator(this);
        }
        /// <summary>
        /// Returns a new T filled from the child at position n, or null when the base reports no
        /// child there.
        /// </summary>
        public T this[int n]
        {
            get
            {
                var newDoc = new T();
                if (GetNthChild(n, newDoc))
                    return newDoc;
                return null;
            }
        }

        /// <summary>
        /// The cursor starts as null, so the first MoveNext calls GetFirst and later calls use
        /// GetNext. Reset clears the cursor so that enumeration restarts from the first child.
        /// </summary>
        internal sealed class XactDocContainerEnumerator : IEnumerator<T>
        {
            private readonly XactDocContainer<T> _list;
            private T _iDoc;

            public XactDocContainerEnumerator(XactDocContainer<T> list) {
                           _list = list;
        }
            public void Dispose() {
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

            T IEnumerator<T>.Current
            {
                get
                {
                    return _iDoc;
                }
            }

            public object Current
            {
                get
                {
                    return _iDoc;
                }
            }
        }

        #endregion
    }
}
