/*
 * Presents a doc's children as a typed list of T. Each read creates a new T and lets the base
 * child-navigation call fill it, and a miss hands back null together with false. Add keeps keyed
 * children in ordinal key order ahead of keyless ones and replaces a child with an equal key. The
 * key lookup, ForEach, the indexer and the nested enumerator all walk the same GetFirst/GetNext
 * chain.
 */
using Core.Sys.ScaledXML;
using Core.Sys;
using Core.Sys.NoRes;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Core.Sys.XactDocs
{
    public class XactDocContainer<T> : XactDocContained, IEnumerable<T> where T : XactDocContained, new()
    {

        #region Constructors

        public XactDocContainer(XMLTag tag) : base(tag)
        {
        }
        public XactDocContainer(XactDocContainer<T> peer) : base(peer)
        {
        }
        public XactDocContainer(XactDoc parent, XMLTag tag) : base(parent, tag)
        {
        }
        public XactDocContainer(SerializationInfo info, StreamingContext c) : base(info, c)
        {
        }

        public void Assign(XactDocContainer<T> peer) => base.Assign(peer);

        #endregion

        #region Add

        /// <summary>
        /// A child with a null key counts as greater than any key, so keyed docs are placed before
        /// the first keyless one. Example: with children A, C and a keyless one, adding B stops at
        /// C and goes before it, and adding D passes C and goes before the keyless child.
        /// </summary>
        public virtual void Add(T childDoc)
        {
            string key = childDoc.GetKey();
            if(key == null)
            {
                AppendChild(childDoc);
                return;
            }

            T tmpDoc = new T();
            if(GetFirstChild(tmpDoc))
            {
                do
                {
                    string tmpKey = tmpDoc.GetKey();
                    int cr = tmpKey == null ? 1 : string.CompareOrdinal(tmpKey, key);
                    if(cr == 0)
                    {
                        // The new doc is inserted before the equal child and the old one is
                        // removed afterwards, so the replacement keeps that position.
                        AddChildBefore(tmpDoc, childDoc);
                        RemoveChild(tmpDoc);
                        return;
                    }

                    if(cr > 0)
                    {
                        AddChildBefore(tmpDoc, childDoc);
                        return;
                    }
                } while(GetNextChild(tmpDoc, tmpDoc));
            }
            AppendChild(childDoc);

        }

        /// <summary>
        /// Adds a doc before the given doc, or at the end when no doc is given.
        /// </summary>
        /// <param name="appendBeforeDoc">The doc to insert before, or null.</param>
        /// <param name="itemDoc">The doc to add.</param>
        public virtual void Add(T appendBeforeDoc, T itemDoc)
        {
            if(appendBeforeDoc == null)
                this.AppendChild(itemDoc);
            else
                this.AddChildBefore(appendBeforeDoc, itemDoc);
        }

        #endregion

        #region Remove

        // Remove Item
        public void Remove(T doc) => RemoveChild(doc);

        public void RemoveAll() => RemoveAllChildren();

        #endregion

        #region Get

        // Get item
        public bool Get(string key, out T doc)
        {
            if(GetFirst(out doc))
            {
                do
                {
                    string itemKey = doc.GetKey();
                    if(itemKey == null)
                        break;
                    if(string.CompareOrdinal(itemKey, key) == 0)
                        return true;
                } while(FillNextChild(doc));
            }

            doc = null;
            return false;
        }

        public bool GetFirst(out T doc)
        {
            doc = new T();
            if(GetFirstChild(doc))
                return true;
            doc = null;
            return false;
        }

        public bool GetNext(T doc, out T nextDoc)
        {
            nextDoc = new T();
            if(GetNextChild(doc, nextDoc))
                return true;
            nextDoc = null;
            return false;
        }

        /// <summary>
        /// Replaces doc with the next child, or with null at the end, so a loop can advance a
        /// single variable.
        /// </summary>
        public bool GetNext(ref T doc)
        {
            T nextDoc;
            var ret = GetNext(doc, out nextDoc);
            doc = nextDoc;
            return ret;
        }


        public bool GetLast(out T doc)
        {
            doc = new T();
            if(GetLastChild(doc))
                return true;
            doc = null;
            return false;
        }

        public bool GetPrev(T doc, out T prevDoc)
        {
            prevDoc= new T();
            if(GetPrevChild(doc, prevDoc))
                return true;
            prevDoc = null;
            return false;
        }
        #endregion

        public int Count => GetChildCount();
        public delegate void IterateAction<T1>(T1 obj);
        /// <summary>
        /// Null docs are skipped rather than passed to action.
        /// </summary>
        public void ForEach(IterateAction<T> action)
        {
            if(this.GetFirst(out T doc))
            {
                do
                {
                    if (doc != null)
                        action(doc);
                }
                while(this.GetNext(ref doc));
            }
        }


        /// <summary>
        /// A null _iDoc means "not started": the first MoveNext calls GetFirst and later ones call
        /// GetNext(ref). Reaching the end sets _iDoc back to null, so a further MoveNext starts
        /// over from the first child.
        /// </summary>
        internal sealed class XactDocContainerEnumerator : IEnumerator<T>
        {
            private readonly XactDocContainer<T> _list;
            internal XactDocContainerEnumerator(XactDocContainer<T> list)
            {
                _list = list;
            }
            public void Dispose()
            {
            }
            public bool MoveNext()
            {
                if (null == _iDoc)
                    return _list.GetFirst(out _iDoc);

                return _list.GetNext(ref _iDoc);
            }
            public void Reset()
            {
                _iDoc = null;
            }
            T IEnumerator<T>.Current => _iDoc;

            public object Current => _iDoc;
            private T _iDoc;
        }


        #region Enumeration
        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            return new XactDocContainerEnumerator(this);
        }
        public IEnumerator GetEnumerator()
        {
            return new XactDocContainerEnumerator(this);
        }
        #endregion

        #region Indexer
        /// <summary>
        /// Returns null instead of throwing when n has no matching child.
        /// </summary>
        public T this[int n]
        {
            get
            {
                T doc = new T();
                if(GetNthChild(n, doc))
                    return doc;
                return null;
            }
        }
        #endregion
    }
}
