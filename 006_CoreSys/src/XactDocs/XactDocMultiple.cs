/*
 * Wraps a parent document's children of one kind behind delegates for navigation, insertion and
 * removal, giving case-insensitive keyed access and enumeration. Every doc read through GetDoc,
 * GetFirst or GetNext is a new T into which the transform result is assigned. Add removes children
 * with the same key and keeps a replaced first child at the front; the primary-aware subclass also
 * puts primary docs first and, after each add or remove, marks a lone remaining child primary.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Core.Sys.NoRes;

namespace Core.Sys.XactDocs
{
    public class XactDocMultiple<T> : IEnumerable<T> where T : XactDoc, IMultiple, new()
    {
        /// <summary>
        /// Applied to each fetched doc before it is handed out; the shorter constructors pass
        /// identity.
        /// </summary>
        protected Func<T, T> _transformOnGet;

        public XactDocMultiple(
            Func<int, XactDoc, bool> getNthChildCheckTag,
            Func<XactDoc, bool> removeChild,
            Func<XactDoc, bool> getFirstChildCheckTag,
            Func<XactDoc, XactDoc, bool> getNextChildCheckTag,
            Action<XactDoc, XactDoc> addChildBefore,
            Action<XactDoc> appendChild)
            : this(getNthChildCheckTag, removeChild, getFirstChildCheckTag, getNextChildCheckTag, addChildBefore, appendChild, t => t)
        { }

        /// <summary>
        /// The delegates must act on the same parent; every lookup, add and remove goes through
        /// them and no child state is held here.
        /// </summary>
        public XactDocMultiple(
            Func<int, XactDoc, bool> getNthChildCheckTag,
            Func<XactDoc, bool> removeChild,
            Func<XactDoc, bool> getFirstChildCheckTag,
            Func<XactDoc, XactDoc, bool> getNextChildCheckTag,
            Action<XactDoc, XactDoc> addChildBefore,
            Action<XactDoc> appendChild,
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
        private Func<XactDoc, bool> _removeChild;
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
        /// Counts by enumerating every child through the delegates, so each read walks the whole
        /// list.
        /// </summary>
        public int Count => Enumerable.Count((IEnumerable<T>)this);

        protected void RemoveChild(XactDoc xactDoc)
        {

            RemoveChild(xactDoc, () => { });
        }

        /// <summary>
        /// onComplete is run after the delegate removes the child; the subclass passes CheckPrimary
        /// here.
        /// </summary>
        protected void RemoveChild(XactDoc xactDoc, Action onComplete)
        {
            _removeChild(xactDoc);
            onComplete.RunAction();
        }

        public void Remove([NotNull] string key)
        {
            T iDoc;
            if (GetDoc(key, out iDoc))
                Remove(iDoc);
        }

        public bool HasKey(string key)
        {
            T iDoc;
            return GetDoc(key, out iDoc);
        }

        /// <summary>
        /// On success the fetched doc is assigned its transformed form, so the caller gets the
        /// transformed doc; doc is null when the delegate finds no nth child.
        /// </summary>
        public bool GetDoc(int n, out T doc)
        {
            var newDoc = new T();
            if (GetNthChildCheckTag(n, newDoc))
            {
                newDoc.Assign(_transformOnGet(newDoc));
                doc = newDoc;
                return true;
            }
            doc = null;
            return false;
        }

        public virtual void Remove(T doc)
        {
            RemoveChild(doc);
        }

        /// <summary>
        /// Both keys are upper-cased, so "abc" matches a child keyed "ABC"; when nothing matches,
        /// the final GetNext leaves doc null.
        /// </summary>
        public bool GetDoc([NotNull] string key, out T doc)
        {
            var key2 = key.ToUpper();

            if (GetFirst(out doc))
                do
                {
                    if (doc.Key.ToUpper() == key2)
                        return true;
                }
                while (GetNext(ref doc));
            return false;
        }

        public bool GetFirst(out T doc)
        {
            var newDoc = new T();
            if (GetFirstChildCheckTag(newDoc))
            {
                newDoc.Assign(_transformOnGet(newDoc));
                doc = newDoc;
                return true;
            }
            doc = null;
            return false;
        }

        public bool GetNext([NotNull] T doc, out T nextDoc)
        {
            var newDoc = new T();
            if (GetNextChildCheckTag(doc, newDoc))
            {
                newDoc.Assign(_transformOnGet(newDoc));
                nextDoc = newDoc;
                return true;
            }
            nextDoc = null;
            return false;
        }

        public bool GetNext(ref T doc)
        {
            return GetNext(doc, out doc);
        }

        /// <summary>
        /// Removes every child whose key equals the new key ignoring case. If the first child had
        /// that key the new doc is inserted at the front, otherwise appended; for example with A,
        /// B, adding "a" gives a, B and adding "b" gives A, b.
        /// </summary>
        public virtual void Add([NotNull] T tDoc)
        {
            T iDoc;
            var key = tDoc.Key.ToUpper();

            var pass1 = false;

            if (GetFirst(out iDoc))
            {
                // pass1 records only whether the first child matched, before any removal changes
                // which child is first.
                pass1 = string.Compare(iDoc.Key, key, StringComparison.CurrentCultureIgnoreCase) == 0;

                do
                {
                    if (iDoc.Key.ToUpper() == key)
                    {
                        RemoveChild(iDoc);
                    }
                }
                while (GetNext(ref iDoc));

            }
            // GetFirst is re-read because the old first child may have been removed; if the list
            // became empty the new doc is appended.
            if (pass1 && GetFirst(out iDoc))
            {
                AddChildBefore(iDoc, tDoc);
            }
            else
            {
                AppendChild(tDoc);
            }
        }
    }

    /// <summary>
    /// Extends the keyed list with a primary flag: primary docs are added at the front, and after
    /// Add or Remove a list with exactly one child has that child marked primary.
    /// </summary>
    public class XactDocMultipleWithPrimary<T> : XactDocMultiple<T> where T : XactDoc, IMultiplePrimary, new()
    {
        /// <summary>
        /// When true, GetPrimary marks and returns the first child if none is primary; the shorter
        /// constructors set it true.
        /// </summary>
        private readonly bool _getFirstIfNoPrimary;

        public XactDocMultipleWithPrimary(
            Func<int, XactDoc, bool> getNthChildCheckTag,
            Func<XactDoc, bool> removeChild,
            Func<XactDoc, bool> getFirstChildCheckTag,
            Func<XactDoc, XactDoc, bool> getNextChildCheckTag,
            Action<XactDoc, XactDoc> addChildBefore,
            Action<XactDoc> appendChild)
            : this(getNthChildCheckTag, removeChild, getFirstChildCheckTag, getNextChildCheckTag, addChildBefore, appendChild, t => t)
        { }

        public XactDocMultipleWithPrimary(
            Func<int, XactDoc, bool> getNthChildCheckTag,
            Func<XactDoc, bool> removeChild,
            Func<XactDoc, bool> getFirstChildCheckTag,
            Func<XactDoc, XactDoc, bool> getNextChildCheckTag,
            Action<XactDoc, XactDoc> addChildBefore,
            Action<XactDoc> appendChild,
            Func<T, T> transformOnGet)
            : this(getNthChildCheckTag, removeChild, getFirstChildCheckTag, getNextChildCheckTag, addChildBefore, appendChild, transformOnGet, true)
        { }

        /// <summary>
        /// A null transformOnGet is replaced with identity here.
        /// </summary>
        public XactDocMultipleWithPrimary(
            Func<int, XactDoc, bool> getNthChildCheckTag,
            Func<XactDoc, bool> removeChild,
            Func<XactDoc, bool> getFirstChildCheckTag,
            Func<XactDoc, XactDoc, bool> getNextChildCheckTag,
            Action<XactDoc, XactDoc> addChildBefore,
            Action<XactDoc> appendChild,
            Func<T, T> transformOnGet,
            bool getFirstIfNoPrimary) :
            base(getNthChildCheckTag, removeChild, getFirstChildCheckTag, getNextChildCheckTag, addChildBefore, appendChild, transformOnGet ?? (t => t))
        {
            _getFirstIfNoPrimary = getFirstIfNoPrimary;
        }

        public override void Add([NotNull] T tDoc)
        {
            T iDoc;
            var key = tDoc.Key.ToUpper();

            var primary = tDoc.Primary;

            var pass1 = false;

            if (GetFirst(out iDoc))
            {
                pass1 = string.Compare(iDoc.Key, key, StringComparison.CurrentCultureIgnoreCase) == 0;

                // Only the fetched first child has Primary set to false when a primary doc is
                // added; later children are not checked.
                if (primary)
                    if (iDoc.Primary)
                        iDoc.Primary = false;

                do
                {
                    if (iDoc.Key.ToUpper() == key)
                        RemoveChild(iDoc);
                }
                while (GetNext(ref iDoc));

            }

            // A primary doc, or one replacing the first child, goes to the front, and into an
            // empty list it is appended; for example adding primary C to A, B gives C, A, B.
            if (tDoc.Primary || pass1)
            {
                if (GetFirst(out iDoc))
                    AddChildBefore(iDoc, tDoc);
                else
                    AppendChild(tDoc);
            }
            else
            {
                AppendChild(tDoc);
            }
            CheckPrimary();
        }

        public override void Remove(T doc)
        {
            RemoveChild(doc, CheckPrimary);
        }

        /// <summary>
        /// Returns the first child flagged primary. If none is and defaulting is on, Primary is set
        /// on the fetched first doc and it is returned; an empty list returns false with doc null.
        /// </summary>
        public bool GetPrimary(out T doc)
        {
            if (GetFirst(out doc))
                do
                {
                    if (doc.Primary)
                        return true;
                }
                while (GetNext(ref doc));

            if (_getFirstIfNoPrimary && GetFirst(out doc) && !doc.Primary)
            {
                // If we got here, then there is NO primary... but, we are defaulting primary so set
                // the first one to be primary.
                doc.Primary = true;
                return true;
            }

            return false;
        }

        public void CheckPrimary()
        {
            // Count walks the whole list, so this check costs a full enumeration; for example
            // removing B from A, B leaves A, which is then marked primary.
            if (Count == 1)
            {
                T iDoc;
                GetFirst(out iDoc);
                if (!iDoc.Primary)
                    iDoc.Primary = true;
            }
        }
    }
}
