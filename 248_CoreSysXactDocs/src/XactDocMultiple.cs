/*
 * Views a parent doc's children of type T through delegates for get-nth, get-first, get-next,
 * remove, add-before and append, so the class stores no docs itself. Each read creates a new T,
 * fills it through a delegate, and assigns transformOnGet's result back into that instance. Keys
 * are matched case-insensitively, and Add replaces every doc with the new doc's key. The
 * primary-aware subclass also manages a Primary flag. The VelroFenDocGetFirst interface is the
 * first/next pair that XactDocGetFirstNextEnumerator consumes.
 */
using System;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Core.Sys.XactDocs
{
    /// <summary>
    /// A first/next pair: each returns false when there is no doc and hands the result back through
    /// its out parameter.
    /// </summary>
    public delegate bool First<T>(out T first);
    public delegate bool Next<T>(T curr, out T next);

    public interface IMultiple
    {
        string Key { get; }
    }

    public interface IMultiplePrimary : IMultiple
    {
        bool Primary { get; set; }
    }

    public class XactDocMultiple<T> : IEnumerable<T> where T : XactDoc, IMultiple, new()
    {
        /// <summary>
        /// Applied to every doc read through GetDoc(int), GetFirst or GetNext.
        /// </summary>
        protected Func<T, T> _transformOnGet;

        private Func<XactDoc, bool> _removeChild;

        public XactDocMultiple( Func<int, XactDoc, bool> getNthChildCheckTag, Func<XactDoc, bool> removeChild,
             Func<XactDoc, bool> getFirstChildCheckTag, Func<XactDoc, XactDoc, bool> getNextChildCheckTag,
             Action<XactDoc, XactDoc> addChildBefore, Action<XactDoc> appendChild,
             Func<T, T> transformOnGet)
        {
            GetNthChildCheckTag = getNthChildCheckTag;
            _removeChild = removeChild;
            GetFirstChildCheckTag = getFirstChildCheckTag;
            GetNextChildCheckTag = getNextChildCheckTag;
            AddChildBefore = addChildBefore;
            AppendChild = appendChild;
            _transformOnGet = transformOnGet;
        }

        protected Func<int, XactDoc, bool> GetNthChildCheckTag { get; private set; }
        protected Func<XactDoc, bool> GetFirstChildCheckTag { get; private set; }
        protected Func<XactDoc, XactDoc, bool> GetNextChildCheckTag { get; private set; }
        protected Action<XactDoc, XactDoc> AddChildBefore { get; private set; }
        protected Action<XactDoc> AppendChild { get; private set; }


        public IEnumerator<T> GetEnumerator()
        {
            return new DocEnumerator<T>(GetFirst, GetNext).GetTypeEnumerator();
        }


        IEnumerator IEnumerable.GetEnumerator()
        {
            return new DocEnumerator<T>(GetFirst, GetNext).GetEnumerator();
        }

        /// <summary>
        /// Walks the whole list on each access, running transformOnGet once per doc.
        /// </summary>
        public int Count => Enumerable.Count(this);

        protected void RemoveChild(XactDoc xactDoc)
        {
            RemoveChild(xactDoc,
                ()=>
                {
                }
            );
        }

        /// <summary>
        /// The bool returned by the remove delegate is ignored; onComplete runs after it
        /// regardless.
        /// </summary>
        protected void RemoveChild(XactDoc xactDoc, Action onComplete)
        {
            _removeChild(xactDoc);
            SysAction.RunAction(onComplete);
        }

        public bool GetDoc(int n, out T doc)
        {
            doc = null;
            var tmpDoc = new T();
            if(GetNthChildCheckTag(n, tmpDoc))
            {
                // The transformed result is assigned into tmpDoc, so the caller always receives
                // the instance the delegate filled.
                tmpDoc.Assign(_transformOnGet(tmpDoc));
                doc = tmpDoc;
                return true;
            }

            return false;
        }

        public virtual void Remove(T doc) => RemoveChild(doc);

        /// <summary>
        /// Compares upper-cased keys one by one from the first doc. When nothing matches, doc ends
        /// as null because GetNext(ref) sets it to null at the end.
        /// </summary>
        public bool GetDoc([NotNull] string key, out T doc)
        {
            string tmp = key.ToUpper();
            doc = null;
            if(GetFirst(out doc))
            {
                do
                {
                    if(doc.Key.ToUpper() == tmp)
                        return true;
                } while(GetNext(ref doc));
            }

            return false;
        }

        public bool GetFirst(out T doc)
        {
            doc = null;
            T tmpDoc = new T();
            if(GetFirstChildCheckTag(tmpDoc))
            {
                tmpDoc.Assign(_transformOnGet(tmpDoc));
                doc = tmpDoc;
                return true;
            }

            return false;
        }
        public bool GetNext(T doc, out T nextDoc)
        {
            var tmpDoc = new T();
            nextDoc = null;
            if(GetNextChildCheckTag(doc, tmpDoc))
            {
                tmpDoc.Assign(_transformOnGet((tmpDoc)));
                nextDoc = tmpDoc;
                return true;
            }

            nextDoc = null;
            return false;
        }

        public bool GetNext(ref T doc)
        {
            T nextDoc;
            var ret = GetNext(doc, out nextDoc);
            doc = nextDoc;
            return ret;
        }

        // Add Item
        public virtual void Add([NotNull] T a)
        {
            T lastDoc;

            string key = a.Key.ToUpper();
            bool duplicate = false;

            if(GetFirst(out lastDoc))
            {
                duplicate = string.Compare(lastDoc.Key, key, StringComparison.CurrentCultureIgnoreCase) == 0;
                do
                {
                    if(lastDoc.Key.ToUpper() == key)
                    {
                        RemoveChild(lastDoc);
                    }
                } while(GetNext(ref lastDoc));
            }

            // If the removals emptied the list, GetFirst fails and the doc is appended instead.
            if(duplicate && GetFirst(out lastDoc))
                AddChildBefore(lastDoc, a);
            else
                AppendChild(a);
        }
    }

    public class XactDocMultipleWithPrimary<T> : XactDocMultiple<T> where T : XactDoc, IMultiplePrimary, new()
    {
        //Value will tell it to treat the first doc of the list as primary if it still would search for 
        // a primary and found none. Original/Old behavior == True
        private readonly bool _getFirstIfNoPrimary;

        //Implemented for Original/OLD constructor. Sets val == true.
        public XactDocMultipleWithPrimary(Func<int, XactDoc, bool> getNthChildCheckTag, Func<XactDoc, bool> removeChild,
            Func<XactDoc, bool> getFirstChildCheckTag, Func<XactDoc, XactDoc, bool> getNextChildCheckTag,
            Action<XactDoc, XactDoc> addChildBefore, Action<XactDoc> appendChild) :
            this(getNthChildCheckTag, removeChild, getFirstChildCheckTag, getNextChildCheckTag, addChildBefore,
                appendChild, t => t)
        {
        }

        //Implemented for Original/OLD constructor. Sets val == true.
        public XactDocMultipleWithPrimary(Func<int, XactDoc, bool> getNthChildCheckTag, Func<XactDoc, bool> removeChild,
            Func<XactDoc, bool> getFirstChildCheckTag, Func<XactDoc, XactDoc, bool> getNextChildCheckTag,
            Action<XactDoc, XactDoc> addChildBefore, Action<XactDoc> appendChild, Func<T, T> transformOnGet) :
            this(getNthChildCheckTag, removeChild, getFirstChildCheckTag, getNextChildCheckTag, addChildBefore,
                appendChild, transformOnGet, true)
        {
        }

        //Use in the MOC when needing a MoU to NOT set the first Moc as primary.
        public XactDocMultipleWithPrimary(Func<int, XactDoc, bool> getNthChildCheckTag, Func<XactDoc, bool> removeChild,
            Func<XactDoc, bool> getFirstChildCheckTag, Func<XactDoc, XactDoc, bool> getNextChildCheckTag,
            Action<XactDoc, XactDoc> addChildBefore, Action<XactDoc> appendChild, Func<T, T> transformOnGet,
            bool getFirstIfNoPrimary) :
            base(getNthChildCheckTag, removeChild, getFirstChildCheckTag, getNextChildCheckTag, addChildBefore,
                appendChild, transformOnGet ?? (t => t))
        {
            // The base call has already replaced a null transformOnGet with the identity function.
            _getFirstIfNoPrimary = getFirstIfNoPrimary;
        }

        /// <summary>
        /// Only the current first doc has its Primary flag cleared when the new doc is primary. A
        /// primary or front-duplicate doc is put first and any other doc is appended, after which
        /// CheckPrimary runs. Example: adding C as primary to [A(primary), B] clears A's flag and
        /// gives [C, A, B].
        /// </summary>
        public override void Add(T tDoc)
        {
            T lastDoc;
            string key = tDoc.Key.ToUpper();

            bool primary = tDoc.Primary;
            bool duplicate = false;

            if(GetFirst(out lastDoc))
            {
                duplicate = string.Compare(lastDoc.Key, key, StringComparison.CurrentCultureIgnoreCase) == 0;
                if(primary && lastDoc.Primary)
                    lastDoc.Primary = false;

                do
                {
                    if(lastDoc.Key.ToUpper() == key)
                    {
                        RemoveChild(lastDoc);
                    }
                } while(GetNext(ref lastDoc));
            }

            if((tDoc.Primary || duplicate))
            {
                if (GetFirst(out lastDoc))
                    AddChildBefore(lastDoc, tDoc);
                else
                {
                    AppendChild(tDoc);
                }
            }
            else
            {
                AppendChild(tDoc);
            }
            CheckPrimary();
        }

        /// <summary>
        /// Passing CheckPrimary as the completion step makes a lone remaining doc primary after the
        /// removal.
        /// </summary>
        public override void Remove(T doc)
        {
            RemoveChild(doc, CheckPrimary);
        }

        /// <summary>
        /// Returns the first doc flagged Primary. If none is flagged and _getFirstIfNoPrimary is
        /// set, the first doc is marked primary and returned. Otherwise the result is false with a
        /// null doc.
        /// </summary>
        public bool GetPrimary(out T doc)
        {
            if(GetFirst(out doc))
            {
                do
                {
                    if(doc.Primary)
                        return true;
                } while(GetNext(ref doc));
            }
            if(_getFirstIfNoPrimary && (GetFirst(out doc) && !doc.Primary))
            {
                doc.Primary = true;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Acts only when exactly one doc is left. Count enumerates the full list to find that out.
        /// </summary>
        public void CheckPrimary()
        {
            if(Count == 1)
            {
                T doc;
                GetFirst(out doc);
                if(!doc.Primary)
                    doc.Primary = true;
            }
        }
    }

    /// <summary>
    /// The GetFirst(out)/GetNext(ref) pair that XactDocGetFirstNextEnumerator drives.
    /// </summary>
    public interface VelroFenDocGetFirst<T> where T : XactDoc
    {
        bool GetFirst(out T doc);
        bool GetNext(ref T doc);
    }
}
