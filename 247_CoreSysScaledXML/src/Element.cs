/*
 * Represents one node of an in-memory XML tree. Children form a doubly linked list under each
 * parent, text is kept as bytes, and attributes are packed into a growable byte pool of tag,
 * length-prefix and value entries. Attribute access runs under the owning Document's lock, and an
 * "id" attribute is tracked by offset and registered in the document's hash. Most mutators set the
 * document's Changed flag, some only when the data really differs. Typed getters and writers sit
 * on the string and byte setters, and many store a default value as a missing attribute.
 * ReadFromBuffer parses a subtree from the document's buffer, while Write, GetCRC and the
 * comparisons walk it back.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Threading;
using System.Globalization;
using Core.Sys.NoRes;

namespace Core.Sys.ScaledXML
{
	[Serializable]
	[System.Reflection.DefaultMemberAttribute("Item")]
	public class Element
	{
		/// <summary>
		/// Tag of the "type" attribute that MatchesTagAndType compares against; it is looked up
		/// once and shared by all elements.
		/// </summary>
		private static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag("type");
		/// <summary>
		/// Returned as the tag by both GetAttribute overloads when no attribute exists at the
		/// requested index.
		/// </summary>
		private static readonly XMLTag NO_TAG = XMLTagStrings.GetTag("!");
		/// <summary>
		/// Writing or removing an attribute with this tag also updates _idPos and the element's
		/// entry in the document's id hash.
		/// </summary>
		internal static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("id");

		internal XMLTag _tag			= default(XMLTag);
		
		/// <summary>
		/// Text content as bytes. Null means no content, and Write then closes the tag with "/&gt;"
		/// if there are also no children. An empty array still counts as content.
		/// </summary>
		private byte[] _value			= null;

		/// <summary>
		/// Tree links. Each child points to its parent and both neighbours, and the parent holds
		/// both ends of its list, so every insert, move or removal has to keep all of these
		/// consistent.
		/// </summary>
		internal Element _parent		= null;
		internal Element _nextSib		= null;
		internal Element _prevSib		= null;
		internal Element _firstChild	= null;
		internal Element _lastChild		= null;

		/// <summary>
		/// Owning document. Its lock guards attribute access, its Changed flag is set by the
		/// mutators, and it also holds shared scratch state such as the read buffer and the spare
		/// attribute pool.
		/// </summary>
		private Document _doc			= null;

		/// <summary>
		/// Optional companion cache. When present, its attributes are saved into the pool
		/// (SaveAttributes) before the pool is compared or written, so the pool reflects current
		/// values.
		/// </summary>
		internal ElementCache _eleCache = null;

		/// <summary>
		/// Packed attribute storage. Each entry is two tag bytes (low byte first), a 1-, 3- or
		/// 6-byte length prefix, then the value bytes. The array may be longer than the data; only
		/// bytes before _attrLastUsedPos are meaningful.
		/// </summary>
		private byte[] _attrPool		= null;
		/// <summary>
		/// Offset just past the last entry. Zero means no attributes, even when a pool array
		/// exists.
		/// </summary>
		private int _attrLastUsedPos	= 0;

		/// <summary>
		/// Offset of the id attribute's length prefix, just after its two tag bytes, or -1 when no
		/// id is stored; GetIDLength reads the value from here.
		/// </summary>
		private int _idPos				= -1;
		/// <summary>
		/// Used only while the element has no document; otherwise the document lock is taken, so
		/// all elements of one document share one lock.
		/// </summary>
		private readonly object _modifyLock = new object();

		/// <summary>
		/// Fixed culture so decimal attributes are written and parsed with '.' as the separator
		/// whatever the thread culture is.
		/// </summary>
		private static readonly IFormatProvider EN_US_NUMBER_FORMAT = new CultureInfo("en-US").NumberFormat;

		/// <summary>
		/// Note:  This internal constructor only exists to facilitate cloning.  The
		/// item cloned MUST be attached to a document, or else the element will watch
		/// the hash table.  This constructor is NOT for general use.  The general programer
		/// should use Doc.CreateElement.
		/// </summary>
		protected internal Element(Document doc)
		{
			// Only the document is stored; tag, value, links and attributes keep their defaults,
			// with _idPos at -1 and no pool.
			_doc = doc;
		}

		/// <summary>
		/// Note:  This internal constructor only exists to facilitate cloning.  The
		/// item cloned MUST be attached to a document, or else the element will watch
		/// the hash table.  This constructor is NOT for general use.  The general programer
		/// should use Doc.CreateElement.
		/// </summary>
		protected internal Element([NotNull] Element ele, bool deep, [NotNull] Document doc, bool wipeID, List<XMLTag> excludedTags)
		{
			// Copies ele into doc. Value and attribute bytes are copied into new arrays, while the
			// tag and CDATA flag are copied as plain values.
			_doc = doc;

			_tag = ele._tag;

			if(ele._value != null)
			{
				_value = new byte[ele._value.Length];
				ele._value.CopyTo(_value, 0);
			}

			IsCDataValue = ele.IsCDataValue;

			// A cloned cache is attached to this element when the source cache can produce one.
			// Otherwise the source cache is saved into the source pool first, so the pool copy
			// below carries its values.
			ElementCache eleCache = ele._eleCache;
			if(eleCache != null)
			{
				ElementCache trgCache = eleCache.CloneAttributes();
				if(trgCache == null)
				{
					eleCache.SaveAttributes();
				}
				else
				{
					trgCache._ele = this;
					_eleCache = trgCache;
					trgCache.ConnectElementID();
				}
			}

			// The pool is copied at its full array length, spare capacity included, along with the
			// used length and the id offset, so offsets stay valid in the copy.
			if(ele._attrPool != null)
			{
				_attrPool = new byte[ele._attrPool.Length];
				ele._attrPool.CopyTo(_attrPool, 0);
				_attrLastUsedPos = ele._attrLastUsedPos;

				_idPos = ele._idPos;
				if(_idPos != -1)
				{
					// With wipeID the copied id is removed, so the clone does not carry the
					// source's id; otherwise the clone is registered in the document hash under
					// the same id.
					if(wipeID)
					{
						RemoveAttribute(ATTR_ID);
					}
					else
					{
						doc.AddToHash(this);
					}
				}
			}
			else
			{
				_idPos = -1;
			}

			// Deep copies recurse into each child whose tag is not in excludedTags; an excluded
			// child is skipped together with its whole subtree. Each copy is created in doc, so
			// AppendChild's same-document check passes.
			if(deep)
			{
				for(Element child = ele._firstChild; child != null; child = child._nextSib)
				{
					if(excludedTags == null || !excludedTags.Contains(child.Tag))
					{
						Element newChild = new Element(child, true, doc, wipeID, excludedTags);
						AppendChild(newChild);
					}
				}
			}
		}

		// element read like type = "string"
		[NotNull]
		public string Name
		{
			// Converts the numeric tag back to its text name through XMLTagStrings.
			get { return XMLTagStrings.GetTagName(this._tag); }
		}

		// element read like type = "string"
		public XMLTag Tag
		{
			get { return this._tag; }
			// Changing the tag does not mark the document changed.
			set { _tag = value; }
		}

		// For when a string is known
		[CanBeNull]
		public string Value
		{
			get {
				// Null content reads back as null rather than as an empty string.
				if(_value == null)
				{
					return null;
				}
				else
				{
					return Document.ByteArrayToString(_value, 0, _value.Length);
				}
			}

			set
			{
				// The comparison runs only while the document is still unchanged. An equal value
				// still counts as a change when the old one was CDATA, because a non-null
				// assignment clears the CDATA flag.
				if(!_doc.Changed)
				{
					if(Value != value || IsCDataValue)
					{
						_doc.SetChanged();
					}
				}

				// Null clears the content but leaves IsCDataValue as it was; any non-null value is
				// stored as UTF-8 plain text.
				if(value == null)
				{
					_value = null;
				}
				else
				{
					_value = System.Text.Encoding.UTF8.GetBytes(value);
					IsCDataValue = false;
				}
			}
		}

		public Document Doc
		{
			get { return _doc; }
			set { _doc = value; }
		}

		#region Lock, equality and matching

		/// <summary>
		/// Returns the stored array itself rather than a copy, so writing into it changes this
		/// element's value without marking the document changed.
		/// </summary>
		internal byte[] RawByteArrayValue
		{
			get
			{
				return _value;
			}
		}


		/// <summary>
		/// This gets a lock that is exclusive to a document.  Using this lock
		/// very important.  If this is not done, a hash can easily become invalid.
		/// There are also others areas in which SetAttributeValue, etc, are used
		/// when someone else's work assumes that there is not other changes going
		/// on.  This also contributes a correctness issue.
		/// If a caller is worried about time, it is recommended that temo variables
		/// are used to hold the attribute values so that this lock can be released asap.
		/// </summary>
		private void LockElement()
		{
			// Monitor-based. Some locked paths call methods that lock again (for example
			// SetAttributeValue reaches GetAttributeIndexPosition through RemoveAttributeNoLock),
			// so the same thread must be able to re-enter the lock.
			if(_doc == null)
			{
				Monitor.Enter(_modifyLock);
				return;
			}

			_doc.LockDocument();
		}

		/// <summary>
		/// Chooses the lock by the same _doc test as LockElement, so the pair only matches if _doc
		/// is not reassigned between the two calls; every caller here releases it in a finally
		/// block.
		/// </summary>
		private void UnLockElement()
		{
			if(_doc == null)
			{
				Monitor.Exit(_modifyLock);
				return;
			}

			_doc.UnLockDocument();
		}

		// string read without UTF-8
		[NotNull]
		internal string GetOldStyleValue()
		{
			// Decodes each byte as one ISO-8859-1 character instead of UTF-8, so a two-byte UTF-8
			// character comes back as two characters. Null content gives an empty string.
			if(_value == null)
			{
				return "";
			}

			return System.Text.Encoding.GetEncoding("iso-8859-1").GetString(_value, 0, _value.Length);
		}

		#endregion Lock and equality

		#region Matching


		/// <summary>
		/// Tag, raw value bytes and CDATA flag must all match; attributes and children are compared
		/// by the callers.
		/// </summary>
		private bool CompareElementInfo([NotNull] Element peer)
		{
			if(_tag != peer._tag)
			{
				return false;
			}

			if(!SysBuffer.ByteArraysAreEqual(this._value, peer._value))
			{
				return false;
			}

			if(this.IsCDataValue != peer.IsCDataValue)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// When both elements have caches, the caches compare themselves. When only one has a
		/// cache, it is saved into its pool first so the byte walk below sees current values.
		/// </summary>
		private bool CompareAttributes([NotNull] Element peer)
		{
			if(_eleCache != null)
			{
				if(peer._eleCache != null)
				{
					return _eleCache.CompareAttributes(peer._eleCache);
				}

				_eleCache.SaveAttributes();
			}
			else if(peer._eleCache != null)
			{
				peer._eleCache.SaveAttributes();
			}

			// Walks this pool, looks up each tag in the peer's pool and compares value bytes, so
			// attribute order does not matter. The final count check catches a peer with extra
			// attributes: this {a=1} against peer {a=1, b=2} matches a, counts 1 against 2 and
			// returns false.
			int pos = 0;
			int count=0;
			while(pos < _attrLastUsedPos)
			{
				count++;
				XMLTag tag = (XMLTag)GetAttributeTag(ref pos);
				int length = GetAttributeLength(ref pos);

				int peerPos, peerLength;
				if(!peer.GetAttributeValuePositionAndLength(tag, out peerPos, out peerLength))
				{
					return false;
				}

				if(length != peerLength)
				{
					return false;
				}

				for(int i=0; i<length; i++)
				{
					if(_attrPool[pos+i] != peer._attrPool[peerPos+i])
					{
						return false;
					}
				}

				pos += length;
			}

			if(count != peer.GetAttributeCount())
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Recursive structural equality: element info, attributes in any order, then children
		/// pairwise in order. Lists of different length fail once the shorter one ends.
		/// </summary>
		public bool Equals([NotNull] Element peer)
		{
			if(!CompareElementInfo(peer))
			{
				return false;
			}

			if(!CompareAttributes(peer))
			{
				return false;
			}

			Element child = _firstChild;
			Element peerChild = peer._firstChild;
			for(; (child!=null)&&(peerChild!=null); child=child._nextSib, peerChild=peerChild._nextSib)
			{
				if(!child.Equals(peerChild))
				{
					return false;
				}
			}

			if((child != null)||(peerChild != null))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// This is for comparing elements from diferent docs.  It ignores
		/// whitespace and void elements.
		/// </summary>
		public bool EqualsIgnoreBlanks([NotNull] Element peer)
		{
			// Children that are empty structures are skipped on both sides, so an extra empty
			// child does not matter here. Each remaining pair is compared with Equals, so empty
			// grandchildren still count.
			if(!CompareElementInfo(peer))
			{
				return false;
			}

			if(!CompareAttributes(peer))
			{
				return false;
			}

			Element child = GetFirstNonEmptyChild();
			Element peerChild = peer.GetFirstNonEmptyChild();
			for(; (child!=null)&&(peerChild!=null); child=GetNextNonEmptyChild(child), peerChild=GetNextNonEmptyChild(peerChild))
			{
				if(!child.Equals(peerChild))
				{
					return false;
				}
			}

			if((child != null)||(peerChild != null))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// A null or empty type matches any element with the tag. Otherwise the "type" attribute
		/// must exist and give 0 with string.CompareTo, which compares using the current culture.
		/// </summary>
		public bool MatchesTagAndType(XMLTag tag, string type)
		{
			if(this.Tag == tag)
			{
				if(!string.IsNullOrEmpty(type))
				{
					string attrVal = GetAttributeValue(Element.ATTR_TYPE);
					if( (attrVal != null) && (attrVal.CompareTo(type) == 0) )
					{
						return true;
					}
				}
				else
				{
					return true;
				}
			}

			return false;
		}

		#endregion Matching

		#region Navigation

		public ElementCache ElementCache
		{
			get { return _eleCache; }
		}

		public Element Parent
		{
			get { return _parent; }
		}

		public Element NextSib
		{
			get	{ return _nextSib; }
		}

		public Element PrevSib
		{
			get	{ return _prevSib; }
		}

		/// <summary>
		/// Searches only later siblings, not this element itself; returns null when none has the
		/// tag.
		/// </summary>
		public Element GetNextSibByTag(XMLTag tag)
		{
			Element ele = this.NextSib;
			while(ele != null)
			{
				if(ele.Tag == tag)
				{
					break;
				}

				ele = ele.NextSib;
			}

			return ele;
		}

		/// <summary>
		/// Returns the first child that has a value, an attribute or a non-empty descendant, or
		/// null.
		/// </summary>
		private Element GetFirstNonEmptyChild()
		{
			Element child = this.FirstChild;
			while(child != null)
			{
				if(!child.IsEmptyStructure())
				{
					break;
				}

				child = child.NextSib;
			}

			return child;
		}

		/// <summary>
		/// Continues the scan started by GetFirstNonEmptyChild from the sibling after prevChild.
		/// </summary>
		private static Element GetNextNonEmptyChild([NotNull] Element prevChild)
		{
			Element child = prevChild.NextSib;
			while(child != null)
			{
				if(!child.IsEmptyStructure())
				{
					break;
				}

				child = child.NextSib;
			}

			return child;
		}

		public Element FirstChild
		{
			get { return _firstChild; }
		}

		public Element LastChild
		{
			get { return _lastChild; }
		}

		/// <summary>
		/// Single-entry memory of the last index and child found by GetNthChild. Reordering
		/// operations reset the index to -1; AppendChild leaves it, since appending does not shift
		/// earlier positions.
		/// </summary>
		private int _cachedChildPos = -1;
		private Element _cachedChildEle = null;
		/// <summary>
		/// n is zero-based and counts children of every tag. When n lies beyond the cached index,
		/// the walk resumes from the cached child, so reading n = 0, 1, 2 in turn costs one step
		/// each; a smaller n restarts from the first child. An n past the end gives null.
		/// </summary>
		public Element GetNthChild(int n)
		{
			if(_cachedChildPos == n)
			{
				return _cachedChildEle;
			}

			Element child;
			int childNum;
			if( (_cachedChildPos != -1) && (_cachedChildPos < n) )
			{
				child = _cachedChildEle;
				childNum = _cachedChildPos;
			}
			else
			{
				child = _firstChild;
				childNum = 0;
			}

			while(child != null)
			{
				if(childNum == n)
				{
					_cachedChildPos = childNum;
					_cachedChildEle = child;
					return child;
				}

				childNum++;
				child = child._nextSib;
			}

			return null;
		}

		/// <summary>
		/// Direct children only; returns the first child in list order whose tag matches, or null.
		/// </summary>
		public Element GetFirstChildByTag(XMLTag tag)
		{
			Element child = this.FirstChild;
			while(child != null)
			{
				if(child.Tag == tag)
				{
					break;
				}

				child = child.NextSib;
			}

			return child;
		}

		/// <summary>
		/// Direct children only, using the tag-and-type rule of MatchesTagAndType.
		/// </summary>
		public Element FindChildElement(XMLTag tag, string type)
		{
			for(Element child=this.FirstChild; child!=null; child=child.NextSib)
			{
				if(child.MatchesTagAndType(tag, type))
					return child;
			}

			return null;
		}

		/// <summary>
		/// Doesn't increase the cache count
		/// </summary>
		public Element RecursiveFindElement(XMLTag tag, string type)
		{
			// Depth-first pre-order: this element is tested before its descendants, so the first
			// match in document order is returned.
			if(MatchesTagAndType(tag, type))
				return this;

			for(Element child=this.FirstChild; child!=null; child=child.NextSib)
			{
				Element e = child.RecursiveFindElement(tag, type);
				if(e!=null) return e;
			}
	
			return null;
		}

		#endregion Navigation

		#region Getting Child Elements

		/// <summary>
		/// The element must be detached and belong to this document. It is linked after the current
		/// last child and becomes first too when the list was empty. An unchanged document stays
		/// unchanged when the appended element has no content.
		/// </summary>
		public void AppendChild([NotNull] Element ele)
		{
			if(ele._parent != null)
				throw new Exception("Child already attached in AppendChild");

			if(ele._doc != _doc)
				throw new Exception("Child is from another document (use AppendChildFromOtherDoc)");

			ele._prevSib = this._lastChild;
			ele._nextSib = null;

			if(this._lastChild != null)
			{
				this._lastChild._nextSib = ele;
			}

			this._lastChild = ele;

			if(this._firstChild == null)
			{
				this._firstChild = this._lastChild;
			}

			ele._parent = this;

			if(!_doc.Changed && !ele.IsEmptyStructure())
			{
				_doc.SetChanged();
			}
		}

		/// <summary>
		/// CopyElement makes a deep copy in this document, and the copy is appended; the source
		/// element stays where it is. The copy is returned for further edits.
		/// </summary>
		public Element AppendChildFromOtherDoc([NotNull] Element ele)
		{
			Element newChild = _doc.CopyElement(ele, true);
			this.AppendChild(newChild);
			return newChild;
		}

		/// <summary>
		/// beforeEle null inserts at the front; otherwise the element goes directly before
		/// beforeEle, which must already be a child of this element. _lastChild only changes when
		/// the list was empty.
		/// </summary>
		public void InsertChild(Element beforeEle, [NotNull] Element ele)
		{
			if(ele._parent != null)
				throw new Exception("Child already attached in InsertChild");

			if(ele._doc != _doc)
				throw new Exception("Child is from another document (use InsertChildFromOtherDoc)");

			if(beforeEle == null)
			{
				ele._nextSib = this._firstChild;
				ele._prevSib = null;

				if(this._firstChild != null)
				{
					this._firstChild._prevSib = ele;
				}

				this._firstChild = ele;

				if(this._lastChild == null)
				{
					this._lastChild = this._firstChild;
				}
			}
			else
			{
				Element afterEle = beforeEle._prevSib;

				ele._nextSib = beforeEle;
				ele._prevSib = afterEle;

				if(afterEle != null)
				{
					afterEle._nextSib = ele;
				}

				beforeEle._prevSib = ele;

				if(this._firstChild == beforeEle)
				{
					this._firstChild = ele;
				}
			}

			ele._parent = this;
			// Every later child's index shifts by one, so the remembered GetNthChild position is
			// dropped.
			_cachedChildPos = -1;	// invalidate cache because positions changed

			if(!_doc.Changed && !ele.IsEmptyStructure())
			{
				_doc.SetChanged();
			}
		}

		/// <summary>
		/// Unlinks this element from its place and relinks it as first child. Parentless or
		/// already-first elements are left untouched. If it was the last child, its former previous
		/// sibling becomes last.
		/// </summary>
		public void MoveToFront()
		{
			if(_parent == null)
				return;

			if(_parent._firstChild == this)
				return;

			Element formerNextSib = _nextSib;
			Element formerPrevSib = _prevSib;

			_nextSib = _parent._firstChild;
			_prevSib = null;
			_parent._firstChild._prevSib = this;
			_parent._firstChild = this;

			if(formerPrevSib != null)
			{
				formerPrevSib._nextSib = formerNextSib;
			}

			if(formerNextSib != null)
			{
				formerNextSib._prevSib = formerPrevSib;
			}

			if(_parent._lastChild == this)
			{
				_parent._lastChild = formerPrevSib;
			}

			_parent._cachedChildPos = -1;	// invalidate cache because positions changed
			_doc.SetChanged();
		}

		/// <summary>
		/// Swaps this element with its previous sibling. Example: children A,B,C, called on C: C's
		/// next becomes B and its previous A, B's next becomes null, A's next becomes C, and B
		/// becomes last, giving A,C,B. Called on B instead, B becomes the first child and the order
		/// is B,A,C.
		/// </summary>
		public void MoveToPrev()
		{
			if(_parent == null)
				return;

			if(_parent._firstChild == this)
				return;

			Element formerNextSib = _nextSib;
			Element formerPrevSib = _prevSib;

			_nextSib = _prevSib;
			_prevSib = _prevSib._prevSib;

			if(formerPrevSib != null)
			{
				formerPrevSib._nextSib = formerNextSib;
				formerPrevSib._prevSib = this;

				if(_parent._firstChild == formerPrevSib)
				{
					_parent._firstChild = this;
				}
				else
				{
					_prevSib._nextSib = this;
				}
			}

			if(formerNextSib != null)
			{
				formerNextSib._prevSib = formerPrevSib;
			}

			if(_parent._lastChild == this)
			{
				_parent._lastChild = formerPrevSib;
			}

			_parent._cachedChildPos = -1;	// invalidate cache because positions changed
			_doc.SetChanged();
		}

		/// <summary>
		/// Mirror of MoveToPrev. Example: children A,B,C, called on A: A's previous becomes B and
		/// its next C, B becomes the first child with A as its next, and C's previous becomes A,
		/// giving B,A,C.
		/// </summary>
		public void MoveToNext()
		{
			if(_parent == null)
				return;

			if(_parent._lastChild == this)
				return;

			Element formerNextSib = _nextSib;
			Element formerPrevSib = _prevSib;

			_prevSib = _nextSib;
			_nextSib = _nextSib?._nextSib;

			if(formerNextSib != null)
			{
				formerNextSib._prevSib = formerPrevSib;
				formerNextSib._nextSib = this;

				if(_parent._lastChild == formerNextSib)
				{
					_parent._lastChild = this;
				}
				else if (_nextSib != null)
				{
					_nextSib._prevSib = this;
				}
			}

			if(formerPrevSib != null)
			{
				formerPrevSib._nextSib = formerNextSib;
			}

			if(_parent._firstChild == this)
			{
				_parent._firstChild = formerNextSib;
			}

			_parent._cachedChildPos = -1;	// invalidate cache because positions changed
			_doc.SetChanged();
		}

		/// <summary>
		/// Can move the element under a different parent in the same document. A peer from another
		/// document throws before anything is unlinked. Unlinking must use the old _parent, so
		/// RemoveTemporarilyForMove runs before _parent is reassigned.
		/// </summary>
		public void MoveBefore([NotNull] Element peer)
		{
			if(this._parent == null || this == peer)
			{
				return;
			}

			if( _doc != peer._doc)
			{
				throw new Exception("peer cannot be from another document");
			}

			this.RemoveTemporarilyForMove();

			// Both the old and the new parent lose their remembered child position, since indexes
			// change under each.
			if(this._parent != peer._parent)
			{
				this._parent._cachedChildPos = -1;
				this._parent = peer._parent;
			}

			this._prevSib = peer._prevSib;
			this._nextSib = peer;
			peer._prevSib = this;

			if(this._prevSib == null)
			{
				this._parent._firstChild = this;
			}
			else
			{
				this._prevSib._nextSib = this;
			}

			_parent._cachedChildPos = -1;	// invalidate cache because positions changed
			_doc.SetChanged();
		}

		/// <summary>
		/// Same steps as MoveBefore, linking after peer instead; when peer was last, this element
		/// becomes the parent's last child.
		/// </summary>
		public void MoveAfter([NotNull] Element peer)
		{
			if(_parent == null || this == peer)
			{
				return;
			}

			if( _doc != peer._doc)
			{
				throw new Exception("peer cannot be from another document");
			}

			this.RemoveTemporarilyForMove();

			if(this._parent != peer._parent)
			{
				this._parent._cachedChildPos = -1;
				this._parent = peer._parent;
			}

			this._nextSib = peer._nextSib;
			this._prevSib = peer;
			peer._nextSib = this;

			if(this._nextSib == null)
			{
				this._parent._lastChild = this;
			}
			else
			{
				this._nextSib._prevSib = this;
			}

			_parent._cachedChildPos = -1;	// invalidate cache because positions changed
			_doc.SetChanged();
		}

		/// <summary>
		/// Reaches the target index with single-step swaps, recomputing the position after each.
		/// Example: at index 3 with target 1, two MoveToPrev calls. A negative target ends at the
		/// front and a target past the end ends at the back, because the loop stops when the
		/// element becomes first or last.
		/// </summary>
		public void MoveToNth(int trgPos)
		{
			if(_parent == null)
				return;

			if(_parent.GetNthChild(trgPos) == this)
			{
				return;
			}

			int currPos = _parent.GetAnyTagChildPos(this);
			while(currPos != trgPos)
			{
				if(currPos > trgPos)
				{
					this.MoveToPrev();

					if(_parent._firstChild == this)
					{
						break;
					}
				}
				else
				{
					this.MoveToNext();

					if(_parent._lastChild == this)
					{
						break;
					}
				}

				currPos = _parent.GetAnyTagChildPos(this);
			}

			_doc.SetChanged();
		}

		// Counts every sibling, as GetNthChild does.
		private int GetAnyTagChildPos(Element ele)
		{
			// Zero-based; returns -1 when ele is not a child of this element.
			int pos = 0;
			for(Element child = _firstChild; child != null; child = child._nextSib, pos++)
			{
				if(child == ele)
				{
					return pos;
				}
			}

			return -1;
		}

		/// <summary>
		/// Works through MoveAfter, with MoveToFront when ele2 was first. Example with A,B,C,D
		/// swapping B and D: sib is C, D moves after B (A,B,D,C), then B moves after C, giving
		/// A,D,C,B. When ele1 sits directly before ele2, one move after ele2 is enough.
		/// </summary>
		public static void SwapChildrenPositions([NotNull] Element ele1, [NotNull] Element ele2)
		{
			Element sib = ele2.PrevSib;

			if(sib == ele1)
			{
				ele1.MoveAfter(ele2);
				return;
			}

			ele2.MoveAfter(ele1);

			if(sib == null)
			{
				ele1.MoveToFront();
				return;
			}

			ele1.MoveAfter(sib);
		}

		/// <summary>
		/// Unlinks from the siblings and from the parent's first and last pointers, but leaves this
		/// element's own _parent, _prevSib and _nextSib in place; MoveBefore and MoveAfter
		/// overwrite them right after.
		/// </summary>
		private void RemoveTemporarilyForMove()
		{
			if (this._prevSib == null)
			{
				this._parent._firstChild = this._nextSib;
			}
			else
			{
				this._prevSib._nextSib = this._nextSib;
			}

			if(this._nextSib == null)
			{
				this._parent._lastChild = this._prevSib;
			}
			else
			{
				this._nextSib._prevSib = this._prevSib;
			}
		}


		/// <summary>
		/// Recursively takes every descendant of ele, but not ele itself, out of the document hash
		/// and disconnects any cached ids, so ids inside a removed subtree no longer resolve.
		/// </summary>
		private void RemoveChildrenFromHash([NotNull] Element ele)
		{
			Element child = ele.FirstChild;
			while(child != null)
			{
				ElementCache eleCache = child._eleCache;
				if(eleCache != null)
				{
					eleCache.DisconnectElementID();
				}

				_doc.RemoveFromHash(child);
				RemoveChildrenFromHash(child);
				Element next = child.NextSib;
				child = next;
			}
		}

		/// <summary>
		/// Null is ignored. Descendants are unregistered first, then ele is unlinked (DetachChild
		/// throws when ele is not a child of this element), and then ele's own id is removed.
		/// </summary>
		public void RemoveChild([CanBeNull] Element ele)
		{
			if(ele == null)
			{
				return;
			}

			RemoveChildrenFromHash(ele);

			this.DetachChild(ele);

			ElementCache eleCache = ele._eleCache;
			if(eleCache != null)
			{
				eleCache.DisconnectElementID();
			}

			_doc.RemoveFromHash(ele);
			_cachedChildPos = -1;	// invalidate cache because positions changed
		}

		/// <summary>
		/// Descendant ids are unregistered, then only the two end pointers are cleared, which
		/// empties the list.
		/// </summary>
		public void RemoveAllChildren()
		{
			RemoveChildrenFromHash(this);
			_firstChild = null;
			_lastChild = null;

			_cachedChildPos = -1;	// invalidate cache because positions changed
			_doc.SetChanged();
		}

		/// <summary>
		/// True when there is no value, no attributes and every descendant is empty in the same
		/// sense. A non-null empty string value counts as content.
		/// </summary>
		private bool IsEmptyStructure()
		{
			if(Value != null)
			{
				return false;
			}

			if(HasAttributes())
			{
				return false;
			}

			Element child = FirstChild;
			while(child != null)
			{
				if(!child.IsEmptyStructure())
				{
					return false;
				}

				child = child.NextSib;
			}

			return true;
		}

		/// <summary>
		/// Clears ele's parent and relinks its neighbours, but leaves ele's own sibling pointers;
		/// AppendChild and InsertChild overwrite them on reattachment. The hash and the position
		/// memory are not touched here.
		/// </summary>
		internal void DetachChild([NotNull] Element ele)
		{
			if(ele._parent != this)
				throw new Exception("Element not a child");

			Element prevSib = ele._prevSib;
			Element nextSib = ele._nextSib;

			if(prevSib != null)
			{
				prevSib._nextSib = nextSib;
			}

			if(nextSib != null)
			{
				nextSib._prevSib = prevSib;
			}

			if(_lastChild == ele)
			{
				_lastChild = prevSib;
			}

			if(_firstChild == ele)
			{
				_firstChild = nextSib;
			}

			ele._parent = null;
			_doc.SetChanged();
		}

		public int GetChildPos([NotNull] Element ele)
		{
			if( (_cachedChildPos != -1) && (_cachedChildEle == ele) )
			{
				return _cachedChildPos;
			}

			// Unlike GetNthChild, this position counts only siblings with the same tag as ele.
			// Example: for children a, b, a, the second a is at position 1.
			XMLTag tag = ele.Tag;
			Element child = _firstChild;
			int pos = 0;
			while(child != null)
			{
				if(child.Tag == tag)
				{
					if(child == ele)
					{
						return pos;
					}

					pos++;
				}

				child = child._nextSib;
			}

			return -1;
		}

		/// <summary>
		/// Counts all children by walking the list on every call.
		/// </summary>
		public int GetChildEleCount()
		{
			Element child = this.FirstChild;
			int count = 0;
			while(child != null)
			{
				count++;
				child = child.NextSib;
			}

			return count;
		}

		#endregion Getting Child Elements

		#region Attributes

		/// <summary>
		/// A non-null id in the cache takes precedence over the pool, and the pool is only read
		/// under the lock. Returns null when neither holds an id.
		/// </summary>
		public string GetIDValue()
		{
			ElementCache eleCache = _eleCache;
			if(eleCache != null)
			{
				string val = eleCache.ElementID;
				if(val != null)
				{
					return val;
				}
			}

			if(_idPos == -1)
			{
				return null;
			}

			LockElement();
			try
			{
				int pos;
				int idLen = GetIDLength(out pos);
				if(idLen == -1)
					return null;

				return Document.ByteArrayToString(_attrPool, pos, idLen);
			}
			finally
			{
				UnLockElement();
			}
		}

		/// <summary>
		/// Same lookup as GetIDValue, for callers that already hold the document lock.
		/// </summary>
		internal string GetIDValueNoLock()
		{
			ElementCache eleCache = _eleCache;
			int pos;
			if(eleCache != null)
			{
				string val = eleCache.ElementID;
				if(val != null)
				{
					return val;
				}
			}

			if(_idPos == -1)
			{
				return null;
			}

			int idLen = GetIDLength(out pos);
			if(idLen == -1)
				return null;

			return Document.ByteArrayToString(_attrPool, pos, idLen);
		}

		/// <summary>
		/// Reads the length prefix at _idPos and leaves pos on the first value byte. Returns -1
		/// with pos 0 when no id is stored.
		/// </summary>
		private int GetIDLength(out int pos)
		{
			if(_idPos == -1)
			{
				pos = 0;
				return -1;
			}

			pos = _idPos;
			return GetAttributeLength(ref pos);
		}

		/// <summary>
		/// Null when the attribute is absent; a present attribute with an empty value gives an
		/// empty string.
		/// </summary>
		[CanBeNull]
		public string GetAttributeValue(XMLTag tag)
		{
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

		/// <summary>
		/// Same lookup for callers that already hold the lock, such as Write.
		/// </summary>
		[CanBeNull]
		private string GetAttributeValueNoLock(XMLTag tag)
		{
			string retVal = null;
			int len, pos;
			if(GetAttributeValuePositionAndLength(tag, out pos, out len))
			{
				retVal = Document.ByteArrayToString(_attrPool, pos, len);
			}

			return retVal;
		}

		/// <summary>
		/// startsWith filters by a case-sensitive prefix of the tag name; null returns every
		/// attribute. Entries keep pool order, and a duplicated tag appears once per entry.
		/// </summary>
		[NotNull]
		public AttributeList GetAttributes(string startsWith)
		{
			AttributeList retVal = new AttributeList();
			int pos = 0;

			LockElement();
			try
			{
				while(pos < _attrLastUsedPos)
				{
					XMLTag tag = (XMLTag)GetAttributeTag(ref pos);
					int len = GetAttributeLength(ref pos);

					bool startsWithMatch;
					if(startsWith != null)
					{
						string tagName = XMLTagStrings.GetTagName(tag);
						if(	(tagName.Length >= startsWith.Length) &&
							(tagName.Substring(0, startsWith.Length) == startsWith) )
						{
							startsWithMatch = true;
						}
						else
						{
							startsWithMatch = false;
						}
					}
					else
					{
						startsWithMatch = true;
					}

					if(startsWithMatch)
					{
						string val = Document.ByteArrayToString(_attrPool, pos, len);
						AttributePair attr = new AttributePair(tag, val);
						retVal.Add(attr);
					}
						
					pos += len;
				}
			}
			finally
			{
				UnLockElement();
			}

			return retVal;
		}

		/// <summary>
		/// On failure the outputs are NO_TAG and an empty string.
		/// </summary>
		public bool GetAttribute(int nth, out XMLTag tag, out string val)
		{
			LockElement();
			try
			{
				int pos, len;
				if(GetAttribute(nth, out tag, out pos, out len))
				{
					val = Document.ByteArrayToString(_attrPool, pos, len);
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

		/// <summary>
		/// nth is zero-based in pool order; valPosition is the offset of the first value byte.
		/// </summary>
		private bool GetAttribute(int nth, out XMLTag tag, out int valPosition, out int valLength)
		{
			if(_attrPool == null)
			{
				tag = NO_TAG;
				valPosition = -1;
				valLength = 0;
				return false;
			}

			int pos = 0;
			int currPos = 0;
			while(pos < _attrLastUsedPos)
			{
				XMLTag t = (XMLTag)GetAttributeTag(ref pos);
				int l = GetAttributeLength(ref pos);
				if(currPos == nth)
				{
					tag = t;
					valPosition = pos;
					valLength = l;
					return true;
				}

				pos += l;
				currPos++;
			}

			tag = NO_TAG;
			valPosition = -1;
			valLength = 0;
			return false;
		}

		/// <summary>
		/// Each step skips the two tag bytes, reads the length prefix and skips the value. The
		/// do-while runs only after the empty check, since an empty pool has no entry to decode.
		/// </summary>
		public int GetAttributeCount()
		{
			if(_attrPool == null || _attrLastUsedPos == 0)
			{
				return 0;
			}

			int count = 0;
			int pos = 0;
			LockElement();
			try
			{
				do {
					pos += 2;

					int length = GetAttributeLength(ref pos);
					pos += length;

					count++;
				}
				while(pos < this._attrLastUsedPos);
			}
			finally
			{
				UnLockElement();
			}

			return count;
		}

		/// <summary>
		/// Linear scan that returns the offset of the entry's first tag byte, or -1. Tags are
		/// stored low byte first, so tag 300 is stored as bytes 44 and 1 and matches because 44 +
		/// 1*256 = 300.
		/// </summary>
		private int GetAttributeIndexPosition(XMLTag tag)
		{
			if(_attrPool == null || _attrLastUsedPos == 0)
			{
				return -1;
			}

			LockElement();
			try
			{
				int pos = 0;
				do
				{
					byte tagLow = this._attrPool[pos];
					byte tagHigh = this._attrPool[pos+1];
					if(tagLow+tagHigh*256 == (int)tag)
					{
						return pos;
					}

					pos += 2;

					int length = GetAttributeLength(ref pos);
					pos += length;
				}
				while(pos < this._attrLastUsedPos);
			}
			finally
			{
				UnLockElement();
			}

			return -1;
		}

		/// <summary>
		/// Adding 2 skips the tag bytes, giving the offset of the length prefix.
		/// </summary>
		private int GetAttributeLengthPosition(XMLTag tag)
		{
			int pos = GetAttributeIndexPosition(tag);
			if(pos != -1)
			{
				return pos + 2;
			}

			return -1;
		}

		/// <summary>
		/// GetAttributeLength moves valuePosition past the prefix, so it ends on the first value
		/// byte.
		/// </summary>
		private bool GetAttributeValuePositionAndLength(XMLTag tag, out int valuePosition, out int valueLength)
		{
			int pos = GetAttributeLengthPosition(tag);

			if(pos != -1)
			{
				valuePosition = pos;
				valueLength = GetAttributeLength(ref valuePosition);
				return true;
			}

			valuePosition = -1;
			valueLength = 0;
			return false;
		}

		/// <summary>
		/// Same test as DoesAttributeExist.
		/// </summary>
		internal bool FindAttributeName(XMLTag tag)
		{
			return (GetAttributeIndexPosition(tag) >= 0);
		}

		public void SetAttributeValue(XMLTag tag, [NotNull] string value)
		{
			// While the document is unchanged, writing an equal value returns early. Once it has
			// changed, every call rewrites the entry.
			if(!_doc.Changed)
			{
				if(GetAttributeValue(tag) != value)
				{
					_doc.SetChanged();
				}
				else
				{
					return;
				}
			}

			LockElement();
			try
			{
				// The old entry is removed and the new one appended at the end of the pool, so a
				// rewritten attribute moves to the last position in pool order.
				RemoveAttributeNoLock(tag);
				byte[] utf8Bytes = System.Text.Encoding.UTF8.GetBytes(value);
				SetAttributeValue(tag, utf8Bytes, utf8Bytes.Length);
			}
			finally
			{
				UnLockElement();
			}
		}

		/// <summary>
		/// Same rule as the string overload, comparing bytes. An absent attribute counts as equal
		/// to an empty array, so on an unchanged document writing empty bytes for a missing
		/// attribute adds nothing.
		/// </summary>
		public void SetAttributeValueFromByteArray(XMLTag tag, [NotNull] byte[] valueBytes)
		{
			LockElement();
			try
			{
				if(!_doc.Changed)
				{
					if(!IsAttributeEqualToNoLock(tag, valueBytes))
					{
						_doc.SetChanged();
					}
					else
					{
						return;
					}
				}

				RemoveAttributeNoLock(tag);
				SetAttributeValue(tag, valueBytes, valueBytes.Length);
			}
			finally
			{
				UnLockElement();
			}
		}

		/// <summary>
		/// Appends one entry without looking for an existing one; the public setters remove the old
		/// entry first. When a different element than last time is written, ResetLastAttr trims the
		/// previous element's pool.
		/// </summary>
		private void SetAttributeValue(XMLTag tag, byte[] value, int len)
		{
			if(_doc._lastEleChangedAttr != this)
			{
				ResetLastAttr(this);
			}

			// Entry size is 2 tag bytes, the length prefix and the value. Example: a 10-byte value
			// needs 2 + 1 + 10 = 13 bytes.
			int tagLengthNeeded = 2 + GetAttributeLengthBytes(len) + len;

			int newLength;
			if(_attrPool == null)
			{
				newLength = tagLengthNeeded;
				
				int poolLen = newLength<512 ? 512 : newLength;
				// A spare pool kept by the document is reused when it is large enough, and the
				// document's reference is cleared so only one element holds that array.
				byte[] lastAttrPool = _doc._lastAttrPool;
				if( (lastAttrPool != null) && (poolLen <= lastAttrPool.Length) )
				{
					_attrPool = lastAttrPool;
					_doc._lastAttrPool = null;
				}
				else
				{
					_attrPool = new byte[poolLen];
				}
			}
			else
			{
				newLength = _attrLastUsedPos + tagLengthNeeded;
			}

			// Growth: below 512 bytes the pool becomes 512; otherwise it doubles, or jumps to the
			// needed size when doubling is not enough. Example: a 512-byte pool with 500 used
			// needs 520 for a 20-byte entry and grows to 1024.
			if(newLength > _attrPool.Length)
			{
				int newArraySize;
				if(newLength < 512)
				{
					newArraySize = 512;
				}
				else if(newLength > _attrPool.Length*2)
				{
					newArraySize = newLength;
				}
				else
				{
					newArraySize = _attrPool.Length*2;
				}

				byte[] newAttrPool = new byte[newArraySize];
				_attrPool.CopyTo(newAttrPool, 0);
				_attrPool = newAttrPool;
			}

			this.WriteAttributeTag(tag, ref _attrLastUsedPos);
			// _idPos is taken after the two tag bytes are written, so it points at the length
			// prefix as GetIDLength expects.
			if(tag == Element.ATTR_ID)
			{
				this._idPos = this._attrLastUsedPos;
			}

			this.WriteAttributeLength(len, ref _attrLastUsedPos);
			Buffer.BlockCopy(value, 0, _attrPool, _attrLastUsedPos, len);
			_attrLastUsedPos += len;

			// The element is added to the document hash only after the id value bytes are in
			// place.
			if(tag == Element.ATTR_ID)
			{
				_doc.AddToHashNoLock(this);
			}
		}

		/// <summary>
		/// The document remembers one element whose pool may have spare room. When another element
		/// starts writing, the previous pool is replaced by an exact-size copy if its length and
		/// used size fall in different 16-byte blocks, and the large array is kept for reuse.
		/// Example: pool 512 with 40 used gives 32 against 2, so it shrinks to 40 bytes.
		/// </summary>
		private void ResetLastAttr(Element newLastEle)
		{
			if( (_doc._lastEleChangedAttr != null) && (_doc._lastEleChangedAttr._attrPool != null) && (_doc._lastEleChangedAttr._attrPool.Length/16 > _doc._lastEleChangedAttr._attrLastUsedPos/16) )
			{
				byte[] newAttrPool = new byte[_doc._lastEleChangedAttr._attrLastUsedPos];
				_doc._lastAttrPool = _doc._lastEleChangedAttr._attrPool;
				Buffer.BlockCopy(_doc._lastEleChangedAttr._attrPool, 0, newAttrPool, 0, _doc._lastEleChangedAttr._attrLastUsedPos);
				_doc._lastEleChangedAttr._attrPool = newAttrPool;
			}

			_doc._lastEleChangedAttr = newLastEle;
		}

		/// <summary>
		/// Replaces all attributes with a copy of peer's. The pool is copied only up to its used
		/// length, and the element is then registered in the document hash.
		/// </summary>
		public void CloneAttributesFrom([NotNull] Element peer)
		{
			RemoveAllAttributes();

			// The peer cache is either cloned onto this element or saved into the peer's pool, so
			// the pool copy below sees current values.
			ElementCache peerCache = peer._eleCache;
			if(peerCache != null)
			{
				ElementCache srcCache = peerCache.CloneAttributes();
				if(srcCache == null)
				{
					peerCache.SaveAttributes();
				}
				else
				{
					srcCache._ele = this;
					_eleCache = srcCache;
					srcCache.ConnectElementID();
				}
			}

			if(peer._attrLastUsedPos == 0)
			{
				return;
			}

			_attrPool = new byte[peer._attrLastUsedPos];
			Buffer.BlockCopy(peer._attrPool, 0, _attrPool, 0, peer._attrLastUsedPos);
			_attrLastUsedPos = peer._attrLastUsedPos;
			_idPos = peer._idPos;
			_doc.AddToHash(this);
		}

		/// <summary>
		/// Linear search of an already-read attribute list; reports the first pair with the tag.
		/// </summary>
		private static bool FindAttributeValue(XMLTag tag, [NotNull] AttributeList list, out string value)
		{
			value = null;

			foreach(AttributePair pair in list)
			{
				if(pair.Tag.CompareTo(tag) == 0)
				{
					value = pair.Value;
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Removes, from both elements, attributes whose values are identical in both, but keeps
		/// and counts matching key tags. Example: key {id}, this {id=1, a=2}, original {id=1, a=3}:
		/// a differs and stays, id matches for a count of 1, and since this still has two
		/// attributes nothing more is removed.
		/// </summary>
		public void RemoveMatchingAttributes([CanBeNull] Element original, [CanBeNull] List<XMLTag> keyTags)
		{
			if(original ==null)
				return;

			// Remove Attributes that are not different
			AttributeList srcAttribs = GetAttributes(null);
			// Both lists are read before any removal, so removing entries inside the loop does not
			// disturb the iteration.
			AttributeList orgAttribs = original.GetAttributes(null);
			int keyMatches = 0;
			foreach(AttributePair attrib in srcAttribs)
			{
				string orgVal;
				if(FindAttributeValue(attrib.Tag, orgAttribs, out orgVal))
				{
					if(orgVal == attrib.Value)
					{
						if( (keyTags != null) && keyTags.Contains(attrib.Tag) )
						{
							keyMatches++;
						}
						else
						{
							RemoveAttribute(attrib.Tag);
							original.RemoveAttribute(attrib.Tag);
						}
					}
				}
			}

			// Removes the original if it is the same
			int keyCount = keyTags == null ? 0 : keyTags.Count;
			// When every key matched and both elements now hold only the key attributes, the
			// elements are identical apart from keys, and all attributes are removed from both.
			if( (keyMatches == keyCount) && (GetAttributes(null).Count == keyCount) )
			{
				orgAttribs = original.GetAttributes(null);
				if(orgAttribs.Count == keyCount)
				{
					this.RemoveAllAttributes();
					original.RemoveAllAttributes();
				}
			}
		}

		/// <summary>
		/// Three-way merge: this is the edited version, original the base and target the receiver.
		/// An attribute is set on target when target lacks it, when original lacks it, or when its
		/// value differs from original. Values equal to original leave target's own value alone.
		/// </summary>
		public void PropagateAttributeChanges([NotNull] Element original, [NotNull] Element target)
		{
			AttributeList eleAttribs = GetAttributes(null);
			AttributeList orgAttribs = original.GetAttributes(null);
			AttributeList trgtAttribs = target.GetAttributes(null);

			// set or remove attribs in target
			foreach(AttributePair attrib in eleAttribs)
			{
				string tempBuf;
				if(!FindAttributeValue(attrib.Tag, trgtAttribs, out tempBuf))
				{
					target.SetAttributeValue(attrib.Tag, attrib.Value);
				}
				else
				{
					string orgVal;
					if(FindAttributeValue(attrib.Tag, orgAttribs, out orgVal))
					{
						if(orgVal != attrib.Value)
						{
							target.SetAttributeValue(attrib.Tag, attrib.Value);
						}
					}
					else
					{
						target.SetAttributeValue(attrib.Tag, attrib.Value);
					}
				}
			}

			// remove old ones that are gone now in target
			foreach(AttributePair attrib in orgAttribs)
			{
				// Attributes present in original but gone from this element are removed from
				// target.
				string tempBuf;
				if(!FindAttributeValue(attrib.Tag, eleAttribs, out tempBuf))
				{
					target.RemoveAttribute(attrib.Tag);
				}
			}
		}

		// This is the non-locked version
		private void RemoveAttributeNoLock(XMLTag tag)
		{
			// Absent tags return silently. A found entry is removed by shifting the tail of the
			// pool down over it, and the document is marked changed.
			int currAttrPos = GetAttributeIndexPosition(tag);
			if(currAttrPos == -1)
				return;

			if(tag == Element.ATTR_ID)
			{
				_doc.RemoveFromHashNoLock(this);
				this._idPos = -1;
			}

			int pos = currAttrPos;
			int startPos = pos;
			pos += 2;
			int len = GetAttributeLength(ref pos);
			pos += len;
			int gapLength = pos - startPos;
			int tailLength = _attrLastUsedPos - pos;
			// The id offset moves down by the gap when it lay after the removed entry. Example: a
			// 13-byte entry at offset 0 and the id entry at 13 with _idPos 15; removing the first
			// entry gives a gap of 13 and _idPos 2.
			if(this._idPos != -1)
			{
				if(this._idPos >= pos)
				{
					this._idPos -= gapLength;
				}
			}

			if(pos < _attrLastUsedPos)
			{
				Buffer.BlockCopy(this._attrPool, pos, this._attrPool, startPos, tailLength);
			}

			_attrLastUsedPos -= gapLength;
			_doc.SetChanged();
		}

		/// <summary>
		/// Locked wrapper around RemoveAttributeNoLock.
		/// </summary>
		public void RemoveAttribute(XMLTag tag)
		{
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

		/// <summary>
		/// Drops the whole pool and the id registration and marks the document changed. The element
		/// is taken out of the hash whether or not it had an id.
		/// </summary>
		public void RemoveAllAttributes()
		{
			LockElement();
			try
			{
				_doc.RemoveFromHashNoLock(this);
				this._idPos = -1;

				// If this pool is the array the document keeps for reuse, that reference is
				// cleared so no later element takes over the discarded array.
				if(_doc._lastAttrPool == _attrPool)
				{
					_doc._lastAttrPool = null;
				}

				_attrPool = null;
				_attrLastUsedPos = 0;
				_doc.SetChanged();
			}
			finally
			{
				UnLockElement();
			}
		}

		/// <summary>
		/// True when any entry carries the tag, even with an empty value.
		/// </summary>
		public bool DoesAttributeExist(XMLTag tag)
		{
			return (GetAttributeIndexPosition(tag) != -1);
		}

		/// <summary>
		/// Locked wrapper around IsAttributeEqualToNoLock.
		/// </summary>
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

		/// <summary>
		/// Compares value bytes one by one. An absent attribute counts as equal to an empty array.
		/// </summary>
		public bool IsAttributeEqualToNoLock(XMLTag tag, [NotNull] byte[] valueBytes)
		{
			int valueBytesLen = valueBytes.Length;

			int currAttrValPos, currAttrValLen;
			if(GetAttributeValuePositionAndLength(tag, out currAttrValPos, out currAttrValLen))
			{
				if(currAttrValLen != valueBytesLen)
					return false;

				for(int i=0; i<valueBytesLen; i++)
				{
					if(_attrPool[i+currAttrValPos] != valueBytes[i])
					{
						return false;
					}
				}
				return true;
			}

			return (valueBytesLen == 0);
		}

		/// <summary>
		/// Reads a 16-bit tag stored low byte first and advances pos by 2.
		/// </summary>
		private int GetAttributeTag(ref int pos)
		{
			byte tagLow = this._attrPool[pos];
			byte tagHigh = this._attrPool[pos+1];
			pos += 2;
			return tagLow+tagHigh*256;
		}

		/// <summary>
		/// Inverse of GetAttributeTag: low byte first, then high byte.
		/// </summary>
		private void WriteAttributeTag(XMLTag tag, ref int pos)
		{
			byte least = (byte)((int)tag%256);
			byte most	= (byte)((int)tag/256);
			this._attrPool[pos++] = least;
			this._attrPool[pos++] = most;
		}

		/// <summary>
		/// Decodes the prefix written by WriteAttributeLength and advances pos past it. Examples:
		/// 05 gives 5 in one byte; FF 01 2C gives 300 in three bytes; FF FF and four more bytes
		/// give a big-endian 32-bit length in six bytes.
		/// </summary>
		private int GetAttributeLength(ref int pos)
		{
			byte b = this._attrPool[pos];
			if(b == 0xFF)
			{
				byte b2 = this._attrPool[pos+1];
				byte b3 = this._attrPool[pos+2];
				if(b2 == 0xFF)
				{
					byte b4 = this._attrPool[pos+3];
					byte b5 = this._attrPool[pos+4];
					byte b6 = this._attrPool[pos+5];
					pos += 6;
					return ((b3<<24) + (b4<<16) + (b5<<8) + b6);
				}
				else
				{
					pos += 3;
					return b2*256+b3;
				}
			}

			pos++;
			return b;
		}

		/// <summary>
		/// Has to agree with WriteAttributeLength. One byte below 255, three below 0xFF00, six
		/// otherwise. Because of the 0xFF00 limit the second byte of a 3-byte prefix is at most
		/// 0xFE and is never read as the 6-byte marker, and 255 never appears as a 1-byte length.
		/// </summary>
		private static int GetAttributeLengthBytes(int len)
		{
			if(len < 255)
			{
				return 1;
			}

			if(len < 0xFF00)
			{
				return 3;
			}

			return 6;
		}

		/// <summary>
		/// A value of 255 or more starts with 0xFF, so GetAttributeLength can tell the longer forms
		/// from a single-byte length.
		/// </summary>
		private void WriteAttributeLength(int len, ref int pos)
		{
			if(len < 255)
			{
				this._attrPool[pos] = (byte)len;
				pos++;
				return;
			}
			
			if(len < 0xFF00)
			{
				this._attrPool[pos] = 0xFF;
				pos++;
				this._attrPool[pos] = (byte)(len/256);
				pos++;
				this._attrPool[pos] = (byte)(len%256);
				pos++;
				return;
			}
			
			this._attrPool[pos] = 0xFF;
			pos++;
			this._attrPool[pos] = 0xFF;
			pos++;
			this._attrPool[pos] = (byte)((len>>24) & 255);
			pos++;
			this._attrPool[pos] = (byte)((len>>16) & 255);
			pos++;
			this._attrPool[pos] = (byte)((len>>8) & 255);
			pos++;
			this._attrPool[pos] = (byte)(len & 255);
			pos++;
		}

		/// <summary>
		/// Based on the used length, not on whether a pool array exists, so an element left with an
		/// empty pool reports no attributes.
		/// </summary>
		public bool HasAttributes()
		{
			return _attrLastUsedPos>0;
		}

		// handle bool
		public bool GetBoolAttribute(XMLTag tag)
		{
			// Absent or empty gives false. A single '1' or '0' is answered directly, and anything
			// else is parsed as an integer, where any nonzero value means true.
			int pos, len;
			if(!GetAttributeValuePositionAndLength(tag, out pos, out len) || len==0)
			{
				return false;
			}

			int val;
			if(len == 1)
			{
				char symbol = (char)_attrPool[pos];
				if(symbol == '1')
				{
					return true;
				}
				else if(symbol == '0')
				{
					return false;
				}
			}

			SysConvert.ByteArrayToInt(_attrPool, pos, len, out val);
			return (val!=0);
		}

		/// <summary>
		/// Returns whether a value was found and parsed; retValue holds the boolean.
		/// </summary>
		public bool GetBoolAttribute(XMLTag tag, out bool retValue)
		{
			int pos, len;
			if(!GetAttributeValuePositionAndLength(tag, out pos, out len) || len==0)
			{
				retValue = false;
				return false;
			}

			int val;
			if(len == 1)
			{
				char symbol = (char)_attrPool[pos];
				if(symbol == '1')
				{
					retValue = true;
					return true;
				}
				else if(symbol == '0')
				{
					retValue = false;
					return true;
				}
			}

			bool retVal = SysConvert.ByteArrayToInt(_attrPool, pos, len, out val);
			retValue = (val!=0);
			return retVal;
		}

		/// <summary>
		/// False is stored as absence. An existing attribute that already reads as false is left as
		/// it is, one that reads true is removed, and true is written as "1".
		/// </summary>
		public void WriteAttribute(XMLTag tag, bool val)
		{
			if(!val)
			{
				if(this.FindAttributeName(tag))
				{
					if(!this.GetBoolAttribute(tag))
					{
						return;
					}

					RemoveAttribute(tag);
				}

				return;
			}

			SetAttributeValueFromByteArray(tag, valueBytesForTrue);
		}

		// If the attribute empty we use if true.  We write it if false
		public void WriteAttributeEmptyIsSig(XMLTag tag, bool val)
		{
			// Always writes "1" or "0", so false is stored explicitly instead of as a missing
			// attribute.
			if(val)
			{
				SetAttributeValueFromByteArray(tag, valueBytesForTrue);
				return;
			}

			SetAttributeValueFromByteArray(tag, valueBytesForFalse);
		}
		/// <summary>
		/// Shared byte forms of "0" and "1" used by the bool writers and returned as-is to
		/// SetAttributeValueFromByteArray.
		/// </summary>
		[NotNull]
		private static readonly byte[] valueBytesForFalse = System.Text.Encoding.UTF8.GetBytes("0");
		[NotNull]
		private static readonly byte[] valueBytesForTrue = System.Text.Encoding.UTF8.GetBytes("1");


		// handle int
		public int GetIntAttribute(XMLTag tag)
		{
			// Absent or empty gives 0; otherwise SysConvert parses the stored bytes directly,
			// without building a string first.
			int pos, len;
			if(!GetAttributeValuePositionAndLength(tag, out pos, out len) || len==0)
			{
				return 0;
			}

			int retVal;
			SysConvert.ByteArrayToInt(_attrPool, pos, len, out retVal);
			return retVal;
		}

		/// <summary>
		/// Null only when the attribute is absent or empty, which distinguishes a missing value
		/// from a stored 0.
		/// </summary>
		public int? GetNullableIntAttribute(XMLTag tag)
		{
			int pos, len;
			if(!GetAttributeValuePositionAndLength(tag, out pos, out len) || len==0)
			{
				return null;
			}

			int retVal;
			SysConvert.ByteArrayToInt(_attrPool, pos, len, out retVal);
			return retVal;
		}

		/// <summary>
		/// Returns SysConvert's parse result; false with 0 for an absent or empty attribute.
		/// </summary>
		public bool GetIntAttribute(XMLTag tag, out int retValue)
		{
			int pos, len;
			if(!GetAttributeValuePositionAndLength(tag, out pos, out len) || len==0)
			{
				retValue = 0;
				return false;
			}

			return SysConvert.ByteArrayToInt(_attrPool, pos, len, out retValue);
		}

		/// <summary>
		/// Zero is stored as absence. An attribute that already reads as 0 is left, any other value
		/// is removed.
		/// </summary>
		public void WriteAttribute(XMLTag tag, int val)
		{
			if(val == 0)
			{
				if(this.FindAttributeName(tag))
				{
					if(this.GetIntAttribute(tag) == 0)
					{
						return;
					}

					this.RemoveAttribute(tag);
				}

				return;
			}

			byte[] utf8Bytes = SysConvert.IntToByteArray(val);
			SetAttributeValueFromByteArray(tag, utf8Bytes);
		}

		// If the attribute empty we use if true.  We write it if false
		public void WriteAttributeEmptyIsSig(XMLTag tag, int val)
		{
			// Always writes the value, so 0 is stored explicitly.
			byte[] utf8Bytes = SysConvert.IntToByteArray(val);
			SetAttributeValueFromByteArray(tag, utf8Bytes);
		}


		// handle uint
		public uint GetUIntAttribute(XMLTag tag)
		{
			// Goes through a string and Convert.ToUInt32, which throws when the text is not a
			// valid unsigned number. Absent or empty gives 0.
			string val = GetAttributeValue(tag);
			if(string.IsNullOrEmpty(val))
			{
				return 0;
			}

			return Convert.ToUInt32(val);
		}

		/// <summary>
		/// Zero is stored as absence, as in the int overload.
		/// </summary>
		public void WriteAttribute(XMLTag tag, uint val)
		{
			if(val == 0)
			{
				if(this.FindAttributeName(tag))
				{
					if(this.GetUIntAttribute(tag) == 0)
					{
						return;
					}

					this.RemoveAttribute(tag);
				}

				return;
			}

			string valStr = Convert.ToString(val);
			this.SetAttributeValue(tag, valStr);
		}

		// If the attribute empty we use if true.  We write it if false
		public void WriteAttributeEmptyIsSig(XMLTag tag, uint val)
		{
			// Always writes the value, so 0 is stored explicitly.
			string valStr = Convert.ToString(val);
			this.SetAttributeValue(tag, valStr);
		}


		// handle long
		public long GetLongAttribute(XMLTag tag)
		{
			// Goes through a string and Convert.ToInt64, which throws on text that is not a valid
			// 64-bit integer. Absent or empty gives 0.
			string val = GetAttributeValue(tag);
			if(string.IsNullOrEmpty(val))
			{
				return 0;
			}

			return Convert.ToInt64(val);
		}

		/// <summary>
		/// Zero is stored as absence, as in the int overload.
		/// </summary>
		public void WriteAttribute(XMLTag tag, long val)
		{
			if(val == 0)
			{
				if(this.FindAttributeName(tag))
				{
					if(this.GetLongAttribute(tag) == 0)
					{
						return;
					}

					this.RemoveAttribute(tag);
				}

				return;
			}

			string valStr = Convert.ToString(val);
			this.SetAttributeValue(tag, valStr);
		}


		// handle double
		public double GetDoubleAttribute(XMLTag tag)
		{
			// Absent or empty gives 0.0; otherwise SysConvert parses the stored bytes.
			int pos, len;
			if(!GetAttributeValuePositionAndLength(tag, out pos, out len) || len==0)
			{
				return 0.0;
			}

			double retVal;
			SysConvert.ByteArrayToDouble(_attrPool, pos, len, out retVal);
			return retVal;
		}

		/// <summary>
		/// Returns SysConvert's parse result; false with 0.0 for an absent or empty attribute.
		/// </summary>
		public bool GetDoubleAttribute(XMLTag tag, out double retValue)
		{
			int pos, len;
			if(!GetAttributeValuePositionAndLength(tag, out pos, out len) || len==0)
			{
				retValue = 0.0;
				return false;
			}

			return SysConvert.ByteArrayToDouble(_attrPool, pos, len, out retValue);
		}

		/// <summary>
		/// Zero is stored as absence; nonzero values are formatted by SysConvert.DoubleToByteArray.
		/// </summary>
		public void WriteAttribute(XMLTag tag, double val)
		{
			if(val == 0.0)
			{
				if(this.FindAttributeName(tag))
				{
					if(this.GetDoubleAttribute(tag) == 0.0)
					{
						return;
					}

					this.RemoveAttribute(tag);
				}

				return;
			}

			byte[] utf8Bytes = SysConvert.DoubleToByteArray(val);
			SetAttributeValueFromByteArray(tag, utf8Bytes);
		}

		// If the attribute empty we use if true.  We write it if false
		public void WriteAttributeEmptyIsSig(XMLTag tag, double val)
		{
			// Always writes the value through SysConvert.DoubleToByteArray, so 0.0 is stored
			// explicitly.
			byte[] utf8Bytes = SysConvert.DoubleToByteArray(val);
			SetAttributeValueFromByteArray(tag, utf8Bytes);
		}

		/// <summary>
		/// Formats through SysConvert.DoubleToString instead. For zero, the attribute is kept only
		/// when it exists and already reads as zero; otherwise RemoveAttribute runs, which does
		/// nothing when it is absent.
		/// </summary>
		public void WriteAttributeUnrounded(XMLTag tag, double val)
		{
			if(val == 0.0)
			{
				if(this.FindAttributeName(tag) && this.GetDoubleAttribute(tag)==0.0 )
				{
					return;
				}

				this.RemoveAttribute(tag);
				return;
			}

			string utf8Str = SysConvert.DoubleToString(val);
			SetAttributeValue(tag, utf8Str);
		}


		// handle decimal
		public decimal GetDecimalAttribute(XMLTag tag)
		{
			// Absent or empty gives 0.
			string val = GetAttributeValue(tag);
			if((val == null) || (val.Length == 0))
			{
				return 0.0m;
			}

			decimal retVal;
			// Parses with en-US rules first (decimal point, exponent, trailing sign). The fallback
			// Convert.ToDecimal uses the current culture and throws when that fails too.
			if(Decimal.TryParse(val, NumberStyles.Float | NumberStyles.AllowTrailingSign, EN_US_NUMBER_FORMAT, out retVal))
			{
				return retVal;
			}

			return Convert.ToDecimal(val);
		}

		/// <summary>
		/// Zero is stored as absence, as in the int overload.
		/// </summary>
		public void WriteAttribute(XMLTag tag, decimal val)
		{
			if(val == 0.0m)
			{
				if(this.FindAttributeName(tag))
				{
					if(this.GetDecimalAttribute(tag) == 0.0m)
					{
						return;
					}

					this.RemoveAttribute(tag);
				}

				return;
			}

			// Written with en-US formatting, so it reads back through the first parse path of
			// GetDecimalAttribute.
			string valStr = Convert.ToString(val, EN_US_NUMBER_FORMAT);
			this.SetAttributeValue(tag, valStr);
		}


		// string
		[NotNull]
		public string GetStringAttribute(XMLTag tag)
		{
			string retVal = GetAttributeValue(tag);

			if(retVal == null)
			{
				return "";
			}
			else
			{
				return retVal;
			}
		}

		/// <summary>
		/// Returns true when the attribute exists, even with an empty value.
		/// </summary>
		public bool GetStringAttribute(XMLTag tag, [NotNull] out string retValue)
		{
			string retVal = GetAttributeValue(tag);

			if(retVal == null)
			{
				retValue = "";
				return false;
			}
			else
			{
				retValue = retVal;
				return true;
			}
		}

		/// <summary>
		/// Null or empty means absence. An existing attribute with an empty value is left, a
		/// non-empty one is removed.
		/// </summary>
		public void WriteAttribute(XMLTag tag, string val)
		{
			if(string.IsNullOrEmpty(val))
			{
				if(this.FindAttributeName(tag))
				{
					if(this.GetStringAttribute(tag).Length == 0)
					{
						return;
					}

					this.RemoveAttribute(tag);
				}

				return;
			}

			this.SetAttributeValue(tag, val);
		}

		// If the attribute empty we use if true.  We write it if false
		public void WriteAttributeEmptyIsSig(XMLTag tag, string val)
		{
			// Writes even an empty string, so emptiness is stored explicitly.
			this.SetAttributeValue(tag, val);
		}


		// handle date and time
		[NotNull]
		public XWDateTime GetDateTimeAttribute(XMLTag tag)
		{
			string dateString = GetAttributeValue(tag);
			if(dateString == null)
			{
				return new XWDateTime();
			}
			else
			{
				return XWDateTime.FromDb(dateString);
			}
		}

		/// <summary>
		/// Same as GetDateTimeAttribute except the text is parsed with
		/// XWDateTime.GetDateTimeFromXMLString, passing false.
		/// </summary>
		public XWDateTime GetGMTDateTimeAttribute(XMLTag tag)
		{
			string dateString = GetAttributeValue(tag);
			if(dateString == null)
			{
				return new XWDateTime();
			}
			else
			{
				return XWDateTime.GetDateTimeFromXMLString(dateString, false);
			}
		}

		// returns true if the attribute is found
		public bool GetDateTimeAttribute(XMLTag tag, out XWDateTime retValue)
		{
			// Returns true when the attribute exists; retValue is then parsed with FromDb.
			string dateString = GetAttributeValue(tag);
			if(dateString == null)
			{
				retValue = new XWDateTime();
				return false;
			}
			else
			{
				retValue = XWDateTime.FromDb(dateString);
				return true;
			}
		}

		/// <summary>
		/// Null or a year of 1 or less is stored as absence. An existing attribute is kept when it
		/// already reads back with such a year, otherwise it is removed.
		/// </summary>
		public void WriteAttribute(XMLTag tag, XWDateTime val)
		{
			if( (val == null) || (val.Year <= 1) )
			{
				if(this.FindAttributeName(tag))
				{
					if(this.GetDateTimeAttribute(tag).Year <= 1)
					{
						return;
					}

					this.RemoveAttribute(tag);
				}

				return;
			}

			string dbVal = XWDateTime.ToDb(val);
			SetAttributeValue(tag, dbVal);
		}

		/// <summary>
		/// Same as WriteAttribute for XWDateTime except that ToDb is called with true as its second
		/// argument.
		/// </summary>
		public void WriteAttributeDirect (XMLTag tag, XWDateTime val)
		{
			if( (val == null) || (val.Year <= 1) )
			{
				if(this.FindAttributeName(tag))
				{
					if(this.GetDateTimeAttribute(tag).Year <= 1)
					{
						return;
					}

					this.RemoveAttribute(tag);
				}

				return;
			}

			string dbVal = XWDateTime.ToDb(val, true);
			SetAttributeValue(tag, dbVal);
		}

		/// <summary>
		/// Absent gives a default XWDateTime; present text is parsed with
		/// XWDateTime.GetDateFromXMLString.
		/// </summary>
		[NotNull]
		public XWDateTime GetDateAttribute(XMLTag tag)
		{
			string dateString = GetAttributeValue(tag);
			if(dateString == null)
			{
				return new XWDateTime();
			}
			else
			{
				return XWDateTime.GetDateFromXMLString(dateString);
			}
		}

		/// <summary>
		/// Stored through GetStringFromXMLDate, but the existing value is checked by reading it
		/// back with GetDateTimeAttribute.
		/// </summary>
		public void WriteDateAttribute(XMLTag tag, [CanBeNull] XWDateTime val)
		{
			if( (val == null) || (val.Year <= 1) )
			{
				if(this.FindAttributeName(tag))
				{
					if(this.GetDateTimeAttribute(tag).Year <= 1)
					{
						return;
					}

					this.RemoveAttribute(tag);
				}

				return;
			}

			string valStr = XWDateTime.GetStringFromXMLDate(val);
			this.SetAttributeValue(tag, valStr);
		}

		/// <summary>
		/// Starts from a default XWDateTime and passes it with the text to GetTimeFromXMLString,
		/// which returns the result.
		/// </summary>
		[NotNull]
		public XWDateTime GetTimeAttribute(XMLTag tag)
		{
			XWDateTime retVal = new XWDateTime();
			string val = GetAttributeValue(tag);
			if(val == null)
			{
				return retVal;
			}

			return XWDateTime.GetTimeFromXMLString(ref val, retVal);
		}

		/// <summary>
		/// Null when the attribute is absent; present text is converted by
		/// SysConvert.HexStringToByteArray.
		/// </summary>
		public byte[] GetByteArrayFromHexAttribute(XMLTag tag)
		{
			string hexString;
			if(!GetStringAttribute(tag, out hexString))
			{
				return null;
			}

			return SysConvert.HexStringToByteArray(hexString);
		}

		/// <summary>
		/// A null array gives a null string, which WriteAttribute treats as absence.
		/// </summary>
		public void WriteByteArrayToHexAttribute(XMLTag tag, byte[] val)
		{
			string hexString;
			if(val == null)
			{
				hexString = null;
			}
			else
			{
				hexString = SysConvert.ByteArrayToHexString(val);
			}

			WriteAttribute(tag, hexString);
		}

		/// <summary>
		/// The IDRefList is built from null when the attribute is absent.
		/// </summary>
		public IDRefList GetIDRefListAttribute(XMLTag tag)
		{
			return new IDRefList(GetAttributeValue(tag));
		}

		/// <summary>
		/// A null list, or one whose text is empty, removes the attribute.
		/// </summary>
		public void WriteAttribute(XMLTag tag, IDRefList val)
		{
			if( (val==null) || (val.ToString().Length==0) )
			{
				if(this.FindAttributeName(tag))
				{
					RemoveAttribute(tag);
				}

				return;
			}

			SetAttributeValue(tag, val.ToString());
		}

		/// <summary>
		/// Reverses EncodeEditorText. A double backslash becomes one backslash, a backslash
		/// followed by two hex digits becomes that character, and a lone trailing backslash is
		/// kept. Example: a\09b decodes to a, tab, b.
		/// </summary>
		private static void DecodeEditorText([NotNull] string oldStr, out string newStr)
		{
			newStr = "";

			int len = oldStr.Length;
			for(int i=0; i<len; i++)
			{
				char c = oldStr.Substring(i, 1)[0];
				if (c == '\\')
				{
					i++;
					if (i == len)
					{
						newStr += "\\";
					}
					else
					{
						if (oldStr.Substring(i, 1)[0] == '\\')
						{
							newStr += "\\";
						}
						else
						{
							string hexString = oldStr.Substring(i, 2);
							i++;

							Int32 hexValue = Convert.ToInt32(hexString, 16);
							newStr += (Convert.ToChar(hexValue)).ToString();
						}
					}
				}
				else
				{
					newStr += c.ToString();
				}
			}
		}


		/// <summary>
		/// Characters below 32 or from 127 to 255 are written as a backslash plus lowercase hex,
		/// padded to two digits. A backslash itself is written as two backslashes. For example, a tab
		/// becomes \09.
		/// </summary>
		private static void EncodeEditorText([NotNull] string oldStr, out string newStr)
		{
			// Strings are built by repeated concatenation, one character or escape at a time.
			newStr = "";

			int len = oldStr.Length;
			for(int i=0; i<len; i++)
			{
				char c = oldStr.Substring(i, 1)[0];
				// Characters above 255 are copied unchanged; only the control range, DEL and the
				// Latin-1 upper half are escaped.
				if((c < 32)||((c > 126)&&(c < 256)))
				{
					newStr += "\\";
					string hexString = Convert.ToString(Convert.ToInt32(c), 16);
					if(hexString.Length == 1)
					{
						newStr += "0";
					}

					newStr += hexString;
				}
				else if(c == '\\')
				{
					newStr += "\\\\";
				}
				else
				{
					newStr += c.ToString();
				}
			}
		}

		/// <summary>
		/// An absent attribute decodes to an empty string.
		/// </summary>
		public string GetEditorTextAttribute(XMLTag tag)
		{
			string retVal;
			DecodeEditorText(GetStringAttribute(tag), out retVal);
			return retVal;
		}

		/// <summary>
		/// A value that encodes to an empty string is stored as absence through WriteAttribute.
		/// </summary>
		public void WriteEditorTextAttribute(XMLTag tag, [NotNull] string val)
		{
			string tempStr;
			EncodeEditorText(val, out tempStr);
			WriteAttribute(tag, tempStr);
		}

		/// <summary>
		/// The type attribute's text selects the getter used for valueTag; "Date" and "Time" have
		/// getters here although WriteAttribute never writes those names. An absent or empty type
		/// returns null, and any other name throws.
		/// </summary>
		public object GetObjectAttribute(XMLTag typeTag, XMLTag valueTag)
		{
			string typeVal = this.GetStringAttribute(typeTag);
			if(typeVal != null)
			{
				switch(typeVal)
				{
					case "String":
						return this.GetEditorTextAttribute(valueTag);
					case "Integer":
						return this.GetIntAttribute(valueTag);
					case "Numeric":
						return this.GetDoubleAttribute(valueTag);
					case "Bool":
						return this.GetBoolAttribute(valueTag);
					case "Date":
						return this.GetDateAttribute(valueTag);
					case "Time":
						return this.GetTimeAttribute(valueTag);
					case "DateTime":
						return this.GetDateTimeAttribute(valueTag);
				}
			}

			if(typeVal.Length == 0)
			{
				return null;
			}

			throw new Exception("Type no longer supported in GalteTra.GetObjectAttribute()");
		}

		/// <summary>
		/// Writes the type name, then the value. Only string, int, double, bool and XWDateTime are
		/// accepted, and dates are always tagged "DateTime". Defaults such as 0, false or an empty
		/// string leave the value attribute absent, which the getters read back as the same
		/// default.
		/// </summary>
		public void WriteAttribute(XMLTag typeTag, XMLTag valueTag, object val)
		{
			string str = val as string;
			if(str != null)
			{
				this.WriteAttribute(typeTag, "String");
				this.WriteEditorTextAttribute(valueTag, str);
			}
			else if(val is int)
			{
				this.WriteAttribute(typeTag, "Integer");
				this.WriteAttribute(valueTag, (int)val);
			}
			else if(val is double)
			{
				this.WriteAttribute(typeTag, "Numeric");
				this.WriteAttribute(valueTag, (double)val);
			}
			else if(val is bool)
			{
				this.WriteAttribute(typeTag, "Bool");
				this.WriteAttribute(valueTag, (bool)val);
			}
			else
			{
				XWDateTime date = val as XWDateTime;
				if(date != null)
				{
					this.WriteAttribute(typeTag, "DateTime");
					this.WriteAttribute(valueTag, date);
				}
				else
				{
					throw new Exception("Unknown type in GalteTra.WriteAttribute (Object type)");
				}
			}
		}

		#endregion Attributes

		#region CDelementValue

		/// <summary>
		/// Stores the text as UTF-8 and flags it as CDATA. Switching plain text to CDATA counts as
		/// a change even when the text is equal.
		/// </summary>
		public void SetCDataValue([NotNull] string val)
		{
			if(!_doc.Changed)
			{
				if(this.Value != val || !IsCDataValue)
				{
					_doc.SetChanged();
				}
			}

			// "]]>" would end the CDATA section early, so it is written as "]] >" instead.
			if(val.Contains("]]>"))
			{
				val = val.Replace("]]>", "]] >");
			}

			_value = System.Text.Encoding.UTF8.GetBytes(val);
			IsCDataValue = true;
		}

		/// <summary>
		/// Set by SetCDataValue and by parsing a CDATA section, cleared by the Value setter for
		/// non-null values, and copied by the cloning constructor.
		/// </summary>
		public bool IsCDataValue { get; private set; }
		#endregion CData

		#region Reading and Writing

		/// <summary>
		/// Pre-encoded entity bytes and their lengths, used by WriteData so escaping needs no
		/// per-call allocation.
		/// </summary>
		[NotNull]
		private static readonly byte[] valueBytesForLT = System.Text.Encoding.UTF8.GetBytes("&lt;");
		private static readonly int LTLength = valueBytesForLT.Length;
		[NotNull]
		private static readonly byte[] valueBytesForGT = System.Text.Encoding.UTF8.GetBytes("&gt;");
		private static readonly int GTLength = valueBytesForGT.Length;
		[NotNull]
		private static readonly byte[] valueBytesForAMP = System.Text.Encoding.UTF8.GetBytes("&amp;");
		private static readonly int AMPLength = valueBytesForAMP.Length;
		[NotNull]
		private static readonly byte[] valueBytesForAPOS = System.Text.Encoding.UTF8.GetBytes("&apos;");
		private static readonly int APOSLength = valueBytesForAPOS.Length;
		[NotNull]
		private static readonly byte[] valueBytesForQUOT = System.Text.Encoding.UTF8.GetBytes("&quot;");
		private static readonly int QUOTLength = valueBytesForQUOT.Length;

		/// <summary>
		/// CDATA delimiters written by Write around CDATA values.
		/// </summary>
		[NotNull]
		private static readonly byte[] valueBytesForCDATABegin = System.Text.Encoding.UTF8.GetBytes( "<![CDATA[" );
		private static readonly int CDBeginLength = valueBytesForCDATABegin.Length;
		[NotNull]
		private static readonly byte[] valueBytesForCDATAEnd = System.Text.Encoding.UTF8.GetBytes( "]]>" );
		private static readonly int CDEndLength = valueBytesForCDATAEnd.Length;


		// this has already pulled past the "<" in "<tag ..."
		internal bool ReadFromBuffer(bool fix = false)
		{
			// Parses one element and its subtree from _doc._buffer, moving _doc._bufPos forward.
			// The first increment steps over one byte before the tag name is read. Any unexpected
			// byte returns false and leaves what was already built attached; the optional flag is
			// passed to ExtractAttrValue and to each child.
			_doc._bufPos++;
			_doc.ExtractName();
			if(_doc._nameLength == 0)
			{
				return false;
			}

			_tag = XMLTagStrings.GetTag(_doc._nameBuffer, _doc._nameLength);

			byte[] buffer = _doc._buffer;
			// Attribute loop: "/>" ends an element without content or children, ">" leads on to
			// content, and anything else must be name="value". Attributes are appended directly,
			// so a repeated name gets two entries, which Write later reports as duplicates.
			while(true)
			{
				// has no data
				if( (buffer[_doc._bufPos]=='/') && (buffer[_doc._bufPos+1]=='>') )
				{
					_doc._bufPos += 2;
					_doc.SkipWhitespace();
					return true;
				}
				// goes on with data
				else if(buffer[_doc._bufPos] == '>')
				{
					_doc._bufPos++;
					_doc.SkipWhitespace();
					break;
				}
				//going on to the next attribute
				else
				{
					_doc.ExtractName();
					if(_doc._nameLength == 0)
					{
						return false;
					}
					
					if(buffer[_doc._bufPos] != '=')
					{
						return false;
					}

					_doc._bufPos++;
					_doc.SkipWhitespace();

					int len;
					byte[] valBuf = _doc.ExtractAttrValue(out len, fix);
					if(valBuf == null)
					{
						return false;
					}

					// The attribute name is taken from the name buffer after the value has been
					// extracted, so the buffer must still hold the name at this point.
					XMLTag tag = XMLTagStrings.GetTag(_doc._nameBuffer, _doc._nameLength);
					SetAttributeValue(tag, valBuf, len);

					_doc.SkipWhitespace();
				}
			}

			// Text content is read when the next byte is not '<'; a CDATA section is recognised by
			// its nine-byte "<![CDATA[" opener. Either way, the loop below then requires the next
			// byte to be '<', otherwise parsing fails.
			if(buffer[_doc._bufPos] != '<')
			{
				byte[] val = _doc.ExtractContentValue();
				this._value = val;
			}
			else if(buffer[_doc._bufPos] == '<' && buffer[_doc._bufPos+1] == '!' &&
					buffer[_doc._bufPos + 2] == '[' && buffer[_doc._bufPos + 3] == 'C' &&
					buffer[_doc._bufPos + 4] == 'D' && buffer[_doc._bufPos + 5] == 'A' &&
					buffer[_doc._bufPos + 6] == 'T' && buffer[_doc._bufPos + 7] == 'A' &&
					buffer[_doc._bufPos + 8] == '[' )
			{
				_doc._bufPos += 9;
				byte[] val = _doc.ExtractCDataValue();
				this._value = val;
				this.IsCDataValue = true;
				_doc.SkipWhitespace();
			}

			// Either the closing tag, which must carry this element's tag and end with '>', or a
			// child element.
			while(true)
			{
				// end of parent element
				if(buffer[_doc._bufPos] != '<')
				{
					return false;
				}
				else if(buffer[_doc._bufPos+1] == '/')
				{
					_doc._bufPos += 2;	// get past "</"

					_doc.ExtractName();
					XMLTag tag = XMLTagStrings.GetTag(_doc._nameBuffer, _doc._nameLength);

					if(this._tag != tag)
					{
						return false;
					}
					else if(buffer[_doc._bufPos] != '>')
					{
						return false;
					}
					else
					{
						_doc._bufPos++;	// get past '>'
						_doc.SkipWhitespace();
						return true;
					}
				}
				// There is another child of mine in the next element
				else
				{
					// The child is appended before it is parsed, so a failed child stays in the
					// tree.
					Element child = _doc.CreateElement();

					this.AppendChild(child);
					if(!child.ReadFromBuffer(fix))
					{
						return false;
					}

					_doc.SkipWhitespace();
				}
			}
		}

		/// <summary>
		/// Serialises this element and its subtree. The opening tag, attributes and value are
		/// written under the lock, and children are written after it is released, each taking the
		/// lock for itself. A negative _doc._indentLev turns indentation off.
		/// </summary>
		internal void Write([NotNull] Stream stream)
		{
			LockElement();
			try
			{
				// Cached attributes are saved into the pool first so the written output includes
				// them.
				if(_eleCache != null)
				{
					this._eleCache.SaveAttributes();
				}

				if(_doc._indentLev >= 0)
				{
					AddIndent(stream);
				}

				stream.WriteByte((byte)'<');

				byte[] buffer = XMLTagStrings.GetTagNameBytes(_tag);
				stream.Write(buffer, 0, buffer.Length);

				if(_attrPool != null)
				{
					// DupeAttrCheck belongs to the document and is cleared for each element. A
					// repeated tag is left out of the output and described in
					// DuplicateAttributesSaveError, with the first stored value as old and the
					// repeated one as new.
					_doc.DupeAttrCheck.Clear();
					_doc._indentLev++;
					int pos = 0;
					while(pos < _attrLastUsedPos)
					{
						XMLTag tag = (XMLTag)GetAttributeTag(ref pos);
						int len = this.GetAttributeLength(ref pos);

						if(_doc.DupeAttrCheck.Contains(tag))
						{
							string tagName	= XMLTagStrings.GetTagName(tag);
							string oldVal	= GetAttributeValueNoLock(tag);
							string newVal	= Document.ByteArrayToString(_attrPool, pos, len);

							_doc.DuplicateAttributesSaveError += string.Format("Duplicate Attribute {0}:  Old Value = '{1}', New Value = '{2}'\n", tagName, oldVal, newVal);
						}
						else
						{
							_doc.DupeAttrCheck.Add(tag);

							byte[] tagBuffer = XMLTagStrings.GetTagNameBytes(tag);

							// Attributes go on their own lines, one level deeper, when indenting
							// and not in editable mode; otherwise they are separated by single
							// spaces.
							if(_doc._indentLev >= 0 && !Document.WriteEditable)
							{
								AddIndent(stream);
							}
							else
							{
								stream.WriteByte((byte)' ');
							}
	                    
							stream.Write(tagBuffer, 0, tagBuffer.Length);
							stream.WriteByte((byte)'=');
							stream.WriteByte((byte)'"');
							
							WriteData(stream, _attrPool, pos, len);
							
							stream.WriteByte((byte)'"');
						}

						pos += len;
					}

					_doc._indentLev--;
				}

				// The opening tag is closed with '>' only when there is content or children;
				// otherwise it stays open here and is closed with "/>" at the end.
				if(_value != null || _firstChild != null)
				{
					if(_doc._indentLev >= 0 && !Document.WriteEditable)
					{
						if(_firstChild != null)
						{
							AddIndent(stream);
						}
					}

					stream.WriteByte((byte)'>');

					// CDATA values go through WriteCData's backslash escaping inside the
					// delimiters; plain values get entity escaping.
					if(_value != null)
					{
						if (this.IsCDataValue)
						{
							stream.Write(valueBytesForCDATABegin, 0, CDBeginLength);

							WriteCData( stream, this._value );

							stream.Write(valueBytesForCDATAEnd, 0, CDEndLength);
						}
						else
						{
							WriteData(stream, this._value, 0, this._value.Length);
						}
					}
				}
			}
			finally
			{
				UnLockElement();
			}

			// The indent level is raised around the children so each child line gets one more tab.
			_doc._indentLev++;
			Element child = _firstChild;
			while(child != null)
			{
				child.Write(stream);
				child = child._nextSib;
			}
			_doc._indentLev--;

			// Outside editable mode the closing tag starts a new line only when the element has
			// children, so text-only elements stay on one line.
			if(_doc._indentLev >= 0 && !Document.WriteEditable)
			{
				if( _firstChild != null )
				{
					AddIndent(stream);
				}
			}

			// This test matches the one that chose whether to write '>', so empty elements always
			// end as "<tag .../>".
			if(_value == null && _firstChild == null)
			{
				stream.WriteByte((byte)'/');
				stream.WriteByte((byte)'>');
			}
			else
			{
				// In editable mode the closing tag always starts a new line when indenting is on.
				if(_doc._indentLev >= 0 && Document.WriteEditable)
				{
					AddIndent(stream);
				}

				stream.WriteByte((byte)'<');
				stream.WriteByte((byte)'/');

				byte[] buffer = XMLTagStrings.GetTagNameBytes(_tag);
				stream.Write(buffer, 0, buffer.Length);
				stream.WriteByte((byte)'>');
			}
		}


		/// <summary>
		/// Writes runs of ordinary bytes with one Write call each and replaces each of &lt; &gt;
		/// &amp; ' " with its entity. Example: the bytes a&lt;b produce a, &amp;lt;, b in three
		/// writes. Working byte by byte is enough for UTF-8, since these characters never occur
		/// inside a multibyte sequence.
		/// </summary>
		private static void WriteData([NotNull] Stream stream, [NotNull] byte[] data, int pos, int length)
		{
			int end = pos+length;
			int lastWritten = pos;

			while(pos < end)
			{
				switch(data[pos])
				{
					case ((byte)'<'):
						if(lastWritten < pos)
						{
							stream.Write(data, lastWritten, pos-lastWritten);
						}
						lastWritten = pos+1;
						stream.Write(valueBytesForLT, 0, LTLength);
						break;

					case ((byte)'>'):
						if(lastWritten < pos)
						{
							stream.Write(data, lastWritten, pos-lastWritten);
						}
						lastWritten = pos+1;
						stream.Write(valueBytesForGT, 0, GTLength);
						break;

					case ((byte)'&'):
						if(lastWritten < pos)
						{
							stream.Write(data, lastWritten, pos-lastWritten);
						}
						lastWritten = pos+1;
						stream.Write(valueBytesForAMP, 0, AMPLength);
						break;

					case ((byte)'\''):
						if(lastWritten < pos)
						{
							stream.Write(data, lastWritten, pos-lastWritten);
						}
						lastWritten = pos+1;
						stream.Write(valueBytesForAPOS, 0, APOSLength);
						break;

					case ((byte)'\"'):
						if(lastWritten < pos)
						{
							stream.Write(data, lastWritten, pos-lastWritten);
						}
						lastWritten = pos+1;
						stream.Write(valueBytesForQUOT, 0, QUOTLength);
						break;
				}

				pos++;
			}

			if(lastWritten < pos)
			{
				stream.Write(data, lastWritten, pos-lastWritten);
			}
		}


		/// <summary>
		/// No length limit, so the whole value is written and the reported input length is
		/// discarded.
		/// </summary>
		private static void WriteCData([NotNull] Stream stream, [NotNull] byte[] val)
		{
			int throwAway;
			WriteCData( stream, val, int.MaxValue, out throwAway );
		}


		/// <summary>
		/// With a limit, stops once stream.Length exceeds maxCDataLength and reports the index of
		/// the last byte written. stream.Length counts the whole stream, not just this value.
		/// </summary>
		private static void WriteCData([NotNull] Stream stream, [NotNull] byte[] val, int maxCDataLength, out int maxInputLength )
		{
			bool usingMaxLength = maxCDataLength < int.MaxValue;
			int length = val.Length;

			for( int idx=0; idx != length; ++idx )
			{
				byte theChar = val[ idx ];
				// Bytes outside printable ASCII, and the backslash itself, become a backslash plus
				// two uppercase hex digits: a tab becomes \09 and the UTF-8 byte 0xC3 becomes \C3.
				if( theChar < 32 || theChar > 126 || theChar == '\\')
				{
					stream.WriteByte( (byte)'\\' );
					byte upper = (byte) "0123456789ABCDEF"[theChar/16];
					stream.WriteByte( upper );
					byte lower = (byte) "0123456789ABCDEF"[theChar%16];
					stream.WriteByte( lower );
				}
				else
				{
					stream.WriteByte( theChar );
				}

				if( usingMaxLength && stream.Length > maxCDataLength)
				{
					maxInputLength = idx;
					return;
				}
			}

			maxInputLength = length;
		}

		/// <summary>
		/// Starts a new line with CR LF, then writes one tab per indent level.
		/// </summary>
		private void AddIndent([NotNull] Stream stream)
		{
			stream.WriteByte((byte)'\r');
			stream.WriteByte((byte)'\n');
			for(int i=0; i<_doc._indentLev; i++)
			{
				stream.WriteByte((byte)'\t');
			}
		}

		/// <summary>
		/// Checksum over the tag name, value bytes, attribute names and values in pool order, then
		/// the children depth-first. Unlike Equals, attribute order changes the result, and the
		/// CDATA flag is not included.
		/// </summary>
		public uint GetCRC()
		{
			return GetCRC(0, false);
		}

		/// <summary>
		/// This one is here only for backward compatibility
		/// </summary>
		private uint GetCRC(uint crc, bool old)
		{
			// element name
			crc = CRCClass.GetCRC(XMLTagStrings.GetTagNameBytes(_tag), crc, old);

			// value
			if( _value != null )
			{
				crc = CRCClass.GetCRC(_value, crc, old);
			}

			// attributes
			if(_attrPool != null)
			{
				// Each attribute adds its name, then its value bytes read directly from the pool.
				int pos = 0;
				while(pos < _attrLastUsedPos)
				{
					int tag = GetAttributeTag(ref pos);
					int len = GetAttributeLength(ref pos);
					crc = CRCClass.GetCRC(XMLTagStrings.GetTagNameBytes((XMLTag)tag), crc, old);
					crc = CRCClass.GetCRC(_attrPool, pos, len, crc, old);
					pos += len;
				}
			}

			// child elements
			Element child = _firstChild;
			// Children are folded in document order, each carrying the running checksum through
			// its own subtree.
			while(child != null)
			{
				crc = child.GetCRC(crc, old);
				child = child._nextSib;
			}

			return crc;
		}

		/// <summary>
		/// Same walk as GetCRC with the old flag set for CRCClass.
		/// </summary>
		public uint GetOldCRC()
		{
			return GetCRC(0, true);
		}

		/// <summary>
		/// Sorts children in place by the named attribute's value, then each child's children when
		/// recursive is true. Below the first level the recursive call uses the default, so nested
		/// levels are always sorted too.
		/// </summary>
		public void SortElementsByAttributeValue([NotNull] string attribName, bool numeric, bool ascending, bool recursive = true)
		{
			XMLTag tag = XMLTagStrings.GetTag(attribName);
			SortElementsByAttributeValue(tag, numeric, ascending, recursive);
		}

		private void SortElementsByAttributeValue([NotNull] XMLTag tag, bool numeric, bool ascending, bool recursive = true)
		{
			// Selection-style sort. For each position, every later sibling that belongs before the
			// current one is swapped into it, and child and peer are exchanged so the walk
			// continues from the same list positions.
			Element child = this.FirstChild;
			while(child != null)
			{
				Element peer = child.NextSib;
				while(peer != null)
				{
					if(CompareElements(tag, numeric, ascending, child, peer) > 0)
					{
						Element.SwapChildrenPositions(child, peer);
						Element temp = child;
						child = peer;
						peer = temp;
					}

					peer = peer.NextSib;
				}

				// Recursion into a child happens only after its position at this level is final.
				if(recursive)
				{
					child.SortElementsByAttributeValue(tag, numeric, ascending);
				}

				child = child.NextSib;
			}
		}

		/// <summary>
		/// Returns a positive number when ele1 belongs after ele2. With numeric set, values are
		/// compared as doubles when both parse; otherwise string.Compare, which uses the current
		/// culture, decides. Two missing values compare equal.
		/// </summary>
		private static int CompareElements([NotNull] XMLTag tag, bool numeric, bool ascending, [NotNull] Element ele1, [NotNull] Element ele2)
		{
			string val1 = ele1.GetAttributeValue(tag);
			string val2 = ele2.GetAttributeValue(tag);

			if((val1 != null)&&(val2 != null))
			{
				if(numeric)
				{
					double d1, d2;
					if(SysConvert.StringToDouble(val1, out d1) && SysConvert.StringToDouble(val2, out d2))
					{
						if (!ascending)
						{
							return Jalterel.Core.Calculations.SysMath.CompareDoubles(d2, d1);
						}

						return Jalterel.Core.Calculations.SysMath.CompareDoubles(d1, d2);
					}
				}

				if (!ascending)
				{
					return string.Compare(val2, val1);
				}

				return string.Compare(val1, val2);
			}
			else if((val1 != null)||(val2 != null))
			{
				// A missing attribute sorts first when ascending and last when descending.
				// Example, ascending: ele1 has the attribute and ele2 lacks it, so 1 is returned
				// and ele2 moves ahead.
				if (!ascending)
				{
					if (val2 != null)
					{
						return 1;
					}
					else
					{
						return -1;
					}
				}

				if(val1 != null)
				{
					return 1;
				}
				else
				{
					return -1;
				}
			}

			return 0;
		}

		#endregion Reading and Writing
	}
}
