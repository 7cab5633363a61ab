  /*
   * Wraps one element of an in-memory XML document as a typed object, with read and write helpers
   * for its attributes, child elements and editor text. Several instances can view the same
   * document: the one that built it owns it, while views made by AssignRef share its document, its
   * attachment index and its custom data, all of which are kept on the document object.
   * Attachments are entries in a separate index, referenced by IDs stored in attributes read with
   * the extFile_ prefix; their bytes are held in zip storage or an external folder, or they are
   * named by an XSS file name. Loading extracts the XML from a zip or a plain file, checks the CRC
   * and lifts the EXT_FILES element out of the tree into the index. Saving appends a copy of that
   * element again, stamps the CRC, writes the zip or the XML and then removes the copy. Nested
   * list and enumerator classes expose child elements as typed instances, and adding a child
   * copies it in and merges its attachments under IDs that do not clash.
   */
  using System;
  using System.Linq;
  using System.Collections;
  using System.Collections.Generic;
  using System.Globalization;
  using System.IO;
  using System.Runtime.Serialization;
  using Ext  =Core.Sys.ScaledXML;
  using Core.Sys;
  using Core.Sys.NoRes;
  using Core.Sys.Zip;
  using System.Linq.Expressions;
  using Core.Sys.ScaledXML;
  using Jalterel.Core.Calculations;
  using Jalterel.Core.Pricelist;
  using Jalterel.Core.Project;

  namespace Core.Sys.GarraLix
  {
    public class XactDoc
      : IDbDoc
      , ISerializable
    {
      public const bool COMPRESS_DOC      = true;
      /// <summary>
      /// Separators for the flat name/value strings that the GetNameValStr and GetDictFrom helpers
      /// build and parse: "a:1;b:2" holds two pairs.
      /// </summary>
      private const char KEYVAL_SEPARATOR = ':';
      private const char ITEM_SEPARATOR   = ';';
      /// <summary>
      /// Shared by every instance. It is set through the write-only PrettyPrint property and passed
      /// to each _doc.Write call in the save paths.
      /// </summary>
      private static bool PRETTY_PRINT;
      /// <summary>
      /// Optional hook that TestConvert runs just before CheckConvert, on every load or reference
      /// clone that asks for conversion.
      /// </summary>
      private PreConvertCheckFunction _preConvertCheckFunction = null;

      /// <summary>
      /// Signature of that hook; it receives the document that is about to be converted.
      /// </summary>
      public delegate void PreConvertCheckFunction(XactDoc doc);

      // Name of file in the zip storage
      internal const string XACT_DOC_FILE          = "XACTDOC.XML";

      // Suffix of file names for embedded zip files
      private const string DOUBLE_ZIP_EXT          = ".ZIP";

      // Legacy name of the DoubleZipped file
      internal const string OLD_FULL_DOUBLE_ZIP    = XACT_DOC_FILE + DOUBLE_ZIP_EXT;

      // Name of the DoubleZipped file
      internal const string FULL_DOUBLE_ZIP        = "XACTDOC.ZIPXML";

      public const string DOC_NAME_EXT_FILE_PREFIX       = "EXT";
      public const string DOC_NAME_EXT_FILE_GRAPHIC      = "JPG";
      public const string DOC_NAME_EXT_FILE_GRAPHIC_PNG  = "PNG";
      internal const string DOC_NAME_EXT_FILE_XML        = "XML";
      public const string DOC_NAME_EXT_FILE_TYPE_JPG     = "image/jpeg";
      public const string DOC_NAME_EXT_FILE_TYPE_PNG     = "image/png";
      public const string DOC_NAME_EXT_FILE_TYPE_GIF     = "image/gif";

      /// <summary>
      /// Tags are resolved once through XMLTagStrings and compared by value against element and
      /// attribute tags. ELE_XACTDOC is the default head tag and the value the base EleTag returns.
      /// </summary>
      private readonly static XMLTag ELE_XACTDOC    = XMLTagStrings.GetTag ("XACTDOC");
      private readonly static XMLTag ATTR_TYPE      = XMLTagStrings.GetTag ("type");
      private readonly static XMLTag ATTR_ID        = XMLTagStrings.GetTag ("id");
      /// <summary>
      /// Attribute on the head element that holds the comma-delimited list of conversion flags,
      /// read by ConvertedTagExists and written by SetConvertedTag.
      /// </summary>
      internal readonly static XMLTag DOC_TAG_CONVERTED      = XMLTagStrings.GetTag ("converted");
      internal readonly static XMLTag DOC_TAG_EXT_FILE       = XMLTagStrings.GetTag ("EXT_FILE");
      /// <summary>
      /// Name of the element that carries the attachment index inside saved XML. It is lifted out
      /// on load and is only added back for the duration of a save.
      /// </summary>
      internal readonly static XMLTag DOC_TAG_EXT_FILES      = XMLTagStrings.GetTag ("EXT_FILES");
      internal readonly static XMLTag DOC_TAG_EXT_FILE_ID    = XMLTagStrings.GetTag ("id");
      internal readonly static XMLTag DOC_TAG_EXT_FILE_NAME  = XMLTagStrings.GetTag ("fileName");
      internal readonly static XMLTag DOC_TAG_EXT_FILE_TYPE  = XMLTagStrings.GetTag ("fileType");
      internal readonly static XMLTag DOC_TAG_EXT_FILE_REF_COUNT   = XMLTagStrings.GetTag ("refCount");
      internal readonly static XMLTag DOC_TAG_EXT_FILE_ARCHIVED    = XMLTagStrings.GetTag ("archived");
      internal readonly static XMLTag DOC_TAG_EXT_FILE_ADJUSTED    = XMLTagStrings.GetTag ("adjusted");
      internal readonly static XMLTag DOC_TAG_EXT_FILE_USE_PATH    = XMLTagStrings.GetTag("usePath");
      internal readonly static XMLTag DOC_TAG_EXT_FILE_DO_NOT_DATA_TRANSFER    = XMLTagStrings.GetTag ("doNotDataTransfer");
      internal readonly static XMLTag DOC_TAG_EXT_FILE_SKIP_COLLECTION = XMLTagStrings.GetTag("skipCollection");
      internal readonly static XMLTag DOC_TAG_EXT_FILE_XSS_UPLOADED   = XMLTagStrings.GetTag ("xssUploaded");
      internal readonly static XMLTag DOC_TAG_EXT_FILE_XSS_FILENAME = XMLTagStrings.GetTag ("xssFilename");
      internal readonly static XMLTag DOC_TAG_EXT_FILE_TYPE_ENUM = XMLTagStrings.GetTag("fileTypeEnum");
      /// <summary>
      /// Attribute that holds the stored CRC. It is zeroed while a CRC is computed, so the value
      /// never covers itself.
      /// </summary>
      internal readonly static XMLTag DOC_TAG_XD_CRC   = XMLTagStrings.GetTag ("XD_CRC");

      /// <summary>
      /// True when this instance created its own document (the constructors, Assign, DetachedCopy
      /// and the loads). False when it is a view onto an element of a document created elsewhere,
      /// as set by AssignRef and CloneReferenceFrom.
      /// </summary>
      private bool _docConstructedHere;
      [NotNull]
      private Ext.Document _doc;
      [NotNull]
      private Ext.Element _ele;
      /// <summary>
      /// When set, saves stamp a CRC before writing and loads compare the stored CRC with a fresh
      /// one.
      /// </summary>
      private bool _checkCRC;
      /// <summary>
      /// Makes GetCRC, SetCRC and the ordered CRC methods use the older CRC routine.
      /// </summary>
      private bool _oldStyleCRC;
      private string _lastErrorMsg;
      private XactDocErrorType _lastErrorType;
      /// <summary>
      /// Lazy cache of the converted attribute. Null means it must be rebuilt from the head
      /// element.
      /// </summary>
      private SortedSet<string> _convertedTagsList;
      /// <summary>
      /// Zip headers captured when a compressed document is loaded and handed back to the storage
      /// on save. OriginalZipHeader picks one of them according to DoubleZip.
      /// </summary>
      private ZipCentralHeader _originalDoubleZipHeader;
      private ZipCentralHeader _originalXactDocHeader;
      /// <summary>
      /// Passed together with the headers to SetXactDocContents on every compressed save.
      /// </summary>
      private bool _keepOriginalDateTime;

      /// <summary>
      /// Exposes one attachment-reference attribute of a document as an IExtFileReference. Getters
      /// never create an index entry; they report false or null when the tag has none. Setters skip
      /// creating an entry when asked to store a default value (an empty string or false) and none
      /// exists. Any other value goes through the owning document, which may allocate a new ID,
      /// write it into the tag and add an index entry.
      /// </summary>
      protected class ExtFileReferenceProxy : IExtFileReference
      {
        private readonly XactDoc               _doc;
        private readonly XMLTag                _tag;
        private readonly string                _extension;
        private readonly ExtFileType           _fileType;
        private readonly Func<string> _getNextId;

        /// <summary>
        /// getNextId, when given, supplies the ID used if the XSS file name getter has to create an
        /// entry.
        /// </summary>
        public ExtFileReferenceProxy(XactDoc doc, XMLTag tag, string extension, ExtFileType fileType, Func<string> getNextId =null)
        {
          _doc        = doc;
          _tag        = tag;
          _extension  = extension;
          _fileType   = fileType;
          _getNextId  = getNextId;
        }

        /// <summary>
        /// Image proxies use the JPG extension and the Image file type.
        /// </summary>
        public static ExtFileReferenceProxy CreateImageProxy(XactDoc doc, XMLTag tag, Func<string> getNextId = null) => new ExtFileReferenceProxy(doc, tag, XactDoc.DOC_NAME_EXT_FILE_GRAPHIC, ExtFileType.Image, null);

        #region IExtFileReference Members

        public string XssFileName
        {
          // Passes CreateAttachmentOptions.None, so whether a missing entry is created depends on
          // that value's Create flag inside GetXssFile.
          get => _doc.GetXssFile( _tag, CreateAttachmentOptions.None, _fileType, _getNextId);
          set
          {
            // Clearing a reference that was never created does nothing, so no empty entry is added
            // to the index.
            if (string.IsNullOrEmpty(value) && !ExternalReferenceCreated()) return;
            _doc.SetXssFile(_tag, value, _extension, _fileType);
          }
        }

        public bool IsArchived
        {
          // Checks ExternalReferenceCreated first, so reading the flag never allocates an ID.
          get => ExternalReferenceCreated() && ExternalReference.Archived;
          set
          {
            if (value == false && !ExternalReferenceCreated()) return;
            // Setting true on a tag that has no entry creates one through
            // GetExtFileReferenceCreateIfNeeded, and that entry is marked as XSS uploaded.
            ExternalReference.Archived = value;
          }
        }

        public bool DoNotDataTransfer
        {
          get => ExternalReferenceCreated() && ExternalReference.DoNotDataTransfer;
          set
          {
            if (value == false && !ExternalReferenceCreated()) return;
            ExternalReference.DoNotDataTransfer = value;
          }
        }

        public bool SkipCollection
        {
          get => ExternalReferenceCreated() && ExternalReference.SkipCollection;
          set
          {
            if (value == false && !ExternalReferenceCreated()) return;
            ExternalReference.SkipCollection = value;
          }
        }

        public string LegacyID
        {
          // Returns null, not an empty string, when the tag has no entry.
          get => ExternalReferenceCreated() ? ExternalReference.ID : null;
          set
          {
            if (string.IsNullOrEmpty(value) && !ExternalReferenceCreated()) return;
            // Replaces the index entry with a copy under a new ID chosen from value, and rewrites
            // this tag to that ID.
            _doc.ChangeExternalFileID(_tag, _extension, _fileType, value);
          }
        }

        #endregion

        #region Implementation

        /// <summary>
        /// Looks the entry up again on each access. When none exists, it creates one, writes a
        /// fresh ID into the tag and returns the new entry.
        /// </summary>
        private ExtFileDoc ExternalReference => _doc.GetExtFileReferenceCreateIfNeeded(_tag, _extension, _fileType);

        /// <summary>
        /// Pure lookup by the ID stored in the tag.
        /// </summary>
        private bool ExternalReferenceCreated() => _doc.GetExistingExternalFile(_tag) != null;

        #endregion
      }

      /// <summary>
      /// IList view of every child element of an XactDoc, for the case where the interface and the
      /// implementation are the same type, so no cast check is needed.
      /// </summary>
      protected class XactDocList<TImplementation>
        : XactDocList<TImplementation, TImplementation>
        where TImplementation : XactDoc, new()
      {
        public XactDocList(XactDoc xactdoc)
          : base(xactdoc)
        {
        }

        #region Overrides of XactDocList<TImplementation,TImplementation>

        /// <summary>
        /// Items are already the implementation type, so the type test of the base class is
        /// bypassed.
        /// </summary>
        protected override TImplementation EnsureXactDoc(TImplementation item) => item;

        #endregion
      }

      /// <summary>
      /// IList view over all children of one XactDoc, presenting each child as a new
      /// TImplementation bound to that child element. The list stores nothing itself; every call
      /// walks the element's children, so Count and indexing take time proportional to the number
      /// of children. Adding copies the item into the document and rebinds the item to the copy.
      /// Equality is by element identity, not by content.
      /// </summary>
      protected class XactDocList<TInterface, TImplementation>
        : IList<TInterface>
        where TImplementation : XactDoc, TInterface, new ()
      {
        private readonly XactDoc _xactdoc;

        public XactDocList(XactDoc xactdoc)
        {
          _xactdoc = xactdoc;
        }

        /// <summary>
        /// Enumerates the same children typed as the implementation, so their elements can be
        /// compared.
        /// </summary>
        private XactDocEnumerable<TImplementation> AsImplementation() => new XactDocEnumerable<TImplementation>(_xactdoc);

        public IEnumerator<TInterface> GetEnumerator() => new XactDocEnumerator<TImplementation>(_xactdoc);

        IEnumerator IEnumerable.GetEnumerator() => new XactDocEnumerator<TImplementation>(_xactdoc);

        /// <summary>
        /// AppendChild copies the item's element into this document, so the item must not already
        /// belong to it. Afterwards the item refers to the copy.
        /// </summary>
        public void Add(TInterface item) => _xactdoc.AppendChild(EnsureXactDoc(item));

        /// <summary>
        /// Removes every child, whatever its tag, and releases the attachment references those
        /// children hold.
        /// </summary>
        public void Clear() => _xactdoc.RemoveAllChildren();

        /// <summary>
        /// Membership means the same element object, so a copy with equal content is not contained.
        /// </summary>
        public bool Contains(TInterface item)
        {
          var impl = EnsureXactDoc(item);

          foreach (var i in AsImplementation())
          {
            if(i.Element == impl.Element)
            {
              return true;
            }
          }

          return false;
        }

        /// <summary>
        /// Writes the items in enumeration order starting at arrayIndex. The array must have room
        /// for Count items from that position.
        /// </summary>
        public void CopyTo(TInterface[] array, int arrayIndex)
        {
          var index = arrayIndex;
          foreach (var item in this)
          {
            array[index] = item;
            index++;
          }
        }

        /// <summary>
        /// Any exception from RemoveChild, such as the item belonging to another document, is
        /// reported as false instead of being thrown.
        /// </summary>
        public bool Remove(TInterface item)
        {
          try
          {
            _xactdoc.RemoveChild(EnsureXactDoc(item));
          }
          catch
          {
            return false;
          }

          return true;
        }

        /// <summary>
        /// Counts all children again on every call.
        /// </summary>
        public int Count => _xactdoc.GetChildCount();

        public bool IsReadOnly => false;

        /// <summary>
        /// The position counts all children, matching the indexer. The result is -1 for null or for
        /// an element that is not among them.
        /// </summary>
        public int IndexOf(TInterface item)
        {
          if (item == null)
          {
            return -1;
          }

          var impl = EnsureXactDoc(item);

          var index = 0;
          foreach (var i in AsImplementation())
          {
            if (i.Element == impl.Element)
            {
              return index;
            }
            index++;
          }
          return -1;
        }

        /// <summary>
        /// An index equal to Count appends. Any other valid index inserts the new item before the
        /// child currently at that index, so the item takes that position. Example: with 3
        /// children, Insert(1, x) places x second and shifts the old second child to third.
        /// </summary>
        public void Insert(int index, TInterface item)
        {
          var count = Count;

          if (index > count)
          {
            throw new ArgumentOutOfRangeException(nameof(index));
          }

          if (index == count)
          {
            _xactdoc.AppendChild(EnsureXactDoc(item));
            return;
          }

          var at = new TImplementation();
          _xactdoc.GetNthChild(index, at);

          _xactdoc.AddChildBefore(at, EnsureXactDoc(item));
        }

        /// <summary>
        /// Finds the child at index by position and removes it, releasing its attachment
        /// references.
        /// </summary>
        public void RemoveAt(int index)
        {
          if (index >= Count)
          {
            throw new ArgumentOutOfRangeException(nameof(index));
          }

          var at = new TImplementation();
          _xactdoc.GetNthChild(index, at);

          _xactdoc.RemoveChild(at);
        }

        /// <summary>
        /// Each get returns a new view object bound to the nth child. Two gets of the same index
        /// return different objects whose Element is the same.
        /// </summary>
        public TInterface this[int index]
        {
          get
          {
            var impl = new TImplementation();
            if (!_xactdoc.GetNthChild(index, impl))
            {
              throw new ArgumentOutOfRangeException(nameof(index));
            }

            return impl;
          }
          // Setting replaces the content of the existing child through Assign instead of swapping
          // the element, so the child keeps its position.
          set
          {
            var impl = new TImplementation();
            if (!_xactdoc.GetNthChild(index, impl))
            {
              throw new ArgumentOutOfRangeException(nameof(index));
            }

            impl.Assign(EnsureXactDoc(value));
          }
        }

        /// <summary>
        /// Rejects interface-typed items that are not the implementation class, because only
        /// XactDoc instances carry an element that can be copied.
        /// </summary>
        protected virtual TImplementation EnsureXactDoc(TInterface item)
        {
          if (!(item is TImplementation implementation))
          {
            throw new ArgumentException("Item must be an XactDoc");
          }
          return implementation;
        }
      }

      /// <summary>
      /// Same as the single-type XactDocList, but restricted to children whose tag matches
      /// TImplementation's DocTag.
      /// </summary>
      protected class XactDocListWithCheckTag<TImplementation>
        : XactDocListWithCheckTag<TImplementation, TImplementation>
        where TImplementation : XactDoc, new()
      {
        public XactDocListWithCheckTag(XactDoc xactdoc)
          : base(xactdoc)
        {
        }

        #region Overrides of XactDocListWithCheckTag<TImplementation,TImplementation>

        protected override TImplementation EnsureXactDoc(TImplementation item) => item;

        #endregion
      }

      /// <summary>
      /// IList view over only those children whose tag equals the DocTag of a default-constructed
      /// TImplementation, read once in the constructor. Indexes and Count consider matching
      /// children only, so other children placed among them are skipped. Example: for children A,
      /// B, A and tag A, Count is 2 and index 1 is the third child.
      /// </summary>
      protected class XactDocListWithCheckTag<TInterface, TImplementation>
        : IList<TInterface>
        where TImplementation : XactDoc, TInterface, new ()
      {
        private readonly XactDoc _xactdoc;
        private readonly XMLTag _childTag;

        public XactDocListWithCheckTag(XactDoc xactdoc)
        {
          _xactdoc = xactdoc;
          // A throwaway instance is built only to read the tag that its constructor assigns.
          _childTag = new TImplementation().DocTag;
        }

        private XactDocEnumerable<TImplementation> AsImplementation() => new XactDocEnumerable<TImplementation>(_xactdoc, _childTag);

        public IEnumerator<TInterface> GetEnumerator() => new XactDocEnumerator<TImplementation>(_xactdoc, _childTag);

        IEnumerator IEnumerable.GetEnumerator() => new XactDocEnumerator<TImplementation>(_xactdoc, _childTag);

        /// <summary>
        /// The added item's element keeps its own tag. If that tag differs from _childTag, the item
        /// is appended but this list does not see it.
        /// </summary>
        public void Add(TInterface item) => _xactdoc.AppendChild(EnsureXactDoc(item));

        /// <summary>
        /// This removes children and releases their attachment references.
        /// </summary>
        public void Clear() => _xactdoc.RemoveChildrenCheckTag(_childTag);

        public bool Contains(TInterface item)
        {
          var impl = EnsureXactDoc(item);

          foreach (var i in AsImplementation())
          {
            if (i.Element == impl.Element)
            {
              return true;
            }
          }

          return false;
        }

        public void CopyTo(TInterface[] array, int arrayIndex)
        {
          var index = arrayIndex;
          foreach (var item in this)
          {
            array[index] = item;
            index++;
          }
        }

        /// <summary>
        /// The result reports whether the item was among the matching children before the removal.
        /// </summary>
        public bool Remove(TInterface item)
        {
          var retVal = Contains(item);
          _xactdoc.RemoveChild(EnsureXactDoc(item));
          return retVal;
        }

        /// <summary>
        /// Counts only children that carry the list's tag.
        /// </summary>
        public int Count => _xactdoc.GetChildCountCheckTag(_childTag);

        public bool IsReadOnly => false;

        public int IndexOf(TInterface item)
        {
          if (item == null)
          {
            return -1;
          }

          var impl = EnsureXactDoc(item);

          var index = 0;
          foreach (var i in AsImplementation())
          {
            if (i.Element == impl.Element)
            {
              return index;
            }
            index++;
          }
          return -1;
        }

        /// <summary>
        /// Same insertion rule as XactDocList, but the position counts matching children only, so
        /// the item goes before the index-th matching child.
        /// </summary>
        public void Insert(int index, TInterface item)
        {
          var count = Count;

          if (index > count)
          {
            throw new ArgumentOutOfRangeException(nameof(index));
          }

          if (index == count)
          {
            _xactdoc.AppendChild(EnsureXactDoc(item));
            return;
          }

          var at = new TImplementation();
          _xactdoc.GetNthChildCheckTag(index, at, _childTag);

          _xactdoc.AddChildBefore(at, EnsureXactDoc(item));
        }

        /// <summary>
        /// The index is checked against the count of matching children.
        /// </summary>
        public void RemoveAt(int index)
        {
          if (index >= Count)
          {
            throw new ArgumentOutOfRangeException(nameof(index));
          }

          var at = new TImplementation();
          _xactdoc.GetNthChildCheckTag(index, at, _childTag);

          _xactdoc.RemoveChild(at);
        }

        public TInterface this[int index]
        {
          get
          {
            var impl = new TImplementation();
            if (!_xactdoc.GetNthChildCheckTag(index, impl, _childTag))
            {
              throw new ArgumentOutOfRangeException(nameof(index));
            }

            return impl;
          }
          set
          {
            var impl = new TImplementation();
            if (!_xactdoc.GetNthChildCheckTag(index, impl, _childTag))
            {
              throw new ArgumentOutOfRangeException(nameof(index));
            }

            impl.Assign(EnsureXactDoc(value));
          }
        }

        protected virtual TImplementation EnsureXactDoc(TInterface item)
        {
          if (!(item is TImplementation implementation))
          {
            throw new ArgumentException("Item must be an XactDoc");
          }
          return implementation;
        }
      }

      /// <summary>
      /// Lightweight IEnumerable that hands out a fresh XactDocEnumerator for each enumeration,
      /// filtered by tag when one was given.
      /// </summary>
      protected class XactDocEnumerable<T>
        : IEnumerable<T>
        where T : XactDoc,
                  new()
      {
        private readonly XactDoc _xactdoc;
        private readonly XMLTag? _tag;

        public XactDocEnumerable(XactDoc xactdoc, XMLTag tag)
        {
          _xactdoc = xactdoc;
          _tag = tag;
        }

        public XactDocEnumerable(XactDoc xactdoc)
        {
          _xactdoc = xactdoc;
          _tag = null;
        }

        #region new member

        IEnumerator<T> IEnumerable<T>.GetEnumerator() =>
        _tag.HasValue ? new XactDocEnumerator<T>(_xactdoc, _tag.Value)
        : new XactDocEnumerator<T>(_xactdoc);

        IEnumerator IEnumerable.GetEnumerator() =>
        _tag.HasValue ? new XactDocEnumerator<T>(_xactdoc, _tag.Value)
                      : new XactDocEnumerator<T>(_xactdoc);

        #endregion new member
      }

      /// <summary>
      /// Walks the children of an XactDoc and creates a new T for each step, so every value
      /// returned from Current stays bound to its own element after MoveNext. When a tag is given,
      /// siblings with other tags are skipped.
      /// </summary>
      protected sealed class XactDocEnumerator<T>
        : IEnumerator<T>
        where T : XactDoc,
                  new()
      {
        private readonly XactDoc _xactdoc;
        private readonly XMLTag? _tag;
        private T _current;
        /// <summary>
        /// Compiled once for each closed T. It builds a call to the parameterless constructor that
        /// every step uses.
        /// </summary>
        private static readonly Func<T> _creator = Expression.Lambda<Func<T>>(Expression.New(typeof(T))).Compile();

        public XactDocEnumerator(XactDoc xactdoc, XMLTag tag)
        {
          _xactdoc = xactdoc;
          _tag = tag;
        }
        public XactDocEnumerator(XactDoc xactdoc)
        {
          _xactdoc = xactdoc;
          _tag = null;
        }
        public void Dispose()
        {
          // no op
        }

        /// <summary>
        /// The first call fetches the first child; later calls fetch the sibling after the
        /// previously returned one. A null _current marks "not started", which is also the state
        /// Reset restores.
        /// </summary>
        public bool MoveNext()
        {
          if (_current == null)
          {
            _current = _creator();
            return _tag.HasValue ? _xactdoc.GetFirstChildCheckTag(_current, (XMLTag)_tag) : _xactdoc.GetFirstChild(_current);
          }

          var last = _current;
          _current = _creator();
          return _tag.HasValue ? _xactdoc.GetNextChildCheckTag(last, _current, (XMLTag)_tag) : _xactdoc.GetNextChild(last, _current);
        }

        public void Reset()
        {
          _current = null;
        }

        #region new members

        T IEnumerator<T>.Current => _current;

        public object Current => _current;

        #endregion new member
      }

      /// <summary>
      /// Creates a standalone document whose head element is XACTDOC. ResetChanged makes the newly
      /// built document start out as unchanged.
      /// </summary>
      public XactDoc()
      {
        _docConstructedHere = true;
        _doc = new Ext.Document ();
        _ele = _doc.CreateElement (ELE_XACTDOC);
        _doc.HeadElement = _ele;
        _doc.ResetChanged ();
      }

      /// <summary>
      /// Leaves _doc and _ele unassigned; the int argument is never read.
      /// </summary>
      public XactDoc( int empty )
      {
      }

      /// <summary>
      /// Deserialization. CustomData is restored first and the byte array is then loaded as
      /// compressed. Load replaces _doc through PreLoad but keeps CustomData, and SharedLoad sets
      /// _ele to the loaded head element.
      /// </summary>
      protected XactDoc([NotNull] SerializationInfo info, StreamingContext c)
      {
        _doc = new Ext.Document();

        var cd = info.GetValue("customData", typeof (object));

        CustomData = cd;

        var byteArray = (byte[]) info.GetValue("xactdoc", typeof (byte[]));

        Load(byteArray, true);

        _doc.ResetChanged();
      }

      /// <summary>
      /// Stores the document as compressed bytes under "xactdoc" and the custom data object under
      /// "customData", the keys the deserialization constructor reads.
      /// </summary>
      public void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
      {
        byte[] bytes;
         Save(out bytes, true);
        info.AddValue("xactdoc", bytes);
        info.AddValue("customData", CustomData);
      }

      public XactDoc (Ext.XMLTag tag)
      {
        _docConstructedHere = true;
        _doc = new Ext.Document ();
        _ele = _doc.CreateElement (tag);
        _doc.HeadElement = _ele;
        _doc.ResetChanged ();
      }

      /// <summary>
      /// When typeName is not empty, it is written as the type attribute of the new head element.
      /// </summary>
      public XactDoc (Ext.XMLTag tag, string typeName)
      {
        _docConstructedHere = true;
        _doc = new Ext.Document ();
        _ele = _doc.CreateElement (tag);
        if (!string.IsNullOrEmpty (typeName))
        {
          Write (ATTR_TYPE, typeName); // virtual
        }
        _doc.HeadElement = _ele;
        _doc.ResetChanged ();
      }

      public XactDoc ([NotNull]XactDoc peer)
        : this (peer, null)
      {
      }

      /// <summary>
      /// Deep-copies peer's element into a new document that this instance owns, leaving out child
      /// elements whose tags are in excludedTags. DoubleZip is copied only when peer is a root
      /// element. Attachment references found in the copied subtree are cloned into this document's
      /// own index. The original zip headers are carried over so a later save can reuse them.
      /// </summary>
      public XactDoc ([NotNull]XactDoc peer, List<XMLTag> excludedTags)
      {
        _docConstructedHere = true;
        _doc = new Ext.Document ();
        _doc.Culture = peer._doc.Culture;
        _ele = _doc.CopyElement (peer._ele, true, excludedTags);
        _doc.HeadElement = _ele;
        if (peer._ele.Parent == null)
        {
          DoubleZip = peer.DoubleZip;
        }
        CloneExternalReferences (peer, excludedTags);
        _doc.ResetChanged ();

        _originalXactDocHeader = peer._originalXactDocHeader;
        _originalDoubleZipHeader = peer._originalDoubleZipHeader;
        _keepOriginalDateTime = peer._keepOriginalDateTime;
      }

      /// <summary>
      /// For creating smaller files, this method saves the file but strips out all attachments.
      /// </summary>
      /// <param name="peer">peer file to send as template</param>
      /// <returns>stripped down copy of peer</returns>
      [NotNull]
      protected static XactDoc CreateCopyWithoutExtFiles([NotNull]XactDoc peer)
      {
        // Only the element tree is copied. ExtFiles lives in the source document's UserData, so
        // the result keeps the attachment IDs in its attributes but has no index and no attachment
        // bytes.
        var result                = new XactDoc { _docConstructedHere = true, _doc = new Ext.Document() };
        result._ele               = result._doc.CopyElement(peer._ele, true);
        result._doc.HeadElement   = result._ele;
        result._doc.ResetChanged();
        result.DoubleZip          = peer.DoubleZip;

        return result;
      }

      /// <summary>
      /// Attaches to the first child of parent that has this tag, creating and appending one if
      /// none exists. The result shares the parent's document and is a view, so it does not own
      /// that document.
      /// </summary>
      public XactDoc (
          [NotNull]XactDoc parent,
          XMLTag tag)
      {
        _doc = parent._doc;
        var ele = FindXMLChildElement (parent._ele, tag);
        if (ele == null)
        {
          _ele = _doc.CreateElement (tag);
          parent._ele.AppendChild (_ele);
        }
        else
        {
          _ele = ele;
        }
      }

      /// <summary>
      /// Like the tag constructor, but an existing child must also carry a matching type attribute.
      /// With an empty typeName, any child with the tag matches.
      /// </summary>
      public XactDoc (
          [NotNull]XactDoc parent,
          XMLTag tag,
          string typeName)
      {
        _doc = parent._doc;
        var ele = FindXMLChildElement (parent._ele, tag, typeName);
        if (ele == null)
        {
          _ele = _doc.CreateElement (tag);
          if (!string.IsNullOrEmpty (typeName))
          {
            Write (ATTR_TYPE, typeName);
          }
          parent._ele.AppendChild (_ele);
        }
        else
        {
          _ele = ele;
        }
      }

      /// <summary>
      /// Wraps an existing document at its head element without copying. ResetChanged is not
      /// called, so the document's change state stays as it was.
      /// </summary>
      public XactDoc ([NotNull]Ext.Document doc)
      {
        _doc = doc;
        _ele = doc.HeadElement;
      }

      /// <summary>
      /// Write-only static switch that affects the XML output of every instance.
      /// </summary>
      public static bool PrettyPrint
      {
        set { PRETTY_PRINT = value; }
      }

      /// <summary>
      /// Kept in the document's UserData2, so all views of one document share it. PreLoad carries
      /// it across loads; ResetDoc does not.
      /// </summary>
      public object CustomData
      {
        get { return _doc.UserData2; }
        set { _doc.UserData2 = value; }
      }

      public bool XMLChanged
      {
        get { return _doc.Changed; }
        set { _doc.Changed = value; }
      }

      public void ResetXMLChanged()
      {
        _doc.ResetChanged();
      }

      /// <summary>
      /// The attachment index and storage for the whole document, kept in _doc.UserData and shared
      /// by every view. The setter only writes UserData when a value is being set or one already
      /// exists, so assigning null to a document without an index leaves it untouched.
      /// </summary>
      private XactDocExtFiles ExtFiles
      {
        get { return (XactDocExtFiles) _doc.UserData; }
        set
        {
          if (_doc.UserData != null || value != null)
          {
            _doc.UserData = value;
          }
        }
      }

      /// <summary>
      /// Returns the document's native XML tag (in a string format).
      /// To get the XML tag, use <see cref="DocTag"/>.
      /// </summary>
      public string DocTagName
      {
        get { return _ele.Name; }
      }

      public XMLTag DocTag
      {
        get { return _ele.Tag; }
      }

      protected string EleValue
      {
        get { return _ele.Value; }
        set { _ele.Value = value; }
      }

      /// <summary>
      /// Registers the hook that TestConvert calls before CheckConvert.
      /// </summary>
      public PreConvertCheckFunction PreConvertCheck
      {
        set { _preConvertCheckFunction = value; }
      }

      /// <summary>
      /// Copies the passed document to this one.
      /// If it's currently attached to a parent document, the copy will remain attached to the parent.
      /// If it's detached, the copy will remain detached.
      /// If it's attached to the existing document, then only the properties will be copied 
      /// </summary>
      /// <param name="peer"></param>
      public void Assign ([NotNull]XactDoc peer)
      {
        // Assigning a view to itself, or to another view of the same element, changes nothing.
        if (IsSameDocument(peer))
        {
          return;
        }

        // The attachments referenced by the current content are released before that content is
        // replaced, so reference counts stay balanced with the copy made below.
        RemoveExternalReferences (this, _ele);
        CleanupCache ();

        var topParent = new XactDoc ();

        // Three cases follow. A root instance gets a new document. A child whose source has no
        // attachment index gets its element swapped in place. Otherwise the source is copied
        // through the copy constructor and inserted, so its attachments are merged into this
        // document's index.
        if (!GetParent (topParent))
        {
          // I don't have a parent, so copy the document to here.
          _docConstructedHere = true;
          _doc = new Ext.Document ();
          _doc.Culture = peer._doc.Culture;
          _ele = _doc.CopyElement (peer._ele, true);
          _doc.HeadElement = _ele;
          if (peer._ele.Parent == null)
          {
            _doc.DoubleZip = peer.DoubleZip;
          }
          CloneExternalReferences (peer, null);
        }
        else
        {
          if (peer.ExtFiles == null)
          {
            // Since the object to be copied does not have an ExtFiles element, then
            // simply copy the element over the top of the version here.
            var nextEle = _ele.NextSib;
            // The next sibling is remembered before the removal so the copy can be inserted at the
            // same position.
            topParent._ele.RemoveChild (_ele);
            var newEle = _doc.CopyElement (peer._ele, true);
            if (nextEle != null)
            {
              topParent._ele.InsertChild (nextEle, newEle);
            }
            else
            {
              topParent._ele.AppendChild (newEle);
            }
            _ele = newEle;
          }
          else
          {
            // Copying peer first gives a standalone document with its own index. AddChildBefore or
            // AppendChild then merge that index into this one and rebind newDoc to the inserted
            // element, which this instance then adopts.
            var newDoc = new XactDoc (peer);
            var oldDoc = new XactDoc ();
            if (topParent.GetNextChild (this, oldDoc))
            {
              topParent.RemoveChild (this);
              topParent.AddChildBefore (oldDoc, newDoc);
            }
            else
            {
              topParent.RemoveChild (this);
              topParent.AppendChild (newDoc);
            }
            CloneReferenceFrom (newDoc);
          }
        }
      }

      /// <summary>
      /// The tag is restored after Assign, so only the content and attributes come from peer.
      /// Example: a LINE element assigned from an ITEM element stays a LINE element.
      /// </summary>
      public void AssignKeepOrigTag([NotNull]XactDoc peer)
      {
        var tag = _ele.Tag;
        Assign(peer);
        _ele.Tag = tag;
      }

      /// <summary>
      /// Copies attributes only; the children of both elements stay as they were.
      /// </summary>
      public void AssignTopLevelOnly([NotNull]XactDoc peer)
      {
        _ele.CloneAttributesFrom(peer._ele);
      }

      public void AppendAttrsTopLevelOnly([NotNull]XactDoc peer)
      {
        _ele.AppendAttributesFrom(peer._ele);
      }

      /// <summary>
      /// Rebinds xactDoc to an element of this document as a non-owning view. Elements from another
      /// document are rejected, because the attachment IDs in their attributes would point into the
      /// wrong index.
      /// </summary>
      private void AssignRef ([NotNull]XactDoc xactDoc, [NotNull]Ext.Element ele)
      {
        if (ele.Doc != _doc)
        {
          throw new Exception ("Document for element different from document attempting to attach to");
        }
        xactDoc.CleanupCache ();
        xactDoc._docConstructedHere = false;
        xactDoc._doc = _doc;
        xactDoc._ele = ele;
      }

      public bool CloneReferenceFrom ([NotNull]XactDoc peer)
      {
        return CloneReferenceFrom(peer, true);
      }

      /// <summary>
      /// Turns this instance into another view of peer's element and document, then runs PostLoad.
      /// A subclass's Loading check therefore runs against the new element, followed by conversion
      /// when asked, and the method returns false if either rejects it.
      /// </summary>
      public virtual bool CloneReferenceFrom ([NotNull]XactDoc peer, bool doConversion)
      {
        _docConstructedHere = false;
        _doc = peer._doc;
        _ele = peer._ele;
        CleanupCache ();

        _originalXactDocHeader = peer._originalXactDocHeader;
        _originalDoubleZipHeader = peer._originalDoubleZipHeader;
        _keepOriginalDateTime = peer._keepOriginalDateTime;
        
        return PostLoad (doConversion);
      }

      /// <summary>
      /// Gives a view its own private deep copy of its element, with the attachments cloned, and
      /// makes it the owner. An instance that already owns its document is left as it is. The
      /// temporary instance is marked as not owning, so only this instance owns the new document.
      /// </summary>
      public void DetachedCopy ()
      {
        if (_docConstructedHere)
        {
          return;
        }

        CleanupCache ();
        var newXactDoc = new XactDoc (this);

        _docConstructedHere = true;
        _doc = newXactDoc._doc;
        _ele = newXactDoc._ele;

        newXactDoc._docConstructedHere = false;
      }

      /// <summary>
      /// Starts over with an empty document whose head element carries this class's EleTag, keeping
      /// only DoubleZip. ExtFiles and CustomData live in the old document, so both are dropped.
      /// </summary>
      public void ResetDoc()
      {
        var tag = EleTag;
        CleanupCache();
        _docConstructedHere = true;
        bool doubleZip = DoubleZip;
        _doc = new Ext.Document() {DoubleZip = doubleZip};
        _ele = _doc.CreateElement(tag);
        _doc.HeadElement = _ele;
      }

      public void PropagateAttributeChanges(
          [NotNull]XactDoc original,
          [NotNull]XactDoc target)
      {
        _ele.PropagateAttributeChanges(original._ele, target._ele);
      }

      

      public void RemoveMatchingAttributes(
          [NotNull]XactDoc original,
          [CanBeNull]List<XMLTag> keyTags)
      {
        _ele.RemoveMatchingAttributes(original._ele, keyTags);
      }

      public void SetDoubleZip ()
      {
        _doc.DoubleZip = true;
      }

      /// <summary>
      /// Entry name of the XML inside the zip. The double-zip name is used whenever DoubleZip is
      /// set.
      /// </summary>
      public string InternalFilename
      {
        get { return DoubleZip ? FULL_DOUBLE_ZIP : XACT_DOC_FILE; }
      }

      /// <summary>
      /// Reads and writes whichever header matches the current DoubleZip mode.
      /// </summary>
      public ZipCentralHeader OriginalZipHeader
      {
        get
        {
          return DoubleZip
              ? _originalDoubleZipHeader
              : _originalXactDocHeader;
        }
        set
        {
          if (DoubleZip)
          {
            _originalDoubleZipHeader = value;
          }
          else
          {
            _originalXactDocHeader = value;
          }
        }
      }

      public bool KeepOriginalDateTime
      {
        get { return _keepOriginalDateTime; }
        set { _keepOriginalDateTime = value; }
      }

      public bool Load (string fileName, bool? compressed)
      {
        return Load(fileName, compressed, true);
      }

      /// <summary>
      /// Loads from a file, detecting the format when compressed is null. Errors are reported
      /// through the return value, with LastErrorType and LastErrorMsg set, and are not thrown. A
      /// missing file leaves the current document in place, because that check comes before
      /// PreLoad.
      /// </summary>
      public bool Load(string fileName, bool? compressed, bool doConversion)
      {
        try
        {
          if (!File.Exists (fileName))
          {
            _lastErrorType = XactDocErrorType.FileNotFound;
            _lastErrorMsg = String.Format ("Could not load XML from file '{0}'", fileName);
            return false;
          }

          // From here on the old document is discarded: PreLoad installs an empty one that keeps
          // DoubleZip and CustomData.
          PreLoad();

          var fileChecked = false;

          if (!compressed.HasValue)
          {
            // IsValidZip both detects the format and reports failures through hadException; a
            // failure stops the load.
            compressed = XactZip.IsValidZip (fileName, out var hadException, out var msg);

            if (hadException)
            {
              _lastErrorType = XactDocErrorType.Exception;
              _lastErrorMsg = msg;
              return false;
            }

            // Records that the zip was already validated, so the compressed branch does not
            // validate it again.
            fileChecked = compressed.Value;
          }

          XactDocExtFiles extFiles = null;

          if (compressed.Value)
          {
            if (!fileChecked && !XactZip.IsValidZip (fileName, out _, out var _))
            {
              _lastErrorType = XactDocErrorType.InvalidZip;
              _lastErrorMsg = "Expecting compressed file";
              return false;
            }

            // For zips the XML is not read here; SharedLoad extracts it from the storage built
            // over the file.
            extFiles = new XactDocExtFiles (fileName, DoubleZip);
          }
          else
          {
            // A plain XML file is parsed directly. On failure, ResetDoc leaves an empty document
            // with this class's tag.
            if (!_doc.ReadFromFile (fileName))
            {
              ResetDoc();
              _lastErrorType = XactDocErrorType.InvalidXml;
              _lastErrorMsg = "Invalid XML";
              return false;
            }
            // Storage is still built over the plain file. SharedLoad drops it later when it has no
            // attachments and no index entries.
            extFiles = new XactDocExtFiles (fileName, DoubleZip);
          }

          return SharedLoad(extFiles, compressed.Value, doConversion);            
        }
        catch (Exception ex)
        {
          _lastErrorType = XactDocErrorType.Exception;
          _lastErrorMsg = ex.Message;
          return false;
        }
      }

      public bool Load (byte[] bytes, bool? compressed)
      {
        return Load (bytes, compressed, true);
      }

      /// <summary>
      /// Replaces the document before reading, keeping the DoubleZip mode and the CustomData object
      /// and clearing the converted-tag cache. _ele is updated later from the loaded head element.
      /// </summary>
      private void PreLoad()
      {
        var cd = CustomData;
        bool doubleZip = DoubleZip;
        _doc = new Ext.Document() { DoubleZip = doubleZip };
        _docConstructedHere = true;
        _convertedTagsList = null;
        CustomData = cd;
      }

      private bool Load(byte[] bytes, bool? compressed, bool doConversion)
      {
        try
        {
          // Null or empty input is treated as an empty document and counts as success.
          if ((bytes == null) || (bytes.Length == 0))
          {
            ResetDoc();
            return true;
          }

          PreLoad();
            

          XactDocExtFiles extFiles = null;
          if (!compressed.HasValue)
          {            
            // When compressed is unknown, the bytes decide; bytes that are not a zip are then
            // parsed as XML.
            compressed = XactZip.IsValidZip(bytes);
          }

          if (compressed.Value)
          {
            if (!XactZip.IsValidZip (bytes))
            {
              _lastErrorType = XactDocErrorType.InvalidZip;
              _lastErrorMsg = "Expecting compressed memory array";
              return false;
            }
            extFiles = new XactDocExtFiles (bytes, DoubleZip);
          }
          else
          {
            if (!_doc.ReadFromBuffer (bytes, false))
            {
              ResetDoc();
              _lastErrorType = XactDocErrorType.InvalidXml;
              _lastErrorMsg = "Invalid XML";
              return false;
            }
            extFiles = new XactDocExtFiles(bytes, DoubleZip);
          }

          return SharedLoad(extFiles, compressed.Value, doConversion);
        }
        catch (Exception ex)
        {
          _lastErrorType = XactDocErrorType.Exception;
          _lastErrorMsg = ex.Message;
          return false;
        }
      }

      /// <summary>
      /// Common tail of both Load overloads. It extracts the XML from the zip, checks the CRC,
      /// moves the EXT_FILES element out of the tree into the attachment index, drops an index that
      /// holds nothing, and then runs subclass loading and conversion. The CRC result is reported
      /// only at the end, after conversion has had a chance to rewrite the CRC.
      /// </summary>
      private bool SharedLoad(XactDocExtFiles extFiles, bool compressed, bool doConversion)
      {
        if (compressed)
        {
          // Also records the original zip headers of the XML entry so a later save can reuse them.
          var bytes = extFiles._extStorage.GetXactDocContents(out _originalXactDocHeader, out _originalDoubleZipHeader);
          if (bytes == null)
          {
            ResetDoc();
            _lastErrorType = XactDocErrorType.InvalidXml;
            _lastErrorMsg = "Invalid XML";
            return false;
          }

          if (!_doc.ReadFromBuffer(bytes, false))
          {
            ResetDoc();
            _lastErrorType = XactDocErrorType.InvalidXml;
            _lastErrorMsg = "Invalid XML";
            return false;
          }
        }

        _ele = _doc.HeadElement;

        var compareCRC = 0u;
        var testCRC = false;

        // The CRC is tested before EXT_FILES is removed. This matches save, where the CRC is
        // stamped after EXT_FILES has been appended.
        if (_checkCRC)
        {
          if (!TestCRC())
          {
            // Save the expected crc so it
            // doesn't get wiped out in loaded
            // or in post-processing, then do
            // the comparison AT THE END.
            compareCRC = WrittenCRC;
            testCRC = true;
          }
        }

        // The index is attached to the document before the EXT_FILES element is read into it and
        // removed from the tree. From then until the next save, that content exists only in the
        // index.
        ExtFiles = extFiles;
        var extFilesDoc = new ExtFilesDoc ();
        if (GetFirstChildCheckTag (extFilesDoc))
        {
          extFiles._extFilesDoc.Assign (extFilesDoc);
          RemoveChild (extFilesDoc);
        }

        // Both conditions must hold, so an index that still has entries is kept even when the zip
        // stores no attachment bytes.
        if ((extFiles != null) && (!extFiles._extStorage.HasAttachments) && (extFiles._extFilesDoc.IsEmpty()))
        {
          // In old documents the zip file contains an xactdoc, but no attachments.
          extFiles = null;
          ExtFiles = null;
        }

        // Allow the subclass to destroy any cached data
        // that it's been using, and force a reload.
        DestroySubElements();
        // Subclass method
        if (!PostLoad(doConversion))
        {
          return false;
        }

        // AT THIS POINT, we check if caller wants to check
        // the CRC and if it just read in an invalid CRC.
        if (!testCRC)
        {
          return true;
        }

        // If the invalid CRC has not been resaved, then give them an unhappy errorcode.
        if (compareCRC == WrittenCRC)
        {
          // Example: the file stored CRC 1234 but its content hashes to a different value. If
          // conversion did not restamp the CRC, WrittenCRC still reads 1234 and the load fails; if
          // conversion rewrote it, the load succeeds.
          _lastErrorType = XactDocErrorType.CRCError;
          _lastErrorMsg = "CRC is invalid.";
          return false;
        }

        return true;
      }

      // Can be overridden in derived classes for pre-and-post
      // load checks.  If this function returns false, it will
      // cancel the load.
      protected virtual bool Loading(out string reason)
      {
        // The base class accepts every load. PostLoad turns a false return into LoadCancelled,
        // with the given reason as the message.
        reason = null;
        return true;
      }

      public bool LoadFromString(string dataAsString, bool compressed)
      {
        return LoadFromString(dataAsString, compressed, true);
      }

      /// <summary>
      /// The string must be base64. Anything else returns false without touching the document or
      /// the error fields.
      /// </summary>
      public bool LoadFromString(string dataAsString, bool compressed, bool doConversion)
      {
        if (!dataAsString.IsBase64String())
        {
          return false;
        }

        var bytes = System.Convert.FromBase64String(dataAsString);

        return Load(bytes, compressed, doConversion);
      }

      public bool Save(string fileName, bool compressed, XWDateTime stripAllBefore)
      {
        return Save(fileName, compressed, stripAllBefore, false);
      }

      /// <summary>
      /// Saves with no time cutoff and without attaching, passing the XSS-localizing options
      /// through.
      /// </summary>
      public bool Save(string fileName, bool compressed, bool makeXssFilesLocal, Func<string, byte[]> xssFileGetter, Action<List<string>> addFilesToDownload, Func<ExtFileType, byte[]> missingFilePlaceholder)
      {
        var stripAllBefore = new XWDateTime();
        return Save(fileName, compressed, stripAllBefore, false, makeXssFilesLocal, xssFileGetter, addFilesToDownload, missingFilePlaceholder);
      }

      /// <summary>
      /// Every save follows the same order: SavePrereq, then the CRC stamp, then the write.
      /// BackoutExtFiles runs in a finally block, so the temporary EXT_FILES element does not stay
      /// in the tree even when writing throws.
      /// </summary>
      public bool Save(string fileName, bool compressed, XWDateTime stripAllBefore, bool attach, bool makeXssFilesLocal=false, Func<string, byte[]> xssFileGetter =null, Action<List<string>> addFilesToDownload =null, Func<ExtFileType, byte[]> missingFilePlaceholder =null)
      {
        ExtFilesDoc extFilesDoc;
        SavePrereq(out extFilesDoc);

        try
        {
          if (_checkCRC)
          {
            // Stamped after SavePrereq so that the CRC covers the temporarily appended EXT_FILES
            // element, which is what a load tests against.
            SetCRC();
          }

          var extFiles = ExtFiles;
          if (compressed)
          {
            return SaveCompressed(fileName, extFiles, stripAllBefore, attach, makeXssFilesLocal, missingFilePlaceholder, xssFileGetter, addFilesToDownload);
          }

          // Plain XML has no place for attachment bytes, so a document with an index must be saved
          // compressed.
          if (extFiles != null)
            throw new Exception("XactDoc is saving a non compressed format, but contains external references");

          _doc.Write(fileName, PRETTY_PRINT, true);

          return true;
        }
        finally
        {
          BackoutExtFiles(extFilesDoc);
        }
      }

      /// <summary>
      /// Allows you to save a file, stripping out all attachments before the provided time.  You can provide a DateTime, or unspecified, which will remove all current attachments.
      /// This version allows you to specify a custom method to check if a specific attachment should be included.
      /// </summary>
      public bool SaveCompressedStripSome(string fileName, Func<string, bool> shouldIncludeFile = null, bool makeXssFilesLocal = false, Func<string, byte[]> xssFileGetter = null, Action<List<string>> addFilesToDownload = null, Func<ExtFileType, byte[]> missingFilePlaceholder = null, Action onComplete = null)
      {
        ExtFilesDoc extFilesDoc;
        SavePrereq(out extFilesDoc);

        try
        {
          if (_checkCRC)
          {
            SetCRC();
          }

          var extFiles = ExtFiles;
          // The private overload still lists the archived files for the zip copy.
          // shouldIncludeFile only decides which XSS files are fetched and added; with no
          // callback, the lambda yields false for every file, so no XSS file is added.
          return SaveCompressedStripArchived(fileName, extFiles, false, null, makeXssFilesLocal, missingFilePlaceholder, extFile => shouldIncludeFile?.Invoke(extFile.FileName) ?? false, xssFileGetter, addFilesToDownload, onComplete);
        }
        finally
        {
          BackoutExtFiles(extFilesDoc);
        }
      }

      /// <summary>
      /// Allows you to save a file, stripping out all archived attachments.
      /// This version allows you to set the external path where the attachments will be stored.
      /// </summary>
      public bool SaveCompressedStripArchived([NotNull]string fileName, bool attach, string externalPath = null, bool makeXssFilesLocal=false, Func<string, byte[]> xssFileGetter =null, Action<List<string>> addFilesToDownload =null, Func<ExtFileType, byte[]> missingFilePlaceholder =null, Action onComplete =null)
      {
        ExtFilesDoc extFilesDoc;
        SavePrereq(out extFilesDoc);

        try
        {
          if (_checkCRC)
          {
            SetCRC();
          }

          var extFiles = ExtFiles;
          // When makeXssFilesLocal is set, only non-archived XSS files are fetched.
          return SaveCompressedStripArchived(fileName, extFiles, attach, externalPath, makeXssFilesLocal, missingFilePlaceholder, extFile => !extFile.Archived, xssFileGetter, addFilesToDownload, onComplete);
        }
        finally
        {
          BackoutExtFiles(extFilesDoc);
        }
      }

      /// <summary>
      /// Prepares the tree for writing. Only a root element may be saved, attachments are decoded
      /// when the target is not double-zipped, and a copy of the attachment index is appended to
      /// the head element as EXT_FILES when it has entries. The copy is returned so that
      /// BackoutExtFiles removes exactly that element.
      /// </summary>
      private void SavePrereq(out ExtFilesDoc extFilesDoc)
      {
        extFilesDoc = null;
        if ((_ele != null) && (_ele.Parent != null))
        {
          throw new Exception("Trying to call Save in the middle of the document. Make a copy first");
        }

        if (!DoubleZip)
        {
          // Without DoubleZip, adjusted attachments are decoded in storage and their Adjusted
          // flags are cleared; both changes remain after the save.
          ReadjustXML();
        }

        // We add a temporary ext file doc right now.  It will backed out later.
        var ext = ExtFiles;
        if (ext != null)
        {
          extFilesDoc = new ExtFilesDoc(ext._extFilesDoc);
          // An empty index adds no element, and BackoutExtFiles applies the same test, so it never
          // removes something that was not added.
          if (!extFilesDoc.IsEmpty())
          {
            var tempDoc = new XactDoc();
            GetTopParent(tempDoc);
            tempDoc.AppendChild (extFilesDoc);
          }
        }
      }

      /// <summary>
      /// Removes the EXT_FILES copy that SavePrereq appended to the head element. A null or empty
      /// copy means nothing was added.
      /// </summary>
      private void BackoutExtFiles(ExtFilesDoc extFilesDoc)
      {
        if (extFilesDoc != null && !extFilesDoc.IsEmpty())
        {
          var tempDoc = new XactDoc();
          GetTopParent(tempDoc);
          tempDoc.RemoveChild(extFilesDoc);
        }
      }

      /// <summary>
      /// Builds a new zip through the archived-stripping path, optionally adds XSS files and saves
      /// it. An empty fileName saves nothing and reports success, but
      /// CreateZipWithFilesStripArchived still removes the archived files from the external folder
      /// or from the current storage. onComplete runs once the save has returned, whether it
      /// succeeded or not.
      /// </summary>
      private bool SaveCompressedStripArchived([NotNull]string fileName, XactDocExtFiles extFiles, bool attachToFile, string externalPath = null, bool makeXssFilesLocal=false, Func<ExtFileType, byte[]> missingFilePlaceholder =null, Func<ExtFileDoc, bool> shouldIncludeFile =null, Func<string, byte[]> xssFileGetter =null, Action<List<string>> addFilesToDownload =null, Action onComplete =null)
      {
        var hasFilename  = fileName.Length != 0;
        var newZipStorage = CreateZipWithFilesStripArchived(extFiles, hasFilename, externalPath);

        if (extFiles != null && makeXssFilesLocal)
        {
          MakeXssFilesLocal(newZipStorage, extFiles, xssFileGetter, missingFilePlaceholder, addFilesToDownload, shouldIncludeFile);
        }

        var saved = !hasFilename || newZipStorage.Save(fileName, attachToFile);
        onComplete?.Invoke();
        return saved;
      }

      /// <summary>
      /// Fast path: with no cutoff (DateTime.MinValue), an existing index and no XSS localizing,
      /// the XML is put into the current storage and that storage is saved. Any other combination
      /// builds a fresh zip through CreateZipWithFiles.
      /// </summary>
      private bool SaveCompressed(string fileName, XactDocExtFiles extFiles, XWDateTime stripAllBefore, bool attachToFile, bool makeXssFilesLocal=false, Func<ExtFileType, byte[]> missingFilePlaceholder = null, Func<string, byte[]> xssFileGetter =null, Action<List<string>> addFilesToDownload =null)
      {
        if (stripAllBefore.DateTime == DateTime.MinValue && extFiles != null && !makeXssFilesLocal)
        {
          AddXactDocContents (extFiles._extStorage);

          return extFiles._extStorage.Save (fileName, attachToFile);
        }

        var newZipStorage = CreateZipWithFiles (extFiles, stripAllBefore);

        if (extFiles != null && makeXssFilesLocal)
        {
          // XSS files are included only when their FileName passes IsTimeAfter against the cutoff.
          MakeXssFilesLocal(newZipStorage, extFiles, xssFileGetter, missingFilePlaceholder, addFilesToDownload, extFile => extFile.FileName.IsTimeAfter(stripAllBefore));
        }

        return newZipStorage.Save (fileName, attachToFile);
      }

      /// <summary>
      /// The byte-array zip save always builds a new zip through CreateZipWithFiles, even when
      /// there is no cutoff.
      /// </summary>
      private bool SaveCompressed(
          out byte[] newBArray,
          XactDocExtFiles extFiles,
          bool includeHeader,
          XWDateTime stripAllBefore,
          bool makeXssFilesLocal=false,
          Func<ExtFileType, byte[]> missingFilePlaceholder = null,
          Func<string, byte[]> xssFileGetter = null,
          Action<List<string>> addFilesToDownload = null)
      {
        var newZipStorage = CreateZipWithFiles (extFiles, stripAllBefore);

        if (extFiles != null && makeXssFilesLocal)
        {
          MakeXssFilesLocal(newZipStorage, extFiles, xssFileGetter, missingFilePlaceholder, addFilesToDownload, extFile => extFile.FileName.IsTimeAfter(stripAllBefore));
        }

        return newZipStorage.Save (out newBArray);
      }

      /// <summary>
      /// All four callbacks are required; a null one throws ArgumentNullException before any file
      /// is queued for download.
      /// </summary>
      private bool MakeXssFilesLocal(XactDocZip newZipStorage, XactDocExtFiles extFiles, Func<string, byte[]> xssFileGetter, Func<ExtFileType, byte[]> missingFilePlaceholder, Action<List<string>> addFilesToDownload, Func<ExtFileDoc, bool> fileInclusionEvaluator =null)
      {
        if (addFilesToDownload == null)
        {
          throw new ArgumentNullException(nameof(addFilesToDownload));
        }
        if (xssFileGetter == null)
        {
          throw new ArgumentNullException(nameof(xssFileGetter));
        }
        if (missingFilePlaceholder == null)
        {
          throw new ArgumentNullException(nameof(missingFilePlaceholder));
        }
        if (fileInclusionEvaluator == null)
        {
          throw new ArgumentNullException(nameof(fileInclusionEvaluator));
        }

        return AddXssFilesIf(newZipStorage, extFiles, xssFileGetter, missingFilePlaceholder, addFilesToDownload, fileInclusionEvaluator);
      }

      internal bool ByteArrayIsNullOrEmpty(byte[] bytes)
      {
        return bytes == null || bytes.Length == 0;
      }

      public List<string> ListArchivedFiles()
      {
        return ListArchivedFiles(ExtFiles);
      }

      /// <summary>
      /// The pairs are (FileName, ID) for every entry not marked archived. The list is empty when
      /// there is no index.
      /// </summary>
      public List<Tuple<string, string>> UnArchivedExtFileNamesAndIds()
      {
        var result = new List<Tuple<string, string>>();
        if (ExtFiles == null)
        {
          return result;
        }
        var extFileDoc = new ExtFileDoc();
        if (ExtFiles._extFilesDoc.GetFirst(extFileDoc))
        {
          do
          {
            if (extFileDoc.Archived == false)
            {
              result.Add(new Tuple<string, string>(extFileDoc.FileName, extFileDoc.ID));
            }
          }
          while (ExtFiles._extFilesDoc.GetNext(extFileDoc, extFileDoc));
        }

        return result;
      }

      /// <summary>
      /// Works in two modes. With a file name, the attachments are copied into a new zip together
      /// with the archived list, and the XML is added. Without one, no XML is written: archived
      /// files are deleted from externalPath when one is given, and otherwise removed from the
      /// current storage.
      /// </summary>
      private XactDocZip CreateZipWithFilesStripArchived(XactDocExtFiles extFiles, bool hasFilename, string externalPath = null)
      {
        var newZipStorage = new XactDocZip (DoubleZip);

        if (extFiles != null)
        {
          var archivedFiles = XactDoc.ListArchivedFiles(extFiles);

          if (hasFilename)
          {
            extFiles._extStorage.CopyTo(newZipStorage, archivedFiles, true);
          }
          else
          {
            if (!string.IsNullOrEmpty(externalPath))
            {
              // remove files outside of file save
              foreach (string file in archivedFiles)
              {
                // Paths that resolve outside externalPath give null and are skipped.
                string filePath = GetPathInsideFolder(externalPath, file);
                if(filePath != null && File.Exists(filePath))
                {
                  File.Delete(filePath);
                }
              }
            }
            else
            {
              extFiles._extStorage.RemoveFiles(archivedFiles);
            }
          }
        }

        if (hasFilename)
        {
          AddXactDocContents (newZipStorage);
        }

        return newZipStorage;
      }

      /// <summary>
      /// This is basically a copy and paste of CreateZipWithFilesStripArchived, just without checking if the file is archived.
      /// </summary>
      private XactDocZip CreateZipWithFiles(XactDocExtFiles extFiles, XWDateTime stripAllBefore)
      {
        var newZipStorage = new XactDocZip(DoubleZip);

        if (extFiles != null)
        {
          extFiles._extStorage.CopyTo(newZipStorage, stripAllBefore);
        }

        AddXactDocContents(newZipStorage);

        return newZipStorage;
      }

      /// <summary>
      /// Flags entries by FileName, not by ID. Nothing happens unless the index already exists.
      /// </summary>
      public void MarkSkipCollectionExtFiles(List<string> previouslyArchivedFileNames)
      {
        var extFiles = ExtFiles;
        var extFile = new ExtFileDoc();
        if (extFiles == null || !extFiles._extFilesDoc.GetFirst(extFile)) return;
        do
        {
          if (previouslyArchivedFileNames.Contains(extFile.FileName))
          {
            extFile.SkipCollection = true;
          }
        } while (extFiles._extFilesDoc.GetNext(extFile, extFile));
      }

      /// <summary>
      /// Works in two passes. The first gathers the XSS names of eligible entries (XSS uploaded,
      /// transferable and accepted by the evaluator) and passes the whole list to
      /// addFilesToDownload. The second registers one lazy getter per entry in the zip, so bytes
      /// are fetched through xssFileGetter only when the zip asks for them. The second pass repeats
      /// the eligibility test. The method always returns true.
      /// </summary>
      private bool AddXssFilesIf(XactDocZip zipStorage, XactDocExtFiles extFiles, Func<string, byte[]> xssFileGetter, Func<ExtFileType, byte[]> missingFilePlaceholder, Action<List<string>> addFilesToDownload, Func<ExtFileDoc, bool> fileInclusionEvaluator)
      {
        var xssFiles = new List<string>();
        var initialExtFilesToDownload = new List<ExtFileDoc>();

        foreach (var extFile in extFiles.ExtFileDocs)
        {
          if (!extFile.IsXSSUploaded || extFile.DoNotDataTransfer || !fileInclusionEvaluator(extFile))
            continue;

          xssFiles.Add(extFile.XSSFileName);
          initialExtFilesToDownload.Add(extFile);
        }

        addFilesToDownload(xssFiles);

        foreach (var extFile in initialExtFilesToDownload)
        {
          if (!extFile.IsXSSUploaded || extFile.DoNotDataTransfer || !fileInclusionEvaluator(extFile))
          {
            continue;
          }

          var xssFilename = extFile.XSSFileName;

          // A null or empty download is replaced by the placeholder for the entry's FileTypeEnum.
          Func<byte[], byte[]> replacePlaceholderIfEmpty = bytes => !ByteArrayIsNullOrEmpty(bytes)
            ? bytes
            : missingFilePlaceholder(extFile.FileTypeEnum);

          // Adjusted entries pass the fetched bytes through DoubleZipProvider.Undo before the
          // placeholder check.
          if (extFile.Adjusted)
          {
            Func<byte[]> getData =
              () => xssFileGetter(xssFilename).Map(
                bytes => new DoubleZipProvider().Undo(bytes).Map(replacePlaceholderIfEmpty));
            zipStorage.AddAttachment(extFile.FileName, getData);
          }
          else
          {
            Func<byte[]> getData = () => xssFileGetter(xssFilename).Map(replacePlaceholderIfEmpty);
            zipStorage.AddAttachment(extFile.FileName, getData);
          }
        }

        return true;
      }
      
      /// <summary>
      /// Returns an empty list when there is no index, and otherwise the archived names the index
      /// reports.
      /// </summary>
      internal static List<string> ListArchivedFiles(XactDocExtFiles extFiles)
      {
        return extFiles?._extFilesDoc != null ? extFiles._extFilesDoc.GetAllArchived() : new List<string>();
      }

      /// <summary>
      /// Writes the whole document, header included, and hands the original headers and the date
      /// flag to the zip so they can be reused.
      /// </summary>
      private void AddXactDocContents(XactDocZip zipStorage)
      {
        byte[] bytes;
        _doc.Write (out bytes, PRETTY_PRINT, true);
        zipStorage.SetXactDocContents (bytes, _originalXactDocHeader, _originalDoubleZipHeader, _keepOriginalDateTime);
      }

      public bool Save(string fileName, bool compressed)
      {
        var stripAllBefore = new XWDateTime();
        return Save(fileName, compressed, stripAllBefore);
      }

      /// <summary>
      /// Saves compressed, with attach set to true for the storage save.
      /// </summary>
      public bool SaveCompressedAndAttach(string fileName)
      {
        var stripAllBefore = new XWDateTime();
        return Save(fileName, true, stripAllBefore, true);
      }

      /// <summary>
      /// Removing some functionality, but making the xactdoc be allowed to be null and not save.
      /// </summary>
      public static bool Save([CanBeNull] XactDoc doc, out byte[] bytes)
      {
        // A null document counts as saved, with the bytes left null.
        bytes = null;
        // Nothing to save.
        if (doc == null) return true;
        // Actually save it.
        return doc.Save(out bytes, true);
      }
      
      public bool Save(out byte[] newBArray, bool compressed)
      {
        var stripAllBefore = new XWDateTime();
        return Save(out newBArray, compressed, true, stripAllBefore);
      }

      /// <summary>
      /// A view cannot be saved directly, because SavePrereq rejects an element that has a parent.
      /// With saveCurrentElementOnly, such a view is first copied into its own document,
      /// attachments included.
      /// </summary>
      public bool Save(bool compressed, bool includeHeader, bool saveCurrentElementOnly, [NotNull] out byte[] newBArray)
      {
        var stripAllBefore = new XWDateTime();
        if (saveCurrentElementOnly && _ele != _doc.HeadElement)
        {
          var xactDoc = new XactDoc(this);
          return xactDoc.Save(out newBArray, compressed, includeHeader, stripAllBefore);
        }

        return Save(out newBArray, compressed, includeHeader, stripAllBefore);
      }

      public bool Save(out byte[] newBArray, bool compressed, bool includeHeader)
      {
        var stripAllBefore = new XWDateTime();
        return Save(out newBArray, compressed, includeHeader, stripAllBefore);
      }

      public bool Save(out byte[] newBArray, bool compressed, bool includeHeader,
                       XWDateTime stripAllBefore)
      {
        ExtFilesDoc extFilesDoc;
        SavePrereq(out extFilesDoc);

        try
        {
          if (_checkCRC)
          {
            SetCRC();
          }

          var extFiles = ExtFiles;
          if (compressed)
          {
            return SaveCompressed(out newBArray, extFiles, includeHeader, stripAllBefore);
          }

          if (extFiles != null)
            throw new Exception(
                "XactDoc is saving a non compressed format, but contains external references"
                );

          _doc.Write(out newBArray, PRETTY_PRINT, includeHeader);
          return true;
        }
        finally
        {
          BackoutExtFiles(extFilesDoc);
        }
      }

      public bool SaveToString([NotNull] out string newString, bool compressed)
      {
        var stripAllBefore = new XWDateTime();
        return SaveToString(out newString, compressed, true, stripAllBefore);
      }

      /// <summary>
      /// On failure the out string is empty rather than null.
      /// </summary>
      public bool SaveToString(bool compressed, bool includeHeader, bool saveCurrentElementOnly, [NotNull] out string newString)
      {
        byte[] bytes;
        var success = Save(compressed, includeHeader, saveCurrentElementOnly, out bytes);
        newString = success 
          ? System.Convert.ToBase64String(bytes) 
          : string.Empty;
        return success;
      }

      public bool SaveToString([NotNull] out string newString, bool compressed, bool includeHeader)
      {
        var stripAllBefore = new XWDateTime();
        return SaveToString(out newString, compressed, includeHeader, stripAllBefore);
      }

      public bool SaveToString([NotNull] out string newString, bool compressed, bool includeHeader,
                               XWDateTime stripAllBefore)
      {
        byte[] bytes;
        var success = Save(out bytes, compressed, includeHeader, stripAllBefore);
        newString = success 
          ? System.Convert.ToBase64String(bytes)
          : string.Empty;
        return success;
      }

      public bool LoadZip ([NotNull] byte[] bytes)
      {
        return Load (bytes, true);
      }

      public bool SaveZip (out byte[] bytes)
      {
        return Save(out bytes, true);
      }

      /// <summary>
      /// Empty means no child elements and no attributes; a text value is not taken into account.
      /// </summary>
      protected bool IsEmpty()
      {
        return _ele.FirstChild == null && !_ele.HasAttributes();
      }

      /// <summary>
      /// Identity equality: two instances are equal when they view the same element object, and
      /// GetHashCode follows the element.
      /// </summary>
      public override bool Equals(object obj)
      {
        var xo = obj as XactDoc;
        if (xo == null)
        {
          return false;
        }
        return _ele == xo._ele;
      }

      public override int GetHashCode()
      {
        return _ele == null ? 0 : _ele.GetHashCode();
      }

      /// <summary>
      /// Content equality that ignores blanks, unlike Equals(object). IsDifferent uses this
      /// overload.
      /// </summary>
      public bool Equals(XactDoc peer)
      {
        return peer != null && _ele.EqualsIgnoreBlanks(peer._ele);
      }

      protected bool IsSameDocument([CanBeNull]XactDoc peer)
      {
        if (ReferenceEquals (this, peer))
        {
          return true;
        }
        return peer != null && peer._ele == _ele;
      }

      /// <summary>
      /// The same instance counts as different only if its document has unsaved changes. Two nulls
      /// are not different; exactly one null is. Otherwise the content is compared with
      /// Equals(XactDoc).
      /// </summary>
      public static bool IsDifferent(XactDoc a, XactDoc b)
      {
        if (ReferenceEquals (a, b))
        {
          return a != null && a.XMLChanged;
        }

        if (a == null || b == null)
        {
          return true;
        }

        return !a.Equals(b);
      }

      /// <summary>
      /// I don't like this function, but need it for precise printing.  Will work on a less exposed method later.
      /// </summary>
      /// <returns></returns>
      public Document GetDOM()
      {
        return _doc;
      }

      /// <summary>
      /// Null when there is no attachment index.
      /// </summary>
      public Document GetDOMForExtFiles()
      {
        var ext = ExtFiles;
        return ext == null ? null : ext._extFilesDoc.GetDOM();
      }

      /// <summary>
      /// Returns a new Document built from _doc while EXT_FILES is appended, so the result includes
      /// the index the way saved files do; the temporary element is removed afterwards.
      /// SavePrereq's rule applies, so this throws for a view whose element has a parent.
      /// </summary>
      public Document GetDOMAndExtFiles()
      {
        ExtFilesDoc extFilesDoc = null;
        try
        {
          SavePrereq(out extFilesDoc);
          return new Document(_doc);
        }
        finally
        {
          BackoutExtFiles(extFilesDoc);
        }
      }

      public string DOMCulture
      {
        get { return _doc != null ? _doc.Culture : string.Empty; }
        set { if (_doc != null) _doc.Culture = value; }
      }

      [NotNull]
      public Element Element
      {
        get { return _ele; }
      }

      public ElementCache ElementCache
      {
        get { return _ele.ElementCache; }
      }

      /// <summary>
      /// Builds "key:value;key:value" from the enumerator and drops the final ';'. Example: pairs
      /// (a,1) and (b,2) give "a:1;b:2"; no pairs give an empty string. Keys and values are written
      /// as given, so the result parses back only when keys hold no ':' and values hold no ';'.
      /// </summary>
      public static string GetNameValStrFromDictionaryEnumerator([NotNull]IDictionaryEnumerator iter)
      {
        var str = "";
        while (iter.MoveNext())
        {
          str += iter.Key.ToString() + KEYVAL_SEPARATOR + iter.Value + ITEM_SEPARATOR;
        }
        if (str.Length > 0)
        {
          str = str.Remove (str.Length - 1, 1);
        }

        return str;
      }

      /// <summary>
      /// Same format from a string dictionary; the enumeration order decides the item order.
      /// </summary>
      public static string GetNameValStrFromDict ([NotNull]Dictionary<string, string> dict)
      {
        var str = string.Empty;
        foreach (var pair in dict)
        {
          str += pair.Key + KEYVAL_SEPARATOR + pair.Value + ITEM_SEPARATOR;
        }
        if (str.Length > 0)
        {
          str = str.Remove (str.Length - 1, 1);
        }


        return str;
      }

      public static string GetNameValObjFromDict ([NotNull]Dictionary<string, object> dict)
      {
        var str = string.Empty;
        foreach (var pair in dict)
        {
          str += pair.Key + KEYVAL_SEPARATOR + pair.Value + ITEM_SEPARATOR;
        }
        if (str.Length > 0)
        {
          str = str.Remove (str.Length - 1, 1);
        }


        return str;
      }

      /// <summary>
      /// Splits on ';' and then on the first ':' only, so values may contain ':'. Items without ':'
      /// are dropped, and a repeated key keeps its last value. Example: "a:1;b;c:x:y;a:2" gives a→2
      /// and c→x:y.
      /// </summary>
      public static Dictionary<string, string> GetDictFromNameValStr (string str)
      {
        var dict = new Dictionary<string, string>();
        if (!string.IsNullOrEmpty (str))
        {
          var items = str.Split (ITEM_SEPARATOR);
          foreach (var item in items)
          {
            if (string.IsNullOrEmpty (item))
            {
              continue;
            }

            var pair = item.Split (new[] { KEYVAL_SEPARATOR }, 2);
            if (pair.Length > 1)
            {
              dict[pair[0]] = pair[1];
            }
          }
        }

        return dict;
      }

      /// <summary>
      /// Same parsing, with the string values stored as objects.
      /// </summary>
      public static Dictionary<string, object> GetDictFromNameValObj(string str)
      {
         var dict = new Dictionary<string, object>();
         if (!string.IsNullOrEmpty(str))
         {
            var items = str.Split(ITEM_SEPARATOR);
            foreach (var item in items)
            {
               if (string.IsNullOrEmpty(item))
               {
                  continue;
               }

               var pair = item.Split(new[] { KEYVAL_SEPARATOR }, 2);
               if (pair.Length > 1)
               {
                  dict[pair[0]] = pair[1];
               }
            }
         }

         return dict;
      }

      /// <summary>
      /// Same parsing, but every pair is kept in order, repeated keys included. Example: "a:1;a:2"
      /// gives two entries.
      /// </summary>
      public static List<KeyValuePair<string, string>> GetPreferencesFromSerializedString(string str)
      {
         var kvlist = new List<KeyValuePair<string, string>>();
         if (!string.IsNullOrEmpty(str))
         {
            var items = str.Split(ITEM_SEPARATOR);
            foreach (var item in items)
            {
               if (string.IsNullOrEmpty(item))
               {
                  continue;
               }

               var pair = item.Split(new[] { KEYVAL_SEPARATOR }, 2);
               if (pair.Length > 1)
               {
                  kvlist.Add(new KeyValuePair<string, string>(pair[0], pair[1]));
               }
            }
         }

         return kvlist;
      }

      /// <summary>
      /// Compares after parsing, so order does not matter. Example: "a:1;b:2" and "b:2;a:1" match,
      /// and "a:1;a:2" matches "a:2" because parsing keeps the last value.
      /// </summary>
      public static bool CompareNameValStrings(string list1, string list2)
      {
        var dict1 = GetDictFromNameValStr(list1);
        var dict2 = GetDictFromNameValStr(list2);

        if (dict1.Count != dict2.Count)
        {
          return false;
        }

        foreach (var dktItem in dict1)
        {
          string strValue2;
          if (!dict2.TryGetValue(dktItem.Key, out strValue2) ||
              strValue2 != dktItem.Value)
          {
            return false;
          }
        }

        return true;
      }

      public string Dump ()
      {
        return _ele.AttrDump;
      }

      /// <summary>
      /// Parses the converted attribute of the head element. It always reads the head element, even
      /// when called from a view.
      /// </summary>
      private SortedSet<string> BuildConvertedTags ()
      {
        var tags = _doc.HeadElement.GetStringAttribute (DOC_TAG_CONVERTED);
        var retVal = new SortedSet<string>();
        retVal.FillFromCommaDelimitedList (tags);
        return retVal;
      }

      protected bool ConvertedTagExists (string flag)
      {
        if (_convertedTagsList == null)
        {
          _convertedTagsList = BuildConvertedTags();
        }
        return _convertedTagsList.Contains (flag);
      }

      /// <summary>
      /// Updates the cache and rewrites the whole attribute on the head element on every call, so
      /// the attribute always holds the complete list.
      /// </summary>
      protected void SetConvertedTag (string flag, bool val)
      {
        if (_convertedTagsList == null)
        {
          _convertedTagsList = BuildConvertedTags ();
        }

        if (val)
        {
          _convertedTagsList.Add (flag);
        }
        else
        {
          _convertedTagsList.Remove (flag);
        }
        var str = _convertedTagsList.GetCommaDelimitedList ();
        _doc.HeadElement.WriteAttribute (DOC_TAG_CONVERTED, str);
      }

      /// <summary>
      /// Checks for a child carrying the other document's class tag (EleTag), not the tag of its
      /// current element.
      /// </summary>
      protected bool DoesChildExist ([NotNull]XactDoc doc)
      {
        var tag = doc.EleTag;
        return ReadXMLElement (tag) != null;
      }

      protected bool HasChildren ()
      {
        return _ele.FirstChild != null;
      }

      /// <summary>
      /// Both instances must share a document so that element positions can be compared.
      /// </summary>
      protected int GetChildPos ([NotNull]XactDoc xactDoc)
      {
        if (xactDoc._doc != _doc)
        {
          throw new Exception ("Documents differ in XactDoc.GetChildPos");
        }

        return _ele.GetChildPos (xactDoc._ele);
      }

      /// <summary>
      /// Looks up an element by ID anywhere in the document and binds doc to it as a view.
      /// </summary>
      public bool GetDocFromID ([NotNull]string id, [NotNull]XactDoc doc)
      {
        var ele = _doc.GetElementFromIDTag (id);
        if (ele == null)
        {
          return false;
        }

        AssignRef (doc, ele);
        return true;
      }

      public string GetAttrFromID ([NotNull]string id, XMLTag tag)
      {
        var ele = _doc.GetElementFromIDTag (id);
        return ele == null ? null : ele.GetAttributeValue (tag);
      }

      public bool IDExists ([NotNull]string id)
      {
        var ele = _doc.GetElementFromIDTag (id);
        return ele != null;
      }

      /// <summary>
      /// I can't figure out how to properly release the local cache when using
      /// page swapping, so this is a hack to force the userdata to its owner document
      /// </summary>
      public void ResyncToHeadElement()
      {
        // Rebinds to the head element and lets a subclass drop its cached sub-elements.
        _ele = _doc.HeadElement;
        DestroySubElements();
      }

      protected int CountElementsWithID ()
      {
        return _doc.CountElementsWithID ();
      }

      /// <summary>
      /// A numAncestors of 1 gives the parent and 2 gives the grandparent; values below 1 behave
      /// like 1. Returns false when the chain runs out. Example: for root/A/B viewed at B,
      /// numAncestors 2 gives root and 3 gives false.
      /// </summary>
      protected bool GetParent ([NotNull]XactDoc parent, int numAncestors)
      {
        var ele = _ele.Parent;
        for (var x = 1; x < numAncestors; x++)
        {
          if (ele == null)
          {
            return false;
          }
          ele = ele.Parent;
        }

        if (ele != null)
        {
          AssignRef (parent, ele);
          return true;
        }

        return false;
      }

      protected bool GetParent ([NotNull]XactDoc parent)
      {
        var ele = _ele.Parent;
        if (ele != null)
        {
          AssignRef (parent, ele);
          return true;
        }

        return false;
      }

      /// <summary>
      /// Always succeeds: binds topParent to the head element of the shared document.
      /// </summary>
      protected bool GetTopParent ([NotNull]XactDoc topParent)
      {
        var ele = _doc.HeadElement;
        AssignRef(topParent, ele);
        return true;
      }

      protected bool GetFirstChild ([NotNull]XactDoc xactDoc)
      {
        var ele = _ele.FirstChild;
        if (ele != null)
        {
          AssignRef (xactDoc, ele);
          return true;
        }

        return false;
      }

      protected bool GetLastChild ([NotNull]XactDoc xactDoc)
      {
        var ele = _ele.LastChild;
        if (ele != null)
        {
          AssignRef (xactDoc, ele);
          return true;
        }

        return false;
      }

      protected bool GetNextChild ([NotNull]XactDoc xactDoc, [NotNull]XactDoc nextDoc)
      {
        var ele = xactDoc._ele.NextSib;
        if (ele != null)
        {
          AssignRef (nextDoc, ele);
          return true;
        }

        return false;
      }

      protected bool GetPrevChild ([NotNull]XactDoc xactDoc, [NotNull]XactDoc prevDoc)
      {
        var ele = xactDoc._ele.PrevSib;
        if (ele != null)
        {
          AssignRef (prevDoc, ele);
          return true;
        }

        return false;
      }

      /// <summary>
      /// n is a zero-based position among all children.
      /// </summary>
      protected bool GetNthChild (int n, [NotNull]XactDoc xactDoc)
      {
        var ele = _ele.GetNthChild (n);
        if (ele == null)
        {
          return false;
        }

        AssignRef (xactDoc, ele);
        return true;
      }

      protected int GetChildCount ()
      {
        var ele = _ele.FirstChild;
        var count = 0;
        while (ele != null)
        {
          count++;
          ele = ele.NextSib;
        }
        return count;
      }

      /// <summary>
      /// Counts every descendant, not only the direct children. Example: two children that each
      /// have one child give 4. One scratch instance is rebound for each child.
      /// </summary>
      protected int GetChildCountRecursive()
      {
        var child = new XactDoc();
        var ele = _ele.FirstChild;
        var count = 0;
        while (ele != null)
        {
          AssignRef(child, ele);
          count += (child.GetChildCountRecursive() + 1);
          
          ele = ele.NextSib;
        }

        return count;
      }

      protected bool GetFirstChildCheckTag ([NotNull]XactDoc xactDoc)
      {
        return GetFirstChildCheckTag(xactDoc, xactDoc.EleTag);
      }

      /// <summary>
      /// Scans the siblings from the first child and compares only the tag.
      /// </summary>
      protected bool GetFirstChildCheckTag([NotNull]XactDoc xactDoc, XMLTag tag)
      {
        for (var ele = _ele.FirstChild; ele != null; ele = ele.NextSib)
        {
          if (ele.Tag == tag)
          {
            AssignRef (xactDoc, ele);
            return true;
          }
        }

        return false;
      }

      protected bool GetLastChildCheckTag ([NotNull]XactDoc xactDoc)
      {
        var tag = xactDoc.EleTag;
        for (var ele = _ele.LastChild; ele != null; ele = ele.PrevSib)
        {
          if (ele.Tag == tag)
          {
            AssignRef (xactDoc, ele);
            return true;
          }
        }

        return false;
      }

      /// <summary>
      /// Uses the tag of nextDoc's class (EleTag), so nextDoc must be of the type being sought.
      /// </summary>
      protected bool GetNextChildCheckTag(
          [NotNull]XactDoc xactDoc, 
          [NotNull]XactDoc nextDoc)
      {
        return GetNextChildCheckTag (xactDoc, nextDoc, nextDoc.EleTag);
      }

      protected bool GetNextChildCheckTag([NotNull]XactDoc xactDoc, [NotNull]XactDoc nextDoc, XMLTag tag)
      {
        for (var ele = xactDoc._ele.NextSib; ele != null; ele = ele.NextSib)
        {
          if (ele.Tag != tag) continue;

          AssignRef (nextDoc, ele);
          return true;
        }

        return false;
      }

      protected bool GetPrevChildCheckTag([NotNull]XactDoc xactDoc, [NotNull]XactDoc prevDoc)
      {
        var tag = prevDoc.EleTag;
        for (var ele = xactDoc._ele.PrevSib; ele != null; ele = ele.PrevSib)
        {
          if (ele.Tag != tag)
          {
            continue;
          }

          AssignRef (prevDoc, ele);
          return true;
        }

        return false;
      }

      protected bool GetNthChildCheckTag(int n, [NotNull]XactDoc xactDoc)
      {
        return GetNthChildCheckTag (n, xactDoc, xactDoc.EleTag);
      }

      /// <summary>
      /// n counts only children that have the tag. Example: for children A, B, A, A, tag A and n 1,
      /// the third child is bound.
      /// </summary>
      protected bool GetNthChildCheckTag(int n, [NotNull]XactDoc xactDoc, XMLTag tag)
      {
        var ele = _ele.FirstChild;
        var count = 0;
        while (ele != null)
        {
          if (ele.Tag == tag)
          {
            if (count == n)
            {
              AssignRef (xactDoc, ele);
              return true;
            }
            count++;
          }
          ele = ele.NextSib;
        }

        return false;
      }

      protected int GetChildCountCheckTag(XMLTag tag)
      {
        var ele = _ele.FirstChild;
        var count = 0;
        while (ele != null)
        {
          if (ele.Tag == tag)
          {
            count++;
          }
          ele = ele.NextSib;
        }
        return count;
      }

      /// <summary>
      /// Finds the first child that has xactDoc's class tag and whose attribute equals attr
      /// exactly.
      /// </summary>
      public bool GetChildWithAttribute(XMLTag attributeTag, string attr, [NotNull]XactDoc xactDoc)
      {
        var tag = xactDoc.EleTag;
        for (var ele = _ele.FirstChild; ele != null; ele = ele.NextSib)
        {
          if (ele.Tag != tag || ele.GetAttributeValue(attributeTag) != attr) continue;

          AssignRef(xactDoc, ele);
          return true;
        }

        return false;
      }

      /// <summary>
      /// Moves xactDoc to its own next sibling in place, for loops that reuse a single instance.
      /// </summary>
      protected bool FillNextChild ([NotNull]XactDoc xactDoc)
      {
        var ele = xactDoc._ele.NextSib;
        if (ele != null)
        {
          AssignRef (xactDoc, ele);
          return true;
        }

        return false;
      }

      public static Element FindXMLChildElement ([NotNull]Element parent, [NotNull]string name)
      {
        var tag = XMLTagStrings.GetTag (name);
        return FindXMLChildElement (parent, tag);
      }

      public static Element FindXMLChildElement ([NotNull]Element parent, XMLTag tag)
      {
        for (var ele = parent.FirstChild; ele != null; ele = ele.NextSib)
        {
          if (ele.Tag == tag)
          {
            return ele;
          }
        }
        return null;
      }

      public static Element FindXMLChildElement (
          [NotNull]Element parent,
          [NotNull]string name,
          string type)
      {
        var tag = XMLTagStrings.GetTag (name);
        return FindXMLChildElement (parent, tag, type);
      }

      /// <summary>
      /// With no type given, returns the first child with the tag; otherwise the first child with
      /// both the tag and a matching type attribute.
      /// </summary>
      public static Element FindXMLChildElement (
          [NotNull]Element parent,
          XMLTag tag,
          string type)
      {
        for (var ele = parent.FirstChild; ele != null; ele = ele.NextSib)
        {
          if (ele.Tag != tag)
          {
            continue;
          }

          if (string.IsNullOrEmpty (type))
          {
            return ele;
          }
          // else we have a typename, and we have to go off
          // and find one that has the right attribute.

          if (ele.GetAttributeValue (ATTR_TYPE) == type)
          {
            return ele;
          }
        }
        return null;
      }

      protected Element ReadXMLElement (XMLTag tag)
      {
        return FindXMLChildElement (_ele, tag);
      }

      /// <summary>
      /// Copies a string attribute from one document to another, possibly under a different tag.
      /// </summary>
      public static void CopyValueBetweenDocs (
          [NotNull]XactDoc copyDocFrom,
          XMLTag attributeToCopy,
          [NotNull]XactDoc pasteDocTo,
          XMLTag attributeToPaste)
      {
        pasteDocTo.Write (attributeToPaste, copyDocFrom.ReadString (attributeToCopy));
      }

      /// <summary>
      /// Adds a deep copy of xactDoc as the last child. An element already in this document is
      /// rejected, and one attached to a parent elsewhere is first copied into its own document.
      /// Its attachments are merged into this index, possibly under new IDs, and xactDoc is rebound
      /// to the inserted copy.
      /// </summary>
      protected void AppendChild ([NotNull]XactDoc xactDoc)
      {
        if (_doc == xactDoc._doc)
        {
          throw new Exception ("Document already attached in XactDoc.AppendChild");
        }

        if (xactDoc._ele.Parent != null)
        {
          xactDoc = new XactDoc (xactDoc);
        }

        // The merge must happen before the element is copied, because it rewrites the extFile_
        // attributes in xactDoc whose IDs clash with this index.
        CombineExtFilesFromDoc (xactDoc);
        var newEle = _doc.CopyElement (xactDoc._ele, true);
        _ele.AppendChild (newEle);
        AssignRef (xactDoc, newEle);
      }

      /// <summary>
      /// beforeXactDoc must be a child in this document. The same copy, merge and rebind steps as
      /// in AppendChild apply.
      /// </summary>
      protected void AddChildBefore ([NotNull]XactDoc beforeXactDoc, [NotNull]XactDoc xactDoc)
      {
        if (beforeXactDoc._doc != _doc)
        {
          throw new Exception ("Documents differ in XactDoc.AddChildBefore");
        }

        if (_doc == xactDoc._doc)
        {
          throw new Exception ("Document already attached in XactDoc.AddChildBefore");
        }

        if (xactDoc._ele.Parent != null)
        {
          xactDoc = new XactDoc (xactDoc);
        }

        CombineExtFilesFromDoc (xactDoc);
        var newEle = _doc.CopyElement (xactDoc._ele, true);
        _ele.InsertChild (beforeXactDoc._ele, newEle);
        AssignRef (xactDoc, newEle);
      }

      /// <summary>
      /// Inserts right after afterXactDoc, or appends when afterXactDoc is the last child.
      /// </summary>
      protected void AddChildAfter([NotNull]XactDoc afterXactDoc, [NotNull]XactDoc xactDoc)
      {
        if (afterXactDoc._doc != _doc)
        {
          throw new Exception("Documents differ in XactDoc.AddChildAfter");
        }

        if (_doc == xactDoc._doc)
        {
          throw new Exception("Document already attached in XactDoc.AddChildAfter");
        }

        if (xactDoc._ele.Parent != null)
        {
          xactDoc = new XactDoc(xactDoc);
        }

        CombineExtFilesFromDoc(xactDoc);
        var newEle = _doc.CopyElement(xactDoc._ele, true);

        if (afterXactDoc._ele.NextSib != null)
        {
          _ele.InsertChild(afterXactDoc._ele.NextSib, newEle);
          AssignRef(xactDoc, newEle);
        }
        else
        {
          _ele.AppendChild(newEle);
          AssignRef(xactDoc, newEle);
        }
      }

      /// <summary>
      /// Passing null to InsertChild puts the copy before the first child.
      /// </summary>
      protected void AddChildAtFront([NotNull]XactDoc xactDoc)
      {
        if (_doc == xactDoc._doc)
        {
          throw new Exception("Document already attached in XactDoc.AddChildBefore");
        }

        if (xactDoc._ele.Parent != null)
        {
          xactDoc = new XactDoc(xactDoc);
        }

        CombineExtFilesFromDoc(xactDoc);
        var newEle = _doc.CopyElement(xactDoc._ele, true);
        _ele.InsertChild(null, newEle);
        AssignRef(xactDoc, newEle);
      }

      /// <summary>
      /// A null child is ignored. Attachment references anywhere in the child's subtree are
      /// released first. With externalPath, attachments that get deleted also lose their file in
      /// that folder.
      /// </summary>
      protected void RemoveChild(XactDoc xactDoc, string externalPath = null)
      {
        if (xactDoc == null)
        {
          return;
        }

        if (_doc != xactDoc._doc)
        {
          throw new Exception ("Documents differ in XactDoc.RemoveChild");
        }

        RemoveExternalReferences (this, xactDoc._ele, externalPath);
        _ele.RemoveChild (xactDoc._ele);
      }

      /// <summary>
      /// Removes the first child until none is left, releasing each child's attachment references.
      /// </summary>
      protected void RemoveAllChildren()
      {
        for (;;)
        {
          var ele = _ele.FirstChild;
          if (ele == null)
          {
            break;
          }

          RemoveExternalReferences (this, ele);
          _ele.RemoveChild (ele);
        }
      }

      protected void RemoveChildrenCheckTag(XMLTag tag)
      {
        // The next sibling is read before a removal, so the walk continues past the removed
        // element.
        var nextChild = _ele.FirstChild;
        while (nextChild != null)
        {
          var childDoc = nextChild;
          nextChild = nextChild.NextSib;
          if (childDoc.Tag == tag)
          {
            // Like RemoveChild, this releases attachment references held by the removed
            // children.
            RemoveExternalReferences(this, childDoc);
            _ele.RemoveChild(childDoc);
          }
        }
      }

      /// <summary>
      /// Detaches this element from its parent after releasing its attachments. With
      /// cleanEmptyAncestors, ancestors left without children are removed going upward, but a
      /// direct child of the head element is always kept. Example: for head/A/B/self, removing self
      /// empties B, so B is removed; if A is then empty it stays, because its parent is the head.
      /// The instance still refers to the removed element.
      /// </summary>
      protected void RemoveSelf (bool cleanEmptyAncestors)
      {
        var parent = _ele.Parent;
        if (parent != null)
        {
          RemoveExternalReferences (this, _ele);
          parent.RemoveChild (_ele);
          if (cleanEmptyAncestors)
          {
            while (parent.FirstChild == null)
            {
              var grandparent = parent.Parent;
              if (grandparent == null || grandparent.Parent == null)
              {
                break;
              }
              grandparent.RemoveChild (parent);
              parent = grandparent;
            }
          }
        }
      }

      /// <summary>
      /// Works depth-first: children are cleaned first, so a parent emptied by its children's
      /// removal is removed as well. An element is empty when it has no value, no children and no
      /// attributes; having no attributes also means it holds no attachment reference.
      /// </summary>
      private static void RemoveEmpties ([NotNull]Element ele)
      {
        var child = ele.FirstChild;
        if (child != null)
        {
          Element nextChild;
          for (; child != null; child = nextChild)
          {
            nextChild = child.NextSib;
            RemoveEmpties (child);
          }
        }

        if (ele.Value == null && ele.FirstChild == null && !ele.HasAttributes())
        {
          var parent = ele.Parent;
          if (parent != null)
          {
            parent.RemoveChild (ele);
          }
        }
      }

      /// <summary>
      /// Cleans the descendants only; this element stays even if it ends up empty.
      /// </summary>
      public void RemoveEmpties()
      {
        DestroySubElements();
        var child = _ele.FirstChild;
        if(child != null)
        {
          Element nextChild;
          for (; child != null; child = nextChild)
          {
            nextChild = child.NextSib;
            RemoveEmpties (child);
          }
        }
      }

      /// <summary>
      /// Sorts the attributes of the head element, whichever element this instance views.
      /// </summary>
      public void SortAttributes()
      {
        _doc.HeadElement.SortAttributes();
      }

      public void SortElementsAndAttributes()
      {
        _ele.SortElementsAndAttributes();
      }

      public void SortElementsByAttributeValue([NotNull] string attribName, bool numeric, bool ascending)
      {
        _ele.SortElementsByAttributeValue(attribName, numeric, ascending);
      }

      public void MoveToFront ()
      {
        _ele.MoveToFront ();
      }

      public void MoveToPrev()
      {
        _ele.MoveToPrev();
      }

      public void MoveToNext ()
      {
        _ele.MoveToNext ();
      }

      /// <summary>
      /// pos is cast to int for the element API.
      /// </summary>
      public void MoveToNth(uint pos)
      {
        _ele.MoveToNth((int)pos);
      }

      public void MoveBefore ([NotNull]XactDoc peer)
      {
        _ele.MoveBefore (peer._ele);
      }

      public void MoveAfter ([NotNull]XactDoc peer)
      {
        _ele.MoveAfter (peer._ele);
      }

      protected static void SwapChildrenPositions ([NotNull]XactDoc doc1, [NotNull]XactDoc doc2)
      {
        Element.SwapChildrenPositions (doc1._ele, doc2._ele);
      }

      /// <summary>
      /// Moves this element among its siblings to the first spot where the sibling's value for tag
      /// compares ordinally greater than or equal to its own, or to the end if there is none.
      /// Example: with siblings holding "b" and "d", an element with "c" ends up between them.
      /// Nothing moves when this element lacks the attribute or has no parent.
      /// </summary>
      protected void ResortPositionFromStringAttribute (XMLTag tag)
      {
        string rescrStr;
        if (!ReadString(tag, out rescrStr))
        {
          return;
        }

        var parent = _ele.Parent;
        if (parent == null)
        {
          return;
        }

        parent.DetachChild (_ele);
        for (var sib = parent.FirstChild; sib != null; sib = sib.NextSib)
        {
          var sibStr = sib.GetStringAttribute (tag);
          if (string.CompareOrdinal (rescrStr, sibStr) <= 0)
          {
            parent.InsertChild (sib, _ele);
            return;
          }
        }

        parent.AppendChild (_ele);
      }

      protected bool AttributeExists (XMLTag tag)
      {
        return _ele.FindAttributeName(tag);
      }

      protected void RemoveAttribute (XMLTag tag)
      {
        _ele.RemoveAttribute (tag);
      }

      /// <summary>
      /// Returns the tags in the element's attribute order; the values are read and discarded.
      /// </summary>
      protected XMLTag [] GetAttributes()
      {
        var numAttributes = _ele.GetAttributeCount();
        var rVal = new XMLTag[numAttributes];

        XMLTag tag;
        string val;
        for (var x = 0; x < numAttributes; x++)
        {
          _ele.GetAttribute(x, out tag, out val);
          rVal[x] = tag;
        }

        return rVal;
      }

      protected bool IsAttributeEqualTo (XMLTag tag, byte [] value)
      {
        return _ele.IsAttributeEqualTo (tag, value);
      }

      protected bool ReadBool (XMLTag tag)
      {
        return _ele.GetBoolAttribute (tag);
      }

      protected bool ReadBool(XMLTag tag, out bool retVal)
      {
        return _ele.GetBoolAttribute (tag, out retVal);
      }

      protected void Write (XMLTag tag, bool val)
      {
        _ele.WriteAttribute (tag, val);
      }

      protected void WriteEmptyIsSig (XMLTag tag, bool val)
      {
        _ele.WriteAttributeEmptyIsSig (tag, val);
      }

      /// <summary>
      /// Null when the attribute is absent or when bool.TryParse does not accept it as true or
      /// false.
      /// </summary>
      protected bool? ReadNullableBool(XMLTag tag)
      {
        string str;
        if (!ReadString(tag, out str))
        {
          return null;
        }

        bool result;
        return !bool.TryParse(str, out result)
          ? null : (bool?)result;
      }

      /// <summary>
      /// Uses the element's bool parser instead of bool.TryParse, so the accepted spellings are
      /// those of GetBoolAttribute.
      /// </summary>
      protected bool? ReadNullableBoolValue(XMLTag tag)
      {
        bool result;
        if (!ReadBool(tag, out result))
        {
          return null;
        }

        return result;
      }

      /// <summary>
      /// Writes "True" or "False" in the invariant culture, or null for a null value, which
      /// ReadNullableBool reads back.
      /// </summary>
      protected void Write(XMLTag tag, bool? val)
      {
        string str = null;

        if(val != null)
        {
          str = ((bool) val).ToString(CultureInfo.InvariantCulture);
        }

        Write(tag, str);
      }

      /// <summary>
      /// Null removes the attribute; any value goes through WriteEmptyIsSig.
      /// </summary>
      protected void WriteNullBool(XMLTag tag, bool? val)
      {
        if (val == null)
        {
          RemoveAttribute(tag);
          return;
        }
        WriteEmptyIsSig(tag, (bool)val);
      }

      protected byte ReadByte (XMLTag tag)
      {
        return _ele.GetByteAttribute (tag);
      }

      protected bool ReadByte (XMLTag tag, out byte retVal)
      {
        return _ele.GetByteAttribute (tag, out retVal);
      }

      protected void Write (XMLTag tag, byte val)
      {
        _ele.WriteAttribute (tag, val);
      }

      protected void WriteEmptyIsSig (XMLTag tag, byte val)
      {
        _ele.WriteAttributeEmptyIsSig (tag, val);
      }

      protected sbyte ReadSByte (XMLTag tag)
      {
        return _ele.GetSByteAttribute (tag);
      }

      protected bool ReadSByte (XMLTag tag, out sbyte retVal)
      {
        return _ele.GetSByteAttribute (tag, out retVal);
      }

      protected void Write (XMLTag tag, sbyte val)
      {
        _ele.WriteAttribute (tag, val);
      }

      protected void WriteEmptyIsSig (XMLTag tag, sbyte val)
      {
        _ele.WriteAttributeEmptyIsSig (tag, val);
      }

      protected short ReadShort (XMLTag tag)
      {
        return _ele.GetShortAttribute (tag);
      }

      protected bool ReadShort (XMLTag tag, out short retVal)
      {
        return _ele.GetShortAttribute (tag, out retVal);
      }

      protected void Write (XMLTag tag, short val)
      {
        _ele.WriteAttribute (tag, val);
      }

      protected void WriteEmptyIsSig (XMLTag tag, short val)
      {
        _ele.WriteAttributeEmptyIsSig (tag, val);
      }

      protected ushort ReadUShort (XMLTag tag)
      {
        return _ele.GetUShortAttribute (tag);
      }

      protected bool ReadUShort (XMLTag tag, out ushort retVal)
      {
        return _ele.GetUShortAttribute (tag, out retVal);
      }

      protected void Write (XMLTag tag, ushort val)
      {
        _ele.WriteAttribute (tag, val);
      }

      protected void WriteEmptyIsSig (XMLTag tag, ushort val)
      {
        _ele.WriteAttributeEmptyIsSig (tag, val);
      }

      protected int ReadInt(XMLTag tag)
      {
        return _ele.GetIntAttribute(tag);
      }

      protected bool ReadInt (XMLTag tag, out int retVal)
      {
        return _ele.GetIntAttribute(tag, out retVal);
      }

      protected void Write (XMLTag tag, int val)
      {
        _ele.WriteAttribute (tag, val);
      }

      protected void WriteEmptyIsSig (XMLTag tag, int val)
      {
        _ele.WriteAttributeEmptyIsSig (tag, val);
      }

      protected uint ReadUInt(XMLTag tag)
      {
        return _ele.GetUIntAttribute(tag);
      }

      protected bool ReadUInt (XMLTag tag, out uint retVal)
      {
        return _ele.GetUIntAttribute(tag, out retVal);
      }

      protected void Write (XMLTag tag, uint val)
      {
        _ele.WriteAttribute (tag, val);
      }

      protected void WriteEmptyIsSig (XMLTag tag, uint val)
      {
        _ele.WriteAttributeEmptyIsSig (tag, val);
      }

      protected long ReadLong (XMLTag tag)
      {
        return _ele.GetLongAttribute (tag);
      }

      protected bool ReadLong (XMLTag tag, out long retVal)
      {
        return _ele.GetLongAttribute (tag, out retVal);
      }

      /// <summary>
      /// The ID attribute holds the prefix and the value joined. Example: prefix "LI" with 42
      /// writes "LI42".
      /// </summary>
      protected void WriteIDAttribute (string prefix, string id)
      {
        Write (ATTR_ID, prefix + id);
      }

      /// <summary>
      /// Strips prefix.Length characters without checking that they match the prefix. An absent ID
      /// gives an empty string.
      /// </summary>
      protected string ReadIDAttributeString ([NotNull]string prefix)
      {
        var prefixedId = ReadString (ATTR_ID);
        return prefixedId.Length == 0 ? "" : prefixedId.Substring (prefix.Length);
      }

      protected void WriteIDAttribute(string prefix, int id)
      {
        Write (ATTR_ID, prefix + id);
      }

      protected void WriteIDAttribute(string prefix, long id)
      {
        Write (ATTR_ID, prefix + id);
      }

      /// <summary>
      /// Example: prefix "LI" with attribute "LI42" gives 42, and an absent attribute gives 0. A
      /// remainder that is not numeric makes Convert.ToInt32 throw.
      /// </summary>
      protected int ReadIDAttribute ([NotNull]string prefix)
      {
        var prefixedId = ReadString (ATTR_ID);
        return prefixedId.Length == 0 ? 0 : System.Convert.ToInt32 (prefixedId.Substring (prefix.Length));
      }

      protected long ReadIDAttributeAsLong ([NotNull]string prefix)
      {
        var prefixedId = ReadString (ATTR_ID);
        return prefixedId.Length == 0 ? 0 : System.Convert.ToInt64 (prefixedId.Substring (prefix.Length));
      }

      protected void Write (XMLTag tag, long val)
      {
        _ele.WriteAttribute (tag, val);
      }

      protected void WriteEmptyIsSig (XMLTag tag, long val)
      {
        _ele.WriteAttributeEmptyIsSig (tag, val);
      }

      protected ulong ReadULong (XMLTag tag)
      {
        return _ele.GetULongAttribute (tag);
      }

      protected bool ReadULong (XMLTag tag, out ulong retVal)
      {
        return _ele.GetULongAttribute (tag, out retVal);
      }

      protected void Write (XMLTag tag, ulong val)
      {
        _ele.WriteAttribute (tag, val);
      }

      protected void WriteEmptyIsSig (XMLTag tag, ulong val)
      {
        _ele.WriteAttributeEmptyIsSig (tag, val);
      }

      protected double ReadDouble(XMLTag tag)
      {
        return _ele.GetDoubleAttribute(tag);
      }

      protected bool ReadDouble(XMLTag tag, out double retVal)
      {
        return _ele.GetDoubleAttribute(tag, out retVal);
      }

      /// <summary>
      /// The localized variants go through the element's culture-aware parser and writer.
      /// </summary>
      protected double ReadDoubleLocalized(XMLTag tag)
      {
        return _ele.GetDoubleLocalizedAttribute(tag);
      }

      protected bool ReadDoubleLocalized(XMLTag tag, out double retVal)
      {
        return _ele.GetDoubleLocalizedAttribute(tag, out retVal);
      }

      protected void Write (XMLTag tag, double val)
      {
        _ele.WriteAttribute (tag, val);
      }

      protected void WriteEmptyIsSig (XMLTag tag, double val)
      {
        _ele.WriteAttributeEmptyIsSig (tag, val);
      }

      protected void WriteLocalized (XMLTag tag, double val)
      {
        _ele.WriteLocalizedAttribute (tag, val);
      }

      protected void WriteLocalizedEmptyIsSig (XMLTag tag, double val)
      {
        _ele.WriteLocalizedAttributeEmptyIsSig (tag, val);
      }

      protected void WriteUnrounded (XMLTag tag, double val)
      {
        _ele.WriteAttribute (tag, val);
      }

      protected void WriteEmptyUnroundedIsSig (XMLTag tag, double val)
      {
        _ele.WriteAttributeUnroundedEmptyIsSig (tag, val);
      }

      protected decimal ReadDecimal (XMLTag tag)
      {
        return _ele.GetDecimalAttribute (tag);
      }

      protected bool ReadDecimal (XMLTag tag, out decimal retVal)
      {
        return _ele.GetDecimalAttribute (tag, out retVal);
      }

      protected void Write (XMLTag tag, decimal val)
      {
        _ele.WriteAttribute (tag, val);
      }

      protected void WriteEmptyIsSig (XMLTag tag, decimal val)
      {
        _ele.WriteAttributeEmptyIsSig (tag, val);
      }

      [NotNull]
      protected string ReadString (XMLTag tag)
      {
        return _ele.GetStringAttribute (tag);
      }

      protected bool ReadString (XMLTag tag, [NotNull]out string retVal)
      {
        return _ele.GetStringAttribute (tag, out retVal);
      }

      protected void Write (XMLTag tag, string val)
      {
        _ele.WriteAttribute (tag, val);
      }

      protected void WriteEmptyIsSig (XMLTag tag, string val)
      {
        _ele.WriteAttributeEmptyIsSig (tag, val);
      }

      /// <summary>
      /// Looks for "&lt;base&gt;-&lt;culture&gt;" first, then for the plain base attribute.
      /// Example: base "desc" with culture "fr-CA" reads desc-fr-CA when present, and desc
      /// otherwise.
      /// </summary>
      protected string ReadCultureString([NotNull]string baseAttributeName, [CanBeNull]string culture)
      {
        if (!string.IsNullOrEmpty(culture))
        {
          var tag = XMLTagStrings.GetTag(string.Format("{0}-{1}", baseAttributeName, culture));
          if (AttributeExists(tag))
          {
            return ReadString(tag);
          }
        }

        return ReadString(XMLTagStrings.GetTag(baseAttributeName));
      }
      protected string ReadDateTimeString(XMLTag tag)
      {
        return _ele.GetStringAttribute(tag);
      }

      protected XWDateTime ReadGMTDateTime(XMLTag tag)
      {
        return _ele.GetGMTDateTimeAttribute(tag);
      }

      [NotNull]
      protected XWDateTime ReadDateTime (XMLTag tag)
      {
        return _ele.GetDateTimeAttribute (tag);
      }

      protected bool ReadDateTime (XMLTag tag, out XWDateTime retVal)
      {
        return _ele.GetDateTimeAttribute (tag, out retVal);
      }

      protected void WriteDirect(XMLTag tag, XWDateTime val)
      {
        _ele.WriteAttributeDirect(tag, val);
      }

      protected void Write (XMLTag tag, XWDateTime val)
      {
        _ele.WriteAttribute (tag, val);
      }

      protected void WriteEmptyIsSig (XMLTag tag, XWDateTime val)
      {
        _ele.WriteAttributeEmptyIsSig (tag, val);
      }

      [NotNull]
      protected XWDateTime ReadDate (XMLTag tag)
      {
        return _ele.GetDateAttribute (tag);
      }

      protected bool ReadDate (XMLTag tag, out XWDateTime retVal)
      {
        return _ele.GetDateAttribute (tag, out retVal);
      }

      protected void WriteDate (XMLTag tag, [NotNull]XWDateTime val)
      {
        _ele.WriteDateAttribute (tag, val);
      }

      protected void WriteDateEmptyIsSig(XMLTag tag, XWDateTime val)
      {
        _ele.WriteDateAttributeEmptyIsSig(tag, val);
      }

      [NotNull]
      protected XWDateTime ReadTime (XMLTag tag)
      {
        return _ele.GetTimeAttribute (tag);
      }

      protected bool ReadTime (XMLTag tag, out XWDateTime retVal)
      {
        return _ele.GetTimeAttribute (tag, out retVal);
      }

      protected void WriteTime (XMLTag tag, [NotNull]XWDateTime val)
      {
        _ele.WriteTimeAttribute (tag, val);
      }

      protected void WriteTimeEmptyIsSig (XMLTag tag, XWDateTime val)
      {
        _ele.WriteAttributeEmptyIsSig (tag, val);
      }

      protected byte [] ReadByteArrayFromHex (XMLTag tag)
      {
        return _ele.GetByteArrayFromHexAttribute (tag);
      }

      protected bool ReadByteArrayFromHex (XMLTag tag, out byte[] retVal)
      {
        return _ele.GetByteArrayFromHexAttribute (tag, out retVal);
      }

      protected void WriteByteArrayToHex (XMLTag tag, byte[] val)
      {
        _ele.WriteByteArrayToHexAttribute (tag, val);
      }

      /// <summary>
      /// Null when the attribute is absent or cannot be parsed.
      /// </summary>
      protected double? ReadNullableDouble(XMLTag attribute)
      {
        double result;
        if (!ReadDouble(attribute, out result))
        {
          return null;
        }

        return result;
      }

      /// <summary>
      /// Null removes the attribute instead of writing an empty value.
      /// </summary>
      protected void WriteNullableDouble(XMLTag attribute, double? val)
      {
        if (val == null)
        {
          RemoveAttribute(attribute);
          return;
        }

        WriteEmptyIsSig(attribute, (double)val);
      }

      protected IDRefList ReadIDRefList(XMLTag tag)
      {
        return _ele.GetIDRefListAttribute(tag);
      }

      protected bool ReadIDRefList(XMLTag tag, out IDRefList retVal)
      {
        return _ele.GetIDRefListAttribute(tag, out retVal);
      }

      protected void Write(XMLTag tag, IDRefList val)
      {
        _ele.WriteAttribute(tag, val);
      }

      protected void WriteEmptyIsSig(XMLTag tag, IDRefList val)
      {
        _ele.WriteAttributeEmptyIsSig(tag, val);
      }

      /// <summary>
      /// Stored as the two-letter code from CountryCode.
      /// </summary>
      protected CountryType ReadCountry(XMLTag tag)
      {
        return Jalterel.Core.Project.Busi.CountryCode.GetFromCode2(ReadString(tag));
      }

      protected void Write(XMLTag tag, CountryType country)
      {
        Write(tag, Jalterel.Core.Project.Busi.CountryCode.GetCode2(country));
      }

      /// <summary>
      /// Follows the attachment ID stored in the tag to its index entry and returns the bytes. They
      /// come from the zip storage, decoded when Adjusted, or, when externalPath is given, from the
      /// matching file inside that folder. Returns null when there is no index, no entry or no
      /// bytes.
      /// </summary>
      protected byte [] ReadByteArray (XMLTag tag, string externalPath = null)
      {
        var extFiles = ExtFiles;
        if (extFiles != null)
        {
          var extID = ReadString(tag);

          var extFileDoc = new ExtFileDoc ();
          if (extFiles._extFilesDoc.Get (extID, extFileDoc))
          {
            var fileName = extFileDoc.FileName;
            if (string.IsNullOrEmpty(externalPath))
            {
              byte[] retBArray;
              if (extFiles._extStorage.GetAttachment (fileName, out retBArray))
              {
                if (extFileDoc.Adjusted)
                {
                  retBArray = new DoubleZipProvider ().Undo (retBArray);
                }
                return retBArray;
              }
            }
            else
            {
              if (Directory.Exists(externalPath))
              {
                // Only a path that resolves inside externalPath is read.
                var expectedFilePath = GetPathInsideFolder(externalPath, fileName);
                if(expectedFilePath != null && File.Exists(expectedFilePath))
                {
                  return File.ReadAllBytes(expectedFilePath);
                }
              }
            }
          }
        }

        return null;
      }

      /// <summary>
      /// Returns an empty string, not null, when there is no index or no entry.
      /// </summary>
      protected string ReadXssFileName(XMLTag tag)
      {
        var extFiles = ExtFiles;
        if (extFiles != null)
        {
          var extID = ReadString(tag);

          var extFileDoc = new ExtFileDoc();
          if (extFiles._extFilesDoc.Get(extID, extFileDoc))
          {
            return extFileDoc.XSSFileName;
          }
        }

        return string.Empty;
      }

      /// <summary>
      /// Checks only the external folder. Without externalPath the answer is false, even when the
      /// zip holds the bytes.
      /// </summary>
      protected bool ExtFileExist(XMLTag tag, string externalPath)
      {
        var extFiles = ExtFiles;
        if (extFiles != null)
        {
          var extID = ReadString(tag);

          var extFileDoc = new ExtFileDoc();
          if (extFiles._extFilesDoc.Get(extID, extFileDoc))
          {
            var fileName = extFileDoc.FileName;
            {
              if (!string.IsNullOrEmpty(externalPath))
              {
                if (Directory.Exists(externalPath))
                {
                  var filePath = GetPathInsideFolder(externalPath, fileName);
                  if(filePath != null && File.Exists(filePath))
                  {
                    return true;
                  }
                }
              }
            }
          }
        }

        return false;
      }

      protected string GetExternalFileName(XMLTag tag)
      {
        var extFiles = ExtFiles;
        if (extFiles != null)
        {
          var extID = ReadString(tag);

          var extFileDoc = new ExtFileDoc();
          if (extFiles._extFilesDoc.Get(extID, extFileDoc))
          {
            return extFileDoc.FileName;
          }
        }

        return null;
      }

      /// <summary>
      /// Returns the raw tag value, possibly empty, whenever an index exists, without checking that
      /// the entry is present.
      /// </summary>
      [CanBeNull]
      protected string GetExternalFileID(XMLTag tag)
      {
        var extFiles = ExtFiles;
        if (extFiles != null)
        {
          var extID = ReadString(tag);

          return extID;
        }

        return null;
      }

      /// <summary>
      /// A null value releases the reference and then removes the attribute, so the tag is gone
      /// afterwards.
      /// </summary>
      private void WriteGraphic(XMLTag tag, string extension, byte[] val, string externalPath)
      {
        Write(tag, val, extension, true, null, externalPath);

        if (val == null)
        {
          RemoveAttribute(tag);
        }
      }

      protected void WriteGraphic(XMLTag tag, string externalPath, byte[] val)
      {
        WriteGraphic(tag,DOC_NAME_EXT_FILE_GRAPHIC,val, externalPath);
      }

      protected void WriteGraphicPNG(XMLTag tag, string externalPath, byte[] val)
      {
        WriteGraphic(tag, DOC_NAME_EXT_FILE_GRAPHIC_PNG, val, externalPath);
      }

      protected void Write (XMLTag tag, byte[] var, string extension, bool emptyIsSignificant)
      {
        Write (tag, var, extension, emptyIsSignificant, null, null);
      }

      /// <summary>
      /// Stores bytes as an attachment referenced from tag. Any previous reference in the tag is
      /// released first, which decrements or deletes the old entry. A new ID is allocated unless
      /// extID is given, the file name is derived from the ID, the tag receives the ID, and the
      /// bytes go into the storage or the external folder. Example: with no index and extension
      /// JPG, the ID is EXT plus a seconds count, say EXT123456, and the file name is 123456.JPG.
      /// </summary>
      protected void Write (XMLTag tag, byte[] var, string extension, bool emptyIsSignificant, [CanBeNull] string extID, string externalPath = null)
      {
        // NOTE: If the caller passes in a valid extID, it will attempt to allow reuse of the extID.
        // NOTE: The current code attempts to protect against reuse of IDs.  This is done to prevent reusing old IDs
        // NOTE: after those attachments have been stripped out.

        // Test if we already have a reference in this tag.  If so, remove the reference
        var oldExtID = ReadString (tag);
        if (oldExtID.Length > 0)
        {
          RemoveExternalReference (this, oldExtID, externalPath);
        }

        // Test for empty
        if ((var == null) || ((var.Length == 0) && !emptyIsSignificant))
        {
          // A null array, or an empty one that is not significant, leaves no attachment, and the
          // index is dropped if nothing else remains in it.
          DeallocateExtFileIfEmpty();
          return;
        }

        // Create a new reference

        // Generate the tag and filename
        var hasID = !string.IsNullOrEmpty(extID);
        var tmpExtID = hasID ? extID : GetNextAvailExtFileID();
        var fileName = GetNextAvailExtFilename(tmpExtID, extension);

        // Write the tag value
        Write (tag, tmpExtID);

        // Create the external file
        AddExtFile (tmpExtID, fileName, var, externalPath, hasID);
      }

      /// <summary>
      /// Releases the referenced entry; the attribute itself stays in place.
      /// </summary>
      protected void RemoveXssFile(XMLTag tag)
      {
        // Test if we already have a reference in this tag.  If so, remove the reference
        var oldExtID = ReadString(tag);
        if (oldExtID.Length > 0)
        {
          RemoveExternalReference(this, oldExtID);
        }
      }

      protected void SetXssGraphic(XMLTag tag, string xssFileName)
      {
        SetXssFile(tag, xssFileName, DOC_NAME_EXT_FILE_GRAPHIC, ExtFileType.Image);
      }

      protected void SetXssGraphicPNG(XMLTag tag, string xssFileName)
      {
        SetXssFile(tag, xssFileName, DOC_NAME_EXT_FILE_GRAPHIC_PNG, ExtFileType.Image);
      }

      protected string GetXssGraphic(XMLTag tag, CreateAttachmentOptions createAttachmentOptions, Func<string> getNextId = null)
      {
        createAttachmentOptions.Extension = DOC_NAME_EXT_FILE_GRAPHIC;
        return GetXssFile(tag, createAttachmentOptions, ExtFileType.Image, getNextId);
      }

      protected string GetXssGraphicPNG(XMLTag tag, CreateAttachmentOptions createAttachmentOptions, Func<string> getNextId = null)
      {
        createAttachmentOptions.Extension = DOC_NAME_EXT_FILE_GRAPHIC_PNG;
        return GetXssFile(tag, createAttachmentOptions, ExtFileType.Image, getNextId);
      }

      /// <summary>
      /// An existing entry only has its XSS name and file type updated. The extension applies only
      /// when a new entry is created, with a fresh ID written into the tag.
      /// </summary>
      protected void SetXssFile(XMLTag tag,  string xssFileName, string extension, ExtFileType fileType)
      {
        // Test if we already have a reference in this tag.  If so, then fix the attributes
        var extFile = GetExistingExternalFile(tag);
        if (extFile != null)
        {
          extFile.XSSFileName = xssFileName;
          extFile.FileTypeEnum = fileType;
          return;
        }

        // Create a new reference

        // Generate the tag and filename
        var extID = GetNextAvailExtFileID();
        var fileName = GetNextAvailExtFilename(extID, extension);

        // Write the tag value
        Write(tag, extID);

        // Create the ext file
        AddExtFileInXss(extID, fileName, xssFileName, fileType);
      }

      // If an extfile already exists for the tag, then retrieve extFileDoc.  If it doesn't exist, then create one and return it.
      internal ExtFileDoc GetExtFileReferenceCreateIfNeeded(XMLTag tag, string extension, ExtFileType fileType)
      {
        var extFile = GetExistingExternalFile(tag);
        if (extFile != null)
          return extFile;
          
        var extFiles = ExtFiles;
        var extID = GetNextAvailExtFileID();
        var fileName = GetNextAvailExtFilename(extID, extension);
        
        // The tag receives the new ID before the index is created if it is missing. The entry is
        // flagged as XSS uploaded, with no XSS name yet.
        Write(tag, extID);

        // Create the ext file
        if(extFiles == null)
        {
          extFiles = new XactDocExtFiles(DoubleZip);
          ExtFiles = extFiles;
        }

        var newExtFile = new ExtFileDoc
        {

          ID = extID,
          FileName = fileName,
          FileType = GetFileType(fileName),
          IsXSSUploaded = true,
          FileTypeEnum = fileType
        };
        extFiles._extFilesDoc.Add(newExtFile);
        
        return newExtFile;
      }
      
      /// <summary>
      /// Returns the entry the tag points to, or null when the tag is empty, there is no index or
      /// the ID is unknown.
      /// </summary>
      internal ExtFileDoc GetExistingExternalFile(XMLTag tag)
      {
        var extID = ReadString(tag);
        var extFiles = ExtFiles;
        // Test if we already have a reference in this tag.  
        if(extID.Length > 0 && extFiles != null)
        {

          var extFileDoc = new ExtFileDoc();
          if (extFiles._extFilesDoc.Get(extID, extFileDoc))
          {
            return extFileDoc;
          }
        }
        else if (extID.Length > 0)
        {
          // We have an id here, but didn't actually have an extFiles reference.  Reset the ID attribute
          RemoveExternalReference(this, extID);
        }

        return null;
      }

      /// <summary>
      /// Makes sure an entry exists first, so calling this on an empty tag also creates one. When
      /// the ID already matches, nothing changes; otherwise the index chooses the new ID starting
      /// from the requested one.
      /// </summary>
      protected void ChangeExternalFileID(XMLTag tag, string extension, ExtFileType fileType, string extFileID)
      {
        var extFile = GetExtFileReferenceCreateIfNeeded(tag, extension, fileType);
        if (extFile.ID == extFileID)
          return;

        var extFiles = ExtFiles;
        var newId = extFiles._extFilesDoc.GetNextAvailID(extFileID);

        // The entry is replaced by a copy with the new ID, not renamed in place. The tag attribute
        // is updated to the new ID value.
        var newExtFile = new ExtFileDoc(extFile) {ID = newId};
        Write(tag, newId);
        extFiles._extFilesDoc.Remove(extFile, null);
        extFiles._extFilesDoc.Add(newExtFile);
      }
      
      /// <summary>
      /// Returns the existing XSS name when the tag already references an entry. Otherwise, and
      /// only when the options allow creation, it allocates an ID (from getNextId when given,
      /// falling back to the document's next ID if that returns null), derives the file name from
      /// the options' extension, writes the ID into the tag and adds an XSS entry whose name comes
      /// from the options.
      /// </summary>
      protected string GetXssFile(XMLTag tag, CreateAttachmentOptions createAttachmentOptions, ExtFileType fileType, Func<string> getNextId = null, bool doNotDataTransfer =false)
      {
        var extFile = GetExistingExternalFile(tag);
        if (extFile != null)
          return extFile.XSSFileName;

        if (!createAttachmentOptions.Create)
          return null;
        var externalExtID = getNextId == null ? GetNextAvailExtFileID() : getNextId();
        if (externalExtID == null)
          externalExtID = GetNextAvailExtFileID();
        var extID = externalExtID;

        var fileName = GetNextAvailExtFilename(extID, createAttachmentOptions.Extension);

        var xssFileName = createAttachmentOptions.GetAttachmentPath();

        // Write the tag value
        Write(tag, extID);

        // Create the ext file
        AddExtFileInXss(extID, fileName, xssFileName, fileType, doNotDataTransfer);

        return (xssFileName);
      }

      #region Public xml file write methods

      /// <summary>
      /// XML attachments are always kept, even when they are empty.
      /// </summary>
      protected void WriteXmlFile(XMLTag tag, byte[] val)
      {
        Write(tag, val, DOC_NAME_EXT_FILE_XML, true);
      }

      protected void WriteGraphic (XMLTag tag, byte[] val)
      {
        WriteGraphic(tag, null, val);
      }

      protected void WriteGraphicPNG(XMLTag tag, byte[] val)
      {
        WriteGraphicPNG(tag, null, val);
      }

      protected void WriteAttachment(XMLTag tag, byte[] val, string ext)
      {
        Write(tag, val, ext, true);
      }

      #endregion


      #region CDATA

      [NotNull]
      protected string ReadEditorText (XMLTag tag)
      {
        string retVal;
        ReadEditorText(tag, out retVal);
        return retVal;
      }

      /// <summary>
      /// Editor text lives in a child element named by tag. Older documents hold it as an attribute
      /// with the same tag; reading such a document moves the text into a child element and blanks
      /// the attribute, so the first read changes the document. Content that starts with a fixed
      /// two-byte signature and is at least nine bytes long is converted to RTF and written back
      /// before the value is returned.
      /// </summary>
      protected bool ReadEditorText (XMLTag tag, out string retVal)
      {
        var cDataEle = FindXMLChildElement (_ele, tag);
        if (cDataEle == null)
        {
          if (ReadString(tag, out retVal))
          {
            WriteEditorText(tag, retVal);
            Write(tag, "");
            return true;
          }

          retVal = "";
          return false;
        }
        // NOTE: The old style mle isn't being wrapped in a CDATA.
        // NOTE: Once we see it, we'll convert it to the new style mle
        var cDataBytes = cDataEle.RawByteArrayValue;
        if (cDataBytes != null && cDataBytes.Length >= 9 && cDataBytes[0] == 0xe9 && cDataBytes[1] == 0xeb)
        {
          var oldMleStr = cDataEle.GetOldStyleValue();
          oldMleStr = RtfConvert.MleAndHtmlToRtf(oldMleStr);
          WriteEditorText(tag, oldMleStr);
        }

        var val = cDataEle.Value;

        if (val == null)
        {
          retVal = "";
          return false;
        }

        retVal = val;
        return true;
      }

      /// <summary>
      /// Always keeps a child element, even for an empty value, and sets its plain value rather
      /// than CDATA.
      /// </summary>
      protected void WriteEditorTextEmptyIsSig (XMLTag tag, string val)
      {
        var cDataEle = FindXMLChildElement (_ele, tag);
        if (cDataEle == null)
        {
          cDataEle = _doc.CreateElement (tag);
          _ele.AppendChild (cDataEle);
        }

        cDataEle.Value = val;
      }

      /// <summary>
      /// An empty value removes the child element, and no element is created for one; other values
      /// are stored as CDATA.
      /// </summary>
      protected void WriteEditorText (XMLTag tag, [NotNull]string val)
      {
        var valIsEmpty = string.IsNullOrEmpty (val);
        var cDataEle = FindXMLChildElement (_ele, tag);
        if (cDataEle == null)
        {
          if (valIsEmpty)
          {
            return;
          }
          cDataEle = _doc.CreateElement (tag);
          _ele.AppendChild (cDataEle);
        }
        else if (valIsEmpty)
        {
          _ele.RemoveChild(cDataEle);
          return;
        }

        cDataEle.SetCDataValue (val);
      }

      /// <summary>
      /// An empty value leaves the element unchanged.
      /// </summary>
      protected void SetCDataValue ([NotNull]string val)
      {
        if (val.Length == 0)
        {
          return;
        }

        _ele.SetCDataValue (val);
      }

      protected string GetCDataValue()
      {
        return _ele.Value;
      }


      #endregion CDATA

      #region typed ele

      /// <summary>
      /// Writes the subclass's TypeName into the type attribute that the typed constructors and
      /// FindXMLChildElement match on.
      /// </summary>
      protected void WriteTypeName()
      {
        Write (ATTR_TYPE, TypeName); // virtual
      }

      protected string ReadTypeName()
      {
        return _ele.GetAttributeValue(ATTR_TYPE);
      }

      protected object ReadObject(XMLTag typeTag, XMLTag valueTag)
      {
        return _ele.GetObjectAttribute (typeTag, valueTag);
      }

      protected void Write(XMLTag typeTag, XMLTag valueTag, object val)
      {
        _ele.WriteAttribute (typeTag, valueTag, val);
      }

      /// <summary>
      /// Writes an external Element into this element.  If this element already has a child element
      /// with the same name, it will remove it before adding the new element.  You can safely delete
      /// the ele passed in without affecting this document.
      /// </summary>
      /// <param name="ele">Element to copy.</param>
      protected void Write (Element ele)
      {
        if (ele == null)
        {
          return;
        }

        // See if the element already exists
        var child = _ele.FirstChild;
        if (child != null)
        {
          do
          {
            // Matching is by element name. Only the first match is replaced, and the copy takes
            // its position.
            if (child.Name.Equals (ele.Name))
            {
              // Remove the existing one
              var nextSib = child.NextSib;
              _ele.RemoveChild(child);
              var newEle = _doc.CopyElement (ele, true);
              if (nextSib != null)
              {
                _ele.InsertChild (nextSib, newEle);
              }
              else
              {
                _ele.AppendChild (newEle);
              }
              return;
            }

            child = child.NextSib;
          } while (child != null);
        }

        var addEle = _doc.CopyElement (ele, true);
        _ele.AppendChild (addEle);
      }

      #endregion typed ele

      [NotNull]
      public List<double> ReadDoubleFromChildren(XMLTag tag)
      {
        return _ele.GetDoubleChildAttributes(tag);
      }

      #region CRC checking

      /// <summary>
      /// Read as an unsigned integer from XD_CRC on this element. The setter is private, so only
      /// the CRC code writes it.
      /// </summary>
      public uint WrittenCRC
      {
        get { return ReadUInt (DOC_TAG_XD_CRC); }
        private set { Write (DOC_TAG_XD_CRC, value); }
      }

      private void WipeWrittenCRC()
      {
        Write (DOC_TAG_XD_CRC, 0u);
      }

      /// <summary>
      /// Computes the CRC as if XD_CRC were 0 and then puts the stored value back, so computing it
      /// leaves the stored CRC as it was. Example: with 1234 stored, the attribute is set to 0, the
      /// CRC is taken, and 1234 is written back.
      /// </summary>
      public uint GetCRC ()
      {
        var xdCRC = WrittenCRC;
        WipeWrittenCRC ();

        var retVal = _oldStyleCRC ? _ele.GetOldCRC () : _ele.GetCRC ();

        WrittenCRC = xdCRC;

        return retVal;
      }

      /// <summary>
      /// True when the stored value equals a fresh computation over the same zeroed form that
      /// SetCRC used.
      /// </summary>
      public bool TestCRC ()
      {
        return WrittenCRC == GetCRC ();
      }

      /// <summary>
      /// Zeroes XD_CRC before hashing, so the value covers the same content that GetCRC later
      /// hashes.
      /// </summary>
      protected void SetCRC ()
      {
        WipeWrittenCRC ();
        var value = _oldStyleCRC ? _ele.GetOldCRC () : _ele.GetCRC ();
        WrittenCRC = value;
      }

      public bool CheckCRC
      {
        get { return _checkCRC; }
        set { _checkCRC = value; }
      }

      public bool OldStyleCRC
      {
        get { return _oldStyleCRC; }
        set { _oldStyleCRC = value; }
      }

      /// <summary>
      /// I don't know how else to do it.  Since I can't call a subclass's static function, I'll
      /// make the default Load implements call TestConvert, and in the meantime, provide a
      /// static function that disables TestConvert.  Static functions will use this to disable
      /// the call.
      /// </summary>
      public static bool BlockConversion { get; set; }
      #endregion CRC checking

      /// <summary>
      /// We need a GetOrderedCRC function that will ignore all attributes and reorder all elements
      /// </summary>
      /// <returns>CRC of the element and all children, excluding varying attributes and reordered elements</returns>
      public uint GetOrderedCRC ()
      {
        // With OldStyleCRC set, both ordered variants use the deprecated old routine.
        return _oldStyleCRC ? _ele.GetOrderedOldCRCDepricated() : _ele.GetOrderedCRC ();
      }

      public uint GetOrderedCRCDepricated ()
      {
        return _oldStyleCRC ? _ele.GetOrderedOldCRCDepricated () : _ele.GetOrderedCRCDepricated ();
      }

      /// <summary>
      /// CRC over only the listed attributes of this element.
      /// </summary>
      public uint GetAttributListCRC ([NotNull]List<XMLTag> attributeTags)
      {
        return _ele.GetAttributListCRC (attributeTags);
      }

      #region External file handling
      /// <summary>
      /// True only when an index exists and has been flagged as modified by a merge, a removal or a
      /// touch.
      /// </summary>
      public bool HasExternalFilesChanged()
      {
        var ext = ExtFiles;
        return (ext != null) && ext._modified;
      }

      /// <summary>
      /// An ID is bad when its number after the first three characters is below 10000, or when the
      /// file name without its extension contains a non-digit. Example: EXT09999 is bad; EXT12345
      /// with 12345.JPG is good; EXT12345 with photo.JPG is bad. IDs shorter than four characters
      /// skip the number check, and a suffix that is not numeric makes Convert.ToInt64 throw.
      /// </summary>
      private bool IsBadID (string id, string fileName)
      {
        // Must be numeric, and must be greater than 10000
        if (id.Length >= 4 && System.Convert.ToInt64 (id.Substring (3)) < 10000)
        {
          return true;
        }

        var shortFilename = System.IO.Path.GetFileNameWithoutExtension (fileName) ?? string.Empty;
        // Make sure filename is numeric
        for (int i = 0, e = shortFilename.Length; i < e; i++)
        {
          if (!char.IsNumber (shortFilename[i]))
          {
            return true;
          }
        }

        return false;
      }

      /// <summary>
      /// Bad IDs are collected first and touched afterwards, because touching adds and removes
      /// entries in the index that is being walked by position.
      /// </summary>
      public void ReattachBadExternalFiles()
      {
        if (ExtFiles == null)
        {
          return;
        }

        // Mark the document as externally modified so it will save.
        ExtFiles._modified = true;
        var extDoc = ExtFiles._extFilesDoc;
        var extFile = new ExtFileDoc ();
        var badIDStrings = new List<string>();
        for (int x = 0, cnt = extDoc.GetCount(); x < cnt; x++)
        {
          extDoc.Get (x, extFile);
          if (IsBadID (extFile.ID, extFile.FileName))
          {
            badIDStrings.Add (extFile.ID);
          }
        }

        foreach (var badID in badIDStrings)
        {
          TouchExternalFile (badID);
        }
      }

      /// <summary>
      /// Gives every entry a new ID and file name in the same way. The index is flagged as modified
      /// even when nothing moves.
      /// </summary>
      public void TouchAllExternalFiles()
      {
        if (ExtFiles == null)
        {
          return;
        }

        // Mark the document as externally modified so it will save.
        ExtFiles._modified = true;
        var extDoc = ExtFiles._extFilesDoc;
        var extFile = new ExtFileDoc ();
        var badIDStrings = new List<string>();
        for (int x = 0, cnt = extDoc.GetCount(); x < cnt; x++)
        {
          extDoc.Get (x, extFile);
          badIDStrings.Add (extFile.ID);
        }

        foreach (var badID in badIDStrings)
        {
          TouchExternalFile (badID);
        }
      }

      /// <summary>
      /// Moves one entry to a new ID: allocates a new ID and a file name that keeps the old
      /// extension, copies the bytes to the new name unless the file is XSS uploaded, releases the
      /// old reference, adds a copy of the entry under the new ID, and rewrites every extFile_
      /// attribute in the whole document from the old ID to the new one. Entries whose bytes are
      /// missing and that are not XSS uploaded are skipped.
      /// </summary>
      private void TouchExternalFile (string id)
      {
        var extDoc = ExtFiles._extFilesDoc;
        var extFile = new ExtFileDoc ();
        var extStorage = ExtFiles._extStorage;

        if (!extDoc.Get (id, extFile))
        {
          return;
        }

        var newExtFile = new ExtFileDoc (extFile);
        var fileName = extFile.FileName;
        if (!extFile.IsXSSUploaded)
        {
          if (extStorage == null || !extStorage.AttachmentExists(fileName))
          {
            return;
          }
        }

        var newID = GetNextAvailExtFileID();
        var newFilename = GetNextAvailExtFilename(newID, SysFile.GetFileExtWithOutLeadingPeriod(fileName));

        if (!extFile.IsXSSUploaded)
        {
          if (extStorage == null || !extStorage.CopyAttachment(fileName, extStorage, newFilename))
          {
            return;
          }
        }

        // Do the reference switching thing.
        RemoveExternalReference (this, id);

        newExtFile.ID = newID;
        newExtFile.FileName = newFilename;
        extDoc.Add (newExtFile);

        var topLevel = new XactDoc ();
        GetTopParent (topLevel);
        ReplaceExternalFileReferences (topLevel._ele, id, newID);
      }

      #region Clm8 and Clm9+ archiving
      /// <summary>
      /// Removes the prefix, so we have a consistent meta constant, EXT + id, which can be compared against tags
      /// </summary>
      [NotNull]
      public static string GetExtFilenameWithoutPrefix([NotNull] string filenameWithPrefix)
      {
        // Example: EXT12345 gives 12345.
        return filenameWithPrefix.Substring(DOC_NAME_EXT_FILE_PREFIX.Length);
      }

      public void SetArchiveForAllAttachments()
      {
        var extFiles = ExtFiles;
        extFiles?._extFilesDoc.SetArchiveForAllExtFiles(true);
      }

      public void UnsetArchiveForAllAttachments()
      {
         var extFiles = ExtFiles;
         extFiles?._extFilesDoc.SetArchiveForAllExtFiles(false);
      }

      /// <summary>
      /// An empty cutoff, or no index, does nothing.
      /// </summary>
      public void SetArchiveForAllAttachmentsBefore([NotNull]XWDateTime dt)
      {
        var extFiles = ExtFiles;
        if (extFiles == null || dt.IsEmpty)
          return;
        extFiles._extFilesDoc.SetArchiveForAllExtFilesBefore(dt);
      }

      /// <summary>
      /// The names are file names unless isID is set, in which case they are IDs.
      /// </summary>
      public void SetArchivedForExtFiles(List<string> extFilenames, bool isID = false)
      {
        var extFiles = ExtFiles;
        extFiles?._extFilesDoc.SetArchived(extFilenames, isID);
      }

      public void UnsetArchivedForExtFiles(List<string> extFilenames, bool isID = false)
      {
        var extFiles = ExtFiles;
        extFiles?._extFilesDoc.UnsetArchived(extFilenames, isID);
      }

      /// <summary>
      /// Returns null, not an empty list, when there is no index.
      /// </summary>
      public List<string> GetAllExtFilesFromCompressed()
      {
        var extFiles = ExtFiles;
        return extFiles?._extFilesDoc.GetAllExtFiles();
      }

      public bool GetExtFileIsArchived(string extFileID)
      {
        var extFiles = ExtFiles;
        if (extFiles != null)
        {
          var extFile = new ExtFileDoc();
          if (extFiles._extFilesDoc.Get(extFileID, extFile))
          {
            return extFile.Archived;
          }
        }
        return false;
      }

      public List<string> GetArchivedFileIDs()
      {
        var retVal = new List<string>();
        var extFiles = ExtFiles;
        if(extFiles!=null)
        {
          var extFile = new ExtFileDoc();
          if (extFiles._extFilesDoc.GetFirst(extFile))
          {
            do
            {
              if(extFile.Archived)
              {
                retVal.Add(extFile.ID);
              }
            }while(extFiles._extFilesDoc.GetNext(extFile, extFile));
          }
        }

        return retVal;
      }
      #endregion
      #endregion

      #region Clm9 handling
      /// <summary>
      /// Releases every attachment referenced in this element's subtree and removes those
      /// attributes.
      /// </summary>
      public void RemoveAllExternalReferences()
      {
        RemoveExternalReferences (this, _ele);
      }

      /// <summary>
      /// Drops the index once it holds no entries and the storage has no attachments, so an unused
      /// index is not saved.
      /// </summary>
      private void DeallocateExtFileIfEmpty()
      {
        var ext = ExtFiles;
        if ((ext != null) && (!ext._extStorage.HasAttachments) && (ext._extFilesDoc.GetCount() == 0))
        {
          ExtFiles = null;
        }
      }

      /// <summary>
      /// True only when the storage reports attachments and the index has entries; false when there
      /// is no index.
      /// </summary>
      public bool HasAttachments
      {
        get
        {
          var ext = ExtFiles;
          bool? hasAttachments;
          if (ext == null) hasAttachments = null;
          else hasAttachments = ext._extStorage?.HasAttachments;
          return (hasAttachments.HasValue ? hasAttachments.GetValueOrDefault() : false) && ext._extFilesDoc.GetCount() != 0;
        }
      }

      /// <summary>
      /// Example: ID EXT12345 with extension JPG gives 12345.JPG; with no extension it gives just
      /// 12345. An ID shorter than the three-character prefix makes Substring throw.
      /// </summary>
      [NotNull]
      private static string GetNextAvailExtFilename ([NotNull]string id, string extension)
      {
        // Take off the prefix and use the raw number
        var extFilename = id.Substring (DOC_NAME_EXT_FILE_PREFIX.Length);

        if (!string.IsNullOrEmpty (extension))
        {
          extFilename += ".";
          extFilename += extension;
        }

        return extFilename;
      }

      /// <summary>
      /// With no index yet, the ID is EXT followed by the seconds count of an XWDateTime built with
      /// true. Once an index exists, the index chooses the next ID.
      /// </summary>
      [NotNull]
      public string GetNextAvailExtFileID ()
      {
        var ext = ExtFiles;
        if (ext == null)
        {
          var xd = new XWDateTime(true);
          var numSecs = xd.GetNumSeconds ();
          return DOC_NAME_EXT_FILE_PREFIX + numSecs;
        }

        return ext._extFilesDoc.GetNextAvailID ();
      }

      /// <summary>
      /// Picks a starting ID at least one above the last entry's number. Example: a default of
      /// EXT5000 and a last entry of EXT5001 give EXT5002; a last entry of EXT4000 gives EXT5000.
      /// Suffixes that are not numeric fall back to the default.
      /// </summary>
      [NotNull]
      public string GetExtFileIDStartPoint()
      {
        var ext = ExtFiles;
        var defaultID = GetNextAvailExtFileID();
        if (ext == null)
        {
          return defaultID;
        }

        // At this point, we are going to see if the last child is close
        // if so, we'll see if we can reuse it
        var lastNode = new ExtFileDoc();
        if (ext._extFilesDoc.GetLastChild(lastNode))
        {
          var lastExtNode = lastNode.ID;
          if (defaultID.Length < 3 || lastExtNode.Length < 3)
          {
            return defaultID;
          }

          var defaultNumberStr = defaultID.Substring(3);
          var lastNumberStr = lastExtNode.Substring(3);

          uint defaultValue;
          uint lastValue;

          if (!uint.TryParse(defaultNumberStr, out defaultValue) || !uint.TryParse(lastNumberStr, out lastValue))
          {
            return defaultID;
          }

          lastValue++;

          if (lastValue > defaultValue) return string.Concat(DOC_NAME_EXT_FILE_PREFIX, lastValue);
        }

        return defaultID;
      }

      /// <summary>
      /// Both documents must have an index; the ID is chosen so that it is free in both.
      /// </summary>
      [NotNull]
      private static string GetNextAvailExtFileIDNotFoundInBoth([NotNull]XactDoc doc1, [NotNull]XactDoc doc2)
      {
        if ((doc1.ExtFiles == null || doc2.ExtFiles == null))
        {
          throw new Exception ("Null Pointer in XactDoc.GetNextExtFileIDNotFoundInBoth");
        }
        var extFiles1 = doc1.ExtFiles._extFilesDoc;
        var extFiles2 = doc2.ExtFiles._extFilesDoc;
        return ExtFilesDoc.GetNextAvailIDNotFoundInBoth(extFiles1, extFiles2);
      }

      /// <summary>
      /// Creates the index on demand and adds an entry. With externalPath, the entry is marked
      /// archived, also marked as using the path unless its ID was supplied, and the bytes are
      /// written to that folder. Otherwise the bytes go into the zip storage, double-zipped and
      /// flagged Adjusted when DoubleZip is set.
      /// </summary>
      private void AddExtFile([NotNull]string id, [NotNull]string fileName, byte[] bArray, string externalPath = null, bool isSet = false)
      {
        var ext = ExtFiles;
        if (ext == null)
        {
          ext = new XactDocExtFiles (DoubleZip);
          ExtFiles = ext;
        }

        var newExtFile = new ExtFileDoc
                         {
                             ID = id,
                             FileName = fileName,
                             FileType = GetFileType(fileName)
                         };

        var isStaging = !string.IsNullOrEmpty(externalPath);
        if (isStaging)
        {
          newExtFile.Archived = true;
          if(!isSet)
            newExtFile.IsUsePath = true;
        }

        ext._extFilesDoc.Add (newExtFile);

        if (isStaging)
        {
          AddPathFile(externalPath, bArray, fileName);
        }
        else
        {
          if (DoubleZip)
          {
            newExtFile.Adjusted = true;
            bArray = new DoubleZipProvider().Do(bArray);
          }

          ext._extStorage.AddAttachment (fileName, bArray);
        }
      }

      /// <summary>
      /// XSS entries carry no bytes here. Adjusted follows DoubleZip, so the localizing path undoes
      /// the fetched bytes for these entries.
      /// </summary>
      private void AddExtFileInXss([NotNull]string id, [NotNull]string fileName, [NotNull]string xssFileName, ExtFileType fileType, bool doNotDataTransfer =false)
      {
        var ext = ExtFiles;
        if (ext == null)
        {
          ext = new XactDocExtFiles(DoubleZip);
          ExtFiles = ext;
        }

        var newExtFile = new ExtFileDoc
                         {
                           ID = id,
                           FileName = fileName,
                           FileType = GetFileType (fileName),
                           XSSFileName = xssFileName,
                           IsXSSUploaded = true,
                           FileTypeEnum = fileType
                         };

        if(doNotDataTransfer)
        {
          newExtFile.DoNotDataTransfer = true;
        }
        if (DoubleZip)
        {
          newExtFile.Adjusted = true;
        }

        ext._extFilesDoc.Add(newExtFile);
      }

      /// <summary>
      /// Writes to a file inside externalPath, overwriting any existing file. Returns false when
      /// the folder is missing or the name resolves outside it.
      /// </summary>
      private bool AddPathFile(string externalPath, byte[] bArray, string fileName)
      {
        if(string.IsNullOrEmpty(externalPath))
        {
          return false;
        }

        if (Directory.Exists(externalPath))
        {
          var filePath = GetPathInsideFolder(externalPath, fileName);
          if (filePath == null)
          {
            return false;
          }

          using(FileStream fs = new FileStream(filePath, FileMode.Create))
          {
            fs.Write(bArray, 0, bArray.Length);
          }
          return true;
        }

        return false;
      }

      /// <summary>
      /// Resolves fileName under folder and returns the full path only when it stays inside folder,
      /// compared case-insensitively; otherwise it returns null. Example: folder C:\data with
      /// ..\x.jpg resolves to C:\x.jpg, which does not start with C:\data\, so the result is null.
      /// </summary>
      [CanBeNull]
      private static string GetPathInsideFolder(string folder, string fileName)
      {
        if (string.IsNullOrEmpty(fileName))
        {
          return null;
        }

        var basePath = Path.GetFullPath(folder);
        var fullPath = Path.GetFullPath(Path.Combine(basePath, fileName));
        var prefix = basePath.EndsWith(Path.DirectorySeparatorChar.ToString()) ? basePath : basePath + Path.DirectorySeparatorChar;
        return fullPath.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) ? fullPath : null;
      }

      /// <summary>
      /// Copies one entry from a peer index under the given ID. The bytes are copied under the same
      /// file name unless the entry is XSS uploaded. When the copy fails, no entry is added, and an
      /// index created just for this entry is removed again.
      /// </summary>
      private void AddExtFile([NotNull]string id, [NotNull]ExtFileDoc extFileDocOrig, [NotNull]XactDocExtFiles peerExtFiles)
      {
        var ext = ExtFiles;
        var justCreated = false;
        if (ext == null)
        {
          justCreated = true;
          ext = new XactDocExtFiles (DoubleZip);
          ExtFiles = ext;
        }

        var fileName = extFileDocOrig.FileName;
        bool res;
        if (extFileDocOrig.IsXSSUploaded)
        {
          res = true;
        }
        else
        {
          res = peerExtFiles._extStorage.CopyAttachment (fileName, ext._extStorage, fileName);
        }
        if (res)
        {
          var newExtFile = new ExtFileDoc(extFileDocOrig)
                           {
                               ID = id,
                               FileName = fileName,
                               FileType = GetFileType(fileName)
                           };

          ext._extFilesDoc.Add (newExtFile);
        }
        else if (justCreated)
        {
          ExtFiles = null;
        }
      }

      /// <summary>
      /// Maps the text after the first period to a MIME type; an unknown extension, or no period at
      /// all, gives an empty string. Example: 12345.jpeg gives image/jpeg, while a.b.png gives an
      /// empty string because the extension read is b.png.
      /// </summary>
      private static string GetFileType ([NotNull]string fileName)
      {
        var indexOfPeriod = fileName.IndexOf ('.');
        if (indexOfPeriod < 0)
        {
          return "";
        }

        var ext = fileName.Substring (indexOfPeriod + 1);
        switch (ext.ToUpper ())
        {
        case "JPEG":
        case "JPG":
        case "JPE":
        case "JFIF":
        case "PJPEG":
        case "PJP":
          return DOC_NAME_EXT_FILE_TYPE_JPG;
        case "GIF":
          return DOC_NAME_EXT_FILE_TYPE_GIF;
        case "PNG":
          return DOC_NAME_EXT_FILE_TYPE_PNG;
        default:
          return "";
        }
      }
      
      /// <summary>
      /// This will move all of the ext files from the insertion argument to this document
      /// </summary>
      /// <param name="xactDoc"></param>
      private void CombineExtFilesFromDoc([NotNull]XactDoc xactDoc)
      {
        var extFiles = xactDoc.ExtFiles;
        if (extFiles == null)
        {
          return;
        }

        // When this document has no index, it adopts the incoming index whole and the source loses
        // it.
        var extFiles2 = ExtFiles;
        if (extFiles2 == null)
        {
          ExtFiles = extFiles;
          ExtFiles._extStorage.DoubleZip = DoubleZip;
          extFiles._modified = true;
          xactDoc.ExtFiles = null;
          return;
        }
        // We don't want to overwrite IDs in extFiles2

        extFiles2._modified = true;

        var extDoc1 = extFiles._extFilesDoc; // new
        var extDoc2 = extFiles2._extFilesDoc; // original

        var extStorage1 = extFiles._extStorage; // new
        var extStorage2 = extFiles2._extStorage; // original

        var extFile = new ExtFileDoc ();
        for (int x = 0, cnt = extDoc1.GetCount (); x < cnt; x++)
        {
          extDoc1.Get (x, extFile);
          var id = extFile.ID;
          var newID = id;
          var tmpExtFile = new ExtFileDoc ();

          var lastExtFile = new ExtFileDoc ();
          extDoc2.GetLastChild(lastExtFile);

          // We will change the id anyway if it is actually a previous id that is no longer in the list
          var compareResult = CompareIDStrings (id, lastExtFile.ID);
          // An incoming ID is renamed when it equals the last ID here, or when it is lower and
          // already present here; higher IDs and unused lower ones are kept. Example: with EXT200
          // last here, an incoming EXT200, or an EXT150 that exists here, is renamed, while EXT300
          // or an unused EXT150 is kept. Renaming rewrites the attributes in the incoming tree.
          if ((compareResult == 0) || (compareResult < 0 && extDoc2.Get (id, tmpExtFile)))
          {
            // Do the reference switching thing.
            newID = GetNextAvailExtFileIDNotFoundInBoth (this, xactDoc);
            ReplaceExternalFileReferences (xactDoc._ele, id, newID);

            extFile.ID = newID;
          }

          var fileName = extFile.FileName;
          var newFileName = GetNextAvailExtFilename (newID, SysFile.GetFileExtWithOutLeadingPeriod(fileName));

          // The file name is always rebuilt from the final ID, so the bytes land under that name.
          // Entries whose bytes cannot be copied are not added.
          if (extFile.IsXSSUploaded || extStorage1.CopyAttachment(fileName, extStorage2, newFileName))
          {
            extFile.FileName = newFileName;
            extDoc2.Add (extFile);
          }
        }

        xactDoc.ExtFiles = null;
      }

      /// <summary>
      /// A longer string is greater; equal lengths fall back to String.Compare. Example: EXT100
      /// against EXT99 gives 1, and EXT150 against EXT200 gives a negative value.
      /// </summary>
      public static int CompareIDStrings(string a, string b)
      {
        if (a.Length == b.Length)
        {
          return String.Compare(a, b);
        }
        
        if (a.Length <= b.Length)
        {
          return -1;
        }

        return 1;
      }

      /// <summary>
      /// Recursively rewrites every attribute read with the extFile_ prefix whose value equals val.
      /// </summary>
      private static void ReplaceExternalFileReferences([NotNull]Element ele,
                                                        string val, [NotNull]string newVal)
      {
        var attributes = ele.GetAttributes("extFile_");
        foreach (var pair in attributes)
        {
          if (pair.Value != val) continue;

          ele.SetAttributeValue(pair.Tag, newVal);
        }

        for (var child = ele.FirstChild; child != null; child = child.NextSib)
        {
          ReplaceExternalFileReferences (child, val, newVal);
        }
      }

      /// <summary>
      /// Releases each referenced attachment in the subtree and removes the attribute. The walk
      /// stops once the index has been dropped, since nothing is left to release.
      /// </summary>
      private static void RemoveExternalReferences ([NotNull]XactDoc xactDoc, [NotNull]Element ele, string externalPath = null)
      {
        if (xactDoc.ExtFiles == null)
        {
          return;
        }
        var attributes = ele.GetAttributes ("extFile_");
        foreach (var pair in attributes)
        {
          RemoveExternalReference(xactDoc, pair.Value, externalPath);
          ele.RemoveAttribute(pair.Tag);
        }

        for (var child = ele.FirstChild; child != null; child = child.NextSib)
        {
          if (xactDoc.ExtFiles == null)
          {
            return;
          }
          RemoveExternalReferences(xactDoc, child, externalPath);
        }
      }

      /// <summary>
      /// Reference counted: with a RefCount above 1, the count is decremented and the entry kept.
      /// Otherwise the entry, its stored bytes and any file in externalPath are removed, and the
      /// index may be dropped.
      /// </summary>
      private static void RemoveExternalReference ([NotNull]XactDoc xactDoc, string refer, string externalPath = null)
      {
        var extFiles = xactDoc.ExtFiles;
        if (extFiles == null)
        {
          return;
        }

        var extData = new ExtFileDoc ();
        if (extFiles._extFilesDoc.Get (refer, extData))
        {
          var refCount = extData.RefCount;
          if (refCount > 1)
          {
            refCount--;
            extData.RefCount = refCount;
          }

          else
          {
            var fileName = extData.FileName;
            extFiles._extFilesDoc.Remove (extData, externalPath);
            extFiles._extStorage.RemoveAttachment (fileName);
            extFiles._modified = true;
            if (!string.IsNullOrEmpty(externalPath) && Directory.Exists(externalPath))
            {
              var filePath = GetPathInsideFolder(externalPath, fileName);
              if(filePath != null && File.Exists(filePath))
              {
                File.Delete(filePath);
              }
            }
            xactDoc.DeallocateExtFileIfEmpty();
          } // refCount iterator
        } // if extData exists
      }

      /// <summary>
      /// A whole document copied without exclusions takes a copy of the peer's storage and index. A
      /// partial copy adds only the entries referenced in the copied subtree.
      /// </summary>
      private void CloneExternalReferences ([NotNull]XactDoc peer, List<XMLTag> excludedTags)
      {
        var peerExtFiles = peer.ExtFiles;
        if (peerExtFiles == null)
        {
          return;
        }

        if (_ele == _doc.HeadElement && peer._ele == peer._doc.HeadElement && excludedTags == null)
        {
          var extFiles = new XactDocExtFiles (DoubleZip) { _extStorage = peerExtFiles._extStorage.MakeCopy () };
          extFiles._extFilesDoc.Assign (peer.ExtFiles._extFilesDoc);
          ExtFiles = extFiles;
          return;
        }

        CloneExternalReferences (peer, _ele, excludedTags);
      }

      /// <summary>
      /// Excluded tags are tested on children only; the starting element's own references are
      /// always cloned.
      /// </summary>
      private void CloneExternalReferences ([NotNull]XactDoc peer, [NotNull]Element ele, [CanBeNull]List<XMLTag> excludedTags)
      {
        var attributes = ele.GetAttributes ("extFile_");
        foreach (var pair in attributes)
        {
          CloneExternalReference(peer, pair.Value);
        }

        var child = ele.FirstChild;
        while(child != null)
        {
          if(excludedTags == null || !excludedTags.Contains(child.Tag))
          {
            CloneExternalReferences (peer, child, excludedTags);
          }
          child = child.NextSib;
        }
      }

      /// <summary>
      /// Switches every reference to an external file from one ID to another and marks that file as archived.
      /// </summary>
      public bool ResetExtFileReference(string from, string to)
      {
        var extFiles = ExtFiles;
        if (extFiles == null)
          return false;
        var extFileDoc = new ExtFileDoc();
        if (!extFiles._extFilesDoc.Get(from, extFileDoc))
          return false;
        var headElement = _doc.HeadElement;
        // Starts at the head element and follows its siblings, rewriting the references in each
        // tree.
        while (headElement != null)
        {
          ReplaceExternalFileReferences(headElement, @from, to);
          headElement = headElement.NextSib;
        }

        extFileDoc.ID = to;
        extFileDoc.Archived = true;
        extFiles._modified = true;

        return true;
      }
      
      private void CloneExternalReference ([NotNull]XactDoc peer, [NotNull]string refer)
      {
        var peerExtFiles = peer.ExtFiles;
        var extFileDoc = new ExtFileDoc ();

        if (peerExtFiles._extFilesDoc.Get (refer, extFileDoc))
        {
          AddExtFile (refer, extFileDoc, peerExtFiles);
        }
      }

      /// <summary>
      /// Lists every entry in index order as parallel lists of bytes, file names and IDs. XSS
      /// entries and entries without stored bytes appear with null bytes, and bytes are returned as
      /// stored, without undoing DoubleZip. The next entry is fetched into extLast before the
      /// current one is processed and is then copied over. Returns true when the index holds any
      /// entry.
      /// </summary>
      public bool GetAttachments (out List<byte[]> fileList, out List<string> fileNames, out List<string> ids)
      {
        fileList = new List<byte[]> ();
        fileNames = new List<string> ();
        ids = new List<string>();

        var topLevel = new XactDoc ();
        GetTopParent (topLevel);

        if (ExtFiles == null)
        {
          return false;
        }

        var extFilesDoc = ExtFiles._extFilesDoc;
        var extFile = new ExtFileDoc ();
        var extLast = new ExtFileDoc ();

        if (extFilesDoc.GetFirst (extFile))
        {
          bool gotNext;
          do
          {
            gotNext = ExtFiles._extFilesDoc.GetNext (extFile, extLast);

            var filename = extFile.FileName;
            byte[] bArray;
            if (!extFile.IsXSSUploaded && ExtFiles._extStorage.GetAttachment (filename, out bArray))
            {
              fileList.Add (bArray);
            }
            else
            {
              fileList.Add(null);
            }
            fileNames.Add (filename);
            ids.Add (extFile.ID);

            extFile.CloneReferenceFrom (extLast);
          } while (gotNext);
        }

        return fileList.Count > 0;
      }

      private List<Tuple<string, ExtFileType>> GetExtFilesOfTypes(List<Tuple<string, ExtFileType>> allowedTags, List<string> excludeTags)
      {
        var doc = new XactDoc();
        GetTopParent(doc);

        var infoList = new List<Tuple<string, ExtFileType>>();
        GetExtFilesOfTypes(allowedTags, excludeTags, infoList, doc);

        return infoList;

      }

      /// <summary>
      /// Walks the tree depth-first. An element whose tag name is excluded is skipped along with
      /// its subtree. An element whose tag name is allowed contributes each extFile_ attribute
      /// value, paired with that tag's file type.
      /// </summary>
      private static void GetExtFilesOfTypes(List<Tuple<string, ExtFileType>> allowedTags, List<string> excludeTags, List<Tuple<string, ExtFileType>> infoList, XactDoc doc)
      {
        if (excludeTags.Contains(doc.DocTagName))
        {
          return;
        }

        var allowedExtAttribs = allowedTags.FirstOrDefault(item => item.Item1 == doc.DocTagName);
        if (allowedExtAttribs != null)
        {
          var attributes = doc._ele.GetAttributes("extFile_");
          foreach (var pair in attributes)
          {
            infoList.Add(new Tuple<string, ExtFileType>(pair.Value, allowedExtAttribs.Item2));
          }
        }

        var child = new XactDoc();
        if (doc.GetFirstChild(child))
        {
          do
          {
            GetExtFilesOfTypes(allowedTags, excludeTags, infoList, child);
          } while (doc.GetNextChild(child, child));
        }
      }

      /// <summary>
      /// Removes the stored bytes of XSS-uploaded entries but keeps the entries. Returns true when
      /// any bytes were removed.
      /// </summary>
      public bool CleanupXSSUploadedFiles()
      {
        if (ExtFiles == null)
        {
          return false;
        }

        var removedAttachment = false;
        var extFilesDoc = ExtFiles._extFilesDoc;
        var extFile = new ExtFileDoc();
        if (extFilesDoc.GetFirst(extFile))
        {
          do
          {
            if (extFile.IsXSSUploaded)
            {
              var fileName = extFile.FileName;
              if (ExtFiles._extStorage.AttachmentExists(fileName))
              {
                ExtFiles._extStorage.RemoveAttachment(fileName);
                removedAttachment = true;
              }
            }
          } while (ExtFiles._extFilesDoc.GetNext(extFile, extFile));
        }

        return removedAttachment;
      }

      /// <summary>
      /// <para>Gets external references with tuple of their filenames in the order of [ExtFileId, xssFileName].</para>
      /// </summary>
      /// <returns>List of tuples of external files with tuple of their filenames in the order of [ExtFileId, xssFileName].</returns>
      [NotNull]
      public List<Tuple<string, string, ExtFileType>> GetAttachmentsNotXSSUploaded(List<Tuple<string, ExtFileType>> tags, List<string> excludeTags)
      {
        var retVal = new List<Tuple<string, string, ExtFileType>>();
        if (ExtFiles == null)
        {
          return retVal;
        }

        var attributes = GetExtFilesOfTypes(tags, excludeTags);

        var extFilesDoc = ExtFiles._extFilesDoc;
        var extFile = new ExtFileDoc();
        if(extFilesDoc.GetFirst(extFile))
        {
          do
          {
            // An entry is listed only when an allowed element references it and it is not XSS
            // uploaded; the type comes from the referencing tag.
            var att = attributes.FirstOrDefault(item => item.Item1 == extFile.ID);
            if (att != null && !extFile.IsXSSUploaded)
            {
              retVal.Add(Tuple.Create(extFile.ID, extFile.XSSFileName, att.Item2));
            }
          } while (ExtFiles._extFilesDoc.GetNext(extFile, extFile));
        }

        return retVal;
      }

      /// <summary>
      /// A null archived lists every XSS entry; true or false keeps only the entries whose Archived
      /// flag matches.
      /// </summary>
      [NotNull]
      public List<Tuple<string, string, ExtFileType>> GetAttachmentsXSSUploaded(bool? archived = null)
      {
        var retVal = new List<Tuple<string, string, ExtFileType>>();
        if(ExtFiles == null)
          return retVal;

        var extFilesDoc = ExtFiles._extFilesDoc;
        var extFile = new ExtFileDoc();
        if(extFilesDoc.GetFirst(extFile))
        {
          do
          {
            if (archived != null && archived != extFile.Archived)
            {
              continue;
            }
            
            if(extFile.IsXSSUploaded)
            {
              retVal.Add(Tuple.Create(extFile.ID, extFile.XSSFileName, extFile.FileTypeEnum));
            }
          } while (ExtFiles._extFilesDoc.GetNext(extFile, extFile));
        }

        return retVal;
      }

      /// <summary>
      /// <para>Gets external references with tuple of their new local filenames being used to post to XSS in the order of [ExtFileId, xssOldFileName, xssNewFileName].</para>
      /// </summary>
      /// <param name="onlyNonArchived">Whether to return only non-archived external references.</param>
      /// <returns></returns>
      public List<Tuple<string, string, string, ExtFileType>> GetAttachmentsXSSUploadedAndAssignNewXssFileNames(bool onlyNonArchived=false)
      {
        var retVal = new List<Tuple<string, string, string, ExtFileType>>();
        if (ExtFiles == null)
        {
          return retVal;
        }

        var extFilesDoc = ExtFiles._extFilesDoc;
        var extFile = new ExtFileDoc();
        if (extFilesDoc.GetFirst(extFile))
        {
          do
          {
            if (onlyNonArchived && extFile.Archived == true)
            {
              continue;
            }

            if (extFile.IsXSSUploaded)
            {
              var xssOldFileName = extFile.XSSFileName;
              // Each XSS entry gets a new GUID name in place, and the tuple pairs the old name
              // with the new one.
              extFile.XSSFileName = System.Guid.NewGuid().ToString();
              retVal.Add(Tuple.Create(extFile.ID, xssOldFileName, extFile.XSSFileName, extFile.FileTypeEnum));
            }
          } while (ExtFiles._extFilesDoc.GetNext(extFile, extFile));
        }

        return retVal;
      }

      /// <summary>
      /// Returns the bytes of the first entry with this ID that has stored bytes, decoded when
      /// Adjusted, or null otherwise.
      /// </summary>
      [CanBeNull]
      public byte[] GetAttachment ([NotNull]string id)
      {
        var extFiles = ExtFiles;
        if (extFiles != null)
        {
          var extFile = new ExtFileDoc ();
          if (extFiles._extFilesDoc.GetFirst (extFile))
          {
            do
            {
              byte[] data;
              if (extFile.ID == id && extFiles._extStorage.GetAttachment (extFile.FileName, out data))
              {
                if (extFile.Adjusted)
                {
                  data = new DoubleZipProvider ().Undo (data);
                }
                return data;
              }
            } while (extFiles._extFilesDoc.GetNext (extFile, extFile));
          }
        }
        return null;
      }

      /// <summary>
      /// Replaces the stored bytes of the entry; empty data leaves it with no stored bytes. The
      /// data is double-zipped when the entry is Adjusted. Returns true when the ID exists.
      /// </summary>
      [CanBeNull]
      public bool SetExtFileAttachment ([NotNull]string id, [NotNull]byte[] data)
      {
        var extFiles = ExtFiles;
        if (extFiles != null)
        {
          var extFile = new ExtFileDoc();
          if (extFiles._extFilesDoc.GetFirst(extFile))
          {
            do
            {
              if (extFile.ID == id)
              {
                if(extFile.Adjusted)
                  data = new DoubleZipProvider().Do(data);
                extFiles._extStorage.RemoveAttachment(extFile.FileName);
                if(data.Length > 0)
                  extFiles._extStorage.AddAttachment(extFile.FileName, data);

                return true;
              }
            } while (extFiles._extFilesDoc.GetNext(extFile, extFile));
          }
        }
        return false;
      }

      /// <summary>
      /// The stored bytes are removed once the file is marked as uploaded.
      /// </summary>
      public void MarkAttachmentXSSUploaded([NotNull]string id, [NotNull]string uploadedFileName, ExtFileType fileType)
      {
        var extFiles = ExtFiles;
        if (extFiles != null)
        {
          var extFile = new ExtFileDoc();
          if (extFiles._extFilesDoc.GetFirst(extFile))
          {
            do
            {
              if (extFile.ID == id)
              {
                extFile.IsXSSUploaded = true;
                extFile.XSSFileName = uploadedFileName;
                extFile.FileTypeEnum = fileType;
                extFiles._extStorage.RemoveAttachment(extFile.FileName);
                break;
              }
            } while (extFiles._extFilesDoc.GetNext(extFile, extFile));
          }
        }
      }

      /// <summary>
      /// Restores local bytes when they are given, encoded to match the current DoubleZip mode, and
      /// clears the XSS state.
      /// </summary>
      public void MarkAttachmentNotXSSUploaded([NotNull]string id, [NotNull]byte[] file)
      {
        var extFiles = ExtFiles;
        if (extFiles != null)
        {
          var extFile = new ExtFileDoc();
          if (extFiles._extFilesDoc.GetFirst(extFile))
          {
            do
            {
              if (extFile.ID == id)
              {
                if (file != null)
                {
                  extFile.Adjusted = DoubleZip;
                  if (extFile.Adjusted)
                  {
                    file = new DoubleZipProvider().Do(file);
                  }
                  extFiles._extStorage.AddAttachment(extFile.FileName, file);
                }

                extFile.IsXSSUploaded = false;
                extFile.XSSFileName = null;
                break;
              }
            } while (extFiles._extFilesDoc.GetNext(extFile, extFile));
          }
        }
      }

      /// <summary>
      /// Matches on the XSS name and stops at the first entry found.
      /// </summary>
      public void MarkAttachmentXSSUploadedBasedOnXSSFileName([NotNull]string xssFileName)
      {
        var extFiles = ExtFiles;
        if (extFiles != null)
        {
          var extFile = new ExtFileDoc();
          if (extFiles._extFilesDoc.GetFirst(extFile))
          {
            do
            {
              var fileName = extFile.XSSFileName;
              if (!string.IsNullOrEmpty(fileName) && fileName == xssFileName)
              {
                extFile.IsXSSUploaded = true;
                extFiles._extStorage.RemoveAttachment(extFile.FileName);
                break;
              }
            } while (extFiles._extFilesDoc.GetNext(extFile, extFile));
          }
        }
      }

      [CanBeNull]
      public string GetXSSFilename([NotNull]string id)
      {
        var extFiles = ExtFiles;
        if (extFiles != null)
        {
          var extFile = new ExtFileDoc();
          if (extFiles._extFilesDoc.GetFirst(extFile))
          {
            do
            {
              if (extFile.ID == id)
              {
                return extFile.XSSFileName;
              }
            } while (extFiles._extFilesDoc.GetNext(extFile, extFile));
          }
        }
        return null;
      }

      /// <summary>
      /// With no index, every element carrying any extFile_ attribute is removed. Otherwise,
      /// elements are removed when they reference entries that have no stored bytes and are neither
      /// archived nor XSS uploaded; the entries themselves stay.
      /// </summary>
      public bool RemoveLinksToMissingExternals()
      {
        var doc = new XactDoc();
        GetTopParent(doc);
        if (ExtFiles == null)
        {
          return RemoveAllElementsWithExtFileID(doc, null);
        }

        var extFilesDoc = ExtFiles._extFilesDoc;
        var extFile = new ExtFileDoc();
        var extLast = new ExtFileDoc();
        var removedSomething = false;

        if (extFilesDoc.GetFirst(extFile))
        {
          bool gotNext;
          do
          {
            gotNext = ExtFiles._extFilesDoc.GetNext(extFile, extLast);

            var fileName = extFile.FileName;
            if (!ExtFiles._extStorage.AttachmentExists(fileName) && !extFile.Archived && !extFile.IsXSSUploaded)
            {
              RemoveAllElementsWithExtFileID (doc, extFile.ID);
              removedSomething = true;
            }

            extFile.CloneReferenceFrom (extLast);
          } while (gotNext);
        }

        return removedSomething;
      }

      /// <summary>
      /// When this element holds a matching attribute, it is removed from its parent and its
      /// subtree is not searched. Children are walked with a look-ahead, so removing the current
      /// child does not end the walk. A null fileID matches every reference.
      /// </summary>
      private static bool RemoveAllElementsWithExtFileID([NotNull]XactDoc doc, string fileID)
      {
        var attributes = doc._ele.GetAttributes("extFile_");
        foreach (var pair in attributes)
        {
          if(pair.Value == fileID || fileID == null)
          {
            // It has been removed from the xml file.
            var parent = new XactDoc ();
            if (doc.GetParent (parent))
            {
              parent.RemoveChild (doc);
            }

            return true;
          }
        }

        var child = new XactDoc ();
        var childLast = new XactDoc ();

        var removedSomething = false;
        if (doc.GetFirstChild (child))
        {
          bool gotNext;
          do
          {
            gotNext = doc.GetNextChild (child, childLast);

            if (RemoveAllElementsWithExtFileID (child, fileID))
            {
              removedSomething = true;
            }

            if (gotNext)
            {
              child.CloneReferenceFrom (childLast);
            }
          } while (gotNext);
        }

        return removedSomething;
      }

      /// <summary>
      /// Decodes every Adjusted attachment in place and clears its flag, for saves without
      /// DoubleZip.
      /// </summary>
      private void ReadjustXML()
      {
        var ext = ExtFiles;
        if (ext == null)
        {
          return;
        }

        var extFilesDoc = ext._extFilesDoc;
        var extFile = new ExtFileDoc();
        if (!extFilesDoc.GetFirst(extFile))
        {
          return;
        }

        do
        {
          if (extFile.Adjusted)
          {
            extFile.Adjusted = false;
            var filename = extFile.FileName;
            byte[] data;
            if (ext._extStorage.GetAttachment (filename, out data))
            {
              data = new DoubleZipProvider ().Undo (data);
              ext._extStorage.RemoveAttachment (filename);
              ext._extStorage.AddAttachment (filename, data);
            }
          }
        } while (extFilesDoc.GetNext (extFile, extFile));
      }
      #endregion Clm9 handling

      #region Clm8 handling

      /// <summary>
      /// Subclasses return the value written to the type attribute; the base class has none.
      /// </summary>
      protected virtual string TypeName
      {
        get { return ""; }
      }

      /// <summary>
      /// Tag used by ResetDoc, DoesChildExist and the tag-checking lookups. Subclasses override it
      /// with their own element tag.
      /// </summary>
      protected virtual XMLTag EleTag
      {
        get { return ELE_XACTDOC; }
      }

      #endregion Clm8 handling

      #region Clm8 and Clm9+

      public string LastErrorMsg
      {
        get
        {
          return _lastErrorMsg ?? string.Empty;
        }
        set
        {
          _lastErrorMsg = value;
        }
      }

      public XactDocErrorType LastErrorType
      {
        get { return _lastErrorType; }
        set { _lastErrorType = value; }
      }

      /// <summary>
      /// Kept in the document and mirrored into the attachment storage, so both use the same mode.
      /// </summary>
      public bool DoubleZip
      {
        get { return _doc.DoubleZip; }
        set
        {
          _doc.DoubleZip = value;
          if (ExtFiles != null)
          {
            ExtFiles._extStorage.DoubleZip = value;
          }
        }
      }

      /// <summary>
      /// Clears subclass caches and the converted-tag cache whenever the instance is rebound.
      /// </summary>
      private void CleanupCache()
      {
        DestroySubElements();
        _convertedTagsList = null;
      }

      /// <summary>
      /// We don't have the old type systems of element caches, etc, just killed when anything changes. We can
      /// rely on them being handled higher, and probably don't need to alter sub elements anymore, unless we see 
      /// otherwise in some very test case. This is left over for any classes still depending on it being called.
      /// </summary>
      protected virtual void DestroySubElements()
      {
      }

      /// <summary>
      /// Runs the subclass Loading check, then conversion when requested. A Loading veto sets
      /// LoadCancelled with its reason.
      /// </summary>
      private bool PostLoad(bool doConversion)
      {
        string reasonForFailure;
        if (!Loading(out reasonForFailure))
        {
          _lastErrorType = XactDocErrorType.LoadCancelled;
          _lastErrorMsg = reasonForFailure;
          return false;
        }

        return !doConversion || TestConvert();
      }

      /// <summary>
      /// Skipped entirely while the static BlockConversion is set. The pre-convert hook runs before
      /// CheckConvert. A false result keeps any error set earlier and otherwise records
      /// ConversionError; an exception becomes an Exception error carrying its message.
      /// </summary>
      protected bool TestConvert()
      {
        if (BlockConversion)
        {
          return true;
        }

        bool status;
        try
        {
          if (_preConvertCheckFunction != null)
            _preConvertCheckFunction(this);

          status = CheckConvert();
          if (!status && _lastErrorType == XactDocErrorType.None)
          {
            _lastErrorType = XactDocErrorType.ConversionError;
            _lastErrorMsg = "Could not update XML version";
          }
        }
        catch (Exception ex)
        {
          _lastErrorType = XactDocErrorType.Exception;
          _lastErrorMsg = ex.Message;
          status = false;
        }
        return status;
      }

      /// <summary> 
      /// I don't test if it's too late.  *YOU* test if it's too early.
      /// </summary>
      protected virtual bool CheckConvert()
      {
        // The base class needs no conversion.
        return true;
      }

      /// <summary>
      /// Removes the index entries that no element references, using the search that does not
      /// throw; archived entries are never removed here.
      /// </summary>
      public void RemoveOrphanedExtFiles()
      {
        // we allow calls properly without ExtFiles or ExtFilesDoc, just don't do anything
        if (ExtFiles == null || ExtFiles._extFilesDoc == null)
          return;

        var ids = SearchForOrphanedExtFiles(false);
        foreach (var id in ids)
        {
          var extFile = new ExtFileDoc();
          if (ExtFiles._extFilesDoc.Get(id, extFile))
            ExtFiles._extFilesDoc.Remove(extFile, string.Empty);        
        }
      }

      /// <summary>
      /// Searches the document for references to ext files and returns the ones that are not
      /// referenced
      /// </summary>
      /// <returns></returns>
      public List<string> SearchForOrphanedExtFiles(bool throwException=true)
      {
        var orphans = new List<string>();
        if (ExtFiles == null)
        {
          return orphans;
        }

        var extFilesUsed = new SysDictionary<string> ();

        var topLevel = new XactDoc ();
        GetTopParent (topLevel);
        // Scans the whole document from the head element, not just this view's subtree.
        SearchForOrphanedExtFiles (extFilesUsed, topLevel);

        var extFile = new ExtFileDoc ();
        if (ExtFiles._extFilesDoc.GetFirst (extFile))
        {
          do
          {
            // Archived entries are never reported as orphans.
            if (!extFilesUsed.Contains(extFile.ID) && !extFile.Archived)
            {
              orphans.Add(extFile.ID);
            }
          } while (ExtFiles._extFilesDoc.GetNext (extFile, extFile));
        }

        // With throwException, any orphan raises an exception that lists the IDs.
        if (throwException && orphans.Count > 0)
        {
          throw new Exception(string.Format("Found unreferenced external file(s) {0}.  This shouldn't happen.  This error indicates a coding flaw and should not be ignored.", string.Join(", ", orphans)));
        }
        return orphans;
      }

      /// <summary>
      /// Locates any references to external files in the document and its children and adds them to the used list.
      /// </summary>
      private static void SearchForOrphanedExtFiles ([NotNull]SysDictionary<string> extFilesUsed, [NotNull]XactDoc doc)
      {
        var attributes = doc._ele.GetAttributes ("extFile_");
        foreach (var pair in attributes)
        {
          extFilesUsed.AddIfNotExists(pair.Value);
        }

        var child = new XactDoc ();
        if (doc.GetFirstChild (child))
        {
          do
          {
            SearchForOrphanedExtFiles (extFilesUsed, child);
          } while (doc.GetNextChild (child, child));
        }
      }

      /// <summary>
      /// This function should be used for older files, where there was a vertical level issue.
      /// We throw an exception if we find any extra EXT_FILES elements.  The conversion code
      /// does this and uses the exception text to attempt the conversion.
      /// </summary>
      public void SearchForExtraExtFilesElement()
      {
        var topLevel = new XactDoc ();
        GetTopParent (topLevel);
        var extFilesEle = FindXMLChildElement (topLevel._ele, DOC_TAG_EXT_FILES);
        // After a load the index element has been removed from the tree, so one still present at
        // the top level is accepted only when it contains an archived child element.
        if (extFilesEle != null)
        {
          var archived = extFilesEle.FindChildElement (DOC_TAG_EXT_FILE_ARCHIVED, null);
          if (archived == null)
          {
            throw new Exception ("Found extra EXT_FILES in Document.  This shouldn't happen.  This error indicates a coding flaw and should not be ignored.");
          }
        }
      }

      /// <summary>
      /// Returns the duplicate count and, when there are any, puts a line with that count in front
      /// of the detail text.
      /// </summary>
      public int ContainsDuplicateAttribute(out string error)
      {
        error = string.Empty;

        var result = _ele.ContainsDuplicateAttribute(ref error);
        if (result > 0)
        {
          error = error.Insert(0, string.Format("{0} duplicate attributes found\r\n", result));
        }

        return result;
      }

      #endregion Clm8 and Clm9+

      /// <summary>
      /// Resolves a path like /A/B[x=1]/C from the head element; each segment names a child of the
      /// previous element, optionally with [attribute=value]. Example: segment A picks the head's
      /// first A child; B[x=1] is parsed into name B, attribute x and value 1 and picks the first B
      /// child whose x is 1; C picks the first C child. A path that does not start with '/' returns
      /// false.
      /// </summary>
      public bool GetByPath([NotNull] string path, out Element element)
      {
         element = _doc.HeadElement;
         var p = path;
         const char lhs = '[';
         const char rhs = ']';
         const char sep = '=';
         var pos = p.IndexOf('/');
         if (pos != 0)
         {
            element = null;
            return false;
         }
         int next;
         do
         {
            next = p.IndexOf('/', pos + 1);
            if (next != -1)
            {
               // Takes the text between two slashes. A bracket part is split at '=' and ']' and
               // then removed from the name.
               var str = p.Substring(pos + 1, next - (pos + 1));
               var attributeName = "";
               var attributeValue = "";
               var lhsPos = str.IndexOf(lhs);
               if (lhsPos != -1)
               {
                  var sepPos = str.IndexOf(sep);
                  var rhsPos = str.IndexOf(rhs);
                  if (sepPos != -1)
                  {
                     attributeName = str.Substring(lhsPos + 1, sepPos - (lhsPos + 1));
                  }
                  if (rhsPos != -1)
                  {
                     attributeValue = str.Substring(sepPos + 1, rhsPos - (sepPos + 1));
                  }
                  str = str.Substring(0, lhsPos);
               }
               element = GetByPath(element, str, attributeName, attributeValue);
               pos = next;
            }
         } while (next != -1);
         // The last segment is handled after the loop; without brackets it is looked up by tag
         // directly.
         var lastStr = p.Substring(pos + 1);
         var lastAttributeName = "";
         var lastAttributeValue = "";
         var lastP1 = lastStr.IndexOf(lhs);
         if (lastP1 != -1)
         {
            var lastP2 = lastStr.IndexOf(sep);
            var lastP3 = lastStr.IndexOf(rhs);
            if (lastP2 != -1)
            {
               lastAttributeName = lastStr.Substring(lastP1 + 1, lastP2 - (lastP1 + 1));
            }
            if (lastP3 != -1)
            {
               lastAttributeValue = lastStr.Substring(lastP2 + 1, lastP3 - (lastP2 + 1));
            }
            lastStr = lastStr.Substring(0, lastP1);
            element = GetByPath(element, lastStr, lastAttributeName, lastAttributeValue);
         }
         else if (lastStr.Length > 0 && element!=null)
         {
            element = element.GetFirstChildByTag(XMLTagStrings.GetTag(lastStr));
         }
         return element != null;
      }

      /// <summary>
      /// Returns the first child with the name. With an attribute, it returns the first such child
      /// whose attribute equals the value, searching later siblings when needed.
      /// </summary>
      private static Element GetByPath(Element parent, [NotNull]string elementName, [NotNull]string attributeName, string attributeValue)
      {
         if (parent == null) return null;
         var child = parent.GetFirstChildByTag(XMLTagStrings.GetTag(elementName));
         if (child == null) return child;
         if (attributeName.Length == 0) return child;
         return child.GetAttributeValue(XMLTagStrings.GetTag(attributeName)) == attributeValue ? child : GetByPathNext(child, elementName, attributeName, attributeValue);
      }

      /// <summary>
      /// Walks later siblings that have the same tag and returns the first whose attribute matches,
      /// or null.
      /// </summary>
      private static Element GetByPathNext([NotNull]Element e, [NotNull]string elementName, [NotNull]string attributeName, string attributeValue)
      {
         for (var child = e.GetNextSibByTag(XMLTagStrings.GetTag(elementName)); child != null; child = GetByPathNext(child, elementName, attributeName, attributeValue))
         {
            if (attributeName.Length == 0) return child;
            if (child.GetAttributeValue(XMLTagStrings.GetTag(attributeName)) == attributeValue) return child;
         }
         return null;
      }

      /// <summary>
      /// Compressed bytes, the same form the deserialization constructor reads.
      /// </summary>
      public virtual byte[] Serialize()
      {
         byte[] buffer;
         Save(out buffer, true);
         return buffer;
      }

      /// <summary>
      /// Null or failed input returns false; LastErrorType tells why a load failed.
      /// </summary>
      public virtual bool Deserialize(byte[] buffer)
      {
         if (buffer != null && Load(buffer, true))
         {
            return true;
         }
         return false;
      }
   }

}
