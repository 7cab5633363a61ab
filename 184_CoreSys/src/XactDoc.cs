using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using Core.Sys.ScaledXML;
using Core.Win32;
using Core.Trail;
using System.Linq;

namespace Core.Sys
{
    /// <summary>
    /// Wraps one element of a shared Document. Several XactDoc objects may point into the same
    /// Document; only one built with _docConstructedHere set owns it. Attached files live in the
    /// Document's UserData, so every wrapper on that Document sees the same attachments.
    /// </summary>
    public class XactDoc : ScaledXML.IDbDoc, ISerializable
    {
        #region Members

        private static bool PRETTY_PRINT = false;

        public delegate void PreConvertCheckFunction(XactDoc doc);
        PreConvertCheckFunction _preConvertCheckFunction = null;

        public const bool COMPRESS_DOC = true;
        internal const string XACT_DOC_FILE = "XACTDOC.XML";
        private const char KEYVAL_SEPARATOR = ':';
        private const char ITEM_SEPARATOR = ';';
        private const string DOUBLE_ZIP_EXT = ".ZIP";
        internal const string OLD_FULL_DOUBLE_ZIP = XACT_DOC_FILE + DOUBLE_ZIP_EXT;
        internal const string FULL_DOUBLE_ZIP = "XACTDOC.ZIPXML";

        static readonly XMLTag ELE_XACTDOC = XMLTagStrings.GetTag("XACTDOC");
        static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag("type");
        static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("id");
        internal static readonly XMLTag DOC_TAG_CONVERTED = XMLTagStrings.GetTag("converted");

        internal static readonly XMLTag DOC_TAG_EXT_FILE = XMLTagStrings.GetTag("EXT_FILE");
        internal static readonly XMLTag DOC_TAG_EXT_FILES = XMLTagStrings.GetTag("EXT_FILES");
        public static readonly XMLTag DOC_TAG_EXT_FILE_ID = XMLTagStrings.GetTag("id");
        public static readonly XMLTag DOC_TAG_EXT_FILE_NAME = XMLTagStrings.GetTag("fileName");
        internal static readonly XMLTag DOC_TAG_EXT_FILE_TYPE = XMLTagStrings.GetTag("fileType");
        internal static readonly XMLTag DOC_TAG_EXT_FILE_REF_COUNT = XMLTagStrings.GetTag("refCount");
        internal static readonly XMLTag DOC_TAG_EXT_FILE_ARCHIVED = XMLTagStrings.GetTag("archived");
        internal static readonly XMLTag DOC_TAG_EXT_FILE_ADJUSTED = XMLTagStrings.GetTag("adjusted");
        internal static readonly XMLTag DOC_TAG_EXT_FILE_USE_PATH = XMLTagStrings.GetTag("usePath");
        internal static readonly XMLTag DOC_TAG_EXT_FILE_DO_NOT_DATA_TRANSFER  = XMLTagStrings.GetTag("doNotDataTransfer");
        internal static readonly XMLTag DOC_TAG_EXT_FILE_SKIP_COLLECTION  = XMLTagStrings.GetTag("skipCollection");
        internal static readonly XMLTag DOC_TAG_EXT_FILE_XSS_UPLOADED = XMLTagStrings.GetTag("xssUploaded");
        public static readonly XMLTag DOC_TAG_EXT_FILE_XSS_FILENAME = XMLTagStrings.GetTag("xssFilename");
        internal static readonly XMLTag DOC_TAG_EXT_FILE_TYPE_ENUM = XMLTagStrings.GetTag("fileTypeEnum");

        /// <summary>
        /// True when this wrapper created its own Document; false when it borrows another's (a
        /// child, a reference or a traversal cursor).
        /// </summary>
        bool _docConstructedHere;

        [NotNullAttribute]
        private Document _doc;
        [NotNullAttribute]
        private Element _ele;

        //lets cache known convertions and no longer touch the dom.  the dom is potentially very slow.
        private KeyList _convertedTagsList;


        bool _checkCRC = false;
        bool _oldStyleCRC = false;
        string _lastErrorMsg = null;
        XactDocErrorType _lastErrorType = XactDocErrorType.None;
        private ZipCentralHeader _originalDoubleZipHeader = null;
        private ZipCentralHeader _originalXactDocHeader = null;
        private bool _keepOriginalDateTime = false;
        #endregion Members

        #region Constructors
        /// <summary>
        /// Builds a document with root element XACTDOC
        /// </summary>
        public XactDoc()
        {
            // The parameterless constructor doubles as an empty cursor that traversal methods
            // later re-point with AssignRef, so it still builds a throwaway root.
            this._docConstructedHere = true;
            _doc = new Document();
            this._ele = _doc.CreateElement(ELE_XACTDOC);
            this._doc.HeadElement = _ele;
            _doc.ResetChanged();
        }

        /// <summary>
        /// This constructor ensures we won't accidentally use this as if it were the "first i.e. empty" constructor
        ///  we come in here when we've chosen the root element constructor
        /// </summary>
        /// <param name="empty">no meaning that I can think of</param>
        public XactDoc( int empty )
        {
        }

        /// <summary>
        /// Deserialisation restores CustomData before Load. PreLoad copies CustomData onto the
        /// fresh Document it creates, so the value survives the reload.
        /// </summary>
        protected XactDoc([NotNullAttribute] SerializationInfo info, StreamingContext c)
        {
            _doc = new Document();
            CustomData = info.GetValue("customData", typeof(object));

            byte[] b = (byte[])info.GetValue("xactdoc", typeof(byte[]));
            // Stored bytes are always written compressed (COMPRESS_DOC), so they are read back as
            // a zip.
            Load(b, true);

            _doc.ResetChanged();
        }

        #region ISerialiable Implementation

        /// <summary>
        /// Saves the whole document with its attachments. Calling this on a non-root element throws
        /// inside SavePrereq.
        /// </summary>
        public void GetObjectData([NotNullAttribute] SerializationInfo info, StreamingContext context)
        {
            byte[] bytes;
            Save(out bytes, COMPRESS_DOC);
            info.AddValue("xactdoc", bytes);
            info.AddValue("customData", CustomData);
        }

        #endregion

        /// <summary>
        /// Builds a document with root element XMLTag
        /// </summary>
        /// <param name="tag">The XMLTag constant</param>
        public XactDoc(XMLTag tag)
        {
            this._docConstructedHere = true;
            _doc = new Document();
            this._ele = _doc.CreateElement(tag);
            this._doc.HeadElement = this._ele;
            _doc.ResetChanged();
        }

        /// <summary>
        /// Builds a document with root element XMLTag && "type" == typename
        /// </summary>
        /// <param name="tag">The XMLTag constant</param>
        /// <param name="typeName">The type address</param>
        public XactDoc(XMLTag tag, string typeName)
        {
            this._docConstructedHere = true;
            _doc = new Document();
            this._ele = _doc.CreateElement(tag);
            if (!string.IsNullOrEmpty(typeName))
                Write(ATTR_TYPE, typeName);
            this._doc.HeadElement = this._ele;
            _doc.ResetChanged();
        }

        /// <summary>
        /// sibling copy constructor.  
        /// </summary>
        /// <param name="peer">the source doc</param> 
        public XactDoc([NotNullAttribute] XactDoc peer)
            : this(peer, null)
        {
            // copyconstructors can never be first 
        }

        /// <summary>
        /// sibling copy constructor.  
        /// </summary>
        /// <param name="peer">the source doc</param> 
        public XactDoc([NotNullAttribute] XactDoc peer, [CanBeNullAttribute] List<XMLTag> excludedTags)
        {
            // copyconstructors can never be first 
            this._docConstructedHere = true;
            _doc = new Document();
            _doc.Culture = peer._doc.Culture;
            // Deep-copies the peer's element. Children whose tag is in excludedTags are skipped
            // here and when attachments are cloned below.
            this._ele = _doc.CopyElement(peer._ele, true, excludedTags);
            _doc.HeadElement = this._ele;
            // The double-zip flag is copied only from a root peer; a copy of a sub-element keeps
            // the default of its new Document.
            if (peer._ele.Parent == null)
                DoubleZip = peer.DoubleZip;
            // Attachment entries must be cloned after the element copy, because the clone walks
            // this copy's extFile_ attributes.
            CloneExternalReferences(peer, excludedTags);
            _doc.ResetChanged();
            // The original zip headers go with the copy, so a later save can reproduce the
            // original entry timestamps when KeepOriginalDateTime is set.
            this._originalXactDocHeader = peer._originalXactDocHeader;
            this._originalDoubleZipHeader = peer._originalDoubleZipHeader;
            this._keepOriginalDateTime = peer._keepOriginalDateTime;
        }

        /// <summary>
        ///  Copy constructor that does not include external files.
        /// </summary>
        /// <param name="peer"></param>
        [NotNullAttribute]
        protected static XactDoc CreateCopyWithoutExtFiles([NotNullAttribute] XactDoc peer)
        {
            // The XactDoc() constructor already builds a Document; it is replaced straight away by
            // one holding the copied element, and no attachment list is attached.
            XactDoc doc = new XactDoc();
            doc._docConstructedHere = true;
            doc._doc = new Document();
            doc._ele = doc._doc.CopyElement(peer._ele, true);
            doc._doc.HeadElement = doc._ele;
            doc._doc.ResetChanged();

            doc.DoubleZip = peer.DoubleZip;

            return doc;
        }

        /// <summary>
        /// constructor for first child to a parent (child could be first because we don't newe existing children
        /// but create them when needed)
        /// </summary>
        /// <param name="parent">the parent</param> 
        /// <param name="tag">the XMLTag child</param>
        public XactDoc([NotNullAttribute] XactDoc parent, XMLTag tag)
        {
            // borrow the parent's xactDoc
            _doc = parent._doc;
            // find and assign the child, if it didn't exist create it
            Element child = FindXMLChildElement(parent._ele, tag);
            if (child == null)
            {
                // if we don't already have a child we only create it when needed
                _ele = _doc.CreateElement(tag);
                parent._ele.AppendChild(_ele);
            }
            else
                _ele = child;

        }

        /// <summary>
        /// constructor for first child with a particular "type" value
        /// </summary>
        /// <param name="parent">the parent</param> 
        /// <param name="tag">the XMLTag</param>
        /// <param name="typeName">the type value</param>
        public XactDoc([NotNullAttribute] XactDoc parent, XMLTag tag, string typeName)
        {
            // borrow the parent's xactDoc
            _doc = parent._doc;
            // find and assign the child, if it didn't exist create it
            Element child = FindXMLChildElement(parent._ele, tag, typeName);
            if (child == null)
            {
                // if we don't already have a child we only create it when needed
                _ele = _doc.CreateElement(tag);
                if (!string.IsNullOrEmpty(typeName))
                    Write(ATTR_TYPE, typeName);
                parent._ele.AppendChild(_ele);
            }
            else
                _ele = child;
        }

        /// <summary>
        /// Wraps an existing Document at its head element without taking ownership.
        /// _docConstructedHere stays false.
        /// </summary>
        public XactDoc([NotNullAttribute] Document doc)
        {
            this._doc = doc;
            this._ele = doc.HeadElement;
        }
        #endregion Constructors

        #region Methods

        #region CustomData Methods

		public static bool PrettyPrint { set { PRETTY_PRINT = value; } }

        public object CustomData
        {
            get
            {
                return _doc.UserData2;
            }
            set
            {
                _doc.UserData2 = value;
            }
        }

        public bool XMLChanged
        {
            get
            {
                return _doc.Changed;
            }
            set
            {
                _doc.Changed = value;
            }
        }

        public void ResetXMLChanged()
        {
            _doc.ResetChanged();
        }

        #endregion CustomData Methods

        #region External Files Methods

        /// <summary>
        /// Attachment state is stored on the Document rather than on the wrapper, so every XactDoc
        /// sharing the Document sees the same list. Assigning null when none exists is skipped,
        /// which leaves the Document untouched.
        /// </summary>
        private XactDocExtFiles ExtFiles
        {
            get
            {
                return (XactDocExtFiles)_doc.UserData;
            }
            set
            {
                if (((XactDocExtFiles)_doc.UserData) != null || value != null)
                {
                    _doc.UserData = value;
                }
            }
        }

        #endregion External Files Methods

        #region Tag Methods
        /// <summary>
        /// This gets the current doctag- the element tag
        /// </summary>
        /// <returns>the current doctag</returns>
        public string DocTagName
        {
            get
            {
                return _ele.Name;
            }
        }
        /// <summary>
        /// This gets the current doctag- the element tag
        /// </summary>
        /// <returns>the current doctag</returns>
        public XMLTag DocTag
        {
            get
            {
                return _ele.Tag;
            }
        }

        /// <summary>
        /// This gets the current element value
        /// </summary>
        /// <returns>the current element value</returns>
        protected string EleValue
        {
            get { return _ele.Value; }
            set { _ele.Value = value; }
        }

        public PreConvertCheckFunction PreConvertCheck { set { _preConvertCheckFunction = value; } }
        #endregion Tag Methods

        #region Doc Assignment Methods

        /// <summary>
        ///  assigns a deep copy of the peer to the current doc,
        /// losing the previous doc
        /// </summary>
        /// <param name="peer">the peer doc</param>
        public void Assign([NotNullAttribute] XactDoc peer)
        {
            //will keep current tag
            if (IsSameDocument(peer))
                return;

            // possibly move external files
            RemoveExternalReferences(this, this._ele, null);

            // casts and destroys the current child
            CleanupCache();
            // see if there is a parent
            XactDoc parent = new XactDoc();

            // GetParent re-points 'parent' at this element's parent. If there is none, this is a
            // root.
            if (GetParent(parent) == false)
            {
                // this is a root element
                // assign from fresh
                this._docConstructedHere = true;
                _doc = new Document();
                _doc.Culture = peer._doc.Culture;
                _ele = _doc.CopyElement(peer._ele, true);
                _doc.HeadElement = _ele;
                if (peer._ele.Parent == null)
                    _doc.DoubleZip = peer.DoubleZip;
                CloneExternalReferences(peer, null);
            }
            else
            {
                // Is there an extra file in this xactdoc
                if (peer.ExtFiles == null)
                {
                    // nope copy don't ref the xml
                    Element next = this._ele.NextSib;
                    // remove source from destination
                    // and insert or append the new source at the removal position
                    parent._ele.RemoveChild(this._ele);

                    Element newSource = this._doc.CopyElement(peer._ele, true);
                    // NextSib is captured before removal. After RemoveChild this element no longer
                    // has siblings to insert against.
                    if (next != null)
                    {
                        parent._ele.InsertChild(next, newSource);
                    }
                    else
                    {
                        parent._ele.AppendChild(newSource);
                    }
                    this._ele = newSource;
                }
                else
                {
                    // yes we have another file, we have to deal
                    // clone the peer and copy into the doc
                    XactDoc peerClone = new XactDoc(peer);
                    // put a referenece to the clone in its place
                    XactDoc nextSibling = new XactDoc();
                    if (parent.GetNextChild(this, nextSibling))
                    {
                        parent.RemoveChild(this, null);
                        parent.AddChildBefore(nextSibling, peerClone);
                    }
                    else
                    {
                        parent.RemoveChild(this, null);
                        parent.AppendChild(peerClone);
                    }
                    // assign us to the clone
                    CloneReferenceFrom(peerClone);
                }
            }
        }

        /// <summary>
        ///  assigns a deep copy of the peer to the current doc,
        /// keeping the current tag
        /// </summary>
        /// <param name="peer">the peer doc</param>
        public void AssignKeepOrigTag([NotNullAttribute] XactDoc peer)
        {
            // Assign can replace _ele with a copy that carries the peer's tag, so the old tag is
            // restored afterwards.
            XMLTag oldTag = this._ele.Tag;
            Assign(peer);
            this._ele.Tag = oldTag;
        }


        /// <summary>
        ///  assigns a deep copy of the peer to the current doc,
        /// keeping the current tag
        /// </summary>
        /// <param name="peer"></param>
        public void AssignTopLevelOnly([NotNullAttribute] XactDoc peer)
        {
            // Copies only the peer's attributes. Child elements and attachments are left alone.
            _ele.CloneAttributesFrom(peer._ele);
        }


        /// <summary>
        ///  assigns the input element to the on the current document
        /// this is almost like a clone reference (see below), but it must
        /// be on the same document.   this is so allocations and deallocations
        /// are still handled correctly
        /// </summary>
        /// <param name="xactDoc">an uninitialized doc</param>
        /// <param name="ele">the element</param>
        private void AssignRef([NotNullAttribute] XactDoc xactDoc, [NotNullAttribute] Element ele)
        {
            // Cursors must stay on one Document. An element from another Document would bypass
            // attachment ref counting.
            if (ele._doc != this._doc)
                throw new Exception("Document for element different from document attempting to attach to");
            // Cached sub-elements of the cursor belong to its previous element and have to be
            // dropped before it is re-pointed.
            xactDoc.CleanupCache();
            xactDoc._docConstructedHere = false;
            xactDoc._doc = this._doc;
            xactDoc._ele = ele;
        }
        #endregion Doc Assignment Methods

        #region Doc And Child Retrieval

        #region Construction Methods

        public bool CloneReferenceFrom([NotNullAttribute] XactDoc peer) 
        {
            return this.CloneReferenceFrom(peer, true);
        }
        /// <summary>
        /// this puts the XactDocument into reference mode, meaning the current doc is
        ///  actually "locked to" the peer.   this is an easy
        ///  way to avoid copying large documents around.    the
        ///  current doc must be in an uninitialized state before 
        ///  calling this   (either first initialized, or live
        ///  if it is live it will be destroyed by this call)
        /// </summary>
        /// <param name="peer">the peer doc</param>
        public virtual bool CloneReferenceFrom([NotNullAttribute] XactDoc peer, bool doConversion)
        {
            this._docConstructedHere = false;
            this._doc = peer._doc;
            this._ele = peer._ele;
            CleanupCache();
            this._originalXactDocHeader = peer._originalXactDocHeader;
            this._originalDoubleZipHeader = peer._originalDoubleZipHeader;
            this._keepOriginalDateTime = peer._keepOriginalDateTime;

            return PostLoad(doConversion);
        }

        /// <summary>
        /// revert a reference back into a whole document
        /// </summary>
        public void DetachedCopy()
        {
            // An owning document is already detached.
            if (_docConstructedHere)
                return;
            CleanupCache();
            // create a copy with a new doc, as if constructed
            XactDoc doc = new XactDoc(this);
            // make myself a real doc
            this._docConstructedHere = true;
            // Takes over the copy's Document. The copy is then marked non-owning so it no longer
            // counts as the owner.
            this._doc = doc._doc;
            this._ele = doc._ele;
            //make the copy into a reference, so when
            //it destructs it doesn't clean up the new doc
            doc._docConstructedHere = false;
        }

        /// <summary>
        /// Replaces the whole Document with an empty one whose root has this class's EleTag. Only
        /// the double-zip flag survives; attachments and CustomData live on the old Document and
        /// are dropped.
        /// </summary>
        public void ResetDoc()
        {
            XMLTag tag = EleTag;
            CleanupCache();
            this._docConstructedHere = true;
            // DoubleZip reads the Document that is about to be replaced, so it has to be captured
            // first.
            bool doubleZip = DoubleZip;
            _doc = new Document() { DoubleZip = doubleZip };
            this._ele = _doc.CreateElement(tag);
            this._doc.HeadElement = this._ele;
        }

        #endregion Construction Methods

        /// <summary>
        /// Copies attributes from original to target, where attribute values were changed in original.
        /// </summary>
        /// <param name="original">Original state of document.</param>
        /// <param name="target">Target document.</param>
        public void PropagateAttributeChanges([NotNullAttribute] XactDoc original, [NotNullAttribute] XactDoc target)
        {
            this._ele.PropagateAttributeChanges(original._ele, target._ele);
        }

        /// <summary>
        /// Removes any matching attribute values found in values from the current document.
        /// </summary>
        /// <param name="original"></param>
        public void RemoveMatchingAttributes([NotNullAttribute] XactDoc original, [CanBeNullAttribute] List<XMLTag> keyTags)
        {
            this._ele.RemoveMatchingAttributes(original._ele, keyTags);
        }

        public void SetDoubleZip()
        {
            _doc.DoubleZip = true;
        }

        /// <summary>
        /// Name of the XML entry inside the zip container. It depends on the double-zip mode.
        /// </summary>
        public string InternalFilename
        {
            get
            {
                if (DoubleZip)
                    return FULL_DOUBLE_ZIP;
                else
                    return XACT_DOC_FILE;
            }
        }

        /// <summary>
        /// A separate header is kept for each entry name, so switching DoubleZip changes which
        /// header this reads and writes.
        /// </summary>
        public ZipCentralHeader OriginalZipHeader
        {
            get
            {
                if (DoubleZip)
                    return _originalDoubleZipHeader;
                else
                    return _originalXactDocHeader;
            }
            set
            {
                if (DoubleZip)
                    _originalDoubleZipHeader = value;
                else
                    _originalXactDocHeader = value;
            }
        }

        public bool KeepOriginalDateTime
        {
            get
            {
                return _keepOriginalDateTime;
            }
            set
            {
                _keepOriginalDateTime = value;
            }
        }
        #region File Methods

        /// <summary>
        /// loads XactDoc from file, including all external files associated
        /// with the Xactdoc, if the Xactdoc is compressed.
        /// </summary>
        /// <param name="fileName">input file</param>
        /// <param name="compressed">whether to uncompress file. this flag can be null to indicate it should be computed</param>
        public bool Load(string fileName, bool? compressed)
        {
            return Load(fileName, compressed, true);
        }

        /// <summary>
        /// A null 'compressed' means it is detected from the file. Errors are reported through
        /// LastErrorType and LastErrorMsg rather than thrown.
        /// </summary>
        public bool Load(string fileName, bool? compressed, bool doConversion)
        {
            try
            {
                if (System.IO.File.Exists(fileName) == false)
                {
                    _lastErrorType = XactDocErrorType.FileNotFound;
                    _lastErrorMsg = String.Format("Could not load XML from file '{0}'", fileName);
                    return false;
                }

                PreLoad();

                bool retVal = false;
                // During auto-detection retVal records that the zip check has already passed, so
                // the second check below is skipped.
                if (compressed == null)
                {
                    bool ioException;
                    string ioExceptionMsg;
                    compressed = XactZip.IsValidZip(fileName, out ioException, out ioExceptionMsg);

                    if (ioException)
                    {
                        _lastErrorType = XactDocErrorType.Exception;
                        _lastErrorMsg = ioExceptionMsg;
                        return false;
                    }
                    retVal = compressed.Value;
                }

                XactDocExtFiles extFiles = null;
                if ((bool) compressed)
                {
                    // Only reached when the caller said compressed explicitly; the file is checked
                    // before it is opened as a zip.
                    if (retVal == false)
                    {
                        bool ioException;
                        string ioExceptionMsg;
                        if (!XactZip.IsValidZip(fileName, out ioException, out ioExceptionMsg))
                        {
                            _lastErrorType = XactDocErrorType.InvalidZip;
                            _lastErrorMsg = "Expecting compressed file";
                            return false;
                        }
                    }
                    extFiles = new XactDocExtFiles(fileName, this.DoubleZip);
                }
                else
                {
                    if (!_doc.ReadFromFile(fileName))
                    {
                        ResetDoc();
                        _lastErrorType = XactDocErrorType.InvalidXml;
                        _lastErrorMsg = "Invalid XML";
                        return false;
                    }
                    // Plain XML still gets an attachment container built from the same path.
                    // SharedLoad drops it again if it turns out empty.
                    extFiles = new XactDocExtFiles(fileName, this.DoubleZip);
                }
                return SharedLoad(extFiles, (bool) compressed, doConversion);
            }
            catch (Exception e)
            {
                _lastErrorType = XactDocErrorType.Exception;
                _lastErrorMsg = e.Message;
                return false;
            }
        }

        /// <summary>
        /// loads XactDoc from byte array, including all external files associated
        /// with the Xactdoc, if the Xactdoc is compressed.
        /// </summary>
        /// <param name="bytes">input byte array</param>
        /// <param name="compressed">whether to uncompress memory array</param>
        public bool Load(byte[] bytes, bool? compressed)
        {
            return Load(bytes, compressed, true);
        }

        /// <summary>
        /// Starts every load on a fresh owned Document. CustomData and the double-zip flag live on
        /// the Document, so they are carried across by hand.
        /// </summary>
        private void PreLoad()
        {
            object CustomData1 = CustomData;
            bool doubleZip = DoubleZip;
            this._doc = new Document() { DoubleZip = doubleZip };
            this._docConstructedHere = true;
            this._convertedTagsList = null;
            CustomData = CustomData1;
        }

        /// <summary>
        /// Null or empty input is not an error. It produces an empty document and returns true.
        /// </summary>
        private bool Load(byte[] bytes, bool? compressed, bool doConversion)
        {
            try
            {
                if (bytes == null || bytes.Length == 0)
                {
                    ResetDoc();
                    return true;
                }

                PreLoad();

                XactDocExtFiles extFiles = null;
                // The later IsValidZip check repeats the detection when compressed is null, so
                // that case costs two checks.
                if (compressed == null)
                    compressed = XactZip.IsValidZip(bytes);
                if ((bool)compressed)
                {
                    if (!XactZip.IsValidZip(bytes))
                    {
                        _lastErrorType = XactDocErrorType.InvalidZip;
                        _lastErrorMsg = "Expecting compressed memory array";
                        return false;
                    }
                    extFiles = new XactDocExtFiles(bytes, this.DoubleZip);
                }
                else
                {
                    if (!_doc.ReadFromBuffer(bytes, false))
                    {
                        ResetDoc();
                        _lastErrorType = XactDocErrorType.InvalidXml;
                        _lastErrorMsg = "Invalid XML";
                        return false;
                    }
                    extFiles = new XactDocExtFiles(bytes, this.DoubleZip);
                }
                return SharedLoad(extFiles, (bool)compressed, doConversion);
            }
            catch (Exception e)
            {
                _lastErrorType = XactDocErrorType.Exception;
                _lastErrorMsg = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Shared tail of file and byte loading. It reads the XML entry out of the zip, verifies
        /// the CRC, lifts the embedded EXT_FILES element into the attachment list, and then runs
        /// PostLoad.
        /// </summary>
        private bool SharedLoad(XactDocExtFiles extFiles, bool compressed, bool doConversion)
        {
            if (compressed)
            {
                // This also captures the original zip headers, which later saves can reuse to keep
                // entry timestamps.
                byte[] contents = extFiles._extStorage.GetXactDocContents(out this._originalXactDocHeader,
                                out this._originalDoubleZipHeader);
                if (contents == null)
                {
                    ResetDoc();
                    _lastErrorType = XactDocErrorType.InvalidXml;
                    _lastErrorMsg = "Invalid XML";
                    return false;
                }

                if (!_doc.ReadFromBuffer(contents, false))
                {
                    ResetDoc();
                    _lastErrorType = XactDocErrorType.InvalidXml;
                    _lastErrorMsg = "Invalid XML";
                    return false;
                }
            }
            // The CRC test and the EXT_FILES lookup below must run against the head element, so
            // _ele is reset here first.
            _ele = _doc.HeadElement;

            UInt32 getCrc = 0;
            bool badCRC = false;
            // The CRC is checked while EXT_FILES is still inside the XML. Saving writes the CRC
            // before EXT_FILES is appended, so that attachment list is not covered by it.
            if (_checkCRC && !TestCRC())	//if the current _ele isn't the headele when we call testCRC we'll get the wrong crc.
            {
                getCrc = WrittenCRC;
                badCRC = true;
            }

            // ExtFiles must be set before the EXT_FILES child is removed. RemoveChild releases
            // references only while ExtFiles is present.
            ExtFiles = extFiles;

            // is there an extra extfiles doc
            XactDoc extraDoc = new ExtFilesDoc();
            // EXT_FILES is stored as a child of the root only on disk. In memory it lives in the
            // attachment list, so it is moved there and taken out of the tree.
            if (GetFirstChildCheckTag(extraDoc))
            {
                extFiles._extFilesDoc.Assign(extraDoc);
                RemoveChild(extraDoc, null);
            }

            // An attachment container with no zip entries and no records is discarded, so a plain
            // document keeps ExtFiles null. Plain-XML saving refuses to save while ExtFiles is
            // non-null.
            if (extFiles != null && extFiles._extStorage.HasAttachments == false && extFiles._extFilesDoc.IsEmpty())
            {
                extFiles = null;
                ExtFiles = null;
            }
            DestroySubElements();

            if (!PostLoad(doConversion))
                return false;

            // PostLoad may change XD_CRC after we setup badCRC and getCrc, so we check
            // whether XD_CRC has changed after loading before reporting the CRC error.
            if (badCRC && (getCrc == WrittenCRC))
            {
                _lastErrorType = XactDocErrorType.CRCError;
                _lastErrorMsg = "CRC is invalid.";
                return false;
            }
            return true;
        }

		/// <summary>
		/// Hook for derived types to veto a load. A false return becomes LoadCancelled with the
		/// given reason.
		/// </summary>
		protected virtual bool Loading(out string reason)
		{
            reason = null;
			return true;
        }

        /// <summary>
        /// loads XactDoc from string, including all external files associated
        /// with the Xactdoc, if the Xactdoc is compressed.
        /// </summary>
        /// <param name="dataAsString">input string</param>
        /// <param name="compressed">whether to uncompress string</param>
        public bool LoadFromString(string dataAsString, bool compressed)
        {
            return LoadFromString(dataAsString, compressed, true);
        }

        /// <summary>
        /// Non-base64 input returns false without setting LastErrorType or LastErrorMsg.
        /// </summary>
        public bool LoadFromString(string dataAsString, bool compressed, bool doConversion)
        {
            if (dataAsString.IsBase64String() == false)
            {
                return false;
            }
                byte[] bytes = Convert.FromBase64String(dataAsString);
                return Load(bytes, compressed, doConversion);
            }

        public bool Save(string fileName, bool compressed, XWDateTime stripAllBefore)
        {
            return this.Save(fileName, compressed, stripAllBefore, false);
        }

        public bool Save(string fileName, bool compressed, bool makeXssFilesLocal, Func<string, byte[]> xssFileGetter, Func<ExtFileType, byte[]> missingFilePlaceholder)
        {
            var stripAllBefore = new XWDateTime();
            return this.Save(fileName, compressed, stripAllBefore, false, makeXssFilesLocal, xssFileGetter, missingFilePlaceholder);
        }

        /// <summary>
        /// Every save path brackets its work with SavePrereq and BackoutExtFiles. The attachment
        /// list is added to the XML only for the duration of the write and always removed in
        /// finally, even when saving throws.
        /// </summary>
        public bool Save(string fileName, bool compressed, XWDateTime stripAllBefore, bool attach, bool makeXssFilesLocal = false, Func<string, byte[]> xssFileGetter = null, Func<ExtFileType, byte[]> missingFilePlaceholder = null)
        {
            ExtFilesDoc extFilesDoc;
            SavePrereq(out extFilesDoc);

            try
            {
                // The CRC is written before EXT_FILES is serialised into the tree. SavePrereq
                // already appended it, but SetCRC runs against _ele, the root.
                if (_checkCRC)
                    SetCRC();
                XactDocExtFiles extFiles = this.ExtFiles;
                if (compressed)
                {
                    return SaveCompressed(fileName, extFiles, stripAllBefore, attach, makeXssFilesLocal, xssFileGetter, missingFilePlaceholder);
                }
                // Plain XML cannot carry attachments, so saving uncompressed with attachments is
                // rejected.
                if (extFiles != null)
                {
                    throw new Exception("XactDoc is saving a non compressed format, but contains external references");
                }
                this._doc.Write(fileName, PRETTY_PRINT, true);
                return true;
            }
            finally
            {
                BackoutExtFiles(extFilesDoc);
            }
        }

        /// <summary>
        /// Saves the XML together with all attachments that are not archived. Archived entries are
        /// dropped from the zip. shouldIncludeFile, defaulting to false when null, decides which
        /// cloud-uploaded files are downloaded into the output.
        /// </summary>
        public bool SaveCompressedStripSome(string fileName, Func<string, bool> shouldIncludeFile = null, bool makeXssFilesLocal = false, Func<string, byte[]> xssFileGetter = null, Func<ExtFileType, byte[]> missingFilePlaceholder = null)
        {
            ExtFilesDoc extFilesDoc;
            SavePrereq(out extFilesDoc);

            try
            {
                if (_checkCRC)
                    SetCRC();
                XactDocExtFiles extFiles = this.ExtFiles;
                return SaveCompressedStripArchived(fileName, extFiles, false, externalPath: null, makeXssFilesLocal: makeXssFilesLocal, xssFileGetter: xssFileGetter, missingFilePlaceholder: missingFilePlaceholder, shouldIncludeFile: extFile =>  shouldIncludeFile.RunFunc(extFile.FileName, false));
            }
            finally
            {
                BackoutExtFiles(extFilesDoc);
            }
        }

        /// <summary>
        /// With an empty fileName nothing is written. Archived files are then deleted from
        /// externalPath or from in-memory storage instead; see CreateZipWithFilesStripArchived.
        /// </summary>
        public bool SaveCompressedStripArchived([NotNullAttribute] string fileName, bool attach, string externalPath = null, bool makeXssFilesLocal = false, Func<string, byte[]> xssFileGetter = null, Func<ExtFileType, byte[]> missingFilePlaceholder = null)
        {
            ExtFilesDoc extFilesDoc;
            SavePrereq(out extFilesDoc);

            try
            {
                if (_checkCRC)
                    SetCRC();
                XactDocExtFiles extFiles = this.ExtFiles;
                // Despite its name, this predicate selects the non-archived cloud-uploaded files
                // to fetch into the zip.
                bool shouldStripFile(ExtFileDoc extFile) => !extFile.Archived;
				return SaveCompressedStripArchived(fileName, extFiles, attach, externalPath, makeXssFilesLocal, xssFileGetter, missingFilePlaceholder, shouldStripFile);
            }
            finally
            {
                BackoutExtFiles(extFilesDoc);
            }
        }

        /// <summary>
        /// Saving is allowed only from the root, because the XML and attachment list belong to the
        /// whole Document. In single-zip mode, double-zipped attachments are unwrapped first. A
        /// copy of the attachment list is then appended under the root so it is serialised with the
        /// XML.
        /// </summary>
        private void SavePrereq(out ExtFilesDoc extFilesDoc)
        {
            extFilesDoc = null;
            if (_ele != null && _ele.Parent != null)
            {
                throw new Exception("Trying to call Save in the middle of the document. Make a copy first");
            }
            if (DoubleZip == false)
                ReadjustXML();
            XactDocExtFiles extFiles = ExtFiles;
            if (extFiles != null)
            {
                extFilesDoc = new ExtFilesDoc(extFiles._extFilesDoc);
                if (!extFilesDoc.IsEmpty())
                {
                    XactDoc tmpdoc = new XactDoc();
                    GetTopParent(tmpdoc);
                    tmpdoc.AppendChild(extFilesDoc);
                }
            }
        }

        /// <summary>
        /// Undoes what SavePrereq appended, so the in-memory tree never keeps the EXT_FILES
        /// element.
        /// </summary>
        private void BackoutExtFiles(ExtFilesDoc extFilesDoc)
        {
            if (extFilesDoc != null && !extFilesDoc.IsEmpty())
            {
                var doc = new XactDoc();
                GetTopParent(doc);
                doc.RemoveChild(extFilesDoc, null);
            }
        }

        private bool SaveCompressedStripArchived([NotNullAttribute] string fileName, XactDocExtFiles extFiles, bool attachToFile, string externalPath = null, bool makeXssFilesLocal = false, Func<string, byte[]> xssFileGetter = null, Func<ExtFileType, byte[]> missingFilePlaceholder = null, Func<ExtFileDoc, bool> shouldIncludeFile = null)
        {
            // An empty fileName means no zip is written; the call only strips archived files.
            bool hasFilename = fileName.Length > 0;
            XactDocZip zipStorage = CreateZipWithFilesStripArchived(extFiles, hasFilename, externalPath);
            if (extFiles != null && makeXssFilesLocal)
            {
                if (xssFileGetter == null)
                    throw new ArgumentNullException(nameof(xssFileGetter));
                if (missingFilePlaceholder == null)
                    throw new ArgumentNullException(nameof(missingFilePlaceholder));
                AddXssFilesIf(zipStorage, extFiles, xssFileGetter, missingFilePlaceholder, shouldIncludeFile);
            }
            return hasFilename == false || zipStorage.Save(fileName, attachToFile);
        }

        private bool SaveCompressed(string fileName, XactDocExtFiles extFiles, XWDateTime stripAllBefore, bool attachToFile, bool makeXssFilesLocal = false, Func<string, byte[]> xssFileGetter = null, Func<ExtFileType, byte[]> missingFilePlaceholder = null)
        {
            // With no date cut-off and no cloud files to bring local, the loaded zip container is
            // saved directly. This keeps existing entries as they are instead of copying them into
            // a new zip.
            if (stripAllBefore.DateTime == DateTime.MinValue &&
                extFiles != null && makeXssFilesLocal == false)
            {
                // block's old behavior used when no strip is requested.  
                AddXactDocContents(extFiles._extStorage);
                return extFiles._extStorage.Save(fileName, attachToFile);
            }
            XactDocZip zipStorage = CreateZipWithFiles(extFiles, stripAllBefore);
            if (extFiles != null && makeXssFilesLocal)
            {
                if (xssFileGetter == null)
                    throw new ArgumentNullException(nameof(xssFileGetter));
                if (missingFilePlaceholder == null)
                    throw new ArgumentNullException(nameof(missingFilePlaceholder));
                //strip does not require makeXssFilesLocal to be called,
                //but the strip has to remove the xss files as well.
                AddXssFilesIf(zipStorage, extFiles, xssFileGetter, missingFilePlaceholder,
                    extFile => XactZip.IsTimeAfter(extFile.FileName, stripAllBefore));
            }
            return zipStorage.Save(fileName, attachToFile);
        }

        private bool SaveCompressed(out byte[] newBArray, XactDocExtFiles extFiles, bool includeHeader,
            XWDateTime stripAllBefore, bool makeXssFilesLocal = false, Func<string, byte[]> xssFileGetter = null
            , Func<ExtFileType, byte[]> missingFilePlaceholder = null)
        {
            XactDocZip zipStorage = CreateZipWithFiles(extFiles, stripAllBefore);
            if (extFiles != null && makeXssFilesLocal)
            {
                if (xssFileGetter == null)
                    throw new ArgumentNullException(nameof(xssFileGetter));
                if (missingFilePlaceholder == null)
                    throw new ArgumentNullException(nameof(missingFilePlaceholder));
                //strip does not require makeXssFilesLocal to be called,
                //but the strip has to remove the xss files as well.
                AddXssFilesIf(zipStorage, extFiles, xssFileGetter, missingFilePlaceholder,
                    extFile => XactZip.IsTimeAfter(extFile.FileName, stripAllBefore));
            }
            return zipStorage.Save(out newBArray);
        }

        /// <summary>
        /// Builds a new zip holding the attachments kept by the date cut-off plus the current XML.
        /// </summary>
        private XactDocZip CreateZipWithFiles(XactDocExtFiles extFiles, XWDateTime stripAllBefore)
        {
            XactDocZip zipStorage = new XactDocZip(this.DoubleZip);
            if (extFiles != null)
            {
                extFiles._extStorage.CopyTo(zipStorage, stripAllBefore);
            }
            AddXactDocContents(zipStorage);
            return zipStorage;
        }

        /// <summary>
        /// Flags each attachment whose file name is in the list with SkipCollection. Other entries
        /// keep their current flag.
        /// </summary>
        public void MarkSkipCollectionExtFiles(List<string> previouslyArchivedFileNames)
        {
            XactDocExtFiles extFiles = this.ExtFiles;
            ExtFileDoc doc = new ExtFileDoc();
            if (extFiles != null && extFiles._extFilesDoc.GetFirst(doc))
            {
                do
                {
                    if (previouslyArchivedFileNames.Contains(doc.FileName))
                        doc.SkipCollection = true;
                } while (extFiles._extFilesDoc.GetNext(doc, doc));
            }
        }

        /// <summary>
        /// Adds cloud-uploaded attachments to the zip as lazy entries; their bytes are fetched only
        /// when the zip is written. Entries marked DoNotDataTransfer are skipped. If the fetch
        /// returns nothing, a placeholder for the file type is used instead. Double-zipped entries
        /// are wrapped again so that the stored bytes match their Adjusted flag.
        /// </summary>
        private void AddXssFilesIf(XactDocZip zipStorage, XactDocExtFiles extFiles, Func<string, byte[]> xssFileGetter, Func<ExtFileType, byte[]> missingFilePlaceholder, Func<ExtFileDoc, bool> fileInclusionEvaluator)
        {
            //the archived extFiles are on localStorage, so make sure they have been added before.
            ExtFileDoc extFile = new ExtFileDoc();
            if (extFiles._extFilesDoc.GetFirst(extFile))
            {
                do
                {
                    if (extFile.IsXSSUploaded && !extFile.DoNotDataTransfer && fileInclusionEvaluator(extFile))
                    {
                        string xssFilename = extFile.XSSFileName;
                        if (extFile.Adjusted)
                        {
                            DoubleZipProvider doubleZip = new DoubleZipProvider();
                            zipStorage.AddAttachment(extFile.FileName,
                                                     () => doubleZip.Do(xssFileGetter(xssFilename)
                                                                        .Map(bytes => ByteArrayIsNullOrEmpty(bytes) ? missingFilePlaceholder(extFile.FileTypeEnum): bytes)));
                        }
                        else
                        {
                            zipStorage.AddAttachment(extFile.FileName,
                                                     () => xssFileGetter(xssFilename)
                                                                                  .Map(bytes => !ByteArrayIsNullOrEmpty(bytes) ? bytes : missingFilePlaceholder(extFile.FileTypeEnum)));
                        }
                    }
                } while (extFiles._extFilesDoc.GetNext(extFile, extFile));
            }
        }

        internal bool ByteArrayIsNullOrEmpty(byte[] bytes) => bytes == null || bytes.Length == 0;

        public List<string> ListArchivedFiles() => ListArchivedFiles(ExtFiles);

        /// <summary>
        /// we need to pass in doc to the strip action and list filenames 
        /// the archived files are on the local storage but with the 
        /// strip action we cannot gaurantee that the xactdoc will be intact
        /// </summary>
        /// <returns></returns>
        public List<Tuple<string, string>> UnArchivedExtFileNamesAndIds()
        {
            List<Tuple<string, string>> extFileNamesAndIds = new List<Tuple<string, string>>();
            var extFile = new ExtFileDoc();
            if (ExtFiles != null && ExtFiles._extFilesDoc.GetFirst(extFile))
            {
                do
                {
                    if (!extFile.Archived)
                        extFileNamesAndIds.Add(new Tuple<string, string>(extFile.FileName, extFile.ID));
                } while (ExtFiles._extFilesDoc.GetNext(extFile, extFile));
            }
            return extFileNamesAndIds;
        }

        internal static List<string> ListArchivedFiles(XactDocExtFiles extFiles)
        {
            if (extFiles != null && extFiles._extFilesDoc != null)
                return extFiles._extFilesDoc.GetAllArchived();
            return new List<string>();
        }

        /// <summary>
        /// With a file name, archived attachments are left out of the copied zip. Without one they
        /// are deleted instead: from externalPath when given, otherwise from in-memory storage, so
        /// the document itself loses them.
        /// </summary>
        private XactDocZip CreateZipWithFilesStripArchived(XactDocExtFiles extFiles, bool hasFilename, 
                                                            string externalPath = null)
        {
            XactDocZip zipStorage = new XactDocZip(this.DoubleZip);
            if (extFiles != null)
            {
                List<string> archivedFiles = ListArchivedFiles(extFiles);
                if (hasFilename)
                {
                    extFiles._extStorage.CopyTo(zipStorage, archivedFiles, true);
                }
                else if (!string.IsNullOrEmpty(externalPath))
                {
                    foreach (var name in archivedFiles)
                    {
                        // GetPathInFolder returns null for names that resolve outside the folder,
                        // so such names are never deleted.
                        string fullPath = GetPathInFolder(externalPath, name);
                        if (fullPath != null && File.Exists(fullPath))
                            File.Delete(fullPath);
                    }
                }
                else 
                    extFiles._extStorage.RemoveFiles(archivedFiles);

            }
            if (hasFilename)
                AddXactDocContents(zipStorage);
            return zipStorage;
        }

        private void AddXactDocContents(XactDocZip zipStorage)
        {
            byte[] bytes;
            _doc.Write(out bytes, PRETTY_PRINT, true);
            // The headers captured on load are passed along, so the XML entry can keep its
            // original timestamps when _keepOriginalDateTime is set.
            zipStorage.SetXactDocContents(bytes, _originalXactDocHeader, _originalDoubleZipHeader, _keepOriginalDateTime);
        }
        public bool Save(string fileName, bool compressed)
        {
            var stripAllBefore = new XWDateTime();
            return this.Save(fileName, compressed, stripAllBefore);
        }

        /// <summary>
        /// Saves compressed and attaches to the given file.
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public bool SaveCompressedAndAttach(string fileName)
        {
            var stripAllBefore = new XWDateTime();
            return this.Save(fileName, true, stripAllBefore, true);
        }

        /// <summary>
        /// A null document counts as a successful save of null bytes.
        /// </summary>
        public static bool Save([CanBeNullAttribute] XactDoc doc, out byte[] bytes)
        {
            bytes = null;
            if (doc == null)
                return true;
            return doc.Save(out bytes, COMPRESS_DOC);

        }
        public bool Save(out byte[] newBArray, bool compressed)
        {
            var stripAllBefore = new XWDateTime();
            return this.Save(out newBArray, compressed, true, stripAllBefore);
        }

        /// <summary>
        /// This was added so we can compress a Xactdoc without the head element.
        /// </summary>
        /// <returns></returns>
        public bool Save(bool compressed, bool includeHeader, bool saveCurrentElementOnly, [NotNullAttribute] out byte[] newBArray)
        {
            var stripAllBefore = new XWDateTime();
            // Saving a sub-element goes through a detached copy, because saving in place from the
            // middle of a tree throws.
            if (saveCurrentElementOnly && this._ele != this._doc.HeadElement)
            {
                XactDoc doc = new XactDoc(this);
                return doc.Save(out newBArray, compressed, includeHeader, stripAllBefore);
            }
            return this.Save(out newBArray, compressed, includeHeader, stripAllBefore);
        }
        public bool Save(out byte[] newBArray, bool compressed, bool includeHeader)
        {
            var stripAllBefore = new XWDateTime();
            return this.Save(out newBArray, compressed, includeHeader, stripAllBefore);
        }

        /// <summary>
        /// saves XactDoc to a byte array, including all external
        /// files associated with the Xactdoc, if the Xactdoc is compressed.
        /// </summary>
        /// <param name="newBArray">output byte array</param>
        /// <param name="compressed">whether to uncompress byte array</param>
        /// <param name="includeHeader">If true saves the current XactDoc
        /// including the headerElement.  If false, saves only the current
        /// element.</param>
        public bool Save(out byte[] newBArray, bool compressed, bool includeHeader, XWDateTime stripAllBefore)
        {
            ExtFilesDoc extFilesDoc;
            SavePrereq(out extFilesDoc);

            try
            {
                if (_checkCRC)
                    SetCRC();
                XactDocExtFiles extFiles = this.ExtFiles;
                if (compressed)
                {
                    // includeHeader is not used on the compressed path; the zip always stores the
                    // full XML written with header.
                    return SaveCompressed(out newBArray, extFiles, includeHeader, stripAllBefore);
                }
                if (extFiles != null)
                {
                    throw new Exception("XactDoc is saving a non compressed format, but contains external references");
                }
                _doc.Write(out newBArray, PRETTY_PRINT, includeHeader);
                return true;
            }
            finally
            {
                BackoutExtFiles(extFilesDoc);
            }
        }

        /// <summary>
        /// saves XactDoc to a base64 string, including all external
        /// files associated with the Xactdoc, if the Xactdoc is compressed.
        /// </summary>
        /// <param name="newString">output string</param>
        /// <param name="compressed">whether to uncompress string</param>
        public bool SaveToString([NotNullAttribute] out string newString, bool compressed)
        {
            var stripAllBefore = new XWDateTime();
            return SaveToString(out newString, compressed, true, stripAllBefore);
        }


        /// <summary>
        /// SaveToString with ability to cut off all child elements
        /// </summary>
        public bool SaveToString(bool compressed, bool includeHeader, bool saveCurrentElementOnly, [NotNullAttribute] out string newString)
        {
            byte[] bytes;
            bool retVal = this.Save(compressed, includeHeader, saveCurrentElementOnly, out bytes);
            newString = retVal ? Convert.ToBase64String(bytes) : String.Empty;
            return retVal;
        }
        
        public bool SaveToString([NotNullAttribute] out string newString, bool compressed, bool includeHeader)
        {
            var stripAllBefore = new XWDateTime();
            return SaveToString(out newString, compressed, includeHeader, stripAllBefore);
        }
        /// <summary>
        ///  saves XactDoc to a base64 string, including all external
        /// files associated with the Xactdoc, if the Xactdoc is compressed.
        /// </summary>
        /// <param name="newString">output string</param>
        /// <param name="compressed">whether to uncompress string</param>
        /// <param name="includeHeader">If true saves the current XactDoc
        /// including the headerElement.  If false, saves only the current
        /// element.</param>
        public bool SaveToString([NotNullAttribute] out string newString, bool compressed, bool includeHeader, XWDateTime stripAllBefore)
        {
            byte[] bytes;
            bool retVal = this.Save(out bytes, compressed, includeHeader, stripAllBefore);
            newString = retVal ? Convert.ToBase64String(bytes) : String.Empty;
            return retVal;
        }
        /// <summary>
        /// loads XactDoc from byte array, including all external files associated
        /// with the Xactdoc, if the Xactdoc is compressed.  called nice names
        /// in the case of strange compiler confusion.
        /// </summary>
        /// <param name="bytes">input byte array</param>
        /// compressed= true
        public bool LoadZip([NotNullAttribute] byte[] bytes)
        {
            return Load(bytes, true);
        }

        /// <summary>
        /// saves XactDoc to a byte array, including all external
        /// files associated with the Xactdoc. Unlike its
        /// sister method, always saves compressed.
        /// </summary>
        /// <param name="bytes">output byte array</param>
        /// compressed= true
        public bool SaveZip(out byte[] bytes)
        {
            return Save(out bytes, true);
        }

        #endregion File Methods

        #region Checking Methods

        /// <summary>
        /// Empty means no child elements and no attributes. A text value alone does not count.
        /// </summary>
        protected bool IsEmpty()
        {
            return this._ele.FirstChild == null && this._ele.HasAttributes() == false;
        }

        public bool Equals(XactDoc peer)
        {
            if (peer == null)
                return false;
            return this._ele.EqualsIgnoreBlanks(peer._ele);
        }

        /// <summary>
        /// Two wrappers on the same element count as the same document even when they are different
        /// objects.
        /// </summary>
        protected bool IsSameDocument([CanBeNullAttribute] XactDoc peer)
        {
            if (this == peer)
                return true;
            if (peer != null)
            {
                if (peer._ele == this._ele)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Identical references, including a wrapper compared with itself, count as different only
        /// when the document has unsaved changes. Two nulls are equal, and one null is always
        /// different.
        /// </summary>
        public static bool IsDifferent(XactDoc a, XactDoc b)
        {
            if (a == b)
            {
                return a != null && a.XMLChanged;
            }
            
            if (a == null || b == null)
                return true;
            return !a.Equals(b);

        }

        #endregion Checking Methods

        #region Element and Document Dumping
        /// <summary>
        /// Returns the entire internal document.  Use of this
        /// function should be limited to copying document from
        /// one part of the system to another.
        /// </summary>
        /// <returns></returns>
        public Document GetDOM()
        {
            return this._doc;
        }

        public Document GetDOMForExtFiles()
        {
            XactDocExtFiles extFiles = this.ExtFiles;

            if (extFiles == null)
                return null;

            return extFiles._extFilesDoc.GetDOM();
        }


        public string DOMCulture 
        {
            get { return _doc != null ? _doc.Culture : string.Empty; }
            set { if (_doc != null) _doc.Culture = value; }     
        }
        /// <summary>
        /// Returns the current internal element.  Use of this
        /// function should be limited to copying document from
        /// one part of the system to another.
        /// </summary>
        /// <returns></returns>
        [NotNullAttribute]
        public Element Element { get { return this._ele; } }
        public ElementCache ElementCache { get { return this._ele.ElementCache; } }

        /// <summary>
        /// Builds "key:value;key:value" with no trailing separator. Keys and values are not
        /// escaped, so a ':' or ';' inside them corrupts the round trip through
        /// GetDictFromNameValStr.
        /// </summary>
        public static string GetNameValStrFromDictionaryEnumerator([NotNullAttribute] System.Collections.IDictionaryEnumerator iter)
        {
            string nameValList = "";
            while (iter.MoveNext())
            {
                nameValList += iter.Key.ToString() + KEYVAL_SEPARATOR + iter.Value + ITEM_SEPARATOR;
            }
            if (nameValList.Length > 0)
            {
                nameValList = nameValList.Remove(nameValList.Length - 1, 1);
            }
            return nameValList;

        }

        public static string GetNameValStrFromDict([NotNullAttribute] Dictionary<string, string> dict)
        {
            string nameValList = string.Empty;
            foreach (KeyValuePair<string, string> item in dict)
            {
                nameValList += item.Key + KEYVAL_SEPARATOR + item.Value + ITEM_SEPARATOR;
            }
            if (nameValList.Length > 0)
            {
                nameValList = nameValList.Remove(nameValList.Length - 1, 1);
            }
            return nameValList;

        }

        public static string GetNameValObjFromDict([NotNullAttribute] Dictionary<string, object> dict)
        {
            string nameValList = String.Empty;
            foreach (KeyValuePair<string, object> item in dict)
            {
                nameValList += item.Key + KEYVAL_SEPARATOR + item.Value + ITEM_SEPARATOR;
            }
            if (nameValList.Length > 0)
            {
                nameValList = nameValList.Remove(nameValList.Length - 1, 1);
            }
            return nameValList;

        }

        /// <summary>
        /// Splits on ';' and then on the first ':' only. "a:1;b:x:y;c" gives a=1 and b=x:y, and
        /// drops c. Later duplicate keys overwrite earlier ones.
        /// </summary>
        public static Dictionary<string, string> GetDictFromNameValStr(string str)
        {
            Dictionary<string, string> nameVal = new Dictionary<string, string>();
            if( String.IsNullOrEmpty(str) == false)
            {
                string[] srray = str.Split(ITEM_SEPARATOR);
                foreach (string val in srray)
                {
                    if (String.IsNullOrEmpty(val) == false)
                    {
                        string[] srray2 = val.Split(new char[] { KEYVAL_SEPARATOR }, 2);
                        if (srray2.Length > 1)
                        {
                            nameVal[srray2[0]] = srray2[1];
                        }
                    }
                }
            }
            return nameVal;
        }
        public static Dictionary<string, object> GetDictFromNameValObj(string str)
        {
            Dictionary<string, object> nameVal = new Dictionary<string, object>();
            if (String.IsNullOrEmpty(str) == false)
            {
                string[] srray = str.Split(ITEM_SEPARATOR);
                foreach (string val in srray)
                {
                    if (String.IsNullOrEmpty(val) == false)
                    {
                        string[] srray2 = val.Split(new char[] { KEYVAL_SEPARATOR }, 2);
                        if (srray2.Length > 1)
                        {
                            nameVal[srray2[0]] = srray2[1];
                        }
                    }
                }
            }
            return nameVal;
        }

		/// <summary>
		/// Same format as GetDictFromNameValStr, but duplicates and their order are kept.
		/// </summary>
		public static List<KeyValuePair<string, string>> GetPreferencesFromSerializedString(string str)
		{
			var preferences = new List<KeyValuePair<string, string>>();
			if (String.IsNullOrEmpty(str) == false)
			{
				string[] nameValuePairs = str.Split(ITEM_SEPARATOR);
				var splitter = new char[] { KEYVAL_SEPARATOR };
				foreach (string nameValuePair in nameValuePairs)
				{
					if (String.IsNullOrEmpty(nameValuePair) == false)
					{
						string[] pair = nameValuePair.Split(splitter, 2);
						if (pair.Length == 2)
							preferences.Add(new KeyValuePair<string, string>(pair[0], pair[1]));
					}
				}
			}
			return preferences;
		}

        /// <summary>
        /// Will returns a bool true if two NameValList strings have the same Name/Value items in the list.  This
        /// does NOT have to be in the same order.
        /// </summary>
        /// <param name="list1"></param>
        /// <param name="list2"></param>
        /// <returns></returns>
        public static bool CompareNameValStrings(string list1, string list2)
        {
            var dict1 = GetDictFromNameValStr(list1);
            var dict2 = GetDictFromNameValStr(list2);

            if (dict1.Count != dict2.Count)
                return false;

            foreach (var pair in dict1)
            {
                string otherValue;
                if (!dict2.TryGetValue(pair.Key, out otherValue))
                    return false;

                if (otherValue != pair.Value)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Dumps doc values to a string
        /// </summary>
        /// <returns>element dump</returns>
        public string Dump()
        {
            return this._ele.AttrDump;
        }
        #endregion Element and Document Dumping

        #region Element Protected Methods

        #region Tag Checking Methods

        /// <summary>
        /// The "converted" attribute on the head element holds a comma-separated list of conversion
        /// flags. It is read from whichever element is the head, whatever this wrapper points to.
        /// </summary>
        private KeyList BuildConvertedTags()
        {
            string newTags = this._doc.HeadElement.GetStringAttribute(DOC_TAG_CONVERTED);
            KeyList list = new KeyList();
            list.FillFromCommaDelimitedList(newTags);
            return list;
        }

        /// <summary>
        /// returns true if a flag in head element exsits, meaning
        /// updates on the current doc don't have to be made.
        /// </summary>
        /// <param name="flag">the updated flag</param>
        /// <returns>true if updated</returns>
        protected bool ConvertedTagExists(string flag)
        {
            if (_convertedTagsList == null)
                _convertedTagsList = BuildConvertedTags();
            return _convertedTagsList.Contains(flag);
        }

        protected void SetConvertedTag(string flag, bool val)
        {
            if (_convertedTagsList == null)
                _convertedTagsList = BuildConvertedTags();
            if (val == true)
            {
                _convertedTagsList.Add(flag);
            }
            else
            {
                _convertedTagsList.Remove(flag);
            }
            // The cache and the attribute are both updated, so they cannot drift apart.
            string newTags = _convertedTagsList.GetCommaDelimitedList();
            this._doc.HeadElement.WriteAttribute(DOC_TAG_CONVERTED, newTags);
        }


        #endregion Tag checking methods

        #region DocRetrieval

        /// <summary>
        /// Returns true if the child doc exists
        /// </summary>
        /// <param name="doc">the doc to reference</param>
        /// <returns>true if doc exists</returns>
        protected bool DoesChildExist([NotNullAttribute] XactDoc doc)
        {
            XMLTag tag = doc.EleTag;
            return ReadXMLElement(tag) != null;
        }


        /// <summary>
        /// Returns true if the current doc has any children
        /// </summary>
        /// <returns>true if doc exists</returns>
        protected bool HasChildren()
        {
            return _ele.FirstChild != null;
        }

        /// <summary>
        /// Both wrappers must be on the same Document; the position is computed on the shared
        /// element tree.
        /// </summary>
        protected int GetChildPos([NotNullAttribute] XactDoc xactDoc)
        {
            if (xactDoc._doc != _doc)
                throw new Exception("Documents differ in XactDoc.GetChildPos");
            return _ele.GetChildPos(xactDoc._ele);
        }

        /// <summary>
        /// Looks the ID up across the whole Document, not only under this element, and re-points
        /// 'doc' at the result.
        /// </summary>
        public bool GetDocFromID([NotNullAttribute] string id, [NotNullAttribute] XactDoc doc)
        {
            //get the element with the corresponding id
            Element ele = _doc.GetElementFromIDTag(id);
            if (ele == null)	//element with the corresponding id doesn't exist
                return false;
            //assign the found element reference to the document
            AssignRef(doc, ele);
            return true;
        }

        public string GetAttrFromID([NotNullAttribute] string id, XMLTag tag)
        {
            Element ele = _doc.GetElementFromIDTag(id);
            if (ele == null)
                return null;
            return ele.GetAttributeValue(tag);
        }

        public bool IDExists([NotNullAttribute] string id)
        {
            //get the element with the corresponding id
            Element ele = _doc.GetElementFromIDTag(id);
            if (ele == null)	//element with the corresponding id doesn't exist
                return false;
            return true;
        }

        /// <summary>
        /// Moves this wrapper back to the root and drops cached sub-elements taken from the old
        /// position.
        /// </summary>
        public void ResyncToHeadElement()
        {
            this._ele = this._doc.HeadElement;
            DestroySubElements();
        }

        protected int CountElementsWithID()
        {
            return _doc.CountElementsWithID();
        }

        /// <summary>
        /// numAncestors 1 is the parent, 2 the grandparent, and so on. Values of 0 or less also
        /// give the parent.
        /// </summary>
        protected bool GetParent([NotNullAttribute] XactDoc parent, int numAncestors)
        {
            Element pEle = _ele.Parent;
            for (int i = 1; i < numAncestors; ++i)
            {
                if (pEle == null)
                    return false;
                pEle = pEle.Parent;
            }
            if (pEle != null)
            {
                AssignRef(parent, pEle);
                return true;
            }
            return false;
        }

        protected bool GetParent([NotNullAttribute] XactDoc parent)
        {
            Element ele = _ele.Parent;
            if (ele != null)
            {
                AssignRef(parent, ele);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Always succeeds, because every Document has a head element.
        /// </summary>
        protected bool GetTopParent([NotNullAttribute] XactDoc topParent)
        {
            Element ele = _doc.HeadElement;
            AssignRef(topParent, ele);
            return true;
        }

        protected bool GetFirstChild([NotNullAttribute] XactDoc xactDoc)
        {
            Element child = _ele.FirstChild;
            if (child != null)
            {
                AssignRef(xactDoc, child);
                return true;
            }
            return false;

        }

        protected bool GetLastChild([NotNullAttribute] XactDoc xactDoc)
        {
            Element child = _ele.LastChild;
            if (child != null)
            {
                AssignRef(xactDoc, child);
                return true;
            }
            return false;
        }

        protected bool GetNextChild([NotNullAttribute] XactDoc xactDoc, [NotNullAttribute] XactDoc nextDoc)
        {
            Element child = xactDoc._ele.NextSib;
            if (child != null)
            {
                AssignRef(nextDoc, child);
                return true;
            }
            return false;
        }

        protected bool GetPrevChild([NotNullAttribute] XactDoc xactDoc, [NotNullAttribute] XactDoc prevDoc)
        {
            Element child = xactDoc._ele.PrevSib;
            if (child != null)
            {
                AssignRef(prevDoc, child);
                return true;
            }
            return false;
        }

        protected bool GetNthChild(int n, [NotNullAttribute] XactDoc xactDoc)
        {
            Element ele = _ele.GetNthChild(n);
            if (ele == null)
                return false;
            AssignRef(xactDoc, ele);
            return true;
        }

        protected int GetChildCount()
        {
            Element child = _ele.FirstChild;
            int count = 0;
            while (child != null)
            {
                ++count;
                child = child.NextSib;
            }
            return count;
        }

        /// <summary>
        /// recursively count all children
        /// </summary>
        /// <returns></returns>
        protected int GetChildCountRecursive()
        {
            XactDoc child = new XactDoc();
            Element ele = _ele.FirstChild;
            int count = 0;
            while (ele != null)
            {
                AssignRef(child, ele);
                count += child.GetChildCountRecursive() + 1;
                ele = ele.NextSib;
            }
            return count;
        }

        /// <summary>
        /// The tag to look for is taken from the EleTag of the type of 'xactDoc' passed in, so the
        /// cursor's class selects which children match.
        /// </summary>
        protected bool GetFirstChildCheckTag([NotNullAttribute] XactDoc xactDoc)
        {
            XMLTag tag = xactDoc.EleTag;
            Element child = _ele.FirstChild;
            while (child != null)
            {
                if (child.Tag == tag)
                {
                    AssignRef(xactDoc, child);
                    return true;
                }
                child = child.NextSib;
            }
            return false;
        }

        protected bool GetLastChildCheckTag([NotNullAttribute] XactDoc xactDoc)
        {
            XMLTag tag = xactDoc.EleTag;
            Element child = _ele.LastChild;
            while (child != null)
            {
                if (child.Tag == tag)
                {
                    AssignRef(xactDoc, child);
                    return true;
                }
                child = child.PrevSib;
            }
            return false;

        }

        /// <summary>
        /// The tag comes from nextDoc's EleTag and the start position from xactDoc. Passing the
        /// same object as both is how callers iterate.
        /// </summary>
        protected bool GetNextChildCheckTag([NotNullAttribute] XactDoc xactDoc, [NotNullAttribute] XactDoc nextDoc)
        {
            XMLTag tag = nextDoc.EleTag;
            Element child = xactDoc._ele.NextSib;
            while (child != null)
            {
                if (child.Tag == tag)
                {
                    AssignRef(nextDoc, child);
                    return true;
                }
                child = child.NextSib;
            }
            return false;
        }

        protected bool GetPrevChildCheckTag([NotNullAttribute] XactDoc xactDoc, [NotNullAttribute] XactDoc prevDoc)
        {
            XMLTag tag = prevDoc.EleTag;
            Element child = xactDoc._ele.PrevSib;
            while (child != null)
            {
                if (child.Tag == tag)
                {
                    AssignRef(prevDoc, child);
                    return true;
                }
                child = child.PrevSib;
            }
            return false;

        }

        /// <summary>
        /// n counts only children with the matching tag and starts at 0.
        /// </summary>
        protected bool GetNthChildCheckTag(int n, [NotNullAttribute] XactDoc xactDoc)
        {
            XMLTag tag = xactDoc.EleTag;
            Element child = _ele.FirstChild;
            int index = 0;
            while (child != null)
            {
                if (child.Tag == tag)
                {
                    if (index == n)
                    {
                        AssignRef(xactDoc, child);
                        return true;
                    }
                    else
                        ++index;
                }
                child = child.NextSib;
            }
            return false;

        }

        protected int GetChildCountCheckTag(XMLTag tag)
        {
            Element child = _ele.FirstChild;
            int count = 0;
            while (child != null)
            {
                if (child.Tag == tag)
                {
                    ++count;
                }
                child = child.NextSib;
            }
            return count;
        }

        /// <summary>
        /// returns true if there is an xactDoc of the proper tag type with the given attributeTag with the passed value
        /// </summary>
        /// <param name="attributeTag">the attribute tag / value pair</param>
        /// <param name="attr">the attribute value</param>s
        /// <param name="xactDoc">the doc to reference</param>
        /// <returns>returns true if the xactdoc is of the proper name and has the attribute</returns>
        public bool GetChildWithAttribute(XMLTag attributeTag, string attr, [NotNullAttribute] XactDoc xactDoc)
        {
            XMLTag tag = xactDoc.EleTag;
            Element child = _ele.FirstChild;
            //look through children in sibling order
            while (child != null)
            {
                // verify we have a sibling of the proper name
                if (child.Tag == tag)
                {
                    //now check for the attribute value
                    if (child.GetAttributeValue(attributeTag) == attr)
                    {
                        AssignRef(xactDoc, child);
                        return true;
                    }
                }
                child = child.NextSib;
            }
            return false;
        }

        /// <summary>
        /// Moves the cursor itself to its next sibling, with no tag check.
        /// </summary>
        protected bool FillNextChild([NotNullAttribute] XactDoc xactDoc)
        {
            Element child = xactDoc._ele.NextSib;
            if (child != null)
            {
                AssignRef(xactDoc, child);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the first direct child with the tag. Deeper levels are not searched.
        /// </summary>
        public static Element FindXMLChildElement([NotNullAttribute] Element parent, [NotNullAttribute] string name)
        {
            XMLTag tag = XMLTagStrings.GetTag(name);
            return FindXMLChildElement(parent, tag);
        }

        public static Element FindXMLChildElement([NotNullAttribute] Element parent, XMLTag tag)
        {
            Element child = parent.FirstChild;
            while (child != null)
            {
                if (child.Tag == tag)
                    return child;
                child = child.NextSib;
            }
            return null;
        }

        public static Element FindXMLChildElement([NotNullAttribute] Element parent, [NotNullAttribute] string name, string type)
        {
            XMLTag tag = XMLTagStrings.GetTag(name);
            return FindXMLChildElement(parent, tag, type);
        }

        /// <summary>
        /// An empty type matches the first child with the tag, whatever its type attribute.
        /// </summary>
        public static Element FindXMLChildElement([NotNullAttribute] Element parent, XMLTag tag, string type)
        {
            Element child = parent.FirstChild;
            while (child != null)
            {
                if (child.Tag == tag)
                {
                    if (!string.IsNullOrEmpty(type))
                    {
                        if (child.GetAttributeValue(ATTR_TYPE) == type)
                            return child;
                    }
                    else
                        return child;

                }
                child = child.NextSib;
            }
            return null;
        }

        protected Element ReadXMLElement(XMLTag tag)
        {
            return FindXMLChildElement(this._ele, tag);
        }

        #endregion DocRetrieval

		#region AttributeManagement

        public static void CopyValueBetweenDocs(XactDoc copyDocFrom,XMLTag attributeToCopy,XactDoc pasteDocTo, XMLTag attributeToPaste)
        {
            pasteDocTo.Write(attributeToPaste, copyDocFrom.ReadString(attributeToCopy));
        }

        #endregion AttributeManagement

        #region ModificationLevel

        /// <summary>
        /// The child is always a copy. A child that is still attached elsewhere is first detached
        /// by copying, and its attachment IDs are merged into this Document and renamed on clash.
        /// The caller's wrapper is then re-pointed at the inserted element. Adding a wrapper from
        /// this same Document throws.
        /// </summary>
        protected void AppendChild([NotNullAttribute] XactDoc xactDoc)
        {
            if (this._doc == xactDoc._doc)
                throw new Exception("Document already attached in XactDoc.AppendChild");
            if (xactDoc._ele.Parent != null)
                xactDoc = new XactDoc(xactDoc);
            // Merging must run before CopyElement. It may rewrite extFile_ attribute values in the
            // source, and the copy has to carry the new IDs.
            CombineExtFilesFromDoc(xactDoc);
			Element ele = _doc.CopyElement(xactDoc._ele, true);
			_ele.AppendChild(ele);
            AssignRef(xactDoc, ele);
        }

        protected void AddChildBefore([NotNullAttribute]XactDoc beforeXactDoc, [NotNullAttribute] XactDoc xactDoc)
        {
            if (beforeXactDoc._doc != this._doc)
                throw new Exception("Documents differ in XactDoc.AddChildBefore");
            if (this._doc == xactDoc._doc)
                throw new Exception("Document already attached in XactDoc.AddChildBefore");
            if (xactDoc._ele.Parent != null)
                xactDoc = new XactDoc(xactDoc);
            CombineExtFilesFromDoc(xactDoc);
			Element ele = _doc.CopyElement(xactDoc._ele, true);
			_ele.InsertChild(beforeXactDoc._ele, ele);
            AssignRef(xactDoc, ele);
        }

        protected void AddChildAfter([NotNullAttribute] XactDoc afterXactDoc, [NotNullAttribute] XactDoc xactDoc)
        {
            if (afterXactDoc._doc != this._doc)
                throw new Exception("Documents differ in XactDoc.AddChildAfter");
            if (this._doc == xactDoc._doc)
                throw new Exception("Document already attached in XactDoc.AddChildAfter");
            if (xactDoc._ele.Parent != null)
                xactDoc = new XactDoc(xactDoc);
            CombineExtFilesFromDoc(xactDoc);
			Element ele = _doc.CopyElement(xactDoc._ele, true);
			if (afterXactDoc._ele.NextSib != null)
			{
				_ele.InsertChild(afterXactDoc._ele.NextSib, ele);
				AssignRef(xactDoc, ele);
			}
			else
			{
				_ele.AppendChild(ele);
				AssignRef(xactDoc, ele);
			}
        }

		/// <summary>
		/// Add the doc to the front of the child list.
		/// </summary>
		/// <param name="xactDoc"></param>
		protected void AddChildAtFront([NotNullAttribute] XactDoc xactDoc)
		{
			// The exception text names AddChildBefore, although it is raised from AddChildAtFront.
			if (this._doc == xactDoc._doc)
				throw new Exception("Document already attached in XactDoc.AddChildBefore");
			if (xactDoc._ele.Parent != null)
				xactDoc = new XactDoc(xactDoc);
			CombineExtFilesFromDoc(xactDoc);
			Element ele = _doc.CopyElement(xactDoc._ele, true);
			// Inserting before null places the element first.
			_ele.InsertChild(null, ele);
			AssignRef(xactDoc, ele);
		}

		/// <summary>
		/// Releases every attachment referenced by the subtree before detaching it. With an
		/// externalPath, files whose ref count drops to zero are also deleted from that folder.
		/// </summary>
		protected void RemoveChild(XactDoc xactDoc, string externalPath = null)
        {
            if (xactDoc == null)
                return;

            if (this._doc != xactDoc._doc)
                throw new Exception("Documents differ in XactDoc.RemoveChild");
			if (ExtFiles != null)
			{
				RemoveExternalReferences(this, xactDoc._ele, externalPath);
			}
            _ele.RemoveChild(xactDoc._ele);
        }

        protected void RemoveAllChildren()
        {
            while (true)
            {
                Element child = _ele.FirstChild;
                if (child == null)
                    break;
                RemoveExternalReferences(this, child, null);
                _ele.RemoveChild(child);
            }
        }

        /// <summary>
        /// Like RemoveChild and RemoveAllChildren, this releases attachment references.
        /// </summary>
        protected void RemoveChildrenCheckTag(XMLTag tag)
        {
            Element child = _ele.FirstChild;
            Element next;
            while (child != null)
            {
                // The next sibling is read before removal; afterwards the removed element no
                // longer links to it.
                next = child.NextSib;
                if (child.Tag == tag)
                {
                    RemoveExternalReferences(this, child, null);
                    _ele.RemoveChild(child);
                }
                child = next;
            }
        }

        /// <summary>
        /// With cleanEmptyAncestors, ancestors left with no children are removed too. The walk
        /// stops below the root, so the head element is never removed.
        /// </summary>
        protected void RemoveSelf(bool cleanEmptyAncestors)
        {
            Element parent = _ele.Parent;
            if (parent != null)
            {
                RemoveExternalReferences(this, _ele, null);
                parent.RemoveChild(_ele);
                if (cleanEmptyAncestors)
                {
                    Element next;
                    //go up recursively
                    while (parent.FirstChild == null)
                    {
                        next = parent.Parent;

                        //remove it from its parent
                        if (next == null || next.Parent == null)
                            break;
                        next.RemoveChild(parent);
                        parent = next;
                    }
                }
            }
        }

        /// <summary>
        /// Removes, bottom-up, every descendant with no value, no children and no attributes.
        /// Attachment references are not released here.
        /// </summary>
        private static void RemoveEmpties([NotNullAttribute] Element ele)
        {
            Element child = ele.FirstChild;
            if (child != null) // we don't allow value,attributes so can't be both empty
            {
                Element next;
                while (child != null)
                {
                    next = child.NextSib;
                    RemoveEmpties(child);
                    child = next;
                }
            }

            if (ele.Value == null && ele.FirstChild == null && !ele.HasAttributes())
            {
                Element parent = ele.Parent;
                if (parent != null)
                    parent.RemoveChild(ele);
            }
        }

        public void RemoveEmpties()
        {
            // Cached sub-elements may point at elements about to be removed, so they are dropped
            // first.
            DestroySubElements();

            Element child = _ele.FirstChild;
            if (child != null) // we don't allow value,attributes so can't be both empty
            {
                Element next;
                while (child != null)
                {
                    next = child.NextSib;
                    RemoveEmpties(child);
                    child = next;
                }
            }

        }

        /// <summary>
        /// Sorts the head element, not this wrapper's element.
        /// </summary>
        public void SortAttributes()
        {
            this._doc.HeadElement.SortAttributes();
        }

        public void SortElementsAndAttributes()
        {
            this._ele.SortElementsAndAttributes();
        }

        /// <summary>
        /// if an attribute is common on all elements in this level they can be sorted by it
        /// </summary>
        public void SortElementsByAttributeValue([NotNullAttribute]string attribName, bool numeric, bool ascending)
        {
            this._ele.SortElementsByAttributeValue(attribName, numeric, ascending);
        }

        public void MoveToFront()
        {
            _ele.MoveToFront();
        }

        public void MoveToPrev()
        {
            _ele.MoveToPrev();
        }

        public void MoveToNext()
        {
            _ele.MoveToNext();
        }

        public void MoveToNth(uint pos)
        {
            // checked makes a position above int.MaxValue throw OverflowException instead of
            // wrapping negative.
            _ele.MoveToNth(checked((int)pos));
        }

        // Named by Shared.Project's photo, video and album models (as 006's XactDoc has it).
        public void MoveBefore([NotNullAttribute] XactDoc peer)
        {
            _ele.MoveBefore(peer._ele);
        }

        public void MoveAfter([NotNullAttribute] XactDoc peer)
        {
            _ele.MoveAfter(peer._ele);
        }

        protected static void SwapChildrenPositions([NotNullAttribute] XactDoc doc1, [NotNullAttribute] XactDoc doc2)
        {
            Element.SwapChildrenPositions(doc1._ele, doc2._ele);
        }

        /// <summary>
        /// Moves this element among its siblings so that they stay ordered by the given string
        /// attribute, compared ordinally. It is placed before the first sibling whose value is
        /// greater or equal. Nothing happens if the attribute is missing or there is no parent.
        /// </summary>
        protected void ResortPositionFromStringAttribute(XMLTag tag)
        {
            string val;
            if (!ReadString(tag, out val))
                return;

            Element parent = this._ele.Parent;
            if (parent == null)
                return;

            // Detaching first keeps the element from being compared with itself.
            parent.DetachChild(this._ele);
            for (Element ds = parent.FirstChild; ds != null; ds = ds.NextSib)
            {
                string dsVal = ds.GetStringAttribute(tag);
                if (String.CompareOrdinal(val, dsVal) <= 0)
                {
                    parent.InsertChild(ds, this._ele);
                    return;
                }
            }
            parent.AppendChild(this._ele);
        }

        #endregion ModificationLevel

        #region AttributeManagement
        protected bool AttributeExists(XMLTag tag)
        {
            return _ele.FindAttributeName(tag);
        }

        protected void RemoveAttribute(XMLTag tag)
        {
            _ele.RemoveAttribute(tag);
        }

        protected XMLTag[] GetAttributes()
        {
            int attrCount = _ele.GetAttributeCount();
            var tags = new XMLTag[attrCount];
            for (int i = 0; i < attrCount; ++i)
            {
                XMLTag tag;
                string val;
                _ele.GetAttribute(i, out tag, out val);
                tags[i] = tag;
            }
            return tags;
        }

        protected bool IsAttributeEqualTo(XMLTag tag, byte[] value)
        {
            return _ele.IsAttributeEqualTo(tag, value);
        }
        #endregion AttributeManagement

        #region Attribute Read / Write
        #region Bool
        protected bool ReadBool(XMLTag tag)
        {
            return _ele.GetBoolAttribute(tag);
        }

        protected bool ReadBool(XMLTag tag, out bool retVal)
        {
            return _ele.GetBoolAttribute(tag, out retVal);
        }

        protected void Write(XMLTag tag, bool val)
        {
            _ele.WriteAttribute(tag, val);
        }

        protected void WriteEmptyIsSig(XMLTag tag, bool val)
        {
            _ele.WriteAttributeEmptyIsSig(tag, val);
        }
        #endregion Bool

        #region Nullable bool
        /// <summary>
        /// Reads a string attribute and parses it with bool.TryParse. A missing or unparsable value
        /// gives null.
        /// </summary>
        protected bool? ReadNullableBool(XMLTag tag)
        {
            string val;
            bool b;
            if (ReadString(tag, out val) && bool.TryParse(val, out b))
            {
                return b;
            }
            return null;
        }
        protected bool? ReadNullableBoolValue(XMLTag tag)
        {
            bool b;
            return ReadBool(tag, out b) ? b : (bool?) null;
        }

        /// <summary>
        /// null writes a null value; WriteNullBool removes the attribute instead.
        /// </summary>
        protected void Write(XMLTag tag, bool? val)
        {
            string value = null;
            if (val.HasValue)
                value = val.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
            Write(tag, value);
        }

        protected void WriteNullBool(XMLTag tag, bool? val)
        {
            if (val == null)
            {
                RemoveAttribute(tag);
                return;
            }
            WriteEmptyIsSig(tag, val.Value);
        }
        #endregion Nullable bool

        #region byte
        protected byte ReadByte(XMLTag tag)
        {
            return _ele.GetByteAttribute(tag);
        }

        protected bool ReadByte(XMLTag tag, out byte retVal)
        {
            return _ele.GetByteAttribute(tag, out retVal);
        }

        protected void Write(XMLTag tag, byte val)
        {
            _ele.WriteAttribute(tag, val);
        }

        protected void WriteEmptyIsSig(XMLTag tag, byte val)
        {
            _ele.WriteAttributeEmptyIsSig(tag, val);
        }
        #endregion byte

        #region sbyte
        protected sbyte ReadSByte(XMLTag tag)
        {
            return _ele.GetSByteAttribute(tag);
        }

        protected bool ReadSByte(XMLTag tag, out sbyte retVal)
        {
            return _ele.GetSByteAttribute(tag, out retVal);
        }

        protected void Write(XMLTag tag, sbyte val)
        {
            _ele.WriteAttribute(tag, val);
        }

        protected void WriteEmptyIsSig(XMLTag tag, sbyte val)
        {
            _ele.WriteAttributeEmptyIsSig(tag, val);
        }
        #endregion sbyte

        #region short

        /// <summary>
        /// retrieves an attribute of type short
        /// </summary>
        /// <param name="tag">the attribute tag</param>
        /// <returns>the attribute value</returns>
        protected short ReadShort(XMLTag tag)
        {
            return _ele.GetShortAttribute(tag);
        }

        /// <summary>
        /// retrieves an attribute of type short
        /// </summary>
        /// <param name="tag">the attribute tag</param>
        /// <param name="retVal">the attribute value</param>
        /// <returns>the function value is false if the attribute is undefined</returns>
        protected bool ReadShort(XMLTag tag, out short retVal)
        {
            return _ele.GetShortAttribute(tag, out retVal);
        }

        /// <summary>
        /// writes an attribute of type short
        /// </summary>
        /// <param name="tag">the attribute tag</param>
        /// <param name="val">the attribute value</param>
        protected void Write(XMLTag tag, short val)
        {
            _ele.WriteAttribute(tag, val);
        }

        protected void WriteEmptyIsSig(XMLTag tag, short val)
        {
            _ele.WriteAttributeEmptyIsSig(tag, val);
        }
        #endregion short

        #region ushort

        /// <summary>
        /// retrieves an attribute of type ushort
        /// </summary>
        /// <param name="tag">the attribute tag</param>
        /// <returns>the attribute value</returns>
        protected ushort ReadUShort(XMLTag tag)
        {
            return _ele.GetUShortAttribute(tag);
        }

        /// <summary>
        /// retrieves an attribute of type ushort
        /// </summary>
        /// <param name="tag">the attribute tag</param>
        /// <param name="retVal">the attribute value</param>
        /// <returns>the function value is false if the attribute is undefined</returns>
        protected bool ReadUShort(XMLTag tag, out ushort retVal)
        {
            return _ele.GetUShortAttribute(tag, out retVal);
        }

        /// <summary>
        /// writes an attribute of type ushort
        /// </summary>
        /// <param name="tag">the attribute tag</param>
        /// <param name="val">the attribute value</param>
        protected void Write(XMLTag tag, ushort val)
        {
            _ele.WriteAttribute(tag, val);
        }

        protected void WriteEmptyIsSig(XMLTag tag, ushort val)
        {
            _ele.WriteAttributeEmptyIsSig(tag, val);
        }
        #endregion ushort

        #region int

        /// <summary>
        /// retrieves an attribute of type int
        /// </summary>
        /// <param name="tag">the attribute tag</param>
        /// <returns>the attribute value</returns>
        protected int ReadInt(XMLTag tag)
        {
            return _ele.GetIntAttribute(tag);
        }

        /// <summary>
        /// retrieves an attribute of type int
        /// </summary>
        /// <param name="tag">the attribute tag</param>
        /// <param name="retVal">the attribute value</param>
        /// <returns>the function value is false if the attribute is undefined</returns>
        protected bool ReadInt(XMLTag tag, out int retVal)
        {
            return _ele.GetIntAttribute(tag, out retVal);
        }

        /// <summary>
        /// writes an attribute of type int
        /// </summary>
        /// <param name="tag">the attribute tag</param>
        /// <param name="val">the attribute value</param>
        protected void Write(XMLTag tag, int val)
        {
            _ele.WriteAttribute(tag, val);
        }

        protected void WriteEmptyIsSig(XMLTag tag, int val)
        {
            _ele.WriteAttributeEmptyIsSig(tag, val);
        }
        #endregion int

        #region uint

        /// <summary>
        /// retrieves an attribute of type uint
        /// </summary>
        /// <param name="tag">the attribute tag</param>
        /// <returns>the attribute value</returns>
        protected uint ReadUInt(XMLTag tag)
        {
            return _ele.GetUIntAttribute(tag);
        }

        /// <summary>
        /// retrieves an attribute of type uint
        /// </summary>
        /// <param name="tag">the attribute tag</param>
        /// <param name="retVal">the attribute value</param>
        /// <returns>the function value is false if the attribute is undefined</returns>
        protected bool ReadUInt(XMLTag tag, out uint retVal)
        {
            return _ele.GetUIntAttribute(tag, out retVal);
        }

        /// <summary>
        /// writes an attribute of type uint
        /// </summary>
        /// <param name="tag">the attribute tag</param>
        /// <param name="val">the attribute value</param>
        protected void Write(XMLTag tag, uint val)
        {
            _ele.WriteAttribute(tag, val);
        }

        protected void WriteEmptyIsSig(XMLTag tag, uint val)
        {
            _ele.WriteAttributeEmptyIsSig(tag, val);
        }
        #endregion uint

        #region long

        /// <summary>
        /// retrieves an attribute of type long
        /// </summary>
        /// <param name="tag">the attribute tag</param>
        /// <returns>the attribute value</returns>
        protected long ReadLong(XMLTag tag)
        {
            return _ele.GetLongAttribute(tag);
        }

        /// <summary>
        /// retrieves an attribute of type long
        /// </summary>
        /// <param name="tag">the attribute tag</param>
        /// <param name="retVal">the attribute value</param>
        /// <returns>the function value is false if the attribute is undefined</returns>
        protected bool ReadLong(XMLTag tag, out long retVal)
        {
            return _ele.GetLongAttribute(tag, out retVal);
        }

        protected void WriteIDAttribute(string prefix, string id)
        {
            Write(ATTR_ID, prefix + id);
        }

        /// <summary>
        /// The ID attribute is prefix + value. The prefix is cut off by length without checking
        /// that it matches: with prefix "EST" and id "EST42" this gives "42". An ID shorter than
        /// the prefix throws.
        /// </summary>
        protected string ReadIDAttributeString([NotNullAttribute] string prefix)
        {
            string id = ReadString(ATTR_ID);
            if (id.Length == 0)
                return "";
            return id.Substring(prefix.Length);
        }

        protected void WriteIDAttribute(string prefix, int id)
        {
            Write(ATTR_ID, prefix + id);
        }

        protected void WriteIDAttribute(string prefix, long id)
        {
            Write(ATTR_ID, prefix + id);
        }

        /// <summary>
        /// "EST42" with prefix "EST" gives 42. An empty ID gives 0. A non-numeric rest throws
        /// FormatException.
        /// </summary>
        protected int ReadIDAttribute([NotNullAttribute] string prefix)
        {
            string id = ReadString(ATTR_ID);
            if (id.Length == 0)
                return 0;
            return System.Convert.ToInt32(id.Substring(prefix.Length));
        }

        protected long ReadIDAttributeAsLong([NotNullAttribute] string prefix)
        {
            string id = ReadString(ATTR_ID);
            if (id.Length == 0)
                return 0;
            return System.Convert.ToInt64(id.Substring(prefix.Length));
        }

        /// <summary>
        /// writes an attribute of type long
        /// </summary>
        /// <param name="tag">the attribute tag</param>
        /// <param name="val">the attribute value</param>
        protected void Write(XMLTag tag, long val)
        {
            _ele.WriteAttribute(tag, val);
        }

        protected void WriteEmptyIsSig(XMLTag tag, long val)
        {
            _ele.WriteAttributeEmptyIsSig(tag, val);
        }
        #endregion long

        #region ulong

        /// <summary>
        /// retrieves an attribute of type ulong
        /// </summary>
        /// <param name="tag">the attribute tag</param>
        /// <returns>the attribute value</returns>
        protected ulong ReadULong(XMLTag tag)
        {
            return _ele.GetULongAttribute(tag);
        }

        /// <summary>
        /// retrieves an attribute of type ulong
        /// </summary>
        /// <param name="tag">the attribute tag</param>
        /// <param name="retVal">the attribute value</param>
        /// <returns>the function value is false if the attribute is undefined</returns>
        protected bool ReadULong(XMLTag tag, out ulong retVal)
        {
            return _ele.GetULongAttribute(tag, out retVal);
        }

        /// <summary>
        /// writes an attribute of type ulong
        /// </summary>
        /// <param name="tag">the attribute tag</param>
        /// <param name="val">the attribute value</param>
        protected void Write(XMLTag tag, ulong val)
        {
            _ele.WriteAttribute(tag, val);
        }

        protected void WriteEmptyIsSig(XMLTag tag, ulong val)
        {
            _ele.WriteAttributeEmptyIsSig(tag, val);
        }
        #endregion ulong

        #region Double
        protected double ReadDouble(XMLTag tag)
        {
            return _ele.GetDoubleAttribute(tag);
        }

        protected bool ReadDouble(XMLTag tag, out double retVal)
        {
            return _ele.GetDoubleAttribute(tag, out retVal);
        }

        protected double ReadDoubleLocalized(XMLTag tag)
        {
            return _ele.GetDoubleLocalizedAttribute(tag);
        }
        protected bool ReadDoubleLocalized(XMLTag tag, out double retVal)
        {
            return _ele.GetDoubleLocalizedAttribute(tag, out retVal);
        }

        protected void Write(XMLTag tag, double val)
        {
            _ele.WriteAttribute(tag, val);
        }

        protected void WriteEmptyIsSig(XMLTag tag, double val)
        {
            _ele.WriteAttributeEmptyIsSig(tag, val);
        }

        protected void WriteLocalized(XMLTag tag, double val)	//used prior to XdSerial 3
        {
            _ele.WriteLocalizedAttribute(tag, val);
        }

        protected void WriteLocalizedEmptyIsSig(XMLTag tag, double val)
        {
            _ele.WriteLocalizedAttributeEmptyIsSig(tag, val);
        }

        protected void WriteUnrounded(XMLTag tag, double val)
        {
            _ele.WriteAttribute(tag, val);
        }

        protected void WriteEmptyUnroundedIsSig(XMLTag tag, double val)
        {
            _ele.WriteAttributeUnroundedEmptyIsSig(tag, val);
        }
        #endregion Double

        #region Decimal
        protected decimal ReadDecimal(XMLTag tag)
        {
            return _ele.GetDecimalAttribute(tag);
        }

        protected bool ReadDecimal(XMLTag tag, out decimal retVal)
        {
            return _ele.GetDecimalAttribute(tag, out retVal);
        }

        protected void Write(XMLTag tag, decimal val)
        {
            _ele.WriteAttribute(tag, val);
        }

        protected void WriteEmptyIsSig(XMLTag tag, decimal val)
        {
            _ele.WriteAttributeEmptyIsSig(tag, val);
        }
        #endregion Decimal

        #region String
        [NotNullAttribute]
        protected string ReadString(XMLTag tag)
        {
            return _ele.GetStringAttribute(tag);
        }

        protected bool ReadString(XMLTag tag, [NotNullAttribute] out string retVal)
        {
            return _ele.GetStringAttribute(tag, out retVal);
        }

        protected void Write(XMLTag tag, string val)
        {
            _ele.WriteAttribute(tag, val);
        }

        protected void WriteEmptyIsSig(XMLTag tag, string val)
        {
            _ele.WriteAttributeEmptyIsSig(tag, val);
        }
        #endregion

        #region Language Specific string
        /// <summary>
        /// read an attribute from the xactdoc that is enumerated by culture. 
        /// if culture is supplied it will first attempt to read that cultures string and then default to the non culture suffixed
        /// if culture is null or string.empty then it will read from the non culture suffixed.
        /// </summary>
        /// <param name="baseAttributeName"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        protected string ReadCultureString([NotNullAttribute] string baseAttributeName, [CanBeNullAttribute] string culture)
        {
            if (!string.IsNullOrEmpty(culture))
            {
                XMLTag tag = XMLTagStrings.GetTag(string.Format("{0}-{1}", baseAttributeName, culture));
                if (AttributeExists(tag))
                    return ReadString(tag);
            }
            return ReadString(XMLTagStrings.GetTag(baseAttributeName));
        }
        #endregion Language Specific string


        protected string ReadDateTimeString(XMLTag tag)
        {
            return _ele.GetStringAttribute(tag);
        }

        #region DateTime
        /// <summary>
        /// gets an attribute from doc that is a ticks value, returns with
        /// the matching GMT DateTime
        /// </summary>
        /// <param name="tag">the attribute tag</param>
        /// <returns>the timevalue representing the attribute</returns>
		protected XWDateTime ReadGMTDateTime(XMLTag tag)
		{
            return _ele.GetGMTDateTimeAttribute(tag);
		}

        /// <summary>
        /// gets an attribute from doc that is a ticks value, returns with
        /// the matching local DateTime
        /// </summary>
        /// <param name="tag">the attribute tag</param>
        /// <returns>the timevalue representing the attribute</returns>
		[NotNullAttribute]
		protected XWDateTime ReadDateTime(XMLTag tag)
		{
            return _ele.GetDateTimeAttribute(tag);
        }

		protected bool ReadDateTime(XMLTag tag, out XWDateTime retVal)
		{
            return _ele.GetDateTimeAttribute(tag, out retVal);
		}

        /// <summary>
        /// sets an attribute on the doc to the ticks value for the local DateTime
        /// </summary>
        /// <param name="tag">the attribute tag</param>
        /// <param name="val">the datetime value</param>
		protected void WriteDirect(XMLTag tag, XWDateTime val)
		{
            _ele.WriteAttributeDirect(tag, val);
		}

        /// <summary>
        /// sets an attribute on the doc to the ticks value for the local DateTime
        /// </summary>
        /// <param name="tag">the attribute tag</param>
        /// <param name="val">the datetime value</param>
		protected void Write(XMLTag tag, XWDateTime val)
		{
            _ele.WriteAttribute(tag, val);
		}

		protected void WriteEmptyIsSig(XMLTag tag, XWDateTime val)
		{
			_ele.WriteAttributeEmptyIsSig(tag, val);
		}

        /// <summary>
        /// gets an attribute from doc that is a ticks value, returns with
        /// the matching local DateTime without time component
        /// </summary>
        /// <param name="tag">the attribute tag</param>
        /// <returns>the timevalue representing the attribute</returns>
		[NotNullAttribute]
		protected XWDateTime ReadDate(XMLTag tag)
		{
			return _ele.GetDateAttribute(tag);
        }

        protected bool ReadDate(XMLTag tag, out XWDateTime retVal)
		{
			return _ele.GetDateAttribute(tag, out retVal);
		}

        /// <summary>
        /// sets an attribute on the doc to the ticks value for the local DateTime
        /// without time component
        /// </summary>
        /// <param name="tag">the attribute tag</param>
        /// <param name="val">the datetime value</param>
		protected void WriteDate(XMLTag tag, [NotNullAttribute] XWDateTime val)
		{
			_ele.WriteDateAttribute(tag, val);
		}

		protected void WriteDateEmptyIsSig(XMLTag tag, XWDateTime val)
		{
			_ele.WriteDateAttributeEmptyIsSig(tag, val);
		}

        /// <summary>
        /// gets an attribute from doc that is a ticks value, returns with
        /// the matching local DateTime without date component
        /// </summary>
        /// <param name="tag">the attribute tag</param>
        /// <returns>the timevalue representing the attribute</returns>
		[NotNullAttribute]
		protected XWDateTime ReadTime(XMLTag tag)
		{
			return _ele.GetTimeAttribute(tag);
        }

        protected bool ReadTime(XMLTag tag, out XWDateTime retVal)
		{
			return _ele.GetTimeAttribute(tag, out retVal);
		}

        /// <summary>
        /// sets an attribute on the doc to the ticks value for the local DateTime
        /// without the date component
        /// </summary>
        /// <param name="tag">the attribute tag</param>
        /// <param name="val">the datetime value</param>
		protected void WriteTime(XMLTag tag, [NotNullAttribute] XWDateTime val)
		{
			_ele.WriteTimeAttribute(tag, val);
		}

		protected void WriteTimeEmptyIsSig(XMLTag tag, XWDateTime val)
		{
			_ele.WriteAttributeEmptyIsSig(tag, val);
		}
        #endregion DateTime

        #region Array
        protected byte[] ReadByteArrayFromHex(XMLTag tag)
        {
            return _ele.GetByteArrayFromHexAttribute(tag);
        }

        protected bool ReadByteArrayFromHex(XMLTag tag, out byte[] retVal)
        {
            return _ele.GetByteArrayFromHexAttribute(tag, out retVal);
        }


        protected void WriteByteArrayToHex(XMLTag tag, byte[] val)
        {
            _ele.WriteByteArrayToHexAttribute(tag, val);
        }
        #endregion Array

        #region WindowInfo
        protected WindowInfo ReadWindowInfo(XMLTag tag)
        {
            return _ele.GetWindowInfoAttribute(tag);
        }

        protected bool ReadWindowInfo(XMLTag tag, out WindowInfo retVal)
        {
            return _ele.GetWindowInfoAttribute(tag, out retVal);
        }

        protected void Write(XMLTag tag, [NotNullAttribute] WindowInfo val)
        {
            _ele.WriteAttribute(tag, val);
        }
        #endregion WindowInfo

        #region IDRefList

        /// <summary>
        /// Read all IDs which referring to another element. IDs
        /// get combined into this list. A null doc must still
        /// have an ID attribute.
        /// </summary>
        protected IDRefList ReadIDRefList(XMLTag tag)
        {
            return _ele.GetIDRefListAttribute(tag);
        }

        /// <summary>
        /// Read all IDs which referring to another element. IDs
        /// get combined into this list. A null doc must still
        /// have an ID attribute.
        /// </summary>
        protected bool ReadIDRefList(XMLTag tag, out IDRefList retVal)
        {
            return _ele.GetIDRefListAttribute(tag, out retVal);
        }

        /// <summary>
        /// Write a list of IDs which refer to another element.
        /// A null doc must still have an ID attribute.
        /// </summary>
        protected void Write(XMLTag tag, IDRefList val)
        {
            _ele.WriteAttribute(tag, val);
        }

        protected void WriteEmptyIsSig(XMLTag tag, IDRefList val)
        {
            _ele.WriteAttributeEmptyIsSig(tag, val);
        }
        #endregion IDRefList

        #region Country
        /// <summary>
        /// Handles converting country type into two character country code
        /// </summary>
        protected CountryType ReadCountry(XMLTag tag)
        {
            return CountryCode.GetFromCode2(ReadString(tag));
        }
        /// <summary>
        /// Handles converting country type into two character country code
        /// </summary>
        protected void Write(XMLTag tag, CountryType country)
        {
            Write(tag, CountryCode.GetCode2(country));
        }
        #endregion Country
		#endregion Attribute Read / Write

		#region External Reference Management

		/// <summary>
		/// ReadByteArray(XMLTag) should not be used. This is for legacy documents.
		/// </summary>
		/// <param name="tag"></param>
		/// <param name="externalPath"></param>
		/// <returns></returns>
		protected byte[] ReadByteArray(XMLTag tag, string externalPath = null)
		{
			XactDocExtFiles extFiles = this.ExtFiles;
			if (extFiles != null)
			{
				string refer = ReadString(tag);
				ExtFileDoc doc = new ExtFileDoc();
				if (extFiles._extFilesDoc.Get(refer, doc))
				{
					string fname = doc.FileName;

					if (string.IsNullOrEmpty(externalPath))
					{
						byte[] bytes;
						if (extFiles._extStorage.GetAttachment(fname, out bytes))
						{
							if (doc.Adjusted)
							{
								DoubleZipProvider doubleZip = new DoubleZipProvider();
								bytes = doubleZip.Undo(bytes);
							}
							return bytes;
						}
					}
					else
					{
						if (!Directory.Exists(externalPath))
							return null;
						// GetPathInFolder refuses names that resolve outside externalPath.
						string fullPath = GetPathInFolder(externalPath, fname);
						if (fullPath == null || !File.Exists(fullPath))
							return null;

						return File.ReadAllBytes(fullPath);
					}
				}
			}
			return null;
		}

		protected string ReadXssFileName(XMLTag tag)
		{
			XactDocExtFiles extFiles = this.ExtFiles;
			if (extFiles != null)
			{
				string refer = ReadString(tag);
				ExtFileDoc doc = new ExtFileDoc();
				if (extFiles._extFilesDoc.Get(refer, doc))
				{
					return doc.XSSFileName;
				}
			}
			return string.Empty;
		}

		protected bool ExtFileExist(XMLTag tag, string externalPath)
		{
			XactDocExtFiles extFiles = this.ExtFiles;
			if (extFiles != null)
			{
				string refer = ReadString(tag);
				ExtFileDoc doc = new ExtFileDoc();
				if (extFiles._extFilesDoc.Get(refer, doc))
				{
					string fname = doc.FileName;

					if (!string.IsNullOrEmpty(externalPath))
					{
						if (!Directory.Exists(externalPath))
							return false;
						string fullPath = GetPathInFolder(externalPath, fname);
						if (fullPath != null && File.Exists(fullPath))
							return true;
					}
				}
			}
			return false;
		}

		protected string GetExternalFileName(XMLTag tag)
		{
			XactDocExtFiles extFiles = this.ExtFiles;
			if (extFiles != null)
			{
				string refer = ReadString(tag);
				var doc = new ExtFileDoc();
				if (extFiles._extFilesDoc.Get(refer, doc))
				{
					return doc.FileName;
				}
			}
			return null;
		}
        [CanBeNullAttribute]
		protected string GetExternalFileID(XMLTag tag)
		{
			if (this.ExtFiles != null)
			{
				return ReadString(tag);
			}
			return null;
		}

        /// <summary>
        /// A null array clears the reference through Write, and this call then removes the
        /// now-dangling attribute.
        /// </summary>
        private void WriteGraphic(XMLTag tag, string extension, byte[] val, string externalPath)
        {
			Write(tag, val, extension, true, null, externalPath);
            if (val == null)
                RemoveAttribute(tag);
        }
		protected void WriteGraphic(XMLTag tag, string externalPath, byte[] val)
        {
            WriteGraphic(tag, DOC_NAME_EXT_FILE_GRAPHIC, val, externalPath);
        }

        public const string DOC_NAME_EXT_FILE_PREFIX = "EXT";
        
        protected void WriteGraphicPNG(XMLTag tag, string externalPath, byte[] val)
        {
            WriteGraphic(tag, DOC_NAME_EXT_FILE_GRAPHIC_PNG, val, externalPath);
        }

        public const string DOC_NAME_EXT_FILE_GRAPHIC = "JPG";
        public const string DOC_NAME_EXT_FILE_GRAPHIC_PNG = "PNG";
        internal const string DOC_NAME_EXT_FILE_XML = "XML";
        public const string DOC_NAME_EXT_FILE_TYPE_JPG = "image/jpeg";
        public const string DOC_NAME_EXT_FILE_TYPE_PNG = "image/png";
        public const string DOC_NAME_EXT_FILE_TYPE_GIF = "image/gif";


        protected void Write(XMLTag tag, byte[] var, string extension, bool emptyIsSignificant)
        {
            Write(tag, var, extension, emptyIsSignificant, null);
        }

        /// <summary>
        /// Write a byte array to an XML element, saving the byte array
        /// to an external file. Always call this instead of Write(XMLTag, byte[])
        /// to avoid storing byte arrays directly in xml.
        /// </summary>
        /// <param name="tag">The attribute tag</param>
        /// <param name="var">The byte array to save</param>
        /// <param name="extension">The file extension</param>
        /// <param name="emptyIsSignificant">Whether empty byte arrays should be saved 
        /// externally. If false, empty byte arrays will remove the attribute.</param>
        /// <param name="extID">External File ID</param>
        /// <param name="externalPath"></param>
        protected void Write(XMLTag tag, byte[] var, string extension, bool emptyIsSignificant, [CanBeNullAttribute] string extID, string externalPath = null)
		{
			string refer = ReadString(tag);
			if (refer.Length > 0)
			{
				RemoveExternalReference(this, refer, externalPath);
			}
			// && binds tighter than ||, so null always clears and an empty array clears only when
			// emptyIsSignificant is false.
			if (var == null || var.Length == 0 && (emptyIsSignificant == false))
			{
				DeallocateExtFileIfEmpty();
				return;
			}

			bool b = !string.IsNullOrEmpty(extID);
			string availableID = b ? extID : GetNextAvailExtFileID();

			string extName = GetNextAvailExtFilename(availableID, extension);
			Write(tag, availableID);
			AddExtFile(availableID, extName, var, externalPath, b);
		}

		protected void RemoveXssFile(XMLTag tag)
        {
            string refer = ReadString(tag);
            if (refer.Length > 0)
            {
                RemoveExternalReference(this, refer, null);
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


        protected string GetXssGraphic(XMLTag tag, bool create, Func<string> getNextId = null)
        {
			return GetXssFile(tag, DOC_NAME_EXT_FILE_GRAPHIC, create, ExtFileType.Image, getNextId);
        }

        protected string GetXssGraphicPNG(XMLTag tag, bool create, Func<string> getNextId = null)
        {
            return GetXssFile(tag, DOC_NAME_EXT_FILE_GRAPHIC_PNG, create, ExtFileType.Image, getNextId);
        }

		/// <summary>
		/// Even when an existing entry is updated, the code below still adds another new entry and
		/// points the attribute at it.
		/// </summary>
		protected void SetXssFile(XMLTag tag, string xssFileName, string extension, ExtFileType fileType)
		{
			string refer = ReadString(tag);
			XactDocExtFiles extFiles = this.ExtFiles;
			if (refer.Length > 0 && extFiles != null)
			{
				ExtFileDoc doc = new ExtFileDoc();
				if (extFiles._extFilesDoc.Get(refer, doc))
				{
					doc.XSSFileName = xssFileName;
					doc.FileTypeEnum = fileType;
				}
			}
			else
			{
				if (refer.Length > 0)
				{
					RemoveExternalReference(this, refer);
				}
			}

			string id = GetNextAvailExtFileID();
			string extName = GetNextAvailExtFilename(id, extension);
			Write(tag, id);
			AddExtFileInXss(id, extName, xssFileName, fileType);
		}

		/// <summary>
		/// Returns the cloud file name behind the attribute. When none exists and create is set, a
		/// new GUID name is registered and returned; the caller is expected to upload under that
		/// name. A dangling reference is released first.
		/// </summary>
		protected string GetXssFile(XMLTag tag, string extension, bool create, ExtFileType fileType, Func<string> getNextId = null, bool doNotDataTransfer = false)
		{
			string refer = ReadString(tag);
			XactDocExtFiles extFiles = this.ExtFiles;
			if (refer.Length > 0 && extFiles != null)
			{
				ExtFileDoc doc = new ExtFileDoc();
				if (extFiles._extFilesDoc.Get(refer, doc))
				{
					return doc.XSSFileName;
				}
			}
			else
			{
				if (refer.Length > 0)
				{
					RemoveExternalReference(this, refer);
				}
			}

			if (!create)
				return null;

            string id = null;
            if (getNextId != null)
            {
                id = getNextId();
            }
            // getNextId may return null, in which case the local ID allocator is used.
            if (id == null)
            {
                id = GetNextAvailExtFileID();
            }
			string extName = GetNextAvailExtFilename(id, extension);
			string xssFileName = System.Guid.NewGuid().ToString();
			Write(tag, id);
			AddExtFileInXss(id, extName, xssFileName, fileType, doNotDataTransfer);
			return xssFileName;
		}

		/// <summary>
		/// WriteXmlFile() should not be used. This is for backward compatibility.
		/// </summary>
		/// <param name="tag"></param>
		/// <param name="val"></param>
		protected void WriteXmlFile(XMLTag tag, byte[] val)
		{
			Write(tag, val, DOC_NAME_EXT_FILE_XML, true);
		}

        protected void WriteGraphic(XMLTag tag, byte[] val)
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
        /// <summary>
        /// Converts legacy text whose raw bytes start with the two marker bytes into RTF and writes
        /// it back as CDATA. The element must exist, because ele is dereferenced without a check.
        /// </summary>
        private void MaybeConvertTextToRtf(XMLTag tag)
        {
            Element ele = FindXMLChildElement(this._ele, tag);

            var v = ele.RawByteArrayValue;
            const byte LanguidByte0 = 0xe9;
            const byte LanguidByte1 = 0xeb;
            if (v != null && v.Length >= 9 && v[0] == LanguidByte0 && v[1] == LanguidByte1)
            {
                ele.GetOldStyleValue()
                    .OnSuccess(oldValue => SysConvert.MleAndHtmlToRtf(oldValue))
                    .OnSuccess(newValue => 
                    { 
                        WriteEditorText(tag, newValue);
                    });
            }
        }

        [NotNullAttribute]
        protected string ReadEditorText(XMLTag tag)
        {
            string n;
            ReadEditorText(tag, out n);
            return n;
        }
        /// <summary>
        /// Editor text lives in a child element. A legacy value stored as an attribute is moved
        /// into that child on first read and the attribute is blanked.
        /// </summary>
        protected bool ReadEditorText(XMLTag tag, out string retVal)
        {
            Element ele = FindXMLChildElement(this._ele, tag);
            if (ele == null)
            {
                if (ReadString(tag, out retVal))
                {
                    WriteEditorText(tag, retVal);
                    // Yes, inefficient
                    Write(tag, "");
                    return true;
                }
                retVal = "";
                return false;
            }
            MaybeConvertTextToRtf(tag);
            string val = ele.Value;
            if (val == null)
            {
                retVal = "";
                return false;
            }
            retVal = val;
            return true;
        }

		/// <summary>
		/// Is meaningful when properly schema validated.
		/// </summary>
		/// <param name="tag"></param>
		/// <param name="val"></param>
		protected void WriteEditorTextEmptyIsSig(XMLTag tag, string val)
		{
			Element ele = FindXMLChildElement(this._ele, tag);
			if (ele == null)
			{
				ele = _doc.CreateElement(tag);
				this._ele.AppendChild(ele);
			}
			ele.Value = val;
		}

        /// <summary>
        /// ensure that this doc will be created if we're going to set a blank value to anything
        /// </summary>
        /// <param name="tag"></param>
        /// <param name="val"></param>
        protected void WriteEditorText(XMLTag tag, [NotNullAttribute] string val)
		{
			bool empty = (val.Length == 0);
			Element ele = FindXMLChildElement(this._ele, tag);
			if (ele == null)
			{
				if (empty)
				{
					return;
				}
				ele = _doc.CreateElement(tag);
				this._ele.AppendChild(ele);
			}
			else if (empty)
			{
				this._ele.RemoveChild(ele);
				return;
			}
			ele.SetCDataValue(val);
		}

        /// <summary>
        /// Empty strings are ignored, so an existing CDATA value is left unchanged.
        /// </summary>
        protected void SetCDataValue([NotNullAttribute] string val)
        {
            if (val.Length != 0)
                this._ele.SetCDataValue(val);
        }

        protected string GetCDataValue()
        {
            return this._ele.Value;
        }

        protected void WriteTypeName()
		{
            Write(ATTR_TYPE, TypeName);
		}

        protected string ReadTypeName()
		{
            return _ele.GetAttributeValue(ATTR_TYPE);
		}

        protected object ReadObject(XMLTag typeTag, XMLTag valueTag)
        {
            return _ele.GetObjectAttribute(typeTag, valueTag);
        }

        protected void Write(XMLTag typeTag, XMLTag valueTag, object val)
        {
            _ele.WriteAttribute(typeTag, valueTag, val);
        }

        /// <summary>
        /// Replaces the first child with the same name as ele by a copy of ele in the same
        /// position, or appends a copy if there is none.
        /// </summary>
        protected void Write(Element ele)
        {
            if (ele == null)
                return;

            Element pear = this._ele.FirstChild;
            Element next;
            if (pear != null)
            {
                do
                {
                    if (pear.Name.Equals(ele.Name))
                    {
                        next = pear.NextSib;
                        _ele.RemoveChild(pear);
						Element newEle = _doc.CopyElement(ele, true);
						if (next != null)
                        {
                            _ele.InsertChild(next, newEle);
                        }
                        else
                        {
                            _ele.AppendChild(newEle);
                        }
                        return;
                    }
                    pear = pear.NextSib;
                } while (pear != null);
            }

			Element el = _doc.CopyElement(ele, true);
            _ele.AppendChild(el);
        }

        [NotNullAttribute]
        public List<double> ReadDoubleFromChildren(XMLTag tag)
		{
			return _ele.GetDoubleChildAttributes(tag);
		}

		#endregion External Reference Management

		#region CRC
		internal static readonly XMLTag DOC_TAG_XD_CRC = XMLTagStrings.GetTag("XD_CRC");

		/// <summary>
		/// The stored CRC is an attribute on the current element. WipeWrittenCRC sets it to 0
		/// instead of removing it.
		/// </summary>
		private uint WrittenCRC
		{
			get
			{
				return ReadUInt(DOC_TAG_XD_CRC);
			}
			set
			{
				Write(DOC_TAG_XD_CRC, value);
			}
		}

		private void WipeWrittenCRC()
		{
			Write(DOC_TAG_XD_CRC, 0u);
		}

		/// <summary>
		/// The CRC is computed with the stored CRC attribute zeroed, so it never covers itself. The
		/// stored value is restored afterwards, which leaves the document unchanged apart from the
		/// attribute being rewritten.
		/// </summary>
		public uint GetCRC()
		{
			//We can't calculate the CRC if we already have XD_CRC written.
			uint origCRC = WrittenCRC;
			WipeWrittenCRC();
			uint newCRC = _oldStyleCRC ? _ele.GetOldCRC() : _ele.GetCRC();
			WrittenCRC = origCRC;

			return newCRC;
		}

		public bool TestCRC()
		{
			return WrittenCRC == GetCRC();
		}

		/// <summary>
		/// Zeroes the stored CRC first so that SetCRC and GetCRC compute over the same content.
		/// </summary>
		protected void SetCRC()
		{
			WipeWrittenCRC();
			uint newCRC = _oldStyleCRC ? _ele.GetOldCRC() : _ele.GetCRC();
			WrittenCRC = newCRC;
		}

		public bool CheckCRC
		{
			get
			{
				return _checkCRC;
			}
			set
			{
				_checkCRC = value;
			}
		}

		public bool OldStyleCRC
		{
			get
			{
				return _oldStyleCRC;
			}
			set
			{
				_oldStyleCRC = value;
			}
		}
        #endregion CRC

        /// <summary>
        /// Process-wide switch. When set, TestConvert skips every conversion for all documents.
        /// </summary>
        public static bool BlockConversion { get; set; }

        public uint GetOrderedCRC()
        {
            if (!_oldStyleCRC)
                return _ele.GetOrderedCRC();
            return _ele.GetOrderedOldCRCDepricated();
        }

        public uint GetOrderedCRCDepricated()
        {
            if (!_oldStyleCRC)
                return _ele.GetOrderedCRCDepricated();
            return _ele.GetOrderedOldCRCDepricated();
        }

        public uint GetAttributListCRC([NotNullAttribute] List<XMLTag> attributeTags)
        {
            return _ele.GetAttributListCRC(attributeTags);
        }
		#endregion Element Protected Methods

		#region External Files Editing Methods

		/// <summary>
		/// Indicates the external files have been changed forcing a resave on the 
		/// external files.
		/// </summary>
		/// <returns></returns>

		public bool HasExternalFilesChanged()
		{
			XactDocExtFiles extFiles = this.ExtFiles;
			return (extFiles != null) && (extFiles._modified);
		}

		/// <summary>
		/// An ID counts as bad when its digits after the first three characters are below 10000,
		/// for example "EXT42". A file name whose stem has any non-digit character also counts as
		/// bad. A non-numeric ID tail throws FormatException.
		/// </summary>
		private bool IsBadID(string id, string fileName)
		{
			if (id.Length >= 4 && Convert.ToInt64(id.Substring(3)) < 10000)
				return true;
			string name = Path.GetFileNameWithoutExtension(fileName) ?? string.Empty;
			foreach (char ch in name)
			{
				if (!char.IsNumber(ch))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Re-registers every attachment with a bad ID or name under a freshly allocated ID and
		/// name. The IDs are collected first because TouchExternalFile changes the list while it
		/// runs.
		/// </summary>
		public void ReattachBadExternalFiles()
		{
			if (this.ExtFiles == null)
				return;

			this.ExtFiles._modified = true;
			ExtFilesDoc extFilesDoc = ExtFiles._extFilesDoc;
			ExtFileDoc doc = new ExtFileDoc();
			List<string> badExternalFileIDs = new List<string>();

			int extCount = extFilesDoc.GetCount();
			for (int i = 0; i < extCount; ++i)
			{
				extFilesDoc.Get(i, doc);

				if (IsBadID(doc.ID, doc.FileName))
					badExternalFileIDs.Add(doc.ID);
			}
			foreach (string id in badExternalFileIDs)
			{
				TouchExternalFile(id);
			}
		}

		/// <summary>
		/// forces all referred external files to get reloaded into the document and have a new name.
		/// </summary>
		public void TouchAllExternalFiles()
		{
			if (this.ExtFiles == null)
				return;

			this.ExtFiles._modified = true;
			ExtFilesDoc extFilesDoc = ExtFiles._extFilesDoc;
			ExtFileDoc doc = new ExtFileDoc();
			List<string> externalFileIDs = new List<string>();

			int extCount = extFilesDoc.GetCount();
			for (int i = 0; i < extCount; ++i)
			{
				extFilesDoc.Get(i, doc);
				externalFileIDs.Add(doc.ID);
			}
			foreach (string id in externalFileIDs)
			{
				TouchExternalFile(id);
			}
		}

		/// <summary>
		/// Copies the attachment under a new ID and file name, releases one reference to the old
		/// entry, and rewrites every extFile_ attribute in the tree from the old ID to the new one.
		/// A file that exists neither in the zip nor in the cloud is left alone.
		/// </summary>
		private void TouchExternalFile(string id)
		{
			ExtFilesDoc extFilesDoc = ExtFiles._extFilesDoc;
			ExtFileDoc doc = new ExtFileDoc();
			XactDocZip storage = ExtFiles._extStorage;
			if (!extFilesDoc.Get(id, doc))
				return;
			// The copy is taken before the release, because RemoveExternalReference may delete the
			// entry that 'doc' points at.
			ExtFileDoc bufDoc = new ExtFileDoc(doc);
			string oldExtName = doc.FileName;
			if (!doc.IsXSSUploaded && !storage.AttachmentExists(oldExtName))
			{
				//missing
				return;
			}

			string availableID = GetNextAvailExtFileID();
			string availableName = GetNextAvailExtFilename(availableID, SysFile.GetFileExtWithOutLeadingPeriod(oldExtName));

			if (!doc.IsXSSUploaded && !storage.CopyAttachment(oldExtName, storage, availableName))
			{
				return;
			}

			RemoveExternalReference(this, id, null);
			bufDoc.ID = availableID;
			bufDoc.FileName = availableName;
			extFilesDoc.Add(bufDoc);

			XactDoc tmpdoc = new XactDoc();
			GetTopParent(tmpdoc);

			ReplaceExternalFileReferences(tmpdoc._ele, id, availableID);
		}

		/// <summary>
		/// Return extension of input filename where input value is guarenteed to
		/// begin with DOC_NAME_EXT_FILE_PREFIX.
		/// </summary>
		/// <param name="filenameWithPrefix">
		/// String that begins with DOC_NAME_EXT_FILE_PREFIX</param>
		/// <returns></returns>
		public static string GetExtFilenameWithoutPrefix([NotNullAttribute] string filenameWithPrefix)
		{
			return filenameWithPrefix.Substring(DOC_NAME_EXT_FILE_PREFIX.Length);
		}

		#endregion External Files Editing Methods

		#region External Files Supporting Methods
		public void SetArchiveForAllAttachments()
		{
			var extFiles = this.ExtFiles;
			if (extFiles != null)
			{
				extFiles._extFilesDoc.SetArchiveForAllExtFiles(true);
			}
		}

		public void UnsetArchiveForAllAttachments()
		{
			var extFiles = this.ExtFiles;
			if (extFiles != null)
			{
				extFiles._extFilesDoc.SetArchiveForAllExtFiles(false);
			}
		}

		public void SetArchiveForAllAttachmentsBefore([NotNullAttribute]XWDateTime dt)
		{
			var extFiles = this.ExtFiles;
			if (extFiles != null && !dt.IsEmpty)
			{
				extFiles._extFilesDoc.SetArchiveForAllExtFilesBefore(dt);
			}
		}

		public void SetArchivedForExtFiles(List<string> extFilenames, bool isID = false)
		{
			var extFiles = this.ExtFiles;
			if (extFiles != null)
			{
				extFiles._extFilesDoc.SetArchived(extFilenames, isID);
			}
		}

		public void UnsetArchivedForExtFiles(List<string> extFilenames, bool isID = false)
		{
			var extFiles = this.ExtFiles;
			if (extFiles != null)
			{
				extFiles._extFilesDoc.UnsetArchived(extFilenames, isID);
			}
		}

		public List<string> GetAllExtFilesFromCompressed()
		{
			var extFiles = this.ExtFiles;
			if (null == extFiles)	return null;
			return extFiles._extFilesDoc.GetAllExtFiles();
		}

		public bool GetExtFileIsArchived(string extFileID)
		{
			var extFiles = this.ExtFiles;
			if (extFiles != null)
			{
				ExtFileDoc extFile = new ExtFileDoc();
				if (extFiles._extFilesDoc.Get(extFileID, extFile))
				{
					return extFile.Archived;
				}
			}
			return false;
		}

		public List<string> GetArchivedFileIDs()
		{
			var outList = new List<string>();
			var extFiles = this.ExtFiles;
			if (extFiles != null)
			{
				ExtFileDoc extFile = new ExtFileDoc();
				if (extFiles._extFilesDoc.GetFirst(extFile))
				{
					do
					{
						if (extFile.Archived)
							outList.Add(extFile.ID);
					} while (extFiles._extFilesDoc.GetNext(extFile, extFile));
				}
			}
			return outList;
		}

		#endregion External Files Supporting Methods
		
		public void RemoveAllExternalReferences()
		{
			RemoveExternalReferences(this, this._ele);
		}

		#region External References Supporting Methods
		/// <summary>
		/// Drops the attachment container once it holds no entries and no records, so plain-XML
		/// saving is allowed again.
		/// </summary>
		private void DeallocateExtFileIfEmpty()
		{
			XactDocExtFiles extFiles = this.ExtFiles;
			if (extFiles != null && !extFiles._extStorage.HasAttachments
					&& extFiles._extFilesDoc.GetCount() == 0)
			{
				this.ExtFiles = null;
			}
		}

        /// <summary>
        /// "EXT1234" with "JPG" gives "1234.JPG". An empty extension gives "1234".
        /// </summary>
        [NotNullAttribute]
		private static string GetNextAvailExtFilename([NotNullAttribute] string id, string extension)
		{
			string name = id.Substring(DOC_NAME_EXT_FILE_PREFIX.Length);
			if (!string.IsNullOrEmpty(extension))
			{
				name += ".";
				name += extension;
			}

			return name;
		}

        /// <summary>
        /// Without any attachments yet, the ID is "EXT" plus the current time in seconds as
        /// returned by GetNumSeconds. Otherwise the attachment list picks the next free ID.
        /// </summary>
        [NotNullAttribute]
		public string GetNextAvailExtFileID()
		{
			XactDocExtFiles extFiles = this.ExtFiles;
			if (extFiles == null)
			{
				XWDateTime d = new XWDateTime(true);
				uint temp = d.GetNumSeconds();
				return DOC_NAME_EXT_FILE_PREFIX + temp;
			}
			return extFiles._extFilesDoc.GetNextAvailID();
		}

        /// <summary>
        /// Returns whichever is larger: the next free ID, or the last entry's number plus one. This
        /// keeps new IDs above existing ones even if the clock-based value lags. IDs that do not
        /// parse fall back to the next free ID.
        /// </summary>
        [NotNullAttribute]
		public string GetExtFileIDStartPoint()
		{
			XactDocExtFiles extFiles = this.ExtFiles;
			string nextAvailID = GetNextAvailExtFileID();
			if (extFiles == null)
				return nextAvailID;
			
			ExtFileDoc doc = new ExtFileDoc();
			if (extFiles._extFilesDoc.GetLastChild(doc))
			{
				string lastID = doc.ID;
				if (nextAvailID.Length < 3 || lastID.Length < 3)
					return nextAvailID;
				string ns = nextAvailID.Substring(3);	//strip the 'ext'
				string ls = lastID.Substring(3);
				UInt32 ni;
				UInt32 li;
				if (!UInt32.TryParse(ns, out ni) || !UInt32.TryParse(ls, out li))
				{
					return nextAvailID;
				}
				//add 1 second
				++li;
				if (li > ni)
					return DOC_NAME_EXT_FILE_PREFIX + li;
			}
			return nextAvailID;
		}

        [NotNullAttribute]
		private static string GetNextAvailExtFileIDNotFoundInBoth([NotNullAttribute] XactDoc doc1, [NotNullAttribute] XactDoc doc2)
		{
			if (doc1.ExtFiles == null || doc2.ExtFiles == null)
				throw new Exception("Null Pointer in XactDoc.GetNextExtFileIDNotFoundInBoth");
			ExtFilesDoc extFilesDoc1 = doc1.ExtFiles._extFilesDoc;
			ExtFilesDoc extFilesDoc2 = doc2.ExtFiles._extFilesDoc;

			return ExtFilesDoc.GetNextAvailIDNotFoundInBoth(extFilesDoc1, extFilesDoc2);
		}

		/// <summary>
		/// In DoubleZip mode, in-memory data is stored wrapped and flagged Adjusted so reads know
		/// to unwrap it. Files written to externalPath are stored raw and marked archived.
		/// IsUsePath is set only when the ID was generated here.
		/// </summary>
		private void AddExtFile([NotNullAttribute] string id, [NotNullAttribute] string fileName,
			byte[] bArray, string externalPath = null, bool isSet = false)
		{
			XactDocExtFiles extFiles = this.ExtFiles;
			if (extFiles == null)
			{
				extFiles = new XactDocExtFiles(DoubleZip);
				this.ExtFiles = extFiles;
			}

			ExtFileDoc doc = new ExtFileDoc()
			{
				ID = id,
				FileName = fileName,
				FileType = GetFileType(fileName),
			};

			bool hasExternalPath = !String.IsNullOrEmpty(externalPath);
			if (hasExternalPath)
			{
				doc.Archived = true;
				if (!isSet)
				{
					doc.IsUsePath = true;
				}
			}

			extFiles._extFilesDoc.Add(doc);

			if (hasExternalPath)
			{
				AddPathFile(externalPath, bArray, fileName);
			}
			else
			{
				if (DoubleZip)
				{
					doc.Adjusted = true;
					var pro = new DoubleZipProvider();
					bArray = pro.Do(bArray);
				}
				extFiles._extStorage.AddAttachment(fileName, bArray);
			}
        }


		private void AddExtFileInXss([NotNullAttribute] string id, [NotNullAttribute] string fileName,
			[NotNullAttribute] string xssFileName, ExtFileType fileType, bool doNotDataTransfer = false)
		{
			XactDocExtFiles extFiles = this.ExtFiles;
			if (extFiles == null)
			{
				extFiles = new XactDocExtFiles(this.DoubleZip);
				this.ExtFiles = extFiles;
			}
			var doc = new ExtFileDoc()
			{
				ID = id,
				FileName = fileName,
				FileType = GetFileType(fileName),
				XSSFileName = xssFileName,
				IsXSSUploaded = true,
				FileTypeEnum = fileType
			};
			if (doNotDataTransfer)
				doc.DoNotDataTransfer = true;
			if (this.DoubleZip)
				doc.Adjusted = true;
			extFiles._extFilesDoc.Add(doc);
		}

		/// <summary>
		/// Returns false and writes nothing when the folder does not exist or the name would
		/// resolve outside it.
		/// </summary>
		bool AddPathFile(string externalPath, byte[] bArray, string fileName)
		{
			if (String.IsNullOrEmpty(externalPath))
				return false;
			if (Directory.Exists(externalPath))
			{
				string fullPath = GetPathInFolder(externalPath, fileName);
				if (fullPath == null)
					return false;
				using (FileStream outFile = new FileStream(fullPath, FileMode.Create))
				{
					outFile.Write(bArray, 0, bArray.Length);
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns the full path only if it stays inside the folder. Names such as "..\x" or
		/// absolute paths give null. The comparison ignores case.
		/// </summary>
		private static string GetPathInFolder(string folder, string fileName)
		{
			if (string.IsNullOrEmpty(fileName))
				return null;
			string baseDir = Path.GetFullPath(folder);
			if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
				baseDir += Path.DirectorySeparatorChar;
			string fullPath = Path.GetFullPath(Path.Combine(folder, fileName));
			return fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase) ? fullPath : null;
		}

		/// <summary>
		/// Copies one attachment entry from the peer under the given ID. Cloud-uploaded entries
		/// copy only the record. If the zip copy fails, an attachment container created here is
		/// discarded again.
		/// </summary>
		private void AddExtFile([NotNullAttribute] string id, [NotNullAttribute] ExtFileDoc extFileDocOrig, [NotNullAttribute] XactDocExtFiles peerExtFiles)
		{
			XactDocExtFiles extFiles = this.ExtFiles;

			bool bReverseDocAssignment = false;

			if (extFiles == null)
			{
				bReverseDocAssignment = true;
				extFiles = new XactDocExtFiles(this.DoubleZip);
				this.ExtFiles = extFiles;
			}
			bool memCopyResult;
			string fileName = extFileDocOrig.FileName;
			if (extFileDocOrig.IsXSSUploaded)
			{
				// we don't copy the actual graphic file, it exists only in the doc.
				memCopyResult = true;
			}
			else
			{
				memCopyResult = peerExtFiles._extStorage.CopyAttachment(fileName, extFiles._extStorage, fileName);
			}
			if (memCopyResult)
			{
				ExtFileDoc doc = new ExtFileDoc(extFileDocOrig)
				{
					ID = id,
					FileName = fileName,
					FileType = GetFileType(fileName)
				};
				extFiles._extFilesDoc.Add(doc);
			}
			else
			{
				if (bReverseDocAssignment)
				{
					ExtFiles = null;
				}
			}
		}

		/// <summary>
		/// The type comes from the text after the first dot, so "a.b.jpg" yields "B.JPG" and no
		/// type. Unknown extensions give "".
		/// </summary>
		private static string GetFileType([NotNullAttribute] string fileName)
		{
			int index = fileName.IndexOf(Convert.ToChar("."));
			if (index < 0)
			{
				return "";
			}
			switch (fileName.Substring(index + 1).ToUpper())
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
		/// Precondition xactDoc.ExtFiles != null.  This move the external files and
		/// writes new ext files names.  This is used in the following
		/// circumstance:
		/// root doc has attached external file XACTDOC.XML.  child doc
		/// has XACTDOC.XML that gets attached to a another root.  The external
		/// files exists in memory, and the references are pointing to the wrong
		/// XACTDOC.XML.  This function adjusts those references.
		/// </summary>
		/// <param name="xactDoc"></param>
		private void CombineExtFilesFromDoc([NotNullAttribute] XactDoc xactDoc)
		{
			XactDocExtFiles srcExtFile = xactDoc.ExtFiles;
			if (srcExtFile == null)
				return;
			XactDocExtFiles currentExtFiles = this.ExtFiles;
			if (currentExtFiles == null)
			{
				this.ExtFiles = srcExtFile;
				this.ExtFiles._extStorage.DoubleZip = this.DoubleZip;
				srcExtFile._modified = true;
				xactDoc.ExtFiles = null;
				return;
			}
			currentExtFiles._modified = true;

			ExtFilesDoc srcExtFilesDoc = srcExtFile._extFilesDoc;
			ExtFilesDoc currentExtFilesDoc = currentExtFiles._extFilesDoc;

			XactDocZip srcZip = srcExtFile._extStorage;
			XactDocZip destZip = currentExtFiles._extStorage;

			ExtFileDoc srcDoc = new ExtFileDoc();
			int numSrc = srcExtFilesDoc.GetCount();
			for (int i = 0; i < numSrc; ++i)
			{
				srcExtFilesDoc.Get(i, srcDoc);

				string srcRefer = srcDoc.ID;
				string destRefer = srcRefer;
				ExtFileDoc destDoc = new ExtFileDoc();

				ExtFileDoc lastDestDoc = new ExtFileDoc();
				currentExtFilesDoc.GetLastChild(lastDestDoc);
				// IDs are compared by length, then text. A source ID above the last destination ID
				// cannot clash, so the costlier lookup is skipped.
				int r = CompareIDStrings(srcRefer, lastDestDoc.ID);

				// if the src Doc reference market is bigger, no possibility of a clash
				// also the lookup 'Get' is more expensive... so check against the end first.
				if (r == 0 || (r < 0 && currentExtFilesDoc.Get(srcRefer, destDoc))) 
				{
					destRefer = GetNextAvailExtFileIDNotFoundInBoth(this, xactDoc);
					ReplaceExternalFileReferences(xactDoc._ele, srcRefer, destRefer);
					srcDoc.ID = destRefer;
				}
				string srcFileName = srcDoc.FileName;
				string destFileName = GetNextAvailExtFilename(destRefer, SysFile.GetFileExtWithOutLeadingPeriod(srcFileName));

                // Cloud-uploaded entries have no zip data, so only their record is copied. Entries
                // whose zip copy fails are dropped.
                if (srcDoc.IsXSSUploaded || srcZip.CopyAttachment(srcFileName, destZip, destFileName))
				{
					srcDoc.FileName = destFileName;
					currentExtFilesDoc.Add(srcDoc);
				}
			}

			xactDoc.ExtFiles = null;
		}

		/// <summary>
		/// Orders numeric-suffix IDs correctly when lengths differ: "EXT99" comes before "EXT100",
		/// unlike plain string order. Equal lengths use culture-sensitive String.Compare.
		/// </summary>
		public static int CompareIDStrings(string a, string b)
		{
			if (a.Length == b.Length)
				return String.Compare(a, b);
			if (a.Length < b.Length)
				return -1;
			return 1;
		}

		/// <summary>
		/// Searches element tree for external file reference attributes
		/// with the value val and changes them to the value in newVal.
		/// <para>
		/// Is used if you want to reassign a new ID to an external file.
		/// </para>
		/// </summary>
		/// <param name="ele"></param>
		/// <param name="val">
		/// The retrieved value from the a XML attribute.
		/// </param>
		/// <param name="newVal"></param>
		private static void ReplaceExternalFileReferences([NotNullAttribute] Element ele, string val, [NotNullAttribute] string newVal)
		{
			// Attachment references are the attributes whose names start with "extFile_".
			var pairs = ele.GetAttributes("extFile_");

			foreach (AttributePair pair in pairs)
			{
				if (pair.Value == val)
				{
					ele.SetAttributeValue(pair.Tag, newVal);
				}
			}
			for (Element child = ele.FirstChild; child != null; child = child.NextSib)
			{
				ReplaceExternalFileReferences(child, val, newVal);
			}
		}

		/// <summary>
		/// Releases one reference for every extFile_ attribute in the subtree and strips the
		/// attribute. The walk stops once the container has been dropped.
		/// </summary>
		private static void RemoveExternalReferences([NotNullAttribute] XactDoc xactDoc, [NotNullAttribute] Element ele, string externalPath = null)
		{
			if (xactDoc.ExtFiles == null)
				return;

			var pairs = ele.GetAttributes("extFile_");
			foreach (AttributePair pair in pairs)
			{
				RemoveExternalReference(xactDoc, pair.Value, externalPath);
				ele.RemoveAttribute(pair.Tag);
			}
			for ( Element child = ele.FirstChild; child != null; child = child.NextSib)
			{
				if (xactDoc.ExtFiles == null)
				{
					return;
				}
				RemoveExternalReferences(xactDoc, child, externalPath);
			}
		}

		/// <summary>
		/// Reference-counted release: the last reference deletes the record and the zip entry, and
		/// the file under externalPath when one is given. The container is then dropped if empty.
		/// An unknown ID does nothing.
		/// </summary>
		private static void RemoveExternalReference([NotNullAttribute] XactDoc xactDoc, string externalFileID, string externalPath = null)
		{
			XactDocExtFiles extFiles = xactDoc.ExtFiles;
			if (extFiles == null)
				return;

			ExtFileDoc doc = new ExtFileDoc();

			if (extFiles._extFilesDoc.Get(externalFileID, doc))
			{
				int refCnt = doc.RefCount;
				if (refCnt > 1)
				{
					--refCnt;
					doc.RefCount = refCnt;
				}
				else
				{
					string fName = doc.FileName;

					extFiles._extFilesDoc.Remove(doc, externalPath);
					extFiles._extStorage.RemoveAttachment(fName);
					extFiles._modified = true;

					if (!String.IsNullOrEmpty(externalPath) && Directory.Exists(externalPath))
					{
						string fullPath = GetPathInFolder(externalPath, fName);
						if (fullPath != null && File.Exists(fullPath))
							File.Delete(fullPath);
					}

					xactDoc.DeallocateExtFileIfEmpty();
				}
			}
		}

		/// <summary>
		/// Makes a deep copy of the external file list in peer to the current document.
		/// The current document is assumed to be existing in a state that does not
		/// have any external file references.
		/// </summary>
		/// <param name="peer">Source of clone operation.</param>
		private void CloneExternalReferences([NotNullAttribute] XactDoc peer, List<XMLTag> excludedTags)
		{
			XactDocExtFiles peerExtFiles = peer.ExtFiles;
			if (peerExtFiles == null)
				return;

			if (_ele == _doc.HeadElement && peer._ele == peer._doc.HeadElement && excludedTags == null)
			{
				XactDocExtFiles extFilesDoc = new XactDocExtFiles(this.DoubleZip);
				extFilesDoc._extStorage = peerExtFiles._extStorage.MakeCopy();
				extFilesDoc._extFilesDoc.Assign(peer.ExtFiles._extFilesDoc);
				this.ExtFiles = extFilesDoc;
				return;
			}
			CloneExternalReferences(peer, _ele, excludedTags);
		}

		/// <summary>
		/// Copies the external files referenced by ele and its children from peer.
		/// </summary>
		/// <param name="peer"></param>
		/// <param name="ele"></param>
		private void CloneExternalReferences([NotNullAttribute] XactDoc peer, [NotNullAttribute] Element ele, [CanBeNullAttribute] List<XMLTag> excludedTags)
		{
			Element eleOriginal = ele;

			var pairs = ele.GetAttributes("extFile_");
			foreach (AttributePair pair in pairs)
			{
				CloneExternalReference(peer, pair.Value);
			}

			ele = eleOriginal.FirstChild;
			while (ele != null)
			{
				if (excludedTags == null || !excludedTags.Contains(ele.Tag))
				{
					CloneExternalReferences(peer, ele, excludedTags);
				}
				ele = ele.NextSib;
			}
		}

		/// <summary>
		/// Rewrites every reference to 'from' so it points at 'to', and marks the record archived.
		/// Returns false if 'from' is unknown. Only the head element and its siblings start the
		/// walk; a head element has none.
		/// </summary>
		public bool ResetExtFileReference(string from, string to)
		{
			XactDocExtFiles extFiles = this.ExtFiles;
			if (null == extFiles)
				return false;
			ExtFilesDoc extFilesDoc = extFiles._extFilesDoc;
			ExtFileDoc doc = new ExtFileDoc();

			// if the old ID points to nothing, return false
			if (!extFilesDoc.Get(from, doc))
				return false;
			
			// since the old ID is valid, replace any attributes with the old ID to the new ID
			for (Element child = this._doc.HeadElement; child != null; child = child.NextSib)
			{
				ReplaceExternalFileReferences(child, from, to);
			}

			// Old ID is no longer valid, change your external file to the new ID
			doc.ID = to;
			doc.Archived = true;
			extFiles._modified = true;
			return true;
		}

		private void CloneExternalReference([NotNullAttribute] XactDoc peer, [NotNullAttribute] string refer)
		{
			XactDocExtFiles peerExtFiles = peer.ExtFiles;
			ExtFileDoc doc = new ExtFileDoc();
			if (peerExtFiles._extFilesDoc.Get(refer, doc))
			{
				AddExtFile(refer, doc, peerExtFiles);
			}
		}

		/// <summary>
		/// Returns attachments in record order in three parallel lists. Cloud-uploaded or missing
		/// data appears as null in fileList. Returns false when there are none.
		/// </summary>
		public bool GetAttachments(out List<byte[]> fileList, out List<string> fileNames, out List<string> ids)
		{
			fileList = new List<byte[]>();
			fileNames = new List<string>();
			ids = new List<string>();

			XactDoc tmp = new XactDoc();
			GetTopParent(tmp);

			if (ExtFiles == null)
				return false;
			ExtFilesDoc peerExtFiles = ExtFiles._extFilesDoc;

			ExtFileDoc doc = new ExtFileDoc();
			ExtFileDoc next = new ExtFileDoc();
			if (peerExtFiles.GetFirst(doc))
			{
				bool b;
				do
				{
					// get next before these calls because we are deallocating the ele for the next doc
					b = ExtFiles._extFilesDoc.GetNext(doc, next);

					string fileName = doc.FileName;
					byte[] bytes;
					if (doc.IsXSSUploaded == false && ExtFiles._extStorage.GetAttachment(fileName, out bytes))
					{
						fileList.Add(bytes);
					}
					else
					{
						fileList.Add(null);
					}
					fileNames.Add(fileName);
					ids.Add(doc.ID);
					doc.CloneReferenceFrom(next);

				} while (b);
			}
			return fileList.Count > 0;
		}

		/// <summary>
		/// Gets external files of types, descend from the top of the document.
		/// </summary>
		/// <param name="allowedTags"></param>
		/// <param name="excludeTags"></param>
		/// <returns></returns>
		private List<Tuple<string, ExtFileType>> GetExtFilesOfTypes(List<Tuple<string, ExtFileType>> allowedTags, List<string> excludeTags)
		{
			XactDoc tmp = new XactDoc();
			GetTopParent(tmp);

			var resultList = new List<Tuple<string, ExtFileType>>();
			GetExtFilesOfTypes(allowedTags, excludeTags, resultList, tmp);
			return resultList;
		}

		/// <summary>
		/// Recursively descends into element and gets all external file reference values
		/// for the matching tags. Fills <paramref name="infoList"/> with values.
		/// </summary>
		/// <param name="allowedTags"></param>
		/// <param name="excludeTags"></param>
		/// <param name="infoList"></param>
		/// <param name="doc"></param>
		private static void GetExtFilesOfTypes(List<Tuple<string, ExtFileType>> allowedTags, List<string> excludeTags, List<Tuple<string, ExtFileType>> infoList, XactDoc doc)
		{
			// The walk goes down the tree. Elements whose tag is excluded are skipped together
			// with their whole subtree.
			if (excludeTags.Contains(doc.DocTagName))
				return;

			var found = allowedTags.FirstOrDefault(item => item.Item1 == doc.DocTagName);
			if (found != null)
			{
				IEnumerable<AttributePair> pairs = doc._ele.GetAttributes("extFile_");
				foreach (AttributePair pair in pairs)
				{
					infoList.Add(new Tuple<string, ExtFileType>(pair.Value, found.Item2));
				}
			}

			XactDoc child = new XactDoc();
			if (doc.GetFirstChild(child))
			{
				do
				{
					GetExtFilesOfTypes(allowedTags, excludeTags, infoList, child);
				} while (doc.GetNextChild(child, child));
			}
		}

		/// <summary>
		/// Removes the locally stored copies of files that have already been uploaded.
		/// Returns true if any copy was removed.
		/// </summary>
		/// <returns></returns>
		public bool CleanupXSSUploadedFiles()
		{
			if (this.ExtFiles == null)
				return false;
			bool result = false;
			var extFilesDoc = this.ExtFiles._extFilesDoc;
			var doc = new ExtFileDoc();
			if (extFilesDoc.GetFirst(doc))
			{
				do
				{
					if (doc.IsXSSUploaded)
					{
						string name = doc.FileName;
						if (this.ExtFiles._extStorage.AttachmentExists(name))
						{
							this.ExtFiles._extStorage.RemoveAttachment(name);
							result = true;
						}
					}
				} while (this.ExtFiles._extFilesDoc.GetNext(doc, doc));
			}
			return result;
		}
		/// <summary>
		/// Gets array of all external files in the document that
		/// have not yet been uploaded. The items
		/// in the array are in the following order:
		/// Item 0: ExtFileDoc ID
		/// Item 1: Uploaded File Name. Returns null if not found.
		/// Item 2: External file type.
		/// <para>
		/// Returns empty array if allowedTags is empty.
		/// </para>
		/// </summary>
		/// <param name="tags">
		/// The external file type info, first value is tagname, second value is
		/// extfiletype.
		/// </param>
		/// <returns></returns>
		[NotNullAttribute]
		public List<Tuple<string, string, ExtFileType>> GetAttachmentsNotXSSUploaded(List<Tuple<string, ExtFileType>> tags, List<string> excludeTags)
		{
			var resultArr = new List<Tuple<string, string, ExtFileType>>();
			if (this.ExtFiles == null)
				return resultArr;
			// Only attachments referenced by elements with one of the given tags are considered,
			// and each gets that tag's file type.
			var allowedTags = this.GetExtFilesOfTypes(tags, excludeTags);

			var extFilesDoc = this.ExtFiles._extFilesDoc;
			var doc = new ExtFileDoc();
			if (extFilesDoc.GetFirst(doc))
			{
				do
				{
					var tagInfo = allowedTags.FirstOrDefault(item => item.Item1 == doc.ID);
					if (tagInfo != null && !doc.IsXSSUploaded)
					{
						resultArr.Add(Tuple.Create<string, string, ExtFileType>(doc.ID, doc.XSSFileName, tagInfo.Item2));
					}
				} while (this.ExtFiles._extFilesDoc.GetNext(doc, doc));
			}
			return resultArr;
		}

		/// <summary>
		/// Gets array of all xss uploaded external files in the document.
		/// The items in the array are in the following order:
		/// Item 0: ExtFileDoc ID
		/// Item 1: Uploaded File Name
		/// Item 2: External file type.
		/// </summary>
		/// <param name="archived">
		/// If set, only files with this archived state are returned.
		/// </param>
		/// <returns></returns>
		[NotNullAttribute]
		public List<Tuple<string, string, ExtFileType>> GetAttachmentsXSSUploaded(bool? archived = null)
		{
			var resultArr = new List<Tuple<string, string, ExtFileType>>();
			if (this.ExtFiles == null)
				return resultArr;

			var extFilesDoc = this.ExtFiles._extFilesDoc;
			var doc = new ExtFileDoc();
			if (extFilesDoc.GetFirst(doc))
			{
				do
				{
					if (archived == null || archived.Value == doc.Archived)
					{
						if (doc.IsXSSUploaded)
						{
							resultArr.Add(Tuple.Create<string, string, ExtFileType>(doc.ID, doc.XSSFileName, doc.FileTypeEnum));
						}
					}
				} while (this.ExtFiles._extFilesDoc.GetNext(doc, doc));
			}
			return resultArr;
		}
		/// <summary>
		/// Gives every cloud-uploaded attachment a new GUID file name. Each returned tuple holds
		/// ID, old name, new name and type, so the caller can copy the cloud files to their new
		/// names.
		/// </summary>
		public List<Tuple<string, string, string, ExtFileType>> GetAttachmentsXSSUploadedAndAssignNewXssFileNames(bool onlyNonArchived = false)
		{
			var resultArr = new List<Tuple<string, string, string, ExtFileType>>();
			if (this.ExtFiles == null)
				return resultArr;

			var extFilesDoc = this.ExtFiles._extFilesDoc;
			var doc = new ExtFileDoc();
			if (extFilesDoc.GetFirst(doc))
			{
				do
				{
					if (!onlyNonArchived || !doc.Archived)
					{
						if (doc.IsXSSUploaded)
						{
							var xssFilenameOld = doc.XSSFileName;
							doc.XSSFileName = System.Guid.NewGuid().ToString();
							resultArr.Add(Tuple.Create<string, string, string, ExtFileType>(doc.ID, xssFilenameOld, doc.XSSFileName, doc.FileTypeEnum));
						}
					}
				} while (this.ExtFiles._extFilesDoc.GetNext(doc, doc));
			}
			return resultArr;
		}
		/// <summary>
		/// Adjusted entries are unwrapped before they are returned. Returns null for an unknown ID
		/// or missing data.
		/// </summary>
		[CanBeNullAttribute]
		public byte[] GetAttachment([NotNullAttribute] string id)
		{
			var extFiles = this.ExtFiles;
			if (extFiles != null)
			{
				var doc = new ExtFileDoc();
				if (extFiles._extFilesDoc.GetFirst(doc))
				{
					do
					{
						byte[] bytes;
						if (doc.ID == id && extFiles._extStorage.GetAttachment(doc.FileName, out bytes))
						{
							if (doc.Adjusted)
							{
								DoubleZipProvider doubleZip = new DoubleZipProvider();
								bytes = doubleZip.Undo(bytes);
							}
							return bytes;
						}
					} while (extFiles._extFilesDoc.GetNext(doc, doc));
				}
			}
			return null;
		}
		/// <summary>
		/// Replaces the stored bytes. An empty array leaves the record with no zip entry. Data for
		/// Adjusted entries is wrapped before it is stored.
		/// </summary>
		[CanBeNullAttribute]
		public bool SetExtFileAttachment([NotNullAttribute]string id, [NotNullAttribute] byte[] data)
		{
			var extFiles = this.ExtFiles;
			if (extFiles != null)
			{
				var doc = new ExtFileDoc();
				if (extFiles._extFilesDoc.GetFirst(doc))
				{
					do
					{
						if (doc.ID == id)
						{
							if (doc.Adjusted)
							{
								DoubleZipProvider doubleZip = new DoubleZipProvider();
								data = doubleZip.Do(data);
							}
							extFiles._extStorage.RemoveAttachment(doc.FileName);
							if (data.Length > 0)
							{
								extFiles._extStorage.AddAttachment(doc.FileName, data);
							}
							return true;
						}
					} while (extFiles._extFilesDoc.GetNext(doc, doc));
				}
			}
			return false;
		}
		/// <summary>
		/// Marks the attachment as held in the cloud and deletes its local zip copy.
		/// </summary>
		public void MarkAttachmentXSSUploaded([NotNullAttribute] string id, [NotNullAttribute] string uploadedFileName, ExtFileType fileType)
		{
			var extFilesDoc = this.ExtFiles;
			if (extFilesDoc != null)
			{
				var doc = new ExtFileDoc();
				if (extFilesDoc._extFilesDoc.GetFirst(doc))
				{
					do
					{
						if (doc.ID == id)
						{
							doc.IsXSSUploaded = true;
							doc.XSSFileName = uploadedFileName;
							doc.FileTypeEnum = fileType;
							extFilesDoc._extStorage.RemoveAttachment(doc.FileName);
							return;
						}
					} while (extFilesDoc._extFilesDoc.GetNext(doc, doc));
				}
			}
		}
		/// <summary>
		/// Brings a cloud attachment back into the zip. A null file only clears the cloud flags,
		/// leaving the record with no data.
		/// </summary>
		public void MarkAttachmentNotXSSUploaded([NotNullAttribute] string id, [NotNullAttribute] byte[] file)
		{
			var extFilesDoc = this.ExtFiles;
			if (extFilesDoc != null)
			{
				var doc = new ExtFileDoc();
				if (extFilesDoc._extFilesDoc.GetFirst(doc))
				{
					do
					{
						if (doc.ID == id)
						{
							if (file != null)
							{
								doc.Adjusted = this.DoubleZip;
								if (doc.Adjusted)	//use the protocol of calling the function first
								{
									DoubleZipProvider doubleZip = new DoubleZipProvider();
									file = doubleZip.Do(file);
								}
								extFilesDoc._extStorage.AddAttachment(doc.FileName, file);
							}
							doc.IsXSSUploaded = false;
							doc.XSSFileName = null;
							return;
						}
					} while (extFilesDoc._extFilesDoc.GetNext(doc, doc));
				}
			}
		}
		/// <summary>
		/// the suggested id does not necessarily match the id that will be used on regeneration
		/// </summary>
		/// <param name="xssFileName"></param>
		public void MarkAttachmentXSSUploadedBasedOnXSSFileName([NotNullAttribute] string xssFileName)
		{
			var extFilesDoc = this.ExtFiles;
			if (extFilesDoc != null)
			{
				var doc = new ExtFileDoc();
				if (extFilesDoc._extFilesDoc.GetFirst(doc))
				{
					do
					{
						var ssPath = doc.XSSFileName;
						if (false == string.IsNullOrEmpty(ssPath) && ssPath == xssFileName)
						{
							doc.IsXSSUploaded = true;
							extFilesDoc._extStorage.RemoveAttachment(doc.FileName);
							return;
						}
					} while (extFilesDoc._extFilesDoc.GetNext(doc, doc));
				}
			}
		}
		[CanBeNullAttribute]
		public string GetXSSFilename([NotNullAttribute] string id)
		{
			XactDocExtFiles extFilesDoc = this.ExtFiles;
			if (extFilesDoc != null)
			{
				var doc = new ExtFileDoc();
				if (extFilesDoc._extFilesDoc.GetFirst(doc))
				{
					do
					{
						if (doc.ID == id)
						{
							return doc.XSSFileName;
						}
					} while (extFilesDoc._extFilesDoc.GetNext(doc, doc));
				}
			}
			return null;
		}
		/// <summary>
		/// Removes all tag refrrences to external files that don't exits. This happens in two cases in legacy data.
		/// </summary>
		/// <returns></returns>
		public bool RemoveLinksToMissingExternals()
		{
			XactDoc topParent = new XactDoc();
			GetTopParent(topParent);

			if (ExtFiles == null)
				return RemoveAllElementsWithExtFileID(topParent, null);

			var extFilesDoc = ExtFiles._extFilesDoc;
			var doc = new ExtFileDoc();
			var next = new ExtFileDoc();

			bool altered = false;
			if (extFilesDoc.GetFirst(doc))
			{
				bool b;
				do
				{
					// get next before these calls because we are deallocating the ele for the next doc
					b = ExtFiles._extFilesDoc.GetNext(doc, next);

					string name = doc.FileName;
					if (false == ExtFiles._extStorage.AttachmentExists(name) && false == doc.Archived && false == doc.IsXSSUploaded)
					{
						RemoveAllElementsWithExtFileID(topParent, doc.ID);
						altered = true;
					}
					doc.CloneReferenceFrom(next);

				} while (b);
			}
			return altered;
		}

		/// <summary>
		/// A null fileID matches any reference. The matching element is removed as a whole, but the
		/// root is only reported and never removed.
		/// </summary>
		private static bool RemoveAllElementsWithExtFileID([NotNullAttribute] XactDoc doc, string fileID)
		{
			var pairs = doc._ele.GetAttributes("extFile_");
			foreach (AttributePair pair in pairs)
			{
				if (pair.Value == fileID || fileID == null)
				{
					XactDoc parent = new XactDoc();
					if (doc.GetParent(parent))
					{
						parent.RemoveChild(doc);
					}
					return true;
				}
			}

			XactDoc child = new XactDoc();
			XactDoc next = new XactDoc();
			bool altered = false;
			if (doc.GetFirstChild(child))
			{
				bool b;
				do
				{
					// get next before these calls because we are deallocating the ele for the next doc
					b = doc.GetNextChild(child, next);

					if (RemoveAllElementsWithExtFileID(child, fileID))
						altered = true;

					if (b)
						child.CloneReferenceFrom(next);

				} while (b);
			}
			return altered;
		}
		/// <summary>
		/// Stores double zipped external files back in their plain form, so they
		/// can be saved without the double zip format.
		/// </summary>
		private void ReadjustXML()
		{
			var extFilesDoc = this.ExtFiles;
			if (extFilesDoc != null)
			{
				var doc = new ExtFileDoc();
				if (extFilesDoc._extFilesDoc.GetFirst(doc))
				{
					do
					{
						if (doc.Adjusted)
						{
							doc.Adjusted = false;
							string fname = doc.FileName;
							byte[] bytes;
							if (extFilesDoc._extStorage.GetAttachment(fname, out bytes))
							{
								DoubleZipProvider doubleZip = new DoubleZipProvider();
								bytes = doubleZip.Undo(bytes);
								extFilesDoc._extStorage.RemoveAttachment(fname);
								extFilesDoc._extStorage.AddAttachment(fname, bytes);
							}
						}
					} while (extFilesDoc._extFilesDoc.GetNext(doc, doc));
				}
			}
		}
		#endregion External References Supporting Methods

		#region Protected Members
		/// <summary>
		/// Returns whatever name this document uses.  It should be the same as
		/// the name assigned to the element if it were new (given the EleTag property).
		/// </summary>
		/// <returns>return name is a string</returns>
		protected virtual string TypeName
		{
			get { return ""; }
		}

		/// <summary>
		/// tag name to use for new child element.
		/// </summary>
		/// <returns>return tag name XACTDOC</returns>
		protected virtual XMLTag EleTag
		{
			get { return ELE_XACTDOC; }
		}

		#endregion Protected Members

		#region Internal Use Members
		//These are all internal use, and not to be used by in derived classes.

		#region Error Handling

		/// <summary>
		/// Will return a string containhing the most recent error message.
		/// </summary>
		public string LastErrorMsg
		{
			get
			{
				if (_lastErrorMsg == null)
					return String.Empty;
				return _lastErrorMsg;
			}
			set
			{
				_lastErrorMsg = value;
			}
		}

		/// <summary>
		/// Will return the error type enum of the most recent error.
		/// </summary>
		public XactDocErrorType LastErrorType
		{
			get
			{
				return _lastErrorType;
			}
			set
			{
				_lastErrorType = value;
			}
		}
		#endregion Error Handling

        /// <summary>
        /// The flag lives on the Document, so the attachment storage is kept in step whenever it is
        /// set.
        /// </summary>
        public bool DoubleZip
        {
            get { return _doc.DoubleZip; }
            set
            {
                _doc.DoubleZip = value;
                if (ExtFiles != null)
                    ExtFiles._extStorage.DoubleZip = value;
            }
        }


		#region General Internal Members
		/// <summary>
		/// Called before a wrapper is re-pointed, so that no cached sub-element or conversion-flag
		/// list from its old element is kept.
		/// </summary>
		private void CleanupCache()
		{
			DestroySubElements();
			this._convertedTagsList = null;
        }

		/// <summary>
		/// Give derived classes a chance to destroy subelements in order
        /// to force them to be read in from DOM again.
		/// </summary>
        protected virtual void DestroySubElements() { }

		/// <summary>
		/// Runs the Loading veto first, then conversion when doConversion is set. Either failure
		/// sets LastErrorType.
		/// </summary>
		private bool PostLoad(bool doConversion)
		{
			string reason;
			if (!Loading(out reason))
			{
				_lastErrorType = XactDocErrorType.LoadCancelled;
				_lastErrorMsg = reason;
				return false;
			}
			return (!doConversion ? true : TestConvert());
		}

		/// <summary>
		/// The pre-convert hook and CheckConvert may throw; exceptions become an Exception error. A
		/// failure that already set an error type keeps it.
		/// </summary>
		protected bool TestConvert()
		{
            if (BlockConversion)
                return true;
			bool b;
			try
			{
				if (_preConvertCheckFunction != null)
					_preConvertCheckFunction(this);
			
				b = CheckConvert();
				if (!b && _lastErrorType == XactDocErrorType.None)
				{
					_lastErrorType = XactDocErrorType.ConversionError;
					_lastErrorMsg = "Could not update XML version";
				}
			}
			catch (Exception e)
			{
				_lastErrorType = XactDocErrorType.Exception;
				_lastErrorMsg = e.Message;
				return false;
			}
			return b;
		}

		protected virtual bool CheckConvert()
		{
			return true;
		}

		#endregion General Internal Members

		#region External File Internal Members

		/// <summary>
		/// Does debugging check for any unreferenced external files.  This is especially
		/// to make sure everything is kosher before loading a new document.
		/// You shouldn't have to call this.
		/// </summary>
		public void SearchForOrphanedExtFiles()
		{
			if (ExtFiles == null)
				return;

			SysDictionary<string> ids = new SysDictionary<string>();
			XactDoc top = new XactDoc();
			GetTopParent(top);
			SearchForOrphanedExtFiles(ids, top);
			ExtFileDoc doc = new ExtFileDoc();
			if (ExtFiles._extFilesDoc.GetFirst(doc))
			{
				do
				{
					if (!ids.Contains(doc.ID) && !doc.Archived)
					{
						throw new Exception("Found unreferenced external file " + doc.ID + ".  This shouldn't happen.  This error indicates a coding flaw and should not be ignored.");
					}

				} while (ExtFiles._extFilesDoc.GetNext(doc, doc));
			}

		}

		/// <summary>
		/// Removes the external file entries that no attribute of the document refers to (the ones
		/// SearchForOrphanedExtFiles reports); archived entries stay. Named by the payment tracker
		/// (Jalterel.Core.Project's IPaymentTrackerDoc), written after Core.Sys.XactDocs' copy.
		/// </summary>
		public void RemoveOrphanedExtFiles()
		{
			if (ExtFiles == null || ExtFiles._extFilesDoc == null)
				return;

			SysDictionary<string> ids = new SysDictionary<string>();
			XactDoc top = new XactDoc();
			GetTopParent(top);
			SearchForOrphanedExtFiles(ids, top);
			List<string> orphans = new List<string>();
			ExtFileDoc doc = new ExtFileDoc();
			if (ExtFiles._extFilesDoc.GetFirst(doc))
			{
				do
				{
					if (!ids.Contains(doc.ID) && !doc.Archived)
						orphans.Add(doc.ID);
				} while (ExtFiles._extFilesDoc.GetNext(doc, doc));
			}
			foreach (string id in orphans)
			{
				ExtFileDoc extFile = new ExtFileDoc();
				if (ExtFiles._extFilesDoc.Get(id, extFile))
					ExtFiles._extFilesDoc.Remove(extFile, string.Empty);
			}
		}

		private static void SearchForOrphanedExtFiles([NotNullAttribute]SysDictionary<string> extFilesUsed, [NotNullAttribute] XactDoc doc)
		{
			var pairs = doc._ele.GetAttributes("extFile_");

			foreach (AttributePair pair in pairs)
			{
				extFilesUsed.AddIfNotExists(pair.Value);
			}

			XactDoc child = new XactDoc();
			if (doc.GetFirstChild(child))
			{
				do
				{
					SearchForOrphanedExtFiles(extFilesUsed, child);
				} while (doc.GetNextChild(child, child));
			}
		}

		/// <summary>
		/// Looks for extra EXT_FILESs element in the document. If found, throws an
		/// exception, since this is a violation of the XML standard and should only
		/// occur if there is a coding flaw.
		/// </summary>
		public void SearchForExtraExtFilesElement()
		{
			// An EXT_FILES child in the live tree without the archived marker means one leaked in
			// from a save. Normally it lives only in the attachment list.
			XactDoc top = new XactDoc();
			GetTopParent(top);
			Element extFilesElement = FindXMLChildElement(top._ele, DOC_TAG_EXT_FILES);
			if (extFilesElement != null && extFilesElement.FindChildElement(DOC_TAG_EXT_FILE_ARCHIVED, null) == null)
			{
				throw new Exception("Found extra EXT_FILES in Document.  This shouldn't happen.  This error indicates a coding flaw and should not be ignored.");
			}
		}
		#endregion External File Internal Members

		#region Additional CRC Members
		/// <summary>
		/// Validates that none of the attributes are mistakenly duplicated.
		/// Validates all the way throughout the xactdoc.
		/// </summary>
		/// Gets the number of duplicated attributes.
		public int ContainsDuplicateAttribute(out string error)
		{
			error = string.Empty;
			int count = _ele.ContainsDuplicateAttribute(ref error);
			if (count > 0)
			{
				error = error.Insert(0, string.Format("{0} duplicate attributes found\r\n", count));
			}

			return count;
		}
		#endregion Additional CRC Members

		#region Traversals

		/// <param name="path">The xpath string we're seeking.</param>
		/// <param name="element">The returned element.</param>
		public bool GetByPath([NotNullAttribute] string path, out Element element)
		{
			element = _doc.HeadElement;
			string xpath = path;

			int i = xpath.IndexOf('/');
			if (i != 0)
			{
				element = null;
				return false;
			}

			int j;
			string name;
			string attributeName = "";
			string attributeValue = "";
			do
			{
				j = xpath.IndexOf('/', i + 1);
				if (j != -1)
				{
					name = xpath.Substring(i + 1, j - (i + 1));
					// The filter is reset for each intermediate step. It is not reset before the
					// last step, so a last step without brackets goes through the else branch and
					// ignores it.
					attributeName = "";
					attributeValue = "";

					int index = name.IndexOf('[');
					if (index != -1)
					{
						int objs = name.IndexOf('=');
						int jj = name.IndexOf(']');
						// Without '=' objs stays -1, so the value is read from the text after the
						// start of the name.
						if (objs != -1)
							attributeName = name.Substring(index + 1, objs - (index + 1));
						if (jj != -1)
							attributeValue = name.Substring(objs + 1, jj - (objs + 1));
						name = name.Substring(0, index);
					}

					element = GetByPath(element, name, attributeName, attributeValue);
					i = j;
				}
			} while (j != -1);

			name = xpath.Substring(i + 1);
			int bracketIndex = name.IndexOf('[');
			if (bracketIndex != -1)
			{
				int objs = name.IndexOf('=');
				int jj = name.IndexOf(']');
				if (objs != -1)
					attributeName = name.Substring(bracketIndex + 1, objs - (bracketIndex + 1));
				if (jj != -1)
					attributeValue = name.Substring(objs + 1, jj - (objs + 1));
				name = name.Substring(0, bracketIndex);
				element = GetByPath(element, name, attributeName, attributeValue);
			}
			else if (name.Length > 0 && element != null)
			{
				element = element.GetFirstChildByTag(XMLTagStrings.GetTag(name));
			}

			return element != null;
		}

		/// <param name="parent">The current DOM element to search within.</param>
		/// <param name="elementName">Partial XPath expression.</param>
		/// <param name="attributeName"></param>
		/// <param name="attributeValue"></param>
		private static Element GetByPath(Element parent, [NotNullAttribute] string elementName, [NotNullAttribute] string attributeName, string attributeValue)
		{
			if (parent == null)
				return null;

			Element node = parent.GetFirstChildByTag(XMLTagStrings.GetTag(elementName));
			if (node == null)
				return node;
			if (attributeName.Length == 0)
				return node;
			if (node.GetAttributeValue(XMLTagStrings.GetTag(attributeName)) == attributeValue)
				return node;

			return GetByPathNext(node, elementName, attributeName, attributeValue);
		}

		/// <summary>
		/// Helper function of GetByPath. Test the next element to find the matching
		/// attribute/tag.
		/// </summary>
		/// <param name="e">The element to test.</param>
		/// <param name="elementName"></param>
		/// <param name="attributeName"></param>
		/// <param name="attributeValue"></param>
		/// <returns></returns>
		private static Element GetByPathNext([NotNullAttribute] Element e, [NotNullAttribute] string elementName, [NotNullAttribute] string attributeName, string attributeValue)
		{
			Element node = e.GetNextSibByTag(XMLTagStrings.GetTag(elementName));
			while (node != null)
			{
				if (attributeName.Length == 0)
					return node;
				if (node.GetAttributeValue(XMLTagStrings.GetTag(attributeName)) == attributeValue)
					return node;
				node = GetByPathNext(node, elementName, attributeName, attributeValue);
			}
			return node;
		}

        #endregion Traversals

        #region Serialisation

        /// <summary>
        /// Compressed bytes including attachments. This throws if the wrapper is not on the root.
        /// </summary>
        public virtual byte[] Serialize()
        {
            byte[] bytes;
            Save(out bytes, COMPRESS_DOC);
            return bytes;
        }
        /// <summary>
        /// Expects compressed data. A null buffer returns false without touching the document.
        /// </summary>
        public virtual bool Deserialize(byte[] buffer)
        {
            if (buffer != null)
            {
                if (Load(buffer, true))
                    return true;
			}
            return false;
        }
        #endregion Serialisation
        #endregion Internal Use Members
        #endregion Doc And Child Retrieval
        /// <summary>
        /// An external file of this document (the file entry an attribute names) seen as
        /// Jalterel.Core.Pricelist's IExtFileReference, so that one document type can hand out the file of
        /// another attribute. Written for the Ixrerio.Data.ProjDoc documents that name it, after
        /// Core.Sys.XactDocs' copy, over this family's GetXssFile/SetXssFile and file entries.
        /// </summary>
        protected class ExtFileReferenceProxy : Jalterel.Core.Pricelist.IExtFileReference
        {
            readonly XactDoc _doc;
            readonly XMLTag _tag;
            readonly string _extension;
            readonly ExtFileType _fileType;
            readonly Func<string> _getNextId;

            public ExtFileReferenceProxy(XactDoc doc, XMLTag tag, string extension = "", ExtFileType fileType = ExtFileType.Unknown, Func<string> getNextId = null)
            {
                _doc = doc;
                _tag = tag;
                _extension = extension;
                _fileType = fileType;
                _getNextId = getNextId;
            }

            public static ExtFileReferenceProxy CreateImageProxy(XactDoc doc, XMLTag tag, Func<string> getNextId = null)
            {
                return new ExtFileReferenceProxy(doc, tag, DOC_NAME_EXT_FILE_GRAPHIC, ExtFileType.Image, getNextId);
            }

            public string XssFileName
            {
                get { return _doc.GetXssFile(_tag, _extension, false, _fileType, _getNextId); }
                // Clearing a name that was never set creates no entry.
                set { if (!string.IsNullOrEmpty(value) || Existing() != null) _doc.SetXssFile(_tag, value, _extension, _fileType); }
            }

            public bool IsArchived
            {
                get { ExtFileDoc doc = Existing(); return doc != null && doc.Archived; }
                set { ExtFileDoc doc = value ? CreateIfNeeded() : Existing(); if (doc != null) doc.Archived = value; }
            }

            public bool DoNotDataTransfer
            {
                get { ExtFileDoc doc = Existing(); return doc != null && doc.DoNotDataTransfer; }
                set { ExtFileDoc doc = value ? CreateIfNeeded() : Existing(); if (doc != null) doc.DoNotDataTransfer = value; }
            }

            public bool SkipCollection
            {
                get { ExtFileDoc doc = Existing(); return doc != null && doc.SkipCollection; }
                set { ExtFileDoc doc = value ? CreateIfNeeded() : Existing(); if (doc != null) doc.SkipCollection = value; }
            }

            public string LegacyID
            {
                get { ExtFileDoc doc = Existing(); return doc != null ? doc.ID : null; }
                // The entry and the attribute that names it take the new id together.
                set { ExtFileDoc doc = string.IsNullOrEmpty(value) ? Existing() : CreateIfNeeded(); if (doc != null) { doc.ID = value; _doc.Write(_tag, value); } }
            }

            private ExtFileDoc Existing()
            {
                string refer = _doc.ReadString(_tag);
                XactDocExtFiles extFiles = _doc.ExtFiles;
                ExtFileDoc doc = new ExtFileDoc();
                return refer.Length > 0 && extFiles != null && extFiles._extFilesDoc.Get(refer, doc) ? doc : null;
            }

            private ExtFileDoc CreateIfNeeded()
            {
                ExtFileDoc doc = Existing();
                if (doc != null)
                    return doc;
                _doc.GetXssFile(_tag, _extension, true, _fileType, _getNextId);
                return Existing();
            }
        }

        /// <summary>
        /// The children of an XactDoc seen as a list of TInterface (what collection documents
        /// return from Items). Each child is read through a new TImplementation wrapper; Add and
        /// Insert copy the item into the document, as AppendChild does.
        /// </summary>
        [Serializable()]
        protected class XactDocList<TInterface, TImplementation> : IList<TInterface>
            where TImplementation : XactDoc, TInterface, new()
        {
            private readonly XactDoc _xactdoc;

            public XactDocList(XactDoc xactdoc)
            {
                _xactdoc = xactdoc;
            }

            public IEnumerator<TInterface> GetEnumerator()
            {
                TImplementation doc = new TImplementation();
                if (!_xactdoc.GetFirstChild(doc))
                    yield break;
                while (true)
                {
                    yield return doc;
                    TImplementation next = new TImplementation();
                    if (!_xactdoc.GetNextChild(doc, next))
                        yield break;
                    doc = next;
                }
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }

            public void Add(TInterface item)
            {
                _xactdoc.AppendChild(EnsureXactDoc(item));
            }

            public void Clear()
            {
                _xactdoc.RemoveAllChildren();
            }

            public bool Contains(TInterface item)
            {
                return IndexOf(item) >= 0;
            }

            public void CopyTo(TInterface[] array, int arrayIndex)
            {
                foreach (TInterface child in this)
                    array[arrayIndex++] = child;
            }

            public bool Remove(TInterface item)
            {
                try
                {
                    _xactdoc.RemoveChild(EnsureXactDoc(item));
                }
                catch
                {
                    // A RemoveChild that throws is read as the item not being present.
                    return false;
                }
                return true;
            }

            public int Count
            {
                get { return _xactdoc.GetChildCount(); }
            }

            public bool IsReadOnly
            {
                get { return false; }
            }

            public int IndexOf(TInterface item)
            {
                if (item == null) return -1;
                TImplementation tempXactDoc = EnsureXactDoc(item);
                int i = 0;
                foreach (TInterface child in this)
                {
                    if (((TImplementation)child).Element == tempXactDoc.Element) return i;
                    i++;
                }
                return -1;
            }

            public void Insert(int index, TInterface item)
            {
                // An index equal to Count appends. Anything larger throws before the document changes.
                int count = Count;
                if (index > count) throw new ArgumentOutOfRangeException("index");
                if (index == count) { _xactdoc.AppendChild(EnsureXactDoc(item)); return; }
                TImplementation doc = new TImplementation();
                _xactdoc.GetNthChild(index, doc);
                _xactdoc.AddChildBefore(doc, EnsureXactDoc(item));
            }

            public void RemoveAt(int index)
            {
                if (index >= Count) throw new ArgumentOutOfRangeException("index");
                TImplementation doc = new TImplementation();
                _xactdoc.GetNthChild(index, doc);
                _xactdoc.RemoveChild(doc);
            }

            public TInterface this[int index]
            {
                get
                {
                    TImplementation doc = new TImplementation();
                    if (!_xactdoc.GetNthChild(index, doc))
                        throw new ArgumentOutOfRangeException("index");
                    return doc;
                }
                set
                {
                    TImplementation doc = new TImplementation();
                    if (!_xactdoc.GetNthChild(index, doc))
                        throw new ArgumentOutOfRangeException("index");
                    doc.Assign(EnsureXactDoc(value));
                }
            }

            protected virtual TImplementation EnsureXactDoc(TInterface item)
            {
                if (!(item is TImplementation))
                    throw new ArgumentException("Item must be an XactDoc");
                return (TImplementation)item;
            }
        }

        /// <summary>
        /// Like XactDocList, but over the children whose tag is TImplementation's only, for documents
        /// that hold children of several kinds side by side (the expert variable tree). Written after
        /// Core.Sys.XactDocs' copy, over this family's check-tag child walks.
        /// </summary>
        protected class XactDocListWithCheckTag<TInterface, TImplementation> : IList<TInterface>
            where TImplementation : XactDoc, TInterface, new()
        {
            private readonly XactDoc _xactdoc;
            private readonly XMLTag _childTag;

            public XactDocListWithCheckTag(XactDoc xactdoc)
            {
                _xactdoc = xactdoc;
                _childTag = new TImplementation().EleTag;
            }

            public IEnumerator<TInterface> GetEnumerator()
            {
                TImplementation doc = new TImplementation();
                if (!_xactdoc.GetFirstChildCheckTag(doc))
                    yield break;
                while (true)
                {
                    yield return doc;
                    TImplementation next = new TImplementation();
                    if (!_xactdoc.GetNextChildCheckTag(doc, next))
                        yield break;
                    doc = next;
                }
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }

            public void Add(TInterface item)
            {
                _xactdoc.AppendChild(EnsureXactDoc(item));
            }

            public void Clear()
            {
                _xactdoc.RemoveChildrenCheckTag(_childTag);
            }

            public bool Contains(TInterface item)
            {
                return IndexOf(item) >= 0;
            }

            public void CopyTo(TInterface[] array, int arrayIndex)
            {
                foreach (TInterface child in this)
                    array[arrayIndex++] = child;
            }

            public bool Remove(TInterface item)
            {
                if (!Contains(item))
                    return false;
                _xactdoc.RemoveChild(EnsureXactDoc(item));
                return true;
            }

            public int Count
            {
                get { return _xactdoc.GetChildCountCheckTag(_childTag); }
            }

            public bool IsReadOnly
            {
                get { return false; }
            }

            public int IndexOf(TInterface item)
            {
                if (item == null) return -1;
                TImplementation tempXactDoc = EnsureXactDoc(item);
                int i = 0;
                foreach (TInterface child in this)
                {
                    if (((TImplementation)child).Element == tempXactDoc.Element) return i;
                    i++;
                }
                return -1;
            }

            public void Insert(int index, TInterface item)
            {
                int count = Count;
                if (index > count) throw new ArgumentOutOfRangeException("index");
                if (index == count) { _xactdoc.AppendChild(EnsureXactDoc(item)); return; }
                TImplementation doc = new TImplementation();
                _xactdoc.GetNthChildCheckTag(index, doc);
                _xactdoc.AddChildBefore(doc, EnsureXactDoc(item));
            }

            public void RemoveAt(int index)
            {
                TImplementation doc = new TImplementation();
                if (!_xactdoc.GetNthChildCheckTag(index, doc))
                    throw new ArgumentOutOfRangeException("index");
                _xactdoc.RemoveChild(doc);
            }

            public TInterface this[int index]
            {
                get
                {
                    TImplementation doc = new TImplementation();
                    if (!_xactdoc.GetNthChildCheckTag(index, doc))
                        throw new ArgumentOutOfRangeException("index");
                    return doc;
                }
                set
                {
                    TImplementation doc = new TImplementation();
                    if (!_xactdoc.GetNthChildCheckTag(index, doc))
                        throw new ArgumentOutOfRangeException("index");
                    doc.Assign(EnsureXactDoc(value));
                }
            }

            private static TImplementation EnsureXactDoc(TInterface item)
            {
                if (!(item is TImplementation))
                    throw new ArgumentException("Item must be an XactDoc");
                return (TImplementation)item;
            }
        }

        #endregion Methods
    }
}
