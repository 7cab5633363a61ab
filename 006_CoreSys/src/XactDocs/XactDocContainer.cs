/*
 * Keeps child documents of one element type in an ordered list under a parent document. Each child
 * can report a key through GetKey; keyed children are kept in ordinal key order with one child per
 * key, while keyless children are simply appended. Retrieval hands out new T instances filled by
 * the base child navigation, and the nested enumerator, ForEach and the indexer are all built on
 * the same GetFirst/GetNext walk.
 */
using System.Collections;
using System.Collections.Generic;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;

namespace Core.Sys.XactDocs
{
    public class XactDocContained : XactDoc
    {
        protected XactDocContained(XMLTag tag) : base(tag) { }
        protected XactDocContained([NotNull] XactDocContained peer) : base(peer) { }
        protected XactDocContained([NotNull] XactDoc parent, XMLTag tag) : base(parent, tag) { }
        protected XactDocContained(XMLTag tag, string type) : base(tag, type) { }
        protected XactDocContained([NotNull] XactDoc parent, XMLTag tag, string type) : base(parent, tag, type) { }
        protected XactDocContained([NotNull] System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext c) : base(info, c) { }
        protected XactDocContained(int empty) : base(empty) { }

        /// <summary>
        /// Returning null marks a type as unkeyed, which makes Add append and makes keyed lookups
        /// stop at the first such child.
        /// </summary>
        public virtual string GetKey()
        {
            return null;
        }
    }


    public class XactDocContainer<T> : XactDocContained, IEnumerable<T> where T : XactDocContained, new()
    {
        public XactDocContainer(XMLTag tag) : base(tag) { }
        public XactDocContainer([NotNull] XactDocContainer<T> peer) : base(peer) { }
        public XactDocContainer([NotNull] XactDoc parent, XMLTag tag) : base(parent, tag) { }
        public XactDocContainer([NotNull] System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext c) : base(info, c) { }


        public void Assign([NotNull] XactDocContainer<T> peer)
        {
            base.Assign(peer);
        }

        #region Insert, Update, Remove, and retrieve

        /// <summary>
        /// Walks children from the front comparing keys ordinally; a keyless child compares as
        /// greater, so a keyed doc is placed before it.
        /// </summary>
        public virtual void Add([NotNull] T childDoc)
        {
            var key = childDoc.GetKey();

            // if the current list type doesn't have a key, just append it.
            // this is a list where the ordering never changes.
            if (key == null)
            {
                AppendChild(childDoc);
                return;
            }

            // try to find a doc that has the desired key and replace it.
            // otherwise insert it before the first doc with a greater key.

            var iDoc = new T();

            if (GetFirstChild(iDoc))
            {
                do
                {
                    var iKey = iDoc.GetKey();
                    var compare = iKey == null ? 1 : string.CompareOrdinal(iKey, key);

                    // if found doc, replace it
                    if (compare == 0)
                    {
                        // The new doc goes in before the match and the old one is removed
                        // afterwards, so the replacement keeps the old position.
                        AddChildBefore(iDoc, childDoc);
                        RemoveChild(iDoc, null);
                        return;
                    }
                    // if we get here, the doc wasn't found, so check ordering and insert it if needed.
                    if (compare > 0)
                    {
                        // The first child with a greater key, or with no key, marks the slot, for example keys A, C
                        // with B added gives A, B, C.
                        AddChildBefore(iDoc, childDoc);
                        return;
                    }
                }
                while (GetNextChild(iDoc, iDoc));
            }
            // if we get here, it means the doc didn't exist and wasn't inserted before any others.
            // Just stick it on the end and be done with it.
            AppendChild(childDoc);
        }

        /// <summary>
        /// A null anchor means append to the end; no key ordering is applied here.
        /// </summary>
        public virtual void Add([CanBeNull] T appendBeforeDoc, [NotNull] T itemDoc)
        {
            if (appendBeforeDoc == null)
                AppendChild(itemDoc);
            else
                AddChildBefore(appendBeforeDoc, itemDoc);
        }

        public void Remove(string key)
        {
            if (Get(key, out T iDoc))
                Remove(iDoc);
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
        /// Returns false as soon as a keyless child is met, so a lookup only succeeds when every
        /// child before the match has a key; matching is ordinal and case-sensitive, and doc is
        /// null on failure.
        /// </summary>
        public bool Get(string key, out T doc)
        {
            if (GetFirst(out doc))
            {
                do
                {
                    var docKey = doc.GetKey();

                    if (docKey == null)
                    {
                        doc = null;
                        return false;
                    }

                    if (string.CompareOrdinal(docKey, key) == 0)
                        return true;
                }
                while (FillNextChild(doc));
            }
            doc = null;
            return false;
        }

        /// <summary>
        /// A fresh T is filled on success; on failure the out value is null.
        /// </summary>
        public bool GetFirst(out T doc)
        {
            var iDoc = new T();

            if (GetFirstChild(iDoc))
            {
                doc = iDoc;
                return true;
            }
            doc = null;
            return false;
        }

        public bool GetNext([NotNull] T doc, out T nextDoc)
        {
            var iDoc = new T();

            if (GetNextChild(doc, iDoc))
            {
                nextDoc = iDoc;
                return true;
            }
            nextDoc = null;
            return false;
        }

        /// <summary>
        /// Because the out target is the same variable, a failed step sets the caller's doc to
        /// null, which is what ends the do/while loops built on it.
        /// </summary>
        public bool GetNext(ref T doc)
        {
            return GetNext(doc, out doc);
        }
        public bool GetLast(out T doc)
        {
            var iDoc = new T();

            if (GetLastChild(iDoc))
            {
                doc = iDoc;
                return true;
            }
            doc = null;
            return false;
        }

        public bool GetPrev([NotNull] T doc, out T prevDoc)
        {
            var iDoc = new T();

            if (GetPrevChild(doc, iDoc))
            {
                prevDoc = iDoc;
                return true;
            }
            prevDoc = null;
            return false;
        }

        /// <summary>
        /// As with GetNext(ref), the variable becomes null when there is no previous child.
        /// </summary>
        public bool GetPrev(ref T doc)
        {
            return GetPrev(doc, out doc);
        }

        public int Count => GetChildCount();

        #endregion

        public delegate void IterateAction<T1>([NotNull] T1 obj);

        /// <summary>
        /// Calls action on each child in list order using GetFirst and GetNext(ref).
        /// </summary>
        public void ForEach([NotNull] IterateAction<T> action)
        {
            T iDoc;
            if (GetFirst(out iDoc))
            {
                do
                {
                    if (iDoc == null)
                        continue;
                    action(iDoc);
                }
                while (GetNext(ref iDoc));
            }
        }

        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            return new XactDocContainerEnumerator(this);
        }

        public IEnumerator GetEnumerator()
        {
            return new XactDocContainerEnumerator(this);
        }

        /// <summary>
        /// Returns a new doc filled with the nth child, or null when GetNthChild finds none.
        /// </summary>
        public T this[int n]
        {
            get
            {
                var doc = new T();
                if (GetNthChild(n, doc))
                    return doc;
                else
                    return null;
            }
        }

        /// <summary>
        /// Holds the last yielded doc; null means the walk has not started, so the first MoveNext
        /// fetches the first child. After the last child GetNext leaves it null again, so a further
        /// MoveNext starts over from the first child.
        /// </summary>
        internal sealed class XactDocContainerEnumerator : IEnumerator<T>
        {
            private readonly XactDocContainer<T> _list;
            private T _iDoc;

            public XactDocContainerEnumerator(XactDocContainer<T> list)
            {
                _list = list;
            }

            public void Dispose()
            {
            }

            public bool MoveNext()
            {
                if (_iDoc == null)
                    return _list.GetFirst(out _iDoc);
                return _list.GetNext(ref _iDoc);
            }

            /// <summary>
            /// Clearing the cursor is enough to restart, since MoveNext treats null as before the
            /// first child.
            /// </summary>
            public void Reset()
            {
                _iDoc = null;
            }

            T IEnumerator<T>.Current => _iDoc;

            public object Current => _iDoc;
        }
    }
}
