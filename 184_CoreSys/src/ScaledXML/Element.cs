/*
 * Holds one node of an in-memory XML tree. Its attributes sit in one growable byte pool, where
 * each entry is a two-byte tag, a variable-width length and the raw value bytes. Children form a
 * doubly linked list bounded by the parent's first and last pointers. The owning Document supplies
 * state shared by all its elements: the lock, the change flag, the id hash, a spare attribute
 * buffer, the parse buffer and the indentation level. ReadFromBuffer builds a subtree from that
 * buffer, and Write emits it with escaping. An attached ElementCache is saved into the pool before
 * any pool-level comparison, copy or output.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Globalization;
using System.Text;
using System.IO;


namespace Core.Sys.ScaledXML
{
    /*=======================================================================*/
    public class Element
    {

        /// <summary>
        /// Maps between the text name and the interned XMLTag through XMLTagStrings, so setting a
        /// name only changes _tag. Neither this setter nor Tag's marks the document changed.
        /// </summary>
        [NotNull]
        public string Name
        {
            get
            {
                return XMLTagStrings.GetTagName(_tag);
            }
            set
            {
                _tag = XMLTagStrings.GetTag(value);
            }
        }
        /*---------------------------------------------*/
        public XMLTag Tag
        {
            get
            {
                return _tag;
            }
            set
            {
                _tag = value;
            }
        }
        /*---------------------------------------------*/
        [CanBeNull]
        public string Value
        {
            // Null means the element has no content; otherwise the stored bytes are turned into a
            // string through Document.ByteArrayToString on every read.
            get
            {
                if (_value == null)
                    return null;

                return Document.ByteArrayToString(_value, 0, _value.Length);
            }
            set
            {
                // The comparison runs only while the document is still unchanged. Switching a
                // CDATA value to plain text counts as a change even when the text is the same,
                // because Write emits the two forms differently.
                if (!_doc.Changed)
                {
                    if (Value != value || IsCDataValue)
                        _doc.SetChanged();
                }

                // Null removes the content and returns before IsCDataValue is reset, so the flag
                // keeps its earlier state.
                if (value == null)
                {
                    _value = null;
                    return;
                }

                // Stored as UTF-8 and marked plain, so Write escapes it with XML entities rather
                // than the CDATA form.
                _value = Encoding.UTF8.GetBytes(value);
                IsCDataValue = false;
            }
        }

        internal byte[] RawByteArrayValue   // intended for use only during CRC and verification code 
        {
            get
            {
                return _value;
            }
        }

        /// <summary>
        /// Monitor object used by LockElement only when the element has no owning document.
        /// </summary>
        private readonly object _modifyLock = new object();


        /// <summary>
        /// Creates a detached, empty element bound to doc; it joins a tree only through AppendChild
        /// or InsertChild.
        /// </summary>
        protected internal Element(Document doc)
        {
            _doc = doc;
        }



        /// <summary>
        /// Copies ele into doc, which may differ from ele's document. Value and pool bytes are
        /// copied into new arrays, so later edits to either element leave the other untouched.
        /// </summary>
        protected internal Element([NotNull] Element ele, bool deep,
                                   [NotNull] Document doc, bool wipeID,
                                   List<XMLTag> excludedTags)
        {
            _doc = doc;
            _tag = ele._tag;
            if (ele._value != null)
            {
                _value = new byte[ele._value.Length];
                ele._value.CopyTo(_value, 0);
            }
            IsCDataValue = ele.IsCDataValue;
            // An attached cache is cloned. When it cannot be cloned, the source cache is saved
            // into the source pool instead, and this must happen before the pool copy below so
            // those attributes are carried over.
            ElementCache eleCache = ele._eleCache;
            if (eleCache != null)
            {
                ElementCache newCache = eleCache.CloneAttributes();
                if (newCache == null)
                {
                    eleCache.SaveAttributes();
                }
                else
                {
                    newCache._ele = this;
                    _eleCache = newCache;
                    newCache.ConnectElementID();
                }
            }
            // The pool is copied at full capacity, and the used length and id offset carry over
            // unchanged because the byte layout is identical.
            if (ele._attrPool != null)
            {
                _attrPool = new byte[ele._attrPool.Length];
                ele._attrPool.CopyTo(_attrPool, 0);
                _attrLastUsedPos = ele._attrLastUsedPos;
                _idPos = ele._idPos;
                // With wipeID the copy loses its id attribute; otherwise the copy is registered in
                // doc's id hash like the source.
                if (_idPos != UNSET_POS)
                {
                    if (wipeID)
                        RemoveAttribute(ATTR_ID);
                    else
                        doc.AddToHash(this);
                }
            }
            else
            {
                _idPos = UNSET_POS;
            }

            // Deep copies recurse through the children in order. excludedTags is checked against
            // each child's tag at every level, so an excluded child is skipped together with its
            // whole subtree.
            if (deep)
            {
                for (Element child = ele._firstChild; child != null; child = child._nextSib)
                {
                    if (excludedTags == null ||
                        !excludedTags.Contains(child.Tag))
                    {
                        Element newChild = new Element(child, true, doc, wipeID, excludedTags);
                        AppendChild(newChild);
                    }
                }
            }
        }


        /// <summary>
        /// Attached elements use their document's lock; a detached element falls back to its own
        /// monitor. Every call is paired with UnLockElement in a finally block.
        /// </summary>
        private void LockElement()
        {
            if (_doc != null)
                _doc.LockDocument();
            else
                System.Threading.Monitor.Enter(_modifyLock);
        }


        private void UnLockElement()
        {
            if (_doc != null)
                _doc.UnLockDocument();
            else
                System.Threading.Monitor.Exit(_modifyLock);
        }

        // Translation from ANSII text to UTF-8 text
        [NotNull]
        internal Result<string> GetOldStyleValue()
        {
            if (_value == null)
            {
                return Result<string>.Fail();
            }

            // Reads the raw bytes as ISO-8859-1, where each byte becomes the character with the
            // same code, so byte 0xE9 yields 'é'. A missing value and a failed encoding lookup
            // both yield Fail.
            Func<Encoding, Result<string>> is28581 = encoding => encoding.GetString(_value, 0, _value.Length).ToResult();
            return GetEncoding("iso-8859-1")
                .Either(
                    () => Result<string>.Fail(),
                    is28581
                );
        }


        /// <summary>
        /// Wraps Encoding.GetEncoding so that an unknown or unavailable encoding name becomes a
        /// failed Result carrying the exception message, instead of an exception.
        /// </summary>
        private Result<Encoding> GetEncoding(string encoding)
        {
            try
            {
                return Result<Encoding>.OK(Encoding.GetEncoding(encoding));
            }
            catch (Exception e)
            {
                return Result<Encoding>.Fail(e.Message);
            }
        }


        /// <summary>
        /// Compare the element info (tag, value and attributes) of this element to peer.
        /// The element's children are not included in comparison.
        /// </summary>
        /// <param name="peer">the element we wish to compare to</param>
        /// <returns> true if closely equal, otherwise false</returns>
        private bool CompareElementInfo([NotNull] Element peer)
        {
            if (this._tag != peer._tag)
                return false;

            if (!SysBuffer.ByteArraysAreEqual(this._value, peer._value))
                return false;

            // A CDATA value and a plain value with identical bytes are treated as different.
            if (IsCDataValue != peer.IsCDataValue)
                return false;

            return true;
        }

        /// <summary>
        /// When both elements have caches, the caches decide. When only one does, that one is saved
        /// into its pool first, so the byte comparison below sees its current attributes. The pool
        /// walk then looks up each of this element's tags in peer by tag, so attribute order does
        /// not matter, and compares value lengths and bytes.
        /// </summary>
        private bool CompareAttributes([NotNull] Element peer)
        {
            if (_eleCache != null)
            {
                if (peer._eleCache != null)
                {
                    return _eleCache.CompareAttributes(peer._eleCache);
                }
                _eleCache.SaveAttributes();
            }
            else if (peer._eleCache != null)
            {
                peer._eleCache.SaveAttributes();
            }

            // compare elements
            int attrPos = 0, count = 0;
            // Each step reads a tag and a length, which leaves attrPos at the value bytes, then
            // advances past the value. Example: this holds a="12" and peer holds b="x" then
            // a="12". Tag a is found in peer, the lengths 2 and 2 match and the bytes match, but
            // the count check below fails because peer has two entries.
            while (attrPos < this._attrLastUsedPos)
            {
                count++;
                XMLTag tag = (XMLTag)GetAttributeTag(ref attrPos);
                int len = GetAttributeLength(ref attrPos);

                int position, length;
                if (!peer.GetAttributeValuePositionAndLength(tag, out position, out length))
                    return false;

                if (len != length)
                    return false;

                for (int i = 0; i < len; i++)
                    if (_attrPool[attrPos + i] != peer._attrPool[position + i])
                        return false;

                attrPos += len;
            }

            // need to compare the other way just to find any attributes that this may be missing
            if (count != peer.GetAttributeCount())
                return false;   // including blank line as equal
            return true;
        }

        /// <summary>
        /// Deep structural equality: element info first, then attributes, then the children
        /// compared pairwise in order through recursion.
        /// </summary>
        public bool Equals([NotNull] Element peer)
        {
            if (!CompareElementInfo(peer))
                return false;

            // now check attributes
            if (!CompareAttributes(peer))
                return false;

            // we need to traverse both trees, so that any extra elements
            // that Peer has cause us to fail equivalency
            Element child, peerchild;
            // Both lists advance together. The loop stops at the first mismatch or when either
            // list runs out, and the check below catches lists of unequal length.
            for (child = _firstChild, peerchild = peer._firstChild;
                 child != null && peerchild != null;
                 child = child._nextSib, peerchild = peerchild._nextSib)
            {
                if (!child.Equals(peerchild))
                    return false;
            }

            if (child != null || peerchild != null)
                return false; // peer has portions of tree that we don't have, or visa versa

            return true;
        }
        /*---------------------------------------------*/
        public bool EqualsIgnoreBlanks([NotNull] Element peer)
        {
            // Works like Equals, except that children which are empty structures (no value, no
            // attributes, only empty descendants) are skipped on both sides before pairing.
            if (!CompareElementInfo(peer))
                return false;

            // now check attributes
            if (!CompareAttributes(peer))
                return false;

            // we need to traverse both trees, so that any extra elements
            // that Peer has cause us to fail equivalency
            Element child, peerchild;
            // Example: children x, an empty element, y against children x, y pair x with x and y
            // with y, so the two trees compare equal.
            for (child = GetFirstNonEmptyChild(), peerchild = peer.GetFirstNonEmptyChild();
                 child != null && peerchild != null;
                 child = GetNextNonEmptyChild(child), peerchild = GetNextNonEmptyChild(peerchild))
            {
                if (!child.Equals(peerchild))
                    return false;
            }

            if (child != null || peerchild != null)
                return false; // peer has portions of tree that we don't have, or visa versa

            return true;
        }
        /*=======================================================================*/

        /*---------------------------------------------*/
        public bool MatchesTagAndType(XMLTag tag, string type)
        {
            // A null or empty type matches on tag alone. Otherwise the element's type attribute
            // must exist and compare equal by string.CompareTo, which follows the current
            // culture's rules.
            if (Tag == tag)
            {
                if (!string.IsNullOrEmpty(type))
                {
                    string TypeValue = GetAttributeValue(ATTR_TYPE);
                    if (TypeValue != null &&
                        TypeValue.CompareTo(type) == 0)
                        return true;
                }
                else
                {
                    return true;
                }
            }
            return false;
        }

        /*---------------------------------------------*/
        public ElementCache ElementCache
        {
            // Plain accessor. Unlike the copy paths, assigning here neither sets the cache's _ele
            // back-reference nor connects its id.
            get
            {
                return _eleCache;
            }
            set
            {
                _eleCache = value;
            }
        }

        /*---------------------------------------------*/
        public Element Parent
        {
            get
            {
                return _parent;
            }
        }
        /*---------------------------------------------*/
        public Element NextSib
        {
            get
            {
                return _nextSib;
            }
        }
        /*---------------------------------------------*/
        public Element PrevSib
        {
            get
            {
                return _prevSib;
            }
        }
        /*---------------------------------------------*/
        public Element GetNextSibByTag(XMLTag tag)
        {
            Element node;
            // Scans forward from the next sibling only and returns null when no later sibling has
            // the tag.
            for (node = NextSib; node != null && node.Tag != tag; node = node.NextSib)
                ;
            return node;
        }

        //-------------------------------------------------------------------------
        private Element GetFirstNonEmptyChild()
        {
            // Returns the first child for which IsEmptyStructure is false, or null. Together with
            // GetNextNonEmptyChild it walks the children while ignoring empty ones.
            Element child;
            for (child = this.FirstChild; child != null; child = child.NextSib)
            {
                if (child.IsEmptyStructure())
                    continue;

                return child;
            }
            return null;
        }
        /*---------------------------------------------*/
        private static Element GetNextNonEmptyChild([NotNull] Element prevChild)
        {
            // Continues that walk from prevChild's next sibling, so prevChild itself is never
            // returned.
            Element child;
            for (child = prevChild.NextSib; child != null; child = child.NextSib)
            {
                if (child.IsEmptyStructure())
                    continue;

                return child;
            }
            return null;
        }
        /*---------------------------------------------*/
        public Element FirstChild
        {
            get
            {
                return _firstChild;
            }
        }
        /*---------------------------------------------*/
        public Element LastChild
        {
            get
            {
                return _lastChild;
            }
        }

        /// <summary>
        /// Returns the child at zero-based position n, counting children of every tag, or null past
        /// the end. The last hit is cached in _cachedChildPos and _cachedChildEle so that
        /// sequential access stays cheap.
        /// </summary>
        public Element GetNthChild(int n)
        {
            ushort i;
            Element child;

            if (_cachedChildPos == n)
                return _cachedChildEle;

            // Resuming from the cache works only forward, because the list is walked by next
            // pointers. Example: with position 3 cached, a request for 5 starts at the cached
            // element and steps twice, while a request for 2 restarts from the first child.
            // Insert, move and remove operations reset the cache because they shift positions.
            // Appending does not, since earlier positions are unchanged.
            if (_cachedChildPos != UNSET_POS_USHORT && _cachedChildPos < n)
            {
                child = _cachedChildEle;
                i = _cachedChildPos;
            }
            else
            {
                child = _firstChild;
                i = 0;
            }

            while (child != null)
            {
                if (i == n)
                {
                    _cachedChildPos = i;
                    _cachedChildEle = child;
                    return child;
                }
                i += 1;
                child = child._nextSib;
            }
            return null;
        }

        /*---------------------------------------------*/
        public Element GetFirstChildByTag(XMLTag tag)
        {
            Element child;
            // Linear scan from the first child; the indexer below is shorthand for it.
            for (child = FirstChild; child != null && child.Tag != tag; child = child.NextSib)
                ;
            return child;
        }

        /*---------------------------------------------*/
        public Element this[XMLTag tag]
        {
            get
            {
                return GetFirstChildByTag(tag);
            }
        }

        /*---------------------------------------------*/
        public Element FindChildElement(XMLTag tag, string type = null)
        {
            // Searches direct children only, in order, using MatchesTagAndType's rules.
            // RecursiveFindElement also tests this element and all descendants.
            for (Element child = FirstChild; child != null; child = child.NextSib)
            {
                if (child.MatchesTagAndType(tag, type))
                {
                    return child;
                }
            }

            return null;
        }

        /*---------------------------------------------*/
        public Element RecursiveFindElement(XMLTag tag, string type)
        {
            // Depth-first preorder: this element is tested before its children, so the first match
            // in document order wins.
            if (MatchesTagAndType(tag, type))
            {
                return this;
            }

            for (Element child = FirstChild; child != null; child = child.NextSib)
            {
                Element ele = child.RecursiveFindElement(tag, type);
                if (ele != null)
                    return ele;
            }

            return null;
        }

        /*---------------------------------------------*/
        public void AppendChild([NotNull] Element ele)
        {
            // The child must be detached (DetachChild clears _parent) and owned by this document;
            // elements from another document go through AppendChildFromOtherDoc.
            if (ele._parent != null)
                throw new Exception("Child already attached in AppendChild");

            if (ele._doc != _doc)
                throw new Exception("Child is from another document (use AppendChildFromOtherDoc)");

            // Links the child at the tail; when the list was empty, the tail also becomes the
            // head.
            ele._prevSib = _lastChild;
            ele._nextSib = null;

            if (_lastChild != null)
                _lastChild._nextSib = ele;

            _lastChild = ele;

            if (_firstChild == null)
                _firstChild = _lastChild;

            ele._parent = this;

            // Adding an element with no value, no attributes and only empty descendants does not
            // mark the document changed. ReadFromBuffer appends each child before parsing it, so
            // loading leaves the flag alone.
            if (!_doc.Changed && !ele.IsEmptyStructure())
                _doc.SetChanged();
        }

        /*---------------------------------------------*/
        public Element AppendChildWithID([NotNull] Element ele)
        {
            // Copies ele through the document's CopyElementWithID and appends the copy. Callers
            // must use the returned element, since ele itself is not attached.
            Element newElement = _doc.CopyElementWithID(ele, true);
            AppendChild(newElement);
            return newElement;
        }

        /*---------------------------------------------*/
        public Element AppendChildFromOtherDoc([NotNull] Element ele)
        {
            // Same pattern using CopyElement, for elements owned by another document.
            Element newElement = _doc.CopyElement(ele, true);
            AppendChild(newElement);
            return newElement;
        }

        /* Does not insert at end of child list, use AppendChild to do that. */
        /*---------------------------------------------*/
        public void InsertChild(Element beforeEle, [NotNull] Element ele)
        {
            // Same preconditions as AppendChild. beforeEle must already be a child of this
            // element, and null inserts at the front.
            if (ele._parent != null)
                throw new Exception("Child already attached in InsertChild");
            if (ele._doc != _doc)
                throw new Exception("Child is from another document (use InsertChildFromOtherDoc)");

            if (beforeEle == null)
            {
                // Insert at beginning
                ele._nextSib = _firstChild;
                ele._prevSib = null;
                if (_firstChild != null)
                    _firstChild._prevSib = ele;
                _firstChild = ele;
                // In an empty list the new element becomes both head and tail.
                if (_lastChild == null)
                    _lastChild = _firstChild;
            }
            else
            {
                // Insert before beforeEle
                Element prevsib = beforeEle._prevSib;

                // Splices the new element between beforeEle and its old previous sibling, and the
                // head moves only when beforeEle was first. _lastChild stays valid because
                // beforeEle remains after the new element.
                ele._nextSib = beforeEle;
                ele._prevSib = prevsib;
                if (prevsib != null)
                    prevsib._nextSib = ele;

                beforeEle._prevSib = ele;
                if (_firstChild == beforeEle)
                    _firstChild = ele;
            }

            ele._parent = this;

            // Positions after the insertion point shift by one, so the cached nth-child position
            // is dropped.
            _cachedChildPos = UNSET_POS_USHORT;

            if (!_doc.Changed && !ele.IsEmptyStructure())
                _doc.SetChanged();
        }

        /*---------------------------------------------*/
        public Element InsertChildFromOtherDoc(Element beforeElement, [NotNull] Element ele)
        {
            Element newElement = _doc.CopyElement(ele, true);
            InsertChild(beforeElement, newElement);
            return newElement;
        }

        /*---------------------------------------------*/
        public void MoveChild([NotNull] Element ele, [NotNull] Element newParent)
        {
            // Detaches ele and appends it as newParent's last child; AppendChild's document check
            // applies to the move.
            if (ele._parent != this)
                throw new Exception("Element not a child");

            DetachChild(ele);
            _cachedChildPos = UNSET_POS_USHORT;
            newParent.AppendChild(ele);
        }

        /*---------------------------------------------*/
        public void MoveToFront()
        {
            // A root element, or one that is already first, stays put.
            if (Parent == null || Parent._firstChild == this)
                return;

            // The old neighbours are saved before relinking so the gap can be closed afterwards.
            // Example: with children A B C, moving C to the front links C before A, sets B's next
            // to null and makes B the tail, giving C A B.
            Element nextSib = _nextSib;
            Element prevSib = _prevSib;

            _nextSib = Parent._firstChild;
            _prevSib = null;

            Parent._firstChild._prevSib = this;
            Parent._firstChild = this;

            if (prevSib != null)
                prevSib._nextSib = nextSib;

            if (nextSib != null)
                nextSib._prevSib = prevSib;

            if (Parent._lastChild == this)
                Parent._lastChild = prevSib;

            Parent._cachedChildPos = UNSET_POS_USHORT;
            _doc.SetChanged();
        }

        /*---------------------------------------------*/
        public void MoveToPrev()
        {
            // Swaps this element with its previous sibling; the first child stays put.
            if (Parent == null || Parent._firstChild == this)
                return;

            // Example: with children X A B, moving B back gives B the links X and A, gives A the
            // links B and null, sets X's next to B and makes A the tail, giving X B A.
            Element nextSib = _nextSib;
            Element prevSib = _prevSib;

            _nextSib = _prevSib;
            _prevSib = _prevSib._prevSib;

            if (prevSib != null)
            {
                prevSib._nextSib = nextSib;
                prevSib._prevSib = this;

                if (Parent._firstChild == prevSib)
                    Parent._firstChild = this;
                else
                    _prevSib._nextSib = this;
            }

            if (nextSib != null)
                nextSib._prevSib = prevSib;

            if (Parent._lastChild == this)
                Parent._lastChild = prevSib;

            Parent._cachedChildPos = UNSET_POS_USHORT;
            _doc.SetChanged();
        }

        /*---------------------------------------------*/
        public void MoveToNext()
        {
            // Mirror of MoveToPrev: swaps this element with its next sibling, and the last child
            // stays put. Example: in A B C, moving A forward gives B A C, and B becomes the head.
            if (Parent == null || Parent._lastChild == this)
                return;

            Element nextSib = _nextSib;
            Element prevSib = _prevSib;

            _prevSib = _nextSib;
            _nextSib = _nextSib._nextSib;

            if (nextSib != null)
            {
                nextSib._prevSib = prevSib;
                nextSib._nextSib = this;

                if (Parent._lastChild == nextSib)
                    Parent._lastChild = this;
                else
                    _nextSib._prevSib = this;
            }

            if (prevSib != null)
                prevSib._nextSib = nextSib;

            if (Parent._firstChild == this)
                Parent._firstChild = nextSib;

            Parent._cachedChildPos = UNSET_POS_USHORT;
            _doc.SetChanged();
        }

        /*---------------------------------------------*/
        public void MoveAfter([NotNull] Element peer)
        {
            // peer must be a sibling under the same parent, because _parent is kept as it is. The
            // element is first unlinked, with the head or tail patched when it sat at an end, then
            // linked after peer. If it ends up last, the tail is updated.
            if (_parent == null)
                return;

            if (_prevSib == null)
                _parent._firstChild = _nextSib;
            else
                _prevSib._nextSib = _nextSib;
            if (_nextSib == null)
                _parent._lastChild = _prevSib;
            else
                _nextSib._prevSib = _prevSib;

            _nextSib = peer._nextSib;
            _prevSib = peer;
            if (peer._nextSib != null)
                peer._nextSib._prevSib = this;
            peer._nextSib = this;

            if (_nextSib == null)
                _parent._lastChild = this;

            _parent._cachedChildPos = UNSET_POS_USHORT;
            _doc.SetChanged();
        }

        /*---------------------------------------------*/
        // Named by Shared.Project's photo, video and album models (as 247's Element has it): moves this element in
        // front of peer, under peer's parent when that is another one.
        public void MoveBefore([NotNull] Element peer)
        {
            // Unlinks from the old parent and clears that parent's cached position, then adopts
            // peer's parent and links in front of peer. The tail never needs updating, because
            // peer stays after this element.
            if (_parent == null || this == peer)
                return;

            if (_prevSib == null)
                _parent._firstChild = _nextSib;
            else
                _prevSib._nextSib = _nextSib;
            if (_nextSib == null)
                _parent._lastChild = _prevSib;
            else
                _nextSib._prevSib = _prevSib;
            _parent._cachedChildPos = UNSET_POS_USHORT;

            _parent = peer._parent;
            _prevSib = peer._prevSib;
            _nextSib = peer;
            peer._prevSib = this;
            if (_prevSib == null)
                _parent._firstChild = this;
            else
                _prevSib._nextSib = this;

            _parent._cachedChildPos = UNSET_POS_USHORT;
            _doc.SetChanged();
        }

        /*---------------------------------------------*/
        public void MoveToNth(int trgPos)
        {
            // trgPos counts all children regardless of tag. An element already at that position is
            // left alone.
            if (Parent == null || Parent.GetNthChild(trgPos) == this)
                return;

            // Moves one step at a time with MoveToPrev or MoveToNext, recomputing the position by
            // a full scan after each step. Example: going from position 4 to position 1 takes
            // three MoveToPrev calls. A target beyond either end stops once the element reaches
            // the first or last place.
            int currpos = Parent.GetAnyTagChildPos(this);
            while (currpos != trgPos)
            {
                if (currpos > trgPos)
                {
                    MoveToPrev();
                    if (Parent._firstChild == this)
                        break;
                }
                else
                {
                    MoveToNext();
                    if (Parent._lastChild == this)
                        break;
                }
                currpos = Parent.GetAnyTagChildPos(this);
            }
            _doc.SetChanged();
        }

        /*---------------------------------------------*/
        private int GetAnyTagChildPos(Element ele)
        {
            // Returns the position among all children, whereas GetChildPos counts only siblings
            // with the same tag. Example: with children a, b, a, the second a has position 2 here
            // and 1 from GetChildPos. Returns UNSET_POS when ele is not a child.
            int i = 0;
            for (Element curr = _firstChild; curr != null; curr = curr._nextSib, i++)
            {
                if (curr == ele)
                    return i;
            }
            return UNSET_POS;
        }

        /*---------------------------------------------*/
        public static void SwapChildrenPositions([NotNull] Element ele1, [NotNull] Element ele2)
        {
            // Both elements must share a parent. When ele1 sits right before ele2, moving ele1
            // after ele2 swaps them. Otherwise ele2 goes right after ele1, and ele1 goes where
            // ele2 was: after ele2's old previous sibling, or to the front. Example: swapping A
            // and B in A X B Y gives A B X Y, then B X A Y.
            Element prevEle2 = ele2.PrevSib;
            if (prevEle2 == ele1)
            {
                ele1.MoveAfter(ele2);
            }
            else
            {
                ele2.MoveAfter(ele1);
                if (prevEle2 == null)
                    ele1.MoveToFront();
                else
                    ele1.MoveAfter(prevEle2);
            }
        }

        /*---------------------------------------------*/
        private void RemoveChildrenFromHash([NotNull] Element ele)
        {
            // Recursively unregisters every descendant of ele, but not ele itself: each
            // descendant's cache drops its id connection and the document's id hash removes the
            // element.
            for (Element child = ele.FirstChild; child != null; child = child.NextSib)
            {
                ElementCache eleCache = child._eleCache;
                if (eleCache != null)
                {
                    eleCache.DisconnectElementID();
                }
                _doc.RemoveFromHash(child);
                RemoveChildrenFromHash(child);
            }
        }

        /*---------------------------------------------*/
        public void RemoveChild([CanBeNull] Element ele)
        {
            // Null is ignored. Descendants are unhashed first, then ele is detached, and ele
            // itself is unhashed last. The subtree stays linked under ele, so ele keeps its
            // children after removal.
            if (ele == null)
                return;

            RemoveChildrenFromHash(ele);

            DetachChild(ele);

            ElementCache eleCache = ele._eleCache;
            if (eleCache != null)
            {
                eleCache.DisconnectElementID();
            }
            _doc.RemoveFromHash(ele);
            _cachedChildPos = UNSET_POS_USHORT;
        }

        /*---------------------------------------------*/
        public void RemoveAllChildren()
        {
            // Unhashes the whole subtree, then drops the list by clearing the head and tail. The
            // document is marked changed even when there were no children.
            RemoveChildrenFromHash(this);

            _firstChild = null;
            _lastChild = null;
            _cachedChildPos = UNSET_POS_USHORT;
            _doc.SetChanged();
        }

        /*---------------------------------------------*/
        private bool IsEmptyStructure()
        {
            // True when there is no value, no attribute bytes, and every descendant is itself
            // empty. Such elements do not mark the document changed when attached, and
            // EqualsIgnoreBlanks skips them.
            if (Value != null || HasAttributes())
                return false;

            for (Element child = FirstChild; child != null; child = child.NextSib)
            {
                if (!child.IsEmptyStructure())
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Unlinks ele, clears its parent and patches the head and tail. ele's own sibling pointers
        /// are left stale; AppendChild and InsertChild overwrite them when it is linked again.
        /// MoveChild and RemoveChild reset the cached child position themselves.
        /// </summary>
        internal void DetachChild([NotNull] Element ele)
        {
            if (ele._parent != this)
                throw new Exception("Element not a child");

            Element prevSib = ele._prevSib;
            Element nextSib = ele._nextSib;

            if (prevSib != null)
                prevSib._nextSib = nextSib;
            if (nextSib != null)
                nextSib._prevSib = prevSib;
            if (_lastChild == ele)
                _lastChild = prevSib;
            if (_firstChild == ele)
                _firstChild = nextSib;

            ele._parent = null;

            _doc.SetChanged();
        }
        /*---------------------------------------------*/
        public int GetChildPos([NotNull] Element ele)
        {
            if ((_cachedChildPos != UNSET_POS_USHORT) && (_cachedChildEle == ele))
                return _cachedChildPos;

            // Counts only earlier siblings that share ele's tag, so the result is the index among
            // same-tag children. Returns UNSET_POS when ele is not found.
            XMLTag myTag = ele.Tag;
            Element curr = _firstChild;
            int i = 0;
            while (curr != null)
            {
                if (curr.Tag == myTag)
                {
                    if (curr == ele)
                        return i;
                    i++;
                }
                curr = curr._nextSib;
            }
            return UNSET_POS;
        }

        /*---------------------------------------------*/
        public int GetChildEleCount()
        {
            // Counts by walking the list, since no count is stored.
            Element child = this.FirstChild;
            int i = 0;
            while (child != null)
            {
                i++;
                child = child.NextSib;
            }
            return i;
        }


        /*---------------------------------------------*/
        public Element GetNextTreeElement()
        {
            // Preorder successor: the first child, else the next sibling, else the next sibling of
            // the nearest ancestor that has one. The walk is not bounded by this element's
            // subtree; it continues through the rest of the document and gives null after the last
            // element.
            Element ret;

            if (_firstChild != null)
                return _firstChild;
            if (_nextSib != null)
                return _nextSib;
            for (ret = _parent; ret != null; ret = ret._parent)
            {
                if (ret._nextSib != null)
                    return ret._nextSib;
            }
            return null;
        }

        /*---------------------------------------------*/
        public Element GetNextTreeElement(XMLTag tag)
        {
            // Follows the same preorder walk and returns the first later element with the tag;
            // this element itself is not tested.
            Element thisEle = this;

            while ((thisEle = thisEle.GetNextTreeElement()) != null)
                if (thisEle._tag == tag)
                    return thisEle;

            return null;
        }

        /*=======================================================================*/
        public string GetIDValue()
        {
            // A cached id wins. Otherwise _idPos, which points at the id entry's length field,
            // avoids scanning the pool. Returns null when neither holds an id.
            ElementCache eleCache = _eleCache;
            if (eleCache != null)
            {
                string id = eleCache.ElementID;
                if (id != null)
                {
                    return id;
                }
            }
            if (_idPos == UNSET_POS)
            {
                return null;
            }

            // The pool is read under the element lock, the same lock that attribute edits take.
            LockElement();
            try
            {
                int idPos;
                int len = GetIDLength(out idPos);
                if (len == UNSET_POS)
                    return null;

                return Document.ByteArrayToString(_attrPool, idPos, len);
            }
            finally
            {
                UnLockElement();
            }
        }

        /// <summary>
        /// Same lookup without taking the lock, for use where the lock is already held.
        /// </summary>
        internal string GetIDValueNoLock()
        {
            ElementCache eleCache = _eleCache;
            if (eleCache != null)
            {
                string id = eleCache.ElementID;
                if (id != null)
                {
                    return id;
                }
            }
            if (_idPos == UNSET_POS)
            {
                return null;
            }

            int idPos;
            int len = GetIDLength(out idPos);
            if (len == UNSET_POS)
                return null;

            return Document.ByteArrayToString(_attrPool, idPos, len);
        }

        /*---------------------------------------------*/
        private int GetIDLength(out int pos)
        {
            // Returns UNSET_POS and position 0 when there is no id. Otherwise it decodes the
            // length at _idPos and leaves pos at the first value byte.
            if (_idPos == UNSET_POS)
            {
                pos = 0;
                return UNSET_POS;
            }
            else
            {
                pos = _idPos;
                return GetAttributeLength(ref pos);
            }
        }

        /*---------------------------------------------*/
        [CanBeNull]
        public string GetAttributeValue(XMLTag tag)
        {
            // Locking wrapper over GetAttributeValueNoLock; null means the attribute is absent.
            LockElement();
            try
            {
                return GetAttributeValueNoLock(tag);
            }
            finally
            {
                UnLockElement();
            }
        }

        /*---------------------------------------------*/
        [CanBeNull]
        private string GetAttributeValueNoLock(XMLTag tag)
        {
            string value = null;
            int valuePosition;
            int valueLength;

            if (GetAttributeValuePositionAndLength(tag, out valuePosition, out valueLength))
                value = Document.ByteArrayToString(_attrPool, valuePosition, valueLength);

            return value;
        }

        /*---------------------------------------------*/
        [NotNull]
        public AttributeList GetAttributes(string startsWith)
        {
            // Returns name and value pairs in pool order. A non-null startsWith keeps only tags
            // whose name begins with it, compared ordinally, and an empty string keeps all.
            // Example: startsWith "x" keeps x and xy but not ax.
            AttributeList attributes = new AttributeList();

            int pos = 0;
            LockElement();
            try
            {
                while (pos < _attrLastUsedPos)
                {
                    XMLTag tag = (XMLTag)GetAttributeTag(ref pos);
                    int len = GetAttributeLength(ref pos);

                    bool goodAttr;
                    if (startsWith != null)
                    {
                        string curAttrName = XMLTagStrings.GetTagName(tag);
                        if (curAttrName.Length >= startsWith.Length &&
                            curAttrName.Substring(0, startsWith.Length) == startsWith)
                        {
                            goodAttr = true;
                        }
                        else
                        {   // dont' want
                            goodAttr = false;
                        }
                    }
                    else
                    {   // want them all
                        goodAttr = true;
                    }

                    if (goodAttr == true)
                    {
                        string value = Document.ByteArrayToString(_attrPool, pos, len);
                        AttributePair pair = new AttributePair(tag, value);
                        attributes.Add(pair);
                    }

                    pos += len;
                }
            }
            finally
            {
                UnLockElement();
            }
            return attributes;
        }

        /*---------------------------------------------*/
        public bool GetAttribute(int nth, out XMLTag tag, out string val)
        {
            // Returns the nth attribute in pool order as a tag and text. On a miss, the outs are
            // NO_TAG and an empty string.
            LockElement();
            try
            {
                int valPosition;
                int valLength;

                if (GetAttribute(nth, out tag, out valPosition, out valLength))
                {
                    val = Document.ByteArrayToString(_attrPool, valPosition, valLength);
                    return true;
                }
            }
            finally
            {
                UnLockElement();
            }
            tag = NO_TAG;
            val = "";
            return false;
        }

        /*---------------------------------------------*/
        private bool GetAttribute(int nth, out XMLTag tag, out int valPosition, out int valLength)
        {
            // Walks the pool counting entries. The outs give the value's offset and byte length,
            // so callers can read the value without building a string.
            if (_attrPool == null)
            {
                tag = NO_TAG;
                valPosition = UNSET_POS;
                valLength = 0;
                return false;
            }

            int pos = 0, count = 0;
            while (pos < _attrLastUsedPos)
            {
                XMLTag curTag = (XMLTag)GetAttributeTag(ref pos);
                int len = GetAttributeLength(ref pos);
                if (count == nth)
                {
                    tag = curTag;
                    valPosition = pos;
                    valLength = len;
                    return true;
                }
                pos += len;
                count += 1;
            }
            tag = NO_TAG;
            valPosition = UNSET_POS;
            valLength = 0;
            return false;
        }

        /*---------------------------------------------*/
        public int GetAttributeCount()
        {
            // Empty pools are answered before locking. Each step skips the two tag bytes, decodes
            // the variable-width length and skips the value. The do-while runs at least once,
            // which is why empty pools must return first.
            if (_attrPool == null)
                return 0;
            if (_attrLastUsedPos == 0)
                return 0;

            int count = 0;
            int pos = 0;
            LockElement();
            try
            {
                do
                {
                    pos += 2;	// bypass tag
                    int len = GetAttributeLength(ref pos);
                    pos += len;	// bypass value
                    count++;
                }
                while (pos < this._attrLastUsedPos);
            }
            finally
            {
                UnLockElement();
            }
            return count;
        }

        /*---------------------------------------------*/
        private int GetAttributeIndexPosition(XMLTag tag)
        {
            // Returns the offset of the first entry with the tag, pointing at its tag bytes, or
            // UNSET_POS. Tags are stored low byte first, so tag 0x0102 is found as the bytes 0x02,
            // 0x01.
            if (_attrPool == null || _attrLastUsedPos == 0)
                return UNSET_POS;

            LockElement();
            try
            {
                int pos = 0;
                do
                {
                    byte lowTag = _attrPool[pos];
                    byte hiTag = _attrPool[pos + 1];
                    if (((ushort)tag) == (lowTag + ((ushort)(hiTag << 8))))
                        return pos;

                    pos += 2;	// bypass tag

                    int len = GetAttributeLength(ref pos);
                    pos += len;	// pass to next attribute
                }
                while (pos < this._attrLastUsedPos);
            }
            finally
            {
                UnLockElement();
            }
            return UNSET_POS;
        }
        /*---------------------------------------------*/
        private int GetAttributeLengthPosition(XMLTag tag)
        {
            // The length field follows the two tag bytes.
            int attrIndexPostion = GetAttributeIndexPosition(tag);
            if (attrIndexPostion != UNSET_POS)
                return attrIndexPostion + 2;
            else
                return UNSET_POS;
        }
        /*---------------------------------------------*/
        private bool GetAttributeValuePositionAndLength(XMLTag tag,
                                                        out int valuePosition,
                                                        out int valueLength)

        {
            // Decoding the length moves valuePosition past the length field to the first value
            // byte. Example: an entry at offset 10 with a one-byte length gives length position 12
            // and value position 13.
            int attrLenPos = GetAttributeLengthPosition(tag);
            if (attrLenPos != UNSET_POS)
            {
                valuePosition = attrLenPos;
                valueLength = GetAttributeLength(ref valuePosition);
                return true;
            }
            valuePosition = UNSET_POS;
            valueLength = 0;
            return false;
        }

        /*---------------------------------------------*/
        internal bool FindAttributeName(XMLTag tag)
        {
            // UNSET_POS is -1, so any found offset, including 0, is non-negative.
            int tagPos = GetAttributeIndexPosition(tag);
            return tagPos >= 0;
        }


        /*---------------------------------------------*/
        public void SetAttributeValue(XMLTag tag, [NotNull] string value)
        {
            // While the document is unchanged, an identical value returns early without a rewrite;
            // once it has changed, every call rewrites. A rewrite removes the old entry and
            // appends a new one, so the attribute moves to the end of the pool order, which Write
            // and the CRC walks follow.
            if (!_doc.Changed)
            {
                if (GetAttributeValue(tag) != value)
                    _doc.SetChanged();
                else
                    return;
            }
            LockElement();
            try
            {
                RemoveAttributeNoLock(tag);

                byte[] valueBytes = Encoding.UTF8.GetBytes(value);
                SetAttributeValue(tag, valueBytes, valueBytes.Length);
            }
            finally
            {
                UnLockElement();
            }
        }

        /*---------------------------------------------*/
        public void SetAttributeValueFromByteArray(XMLTag tag, [NotNull] byte[] valueBytes)
        {
            // Byte-array variant. The equality test runs inside the lock through
            // IsAttributeEqualToNoLock, which treats a missing attribute as equal to an empty
            // array. Writing empty bytes to an absent attribute is therefore a no-op on an
            // unchanged document.
            LockElement();
            try
            {
                if (!_doc.Changed)
                {
                    if (!IsAttributeEqualToNoLock(tag, valueBytes))
                        _doc.SetChanged();
                    else
                        return;
                }
                RemoveAttributeNoLock(tag);
                SetAttributeValue(tag, valueBytes, valueBytes.Length);
            }
            finally
            {
                UnLockElement();
            }
        }

        /*---------------------------------------------*/
        private void SetAttributeValue(XMLTag tag, byte[] value, int len)
        {
            // Appends an entry without removing an existing one with the same tag. Callers that
            // replace a value remove the old entry first, while ReadFromBuffer appends directly.
            // When this element is not the last one whose attributes changed, ResetLastAttr trims
            // the previous element's pool.
            if (_doc._lastEleChangedAttr != this)
                ResetLastAttr(this);

            // An entry takes two tag bytes, the length field and the value. Example: a 3-byte
            // value needs 2 + 1 + 3 = 6 bytes, and a 300-byte value needs 2 + 3 + 300 = 305.
            int newLen = 2 + GetAttributeLengthBytes(len) + len;

            // if attr pool overflowed.  Copy into a larger buffer
            int spaceRequired;
            // A first pool is at least DEFAULT_ATTR_POOL_SIZE bytes. It reuses the document's
            // parked spare buffer when that is large enough, taking it out of the spare slot so no
            // other element gets it.
            if (_attrPool == null)
            {
                spaceRequired = newLen;
                int newPoolLen = (spaceRequired < DEFAULT_ATTR_POOL_SIZE) ? DEFAULT_ATTR_POOL_SIZE : spaceRequired;
                byte[] lastbuf = _doc._lastAttrPool;
                if (lastbuf != null && newPoolLen <= lastbuf.Length)
                {
                    _attrPool = lastbuf;
                    _doc._lastAttrPool = null;
                }
                else
                {
                    _attrPool = new byte[newPoolLen];
                }
            }
            else
            {
                spaceRequired = _attrLastUsedPos + newLen;
            }


            // Growth rule: below the default size, use the default; if the need exceeds twice the
            // current capacity, use exactly the need; otherwise double. Example: capacity 512 with
            // 500 used and a 20-byte entry needs 520, which is not above 1024, so the pool grows
            // to 1024.
            if (spaceRequired > _attrPool.Length)
            {
                int newPoolLen;
                if (spaceRequired < DEFAULT_ATTR_POOL_SIZE)
                    newPoolLen = DEFAULT_ATTR_POOL_SIZE;
                else if (spaceRequired > _attrPool.Length * 2)
                    newPoolLen = spaceRequired;
                else
                    newPoolLen = 2 * _attrPool.Length;
                byte[] newPool = new byte[newPoolLen];
                _attrPool.CopyTo(newPool, 0);
                _attrPool = newPool;
            }

            // _idPos records the offset right after the tag bytes, which is the length field that
            // GetIDLength decodes.
            WriteAttributeTag(tag, ref _attrLastUsedPos);
            if (tag == ATTR_ID)
                _idPos = _attrLastUsedPos;
            WriteAttributeLength(len, ref _attrLastUsedPos);
            Buffer.BlockCopy(value, 0, _attrPool, _attrLastUsedPos, len);
            _attrLastUsedPos += len;

            // A new id entry is registered in the document's id hash after its bytes are written.
            if (tag == ATTR_ID)
                _doc.AddToHashNoLock(this);
        }

        /// <summary>
        /// The document remembers the last element whose attributes changed. When another element
        /// takes over, the previous element's pool is trimmed to its used size if at least one
        /// whole 16-byte block is spare. Its larger buffer is then parked in _lastAttrPool for the
        /// next element that needs a fresh pool. Example: capacity 512 with 40 bytes used gives 32
        /// &gt; 2, so a 40-byte copy replaces the pool and the 512-byte array is parked.
        /// </summary>
        private void ResetLastAttr(Element newLastEle)
        {
            if ((_doc._lastEleChangedAttr != null)
                && (_doc._lastEleChangedAttr._attrPool != null)
                && (_doc._lastEleChangedAttr._attrPool.Length / 16) > (_doc._lastEleChangedAttr._attrLastUsedPos / 16))
            {
                int newSize = _doc._lastEleChangedAttr._attrLastUsedPos;
                byte[] newAttrPool = new byte[newSize];
                _doc._lastAttrPool = _doc._lastEleChangedAttr._attrPool;
                Buffer.BlockCopy(_doc._lastEleChangedAttr._attrPool, 0, newAttrPool, 0, _doc._lastEleChangedAttr._attrLastUsedPos);
                _doc._lastEleChangedAttr._attrPool = newAttrPool;
            }
            _doc._lastEleChangedAttr = newLastEle;
        }
        /*---------------------------------------------*/
        /// <summary>Copy all attributes from one element to another, replacing any attributes that are already set in the target element.</summary>
        /// <param name="peer">The element to copy attributes from.</param>
        public void CloneAttributesFrom([NotNull] Element peer)
        {
            // Clears this element's attributes and id registration first. A peer cache is cloned,
            // or saved into the peer's pool when it cannot be cloned, before the peer's pool is
            // copied.
            RemoveAllAttributes();

            ElementCache eleCache = peer._eleCache;
            if (eleCache != null)
            {
                ElementCache newCache = eleCache.CloneAttributes();
                if (newCache == null)
                {
                    eleCache.SaveAttributes();
                }
                else
                {
                    newCache._ele = this;
                    _eleCache = newCache;
                    newCache.ConnectElementID();
                }
            }

            // A peer without attribute bytes leaves this element with none.
            if (peer._attrLastUsedPos == 0)
                return;

            // The copy is sized to the used bytes only, with no spare capacity, so the next added
            // attribute reallocates it. The id offset carries over because the layout is
            // identical.
            _attrPool = new byte[peer._attrLastUsedPos];
            Buffer.BlockCopy(peer._attrPool, 0, _attrPool, 0, peer._attrLastUsedPos);
            _attrLastUsedPos = peer._attrLastUsedPos;
            _idPos = peer._idPos;
            _doc.AddToHash(this);
        }

        /*---------------------------------------------*/
        /// <summary>Copy all attributes from one element to another, overwriting any preset attributes in the target element.</summary>
        /// <param name="peer">The element to copy attributes from.</param>
        public void AppendAttributesFrom([NotNull] Element peer)
        {
            // Goes through the string WriteAttribute, so each peer value replaces this element's
            // value and moves that attribute to the end of the pool. An empty peer value removes
            // this element's non-empty value instead of copying an empty attribute.
            AttributeList peerList = peer.GetAttributes(null);
            for (int i = 0; i < peerList.Count; i++)
            {
                WriteAttribute(peerList[i].Tag, peerList[i].Value);
            }
        }

        /*---------------------------------------------*/
        private static bool FindAttributeValue(XMLTag tag, [NotNull] AttributeList list, out string value)
        {
            // Linear search of an already extracted list. The first pair with the tag wins, and
            // value stays null when no pair matches.
            value = null;
            foreach (AttributePair pair in list)
            {
                if (pair.Tag.CompareTo(tag) == 0)
                {
                    value = pair.Value;
                    return true;
                }
            }

            return false;
        }

        /*---------------------------------------------*/
        public void RemoveMatchingAttributes([CanBeNull] Element original, [CanBeNull] List<XMLTag> keyTags)
        {
            // Attributes with the same value in both elements are removed from both, except tags
            // listed in keyTags, which are only counted. A null original argument does nothing.
            if (original == null)
                return;

            AttributeList thisList = GetAttributes(null);
            AttributeList compList = original.GetAttributes(null);

            // iterate over attributes in this element, delete from both elements if attr/value are same in both elements
            int numCommonKeyTags = 0;
            foreach (AttributePair thisPair in thisList)
            {
                string compValue;
                if (FindAttributeValue(thisPair.Tag, compList, out compValue))
                {
                    if (thisPair.Value == compValue)
                    {
                        if (keyTags != null && keyTags.Contains(thisPair.Tag))
                        {
                            numCommonKeyTags++;
                        }
                        else
                        {
                            RemoveAttribute(thisPair.Tag);
                            original.RemoveAttribute(thisPair.Tag);
                        }
                    }
                }
            }

            // If this element and the comparison element contain exactly the key attributes,
            // and all other attributes match, then remove all attributes from both.
            int numKeyTags = (keyTags == null) ? 0 : keyTags.Count;
            // Clears both elements only when every key tag matched and neither side has anything
            // left besides key tags. Example: with keyTags [id] and both elements holding id=1 and
            // a=2, a is removed from both and one key tag matches. Both then hold one attribute,
            // so both are cleared. If this element also held b=3, its count would be 2 and both
            // would keep their ids.
            if (numCommonKeyTags == numKeyTags && GetAttributes(null).Count == numKeyTags)
            {
                // Check the original and target elements
                compList = original.GetAttributes(null);
                if (compList.Count == numKeyTags)
                {
                    // The elements are the same, so we don't need to record change, mark for deletion, etc.  Just wipe it out.
                    RemoveAllAttributes();
                    original.RemoveAllAttributes();
                }
            }
        }

        /*---------------------------------------------*/
        public void PropagateAttributeChanges([NotNull] Element original, [NotNull] Element target)
        {
            // Set modified attributes in the target element
            AttributeList thisList = GetAttributes(null);
            // Three-way merge: this element is an edited copy, the original argument is its
            // starting point, and target is another copy that may carry its own edits. A value
            // here is written into target when target lacks the tag, when the value differs from
            // original, or when original lacked the tag. An unchanged value leaves target's own
            // edit in place.
            AttributeList origList = original.GetAttributes(null);
            AttributeList targList = target.GetAttributes(null);

            // Set any attributes in this that are changed from the original (and not added afterwards in target)
            foreach (AttributePair thisPair in thisList)
            {
                string targValue;
                // Example: original c=1, this c=2 and target c=3 give target c=2. Original c=1,
                // this c=1 and target c=3 keep target's 3.
                if (!FindAttributeValue(thisPair.Tag, targList, out targValue))
                {
                    // the target doesn't have it; just propagate
                    target.SetAttributeValue(thisPair.Tag, thisPair.Value);
                    continue;
                }
                string origValue;
                if (FindAttributeValue(thisPair.Tag, origList, out origValue))
                {
                    // in original and target
                    if (origValue == thisPair.Value)
                        continue; // It's the same as it was, so it must be other changes were made (that we want to keep)
                    // attr have been updated, update the target
                    target.SetAttributeValue(thisPair.Tag, thisPair.Value);
                }
                else
                {
                    // in target, but not original (must be new, so set it in target)
                    target.SetAttributeValue(thisPair.Tag, thisPair.Value);
                }
            }

            // Remove attributes from the target that are removed in the source (not added after source element was saved)
            foreach (AttributePair origPair in origList)
            {
                string thisValue;
                // Tags present in original but gone from this element are removed from target,
                // whatever value target holds.
                if (!FindAttributeValue(origPair.Tag, thisList, out thisValue))
                {
                    target.RemoveAttribute(origPair.Tag);
                }
            }
        }

        /*---------------------------------------------*/
        private void RemoveAttributeNoLock(XMLTag tag)
        {
            // Despite the variable name, the offset found is the start of the entry, at its tag
            // bytes. The rest of the pool is shifted down over the entry and the used length
            // shrinks, while capacity is kept.
            int attrLenPos = GetAttributeIndexPosition(tag);
            if (attrLenPos == UNSET_POS)
                return;

            // Removing the id unregisters the element and clears _idPos.
            if (tag == ATTR_ID)
            {
                _doc.RemoveFromHashNoLock(this);
                _idPos = UNSET_POS;
            }

            int lookInPos = attrLenPos;
            int pastInPos = lookInPos + 2;
            int attrLen = GetAttributeLength(ref pastInPos);
            pastInPos += attrLen;

            int bytesToRemove = pastInPos - lookInPos;
            int bytesPastRemove = _attrLastUsedPos - pastInPos;

            // An id entry after the removed one moves down by the removed size. Example: with a
            // six-byte entry at 0 and the id entry's length field at 8, removing the first entry
            // leaves _idPos at 2.
            if (_idPos != UNSET_POS)
            {
                if (_idPos >= pastInPos)
                {
                    int ridPos = _idPos - bytesToRemove;
                    _idPos = ridPos;
                }
            }

            if (pastInPos < _attrLastUsedPos)
                Buffer.BlockCopy(_attrPool, pastInPos, _attrPool, lookInPos, bytesPastRemove);
            _attrLastUsedPos -= bytesToRemove;
            _doc.SetChanged();
        }
        /*---------------------------------------------*/
        public void RemoveAttribute(XMLTag tag)
        {
            // Locking wrapper. An absent tag is a no-op, and any real removal marks the document
            // changed.
            LockElement();
            try
            {
                RemoveAttributeNoLock(tag);
            }
            finally
            {
                UnLockElement();
            }
        }
        /*---------------------------------------------*/
        public void RemoveAllAttributes()
        {
            LockElement();
            try
            {
                // Drops the pool entirely rather than zeroing it, after unregistering any id. The
                // document's spare slot is cleared only when it holds this same array. The
                // document is marked changed even when there were no attributes.
                _doc.RemoveFromHashNoLock(this);
                _idPos = UNSET_POS;
                if (_doc._lastAttrPool == _attrPool)
                    _doc._lastAttrPool = null;
                _attrPool = null;
                _attrLastUsedPos = 0;
                _doc.SetChanged();
            }
            finally
            {
                UnLockElement();
            }
        }


        /*---------------------------------------------*/
        public bool DoesAttributeExist(XMLTag tag)
        {
            // Equivalent to FindAttributeName; both locate the entry by tag.
            return GetAttributeIndexPosition(tag) != UNSET_POS;
        }

        /*---------------------------------------------*/
        public bool IsAttributeEqualTo(XMLTag tag, [NotNull] byte[] valueBytes)
        {
            LockElement();
            try
            {
                return IsAttributeEqualToNoLock(tag, valueBytes);
            }
            finally
            {
                UnLockElement();
            }
        }

        /*---------------------------------------------*/
        public bool IsAttributeEqualToNoLock(XMLTag tag, [NotNull] byte[] valueBytes)
        {
            // Compares the raw stored bytes with valueBytes. A missing attribute equals an empty
            // array, so absent and empty count as the same.
            int comparisonValueLength = valueBytes.Length;
            int position;
            int length;

            if (GetAttributeValuePositionAndLength(tag, out position, out length))
            {
                if (length != comparisonValueLength)
                    return false;

                for (int i = 0; i < comparisonValueLength; i++)
                {
                    if (_attrPool[position + i] != valueBytes[i])
                    {
                        return false;
                    }
                }

                return true;
            }

            return (comparisonValueLength == 0);
        }

        /// <remarks>Length is handled differently based on its value as follows:
        ///      byte_0       byte_1      byte_2     byte_3     byte_4    Value of len
        ///	  --------      -------     -------    -------    -------   ------------
        ///	       x            x           x          x          x       <  0xFF     1 byte
        ///		0xFF         0xFF         x          x          x       >= 0xFF     6 bytes
        ///		0xFF          x           y          y          y       >= 0xFF     3 bytes
        /// </remarks>
        /*---------------------------------------------*/
        private int GetAttributeTag(ref int pos)
        {
            // Reads the two tag bytes, low byte first, and leaves pos at the length field.
            // Example: the bytes 0x34, 0x12 give 0x1234.
            byte low = _attrPool[pos];
            byte hi = _attrPool[pos + 1];
            pos += 2;

            return (ushort)((hi << 8) + low);
        }

        /*---------------------------------------------*/
        private void WriteAttributeTag(XMLTag tag, ref int pos)
        {
            // Writes the inverse: low byte, then high byte.
            byte lowTag = (byte)(((ushort)tag) % 256);
            byte hiTag = (byte)(((ushort)tag) / 256);
            _attrPool[pos++] = lowTag;
            _attrPool[pos++] = hiTag;
        }

        /*---------------------------------------------*/
        private int GetAttributeLength(ref int pos)
        {
            // Decodes the variable-width length and leaves pos at the first value byte. A first
            // byte below 0xFF is the length itself. 0xFF followed by a byte that is not 0xFF means
            // the next two bytes hold the length, high byte first. 0xFF 0xFF means the next four
            // bytes hold it, high byte first. Example: 0xFF 0x01 0x2C decodes to 256 + 44 = 300.
            byte b0 = _attrPool[pos];
            if (b0 == 0xFF)
            {
                byte b1 = _attrPool[pos + 1];
                byte b2 = _attrPool[pos + 2];
                if (b1 == 0xFF)
                {
                    byte b3 = _attrPool[pos + 3];
                    byte b4 = _attrPool[pos + 4];
                    byte b5 = _attrPool[pos + 5];
                    pos += 6;

                    return (int)((b2 << 24) + (b3 << 16) + (b4 << 8) + b5);
                }
                else
                {
                    pos += 3;
                    return (int)((b1 << 8) + b2);
                }
            }
            else
            {
                pos += 1;
                return (int)b0;
            }
        }

        /*---------------------------------------------*/
        private static int GetAttributeLengthBytes(int len)
        {
            // Chooses 1, 3 or 6 bytes, for WriteAttributeLength and for the entry size. The 3-byte
            // form stops below 0xFF00 because a length whose high byte is 0xFF would start with
            // 0xFF 0xFF and be read back as the 6-byte form.
            if (len < 0xFF)
                return 1;

            if (len < (int)0xFF00)
                return 3;

            return 6;
        }

        /*---------------------------------------------*/
        private void WriteAttributeLength(int len, ref int pos)
        {
            // Mirror of GetAttributeLength with the same thresholds. Example: 300 writes 0xFF, 1,
            // 44, and 70000 writes 0xFF 0xFF followed by 0, 1, 17, 112.
            if (len < 0xFF)
            {
                _attrPool[pos++] = (byte)len;
            }
            else if (len < (int)0xFF00)
            {
                _attrPool[pos++] = 0xFF;
                _attrPool[pos++] = (byte)(len / 256);
                _attrPool[pos++] = (byte)(len % 256);
            }
            else
            {
                _attrPool[pos++] = 0xFF;
                _attrPool[pos++] = 0xFF;
                _attrPool[pos++] = (byte)((len >> 24) & 0xFF);
                _attrPool[pos++] = (byte)((len >> 16) & 0xFF);
                _attrPool[pos++] = (byte)((len >> 8) & 0xFF);
                _attrPool[pos++] = (byte)(len & 0xFF);
            }
        }
        /*---------------------------------------------*/
        public bool HasAttributes()
        {
            // Looks at the used bytes, so an allocated but empty pool counts as having no
            // attributes.
            return _attrLastUsedPos > 0;
        }

        // It's now more than attributes, but those are the main part of this.
        #region attribute translators

        /*---------------------------------------------*/
        public bool GetBoolAttribute(XMLTag tag)
        {
            // A missing or empty value gives false. A single '1' or '0' byte is answered directly;
            // anything else goes to SysConvert.ByteArrayToInt, and any non-zero result is true.
            int position, length;
            int value;

            if (!GetAttributeValuePositionAndLength(tag, out position, out length) || length == 0)
                return false;

            if (length == 1)
            {
                var flagByte = _attrPool[position];
                if (flagByte == '1')
                    return true;

                if (flagByte == '0')
                    return false;
            }

            SysConvert.ByteArrayToInt(_attrPool, position, length, out value);
            return value != 0;
        }

        /*---------------------------------------------*/
        public bool GetBoolAttribute(XMLTag tag, out bool retValue)
        {
            // Returns whether a value was present and understood. '1' and '0' always succeed, and
            // other text reports ByteArrayToInt's success flag.
            int position, length;
            int value;

            if (!GetAttributeValuePositionAndLength(tag, out position, out length) || length == 0)
            {
                retValue = false;
                return false;
            }


            if (length == 1)
            {
                var chr = _attrPool[position];
                if (chr == '1')
                {
                    retValue = true;
                    return true;
                }

                if (chr == '0')
                {
                    retValue = false;
                    return true;
                }
            }

            bool ret = SysConvert.ByteArrayToInt(_attrPool, position, length, out value);
            retValue = value != 0;
            return ret;
        }


        /*---------------------------------------------*/
        public void WriteAttribute(XMLTag tag, bool val)
        {
            // False is stored as absence. An existing attribute that reads true is removed, one
            // that already reads false is left as it is, and a missing one stays missing. True is
            // stored as "1".
            if (!val)
            {
                if (FindAttributeName(tag))
                {
                    if (GetBoolAttribute(tag))
                        RemoveAttribute(tag);
                    else
                        return;
                }
            }
            else
            {
                SetAttributeValueFromByteArray(tag, valueBytesForTrue);
            }
        }


        /*---------------------------------------------*/
        public void WriteAttributeEmptyIsSig(XMLTag tag, bool val)
        {
            // Always stores "1" or "0", so false is recorded explicitly instead of by absence.
            if (val)
                SetAttributeValueFromByteArray(tag, valueBytesForTrue);
            else
                SetAttributeValueFromByteArray(tag, valueBytesForFalse);
        }


        /*---------------------------------------------*/
        public byte GetByteAttribute(XMLTag tag)
        {
            // A missing or empty value gives 0. Otherwise the text is parsed as an int and
            // truncated to a byte, so 300 becomes 44.
            int position, length;
            int value;

            if (!GetAttributeValuePositionAndLength(tag, out position, out length) || length == 0)
                return 0;

            SysConvert.ByteArrayToInt(_attrPool, position, length, out value);
            return (byte)value;
        }


        /*---------------------------------------------*/
        public bool GetByteAttribute(XMLTag tag, out byte retValue)
        {
            // Returns ByteArrayToInt's success flag, with retValue holding the truncated result.
            int position, length;
            int value;

            if (!GetAttributeValuePositionAndLength(tag, out position, out length) || length == 0)
            {
                retValue = 0;
                return false;
            }

            bool ret = SysConvert.ByteArrayToInt(_attrPool, position, length, out value);
            retValue = (byte)value;
            return ret;
        }


        /*---------------------------------------------*/
        public void WriteAttribute(XMLTag tag, byte val)
        {
            // Zero follows the same absence rule as the bool overload. Other values are written as
            // the bytes from SysConvert.IntToByteArray.
            if (val == 0)
            {
                if (FindAttributeName(tag))
                {
                    if (GetByteAttribute(tag) != 0)
                        RemoveAttribute(tag);
                    else
                        return;
                }
            }
            else
            {
                byte[] valueBytes = SysConvert.IntToByteArray(val);
                SetAttributeValueFromByteArray(tag, valueBytes);
            }
        }


        /*---------------------------------------------*/
        public void WriteAttributeEmptyIsSig(XMLTag tag, byte val)
        {
            // Always writes, so zero is stored explicitly.
            byte[] valueBytes = SysConvert.IntToByteArray(val);
            SetAttributeValueFromByteArray(tag, valueBytes);
        }


        /*---------------------------------------------*/
        public sbyte GetSByteAttribute(XMLTag tag)
        {
            // Same parse as the byte reader, truncated to sbyte, so 200 becomes -56.
            int position, length;
            int value;

            if (!GetAttributeValuePositionAndLength(tag, out position, out length) || length == 0)
                return 0;

            SysConvert.ByteArrayToInt(_attrPool, position, length, out value);
            return (sbyte)value;
        }


        /*---------------------------------------------*/
        public bool GetSByteAttribute(XMLTag tag, out sbyte retValue)
        {
            int position, length;
            int value;

            if (!GetAttributeValuePositionAndLength(tag, out position, out length) || length == 0)
            {
                retValue = 0;
                return false;
            }

            bool ret = SysConvert.ByteArrayToInt(_attrPool, position, length, out value);
            retValue = (sbyte)value;
            return ret;
        }


        /*---------------------------------------------*/
        public void WriteAttribute(XMLTag tag, sbyte val)
        {
            // Zero is represented by absence, as in the other numeric writers.
            if (val == 0)
            {
                if (FindAttributeName(tag))
                {
                    if (GetSByteAttribute(tag) != 0)
                        RemoveAttribute(tag);
                    else
                        return;
                }
            }
            else
            {
                byte[] valueBytes = SysConvert.IntToByteArray(val);
                SetAttributeValueFromByteArray(tag, valueBytes);
            }
        }


        /*---------------------------------------------*/
        public void WriteAttributeEmptyIsSig(XMLTag tag, sbyte val)
        {
            byte[] valueBytes = SysConvert.IntToByteArray(val);
            SetAttributeValueFromByteArray(tag, valueBytes);
        }


        /*---------------------------------------------*/
        public short GetShortAttribute(XMLTag tag)
        {
            // Truncates the parsed int to 16 bits, so 70000 becomes 4464.
            int position, length;
            int value;

            if (!GetAttributeValuePositionAndLength(tag, out position, out length) || length == 0)
                return 0;

            SysConvert.ByteArrayToInt(_attrPool, position, length, out value);
            return (short)value;
        }


        /*---------------------------------------------*/
        public bool GetShortAttribute(XMLTag tag, out short retValue)
        {
            int position, length;
            int value;

            if (!GetAttributeValuePositionAndLength(tag, out position, out length) || length == 0)
            {
                retValue = 0;
                return false;
            }

            bool ret = SysConvert.ByteArrayToInt(_attrPool, position, length, out value);
            retValue = (short)value;
            return ret;
        }


        /*---------------------------------------------*/
        public void WriteAttribute(XMLTag tag, short val)
        {
            if (val == 0)
            {
                if (FindAttributeName(tag))
                {
                    if (GetShortAttribute(tag) != 0)
                        RemoveAttribute(tag);
                    else
                        return;
                }
            }
            else
            {
                byte[] valueBytes = SysConvert.IntToByteArray(val);
                SetAttributeValueFromByteArray(tag, valueBytes);
            }
        }


        /*---------------------------------------------*/
        public void WriteAttributeEmptyIsSig(XMLTag tag, short val)
        {
            byte[] valueBytes = SysConvert.IntToByteArray(val);
            SetAttributeValueFromByteArray(tag, valueBytes);
        }


        /*---------------------------------------------*/
        public ushort GetUShortAttribute(XMLTag tag)
        {
            // Truncates to 16 unsigned bits, so -1 becomes 65535.
            int position, length;
            int value;

            if (!GetAttributeValuePositionAndLength(tag, out position, out length) || length == 0)
                return 0;

            SysConvert.ByteArrayToInt(_attrPool, position, length, out value);
            return (ushort)value;
        }


        /*---------------------------------------------*/
        public bool GetUShortAttribute(XMLTag tag, out ushort retValue)
        {
            int position, length;
            int value;

            if (!GetAttributeValuePositionAndLength(tag, out position, out length) || length == 0)
            {
                retValue = 0;
                return false;
            }

            bool ret = SysConvert.ByteArrayToInt(_attrPool, position, length, out value);
            retValue = (ushort)value;
            return ret;
        }


        /*---------------------------------------------*/
        public void WriteAttribute(XMLTag tag, ushort val)
        {
            if (val == 0)
            {
                if (FindAttributeName(tag))
                {
                    if (GetUShortAttribute(tag) != 0)
                        RemoveAttribute(tag);
                    else
                        return;
                }
            }
            else
            {
                byte[] valueBytes = SysConvert.IntToByteArray(val);
                SetAttributeValueFromByteArray(tag, valueBytes);
            }
        }


        /*---------------------------------------------*/
        public void WriteAttributeEmptyIsSig(XMLTag tag, ushort val)
        {
            byte[] valueBytes = SysConvert.IntToByteArray(val);
            SetAttributeValueFromByteArray(tag, valueBytes);
        }


        /*---------------------------------------------*/
        public int GetIntAttribute(XMLTag tag)
        {
            // A missing or empty value gives 0. The parse result is returned without truncation,
            // and ByteArrayToInt's success flag is not consulted.
            int position, length;
            int value;

            if (!GetAttributeValuePositionAndLength(tag, out position, out length) || length == 0)
                return 0;

            SysConvert.ByteArrayToInt(_attrPool, position, length, out value);
            return value;
        }


        /*---------------------------------------------*/
        public bool GetIntAttribute(XMLTag tag, out int retValue)
        {
            // Returns ByteArrayToInt's success flag directly.
            int position, length;

            if (!GetAttributeValuePositionAndLength(tag, out position, out length) || length == 0)
            {
                retValue = 0;
                return false;
            }

            return SysConvert.ByteArrayToInt(_attrPool, position, length, out retValue);
        }


        /*---------------------------------------------*/
        public void WriteAttribute(XMLTag tag, int val)
        {
            if (val == 0)
            {
                if (FindAttributeName(tag))
                {
                    if (GetIntAttribute(tag) != 0)
                        RemoveAttribute(tag);
                    else
                        return;
                }
            }
            else
            {
                byte[] valueBytes = SysConvert.IntToByteArray(val);
                SetAttributeValueFromByteArray(tag, valueBytes);
            }
        }


        /*---------------------------------------------*/
        public void WriteAttributeEmptyIsSig(XMLTag tag, int val)
        {
            byte[] valueBytes = SysConvert.IntToByteArray(val);
            SetAttributeValueFromByteArray(tag, valueBytes);
        }


        /*---------------------------------------------*/
        public uint GetUIntAttribute(XMLTag tag)
        {
            // Unlike the narrower types, parses the decoded string with Convert.ToUInt32, which
            // uses the current culture and throws on text that is not a valid number or is out of
            // range.
            string val = GetAttributeValue(tag);
            if (string.IsNullOrEmpty(val))
                return 0;
            return Convert.ToUInt32(val);
        }


        /*---------------------------------------------*/
        public bool GetUIntAttribute(XMLTag tag, out uint retValue)
        {
            // Returns true whenever text is present; bad text throws from Convert instead of
            // returning false.
            string val = GetAttributeValue(tag);
            if (string.IsNullOrEmpty(val))
            {
                retValue = 0;
                return false;
            }

            retValue = Convert.ToUInt32(val);
            return true;
        }


        /*---------------------------------------------*/
        public void WriteAttribute(XMLTag tag, uint val)
        {
            // Non-zero values are stored as Convert.ToString text, and zero follows the absence
            // rule.
            if (val == 0)
            {
                if (FindAttributeName(tag))
                {
                    if (GetUIntAttribute(tag) != 0)
                        RemoveAttribute(tag);
                    else
                        return;
                }
            }
            else
            {
                string valString = Convert.ToString(val);
                SetAttributeValue(tag, valString);
            }
        }


        /*---------------------------------------------*/
        public void WriteAttributeEmptyIsSig(XMLTag tag, uint val)
        {
            string valString = Convert.ToString(val);
            SetAttributeValue(tag, valString);
        }


        /*---------------------------------------------*/
        public long GetLongAttribute(XMLTag tag)
        {
            // Same pattern as the uint reader, using Convert.ToInt64.
            string val = GetAttributeValue(tag);
            if (string.IsNullOrEmpty(val))
                return 0;
            return Convert.ToInt64(val);
        }


        /*---------------------------------------------*/
        public bool GetLongAttribute(XMLTag tag, out long retValue)
        {
            string val = GetAttributeValue(tag);
            if (string.IsNullOrEmpty(val))
            {
                retValue = 0;
                return false;
            }

            retValue = Convert.ToInt64(val);
            return true;
        }


        /*---------------------------------------------*/
        public void WriteAttribute(XMLTag tag, long val)
        {
            if (val == 0)
            {
                if (FindAttributeName(tag))
                {
                    if (GetLongAttribute(tag) != 0)
                        RemoveAttribute(tag);
                    else
                        return;
                }
            }
            else
            {
                string valString = Convert.ToString(val);
                SetAttributeValue(tag, valString);
            }
        }


        /*---------------------------------------------*/
        public void WriteAttributeEmptyIsSig(XMLTag tag, long val)
        {
            string valString = Convert.ToString(val);
            SetAttributeValue(tag, valString);
        }


        /*---------------------------------------------*/
        public ulong GetULongAttribute(XMLTag tag)
        {
            // Same pattern as the uint reader, using Convert.ToUInt64.
            string val = GetAttributeValue(tag);
            if (string.IsNullOrEmpty(val))
                return 0;
            return Convert.ToUInt64(val);
        }


        /*---------------------------------------------*/
        public bool GetULongAttribute(XMLTag tag, out ulong retValue)
        {
            string val = GetAttributeValue(tag);
            if (string.IsNullOrEmpty(val))
            {
                retValue = 0;
                return false;
            }

            retValue = Convert.ToUInt64(val);
            return true;
        }


        /*---------------------------------------------*/
        public void WriteAttribute(XMLTag tag, ulong val)
        {
            if (val == 0)
            {
                if (FindAttributeName(tag))
                {
                    if (GetULongAttribute(tag) != 0)
                        RemoveAttribute(tag);
                    else
                        return;
                }
            }
            else
            {
                string valString = Convert.ToString(val);
                SetAttributeValue(tag, valString);
            }
        }


        /*---------------------------------------------*/
        public void WriteAttributeEmptyIsSig(XMLTag tag, ulong val)
        {
            string valString = Convert.ToString(val);
            SetAttributeValue(tag, valString);
        }


        /*---------------------------------------------*/
        public double GetDoubleAttribute(XMLTag tag)
        {
            // A missing or empty value gives 0. Otherwise SysConvert.ByteArrayToDouble parses the
            // stored bytes, and its success flag is ignored.
            int position, length;
            double value;

            if (!GetAttributeValuePositionAndLength(tag, out position, out length) || length == 0)
                return 0;

            SysConvert.ByteArrayToDouble(_attrPool, position, length, out value);
            return value;
        }


        /*---------------------------------------------*/
        public bool GetDoubleAttribute(XMLTag tag, out double retValue)
        {
            int position, length;

            if (!GetAttributeValuePositionAndLength(tag, out position, out length) || length == 0)
            {
                retValue = 0;
                return false;
            }

            return SysConvert.ByteArrayToDouble(_attrPool, position, length, out retValue);
        }


        /*---------------------------------------------*/
        public void WriteAttribute(XMLTag tag, double val)
        {
            // Zero follows the absence rule; other values go through SysConvert.DoubleToByteArray.
            if (val == 0)
            {
                if (FindAttributeName(tag))
                {
                    if (GetDoubleAttribute(tag) != 0)
                        RemoveAttribute(tag);
                    else
                        return;
                }
            }
            else
            {
                byte[] valueBytes = SysConvert.DoubleToByteArray(val);
                SetAttributeValueFromByteArray(tag, valueBytes);
            }
        }


        /*---------------------------------------------*/
        public void WriteAttributeEmptyIsSig(XMLTag tag, double val)
        {
            byte[] valueBytes = SysConvert.DoubleToByteArray(val);
            SetAttributeValueFromByteArray(tag, valueBytes);
        }


        /*---------------------------------------------*/
        public void WriteAttributeUnrounded(XMLTag tag, double val)
        {
            // Same rules as WriteAttribute for doubles, but the text comes from
            // SysConvert.DoubleToString instead of DoubleToByteArray.
            if (val == 0)
            {
                if (FindAttributeName(tag))
                {
                    if (GetDoubleAttribute(tag) != 0)
                        RemoveAttribute(tag);
                    else
                        return;
                }
            }
            else
            {
                string valueString = SysConvert.DoubleToString(val);
                SetAttributeValue(tag, valueString);
            }
        }


        /*---------------------------------------------*/
        public void WriteAttributeUnroundedEmptyIsSig(XMLTag tag, double val)
        {
            string valueString = SysConvert.DoubleToString(val);
            SetAttributeValue(tag, valueString);
        }


        /// <summary>
        /// With a document culture set, the text is first parsed with that culture's number format.
        /// NumberStyles.Number allows signs, a decimal point and group separators, but no exponent.
        /// If there is no culture or the parse fails, the GetDoubleAttribute reading is used.
        /// </summary>
        public double GetDoubleLocalizedAttribute(XMLTag tag)
        {
            double value;
            if (!string.IsNullOrEmpty(_doc.Culture) &&
                Double.TryParse(GetStringAttribute(tag),
                                NumberStyles.Number,
                                Cultures.GetFormatForCulture(_doc.Culture), out value))
            {
                return value;
            }
            else
            {
                return GetDoubleAttribute(tag);
            }
        }


        public bool GetDoubleLocalizedAttribute(XMLTag tag, out double retVal)
        {
            // When a culture is set, a missing attribute returns false at once. A present value
            // that fails the culture parse falls back to GetDoubleAttribute, whose result is
            // returned.
            if (!string.IsNullOrEmpty(_doc.Culture))
            {
                string value;
                if (!GetStringAttribute(tag, out value))
                {
                    retVal = 0;
                    return false;
                }

                if (Double.TryParse(value,
                                NumberStyles.Number,
                                Cultures.GetFormatForCulture(_doc.Culture),
                                out retVal))
                {
                    return true;
                }
            }
            return GetDoubleAttribute(tag, out retVal);
        }


        /// <summary>
        /// Without a document culture this defers to WriteAttribute for doubles. With one, non-zero
        /// values are written in "G" format using that culture's number format, which the localized
        /// reader parses back. Values that "G" prints with an exponent, such as 1E+20, fail that
        /// parse and fall back to GetDoubleAttribute.
        /// </summary>
        public void WriteLocalizedAttribute(XMLTag tag, double val)
        {
            if (string.IsNullOrEmpty(_doc.Culture))
            {
                WriteAttribute(tag, val);
                return;
            }

            if (val == 0)
            {
                // handle the extra case of blank = 0 if value is currently not found
                if (FindAttributeName(tag))
                {
                    if (GetDoubleLocalizedAttribute(tag) != 0)
                        RemoveAttribute(tag);
                    else
                        return;
                }
            }
            else
            {
                string valString = val.ToString("G", Cultures.GetFormatForCulture(_doc.Culture));

                SetAttributeValue(tag, valString);
            }
        }


        /*---------------------------------------------*/
        public void WriteLocalizedAttributeEmptyIsSig(XMLTag tag, double val)
        {
            // Always writes, with the same culture choice as WriteLocalizedAttribute.
            if (string.IsNullOrEmpty(_doc.Culture))
            {
                WriteAttributeEmptyIsSig(tag, val);
                return;
            }

            string valString = val.ToString("G", Cultures.GetFormatForCulture(_doc.Culture));

            SetAttributeValue(tag, valString);
        }


        /*---------------------------------------------*/
        public decimal GetDecimalAttribute(XMLTag tag)
        {
            // A missing or empty value gives zero. en-US parsing comes first; Convert.ToDecimal
            // with the current culture is the fallback and throws on text that neither accepts.
            decimal value;
            string val = GetAttributeValue(tag);
            if (string.IsNullOrEmpty(val))
                return Decimal.Zero;
            if (decimal.TryParse(val, NumberStyles.Number, EN_US_NUMBER_FORMAT, out value))
                return value;
            return Convert.ToDecimal(val);
        }


        /*---------------------------------------------*/
        public bool GetDecimalAttribute(XMLTag tag, out decimal retValue)
        {
            // Returns true whenever text exists; unparseable text throws from Convert.ToDecimal
            // rather than returning false.
            string val = GetAttributeValue(tag);
            if (string.IsNullOrEmpty(val))
            {
                retValue = 0;
                return false;
            }

            if (!decimal.TryParse(val, NumberStyles.Number, EN_US_NUMBER_FORMAT, out retValue))
                retValue = Convert.ToDecimal(val);
            return true;
        }


        /*---------------------------------------------*/
        public void WriteAttribute(XMLTag tag, decimal val)
        {
            // Zero follows the absence rule, compared as a decimal.
            if (val == (decimal)0)
            {
                if (FindAttributeName(tag))
                {
                    if (GetDecimalAttribute(tag) != Decimal.Zero)
                        RemoveAttribute(tag);
                    else
                        return;
                }
            }
            else
            {
                // Decimals are written in en-US format so GetDecimalAttribute's first parse
                // succeeds.
                string valueString = Convert.ToString(val, EN_US_NUMBER_FORMAT);
                SetAttributeValue(tag, valueString);
            }
        }


        /*---------------------------------------------*/
        public void WriteAttributeEmptyIsSig(XMLTag tag, decimal val)
        {
            string valueString = Convert.ToString(val, EN_US_NUMBER_FORMAT);
            SetAttributeValue(tag, valueString);
        }


        /*---------------------------------------------*/
        [NotNull]
        public string GetStringAttribute(XMLTag tag)
        {
            // Turns a missing attribute into an empty string, so callers cannot tell missing from
            // empty; the out overload can.
            string retVal = GetAttributeValue(tag);
            return retVal ?? "";
        }


        /*---------------------------------------------*/
        public bool GetStringAttribute(XMLTag tag, [NotNull] out string retValue)
        {
            string retVal = GetAttributeValue(tag);
            if (retVal == null)
            {
                retValue = "";
                return false;
            }

            retValue = retVal;
            return true;
        }


        /*---------------------------------------------*/
        public void WriteAttribute(XMLTag tag, string val)
        {
            // Null or empty removes a non-empty existing value and otherwise does nothing, so this
            // overload never stores an empty string; WriteAttributeEmptyIsSig does.
            if (string.IsNullOrEmpty(val))
            {
                if (FindAttributeName(tag))
                {
                    if (GetStringAttribute(tag).Length != 0)
                        RemoveAttribute(tag);
                    else
                        return;
                }
            }
            else
            {
                SetAttributeValue(tag, val);
            }
        }


        /*---------------------------------------------*/
        public void WriteAttributeEmptyIsSig(XMLTag tag, string val)
        {
            SetAttributeValue(tag, val);
        }


        /*---------------------------------------------*/
        [NotNull]
        public XWDateTime GetDateTimeAttribute(XMLTag tag)
        {
            // A missing attribute gives a default XWDateTime. Present text is parsed by
            // XWDateTime.FromDb, the counterpart of the ToDb used by the writers below.
            string val = GetAttributeValue(tag);
            if (val == null)
                return new XWDateTime();
            return XWDateTime.FromDb(val);
        }

        /*---------------------------------------------*/
        public XWDateTime GetGMTDateTimeAttribute(XMLTag tag)
        {
            // Parses with GetDateTimeFromXMLString, passing false as its second argument, instead
            // of FromDb.
            string val = GetAttributeValue(tag);
            if (val == null)
                return new XWDateTime();
            return XWDateTime.GetDateTimeFromXMLString(val, false);
        }


        /*---------------------------------------------*/
        public bool GetDateTimeAttribute(XMLTag tag, out XWDateTime retValue)
        {
            string val = GetAttributeValue(tag);
            if (val == null)
            {
                retValue = new XWDateTime();
                return false;
            }

            retValue = XWDateTime.FromDb(val);
            return true;
        }


        /*---------------------------------------------*/
        public void WriteAttribute(XMLTag tag, XWDateTime val)
        {
            // Null, or a year of 1 or less, counts as empty and follows the absence rule, judged
            // by reading the stored value back as a date-time.
            if (val == null || val.Year <= 1)
            {
                if (FindAttributeName(tag))
                {
                    if (GetDateTimeAttribute(tag).Year > 1)
                        RemoveAttribute(tag);
                    else
                        return;
                }
            }
            else
            {
                string valString = XWDateTime.ToDb(val);
                SetAttributeValue(tag, valString);
            }
        }

        /*---------------------------------------------*/
        public void WriteAttributeDirect(XMLTag tag, XWDateTime val)
        {
            // Same rules as WriteAttribute for XWDateTime, but the text comes from ToDb with true
            // as its second argument.
            if (val == null || val.Year <= 1)
            {
                if (FindAttributeName(tag))
                {
                    if (GetDateTimeAttribute(tag).Year > 1)
                        RemoveAttribute(tag);
                    else
                        return;
                }
            }
            else
            {
                string valString = XWDateTime.ToDb(val, true);
                SetAttributeValue(tag, valString);
            }
        }


        /*---------------------------------------------*/
        public void WriteAttributeEmptyIsSig(XMLTag tag, XWDateTime val)
        {
            string valueString = XWDateTime.ToDb(val);
            SetAttributeValue(tag, valueString);
        }

        /*---------------------------------------------*/
        public void WriteAttributeDirectEmptyIsSig(XMLTag tag, XWDateTime val)
        {
            string valueString = XWDateTime.ToDb(val, true);
            SetAttributeValue(tag, valueString);
        }


        /*---------------------------------------------*/
        [NotNull]
        public XWDateTime GetDateAttribute(XMLTag tag)
        {
            string val = GetAttributeValue(tag);
            if (val == null)
                return new XWDateTime();
            return XWDateTime.GetDateFromXMLString(val);
        }


        /*---------------------------------------------*/
        public bool GetDateAttribute(XMLTag tag, out XWDateTime retValue)
        {
            string val = GetAttributeValue(tag);
            if (val == null)
            {
                retValue = new XWDateTime();
                return false;
            }

            retValue = XWDateTime.GetDateFromXMLString(val);
            return true;
        }


        /*---------------------------------------------*/
        public void WriteDateAttribute(XMLTag tag, [CanBeNull] XWDateTime val)
        {
            // Empty dates follow the absence rule. Others are written with GetStringFromXMLDate,
            // the format that GetDateAttribute reads.
            if (val == null || val.Year <= 1)
            {
                if (FindAttributeName(tag))
                {
                    if (GetDateTimeAttribute(tag).Year > 1)
                        RemoveAttribute(tag);
                    else
                        return;
                }
            }
            else
            {
                string valString = XWDateTime.GetStringFromXMLDate(val);
                SetAttributeValue(tag, valString);
            }
        }


        /*---------------------------------------------*/
        public void WriteDateAttributeEmptyIsSig(XMLTag tag, XWDateTime val)
        {
            string valueString = XWDateTime.GetStringFromXMLDate(val);
            SetAttributeValue(tag, valueString);
        }


        /*---------------------------------------------*/
        [NotNull]
        public XWDateTime GetTimeAttribute(XMLTag tag)
        {
            // A missing attribute gives a default XWDateTime, which is also passed to the parser
            // as its fallback.
            XWDateTime deflt = new XWDateTime();
            string val = GetAttributeValue(tag);
            if (val == null)
                return deflt;
            return XWDateTime.GetTimeFromXMLString(ref val, deflt);
        }


        /*---------------------------------------------*/
        public bool GetTimeAttribute(XMLTag tag, out XWDateTime retValue)
        {
            retValue = new XWDateTime();
            string val = GetAttributeValue(tag);
            if (val == null)
                return false;

            retValue = XWDateTime.GetTimeFromXMLString(ref val, retValue);
            return true;
        }


        /*---------------------------------------------*/
        public void WriteTimeAttribute(XMLTag tag, [NotNull] XWDateTime val)
        {
            // An hour of 0 counts as empty: any existing non-empty value is removed, and an
            // existing empty one is left. Other values are written with GetStringFromXMLTime.
            if (val.Hour == 0)
            {
                if (FindAttributeName(tag))
                {
                    if (GetDateTimeAttribute(tag).Hour == 0)
                    {
                        if (!string.IsNullOrEmpty(GetAttributeValue(tag)))
                            RemoveAttribute(tag);
                        return;
                    }
                    RemoveAttribute(tag);
                }
            }
            else
            {
                string valString = XWDateTime.GetStringFromXMLTime(val);
                SetAttributeValue(tag, valString);
            }
        }


        /*---------------------------------------------*/
        public void WriteTimeAttributeEmptyIsSig(XMLTag tag, XWDateTime val)
        {
            string valueString = XWDateTime.GetStringFromXMLTime(val);
            SetAttributeValue(tag, valueString);
        }


        /*---------------------------------------------*/
        public byte[] GetByteArrayFromHexAttribute(XMLTag tag)
        {
            // Returns null when the attribute is missing; an empty value is still passed to
            // HexStringToByteArray.
            string valueString;
            if (!GetStringAttribute(tag, out valueString))
                return null;

            return SysConvert.HexStringToByteArray(valueString);
        }


        /*---------------------------------------------*/
        public bool GetByteArrayFromHexAttribute(XMLTag tag, out byte[] retValue)
        {
            string valString;
            if (!GetStringAttribute(tag, out valString))
            {
                retValue = null;
                return false;
            }

            retValue = SysConvert.HexStringToByteArray(valString);
            return true;
        }


        /*---------------------------------------------*/
        public void WriteByteArrayToHexAttribute(XMLTag tag, byte[] val)
        {
            // Null is passed on as a null string, which WriteAttribute treats as empty, so an
            // existing value is removed.
            string valString = val == null ? null : SysConvert.ByteArrayToHexString(val);
            WriteAttribute(tag, valString);
        }


        /*---------------------------------------------*/
        public WindowInfo GetWindowInfoAttribute(XMLTag tag)
        {
            // The text goes straight to TranslateFromXML and is null when the attribute is
            // missing; the out overload returns false without parsing in that case.
            string val = GetAttributeValue(tag);
            WindowInfo wi = new WindowInfo();
            wi.TranslateFromXML(val);
            return wi;
        }


        /*---------------------------------------------*/
        public bool GetWindowInfoAttribute(XMLTag tag, out WindowInfo retValue)
        {
            string val = GetAttributeValue(tag);
            retValue = new WindowInfo();
            if (val == null)
                return false;

            retValue.TranslateFromXML(val);
            return true;
        }


        /*---------------------------------------------*/
        public void WriteAttribute(XMLTag tag, [NotNull] WindowInfo val)
        {
            // Always writes the translated text; there is no absence rule for WindowInfo.
            string valString = val.TranslateToXML();
            SetAttributeValue(tag, valString);
        }


        /*---------------------------------------------*/
        public IDRefList GetIDRefListAttribute(XMLTag tag)
        {
            // Builds the list from the raw text, which is null when the attribute is missing.
            string val = GetAttributeValue(tag);
            return new IDRefList(val);
        }


        /*---------------------------------------------*/
        public bool GetIDRefListAttribute(XMLTag tag, out IDRefList retValue)
        {
            string val = GetAttributeValue(tag);
            if (val == null)
            {
                retValue = new IDRefList();
                return false;
            }

            retValue = new IDRefList(val);
            return true;
        }


        /*---------------------------------------------*/
        public void WriteAttribute(XMLTag tag, IDRefList val)
        {
            // A null or empty list removes the attribute. Unlike the other writers, this also
            // removes an existing empty value.
            if (val == null || val.ToString().Length == 0)
            {
                if (FindAttributeName(tag))
                    RemoveAttribute(tag);
            }
            else
            {
                SetAttributeValue(tag, val.ToString());
            }
        }


        /*---------------------------------------------*/
        public void WriteAttributeEmptyIsSig(XMLTag tag, IDRefList val)
        {
            // Writes an empty string for a null or empty list, so the attribute always exists
            // afterwards.
            if (val == null || val.ToString().Length == 0)
                SetAttributeValue(tag, string.Empty);
            else
                SetAttributeValue(tag, val.ToString());
        }


        /*---------------------------------------------*/
        private static void DecodeEditorText([NotNull] string oldStr, out string newStr)
        {
            // Reverses EncodeEditorText. A doubled backslash becomes one backslash, and a
            // backslash followed by two hex digits becomes the character with that code, so a\09b
            // decodes to a, tab, b. A trailing lone backslash is kept as it is. A backslash
            // followed by only one character, or by non-hex text, makes Substring or
            // Convert.ToInt32 throw.
            newStr = "";
            var nlen = oldStr.Length;
            for (int i = 0; i < nlen; i++)
            {
                var ch = oldStr[i];
                if (ch == '\\')
                {
                    i++;
                    if (i == nlen)
                    {
                        newStr += "\\";
                        break;
                    }
                    if (oldStr[i] == '\\')
                    {
                        newStr += "\\";
                    }
                    else
                    {
                        // This i++ and the loop's own increment together step past both hex
                        // digits.
                        string hex = oldStr.Substring(i, 2); i++;
                        int val = Convert.ToInt32(hex, 16);
                        newStr += Convert.ToChar(val);
                    }
                }
                else
                {
                    newStr += ch;
                }
            }
        }
        /*---------------------------------------------*/
        private static void EncodeEditorText([NotNull] string oldStr, out string newStr)
        {
            newStr = "";
            var nlen = oldStr.Length;
            for (int i = 0; i < nlen; i++)
            {
                var ch = oldStr[i];
                // Characters below 32 or from 127 to 255 become a backslash plus lowercase hex padded
                // to two digits. A backslash itself is doubled. For example, a tab becomes \09.
                if (ch < ' ' || (ch > '~' && ch < 256))
                {
                    newStr += "\\";
                    var hex = Convert.ToString(Convert.ToInt32(ch), 16);
                    // Convert.ToString with base 16 gives no leading zero, so codes below 16 get
                    // one added here.
                    if (hex.Length == 1)
                        newStr += "0";
                    newStr += hex;
                }
                else if (ch == '\\')
                {
                    newStr += "\\\\";
                }
                else
                {
                    newStr += ch;
                }
            }
        }
        /*---------------------------------------------*/
        public string GetEditorTextAttribute(XMLTag tag)
        {
            // A missing attribute decodes as an empty string.
            string retVal;
            DecodeEditorText(GetStringAttribute(tag), out retVal);
            return retVal;
        }
        /*---------------------------------------------*/
        public void WriteEditorTextAttribute(XMLTag tag, [NotNull] string val)
        {
            // Encodes, then applies the string writer's absence rule, so an empty input removes an
            // existing value.
            string retVal;
            EncodeEditorText(val, out retVal);
            WriteAttribute(tag, retVal);
        }
        /*---------------------------------------------*/
        public object GetObjectAttribute(XMLTag typeTag, XMLTag valueTag)
        {
            // The type attribute selects how the value attribute is read, and the result is boxed.
            // An empty type, including a missing one, gives null; any other unlisted type throws.
            var type = GetStringAttribute(typeTag);
            switch (type)
            {
                case ATTR_VAL_OBJECT_STRING:
                    {
                        var val = GetStringAttribute(valueTag);
                        // Only text that begins with the fixed escaped prefix checked here is
                        // decoded as editor text; other text is returned as stored.
                        if (val.StartsWith("\\e9\\eb\\ef\\f1"))
                            return GetEditorTextAttribute(valueTag);

                        return val;
                    }

                case ATTR_VAL_OBJECT_INT:
                    return GetIntAttribute(valueTag);

                case ATTR_VAL_OBJECT_DOUBLE:
                    return GetDoubleAttribute(valueTag);

                case ATTR_VAL_OBJECT_BOOL:
                    return GetBoolAttribute(valueTag);

                case ATTR_VAL_OBJECT_DATE:
                    return GetDateAttribute(valueTag);

                case ATTR_VAL_OBJECT_TIME:
                    return GetTimeAttribute(valueTag);

                case ATTR_VAL_OBJECT_DATETIME:
                    return GetDateTimeAttribute(valueTag);

                default:
                    if (type.Length == 0)
                        return null;
                    throw new Exception("Type no longer supported in XactDoc.GetObjectAttribute()");
            }
        }
        /*---------------------------------------------*/
        public void WriteAttribute(XMLTag typeTag, XMLTag valueTag, object val)
        {
            // Writes the type name first, then the value with the matching writer. Only string,
            // int, double, bool and XWDateTime are accepted, and null or any other type throws.
            // XWDateTime is always tagged as DateTime, so the Date and Time type names are only
            // ever read. Zero, false or empty values leave the value attribute absent.
            if (val is string)
            {
                WriteAttribute(typeTag, ATTR_VAL_OBJECT_STRING);
                WriteEditorTextAttribute(valueTag, (string)val);
            }
            else if (val is int)
            {
                WriteAttribute(typeTag, ATTR_VAL_OBJECT_INT);
                WriteAttribute(valueTag, (int)val);
            }
            else if (val is double)
            {
                WriteAttribute(typeTag, ATTR_VAL_OBJECT_DOUBLE);
                WriteAttribute(valueTag, (double)val);
            }
            else if (val is bool)
            {
                WriteAttribute(typeTag, ATTR_VAL_OBJECT_BOOL);
                WriteAttribute(valueTag, (bool)val);
            }
            else if (val is XWDateTime)
            {
                WriteAttribute(typeTag, ATTR_VAL_OBJECT_DATETIME);
                WriteAttribute(valueTag, (XWDateTime)val);
            }
            else
            {
                throw new Exception("Unknown type in XactDoc.WriteAttribute (Object type)");
            }
        }

        #endregion

        /*---------------------------------------------*/
        public void SetCDataValue([NotNull] string val)
        {
            // Marks the document changed when the text differs or the value was plain. That check
            // reads Value before the new bytes are stored.
            if (!_doc.Changed)
            {
                if (Value != val || !IsCDataValue)
                    _doc.SetChanged();
            }

            // A literal "]]>" would end the section early in the output, so it becomes "]] >".
            // Example: a]]>b is stored as a]] >b.
            if (val.Contains("]]>"))
            {
                val = val.Replace("]]>", "]] >");
            }
            _value = Encoding.UTF8.GetBytes(val);
            IsCDataValue = true;
        }
        /*---------------------------------------------*/
        public bool IsCDataValue { get; private set; }

        /*---------------------------------------------*/
        public static string TruncateToCDataLength([NotNull] string plainText, int maxCDataLength)
        {
            // Runs the CDATA escaping into a throwaway stream with a limit and returns the longest
            // input prefix whose escaped form fits in maxCDataLength bytes. Example: with limit 5
            // and input bytes a, b, backslash, c, a and b take 1 byte each and the backslash takes
            // 3 (5 in total). c would make 6, so the first three bytes are kept. The cut counts
            // bytes, so it can fall inside a multi-byte UTF-8 character.
            byte[] plainBytes = Encoding.UTF8.GetBytes(plainText);
            int maxInputLength;
            using (MemoryStream stream = new MemoryStream())
            {
                WriteCData(stream, plainBytes, maxCDataLength, out maxInputLength);
            }
            return Document.ByteArrayToString(plainBytes, 0, maxInputLength);
        }

        /*---------------------------------------------*/
        public static string PrepareCDataForWrite([NotNull] byte[] val)
        {
            // Escapes into memory and reads the result back as text. The escaped output is plain
            // ASCII, so StreamReader's default UTF-8 decoding returns it unchanged.
            using (MemoryStream stream = new MemoryStream())
            {
                WriteCData(stream, val);
                stream.Flush();
                stream.Position = 0;
                return new StreamReader(stream).ReadToEnd();
            }
        }

        /*---------------------------------------------*/
        private static void WriteCData([NotNull] Stream stream, [NotNull] byte[] val)
        {
            int maxInputLength;
            // int.MaxValue means no limit, which also keeps the inner method from reading
            // stream.Length, a property that non-seekable streams do not support.
            WriteCData(stream, val, int.MaxValue, out maxInputLength);
        }

        /*---------------------------------------------*/
        private static void WriteCData([NotNull] Stream stream, [NotNull] byte[] val, int maxCDataLength, out int maxInputLength)
        {
            // Bytes outside printable ASCII, and the backslash itself, become a backslash plus two
            // uppercase hex digits. A line feed, 0x0A, becomes \0A and a backslash becomes \5C.
            // This differs from EncodeEditorText, which uses lowercase hex and doubles
            // backslashes.
            bool limited = maxCDataLength < int.MaxValue;
            int valLength = val.Length;
            for (int i = 0; i != valLength; i++)
            {
                byte chr = val[i];
                if (chr < 0x20 || chr > 0x7E || chr == 0x5C)   // non printable or '\'
                {
                    stream.WriteByte((byte)'\\');
                    stream.WriteByte((byte)"0123456789ABCDEF"[chr / 16]);
                    stream.WriteByte((byte)"0123456789ABCDEF"[chr % 16]);
                }
                else
                {
                    stream.WriteByte(chr);
                }

                // Checked after each input byte, so when the limit is passed, maxInputLength is
                // the count of whole input bytes whose output fits.
                if (limited && stream.Length > maxCDataLength)
                {
                    maxInputLength = i;
                    return;
                }
            }
            maxInputLength = valLength;
        }

        /*---------------------------------------------*/
        public byte[] GetCData()
        {
            // Returns the stored array itself: the encoded bytes without CDATA escaping, whether
            // or not the value is marked CDATA.
            return _value;
        }

        /*---------------------------------------------*/
        [NotNull]
        public List<double> GetDoubleChildAttributes(XMLTag tag)
        {
            // Gives one value per direct child, in child order; a child without the attribute
            // contributes 0.
            List<double> values = new List<double>();
            for (Element child = _firstChild; child != null; child = child._nextSib)
            {
                values.Add(child.GetDoubleAttribute(tag));
            }
            return values;
        }

        /*---------------------------------------------*/
        internal bool ReadFromBuffer(bool fix = false)
        {
            // Parses one element starting at the '<' at the document's _bufPos and advances that
            // shared position past the end tag. Returns false on any syntax mismatch, leaving the
            // position where parsing stopped.
            _doc._bufPos++;

            _doc.ExtractName();
            if (_doc._nameLength == 0)
                return false;

            // The tag is interned from the name bytes that ExtractName left in the document's name
            // buffer.
            _tag = XMLTagStrings.GetTag(_doc._nameBuffer, _doc._nameLength);


            byte[] buffer = _doc._buffer; // get it locally to save alot of indirections later

            while (true)
            {
                // Loops over attributes until '/>' ends an empty element or '>' says content
                // follows.
                if (buffer[_doc._bufPos] == 0x2F && buffer[_doc._bufPos + 1] == 0x3E) // 0x2F = '/', 0x3E = '>'
                {
                    _doc._bufPos += 2;
                    _doc.SkipWhitespace();          // maybe not needed, as XMLs are generated by WriteToStream
                    return true;
                }
                if (buffer[_doc._bufPos] == 0x3E)   // 0x3E = '>'
                {
                    _doc._bufPos++;
                    _doc.SkipWhitespace();          // maybe not needed, as XMLs are generated by WriteToStream
                    break;
                }

                _doc.ExtractName();
                if (_doc._nameLength == 0)
                    return false;

                if (buffer[_doc._bufPos] != 0x3D)   // 0x3D = '='
                    return false;

                _doc._bufPos++;
                _doc.SkipWhitespace();                          // maybe not needed, as XMLs are generated by WriteToStream
                int valueLen;
                // The boolean parameter is passed on to ExtractAttrValue and to every child parse.
                byte[] value = _doc.ExtractAttrValue(out valueLen, fix);
                if (value == null)
                    return false;

                // Parsed attributes are appended without removing an earlier entry with the same
                // tag. Duplicate names in the input therefore remain as duplicate pool entries,
                // which Write and ContainsDuplicateAttribute report. Loading this way does not
                // mark the document changed.
                XMLTag valueTag = XMLTagStrings.GetTag(_doc._nameBuffer, _doc._nameLength);
                SetAttributeValue(valueTag, value, valueLen);
                _doc.SkipWhitespace();                          // maybe not needed, as XMLs are generated by WriteToStream
            }


            // Text content is taken as a plain value. A CDATA section is recognised by its full
            // nine-byte opener and marked, so Write emits it again as CDATA.
            if (buffer[_doc._bufPos] != 0x3C)
            {
                // not '<', then it's an element value but not CDATA.
                byte[] value = _doc.ExtractContentValue();
                _value = value;

            }
            else if (buffer[_doc._bufPos] == 0x3C &&                    // '<'
                buffer[_doc._bufPos + 1] == '!' &&
                buffer[_doc._bufPos + 2] == '[' &&
                buffer[_doc._bufPos + 3] == 'C' &&
                buffer[_doc._bufPos + 4] == 'D' &&
                buffer[_doc._bufPos + 5] == 'A' &&
                buffer[_doc._bufPos + 6] == 'T' &&
                buffer[_doc._bufPos + 7] == 'A' &&
                buffer[_doc._bufPos + 8] == '[')
            {
                _doc._bufPos += 9;
                byte[] value = _doc.ExtractCDataValue();
                _value = value;
                IsCDataValue = true;
                _doc.SkipWhitespace();
            }


            // After the value, only end tags or child elements may follow; anything else fails.
            while (true)
            {
                if (buffer[_doc._bufPos] != 0x3C)               // 0x3C = <
                    return false;

                if (buffer[_doc._bufPos + 1] == 0x2F)           // 0x2F = /
                {
                    _doc._bufPos += 2;
                    _doc.ExtractName();

                    // The end tag must name this element's own tag.
                    XMLTag tag = XMLTagStrings.GetTag(_doc._nameBuffer, _doc._nameLength);
                    if (_tag != tag)
                        return false;	//parse error

                    if (buffer[_doc._bufPos] != 0x3E)           // 0x3E = '>'
                        return false;	//parse error

                    _doc._bufPos += 1;
                    _doc.SkipWhitespace();
                    return true;
                }
                else
                {
                    // Each child is appended while still empty, so AppendChild does not mark the
                    // document changed. The child then parses itself recursively from the same
                    // buffer position.
                    Element newEle = _doc.CreateElement();
                    AppendChild(newEle);
                    if (!newEle.ReadFromBuffer(fix))
                        return false;	//parse error

                    _doc.SkipWhitespace();
                }
            }
        }

        /*---------------------------------------------*/
        internal void Write([NotNull] Stream stream)
        {
            // Serializes this element and its subtree. The element lock covers only the start tag
            // and the value; it is released before the children are written, and each child takes
            // its own.
            LockElement();
            try
            {
                // A cache holds attribute edits outside the pool, so it is saved first to make the
                // pool current.
                if (_eleCache != null)
                {
                    _eleCache.SaveAttributes();
                }

                // A negative _indentLev turns off line breaks and tabs; otherwise each element
                // starts on a new line, indented by its depth.
                if (_doc._indentLev >= 0)
                    AddIndent(stream);
                stream.WriteByte((byte)'<');
                byte[] barray = XMLTagStrings.GetTagNameBytes(this._tag);

                stream.Write(barray, 0, barray.Length);

                if (_attrPool != null)
                {
                    // DupeAttrCheck is cleared for each element. The first entry for each tag is
                    // written, and later duplicates are only recorded in
                    // DuplicateAttributesSaveError with both values.
                    _doc.DupeAttrCheck.Clear();
                    // Attributes are indented one level deeper than the tag.
                    _doc._indentLev++;
                    int attrPos = 0;
                    while (attrPos < _attrLastUsedPos)
                    {
                        XMLTag tag = (XMLTag)GetAttributeTag(ref attrPos);
                        int len = GetAttributeLength(ref attrPos);
                        if (_doc.DupeAttrCheck.Contains(tag))
                        {
                            string name = XMLTagStrings.GetTagName(tag);
                            string oldVal = GetAttributeValueNoLock(tag);
                            string newVal = Document.ByteArrayToString(_attrPool, attrPos, len);
                            _doc.DuplicateAttributesSaveError += String.Format("Duplicate Attribute {0}:  Old Value = '{1}', New Value = '{2}'\n", name, oldVal, newVal);
                        }
                        else
                        {
                            _doc.DupeAttrCheck.Add(tag);
                            byte[] arrayName = XMLTagStrings.GetTagNameBytes(tag);
                            // In indented, non-editable output each attribute goes on its own
                            // line; otherwise attributes are separated by single spaces.
                            if (_doc._indentLev >= 0 && !Document.WriteEditable)
                                AddIndent(stream);
                            else
                                stream.WriteByte((byte)' ');
                            stream.Write(arrayName, 0, arrayName.Length);
                            stream.WriteByte((byte)'=');
                            stream.WriteByte((byte)'\"');
                            WriteData(stream, _attrPool, attrPos, len);
                            stream.WriteByte((byte)'\"');
                        }
                        attrPos += len;
                    }
                    _doc._indentLev--;
                }

                // With a value or children, the start tag closes with '>'; otherwise it stays open
                // so that '/>' can be written below.
                if (_value != null || _firstChild != null)
                {
                    if (_doc._indentLev >= 0 && !Document.WriteEditable && _firstChild != null)
                        AddIndent(stream);
                    stream.WriteByte((byte)'>');

                    if (_value != null)
                    {
                        // CDATA values are wrapped in the CDATA delimiters and use WriteCData's
                        // backslash-hex escaping; plain values get XML entity escaping.
                        if (IsCDataValue)
                        {
                            stream.Write(valueBytesForCDATABegin, 0, CDBeginLength);
                            WriteCData(stream, _value);
                            stream.Write(valueBytesForCDATAEnd, 0, CDEndLength);
                        }
                        else
                        {
                            WriteData(stream, _value, 0, _value.Length);
                        }
                    }
                }
            }
            finally
            {
                UnLockElement();
            }

            // Children are written one level deeper, each through its own Write.
            _doc._indentLev++;
            Element child;
            for (child = FirstChild; child != null; child = child._nextSib)
            {
                child.Write(stream);
            }
            _doc._indentLev--;
            if (_doc._indentLev >= 0 && !Document.WriteEditable && _firstChild != null)
                AddIndent(stream);

            // An element with no value and no children comes out as <name a="1"/>. Otherwise the
            // end tag </name> follows: on a new line in editable mode, and after a line break
            // following the children in non-editable mode.
            if (_value == null && _firstChild == null)
            {
                stream.WriteByte((byte)'/');
                stream.WriteByte((byte)'>');
            }
            else
            {
                if (_doc._indentLev >= 0 && Document.WriteEditable)
                    AddIndent(stream);
                stream.WriteByte((byte)'<');
                stream.WriteByte((byte)'/');
                byte[] newArray = XMLTagStrings.GetTagNameBytes(this._tag);
                stream.Write(newArray, 0, newArray.Length);
                stream.WriteByte((byte)'>');
            }
        }

        /*---------------------------------------------*/
        private static void WriteData([NotNull] Stream stream, [NotNull] byte[] data, int pos, int length)
        {
            // Writes runs of ordinary bytes in one call and replaces the five XML special
            // characters with entities; startPos marks the start of the pending run. Example: a<b
            // writes "a", then "&lt;", then "b".
            int endofloop = pos + length;
            int startPos = pos;

            for (; pos < endofloop; pos++)
            {
                var chr = data[pos];
                switch (chr)
                {
                    case 0x3C: // '<'
                        {
                            if (startPos < pos)
                                stream.Write(data, startPos, pos - startPos);
                            startPos = pos + 1;

                            // Write value for <.
                            stream.Write(valueBytesForLT, 0, LTLength);
                            continue;
                        }

                    case 0x3E: // '>'
                        {
                            if (startPos < pos)
                                stream.Write(data, startPos, pos - startPos);
                            startPos = pos + 1;

                            // Write value for >.
                            stream.Write(valueBytesForGT, 0, GTLength);
                            continue;
                        }

                    case 0x26: // '&'
                        {
                            if (startPos < pos)
                                stream.Write(data, startPos, pos - startPos);
                            startPos = pos + 1;

                            // Write value for &.
                            stream.Write(valueBytesForAMP, 0, AMPLength);
                            continue;
                        }

                    case 0x27: // '\''
                        {
                            if (startPos < pos)
                                stream.Write(data, startPos, pos - startPos);
                            startPos = pos + 1;

                            // Write value for '.
                            stream.Write(valueBytesForAPOS, 0, APOSLength);
                            continue;
                        }

                    case 0x22: // '"'
                        {
                            if (startPos < pos)
                                stream.Write(data, startPos, pos - startPos);

                            startPos = pos + 1;
                            // Write value for ".
                            stream.Write(valueBytesForQUOT, 0, QUOTLength);
                            continue;
                        }
                }
            }

            // Flushes the run after the last special character.
            if (startPos < pos)
                stream.Write(data, startPos, pos - startPos);
        }


        /*---------------------------------------------*/
        private void AddIndent([NotNull] Stream stream)
        {
            // Writes CR LF, then one tab per current indent level.
            stream.WriteByte((byte)0x0D);	// CR
            stream.WriteByte((byte)0x0A);	// LF
            for (int i = 0; i < _doc._indentLev; i++)
                stream.WriteByte((byte)0x09);	// TAB
        }
        public string AttrDump
        {
            get
            {
                // Builds debug text in pool order, each entry as name = value followed by " | ".
                string ret = "";
                List<AttributePair> attributes = GetAttributes(null);
                for (int i = 0; i < attributes.Count; i++)
                {
                    string val = attributes[i].Value;
                    string key = XMLTagStrings.GetTagName(attributes[i].Tag);
                    ret += key + " = " + val + " | ";
                }

                return ret;
            }
        }

        public int ContainsDuplicateAttribute(ref string error)
        {
            // Counts repeated attribute names in this element and all its descendants. Each repeat
            // appends a line to error with a backslash-separated path from the root, such as
            // root\child\leaf.
            int dupeCount = 0;
            var attrNameList = new SysSortedList<string>();

            foreach (AttributePair attr in GetAttributes(null))
            {
                string attrName = XMLTagStrings.GetTagName(attr.Tag);
                if (attrNameList.Contains(attrName))
                {
                    dupeCount++;

                    string path = this.Name;
                    for (Element parent = this.Parent; parent != null; parent = parent.Parent)
                    {
                        path = path.Insert(0, parent.Name + "\\");
                    }
                    error += string.Format("Duplicate attribute {0} exists in {1}\r\n", attrName, path);
                }
                else
                {
                    attrNameList.Add(attrName);
                }
            }
            for (Element child = FirstChild; child != null; child = child.NextSib)
                dupeCount += child.ContainsDuplicateAttribute(ref error);
            return dupeCount;
        }


        /*---------------------------------------------*/
        public uint GetCRC()
        {
            // Order-sensitive checksum of the whole subtree. It chains the tag name bytes, the raw
            // value bytes, each attribute's name bytes and raw value bytes in pool order, then
            // each child in turn. The old flag is passed to CRCClass.GetCRC at every step.
            return GetCRC(0, false);
        }


        /*---------------------------------------------*/
        private uint GetCRC(uint crc, bool old)
        {
            // CRC Tagname First.
            crc = CRCClass.GetCRC(XMLTagStrings.GetTagNameBytes(_tag), crc, old);

            // Value if any.
            if (_value != null)
                crc = CRCClass.GetCRC(_value, crc, old);

            // Attribute Pool if any.
            if (_attrPool != null)
            {
                // CRC For each attrib in pool.
                int attrPos = 0;
                while (attrPos < _attrLastUsedPos)
                {
                    // Attribute order matters here, so rewriting an attribute, which moves it to
                    // the end of the pool, changes the result even when all values are equal.
                    int tag = GetAttributeTag(ref attrPos);
                    int len = GetAttributeLength(ref attrPos);
                    crc = CRCClass.GetCRC(XMLTagStrings.GetTagNameBytes((XMLTag)tag), crc, old);
                    crc = CRCClass.GetCRC(_attrPool, attrPos, len, crc, old);
                    attrPos += len;
                }
            }

            // Now do same for each child of this element.
            Element child;
            for (child = _firstChild; child != null; child = child._nextSib)
            {
                crc = child.GetCRC(crc, old);
            }

            return crc;
        }


        /*---------------------------------------------*/
        public uint GetOrderedCRCDepricated()
        {
            return GetOrderedCRCDepricated(0, false);
        }

        /*---------------------------------------------*/
        private uint GetOrderedCRCDepricated(uint crc, bool old)
        {
            // CRC Tagname First.
            crc = CRCClass.GetCRC(XMLTagStrings.GetTagNameBytes(_tag), crc, old);

            // Value if any.
            if (_value != null)
                crc = CRCClass.GetCRC(_value, crc, old);

            // Attribute Pool if any.
            if (_attrPool != null)
            {
                List<AttributePair> attrList = GetAttributes(null);

                int len = attrList.Count;
                for (int index = 0; index > len; index++)
                {
                    string tagString = XMLTagStrings.GetTagName(attrList[index].Tag);
                    string value = attrList[index].Value;
                    crc = CRCClass.GetCRC(tagString, crc, old);
                    crc = CRCClass.GetCRC(value, crc, old);
                }
            }

            // Now do same for each child of this element.
            Element child;
            for (child = _firstChild; child != null; child = child._nextSib)
            {
                crc = child.GetOrderedCRCDepricated(crc, old);
            }

            return crc;
        }
        /*---------------------------------------------*/
        public uint GetOrderedCRC()
        {
            // Like GetCRC, but attribute names and values are fed as strings taken from
            // GetAttributes rather than as pool bytes; entries still go in pool order.
            return GetOrderedCRC(0, false);
        }

        /*---------------------------------------------*/
        private uint GetOrderedCRC(uint crc, bool old)
        {
            // CRC Tagname First.
            crc = CRCClass.GetCRC(XMLTagStrings.GetTagNameBytes(_tag), crc, old);

            // Value if any.
            if (_value != null)
                crc = CRCClass.GetCRC(_value, crc, old);

            // Attribute Pool if any.
            if (_attrPool != null)
            {
                List<AttributePair> attrList = GetAttributes(null);

                // CRC For each attrib in pool.
                int len = attrList.Count;
                for (int index = 0; index < len; index++)
                {
                    string tagString = XMLTagStrings.GetTagName(attrList[index].Tag);
                    string value = attrList[index].Value;
                    crc = CRCClass.GetCRC(tagString, crc, old);
                    crc = CRCClass.GetCRC(value, crc, old);
                }
            }

            // Now do same for each child of this element.
            Element child;
            for (child = _firstChild; child != null; child = child._nextSib)
            {
                crc = child.GetOrderedCRC(crc, old);
            }

            return crc;
        }

        /*---------------------------------------------*/
        public uint GetAttributListCRC([NotNull] List<XMLTag> attributeTags)
        {
            // Chains only the values of attributes whose tags are listed, through the whole
            // subtree in preorder. Tag names, element names and element values are left out, so
            // elements that differ only in those give the same result.
            return GetAttributListCRC(0, attributeTags);
        }

        /*---------------------------------------------*/
        private uint GetAttributListCRC(uint crc, [NotNull] List<XMLTag> attributeTags)
        {
            // Attribute Pool if any.
            if (_attrPool != null)
            {
                List<AttributePair> attrList = GetAttributes(null);

                // CRC For each attrib in pool.
                int len = attrList.Count;
                for (int index = 0; index < len; index++)
                {
                    XMLTag tag = attrList[index].Tag;
                    if (attributeTags.Contains(tag))
                    {
                        crc = CRCClass.GetCRC(attrList[index].Value, crc);
                    }
                }
            }

            // Now do same for each child of this element.
            Element child;
            for (child = _firstChild; child != null; child = child._nextSib)
            {
                crc = child.GetAttributListCRC(crc, attributeTags);
            }

            return crc;
        }

        /*---------------------------------------------*/
        public uint GetOldCRC()
        {
            // Same walk as GetCRC, with the old flag set to true.
            return GetCRC(0, true);
        }


        /*---------------------------------------------*/
        public uint GetOrderedOldCRCDepricated()
        {
            return GetOrderedCRCDepricated(0, true);
        }


        /*---------------------------------------------*/
        public void SortAttributes()
        {
            // Rebuilds the pool in the order that AttributeList.Sort gives, then recurses into all
            // children. Rewriting uses the string WriteAttribute, so attributes with empty values
            // are dropped. Removing everything first also unregisters the id, which is registered
            // again when the id attribute is rewritten.
            AttributeList thisList = GetAttributes(null);
            RemoveAllAttributes();

            thisList.Sort();

            foreach (var pair in thisList)
            {
                WriteAttribute(pair.Tag, pair.Value);
            }

            for (Element child = FirstChild; child != null; child = child.NextSib)
                child.SortAttributes();
        }


        /*---------------------------------------------*/
        public void SortElementsAndAttributes()
        {
            // Sorts attributes everywhere first, then sorts the children by tag name with a
            // selection sort using String.Compare, which follows the current culture, and recurses
            // into each child.
            SortAttributes();

            for (Element srcElement = FirstChild; srcElement != null; srcElement = srcElement.NextSib)
            {
                for (Element compElement = srcElement.NextSib; compElement != null; compElement = compElement.NextSib)
                {
                    // swap elements
                    if (String.Compare(compElement.Name, srcElement.Name) < 0)
                    {
                        // After the swap the two nodes have traded places, so the variables are
                        // swapped too: srcElement again names the node at the outer position, and
                        // compElement names the node the inner loop reached. Each outer position
                        // thus ends up holding the smallest name among the remaining children.
                        SwapChildrenPositions(srcElement, compElement);
                        Element temp = srcElement;
                        srcElement = compElement;
                        compElement = temp;
                    }
                }
                srcElement.SortElementsAndAttributes();
            }
        }


        /*---------------------------------------------*/
        public void SortElementsByAttributeValue([NotNull] string attribName, bool numeric, bool ascending, bool recursive = true)
        {
            // Looks up the tag for the attribute name, then sorts by it.
            XMLTag tag = XMLTagStrings.GetTag(attribName);
            SortElementsByAttributeValue(tag, numeric, ascending, recursive);
        }

        /*---------------------------------------------*/
        private void SortElementsByAttributeValue([NotNull] XMLTag tag, bool numeric, bool ascending, bool recursive = true)
        {
            // Same selection sort as SortElementsAndAttributes, ordering the children by
            // CompareElements. The nested call leaves recursive at its default of true, so false
            // stops all descent and true makes every level recurse.
            for (Element thisElement = FirstChild; thisElement != null; thisElement = thisElement.NextSib)
            {
                for (Element compElement = thisElement.NextSib; compElement != null; compElement = compElement.NextSib)
                {
                    // swap elements
                    if (CompareElements(tag, numeric, ascending, thisElement, compElement) > 0)
                    {
                        SwapChildrenPositions(thisElement, compElement);
                        Element temp = thisElement;
                        thisElement = compElement;
                        compElement = temp;
                    }
                }
                if (recursive)
                    thisElement.SortElementsByAttributeValue(tag, numeric, ascending);
            }
        }

        private static int CompareElements([NotNull] XMLTag tag, bool numeric, bool ascending, [NotNull] Element ele1, [NotNull] Element ele2)
        {
            // Returns a positive number when ele1 should come after ele2. When both values are
            // present, they are compared as numbers if numeric is set and both parse, and
            // otherwise as strings by String.Compare. Descending order swaps the operands.
            string val1 = ele1.GetAttributeValue(tag);
            string val2 = ele2.GetAttributeValue(tag);
            if (val1 != null && val2 != null)
            {
                double d1, d2;
                if (numeric && SysConvert.StringToDouble(val1, out d1) &&
                    SysConvert.StringToDouble(val2, out d2))
                {
                    if (!ascending)
                        return SysMath.CompareDoubles(d2, d1);

                    return SysMath.CompareDoubles(d1, d2);
                }
                else
                {
                    if (!ascending)
                        return String.Compare(val2, val1);

                    return String.Compare(val1, val2);
                }
            }
            // When only one element has the attribute, the one without it sorts first in ascending
            // order and last in descending order. Example: ascending, with ele1 valued and ele2
            // not, gives 1, so the two are swapped. When neither is valued, the result is 0.
            if (val1 != null || val2 != null)
            {
                if (!ascending)
                {
                    if (val2 != null)   // any other element goes before so we can call it greater
                        return 1;
                    else
                        return -1;
                }
                else
                {
                    if (val1 != null)   // any other element goes before so we can call it greater
                        return 1;
                    else
                        return -1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Attribute read by MatchesTagAndType.
        /// </summary>
        private static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag("type");
        /// <summary>
        /// Tag reported by GetAttribute when no nth attribute exists.
        /// </summary>
        private static readonly XMLTag NO_TAG = XMLTagStrings.GetTag("!");
        /// <summary>
        /// Attribute tracked by _idPos and registered in the document's id hash.
        /// </summary>
        internal static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("id");
        /// <summary>
        /// Type names stored by the object writer and matched by GetObjectAttribute.
        /// </summary>
        private const string ATTR_VAL_OBJECT_STRING = "String";
        private const string ATTR_VAL_OBJECT_INT = "Integer";
        private const string ATTR_VAL_OBJECT_DOUBLE = "Numeric";
        private const string ATTR_VAL_OBJECT_BOOL = "Bool";
        private const string ATTR_VAL_OBJECT_DATE = "Date";
        private const string ATTR_VAL_OBJECT_TIME = "Time";
        private const string ATTR_VAL_OBJECT_DATETIME = "DateTime";
        /// <summary>
        /// Fixed en-US number format, so decimals read back the same whatever the machine's
        /// culture.
        /// </summary>
        private static readonly IFormatProvider EN_US_NUMBER_FORMAT = (new CultureInfo("en-US")).NumberFormat;
        [NotNull]
        static readonly byte[] valueBytesForFalse = Encoding.UTF8.GetBytes("0");
        [NotNull]
        static readonly byte[] valueBytesForTrue = Encoding.UTF8.GetBytes("1");
        // For converting from one type of XML entitiy to another.
        /*===========================================================*/
        [NotNull]
        static private readonly byte[] valueBytesForLT = Encoding.UTF8.GetBytes("&lt;");
        /// <summary>
        /// Entity byte arrays and their lengths are computed once for WriteData.
        /// </summary>
        static private readonly int LTLength = valueBytesForLT.Length;
        [NotNull]
        static private readonly byte[] valueBytesForGT = Encoding.UTF8.GetBytes("&gt;");
        static private readonly int GTLength = valueBytesForGT.Length;
        [NotNull]
        static private readonly byte[] valueBytesForAMP = Encoding.UTF8.GetBytes("&amp;");
        static private readonly int AMPLength = valueBytesForAMP.Length;
        [NotNull]
        static private readonly byte[] valueBytesForAPOS = Encoding.UTF8.GetBytes("&apos;");
        static private readonly int APOSLength = valueBytesForAPOS.Length;
        [NotNull]
        static private readonly byte[] valueBytesForQUOT = Encoding.UTF8.GetBytes("&quot;");
        static private readonly int QUOTLength = valueBytesForQUOT.Length;
        /// <summary>
        /// CDATA delimiters that Write places around CDATA values.
        /// </summary>
        [NotNull]
        static private readonly byte[] valueBytesForCDATABegin = Encoding.UTF8.GetBytes("<![CDATA[");
        static private readonly int CDBeginLength = valueBytesForCDATABegin.Length;
        [NotNull]
        static private readonly byte[] valueBytesForCDATAEnd = Encoding.UTF8.GetBytes("]]>");
        static private readonly int CDEndLength = valueBytesForCDATAEnd.Length;

        internal const ushort NUMBER_OF_BYTES_FOR_INDEX = 2; // every tag attribute pair created in element stored in attr pool stores 
        /* tag value (2 bytes), length (2 bytes) which stores the length of the attribute 
		 * when stored in attrpool, the actual attribute  */
        /*=======================================================================*/
        internal Document _doc;
        internal XMLTag _tag;
        /// <summary>
        /// Content bytes, or null when the element has no value; IsCDataValue tells Write how to
        /// emit them.
        /// </summary>
        private byte[] _value;
        /// <summary>
        /// Entries run from 0 to _attrLastUsedPos; any bytes past that are spare capacity and are
        /// ignored.
        /// </summary>
        private byte[] _attrPool; // in old code AttrPool used to be array of byte arrays.
        /// <summary>
        /// Number of used bytes in _attrPool, which is also the offset where the next entry is
        /// appended.
        /// </summary>
        private int _attrLastUsedPos;
        /// <summary>
        /// The sibling links form a doubly linked list whose ends are the parent's _firstChild and
        /// _lastChild; every move keeps these in step.
        /// </summary>
        internal Element _parent;
        internal Element _nextSib;
        internal Element _prevSib;
        internal Element _firstChild;
        internal Element _lastChild;
        /// <summary>
        /// Element last returned by GetNthChild, valid only together with _cachedChildPos.
        /// </summary>
        private Element _cachedChildEle;
        /// <summary>
        /// Optional attribute cache. When set, its attributes are saved into the pool before the
        /// pool is compared, copied or written.
        /// </summary>
        internal ElementCache _eleCache;


        /// <summary>
        /// Offset of the id entry's length field, or UNSET_POS when there is no id; removing an
        /// earlier entry shifts it down.
        /// </summary>
        private int _idPos = UNSET_POS;
        /* Hold index where ID attribute is stored in analogy to attribute is visible), 
		 * so that it's easy to access id value and remove id from hash without having to loop through the attribute list */
        private ushort _cachedChildPos = UNSET_POS_USHORT;
        /// <summary>
        /// Minimum capacity of a newly allocated or grown pool.
        /// </summary>
        internal const int DEFAULT_ATTR_POOL_SIZE = 512;
        internal const int UNSET_POS = -1;
        /// <summary>
        /// Marker in _cachedChildPos meaning that no child is cached.
        /// </summary>
        internal const int UNSET_POS_USHORT = 0xFFFF;
    }
}
