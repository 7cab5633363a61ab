/*
 * Wraps one element of a ScaledXML document as a typed view that derived document classes build
 * on. Protected helpers read and write attributes, walk and edit children, and keep a table of
 * attachments that attributes refer to by ID. Many XactDoc instances can point into the same
 * document: navigation repoints an instance through AssignRef, and the attachment table and
 * CustomData live on the document itself, so every view of it shares them. Loading reads plain XML
 * or a zip, moves the ExtFilesDoc child out of the tree into that table, then runs the Loading and
 * CheckConvert hooks; saving puts a copy of the table back under the head element, optionally
 * stamps a CRC, writes XML or a zip, and removes the copy again. Removing content releases
 * attachment references by reference count, and merging content from another document renumbers
 * clashing attachment IDs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Jalterel.Core.Calculations;
using Jalterel.Core.Pricelist;
using Core.Sys.XactDocs;

namespace Core.Sys.XactDocs
{
  /// <summary>
  /// An instance is a view onto one Element (_ele) of a ScaledXML.Document (_doc). Top-level
  /// instances view the head element. Child views made by navigation or by the parent constructors
  /// share the parent's document, so edits through any of them change the same tree.
  /// </summary>
  [Serializable]
  public class XactDoc : IDbDoc, ISerializable
  {
    /// <summary>
    /// Passed as the pretty-print flag to every _doc.Write call in this class; nothing in the class
    /// assigns it.
    /// </summary>
    private static bool PRETTY_PRINT = false;
    private readonly static XMLTag ELE_XACTDOC = XMLTagStrings.GetTag("XACTDOC");
    private readonly static XMLTag ATTR_TYPE = XMLTagStrings.GetTag("type");
    private readonly static XMLTag ATTR_ID = XMLTagStrings.GetTag("id");

    /// <summary>
    /// GetNextAvailExtFilename drops this many characters from the front of an attachment ID to get
    /// the stored file name, and the timestamp fallback in GetNextAvailExtFileID starts its IDs
    /// with it. For example, ID "EXT12" with extension "JPG" gives "12.JPG".
    /// </summary>
    private const string EXT_DISCRIM = "EXT";
    /// <summary>
    /// Every recursive walk over attachment references (clone, replace, remove, orphan search, type
    /// search) selects the attributes to visit by passing this prefix to Element.GetAttributes, and
    /// treats each selected value as an attachment ID.
    /// </summary>
    private const string EXT_FILE_PREFIX = "extFile_";

    /// <summary>
    /// Tags naming the parts of an attachment-table entry; the internal ones are for other types in
    /// this assembly, the public ones for outside callers.
    /// </summary>
    internal static readonly XMLTag DOC_TAG_EXT_FILE = XMLTagStrings.GetTag("EXT_FILE");
    internal static readonly XMLTag DOC_TAG_EXT_FILES = XMLTagStrings.GetTag("EXT_FILES");
    public static readonly XMLTag DOC_TAG_EXT_FILE_ID = XMLTagStrings.GetTag("id");
    public static readonly XMLTag DOC_TAG_EXT_FILE_NAME = XMLTagStrings.GetTag("fileName");
    internal static readonly XMLTag DOC_TAG_EXT_FILE_TYPE = XMLTagStrings.GetTag("fileType");
    internal static readonly XMLTag DOC_TAG_EXT_FILE_REF_COUNT = XMLTagStrings.GetTag("refCount");
    internal static readonly XMLTag DOC_TAG_EXT_FILE_ARCHIVED = XMLTagStrings.GetTag("archived");
    internal static readonly XMLTag DOC_TAG_EXT_FILE_ADJUSTED = XMLTagStrings.GetTag("adjusted");
    internal static readonly XMLTag DOC_TAG_EXT_FILE_USE_PATH = XMLTagStrings.GetTag("usePath");
    internal static readonly XMLTag DOC_TAG_EXT_FILE_DO_NOT_DATA_TRANSFER = XMLTagStrings.GetTag("doNotDataTransfer");
    internal static readonly XMLTag DOC_TAG_EXT_FILE_SKIP_COLLECTION = XMLTagStrings.GetTag("skipCollection");
    internal static readonly XMLTag DOC_TAG_EXT_FILE_XSS_UPLOADED = XMLTagStrings.GetTag("xssUploaded");
    public static readonly XMLTag DOC_TAG_EXT_FILE_XSS_FILENAME = XMLTagStrings.GetTag("xssFilename");
    internal static readonly XMLTag DOC_TAG_EXT_FILE_TYPE_ENUM = XMLTagStrings.GetTag("fileTypeEnum");

    public delegate void PreConvertCheckFunction(XactDoc doc);
    /// <summary>
    /// When non-null, TestConvert calls this with the instance before CheckConvert; an exception it
    /// throws is caught there and reported as an Exception error.
    /// </summary>
    PreConvertCheckFunction _preConvertCheckFunction = null;

    /// <summary>
    /// Held while GetNextAvailExtFileID asks the attachment table for a new ID. It is a
    /// per-instance lock, while the table it guards belongs to the document.
    /// </summary>
    [NotNull]
    readonly object _nextExtFileIDLock = new object();

    /// <summary>
    /// Held by AddExtFileInXss across choosing a free ID and adding the entry, so on this instance
    /// those two steps don't interleave with another call.
    /// </summary>
    [NotNull]
    readonly object _nextXssExtFileIDLock = new object();

    /// <summary>
    /// True when this instance created the document it views (constructors, PreLoad, ResetDoc,
    /// DetachedCopy), false when it borrows one (AssignRef, CloneReferenceFrom, the parent and
    /// Document constructors). DetachedCopy does nothing when it is true.
    /// </summary>
    bool _docConstructedHere;

    /// <summary>
    /// The document this view works on. Its UserData holds the attachment table (ExtFiles) and its
    /// UserData2 holds CustomData, so both follow the document rather than the instance.
    /// </summary>
    [NotNull]
    ScaledXML.Document _doc;

    /// <summary>
    /// The element all attribute and child helpers act on: the head element for top-level
    /// instances, a descendant for child views.
    /// </summary>
    [NotNull]
    Element _ele;

    /// <summary>
    /// Set through CheckCRC. When true, SharedLoad checks the stored XD_CRC and both Save paths
    /// stamp a fresh one. _oldStyleCRC picks Element.GetOldCRC over GetCRC in both places.
    /// </summary>
    bool _checkCRC = false;
    bool _oldStyleCRC = false;

    /// <summary>
    /// Filled by failing load, conversion and CRC paths, which return false; successful calls don't
    /// reset them, so read them only after a false return.
    /// </summary>
    string _lastErrorMsg = null;
    XactDocErrorType _lastErrorType = XactDocErrorType.None;
    /// <summary>
    /// Lazily built cache of the head element's "converted" list; null means "rebuild on next use".
    /// PreLoad and CleanupCache clear it so it never outlives the document it was read from.
    /// </summary>
    SortedSet<string> _convertedTagsList = null;

    /// <summary>
    /// Zip entry headers captured by SharedLoad from GetXactDocContents and handed back to
    /// SetXactDocContents by AddXactDocContents, together with _keepOriginalDateTime. Copies and
    /// CloneReferenceFrom carry all three across.
    /// </summary>
    ZipCentralHeader _originalDoubleZipHeader;
    ZipCentralHeader _originalXactDocHeader;
    bool _keepOriginalDateTime;

    #region constructors
    /// <summary>
    /// Builds a fresh document whose head element is XACTDOC. ResetChanged at the end keeps a
    /// brand-new document from reporting itself as changed.
    /// </summary>
    public XactDoc()
    {
      _docConstructedHere = true;
      _doc = new ScaledXML.Document();
      _ele = _doc.CreateElement(ELE_XACTDOC);
      _doc.HeadElement = _ele;
      _doc.ResetChanged();
    }// constructor

    /// <summary>
    /// Leaves _doc and _ele unassigned, so members that touch them fail until the instance is
    /// pointed at a document, for example through CloneReferenceFrom or AssignRef.
    /// </summary>
    public XactDoc(int empty)
    {
    }

    #region ISerializable
    /// <summary>
    /// Constructor called when deserializing an object
    /// </summary>
    /// <param name="info">Deserialization info</param>
    /// <param name="c">Streaming context</param>
    protected XactDoc([NotNull] SerializationInfo info, StreamingContext c)
    {
      // _doc must exist before CustomData is set, because CustomData stores into _doc.UserData2.
      // The Load call below replaces the document, but PreLoad carries CustomData over to the new
      // one.
      _doc = new ScaledXML.Document();
      //First, pull out all non xactdoc related serialized info...just
      //in case we need to in the source project
      object obj = info.GetValue("customData", typeof(object)) as object;
      CustomData = obj;

      // GetObjectData writes this array with Save(out, true), so it is loaded as a zip; the
      // ExtFilesDoc inside it becomes the attachment table again.
      byte[] bytes = (byte[])info.GetValue("xactdoc", typeof(byte[]));
      Load(bytes, true);
      _doc.ResetChanged();
    }

    /// <summary>
    /// Saves in compressed form so attachments travel with the XML. Save goes through SavePrereq,
    /// which throws for a child view (_ele with a parent), so only top-level instances can be
    /// serialized.
    /// </summary>
    public void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
    {
      byte[] xactDocData;
      Save(out xactDocData, true);
      info.AddValue("xactdoc", xactDocData);
      //Serialize all non-xactdoc related information
      info.AddValue("customData", CustomData);

    }// GetObjectData

    #endregion ISerializable

    /// <summary>
    /// Same as the default constructor but with the caller's tag on the head element.
    /// </summary>
    public XactDoc(XMLTag tag)
    {
      _docConstructedHere = true;
      _doc = new ScaledXML.Document();
      _ele = _doc.CreateElement(tag);
      _doc.HeadElement = _ele;
      _doc.ResetChanged();
    }// constructor

    /// <summary>
    /// The type attribute is written only for a non-empty typeName; Write targets _ele directly, so
    /// it works before the element becomes the head element.
    /// </summary>
    public XactDoc(XMLTag tag, string typeName)
    {
      _docConstructedHere = true;
      _doc = new ScaledXML.Document();
      _ele = _doc.CreateElement(tag);
      if (!string.IsNullOrEmpty(typeName)) Write(ATTR_TYPE, typeName);
      _doc.HeadElement = _ele;
      _doc.ResetChanged();
    }// constructor

    public XactDoc([NotNull] XactDoc peer)
      : this(peer, null)
    {
    }

    /// <summary>
    /// Deep-copies peer's element into a new document, leaving out child subtrees whose tag is in
    /// excludedTags, and copies the culture. DoubleZip is copied only when peer is top-level, and
    /// it is set before CloneExternalReferences because the new attachment table is created in the
    /// current DoubleZip mode. ResetChanged runs after the attachments are cloned, so the copy
    /// starts unchanged.
    /// </summary>
    public XactDoc([NotNull] XactDoc peer, List<XMLTag> excludedTags)
    {
      _docConstructedHere = true;
      _doc = new ScaledXML.Document();
      _doc.Culture = peer._doc.Culture;
      _ele = _doc.CopyElement(peer._ele, true, excludedTags);
      _doc.HeadElement = _ele;
      if (peer._ele.Parent == null) DoubleZip = peer.DoubleZip;
      CloneExternalReferences(peer, excludedTags);
      _doc.ResetChanged();

      _originalXactDocHeader = peer._originalXactDocHeader;
      _originalDoubleZipHeader = peer._originalDoubleZipHeader;
      _keepOriginalDateTime = peer._keepOriginalDateTime;
    }// constructor

    /// <summary>
    /// Copies only the XML. Attachment-ID attributes are kept but this copy gets no attachment
    /// table, so ReadByteArray and similar readers return null for them. The object initializer
    /// replaces the document the default constructor built, and DoubleZip is copied even when peer
    /// is a child view.
    /// </summary>
    [NotNull]
    protected static XactDoc CreateCopyWithoutExtFiles([NotNull] XactDoc peer)
    {
      XactDoc cp = new XactDoc() { _docConstructedHere = true, _doc = new ScaledXML.Document() };
      cp._ele = cp._doc.CopyElement(peer._ele, true);
      cp._doc.HeadElement = cp._ele;
      cp._doc.ResetChanged();
      cp.DoubleZip = peer.DoubleZip;
      return cp;
    }

    /// <summary>
    /// Child view in the parent's document: it points at the first child with this tag and creates
    /// and appends one when none exists. Repeated calls with the same tag reach the same element.
    /// </summary>
    public XactDoc([NotNull] XactDoc parent, XMLTag tag)
    {
      _doc = parent._doc;

      Element ele;
      ele = FindXMLChildElement(parent._ele, tag);
      if (ele == null)
      {
        _ele = _doc.CreateElement(tag);
        parent._ele.AppendChild(_ele);
      }
      else
      {
        _ele = ele;
      }
    }// constructor

    /// <summary>
    /// As the constructor above, but an existing child matches only if its type attribute equals
    /// typeName; an empty typeName matches any child with the tag. A newly created child gets the
    /// type attribute only for a non-empty typeName.
    /// </summary>
    public XactDoc([NotNull] XactDoc parent, XMLTag tag, string typeName)
    {
      _doc = parent._doc;

      Element ele;
      ele = FindXMLChildElement(parent._ele, tag, typeName);
      if (ele == null)
      {
        _ele = _doc.CreateElement(tag);
        if (!string.IsNullOrEmpty(typeName)) Write(ATTR_TYPE, typeName);
        parent._ele.AppendChild(_ele);
      }
      else
      {
        _ele = ele;
      }

    }// constructor

    /// <summary>
    /// Wraps an existing document at its head element without copying; _docConstructedHere stays
    /// false.
    /// </summary>
    public XactDoc([NotNull] Document doc)
    {
      _doc = doc;
      _ele = doc.HeadElement;
    }// constructor

    #endregion constructors

    #region public methods

    /// <summary>
    /// Kept on the document, so every view of the document sees the same value.
    /// </summary>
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
    }// CustomData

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
    }// XMLChanged

    public void ResetXMLChanged()
    {
      _doc.ResetChanged();
    }// ResetXMLChanged

    /// <summary>
    /// The attachment table lives in _doc.UserData, which makes it shared by all views of the
    /// document. The setter writes only when the current or new value is non-null, so assigning
    /// null to a document that has no table is skipped.
    /// </summary>
    XactDocExtFiles ExtFiles
    {
      get
      {
        return (XactDocExtFiles)_doc.UserData;
      }
      set
      {
        if (((XactDocExtFiles)_doc.UserData != null) || (value != null)) _doc.UserData = value;
      }
    }// ExtFiles

    public string DocTagName
    {
      get
      {
        return _ele.Name;
      }
    }// DocTagName

    public XMLTag DocTag
    {
      get
      {
        return _ele.Tag;
      }
    }// DocTag

    /// <summary>
    /// Replaces this view's content with a copy of peer. Attachment references under the current
    /// element are released first (reference counts drop, unreferenced attachments are deleted),
    /// and derived-class caches are dropped. A top-level view gets a whole new document. A child
    /// view is replaced at the same position among its siblings, either by a direct element copy
    /// when peer has no attachments, or through AddChildBefore/AppendChild, which merge peer's
    /// attachments into this document.
    /// </summary>
    public void Assign([NotNull] XactDoc peer)
    {
      // Assigning an instance to itself, or to another view of the same element, would delete the
      // content before copying it, so it is a no-op.
      if (IsSameDocument(peer)) return;

      RemoveExternalReferences(this, _ele);
      CleanupCache();

      // The default constructor's document is discarded at once; GetParent repoints this scratch
      // instance at the parent element when there is one.
      XactDoc parent = new XactDoc();

      if (!GetParent(parent))
      {
        _docConstructedHere = true;
        _doc = new ScaledXML.Document();
        _doc.Culture = peer._doc.Culture;
        _ele = _doc.CopyElement(peer._ele, true);
        _doc.HeadElement = _ele;

        if (peer._ele.Parent == null) _doc.DoubleZip = peer.DoubleZip;

        CloneExternalReferences(peer, null);
      }
      else
      {
        if (peer.ExtFiles == null)
        {
          Element oldNextSib;
          oldNextSib = _ele.NextSib;
          // References were already released above, so the element is detached directly instead of
          // through RemoveChild.
          parent._ele.RemoveChild(_ele);
          Element newEle;
          newEle = _doc.CopyElement(peer._ele, true);

          if (oldNextSib != null)
            parent._ele.InsertChild(oldNextSib, newEle);
          else
            parent._ele.AppendChild(newEle);

          _ele = newEle;
        }
        else
        {
          // The standalone copy carries its own attachment table. AddChildBefore/AppendChild merge
          // that table into this document and repoint newDoc at the inserted element, which
          // CloneReferenceFrom then makes this instance's element.
          XactDoc newDoc = new XactDoc(peer);
          XactDoc nextDoc = new XactDoc();

          if (parent.GetNextChild(this, nextDoc))
          {
            parent.RemoveChild(this);
            parent.AddChildBefore(nextDoc, newDoc);
          }
          else
          {
            parent.RemoveChild(this);
            parent.AppendChild(newDoc);
          }

          CloneReferenceFrom(newDoc);
        }

      }// else

    }// Assign

    /// <summary>
    /// Assign can swap _ele for a copy carrying peer's tag, so the original tag is saved and
    /// written back.
    /// </summary>
    public void AssignKeepOrigTag([NotNull] XactDoc peer)
    {
      XMLTag tag = _ele.Tag;
      Assign(peer);
      _ele.Tag = tag;
    }// AssignKeepOrigTag

    /// <summary>
    /// Copies only the attributes of the top element; children are left untouched.
    /// </summary>
    public void AssignTopLevelOnly([NotNull] XactDoc peer)
    {
      //This function is used to assign attributes.
      _ele.CloneAttributesFrom(peer._ele);

    }// AssignTopLevelOnly

    /// <summary>
    /// The repointing step behind all navigation helpers: the target becomes a borrowed view of ele
    /// in this document. CleanupCache runs first so derived caches built for the target's old
    /// element are dropped. An element from a different document throws.
    /// </summary>
    void AssignRef([NotNull] XactDoc xactDoc, [NotNull] Element ele)
    {
      if (ele._doc != _doc) throw new Exception("Document for element different from document attempting to attach to");
      xactDoc.CleanupCache();
      xactDoc._docConstructedHere = false;
      xactDoc._doc = _doc;
      xactDoc._ele = ele;
    }// AssignRef

    public bool CloneReferenceFrom([NotNull] XactDoc peer)
    {
      return CloneReferenceFrom(peer, true);
    }

    /// <summary>
    /// Makes this instance another view of peer's element (no copy) and takes over peer's zip
    /// headers, then runs PostLoad: Loading and, when doConversion is true, TestConvert. A false
    /// return means one of those rejected the document, with the reason in LastErrorType and
    /// LastErrorMsg.
    /// </summary>
    public virtual bool CloneReferenceFrom([NotNull] XactDoc peer, bool doConversion)
    {
      _docConstructedHere = false;
      _doc = peer._doc;
      _ele = peer._ele;
      CleanupCache();
      _originalXactDocHeader = peer._originalXactDocHeader;
      _originalDoubleZipHeader = peer._originalDoubleZipHeader;
      _keepOriginalDateTime = peer._keepOriginalDateTime;

      return PostLoad(doConversion);
    }// CloneReferenceFrom

    /// <summary>
    /// Gives a borrowed view its own deep copy of its element, attachments included, so later edits
    /// no longer reach the shared document. The temporary copy is marked as borrowing, leaving this
    /// instance as the owner of the new document.
    /// </summary>
    public void DetachedCopy()
    {
      if (_docConstructedHere) return;
      CleanupCache();
      XactDoc peer = new XactDoc(this);//
      _docConstructedHere = true;
      _doc = peer._doc;
      _ele = peer._ele;
      peer._docConstructedHere = false;
    }// DetachedCopy

    /// <summary>
    /// Replaces the document with an empty one whose head element uses EleTag, so a derived type
    /// gets its own root tag, and keeps the DoubleZip mode. The tag is read before CleanupCache and
    /// before the document is replaced.
    /// </summary>
    public void ResetDoc()
    {
      XMLTag tag = EleTag;
      CleanupCache();
      _docConstructedHere = true;

      bool doubleZip = DoubleZip;
      _doc = new ScaledXML.Document();
      _doc.DoubleZip = doubleZip;

      _ele = _doc.CreateElement(tag);
      _doc.HeadElement = _ele;
    }// ResetDoc

    public void PropagateAttributeChanges([NotNull] XactDoc original, [NotNull] XactDoc target)
    {
      _ele.PropagateAttributeChanges(original._ele, target._ele);
    }// PropagateAttributeChanges

    public void RemoveMatchingAttributes([NotNull] XactDoc original, [CanBeNull] List<XMLTag> keyTags)
    {
      _ele.RemoveMatchingAttributes(original._ele, keyTags);
    }// RemoveMatchingAttributes

    public string InternalFilename
    {
      get
      {
        // Name of the XML entry inside the zip; DoubleZip selects the alternative name.
        if (!DoubleZip) return "XACTDOC.XML";
        return "XACTDOC.ZIPXML";
      }
    }// InternalFilename

    /// <summary>
    /// Reads and writes the header belonging to the current mode: the double-zip header when
    /// DoubleZip is set, otherwise the plain XML one.
    /// </summary>
    public ZipCentralHeader OriginalZipHeader
    {
      get
      {
        if (!DoubleZip) return _originalXactDocHeader;
        else return _originalDoubleZipHeader;
      }
      set
      {
        if (DoubleZip) _originalDoubleZipHeader = value;
        else _originalXactDocHeader = value;
      }
    }// OriginalZipHeader

    /// <summary>
    /// A null compressed asks Load to detect a zip from the file itself; conversion runs after
    /// loading.
    /// </summary>
    public bool Load(string fileName, bool? compressed) //if compressed is null, we check to see if file is valid zip
    {
      bool wasDoubleZipEncrypted; 
      return Load(fileName, compressed, true, out wasDoubleZipEncrypted);
    }// Load

    public bool Load(string fileName, bool? compressed, bool doConversion, out bool wasDoubleZipEncrypted)
    {
      wasDoubleZipEncrypted = false;

      try
      {
        // Nothing has been replaced yet at this point, so a missing file leaves the current
        // document intact.
        if (!File.Exists(fileName))
        {
          _lastErrorType = XactDocErrorType.FileNotFound;
          _lastErrorMsg = string.Format("Could not load XML from file '{0}'", fileName);
          return false;
        }

        // PreLoad swaps in a fresh document. _ele still points into the old one until SharedLoad
        // resets it from the new head element.
        PreLoad();

        bool compressedZip = false;

        bool invalid;
        string errStr;
        // Detection: when IsValidZip reports the file as invalid, its error text becomes
        // LastErrorMsg. compressedZip records that detection already confirmed a zip, so the check
        // below is not repeated.
        if (!compressed.HasValue)
        {
          compressed = XactZip.IsValidZip(fileName, out invalid, out errStr);
          if (invalid)
          {
            _lastErrorType = XactDocErrorType.Exception;
            _lastErrorMsg = errStr;
            return false;
          }
          compressedZip = compressed.Value;
        }

        XactDocExtFiles extFiles = null;
        if (compressed.Value)
        {
          // A caller who passed compressed=true gets the zip check here instead.
          if ((!compressedZip) && (!XactZip.IsValidZip(fileName, out invalid, out errStr)))
          {
            _lastErrorType = XactDocErrorType.InvalidZip;
            _lastErrorMsg = "Expecting compressed file";
            return false;
          }//if

          extFiles = new XactDocExtFiles(fileName, DoubleZip);
        }
        else
        {
          // Plain XML is parsed at once; a parse failure resets to an empty document. The
          // attachment object is still built from the same file, and SharedLoad discards it when
          // it holds nothing.
          if (!_doc.ReadFromFile(fileName))
          {
            ResetDoc();
            _lastErrorType = XactDocErrorType.InvalidXml;
            _lastErrorMsg = "Invalid XML";
            return false;
          }//if
          extFiles = new XactDocExtFiles(fileName, DoubleZip);
        }

        return SharedLoad(extFiles, compressed.Value, doConversion, out wasDoubleZipEncrypted);
      }
      catch (Exception e)
      {
        _lastErrorType = XactDocErrorType.Exception;
        _lastErrorMsg = e.Message;
        return false;
      }
    }// Load

    public bool Load(byte[] bytes, bool? compressed)
    {
      return Load(bytes, compressed, true);
    }// Load

    /// <summary>
    /// Replaces the document before a load. CustomData and DoubleZip live on the document, so they
    /// are read first and copied onto the new one; the converted-tag cache is cleared because it
    /// described the old document.
    /// </summary>
    private void PreLoad()
    {
      object custom = CustomData;

      bool doubleZip = DoubleZip;
      _doc = new ScaledXML.Document();
      _docConstructedHere = true;
      _convertedTagsList = null;
      _doc.DoubleZip = doubleZip;

      CustomData = custom;
    }

    bool Load(byte[] bytes, bool? compressed, bool doConversion)
    {
      bool wasDoubleZipEncrypted;
      return Load(bytes, compressed, doConversion, out wasDoubleZipEncrypted);
    }

    /// <summary>
    /// Null or zero-length input is not an error: the instance is reset to an empty document and
    /// true is returned. Otherwise this follows the same steps as the file overload, with zip
    /// detection done on the bytes.
    /// </summary>
    public bool Load(byte[] bytes, bool? compressed, bool doConversion, out bool wasDoubleZipEncrypted)
    {
      wasDoubleZipEncrypted = false;

      try
      {
        if ((bytes == null) || (bytes.Length == 0))
        {
          ResetDoc();
          return true;
        }

        PreLoad();

        XactDocExtFiles extFiles = null;
        if (!compressed.HasValue)
        {
          compressed = XactZip.IsValidZip(bytes);
        }

        if (compressed.Value)
        {
          // This re-check decides only when the caller asserted compressed=true; after detection
          // it agrees with the detection result.
          if (!XactZip.IsValidZip(bytes))
          {
            _lastErrorType = XactDocErrorType.InvalidZip;
            _lastErrorMsg = "Expecting compressed memory array";
            return false;
          }

          extFiles = new XactDocExtFiles(bytes, DoubleZip);
        }
        else
        {
          if (!_doc.ReadFromBuffer(bytes, false))
          {
            ResetDoc();
            _lastErrorType = XactDocErrorType.InvalidXml;
            _lastErrorMsg = "Invalid XML";
            return false;
          }//if
          extFiles = new XactDocExtFiles(bytes, DoubleZip); //always need this to check for .ezq, check in attachments
        }

        return SharedLoad(extFiles, compressed.Value, doConversion, out wasDoubleZipEncrypted);
      }
      catch (Exception e)
      {
        _lastErrorType = XactDocErrorType.Exception;
        _lastErrorMsg = e.Message;
        return false;
      }
    }// Load

    /// <summary>
    /// Common tail of both Load overloads. For a zip it pulls the XML bytes and both zip headers
    /// out of storage and parses them. It then checks the CRC, moves the ExtFilesDoc child out of
    /// the tree into the attachment table, and runs PostLoad.
    /// </summary>
    bool SharedLoad(XactDocExtFiles extFiles, bool compressed, bool doConversion, out bool wasDoubleZipEncrypted)
    {
      wasDoubleZipEncrypted = false;

      if (compressed)
      {
        byte[] xactDocBData = extFiles._extStorage.GetXactDocContents(out _originalXactDocHeader, out _originalDoubleZipHeader, out wasDoubleZipEncrypted);
        if (xactDocBData == null)
        {
          ResetDoc();
          _lastErrorType = XactDocErrorType.InvalidXml;//extra XML stored in zip file is bogus
          _lastErrorMsg = "Invalid XML";
          return false;
        }

        if (!_doc.ReadFromBuffer(xactDocBData, false))
        {
          ResetDoc();
          _lastErrorType = XactDocErrorType.InvalidXml;//extra XML stored in zip file is bogus
          _lastErrorMsg = "Invalid XML";
          return false;
        }//if
      }

      // From here on this instance views the new document's head element.
      _ele = _doc.HeadElement; //reset this down root

      // The CRC is tested while the ExtFilesDoc child is still in the tree, matching Save, which
      // appends the table before SetCRC. A mismatch is reported only after PostLoad, and only if
      // XD_CRC still holds the value read now; if conversion rewrote it, the mismatch is not
      // reported.
      uint writtenCRC = 0;
      bool crcInvalid = false;
      if (_checkCRC && (!TestCRC()))
      {
        writtenCRC = WrittenCRC;
        crcInvalid = true;
      }//if

      // The table child is found by ExtFilesDoc's own EleTag, copied into the shared attachment
      // object and removed, so callers never see it in the tree.
      ExtFiles = extFiles;
      ExtFilesDoc eF = new ExtFilesDoc();
      if (GetFirstChildCheckTag(eF))
      {
        extFiles._extFilesDoc.Assign(eF);
        RemoveChild(eF);
      }
      // With no attachments and an empty table, ExtFiles is cleared; a plain-XML save throws while
      // ExtFiles is non-null, so this keeps such documents savable uncompressed.
      if ((extFiles != null) && (!extFiles._extStorage.HasAttachments) && (extFiles._extFilesDoc.IsEmpty()))
      {
        extFiles = null;
        ExtFiles = null;
      }

      // Derived classes drop cached child views that pointed into the replaced document.
      DestroySubElements();

      if (!PostLoad(doConversion)) return false;
      if ((crcInvalid) && (writtenCRC == WrittenCRC))
      {
        _lastErrorType = XactDocErrorType.CRCError;
        _lastErrorMsg = "CRC is invalid.";
        return false;
      }
      return true;
    }// SharedLoad

    /// <summary>
    /// Hook for derived classes to refuse a loaded document; a false return becomes a LoadCancelled
    /// error with reason as the message.
    /// </summary>
    protected virtual bool Loading(out string reason)
    {
      reason = null;
      return true;
    }

    public bool LoadFromString(string dataAsString, bool compressed)
    {
      return LoadFromString(dataAsString, compressed, true);
    }// LoadFromString
 
    /// <summary>
    /// Input that is not Base64 returns false without setting LastErrorType; otherwise the decoded
    /// bytes are loaded with compressed taken as given (no detection).
    /// </summary>
    public bool LoadFromString(string dataAsString, bool compressed, bool doConversion)
    {
      if (!dataAsString.IsBase64String()) return false;
      var bytes = System.Convert.FromBase64String(dataAsString);
      return Load(bytes, compressed, doConversion);
    }// LoadFromString

    public bool Save(string fileName, bool compressed, XWDateTime stripAllBefore)
    {
      return Save(fileName, compressed, stripAllBefore, false);
    }// Save

    /// <summary>
    /// SavePrereq appends a copy of the attachment table under the head element, and the finally
    /// block removes it again even when writing throws. The CRC is stamped after that append, so it
    /// covers the table, which is what SharedLoad tests. A plain-XML save cannot hold attachments,
    /// so it throws when ExtFiles is set.
    /// </summary>
    public bool Save(string fileName, bool compressed, XWDateTime stripAllBefore, bool attach, bool makeXssFilesLocal = false, 
      Func<string,byte[]> xssFileGetter = null, Action<List<string>> addFilesToDownload = null, 
      Func<ExtFileType, byte[]> missingFilePlaceholder = null)
    {
      ExtFilesDoc backoutExtFilesDoc;
      SavePrereq(out backoutExtFilesDoc);

      try
      {
        if (_checkCRC) SetCRC();

        var extFiles = ExtFiles;
        if (compressed)
        {
          return SaveCompressed(fileName, extFiles, stripAllBefore, attach, makeXssFilesLocal, missingFilePlaceholder, xssFileGetter, addFilesToDownload); 
        }
        else
        {
          if (extFiles != null) throw new Exception("XactDoc is saving a non compressed format, but contains external references");
          _doc.Write(fileName, PRETTY_PRINT, true);
          return true;
        }
      }
      finally
      {
        BackoutExtFiles(backoutExtFilesDoc);
      }
    }// Save

    /// <summary>
    /// Saving is only allowed from the head element; a child view must be copied first (see the
    /// saveCurrentElementOnly overload). When the target is not DoubleZip, ReadjustXML first turns
    /// transformed attachments back into plain bytes. A non-empty table is appended through
    /// AppendChild, which repoints the out copy at the inserted element so BackoutExtFiles can
    /// remove exactly that element.
    /// </summary>
    private void SavePrereq(out ExtFilesDoc extFilesDoc)
    {
      extFilesDoc = null;
      if ((_ele != null) && (_ele.Parent != null)) throw new Exception("Trying to call Save in the middle of the document. Make a copy first");
      if (!DoubleZip)
        ReadjustXML();
      XactDocExtFiles extFiles = ExtFiles;
      if (extFiles != null)
      {
        extFilesDoc = new ExtFilesDoc(extFiles._extFilesDoc);
        if (!extFilesDoc.IsEmpty())
        {
          XactDoc tempDoc = new XactDoc();
          GetTopParent(tempDoc);
          tempDoc.AppendChild(extFilesDoc);
        }
      }
    }

    /// <summary>
    /// Uses the same non-empty test as SavePrereq, so it removes the table element only when one
    /// was appended.
    /// </summary>
    private void BackoutExtFiles(ExtFilesDoc extFilesDoc)
    {
      if (extFilesDoc != null && !extFilesDoc.IsEmpty())
      {
        XactDoc param = new XactDoc();
        GetTopParent(param);
        param.RemoveChild(extFilesDoc);
      }
    }

    /// <summary>
    /// When stripAllBefore is the default DateTime.MinValue, attachments exist and XSS files are
    /// not to be embedded, the existing storage is reused: the fresh XML replaces the old entry and
    /// the storage is written as is. Otherwise a new zip is built from the attachments passed
    /// through CopyTo with stripAllBefore, and XSS files whose names pass XactZip.IsTimeAfter are
    /// added.
    /// </summary>
    bool SaveCompressed(string fileName, XactDocExtFiles extFiles, XWDateTime stripAllBefore, bool attachToFile, bool makeXssFilesLocal = false, 
      Func<ExtFileType, byte[]> missingFilePlaceholder = null, Func<string, byte[]> xssFileGetter = null, Action<List<string>> addFilesToDownload = null)
    {
      if ((stripAllBefore.DateTime == DateTime.MinValue) && (extFiles != null) && !makeXssFilesLocal)
      {
        //Replace XactDoc with what's in the db
        AddXactDocContents(extFiles._extStorage);
        return extFiles._extStorage.Save(fileName, attachToFile);
      }

      XactDocZip xrtext = CreateZipWithFiles(extFiles, stripAllBefore);
      if ((extFiles != null) & makeXssFilesLocal)
      {
        MakeXssFilesLocal(xrtext, extFiles, xssFileGetter, missingFilePlaceholder, addFilesToDownload,
          (extFile) => { return XactZip.IsTimeAfter(extFile.FileName, stripAllBefore); });
      }

      return xrtext.Save(fileName, attachToFile);
    }

    /// <summary>
    /// In-memory variant. It has no reuse shortcut and always builds a new zip; includeHeader is
    /// not passed on in the compressed case.
    /// </summary>
    bool SaveCompressed(out byte[] newBArray, XactDocExtFiles extFiles, bool includeHeader, XWDateTime stripAllBefore, bool makeXssFilesLocal = false, 
      Func<ExtFileType, byte[]> missingFilePlaceholder = null, Func<string, byte[]> xssFileGetter = null, Action<List<string>> addFilesToDownload = null)
    {
      XactDocZip xrtext = CreateZipWithFiles(extFiles, stripAllBefore);
      if ((extFiles != null) & makeXssFilesLocal)
      {
        MakeXssFilesLocal(xrtext, extFiles, xssFileGetter, missingFilePlaceholder, addFilesToDownload,
          (extFile) => { return XactZip.IsTimeAfter(extFile.FileName, stripAllBefore); });
      }
      return xrtext.Save(out newBArray);
    }

    /// <summary>
    /// All four callbacks are checked for null before any work, so a missing one throws
    /// ArgumentNullException without touching the zip.
    /// </summary>
    bool MakeXssFilesLocal(XactDocZip newZipStorage, XactDocExtFiles extFiles, Func<string, byte[]> xssFileGetter, 
      Func<ExtFileType, byte[]> missingFilePlaceholder, Action<List<string>> addFilesToDownload, Func<ExtFileDoc, bool> fileInclusionEvaluator = null)
    {
      if (addFilesToDownload == null) { throw new ArgumentNullException("addFilesToDownload"); }
      if (xssFileGetter == null) { throw new ArgumentNullException("xssFileGetter"); }
      if (missingFilePlaceholder == null) { throw new ArgumentNullException("missingFilePlaceholder"); }
      if (fileInclusionEvaluator == null) { throw new ArgumentNullException("fileInclusionEvaluator"); }

      return AddXssFilesIf(newZipStorage, extFiles, xssFileGetter, missingFilePlaceholder, addFilesToDownload, fileInclusionEvaluator);
    }

    /// <summary>
    /// Attachments are copied into the new zip first, then the current XML is stored as the zip's
    /// document entry.
    /// </summary>
    XactDocZip CreateZipWithFiles(XactDocExtFiles extFiles, XWDateTime stripAllBefore)
    {
      XactDocZip xrtext = new XactDocZip(DoubleZip);

      if (extFiles != null)
      {
        //Copy over any attachments from the extStorage->xrtext
        extFiles._extStorage.CopyTo(xrtext, stripAllBefore);
      }

      AddXactDocContents(xrtext);
      return xrtext;
    }

    /// <summary>
    /// First pass: select entries that are XSS-uploaded, not flagged DoNotDataTransfer and accepted
    /// by the evaluator, and report all their XSS names to addFilesToDownload in one call. Second
    /// pass: register each under its local file name with a delegate instead of bytes, so fetching
    /// happens when the zip asks for the content. Adjusted entries get DoubleZipProvider.Do
    /// applied, matching the Undo done by ReadByteArray and GetAttachment.
    /// </summary>
    bool AddXssFilesIf(XactDocZip zipStorage, XactDocExtFiles extFiles,
     Func<string, byte[]> xssFileGetter, Func<ExtFileType, byte[]> missingFilePlaceholder, Action<List<string>> addFilesToDownload, Func<ExtFileDoc, bool> fileInclusionEvaluator)
    {
      var filesToAdd = new List<string>();
      List<ExtFileDoc> getExtFileDocs = new List<ExtFileDoc>();
      foreach (ExtFileDoc extFile in extFiles.ExtFileDocs)
      {
        if (extFile.IsXSSUploaded && !extFile.DoNotDataTransfer && fileInclusionEvaluator(extFile))
        {
          filesToAdd.Add(extFile.XSSFileName);
          getExtFileDocs.Add(extFile);
        }
      }

      addFilesToDownload(filesToAdd);

      foreach (ExtFileDoc extFile in getExtFileDocs)
      {
        var localFileName = extFile.XSSFileName;

        if (extFile.Adjusted)
          zipStorage.AddAttachment(extFile.FileName, () => { return new DoubleZipProvider().Do(XssGetterWithRetry(xssFileGetter, localFileName, missingFilePlaceholder, extFile.FileTypeEnum)); });
        else
          zipStorage.AddAttachment(extFile.FileName, () => { return XssGetterWithRetry(xssFileGetter, localFileName, missingFilePlaceholder, extFile.FileTypeEnum); });
      }

      return true;
    }

    /// <summary>
    /// Calls the getter up to five times and returns the first non-empty result; with no delay
    /// between calls, after five null or empty results the placeholder for the file type is
    /// returned. Example: null, null, then data → three calls and the data is returned.
    /// </summary>
    byte[] XssGetterWithRetry(Func<string, byte[]> xssFileGetter, string xssFilename, Func<ExtFileType, byte[]> missingFilePlaceholder, ExtFileType extFileType)
    {
      var retryCount = 0;
      do
      {
        var bytes = xssFileGetter(xssFilename);
        if (!ByteArrayIsNullOrEmpty(bytes))
          return bytes;
        retryCount++;
      } while (retryCount < 5);

      return missingFilePlaceholder(extFileType);
    }

    internal bool ByteArrayIsNullOrEmpty(byte[] bytes)
    {
      return ((bytes == null) || (bytes.Length == 0));
    }

    /// <summary>
    /// Writes the whole document (not just _ele) and stores it with the captured zip headers and
    /// the keep-date flag.
    /// </summary>
    void AddXactDocContents(XactDocZip zipStorage)
    {
      byte[] xactDocData;
      _doc.Write(out xactDocData, PRETTY_PRINT, true);
      zipStorage.SetXactDocContents(xactDocData, _originalXactDocHeader, _originalDoubleZipHeader, _keepOriginalDateTime);
    }

    public bool Save(string fileName, bool compressed)
    {
      XWDateTime stripAllBefore = new XWDateTime();
      return Save(fileName, compressed, stripAllBefore);
    }// Save

    /// <summary>
    /// A null document counts as a successful save of nothing, and bytes stay null.
    /// </summary>
    public static bool Save([CanBeNull] XactDoc doc, out byte[] bytes)
    {
      bytes = null;
      if (doc == null) return true;
      return doc.Save(out bytes, true);
    }

    public bool Save(out byte[] newBArray, bool compressed)
    {
      XWDateTime stripAllBefore = new XWDateTime();
      return Save(out newBArray, compressed, true, stripAllBefore);
    }// Save

    /// <summary>
    /// SavePrereq refuses child views, so with saveCurrentElementOnly a child is first copied into
    /// a standalone document and that copy is saved; without it, a child view makes the save throw.
    /// </summary>
    public bool Save(bool compressed, bool includeHeader, bool saveCurrentElementOnly, [NotNull] out byte[] newBArray)
    {
      XWDateTime stripAllBefore = new XWDateTime();
      if ((saveCurrentElementOnly) && (_ele != _doc.HeadElement))
      {
        XactDoc currentDoc = new XactDoc(this);
        return currentDoc.Save(out newBArray, compressed, includeHeader, stripAllBefore);
      }
      else
      {
        return Save(out newBArray, compressed, includeHeader, stripAllBefore);
      }
    }// Save

    public bool Save(out byte[] newBArray, bool compressed, bool includeHeader)
    {
      XWDateTime stripAllBefore = new XWDateTime();
      return Save(out newBArray, compressed, includeHeader, stripAllBefore);
    }// Save

    /// <summary>
    /// Same steps as the file overload: temporary table append, CRC, then zip or plain XML, with
    /// the table removed in finally.
    /// </summary>
    public bool Save(out byte[] newBArray, bool compressed, bool includeHeader, XWDateTime stripAllBefore)
    {
      ExtFilesDoc backoutExtFilesDoc;
      SavePrereq(out backoutExtFilesDoc);

      try
      {
        if (_checkCRC) SetCRC();

        var extFiles = ExtFiles;
        if (compressed)
        {
          return SaveCompressed(out newBArray, extFiles, includeHeader, stripAllBefore);
        }
        else
        {
          if (extFiles != null) throw new Exception("XactDoc is saving a non compressed format, but contains external references");
          _doc.Write(out newBArray, PRETTY_PRINT, includeHeader);
          return true;
        }
      }
      finally
      {
        BackoutExtFiles(backoutExtFilesDoc);
      }
    }// Save

    public bool SaveToString([NotNull] out string newString, bool compressed)
    {
      XWDateTime stripAllBefore = new XWDateTime();
      return SaveToString(out newString, compressed, true, stripAllBefore);
    }

    /// <summary>
    /// The saved bytes are Base64-encoded; a failed save yields an empty string and false.
    /// </summary>
    public bool SaveToString([NotNull] out string newString, bool compressed, bool includeHeader, XWDateTime stripAllBefore)
    {
      byte[] bytes;
      bool ok = Save(out bytes, compressed, includeHeader, stripAllBefore);
      newString = ok ? System.Convert.ToBase64String(bytes) : string.Empty;
      return ok;
    }// Save

    public bool LoadZip([NotNull] byte[] bytes)
    {
      return Load(bytes, true);
    }// LoadZip

    public bool SaveZip(out byte[] bytes)
    {
      return Save(out bytes, true);
    }// SaveZip

    /// <summary>
    /// Counts only children and attributes; an element holding only a text value is reported as
    /// empty.
    /// </summary>
    protected bool IsEmpty()
    {
      if (_ele.FirstChild != null) return false;
      if (_ele.HasAttributes()) return false;
      return true;
    }// IsEmpty

    #region Object equality
    /// <summary>
    /// Identity comparison: two views are equal exactly when they point at the same Element, and
    /// GetHashCode follows the same rule. The Equals(XactDoc) overload below compares content
    /// instead, and calls with a static XactDoc argument pick that one.
    /// </summary>
    public override bool Equals(object obj)
    {
      XactDoc other = obj as XactDoc;

      // See equals operator
      if (other == null) { return false; }

      return _ele == other._ele;
    }

    public override int GetHashCode()
    {
      if (_ele == null) { return 0; }

      return _ele.GetHashCode();

    }

    /// <summary>
    /// Structural comparison through EqualsIgnoreBlanks, so two separate documents with the same
    /// content compare equal here but not through Equals(object).
    /// </summary>
    public bool Equals(XactDoc peer)
    {
      if (peer == null)
        return false;

      return _ele.EqualsIgnoreBlanks(peer._ele);
    }

    /// <summary>
    /// True for the same instance or another view of the same element, false for null.
    /// </summary>
    protected bool IsSameDocument([CanBeNull] XactDoc peer)
    {
      if (this == peer) return true;
      if (peer == null) return false;
      return peer._ele == _ele;
    }

    /// <summary>
    /// Same reference (including both null): null gives false, a shared instance gives its
    /// XMLChanged state. Exactly one null gives true. Otherwise the content comparison of
    /// Equals(XactDoc) decides.
    /// </summary>
    public static bool IsDifferent(XactDoc a, XactDoc b)
    {
      if (a == b) return a == null ? false : a.XMLChanged; //if both null or same obj
      if (a == null || b == null) return true; //if one of them null
      return !a.Equals(b);
    }

    #endregion Object equality

    public Document GetDOM()
    {
      return _doc;
    }

    /// <summary>
    /// Null when the document has no attachment table.
    /// </summary>
    public Document GetDOMForExtFiles()
    {
      XactDocExtFiles extFiles = ExtFiles;
      if (extFiles == null) return null;
      return extFiles._extFilesDoc.GetDOM();
    }

    [NotNull]
    public Element Element { get { return _ele; } }

    public ElementCache ElementCache { get { return _ele.ElementCache; } }

    #endregion public methods

    #region protected methods
    /// <summary>
    /// Joins pairs as "key:value" separated by ';'; for example {a:1, b:2} gives "a:1;b:2" and an
    /// empty dictionary gives "". Nothing is escaped.
    /// </summary>
    public static string GetNameValStrFromDict([NotNull] Dictionary<string, string> dict)
    {
      string nameValStr = string.Empty;
      foreach (var pair in dict)
      {
        nameValStr = nameValStr + pair.Key + ":" + pair.Value + ";";
      }
      //Trim off trailing ";"  
      if (nameValStr.Length > 0)
      {
        nameValStr = nameValStr.Remove(nameValStr.Length - 1, 1);
      }

      return nameValStr;
    }

    /// <summary>
    /// Inverse of GetNameValStrFromDict: splits on ';', then on the first ':' only. For
    /// "a:1;b:x:y;c" the result is {a:"1", b:"x:y"}; "c" has no colon and is skipped, and a
    /// repeated key keeps its last value.
    /// </summary>
    public static Dictionary<string, string> GetDictFromNameValStr(string str)
    {
      Dictionary<string, string> dict = new Dictionary<string, string>();
      if (!string.IsNullOrEmpty(str))
      {
        string[] keyValsSplit = str.Split(';');
        foreach (var keyVal in keyValsSplit)
        {
          if (!string.IsNullOrEmpty(keyVal))
          {
            string[] split = keyVal.Split(new char[] { ':' }, 2);
            if (split.Length > 1)
            {
              dict[split[0]] = split[1];
            }// if
          }//if
        }//foreach
      }// if

      return dict;

    }

    /// <summary>
    /// The list is read from the head element, not from _ele, so every view of a document shares
    /// one "converted" attribute, while each instance keeps its own cached copy.
    /// </summary>
    private SortedSet<string> BuildConvertedTags()
    {
      string str = _doc.HeadElement.GetStringAttribute(DOC_TAG_CONVERTED);
      SortedSet<string> convertedTags = new SortedSet<string>();
      convertedTags.FillFromCommaDelimitedList(str);
      return convertedTags;
    }

    protected bool ConvertedTagExists(string flag)
    {
      if (_convertedTagsList == null) { _convertedTagsList = BuildConvertedTags(); }
      return _convertedTagsList.Contains(flag);
    }

    /// <summary>
    /// Updates the cached set, then writes the whole comma list back to the head element.
    /// </summary>
    protected void SetConvertedTag(string flag, bool val)
    {
      if (_convertedTagsList == null) { _convertedTagsList = BuildConvertedTags(); }
      if (val) _convertedTagsList.Add(flag); else _convertedTagsList.Remove(flag);
      var commaList = _convertedTagsList.GetCommaDelimitedList();
      _doc.HeadElement.WriteAttribute(DOC_TAG_CONVERTED, commaList);
    }

    #region moving around the document
    protected bool HasChildren()
    {
      return _ele.FirstChild != null;
    }// HasChildren

    /// <summary>
    /// Throws when the child belongs to another document.
    /// </summary>
    protected int GetChildPos([NotNull] XactDoc xactDoc)
    {
      if (xactDoc._doc != _doc) throw new Exception("Documents differ in XactDoc.GetChildPos");
      return _ele.GetChildPos(xactDoc._ele);
    }// GetChildPos

    /// <summary>
    /// Looks up the ID across the whole document, not just below _ele, and repoints doc at the
    /// match.
    /// </summary>
    public bool GetDocFromID([NotNull] string id, [NotNull] XactDoc doc)
    {
      Element ele = _doc.GetElementFromIDTag(id);
      if (ele == null) return false;
      AssignRef(doc, ele);
      return true;
    }// GetDocFromID

    protected int CountElementsWithID()
    {
      return _doc.CountElementsWithID();
    }// CountElementWithIDCount

    /// <summary>
    /// numAncestors counts levels upward: 1 (or less) gives the parent, 2 the grandparent. Example:
    /// 3 starts at the parent and moves up twice more to the great-grandparent. False when the
    /// chain ends first.
    /// </summary>
    protected bool GetParent([NotNull] XactDoc parent, int numAncestors)
    {
      Element ele = _ele.Parent;
      for (int i = 1; i < numAncestors; i++)
      {
        if (ele == null) return false;
        ele = ele.Parent;
      }

      if (ele != null)
      {
        AssignRef(parent, ele);
        return true;
      }
      return false;
    }// GetParent

    protected bool GetParent([NotNull] XactDoc parent)
    {
      Element ele = _ele.Parent;
      if (ele != null)
      {
        AssignRef(parent, ele);
        return true;
      }
      return false;

    }// GetParent

    /// <summary>
    /// Always succeeds; the target views the head element.
    /// </summary>
    protected bool GetTopParent([NotNull] XactDoc topParent)
    {
      Element ele = _doc.HeadElement;
      AssignRef(topParent, ele);
      return true;
    }// GetTopParent

    /// <summary>
    /// Set xactDoc pointing to the first Child element in this docuemnt
    /// </summary>
    /// <param name="xactDoc">XactDoc to set</param>
    /// <returns>True if first Child element exists, false otherwise</returns>
    protected bool GetFirstChild([NotNull] XactDoc xactDoc)
    {
      Element ele = _ele.FirstChild;
      if (ele != null)
      {
        AssignRef(xactDoc, ele);
        return true;
      }

      return false;
    }// GetFirstChild

    protected bool GetLastChild([NotNull] XactDoc xactDoc)
    {
      Element ele = _ele.LastChild;
      if (ele != null)
      {
        AssignRef(xactDoc, ele);
        return true;
      }
      return false;

    }// GetLastChild

    /// <summary>
    /// Uses xactDoc's sibling, not this instance's element. NextSib is read before AssignRef, so
    /// passing the same instance as both arguments advances it in place, as the DFS loops in this
    /// class do.
    /// </summary>
    protected bool GetNextChild([NotNull] XactDoc xactDoc, [NotNull] XactDoc nextDoc)
    {
      Element ele = xactDoc._ele.NextSib;
      if (ele != null)
      {
        AssignRef(nextDoc, ele);
        return true;
      }
      return false;
    }// GetNextChild

    protected bool GetPrevChild([NotNull] XactDoc xactDoc, [NotNull] XactDoc prevDoc)
    {
      Element ele = xactDoc._ele.PrevSib;
      if (ele != null)
      {
        AssignRef(prevDoc, ele);
        return true;
      }
      return false;
    }// GetPrevChild

    protected bool GetNthChild(int n, [NotNull] XactDoc xactDoc)
    {
      Element ele = _ele.GetNthChild(n);
      if (ele == null) return false;
      AssignRef(xactDoc, ele);
      return true;
    }// GetNthChild

    /// <summary>
    /// Counts every child regardless of tag.
    /// </summary>
    protected int GetChildCount()
    {
      Element ele = _ele.FirstChild;
      int count = 0;
      while (ele != null)
      {
        count++;
        ele = ele.NextSib;
      }

      return count;
    }// GetChildCount

    /// <summary>
    /// The tag to look for is the EleTag of the instance passed in, so passing a derived type (for
    /// example ExtFilesDoc in SharedLoad) finds the first child of that type.
    /// </summary>
    protected bool GetFirstChildCheckTag([NotNull] XactDoc xactDoc)
    {
      return GetFirstChildCheckTag(xactDoc, xactDoc.EleTag);
    }

    /// <summary>
    /// Set xactDoc to point to the first Child element in this docuemnt with tag
    /// exactly matching xactDoc's
    /// </summary>
    /// <param name="xactDoc">XactDoc to set</param>
    /// <returns>True if first Child element exists, false otherwise</returns>
    protected bool GetFirstChildCheckTag([NotNull] XactDoc xactDoc, XMLTag tag)
    {
      Element ele = _ele.FirstChild;
      while (ele != null)
      {
        if (ele.Tag == tag)
        {
          AssignRef(xactDoc, ele);
          return true;
        }
        ele = ele.NextSib;
      }
      return false;
    }// GetFirstChildCheckTag
    #endregion moving around the document

    /// <summary>
    /// Searches backward from the last child for the target instance's EleTag.
    /// </summary>
    protected bool GetLastChildCheckTag([NotNull] XactDoc xactDoc)
    {
      Element ele = _ele.LastChild;
      XMLTag tagName = xactDoc.EleTag;
      while (ele != null)
      {
        if (ele.Tag == tagName)
        {
          AssignRef(xactDoc, ele);
          return true;
        }
        ele = ele.PrevSib;
      }
      return false;
    }// GetLastChildCheckTag

    protected bool GetNextChildCheckTag([NotNull] XactDoc xactDoc, [NotNull] XactDoc nextDoc)
    {
      return GetNextChildCheckTag(xactDoc, nextDoc, nextDoc.EleTag);
    }

    /// <summary>
    /// Scans forward past siblings with other tags until one with the tag is found.
    /// </summary>
    protected bool GetNextChildCheckTag([NotNull] XactDoc xactDoc, [NotNull] XactDoc nextDoc, XMLTag tag)
    {
      Element ele = xactDoc._ele.NextSib;
      while (ele != null)
      {
        if (ele.Tag == tag)
        {
          AssignRef(nextDoc, ele);
          return true;
        }
        ele = ele.NextSib;
      }
      return false;
    }// GetNextChildCheckTag

    protected bool GetPrevChildCheckTag([NotNull] XactDoc xactDoc, [NotNull] XactDoc prevDoc)
    {
      XMLTag tagName = prevDoc.EleTag;
      Element ele = xactDoc._ele.PrevSib;
      while (ele != null)
      {
        if (ele.Tag == tagName)
        {
          AssignRef(prevDoc, ele);
          return true;
        }
        ele = ele.PrevSib;
      }
      return false;
    }// GetPrevChildCheckTag

    protected bool GetNthChildCheckTag(int n, [NotNull] XactDoc xactDoc)
    {
      return GetNthChildCheckTag(n, xactDoc, xactDoc.EleTag);
    }

    /// <summary>
    /// n counts only matching children, from zero. Example: children tagged A, B, A, A with tag A
    /// and n=1 resolve to the third child.
    /// </summary>
    protected bool GetNthChildCheckTag(int n, [NotNull] XactDoc xactDoc, XMLTag tag)
    {
      Element ele = _ele.FirstChild;
      int idx = 0;
      while (ele != null)
      {
        if (ele.Tag == tag)
        {
          if (idx == n)
          {
            AssignRef(xactDoc, ele);
            return true;
          }
          idx++;
        }
        ele = ele.NextSib;
      }
      return false;
    }// GetNthChildCheckTag

    protected int GetChildCountCheckTag(XMLTag tag)
    {
      Element ele = _ele.FirstChild;
      int count = 0;
      while (ele != null)
      {
        if (ele.Tag == tag) count++;
        ele = ele.NextSib;
      }

      return count;
    }// GetChildCountCheckTag

    /// <summary>
    /// Matches the target instance's EleTag and an exact string match of the attribute value.
    /// </summary>
    public bool GetChildWithAttribute(XMLTag attributeTag, string attr, [NotNull] XactDoc xactDoc)
    {
      XMLTag tag = xactDoc.EleTag;
      Element ele = _ele.FirstChild;
      while (ele != null)
      {
        if ((ele.Tag == tag) && (ele.GetAttributeValue(attributeTag) == attr))
        {
          AssignRef(xactDoc, ele);
          return true;
        }
        ele = ele.NextSib;
      }
      return false;
    }// GetChildWithAttribute

    /// <summary>
    /// Advances xactDoc to its own next sibling.
    /// </summary>
    protected bool FillNextChild([NotNull] XactDoc xactDoc)
    {
      Element ele = xactDoc._ele.NextSib;
      if (ele != null)
      {
        AssignRef(xactDoc, ele);
        return true;
      }

      return false;
    }// FillNextChild

    public static Element FindXMLChildElement([NotNull] Element parent, [NotNull] string name)
    {
      var tag = XMLTagStrings.GetTag(name);
      return FindXMLChildElement(parent, tag);
    }

    public static Element FindXMLChildElement([NotNull] Element parent, XMLTag tag)
    {
      Element ele = parent.FirstChild;
      while (ele != null)
      {
        if (ele.Tag == tag) return ele;
        ele = ele.NextSib;
      }

      return null;
    }// FindXMLChildElement

    /// <summary>
    /// A non-empty type must also match the type attribute; an empty type returns the first child
    /// with the tag.
    /// </summary>
    public static Element FindXMLChildElement([NotNull] Element parent, XMLTag tag, string type)
    {
      Element ele = parent.FirstChild;
      while (ele != null)
      {
        if (ele.Tag == tag)
        {
          if (!string.IsNullOrEmpty(type))
          {
            if (ele.GetAttributeValue(ATTR_TYPE) == type) return ele;
          }
          else return ele; //ignore type
        }
        ele = ele.NextSib;
      }
      return null;

    }// FindXMLChildElement

    protected Element ReadXMLElement(XMLTag tag)
    {
      return FindXMLChildElement(_ele, tag);
    }// ReadXMLElement

    #region clone from other documents
    /// <summary>
    /// The child must come from another document. A view nested inside its document is first copied
    /// into a standalone one, and then that temporary copy, not the caller's instance, is what gets
    /// repointed. Attachments are merged before the element is copied, because merging can rewrite
    /// attachment-ID attributes in the source subtree. Afterwards the source no longer owns its
    /// attachment table, and the instance passed in (unless copied) views the inserted child.
    /// </summary>
    protected void AppendChild([NotNull] XactDoc xactDoc)
    {
      if (_doc == xactDoc._doc)
        throw new Exception("Document already attached in XactDoc.AppendChild");
      if (xactDoc._ele.Parent != null)
        xactDoc = new XactDoc(xactDoc);
      CombineExtFilesFromDoc(xactDoc);
      Element newEle = _doc.CopyElement(xactDoc._ele, true);
      _ele.AppendChild(newEle);
      AssignRef(xactDoc, newEle);
    }// AppendChild

    /// <summary>
    /// Same steps as AppendChild, inserting before a child of this document; a reference child from
    /// another document throws.
    /// </summary>
    protected void AddChildBefore([NotNull] XactDoc beforeXactDoc, [NotNull] XactDoc xactDoc)
    {
      if (beforeXactDoc._doc != _doc)
        throw new Exception("Documents differ in XactDoc.AddChildBefore");
      if (_doc == xactDoc._doc)
        throw new Exception("Document already attached in XactDoc.AddChildBefore");
      if (xactDoc._ele.Parent != null)
        xactDoc = new XactDoc(xactDoc);
      CombineExtFilesFromDoc(xactDoc);
      Element newEle = _doc.CopyElement(xactDoc._ele, true);
      _ele.InsertChild(beforeXactDoc._ele, newEle);
      AssignRef(xactDoc, newEle);
    }// AddChildBefore

    /// <summary>
    /// Inserts before the reference child's next sibling, or appends when it is the last child.
    /// </summary>
    protected void AddChildAfter([NotNull] XactDoc afterXactDoc, [NotNull] XactDoc xactDoc)
    {
      if (afterXactDoc._doc != _doc)
        throw new Exception("Documents differ in XactDoc.AddChildAfter");
      if (_doc == xactDoc._doc)
        throw new Exception("Document already attached in XactDoc.AddChildAfter");
      if (xactDoc._ele.Parent != null)
        xactDoc = new XactDoc(xactDoc);
      CombineExtFilesFromDoc(xactDoc);
      Element newEle = _doc.CopyElement(xactDoc._ele, true);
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

    }// AddChildAfter

    /// <summary>
    /// Passes null as the reference element so InsertChild places the copy first.
    /// </summary>
    protected void AddChildAtFront([NotNull] XactDoc xactDoc)
    {
      if (_doc == xactDoc._doc)
        throw new Exception("Document already attached in XactDoc.AddChildBefore");
      if (xactDoc._ele.Parent != null) xactDoc = new XactDoc(xactDoc);
      CombineExtFilesFromDoc(xactDoc);
      Element newEle = _doc.CopyElement(xactDoc._ele, true);
      _ele.InsertChild(null, newEle);
      AssignRef(xactDoc, newEle);
    }

    /// <summary>
    /// A null child is ignored. Attachment references in the child's subtree are released before it
    /// is detached, which decrements counts or deletes attachments and, with externalPath, files in
    /// that folder.
    /// </summary>
    protected void RemoveChild(XactDoc xactDoc, string externalPath = null)
    {
      if (xactDoc == null) { return; }

      if (_doc != xactDoc._doc) throw new Exception("Documents differ in XactDoc.RemoveChild");
      RemoveExternalReferences(this, xactDoc._ele, externalPath);
      _ele.RemoveChild(xactDoc._ele);

    }// RemoveChild

    /// <summary>
    /// FirstChild is re-read each round, so the loop ends once every child has been released and
    /// removed.
    /// </summary>
    protected void RemoveAllChildren()
    {
      while (true)
      {
        var child = _ele.FirstChild;
        if (child == null) { break; }

        //RemoveChild removes from whatever parent, so don't need to search children
        RemoveExternalReferences(this, child);
        _ele.RemoveChild(child);
      }
    }// RemoveAllChildren

    /// <summary>
    /// The next sibling is taken before removing, since a removed child no longer leads to the rest
    /// of the list.
    /// </summary>
    protected void RemoveChildrenCheckTag(XMLTag tag)
    {
      Element child = _ele.FirstChild;
      while (child != null)
      {
        Element next = child.NextSib;
        if (child.Tag == tag)
        {
          // Like RemoveChild, this releases the attachment references of the elements it drops.
          RemoveExternalReferences(this, child);
          _ele.RemoveChild(child);
        }
        child = next;
      }
    }// RemoveChildrenCheckTag

    /// <summary>
    /// Post-order pass: children are cleaned first, so a parent emptied by their removal is removed
    /// too. Example: A with no attributes holding only an empty B loses B, then A itself goes.
    /// </summary>
    private static void RemoveEmpties([NotNull] Element ele)
    {
      Element child = ele.FirstChild;
      if (child != null)
      {
        Element next;
        while (child != null)
        {
          next = child.NextSib;
          RemoveEmpties(child);
          child = next;
        }
      }
      if ((ele.Value == null) && (ele.FirstChild == null) && (!ele.HasAttributes()))
      {
        Element parent = ele.Parent;
        if (parent != null) parent.RemoveChild(ele);
      }
    }// RemoveEmpties

    /// <summary>
    /// Cached sub-views are dropped first because elements may vanish. Only descendants are
    /// cleaned; this view's own element stays even when empty.
    /// </summary>
    public void RemoveEmpties()
    {
      DestroySubElements();
      Element child = _ele.FirstChild;
      if (child != null)
      {
        Element next;
        while (child != null)
        {
          next = child.NextSib;
          RemoveEmpties(child);
          child = next;
        }
      }
    }// RemoveEmpties

    #endregion clonefromdocument

    public void SortElementsByAttributeValue([NotNull] string attribName, bool numeric, bool ascending, bool recursive = true)
    {
      _ele.SortElementsByAttributeValue(attribName, numeric, ascending, recursive);
    }

    public void MoveToFront()
    {
      _ele.MoveToFront();
    }// MoveToFront

    public void MoveToNth(uint pos)
    {
      // A position above int.MaxValue makes the checked cast throw OverflowException.
      _ele.MoveToNth(checked((int)pos));
    }// MoveToNth

    /// <summary>
    /// No-op for the root or for the same element; another document throws. The element is detached
    /// and reinserted before peer, so it can move to a different parent.
    /// </summary>
    public void MoveBefore([NotNull] XactDoc peer)
    {
      if (_ele.Parent == null || _ele == peer._ele) return;
      if (_ele._doc != peer._ele._doc) throw new Exception("peer cannot be from another document");
      _ele.Parent.DetachChild(_ele);
      peer._ele.Parent.InsertChild(peer._ele, _ele);
    }// Move_Before

    public void MoveAfter([NotNull] XactDoc peer)
    {
      _ele.MoveAfter(peer._ele);
    }// Move_After

    /// <summary>
    /// Detaches the element and reinserts it before the first sibling whose attribute value is
    /// ordinally greater or equal, else at the end; without the attribute nothing moves. Example:
    /// siblings "b", "d" and own value "c" → placed before "d". The result is sorted only if the
    /// siblings already were.
    /// </summary>
    protected void ResortPositionFromStringAttribute(XMLTag tag)
    {
      string val;
      if (!ReadString(tag, out val)) return;
      Element parent = _ele.Parent;
      if (parent == null) return;
      parent.DetachChild(_ele);
      Element ele = parent.FirstChild;
      while (ele != null)
      {
        string other = ele.GetStringAttribute(tag);
        if (string.CompareOrdinal(val, other) <= 0)
        {
          parent.InsertChild(ele, _ele);
          return;
        }
        ele = ele.NextSib;
      }
      parent.AppendChild(_ele);
    }// ResortPositionFromStringAttribute

    //Attributes
    protected bool AttributeExists(XMLTag tag)
    {
      return _ele.FindAttributeName(tag);
    }// AttributeExists

    protected void RemoveAttribute(XMLTag tag)
    {
      _ele.RemoveAttribute(tag);
    }// RemoveAttribute

    protected XMLTag[] GetAttributes()
    {
      // Returns attribute tags in the element's index order.
      int cnt = _ele.GetAttributeCount();
      XMLTag[] tags = new XMLTag[cnt];
      for (int i = 0; i < cnt; i++)
      {
        XMLTag tmpTag;
        string tmpVal;
        _ele.GetAttribute(i, out tmpTag, out tmpVal);
        tags[i] = tmpTag;
      }

      return tags;
    }

    protected bool IsAttributeEqualTo(XMLTag tag, byte[] value)
    {
      return _ele.IsAttributeEqualTo(tag, value);
    }

    protected bool ReadBool(XMLTag tag)
    {
      return _ele.GetBoolAttribute(tag);
    }// bool

    protected bool ReadBool(XMLTag tag, out bool retVal)
    {
      return _ele.GetBoolAttribute(tag, out retVal);
    }// ReadBool

    protected void Write(XMLTag tag, bool val)
    {
      _ele.WriteAttribute(tag, val);
    }// bool

    protected void WriteEmptyIsSig(XMLTag tag, bool val)
    {
      _ele.WriteAttributeEmptyIsSig(tag, val);
    }// bool

    /// <summary>
    /// Parses the raw string with bool.TryParse, so only "true" or "false" in any case are
    /// accepted; missing or other text gives null. ReadNullableBoolValue below uses the element's
    /// own bool parser instead.
    /// </summary>
    protected bool? ReadNullableBool(XMLTag tag)
    {
      string str;
      if (!ReadString(tag, out str)) return null;
      bool val;
      if (!bool.TryParse(str, out val)) return null;
      return val;

    }// ReadBool

    protected bool? ReadNullableBoolValue(XMLTag tag)
    {
      bool val;
      if (!ReadBool(tag, out val)) return null;
      return val;
    }// ReadBool

    /// <summary>
    /// Writes bool.ToString with the invariant culture ("True"/"False"), which ReadNullableBool
    /// reads back; null passes a null string to WriteAttribute.
    /// </summary>
    protected void Write(XMLTag tag, bool? val)
    {
      string tempVal = null;
      if (val != null) tempVal = val.Value.ToString(CultureInfo.InvariantCulture);
      Write(tag, tempVal);
    }// Write

    /// <summary>
    /// An empty element is considered NOT SIGNIFICANT and thus will be deleted 
    /// on reading and removed from the document on writing.
    /// </summary>
    protected void WriteNullBool(XMLTag tag, bool? val)
    {
      // null removes the attribute; a value is written through the empty-is-significant writer.
      if (val == null)
      {
        RemoveAttribute(tag);
      }
      else
      {
        WriteEmptyIsSig(tag, val.Value);
      }
    }// Write

    protected int ReadInt(XMLTag tag)
    {
      return _ele.GetIntAttribute(tag);
    }// Int

    protected bool ReadInt(XMLTag tag, out int retVal)
    {
      return _ele.GetIntAttribute(tag, out retVal);
    }// ReadInt

    /// <summary>
    /// Null when the element's int reader reports failure.
    /// </summary>
    protected int? ReadNullableInt(XMLTag tag)
    {
      return _ele.GetIntAttribute(tag, out int val) ? val : (int?)null;
    }// ReadInt

    protected void Write(XMLTag tag, int val)
    {
      _ele.WriteAttribute(tag, val);
    }// Int

    protected void WriteEmptyIsSig(XMLTag tag, int val)
    {
      _ele.WriteAttributeEmptyIsSig(tag, val);
    }// Int

    protected uint ReadUInt(XMLTag tag)
    {
      return _ele.GetUIntAttribute(tag);
    }// UInt

    protected void Write(XMLTag tag, uint val)
    {
      _ele.WriteAttribute(tag, val);
    }// UInt

    protected void WriteEmptyIsSig(XMLTag tag, uint val)
    {
      _ele.WriteAttributeEmptyIsSig(tag, val);
    }// UInt

    protected long ReadLong(XMLTag tag)
    {
      return _ele.GetLongAttribute(tag);
    }// Long

    protected void WriteIDAttribute(string prefix, string id)
    {
      Write(ATTR_ID, prefix + id);
    }

    /// <summary>
    /// Drops prefix.Length characters from the id attribute without checking that they match the
    /// prefix. Example: prefix "P" and id "P42" give "42"; a missing id gives "".
    /// </summary>
    protected string ReadIDAttributeString([NotNull] string prefix)
    {
      string temp = ReadString(ATTR_ID);
      if (temp.Length == 0)
        return "";
      int pos = prefix.Length;
      return temp.Substring(pos);
    }

    protected void WriteIDAttribute(string prefix, int id)
    {
      Write(ATTR_ID, prefix + id.ToString());
    }

    protected void WriteIDAttribute(string prefix, long id)
    {
      Write(ATTR_ID, prefix + id.ToString());
    }

    /// <summary>
    /// Same prefix stripping; a remainder that is not an integer makes Convert.ToInt32 throw
    /// FormatException, and a missing id gives 0.
    /// </summary>
    protected int ReadIDAttribute([NotNull] string prefix)
    {
      string temp = ReadString(ATTR_ID);
      if (temp.Length == 0)
        return 0;
      int pos = prefix.Length;
      return Convert.ToInt32(temp.Substring(pos));
    }

    /// <summary>
    /// Long variant of ReadIDAttribute with the same empty and format rules.
    /// </summary>
    protected long ReadIDAttributeAsLong([NotNull] string prefix)
    {
      string temp = ReadString(ATTR_ID);
      if (temp.Length == 0)
        return 0;
      int pos = prefix.Length;
      return Convert.ToInt64(temp.Substring(pos));
    }

    protected void Write(XMLTag tag, long val)
    {
      _ele.WriteAttribute(tag, val);
    }// Long

    protected double ReadDouble(XMLTag tag)
    {
      return _ele.GetDoubleAttribute(tag);
    }// Double

    protected bool ReadDouble(XMLTag tag, out double retVal)
    {
      return _ele.GetDoubleAttribute(tag, out retVal);
    }// ReadDouble

    protected void Write(XMLTag tag, double val)
    {
      _ele.WriteAttribute(tag, val);
    }// Double

    protected void WriteEmptyIsSig(XMLTag tag, double val)
    {
      _ele.WriteAttributeEmptyIsSig(tag, val);
    }// Double

    protected decimal ReadDecimal(XMLTag tag)
    {
      return _ele.GetDecimalAttribute(tag);
    }// Decimal

    protected void Write(XMLTag tag, decimal val)
    {
      _ele.WriteAttribute(tag, val);
    }// Decimal

    [NotNull]
    protected string ReadString(XMLTag tag)
    {
      return _ele.GetStringAttribute(tag);
    }// String

    protected bool ReadString(XMLTag tag, [NotNull] out string retVal)
    {
      return _ele.GetStringAttribute(tag, out retVal);
    }// ReadString

    protected void Write(XMLTag tag, string val)
    {
      _ele.WriteAttribute(tag, val);
    }// String

    /// <summary>
    ///   <para>
    ///   The attribute is written if the value is not null regardless of whether the
    ///   value incorporates a value (i.e. string.Empty needs to be written)
    ///   </para>
    /// </summary>
    /// <param name="tag">attribute name</param>
    /// <param name="val">string value</param>
    protected void WriteEmptyIsSig(XMLTag tag, string val)
    {
      _ele.WriteAttributeEmptyIsSig(tag, val);
    }// WriteEmptyIsSig

    /// <summary>
    /// Prefers the culture-specific attribute "base-culture" when it exists, else the base
    /// attribute. Example: base "title" and culture "fr" read "title-fr" if present, otherwise
    /// "title".
    /// </summary>
    protected string ReadCultureString([NotNull] string baseAttributeName, [CanBeNull] string culture)
    {
      if (!string.IsNullOrEmpty(culture))
      {
        XMLTag tag = XMLTagStrings.GetTag(string.Format("{0}-{1}", baseAttributeName, culture));
        if (AttributeExists(tag))
          return ReadString(tag);
      }
      return ReadString(XMLTagStrings.GetTag(baseAttributeName));
    }// ReadCultureString

    //DateTime
    protected XWDateTime ReadGMTDateTime(XMLTag tag)
    {
      return _ele.GetGMTDateTimeAttribute(tag);
    }// ReadDateTime

    [NotNull]
    protected XWDateTime ReadDateTime(XMLTag tag)
    {
      return _ele.GetDateTimeAttribute(tag);
    }// ReadDateTime

    protected bool ReadDateTime(XMLTag tag, out XWDateTime retVal)
    {
      return _ele.GetDateTimeAttribute(tag, out retVal);
    }// ReadDateTime

    protected void WriteDirect(XMLTag tag, XWDateTime val)
    {
      _ele.WriteAttributeDirect(tag, val);
    }// DateTime

    protected void Write(XMLTag tag, XWDateTime val)
    {
      _ele.WriteAttribute(tag, val);
    }// DateTime

    //DateTime

    [NotNull]
    protected XWDateTime ReadDate(XMLTag tag)
    {
      return _ele.GetDateAttribute(tag);
    }// ReadDate

    protected void WriteDate(XMLTag tag, [NotNull] XWDateTime val)
    {
      _ele.WriteDateAttribute(tag, val);
    }// WriteDate

    protected byte[] ReadByteArrayFromHex(XMLTag tag)
    {
      return _ele.GetByteArrayFromHexAttribute(tag);
    }// ReadByteArrayFromHex

    protected void WriteByteArrayToHex(XMLTag tag, byte[] val)
    {
      _ele.WriteByteArrayToHexAttribute(tag, val);
    }// WriteByteArrayToHex
    #region nullable double

    protected double? ReadNullableDouble(XMLTag attribute)
    {
      double val;
      if (!ReadDouble(attribute, out val)) return null;
      return val;
    }// ReadNullableDouble

    protected void WriteNullableDouble(XMLTag attribute, double? val)
    {
      if (val == null)
      {
        RemoveAttribute(attribute);
        return;
      }
      WriteEmptyIsSig(attribute, val.Value);
    }// WriteNullableDouble
    #endregion nullable double

    protected IDRefList ReadIDRefList(XMLTag tag)
    {
      return _ele.GetIDRefListAttribute(tag);
    }// ReadIDRefList

    protected void Write(XMLTag tag, IDRefList val)
    {
      _ele.WriteAttribute(tag, val);
    }// Write

    /// <summary>
    /// The attribute stores a two-letter country code that CountryCode maps back to the enum.
    /// </summary>
    protected CountryType ReadCountry(XMLTag tag)
    {
      var countryCode2 = ReadString(tag);
      return CountryCode.GetFromCode2(countryCode2);
    }

    protected void Write(XMLTag tag, CountryType country)
    {
      var countryCode2 = CountryCode.GetCode2(country);
      Write(tag, countryCode2);
    }

    /// <summary>
    /// The attribute holds an attachment ID that is looked up in the table. Without externalPath
    /// the bytes come from zip storage, with DoubleZipProvider.Undo applied to Adjusted entries.
    /// With externalPath the file of the same name is read from that folder as is, matching
    /// AddExtFile, which writes path files untransformed. Any missing piece gives null.
    /// </summary>
    protected byte[] ReadByteArray(XMLTag tag, string externalPath = null)
    {
      XactDocExtFiles extFiles = ExtFiles;
      if (extFiles != null)
      {
        string extID = ReadString(tag);
        ExtFileDoc extFile = new ExtFileDoc();
        if (extFiles._extFilesDoc.Get(extID, extFile))
        {
          string extFileName = extFile.FileName;
          if (string.IsNullOrEmpty(externalPath))
          {
            byte[] bArray;
            if (extFiles._extStorage.GetAttachment(extFileName, out bArray))
            {
              if (extFile.Adjusted) bArray = new DoubleZipProvider().Undo(bArray);
              return bArray;
            }
          }
          else
          {
            if (!Directory.Exists(externalPath)) { return null; }
            if (!PathPolice.IsSafeFileInput(extFileName)) { return null; }

            var externalFileNameAndPath = Path.Combine(externalPath, extFileName);
            if (!File.Exists(externalFileNameAndPath)) { return null; }
            return File.ReadAllBytes(externalFileNameAndPath);
          }
        }
      }
      return null;
    }// ReadByteArray

    /// <summary>
    /// Checks only the external folder; without externalPath it returns false even when zip storage
    /// holds the attachment.
    /// </summary>
    protected bool ExtFileExist(XMLTag tag, string externalPath)
    {
      XactDocExtFiles extFiles = ExtFiles;
      if (extFiles != null)
      {
        string extID = ReadString(tag);
        ExtFileDoc extFile = new ExtFileDoc();
        if (extFiles._extFilesDoc.Get(extID, extFile))
        {
          string extFileName = extFile.FileName;
          if (!string.IsNullOrEmpty(externalPath))
          {
            if (!Directory.Exists(externalPath)) { return false; }
            if (!PathPolice.IsSafeFileInput(extFileName)) { return false; }

            var externalFileNameAndPath = Path.Combine(externalPath, extFileName);
            return File.Exists(externalFileNameAndPath);
          }
        }
      }
      return false;
    }// ExtFileExist

    /// <summary>
    /// Null when there is no table or the ID has no entry.
    /// </summary>
    protected string GetExternalFileName(XMLTag tag)
    {
      XactDocExtFiles extFiles = ExtFiles;
      if (extFiles != null)
      {
        string extID = ReadString(tag);
        ExtFileDoc extFile = new ExtFileDoc();
        if (extFiles._extFilesDoc.Get(extID, extFile))
        {
          return extFile.FileName;
        }
      }
      return null;
    }

    /// <summary>
    /// If there is an external reference saved, the id will be returned; otherwise, null
    /// It accesses the Xml directly, and will NOT attempt to load external storage in database.
    /// </summary>
    /// <param name="tag">The XML Tag</param>
    /// <returns>If there is an external reference saved, the id will be returned; otherwise, null</returns>
    [CanBeNull]
    protected string GetExternalFileID(XMLTag tag)
    {
      // When a table exists, a missing attribute gives whatever ReadString returns for it rather
      // than null.
      if (ExtFiles != null) return ReadString(tag);
      return null;
    }// GetExternalFileID

    /// <summary>
    /// With null data, Write releases the old reference and returns early, leaving the old ID in
    /// the attribute, so the attribute is removed afterwards.
    /// </summary>
    private void WriteGraphic(XMLTag tag, string extension, byte[] val, string externalPath)
    {
      Write(tag, val, extension, true, null, externalPath);
      if (val == null) { RemoveAttribute(tag); }//has to do afterwards becuz rid external reference
    }// WriteGraphic

    protected void WriteGraphic(XMLTag tag, string externalPath, byte[] val)
    {
      WriteGraphic(tag, "JPG", val, externalPath);
    }// WriteGraphic

    protected void WriteGraphicPNG(XMLTag tag, string externalPath, byte[] val)
    {
      WriteGraphic(tag, "PNG", val, externalPath);
    }// WriteGraphic

    protected void Write(XMLTag tag, byte[] var, string extension, bool emptyIsSignificant)
    {
      Write(tag, var, extension, emptyIsSignificant, null);
    }// Byte[]

    /// <summary>
    /// Releases the attachment the attribute pointed to, then stops for null data, or for empty
    /// data when empty is not significant. Otherwise it uses the caller's extID (treated as an
    /// existing reference, so AddExtFile doesn't set IsUsePath) or a fresh ID, derives the file
    /// name from it, points the attribute at it and stores the bytes. Example: ID "EXT7" with "PNG"
    /// gives file "7.PNG".
    /// </summary>
    protected void Write(XMLTag tag, byte[] var, string extension, bool emptyIsSignificant, [CanBeNull] string extID, string externalPath = null)
    {
      //remove previous attachment
      string prevID = ReadString(tag);
      if (prevID.Length > 0)
      {
        RemoveExternalReference(this, prevID, externalPath);
      }

      if ((var == null) || ((var.Length == 0) && (!emptyIsSignificant)))
      {
        DeallocateExtFileIfEmpty();
        return;
      }

      bool externalFile = !string.IsNullOrEmpty(extID);
      string id = externalFile ? extID : GetNextAvailExtFileID();
      string filename = GetNextAvailExtFilename(id, extension);
      Write(tag, id);
      AddExtFile(id, filename, var, externalPath, externalFile);
    }
    /// <summary>
    /// Releases the reference but leaves the attribute holding the old ID.
    /// </summary>
    protected void RemoveXssFile(XMLTag tag)
    {
      string prevID = ReadString(tag);
      if (prevID.Length > 0)
      {
        RemoveExternalReference(this, prevID);
      }
    }

    protected void SetXssGraphic(XMLTag tag, string xssFileName)
    {
      SetXssFile(tag, xssFileName, "JPG", ExtFileType.Image);
    }// SetXssGraphic

    protected string GetXssGraphic(XMLTag tag, CreateAttachmentOptions createAttachmentOptions, Func<string> getNextId = null)
    {
      createAttachmentOptions.Extension = "JPG";
      return GetXssFile(tag, createAttachmentOptions, ExtFileType.Image, getNextId);
    }// GetXssGraphic

    protected string GetXssGraphicPNG(XMLTag tag, CreateAttachmentOptions createAttachmentOptions, Func<string> getNextId = null)
    {
      createAttachmentOptions.Extension = "PNG";
      return GetXssFile(tag, createAttachmentOptions, ExtFileType.Image, getNextId);
    }// GetXssGraphicPNG

    /// <summary>
    /// An existing entry is updated in place (XSS name and file type only); otherwise a new XSS
    /// entry is created and the attribute is pointed at it. extension and getNextId matter only
    /// when creating.
    /// </summary>
    protected void SetXssFile(XMLTag tag, string xssFileName, string extension, ExtFileType fileType, Func<string> getNextId = null)
    {
      ExtFileDoc existingExtFile = GetExistingExternalFile(tag);

      if (existingExtFile != null)
      {
        existingExtFile.XSSFileName = xssFileName;
        existingExtFile.FileTypeEnum = fileType;
        return;
      }

      var id = AddExtFileInXss(getNextId, extension, xssFileName, fileType);
      Write(tag, id);
    }

    /// <summary>
    /// Returns the existing entry, or creates one marked XSS-uploaded with no bytes and no XSS
    /// name. The ID is chosen before a missing table is created, so the first entry gets the
    /// timestamp form. Example: a reading of 1000 seconds gives ID "EXT1000" and, with "JPG", file
    /// "1000.JPG".
    /// </summary>
    internal ExtFileDoc GetExtFileReferenceCreateIfNeeded(XMLTag tag, string extension, ExtFileType fileType)
    {
      var existingExtFile = GetExistingExternalFile(tag);
      if (existingExtFile != null) return existingExtFile;

      var extFiles = ExtFiles;
      string id = GetNextAvailExtFileID();
      string filename = GetNextAvailExtFilename(id, extension);
      Write(tag, id);
      if (extFiles == null)
      {
        extFiles = new XactDocExtFiles(DoubleZip);
        ExtFiles = extFiles;
      }

      var extFileDoc = new ExtFileDoc() { ID = id, FileName = filename, FileType = GetFileType(filename), IsXSSUploaded = true, FileTypeEnum = fileType };
      extFiles._extFilesDoc.Add(extFileDoc, true);
      return extFileDoc;
    }

    /// <summary>
    /// Null when the attribute is empty, there is no table, or the ID has no entry. SetXssFile and
    /// ExtFileReferenceProxy change the returned entry's properties directly.
    /// </summary>
    internal ExtFileDoc GetExistingExternalFile(XMLTag tag)
    {
      string id = ReadString(tag);
      XactDocExtFiles extFiles = ExtFiles;
      if (id.Length > 0 && extFiles != null)
      {
        ExtFileDoc extFile = new ExtFileDoc();
        if (extFiles._extFilesDoc.Get(id, extFile))
        {
          return extFile;
        }
      }
      else if (id.Length > 0)
      {
        RemoveExternalReference(this, id);
      }

      return null;
    }

    /// <summary>
    /// Ensures an entry exists; if it already has the requested ID nothing happens. GetNextAvailID
    /// is given the requested ID and its answer becomes the new ID, which may differ from the
    /// request.
    /// </summary>
    protected void ChangeExternalFileID(XMLTag tag, string extension, ExtFileType fileType, string extFileID)
    {
      var element = GetExtFileReferenceCreateIfNeeded(tag, extension, fileType);
      if (element.ID == extFileID) return;

      var extFiles = ExtFiles;
      var newId = extFiles._extFilesDoc.GetNextAvailID(extFileID);

      var newExtFileDoc = new ExtFileDoc(element);
      newExtFileDoc.ID = newId;

      // The entry is swapped by removing and re-adding a copy, because the ID is the entry's key
      // in the table. The tag attribute takes the new ID.
      Write(tag, newId);
      extFiles._extFilesDoc.Remove(element, null);
      extFiles._extFilesDoc.Add(newExtFileDoc, true);
    }

    /// <summary>
    /// An existing entry returns its XSS name. With Create off, null is returned and nothing is
    /// added; otherwise a path from the options becomes the XSS name of a new entry, whose ID goes
    /// into the attribute.
    /// </summary>
    protected string GetXssFile(XMLTag tag, CreateAttachmentOptions createAttachmentOptions, ExtFileType fileType, Func<string> getNextId = null, bool doNotDataTransfer = false)
    {
      ExtFileDoc existingExtFile = GetExistingExternalFile(tag);
      if (existingExtFile != null)
      {
        return existingExtFile.XSSFileName;
      }
      if (createAttachmentOptions.Create == false)
      {
        return null;
      }

      string xssFilename = createAttachmentOptions.GetAttachmentPath();
      var id = AddExtFileInXss(getNextId, createAttachmentOptions.Extension, xssFilename, fileType, doNotDataTransfer);
      Write(tag, id);
      return xssFilename;
    }// GetXssFile

    /// <summary>
    /// Empty is significant here, so a zero-length array still creates an attachment.
    /// </summary>
    protected void WriteXmlFile(XMLTag tag, byte[] val)
    {
      Write(tag, val, "XML", true);
    }// XmlFile

    protected void WriteGraphic(XMLTag tag, byte[] val)
    {
      WriteGraphic(tag, null, val);
    }// Jpeg

    protected void WriteGraphicPNG(XMLTag tag, byte[] val)
    {
      WriteGraphicPNG(tag, null, val);
    }// WriteGraphicPNG

    protected void WriteAttachment(XMLTag tag, byte[] val, string ext)
    {
      Write(tag, val, ext, true);
    }// Byte_Array

    /// <summary>
    /// Handles three stored forms and may change the document while reading. An attribute from the
    /// attribute form is moved into a child element and the attribute is blanked. A child whose raw
    /// bytes are at least nine long and start with the two marker values tested is converted
    /// through RtfConvert.MleAndHtmlToRtf and rewritten, falling back to "" via InCaseOfFailure.
    /// The child's value is then returned, with null becoming "".
    /// </summary>
    [NotNull]
    protected string ReadEditorText(XMLTag tag)
    {
      Element child = FindXMLChildElement(_ele, tag);
      if (child == null)
      {
        string val;
        if (ReadString(tag, out val))
        {
          //transfer old style to new style
          WriteEditorText(tag, val);
          Write(tag, "");
          return val;
        }
        return "";
      }

      byte[] data = child.RawByteArrayValue;
      if (data != null && data.Length >= 9 && data[0] == 233 && data[1] == 235)  //MLE whether or not should contain string, but just in case empty mle does 
      {
        string val = child.GetOldStyleValue().InCaseOfFailure(() => "");
        val = RtfConvert.MleAndHtmlToRtf(val);
        WriteEditorText(tag, val);
      }

      string str = child.Value;
      if (str == null) return string.Empty;
      return str;

    }// ReadEditorText

    /// <summary>
    /// Empty text removes the child (or creates none); otherwise the text is stored as CDATA in the
    /// child, created at the end when missing.
    /// </summary>
    protected void WriteEditorText(XMLTag tag, [NotNull] string val)
    {
      bool empty = string.IsNullOrEmpty(val);
      Element child = FindXMLChildElement(_ele, tag);

      if (child == null)
      {
        if (empty) return;
        child = _doc.CreateElement(tag);
        _ele.AppendChild(child);
      }
      else if (empty)
      {
        _ele.RemoveChild(child);
        return;
      }

      child.SetCDataValue(val);
    }// WriteEditorText

    /// <summary>
    /// Writes the virtual TypeName; the base class returns "".
    /// </summary>
    protected void WriteTypeName()
    {
      Write(ATTR_TYPE, TypeName);
    }// WriteTypeName

    //Retrieving object from attibute - not general enough
    protected object ReadObject(XMLTag typeTag, XMLTag valueTag)
    {
      return _ele.GetObjectAttribute(typeTag, valueTag);
    }// Object

    protected void Write(XMLTag typeTag, XMLTag valueTag, object val) //valueTag can be null
    {
      _ele.WriteAttribute(typeTag, valueTag, val);
    }// Object

    /// <summary>
    /// Replaces the first child whose Name matches with a deep copy at the same position, or
    /// appends the copy when none matches; null is ignored.
    /// </summary>
    protected void Write(Element ele)
    {
      if (ele == null) return;
      Element child = _ele.FirstChild;
      if (child != null)
      {
        do
        {
          if (child.Name.Equals(ele.Name))
          {
            Element next = child.NextSib;
            _ele.RemoveChild(child);
            Element newEle = _doc.CopyElement(ele, true);
            if (next == null)
              _ele.AppendChild(newEle);
            else
              _ele.InsertChild(next, newEle);
            return;
          }
          child = child.NextSib;
        } while (child != null);
      }

      Element see = _doc.CopyElement(ele, true);
      _ele.AppendChild(see);
    }
    #endregion protected methods

    #region CRC Methods
    internal static readonly XMLTag DOC_TAG_XD_CRC = XMLTagStrings.GetTag("XD_CRC");
    /// <summary>
    /// Stored as the XD_CRC attribute on this view's element.
    /// </summary>
    public uint WrittenCRC
    {
      get
      {
        return ReadUInt(DOC_TAG_XD_CRC);
      }
      private set
      {
        Write(DOC_TAG_XD_CRC, value);
      }
    }// WrittenCRC

    void WipeWrittenCRC()
    {
      Write(DOC_TAG_XD_CRC, 0u);
    }// WipeWrittenCRC

    /// <summary>
    /// The stored value is zeroed while the checksum is computed, so the checksum never covers
    /// itself, and is then written back unchanged.
    /// </summary>
    public uint GetCRC()
    {
      uint writtenCRC = WrittenCRC;
      WipeWrittenCRC();

      uint tempCRC = _oldStyleCRC ? _ele.GetOldCRC() : _ele.GetCRC();
      WrittenCRC = writtenCRC;
      return tempCRC;
    }// GetCRC

    public bool TestCRC()
    {
      return WrittenCRC == GetCRC();
    }// TestCRC

    /// <summary>
    /// Computes on the same basis as GetCRC (XD_CRC zeroed), so TestCRC passes right after.
    /// </summary>
    protected void SetCRC()
    {
      WipeWrittenCRC();
      uint tempCRC = _oldStyleCRC ? _ele.GetOldCRC() : _ele.GetCRC();
      WrittenCRC = tempCRC;
    }// SetCRC

    public bool CheckCRC
    {
      set
      {
        _checkCRC = value;
      }
    }// SetCheckCRC
    #endregion CRC Methods

    #region Convert callback stuff
    internal readonly static XMLTag DOC_TAG_CONVERTED = XMLTagStrings.GetTag("converted");
    /// <summary>
    /// When set, TestConvert returns success without converting; this class exposes it read-only.
    /// </summary>
    private static bool _blockConversion;

    public static bool BlockConversion
    {
      get { return _blockConversion; }
    }
    #endregion NonPriceXactDoc Convert callback stuff

    #region External files
    /// <summary>
    /// The IDs are collected first because TouchExternalFile removes and re-adds entries, which
    /// would disturb index-based iteration over the table.
    /// </summary>
    public void TouchAllExternalFiles()
    {
      if (ExtFiles == null) return;

      // Force changed condition, so the save will write out a new header
      ExtFiles._modified = true;

      ExtFilesDoc extFilesDoc = ExtFiles._extFilesDoc;
      ExtFileDoc nextExtFileDoc = new ExtFileDoc();
      int extFilesCount = extFilesDoc.GetCount();
      List<string> xactDocIDs = new List<string>(extFilesCount);
      for (int i = 0; i < extFilesCount; i++)
      {
        extFilesDoc.Get(i, nextExtFileDoc);
        xactDocIDs.Add(nextExtFileDoc.ID);
      }

      foreach (var id in xactDocIDs)
      {
        TouchExternalFile(id);
      } 
    }// TouchAllExternalFiles

    /// <summary>
    /// Re-registers one attachment under a fresh ID and file name. For stored (non-XSS) attachments
    /// the bytes must exist and are copied to the new name first, otherwise nothing changes. Then
    /// the old reference is released, a copy of the original entry is added under the new ID and
    /// name, and every matching attribute in the whole document is rewritten to the new ID.
    /// </summary>
    private void TouchExternalFile(string id)
    {
      ExtFilesDoc extFilesDoc = ExtFiles._extFilesDoc;
      ExtFileDoc extFileDoc = new ExtFileDoc();
      XactDocZip extZipStorage = ExtFiles._extStorage;

      if (!extFilesDoc.Get(id, extFileDoc)) return;

      ExtFileDoc extFileDocOrig = new ExtFileDoc(extFileDoc);
      string origFilename = extFileDoc.FileName;
      if (!extFileDoc.IsXSSUploaded)
      {
        if ((extZipStorage == null) || (!extZipStorage.AttachmentExists(origFilename))) return;
      }

      string newId = GetNextAvailExtFileID();
      string newFilename = GetNextAvailExtFilename(newId, SysFile.GetFileExtWithOutLeadingPeriod(origFilename));

      if (!extFileDoc.IsXSSUploaded)
      {
        if ((extZipStorage == null) || (!extZipStorage.CopyAttachment(origFilename, extZipStorage, newFilename))) return;
      }

      RemoveExternalReference(this, id);
      extFileDocOrig.ID = newId;
      extFileDocOrig.FileName = newFilename;
      extFilesDoc.Add(extFileDocOrig, true);

      XactDoc topParent = new XactDoc();
      GetTopParent(topParent);
      ReplaceExternalFileReferences(topParent._ele, id, newId);

    }// TouchExternalFile

    public void UnsetArchiveForAllAttachments()
    {
      XactDocExtFiles extFiles = ExtFiles;
      if (extFiles != null)
      {
        extFiles._extFilesDoc.SetArchiveForAllExtFiles(false);
      }
    }

    public bool GetExtFileIsArchived(string extFileID)
    {
      XactDocExtFiles extFiles = ExtFiles;
      if (extFiles != null) 
      {
        ExtFileDoc extFileDoc = new ExtFileDoc();
        if (extFiles._extFilesDoc.Get(extFileID, extFileDoc))
        {
          return extFileDoc.Archived;
        }
      }
      return false;
    }
    #endregion External Files

    /// <summary>
    /// Releases every attachment reference under this view's element and removes those attributes.
    /// </summary>
    public void RemoveAllExternalReferences()
    {
      RemoveExternalReferences(this, _ele);
    }// RemoveAllExternalReferences

    private void DeallocateExtFileIfEmpty()
    {

    }// DeallocateExtFileIfEmpty
  
    #region static methods
    [NotNull]
    private static string GetNextAvailExtFilename([NotNull] string id, string extension)
    {
      string filename = id.Substring(EXT_DISCRIM.Length);
      if (!string.IsNullOrEmpty(extension)) { filename += '.' + extension; }
      return filename;
    }// GetNextAvailExtFilename

    /// <summary>
    /// Without a table the ID is "EXT" plus tempDateTime.GetNumSeconds(), so equal readings give
    /// equal IDs; with one, the table picks the next free ID under the instance lock.
    /// </summary>
    [NotNull]
    public string GetNextAvailExtFileID()
    {
      XactDocExtFiles extFiles = ExtFiles;
      if (extFiles == null)
      {
        XWDateTime tempDateTime = new XWDateTime(true);
        uint tempSec = tempDateTime.GetNumSeconds();
        return EXT_DISCRIM + tempSec;
      }

      //I don't want to have to serialize the entire XactDoc functionality.  I'll just lock the extFileDoc object....sorry
      string id = string.Empty;
      lock (_nextExtFileIDLock)
      {
        id = extFiles._extFilesDoc.GetNextAvailID();
      }
      return id;
    }// GetNextAvailExtFileID

    /// <summary>
    /// Both documents must have a table, otherwise this throws; the ID is free in both.
    /// </summary>
    [NotNull]
    private static string GetNextAvailExtFileIDNotFoundInBoth([NotNull] XactDoc doc1, [NotNull] XactDoc doc2)
    {
      XactDocExtFiles extFiles1 = doc1.ExtFiles;
      XactDocExtFiles extFiles2 = doc2.ExtFiles;
      if (extFiles1 == null || extFiles2 == null) throw new Exception("Null Pointer in XactDoc.GetNextExtFileIDNotFoundInBoth");

      ExtFilesDoc extFilesDoc1 = extFiles1._extFilesDoc;
      ExtFilesDoc extFilesDoc2 = extFiles2._extFilesDoc;

      string nextExtFileId = ExtFilesDoc.GetNextAvailIDNotFoundInBoth(extFilesDoc1, extFilesDoc2);
      return nextExtFileId;
    }// GetNextAvailExtFileIDNotFoundInBoth

    #endregion

    #region private methods
    /// <summary>
    /// Creates the table on first use, and the MIME type comes from the file name.
    /// </summary>
    private void AddExtFile([NotNull] string id, [NotNull] string fileName, byte[] bArray, string externalPath = null, bool isSet = false)
    {
      XactDocExtFiles extFiles = ExtFiles;
      if (extFiles == null)
      {
        extFiles = new XactDocExtFiles(DoubleZip);
        ExtFiles = extFiles;
      }

      ExtFileDoc extFileDoc = new ExtFileDoc() { ID = id, FileName = fileName, FileType = GetFileType(fileName) };

      // If path isn't given, we'll just keep it in the XactDoc
      bool hasPath = !string.IsNullOrEmpty(externalPath);
      if (hasPath)
      {
        // Always mark as Archived if we're storing externally
        extFileDoc.Archived = true;

        // Only write the file info sub element if we're
        // creating the reference for the first time. Otherwise
        // the SetPath() will handling it on export [scene39741]
        if (!isSet)
        {
          extFileDoc.IsUsePath = true;
        }
      }
      // Added with the flag true; AddExtFileDoNotReplace passes false and retries while Add
      // reports failure.
      extFiles._extFilesDoc.Add(extFileDoc, true);

      if (hasPath)
      {
        AddPathFile(externalPath, bArray, fileName);
      }
      else
      {
        // In DoubleZip mode the stored bytes are transformed and the entry marked Adjusted, so
        // readers know to Undo them.
        if (DoubleZip)
        {
          extFileDoc.Adjusted = true;
          bArray = new DoubleZipProvider().Do(bArray);
        }
        extFiles._extStorage.AddAttachment(fileName, bArray);
      }
    }// AddExtFile

    /// <summary>
    /// Builds an XSS entry with no stored bytes, marked Adjusted in DoubleZip mode so AddXssFilesIf
    /// transforms the bytes it downloads. Under the XSS lock, IDs from getNextId (or generated when
    /// it is absent or returns null) are drawn until one has no entry, the file name and type are
    /// derived from it, and AddExtFileDoNotReplace inserts it.
    /// </summary>
    private string AddExtFileInXss(Func<string> getNextId, [NotNull] string extension, [NotNull] string xssFileName, ExtFileType fileType, bool doNotDataTransfer = false)
    {
      XactDocExtFiles extFiles = ExtFiles;
      if (extFiles == null)
      {
        extFiles = new XactDocExtFiles(DoubleZip);
        ExtFiles = extFiles;
      }

      //filename will be overwritten below
      ExtFileDoc extFileDoc = new ExtFileDoc() { XSSFileName = xssFileName, IsXSSUploaded = true, FileTypeEnum = fileType };

      if (doNotDataTransfer)
        extFileDoc.DoNotDataTransfer = true;

      if (DoubleZip)
        extFileDoc.Adjusted = true;

      string id;
      lock (_nextXssExtFileIDLock)
      {
        var tempExtFileDoc = new ExtFileDoc();
        do
        {
          string nextId = getNextId != null ? getNextId() : null;
          if (nextId == null) { nextId = GetNextAvailExtFileID(); }
          id = nextId;
          //if def is changed, remember to change StableDefMerge rules, map ext refs in page def
        } while (extFiles._extFilesDoc.Get(id, tempExtFileDoc));//not found in both

        extFileDoc.FileName = GetNextAvailExtFilename(id, extension);
        extFileDoc.FileType = GetFileType(extFileDoc.FileName);
        extFileDoc.ID = id;

        AddExtFileDoNotReplace(getNextId, extFileDoc, extension);
      }
      return id;
    }// AddExtFileInXss
    
    /// <summary>
    /// Each refused Add draws a new ID and re-derives the file name and type before trying again.
    /// </summary>
    private void AddExtFileDoNotReplace(Func<string> getNextId, ExtFileDoc extFileDoc, string extension)
    {
      while (ExtFiles._extFilesDoc.Add(extFileDoc, false) == false)
      {
        string nextId = getNextId != null ? getNextId() : null;
        if (nextId == null) { nextId = GetNextAvailExtFileID(); }
        string id = nextId;
        //if def is changed, remember to change StableDefMerge rules, map ext refs in page def
        extFileDoc.FileName = GetNextAvailExtFilename(id, extension);
        extFileDoc.FileType = GetFileType(extFileDoc.FileName);
        extFileDoc.ID = id;
      }
    }//AddExtFileDoNotReplace

    /// <summary>
    /// FileMode.Create overwrites an existing file of that name; false when the folder is missing
    /// or the name fails PathPolice.IsSafeFileInput.
    /// </summary>
    private bool AddPathFile(string externalPath, byte[] bArray, string fileName)
    {
      if (string.IsNullOrEmpty(externalPath)) { return false; }

      if (Directory.Exists(externalPath) && PathPolice.IsSafeFileInput(fileName))
      {
        using (FileStream writer = new FileStream(Path.Combine(externalPath, fileName), FileMode.Create))
        {
          writer.Write(bArray, 0, bArray.Length);
        }
        return true;
      }
      return false;
    }

    /// <summary>
    /// Used when cloning references from peer: a stored attachment's bytes are copied from peer's
    /// storage under the same file name (XSS ones have none), and a copy of the entry is added
    /// under the given ID.
    /// </summary>
    private void AddExtFile([NotNull] string id, [NotNull] ExtFileDoc extFileDocOrig, [NotNull] XactDocExtFiles peerExtFiles)
    {
      XactDocExtFiles extFiles = ExtFiles;
      bool extFilesJustAdded = false;
      if (extFiles == null)
      {
        extFilesJustAdded = true;
        extFiles = new XactDocExtFiles(DoubleZip);
        ExtFiles = extFiles;
      }

      string filename = extFileDocOrig.FileName;
      bool bArrayExists;
      if (extFileDocOrig.IsXSSUploaded)
      {
        bArrayExists = true;
      }
      else
      {
        bArrayExists = peerExtFiles._extStorage.CopyAttachment(filename, extFiles._extStorage, filename);
        bArrayExists = true;
      }

      if (bArrayExists)
      {
        ExtFileDoc extFileDoc = new ExtFileDoc(extFileDocOrig) { ID = id, FileName = filename, FileType = GetFileType(filename) };
        extFiles._extFilesDoc.Add(extFileDoc, true);
      }
      else
      {
        if (extFilesJustAdded) ExtFiles = null;
      }
    }// AddExtFile

    /// <summary>
    /// Looks at the text after the first '.', uppercased. Example: "12.jpeg" gives "image/jpeg",
    /// "a.b.png" gives extension "B.PNG" and so "", and a name without '.' gives "".
    /// </summary>
    private static string GetFileType([NotNull] string fileName)
    {
      int idx = fileName.IndexOf('.');
      if (idx < 0) return "";
      string extTemp = fileName.Substring(idx + 1);
      switch (extTemp.ToUpper())
      {
        case "JPG":
        case "JPEG":
        case "JPE":
        case "JFIF":
        case "PJPEG":
        case "PJP":
          return "image/jpeg";
        case "GIF":
          return "image/gif";
        case "PNG":
          return "image/png";
        default:
          return "";
      }
    }// GetFileType

    /// <summary>
    /// Moves the source document's attachments into this one. With no table here, the source's
    /// table object is adopted whole and switched to this DoubleZip mode. Otherwise each entry is
    /// merged, and a clash gets an ID free in both tables, with the source subtree's attributes
    /// rewritten to it, which is why callers merge before copying elements. Either way the source
    /// is left without a table.
    /// </summary>
    private void CombineExtFilesFromDoc([NotNull] XactDoc xactDoc)
    {
      XactDocExtFiles peerExtFiles = xactDoc.ExtFiles;
      if (peerExtFiles == null) return;
      XactDocExtFiles extFiles = ExtFiles;

      if (extFiles == null)
      {
        ExtFiles = peerExtFiles;
        ExtFiles._extStorage.DoubleZip = DoubleZip;
        peerExtFiles._modified = true;
        xactDoc.ExtFiles = null;
      }
      else
      {
        extFiles._modified = true;

        ExtFilesDoc origExtFilesDoc = peerExtFiles._extFilesDoc;
        ExtFilesDoc extFilesDoc = extFiles._extFilesDoc;
        XactDocZip origExtZipStorage = peerExtFiles._extStorage;
        XactDocZip extZipStorage = extFiles._extStorage;

        ExtFileDoc nextExtFileDocOrig = new ExtFileDoc();

        int extFilesCount = origExtFilesDoc.GetCount();
        for (int i = 0; i < extFilesCount; i++)
        {
          origExtFilesDoc.Get(i, nextExtFileDocOrig);
          string origId = nextExtFileDocOrig.ID;

          string id = origId;
          ExtFileDoc tempExtFileDoc = new ExtFileDoc();
          ExtFileDoc tempExtFileDoc2 = new ExtFileDoc();
          extFilesDoc.GetLastChild(tempExtFileDoc2);
          // Clash test: an ID equal to this table's last ID clashes; a smaller one clashes if it
          // exists here; a larger one is taken as free. Example: last "EXT20", incoming "EXT5"
          // compares lower and is renumbered only if "EXT5" exists here; "EXT21" is kept.
          int cmp = CompareIDStrings(origId, tempExtFileDoc2.ID);
          if ((cmp == 0) || ((cmp < 0) && (extFilesDoc.Get(origId, tempExtFileDoc))))
          {
            id = GetNextAvailExtFileIDNotFoundInBoth(this, xactDoc);
            ReplaceExternalFileReferences(xactDoc._ele, origId, id);
            nextExtFileDocOrig.ID = id;
          }
          string origFilename = nextExtFileDocOrig.FileName;
          // The file name is rebuilt from the ID whether or not it changed; an entry is added only
          // if it is XSS-uploaded or its bytes copied across.
          string filename = GetNextAvailExtFilename(id, SysFile.GetFileExtWithOutLeadingPeriod(origFilename));
          //We don't need to copy the xactdoc from the other ZipStorage because 
          //if the other doc isn't saved yet it has a blank doc there, and
          //our overall save will still save the other doc over our blank xactdoc in the other zip
          if (nextExtFileDocOrig.IsXSSUploaded || origExtZipStorage.CopyAttachment(origFilename, extZipStorage, filename))
          {
            nextExtFileDocOrig.FileName = filename;
            extFilesDoc.Add(nextExtFileDocOrig, true);
          }
        }
        xactDoc.ExtFiles = null;
      }
    }// CombineExtFilesFromDoc

    /// <summary>
    /// Shorter strings sort first and equal lengths use String.Compare, so IDs sharing a prefix
    /// order numerically. Example: "EXT9" &lt; "EXT10".
    /// </summary>
    public static int CompareIDStrings(string a, string b)
    {
      if (a.Length == b.Length) return String.Compare(a, b);
      if (a.Length <= b.Length) return -1;
      return 1;
    }

    /// <summary>
    /// Rewrites every matching attachment-ID attribute in ele and all its descendants.
    /// </summary>
    private static void ReplaceExternalFileReferences([NotNull] Element ele, string val, [NotNull] string newVal)
    {
      var attributes = ele.GetAttributes(EXT_FILE_PREFIX) as List<AttributePair>;
      foreach (AttributePair pair in attributes)
      {
        if (pair.Value != val) continue;
        ele.SetAttributeValue(pair.Tag, newVal);
      }
      Element child = ele.FirstChild;
      while (child != null)
      {
        ReplaceExternalFileReferences(child, val, newVal);
        child = child.NextSib;
      }
    }// ReplaceExternalFileReferences

    /// <summary>
    /// Releases each attachment ID under ele (depth first) and removes the attribute. ExtFiles is
    /// re-checked before each child, so the walk stops once the document has no table.
    /// </summary>
    private static void RemoveExternalReferences([NotNull] XactDoc xactDoc, [NotNull] Element ele, string externalPath = null)
    {
      if (xactDoc.ExtFiles == null) return;

      var attributes = ele.GetAttributes(EXT_FILE_PREFIX) as List<AttributePair>;
      foreach (AttributePair pair in attributes)
      {
        RemoveExternalReference(xactDoc, pair.Value, externalPath);
        ele.RemoveAttribute(pair.Tag);
      }

      Element child = ele.FirstChild;
      while (child != null)
      {
        if (xactDoc.ExtFiles == null) return;
        RemoveExternalReferences(xactDoc, child, externalPath);
        child = child.NextSib;
      }
    }// RemoveExternalReferences
    
    /// <summary>
    /// Reference counting: a count above 1 is decremented and the entry kept (e.g. 3 → 2). At 1 or
    /// less the entry and its stored bytes are removed, the table is marked modified, and with
    /// externalPath the file of that name in the folder is deleted if it passes the path check.
    /// </summary>
    private static void RemoveExternalReference([NotNull] XactDoc xactDoc, string refer, string externalPath = null)
    {
      XactDocExtFiles extFiles = xactDoc.ExtFiles;
      if (extFiles == null) return;

      ExtFileDoc extFileDoc = new ExtFileDoc();
      if (extFiles._extFilesDoc.Get(refer, extFileDoc))
      {
        int refCount = extFileDoc.RefCount;
        if (refCount > 1)
        {
          refCount--;
          extFileDoc.RefCount = refCount;
        }
        else
        {
          string fileName = extFileDoc.FileName;
          extFiles._extFilesDoc.Remove(extFileDoc, externalPath);//external files get set/removed here
          extFiles._extStorage.RemoveAttachment(fileName);
          extFiles._modified = true;
          if (!string.IsNullOrEmpty(externalPath) && Directory.Exists(externalPath) && PathPolice.IsSafeFileInput(fileName))
          {
            var externalFileNameAndPath = Path.Combine(externalPath, fileName);
            if (File.Exists(externalFileNameAndPath))
            {
              File.Delete(externalFileNameAndPath);
            }
          }
          xactDoc.DeallocateExtFileIfEmpty();
        }
      }
    }// RemoveExternalReference

    /// <summary>
    /// When both sides are whole documents and nothing is excluded, storage and table are copied
    /// wholesale. Otherwise the copied subtree is walked and only entries it references are copied.
    /// </summary>
    private void CloneExternalReferences([NotNull] XactDoc peer, List<XMLTag> excludedTags)
    {
      XactDocExtFiles extFiles = peer.ExtFiles;
      if (extFiles == null) return;

      if ((_ele == _doc.HeadElement) && (peer._ele == peer._doc.HeadElement) && (excludedTags == null))
      {
        XactDocExtFiles newExtFiles = new XactDocExtFiles(DoubleZip);
        newExtFiles._extStorage = extFiles._extStorage.MakeCopy();
        newExtFiles._extFilesDoc.Assign(peer.ExtFiles._extFilesDoc);
        ExtFiles = newExtFiles;
      }
      else
      {
        CloneExternalReferences(peer, _ele, excludedTags);
      }
    }// CloneExternalReferences

    /// <summary>
    /// Walks this instance's copied element and looks each ID up in peer's table; excluded subtrees
    /// are skipped, matching the copy, which left them out.
    /// </summary>
    private void CloneExternalReferences([NotNull] XactDoc peer, [NotNull] Element ele, [CanBeNull] List<XMLTag> excludedTags)
    {
      var attributes = ele.GetAttributes(EXT_FILE_PREFIX) as List<AttributePair>;
      foreach (AttributePair pair in attributes)
      {
        CloneExternalReference(peer, pair.Value);
      }
      Element child = ele.FirstChild;
      while (child != null)
      {
        if ((excludedTags != null) && (excludedTags.Contains(child.Tag)))
        {
          child = child.NextSib;
          continue;
        }

        CloneExternalReferences(peer, child, excludedTags);
        child = child.NextSib;
      }

    }// CloneExternalReferences

    private void CloneExternalReference([NotNull] XactDoc peer, [NotNull] string refer)
    {
      XactDocExtFiles extFiles = peer.ExtFiles;
      ExtFileDoc extFileDoc = new ExtFileDoc();
      if (extFiles._extFilesDoc.Get(refer, extFileDoc))
      {
        AddExtFile(refer, extFileDoc, extFiles);
      }
    }// CloneExternalReference

    /// <summary>
    /// Starts at the head element so the whole document is searched.
    /// </summary>
    private List<Tuple<string, ExtFileType>> GetExtFilesOfTypes(List<Tuple<string, ExtFileType>> allowedTags, List<string> excludeTags)
    {
      XactDoc doc = new XactDoc();
      GetTopParent(doc);
      List<Tuple<string, ExtFileType>> ret = new List<Tuple<string, ExtFileType>>();
      GetExtFilesOfTypes(allowedTags, excludeTags, ret, doc);
      return ret;
    }

    /// <summary>
    /// Get all the attachchments inside a doc whose tag is matched.
    /// </summary>
    /// <param name="allowedTags">Filter attachments within all ~s by tag</param>
    /// <returns>Attachment file names</returns>
    private static void GetExtFilesOfTypes(List<Tuple<string, ExtFileType>> allowedTags, List<string> excludeTags, List<Tuple<string, ExtFileType>> infoList, XactDoc doc)
    {
      // An excluded tag cuts off its whole subtree. A tag in allowedTags contributes the IDs of
      // its attachment attributes paired with that entry's file type, and children are then
      // visited depth first.
      if (excludeTags.Contains(doc.DocTagName)) { return; }

      var found = allowedTags.FirstOrDefault(item => item.Item1 == doc.DocTagName);
      if (found != null)
      {
        var attributes = doc._ele.GetAttributes(EXT_FILE_PREFIX) as List<AttributePair>;
        foreach (AttributePair pair in attributes)
        {
          infoList.Add(new Tuple<string, ExtFileType>(pair.Value, found.Item2));
        }//foreach
      }//if

      XactDoc nextChildDoc = new XactDoc();
      if (doc.GetFirstChild(nextChildDoc))
      {
        do
        {
          //DFS the children
          GetExtFilesOfTypes(allowedTags, excludeTags, infoList, nextChildDoc);
        }
        while (doc.GetNextChild(nextChildDoc, nextChildDoc));
      }
    }//GetExtFilesOfTypes

    /// <summary>
    /// Deletes the locally stored bytes of every XSS-uploaded entry but keeps the entries; true if
    /// anything was removed.
    /// </summary>
    public bool CleanupXSSUploadedFiles()
    {
      XactDocExtFiles extFiles = ExtFiles;
      if (extFiles == null) { return false; }

      bool changes = false;
      ExtFilesDoc extFilesDoc = extFiles._extFilesDoc;
      ExtFileDoc extFileDoc = new ExtFileDoc();

      bool tempb;
      if (extFilesDoc.GetFirst(extFileDoc))
      {
        do
        {
          if (extFileDoc.IsXSSUploaded)
          {
            var filename = extFileDoc.FileName;
            if (extFiles._extStorage.AttachmentExists(filename))
            {
              extFiles._extStorage.RemoveAttachment(filename);
              changes = true;
            }
          }
          tempb = extFiles._extFilesDoc.GetNext(extFileDoc, extFileDoc);
        }
        while (tempb);
      }
      return changes;
    }// CleanupXSSUploadedFiles

    /// <summary>
    /// Get all the attachments inside this dosument
    /// </summary>
    /// <returns>Attachments</returns>
    [NotNull]
    public List<Tuple<string, string, ExtFileType>> GetAttachmentsNotXSSUploaded(List<Tuple<string, ExtFileType>> tags, List<string> excludeTags)
    {
      // Returns (ID, XSS name, file type) for entries that are referenced from an allowed tag and
      // not XSS-uploaded; empty when there is no table.
      var output = new List<Tuple<string, string, ExtFileType>>();
      if (ExtFiles == null) return output;

      var extFileIDsFound = GetExtFilesOfTypes(tags, excludeTags);

      ExtFilesDoc extFilesDoc = ExtFiles._extFilesDoc;
      ExtFileDoc extFileDoc = new ExtFileDoc();
      if (extFilesDoc.GetFirst(extFileDoc)) //if first found
      {
        bool tempb;
        do
        {
          var found = extFileIDsFound.FirstOrDefault(item => item.Item1 == extFileDoc.ID);
          if (found != null && !extFileDoc.IsXSSUploaded)
          {
            output.Add(Tuple.Create(extFileDoc.ID, extFileDoc.XSSFileName, found.Item2));
          }

          tempb = ExtFiles._extFilesDoc.GetNext(extFileDoc, extFileDoc);
        } while (tempb);
      }

      return output;//failure silent and returns empty map
    }// GetAttachmentsNotXSSUploaded

    [NotNull]
    public List<Tuple<string, string, ExtFileType>> GetAttachmentsXSSUploaded(bool? archived = null)
    {
      // archived null takes every XSS-uploaded entry; true or false keeps only entries whose
      // Archived flag matches.
      var output = new List<Tuple<string, string, ExtFileType>>();
      if (ExtFiles == null) return output;

      ExtFilesDoc extFilesDoc = ExtFiles._extFilesDoc;
      ExtFileDoc extFileDoc = new ExtFileDoc();
      if (extFilesDoc.GetFirst(extFileDoc)) //if first found
      {
        bool tempb;
        do
        {
          if (archived == null || archived.Value == extFileDoc.Archived)
          {
            if (extFileDoc.IsXSSUploaded)
            {
              output.Add(Tuple.Create(extFileDoc.ID, extFileDoc.XSSFileName, extFileDoc.FileTypeEnum));
            }
          }

          tempb = ExtFiles._extFilesDoc.GetNext(extFileDoc, extFileDoc);
        } while (tempb);
      }

      return output;
    }// GetAttachmentsXSSUploaded

    public List<Tuple<string, string, string, ExtFileType>> GetAttachmentsXSSUploadedAndAssignNewXssFileNames(bool onlyNonArchived = false)
    {
      // Gives each selected XSS entry a new GUID name in the table and returns (ID, old name, new
      // name, type) so the caller can copy each file to its new name.
      var output = new List<Tuple<string, string, string, ExtFileType>>();
      if (ExtFiles == null) return output;

      ExtFilesDoc extFilesDoc = ExtFiles._extFilesDoc;
      ExtFileDoc extFileDoc = new ExtFileDoc();
      if (extFilesDoc.GetFirst(extFileDoc)) //if first found
      {
        bool tempb;
        do
        {
          if ((!onlyNonArchived) || (!extFileDoc.Archived))
          {
            if (extFileDoc.IsXSSUploaded)
            {
              var origXssFileName = extFileDoc.XSSFileName;
              extFileDoc.XSSFileName = Guid.NewGuid().ToString();
              output.Add(Tuple.Create(extFileDoc.ID, origXssFileName, extFileDoc.XSSFileName, extFileDoc.FileTypeEnum));
            }
          }

          tempb = ExtFiles._extFilesDoc.GetNext(extFileDoc, extFileDoc);
        } while (tempb);
      }

      return output;
    }// GetAttachmentsXSSUploadedAndAssignNewXssFileNames
 
    [CanBeNull]
    public byte[] GetAttachment([NotNull] string id)
    {
      // Linear scan for the ID; Adjusted bytes are Undone. Null when there is no table, no entry,
      // or no stored bytes (for example after MarkAttachmentXSSUploaded removed them).
      XactDocExtFiles extFiles = ExtFiles;
      if (extFiles != null)
      {
        ExtFileDoc extFileDoc = new ExtFileDoc();

        bool tempb;
        if (extFiles._extFilesDoc.GetFirst(extFileDoc))
        {
          do
          {
            byte[] bArray;
            if ((extFileDoc.ID == id) && (extFiles._extStorage.GetAttachment(extFileDoc.FileName, out bArray)))
            {
              if (extFileDoc.Adjusted)
              {
                bArray = new DoubleZipProvider().Undo(bArray);
              }
              return bArray;
            }
            tempb = extFiles._extFilesDoc.GetNext(extFileDoc, extFileDoc);
          } while (tempb);
        }
      }
      return null;
    }// GetAttachment

    /// <summary>
    /// Stops at the first entry with the ID: it is flagged XSS-uploaded with the new name and type,
    /// and its local bytes are dropped.
    /// </summary>
    public void MarkAttachmentXSSUploaded([NotNull] string id, [NotNull] string uploadedFileName, ExtFileType fileType)
    {
      XactDocExtFiles extFiles = ExtFiles;
      if (extFiles != null)
      {
        ExtFileDoc extFileDoc = new ExtFileDoc();

        bool tempb;
        if (extFiles._extFilesDoc.GetFirst(extFileDoc))
        {
          do
          {
            if (extFileDoc.ID == id)
            {
              extFileDoc.IsXSSUploaded = true;
              extFileDoc.XSSFileName = uploadedFileName;
              extFileDoc.FileTypeEnum = fileType;
              extFiles._extStorage.RemoveAttachment(extFileDoc.FileName);
              return;
            }
            tempb = extFiles._extFilesDoc.GetNext(extFileDoc, extFileDoc);
          } while (tempb);
        }
      }
    }// MarkAttachmentXSSUploaded

    /// <summary>
    /// Removes all xml elements that refers to bad external files.
    /// </summary>
    public bool RemoveLinksToMissingExternals()
    {
      // With no table at all, every element carrying an attachment-ID attribute is removed.
      XactDoc doc = new XactDoc();
      GetTopParent(doc);

      //Remove all element if no storage for attachments whatsoever.
      if (ExtFiles == null)
      {
        return RemoveAllElementsWithExtFileID(doc, null);
      }

      //Make sure 1 for 1 all external files in the extfiles doc have corresponding attachment
      ExtFilesDoc extFilesDoc = ExtFiles._extFilesDoc;
      ExtFileDoc thisFile = new ExtFileDoc();
      ExtFileDoc edf = new ExtFileDoc();
      bool removed = false;
      if (extFilesDoc.GetFirst(thisFile))
      {
        bool tempb;
        do
        {
          // The next entry is fetched before the current one is handled, because removing elements
          // releases references and can delete the current entry from the table.
          tempb = ExtFiles._extFilesDoc.GetNext(thisFile, edf);
          var filename = thisFile.FileName;
          // Only entries that are missing stored bytes, are not archived and are not XSS-uploaded
          // count as broken.
          if ((!ExtFiles._extStorage.AttachmentExists(filename)) && (!thisFile.Archived) && (!thisFile.IsXSSUploaded))
          {
            RemoveAllElementsWithExtFileID(doc, thisFile.ID);
            removed = true;
          }
          thisFile.CloneReferenceFrom(edf);
        } while (tempb);
      }
      return removed;
    }// RemoveLinksToMissingExternals()

    private static bool RemoveAllElementsWithExtFileID([NotNull] XactDoc doc, string fileID)
    {
      // An element holding the ID (or any attachment ID when fileID is null) is removed with its
      // subtree, and its children are not searched. The root has no parent, so it is reported as
      // found but stays.
      var attributes = doc._ele.GetAttributes(EXT_FILE_PREFIX) as List<AttributePair>;
      foreach (AttributePair pair in attributes)
      {
        if ((pair.Value == fileID) || (fileID == null))
        {
          XactDoc parent = new XactDoc();
          if (doc.GetParent(parent))
          {
            parent.RemoveChild(doc);
          }
          return true;
        }
      }

      XactDoc child1 = new XactDoc();
      XactDoc child2 = new XactDoc();
      bool removedFound = false;
      if (doc.GetFirstChild(child1))
      {
        bool tempb;
        do
        {
          // The next sibling is fetched before recursing, since the recursion may remove child1.
          tempb = doc.GetNextChild(child1, child2);

          if (RemoveAllElementsWithExtFileID(child1, fileID))
          {
            removedFound = true;
          }
          if (tempb)
            child1.CloneReferenceFrom(child2);
        }
        while (tempb);
      }

      return removedFound;
    }// RemoveAllElementsWithExtFileID

    /// <summary>
    /// Runs before a non-DoubleZip save: each Adjusted attachment is Undone and stored again as
    /// plain bytes, and the flag is cleared so nothing is undone twice.
    /// </summary>
    private void ReadjustXML()
    {
      XactDocExtFiles extFiles = ExtFiles;
      if (extFiles != null)
      {
        ExtFileDoc extFileDoc = new ExtFileDoc();
        if (extFiles._extFilesDoc.GetFirst(extFileDoc))
        {
          do
          {
            if (extFileDoc.Adjusted)
            {
              extFileDoc.Adjusted = false;

              string filename = extFileDoc.FileName;
              byte[] bArray;
              if (extFiles._extStorage.GetAttachment(filename, out bArray))
              {
                //We don't want to adjust a file twice
                bArray = new DoubleZipProvider().Undo(bArray);
                extFiles._extStorage.RemoveAttachment(filename);
                extFiles._extStorage.AddAttachment(filename, bArray);
              }
            }
          } while (extFiles._extFilesDoc.GetNext(extFileDoc, extFileDoc));
        }
      }

    }// ReadjustXML()

    #endregion private methods

    #region overridable properties
    protected virtual string TypeName { get { return ""; } }//used for serialization

    /// <summary>
    /// The tag a derived type lives under; ResetDoc and the tag-matching helpers read it from the
    /// instance passed to them.
    /// </summary>
    protected virtual XMLTag EleTag
    {
      get
      {
        return XactDoc.ELE_XACTDOC;
      }
    }// EleTag
    #endregion protected overridables

    #region public overridable properties
    public string LastErrorMsg
    {
      // Never null; a missing message reads as "".
      get
      {
        return _lastErrorMsg == null ? string.Empty : _lastErrorMsg;
      }
      set
      {
        _lastErrorMsg = value;
      }
    }// LastError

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
    }// LastError

    /// <summary>
    /// Stored on the document; the setter also switches any attachment storage to the same mode.
    /// </summary>
    public bool DoubleZip
    {
      get
      {
        return _doc.DoubleZip;
      }
      set
      {
        _doc.DoubleZip = value;
        XactDocExtFiles extFiles = ExtFiles;
        if (extFiles != null)
        {
          extFiles._extStorage.DoubleZip = value;
        }
      }
    }// DoubleZip
    #endregion public virtual methods

    #region cleanup
    /// <summary>
    /// Called whenever this instance is about to view a different element or document.
    /// </summary>
    private void CleanupCache()
    {
      DestroySubElements();
      _convertedTagsList = null;
    }// CleanupCache

    /// <summary>
    /// Hook for derived classes to drop cached child views.
    /// </summary>
    protected virtual void DestroySubElements() { }
    #endregion cleanup

    #region virtual overridables
    /// <summary>
    /// Loading runs first; conversion runs only if Loading accepts and doConversion is set.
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
      if (doConversion && !TestConvert())
      {
        return false;
      }
      return true;
    }// PostLoad


    /// <summary>
    /// Sets the XactDocErrorType to either Exception for an unexpected exception...or ConversionError
    /// if the conversion failed in a subclass without setting the LastErrorType
    /// </summary>
    /// <returns>True of the convert succeeded; otherwise false.</returns>
    protected bool TestConvert()
    {
      // Returns true at once when conversion is blocked. A false CheckConvert that left no error
      // becomes ConversionError, and an exception from the callback or CheckConvert becomes an
      // Exception error.
      if (BlockConversion) return true;
      bool converted;

      try
      {
        if (_preConvertCheckFunction != null) { _preConvertCheckFunction(this); }
        converted = CheckConvert();
        if (!converted && (_lastErrorType == XactDocErrorType.None))
        {
          _lastErrorType = XactDocErrorType.ConversionError;
          _lastErrorMsg = "Could not update XML version";
        }
      }
      catch (Exception e)
      {
        _lastErrorType = XactDocErrorType.Exception;
        _lastErrorMsg = e.Message;
        converted = false;
      }
      return converted;
    }// TestConvert()

    /// <summary>
    /// Override point for derived documents to upgrade older XML.
    /// </summary>
    protected virtual bool CheckConvert()
    {
      return true;
    }// CheckConvert
    #endregion

    #region Orphaned external file storage functions needed for project integrity
    public void RemoveOrphanedExtFiles(bool removeArchived = false)
    {
      // Removes table entries that no attribute in the document references; archived ones go only
      // when removeArchived is set.
      if (ExtFiles == null || ExtFiles._extFilesDoc == null) 
        return;

      // Last line of defense against orphaned external file storage data being left in everstore
      foreach (var extFileDocId in SearchForOrphanedExtFiles(false, removeArchived))
      {
        ExtFileDoc extFileDoc = new ExtFileDoc();
        if (ExtFiles._extFilesDoc.Get(extFileDocId, extFileDoc))
        {
          ExtFiles._extFilesDoc.Remove(extFileDoc, string.Empty);
        }
      }
    }//RemoveOrphanedExtFiles


    /// <summary>
    /// Searches for orphaned ExtFiles in Project and throws error if it finds any.
    /// </summary>
    public List<string> SearchForOrphanedExtFiles(bool throwException = true, bool includeArchived = false)
    {
      // Collects every attachment ID referenced anywhere in the document, then lists table entries
      // outside that set, skipping archived ones unless includeArchived is set. With
      // throwException, any hit throws instead of returning.
      var extFilesIDsMissing = new List<string>();

      if (ExtFiles == null) return extFilesIDsMissing;

      SysDictionary<string> extFilesIDsUsed = new SysDictionary<string>();
      XactDoc doc = new XactDoc();
      GetTopParent(doc);
      SearchForOrphanedExtFiles(extFilesIDsUsed, doc);

      //Search ExtFiles for IDs that were not found in project doc
      ExtFileDoc efd = new ExtFileDoc();
      if (ExtFiles._extFilesDoc.GetFirst(efd))
      {
        do
        {
          if (!extFilesIDsUsed.Contains(efd.ID))
          {
            if (includeArchived || !efd.Archived)
            {
              extFilesIDsMissing.Add(efd.ID);
            }
          }
        }
        while (ExtFiles._extFilesDoc.GetNext(efd, efd));
      }
      if (throwException && extFilesIDsMissing.Count > 0)
      {
        throw new System.Exception("Found unreferenced external file(s) " + string.Join(", ", extFilesIDsMissing) + ".  This shouldn't happen.  This error indicates a coding flaw and should not be ignored.");
      }
      return extFilesIDsMissing;
    }//SearchForOrphanedExtFiles

    /// <summary>
    /// Depth-first walk that records each attachment ID once.
    /// </summary>
    private static void SearchForOrphanedExtFiles([NotNull] SysDictionary<string> extFilesUsed, [NotNull] XactDoc doc)
    {
      var attributes = doc._ele.GetAttributes(EXT_FILE_PREFIX) as List<AttributePair>;
      foreach (AttributePair pair in attributes)
      {
        extFilesUsed.AddIfNotExists(pair.Value);
      }

      //Recurse children
      XactDoc child = new XactDoc();
      if (doc.GetFirstChild(child))
      {
        do
        {
          SearchForOrphanedExtFiles(extFilesUsed, child);
        }
        while (doc.GetNextChild(child, child));
      }
    }//SearchForOrphanedExtFiles
    #endregion Orphaned external file storage functions needed for project integrity

    #region Serializable
    /// <summary>
    /// Serializes the current xactdoc do a byte array
    /// </summary>
    /// <returns>A serialized representation of the document</returns>
    public virtual byte[] Serialize()
    {
      // Compressed save, so attachments are included; child views throw in SavePrereq.
      byte[] bytes;
      Save(out bytes, true);
      return bytes;
    } // Serialize

    /// <summary>
    /// Creates a deserialized instance of an xactdoc
    /// </summary>
    /// <param name="buffer">byte array containing a serialized .ESX</param>
    /// <returns>An xactdoc made up to contain whatever sort of serialized information is in the byte stream</returns>
    public virtual bool Deserialize(byte[] buffer)
    {

      // Null input returns false; otherwise the buffer is loaded as a zip with conversion.
      if (buffer != null)
      {
        if (Load(buffer, true))
        {
          return true;
        }
      }
      return false;
    }// Deserialize
    #endregion

  #region static classes

  /// <summary>
  /// Enumerates the children of one view, all of them or only those with _tag, by handing out
  /// XactDocEnumerator instances.
  /// </summary>
  [Serializable()]
  protected class XactDocEnumerable<T> : IEnumerable<T>, System.Collections.IEnumerable
    where T : XactDoc, new()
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

    #region IEnumerable<T> Members

    IEnumerator<T> IEnumerable<T>.GetEnumerator()
    {
      if (_tag == null)
        return new XactDocEnumerator<T>(_xactdoc);
      return new XactDocEnumerator<T>(_xactdoc, _tag.Value);
    }

    #endregion

    #region IEnumerable Members

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
      if (_tag == null)
        return new XactDocEnumerator<T>(_xactdoc);
      return new XactDocEnumerator<T>(_xactdoc, _tag.Value);
    }

    #endregion
  }

  /// <summary>Enumerates the children of an XactDoc. Doesn't work with non-sealed derived classes.</summary>
  /// <typeparam name="T">T should be a sealed class derived from XactDoc</typeparam>	
  [Serializable()]
  protected sealed class XactDocEnumerator<T> : IEnumerator<T>
    where T : XactDoc, new()
  {
    /// <summary>
    /// Each step creates a new T through the compiled constructor instead of advancing one
    /// instance, so items already yielded keep viewing their own elements.
    /// </summary>
    private readonly XactDoc _xactdoc;
    private T _current;
    private readonly XMLTag? _tag;
    /// <summary>
    /// Compiled once per closed type T, since static fields of a generic class are per closed type.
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

    #region IEnumerator<T> Members

    public void Dispose()
    {
      //do nothing
    } //nothing done on disposed

    /// <summary>
    /// The first call (or the first after Reset) starts at the first child, later calls move to the
    /// current item's next sibling, filtered by _tag when set.
    /// </summary>
    public bool MoveNext()
    {
      if (_current == null)
      {
        _current = _creator();
        if (_tag == null)
          return _xactdoc.GetFirstChild(_current);
        return _xactdoc.GetFirstChildCheckTag(_current, (XMLTag)_tag);
      }
      else
      {
        T next = _current;
        _current = _creator();
        if (_tag == null)
          return _xactdoc.GetNextChild(next, _current);
        return _xactdoc.GetNextChildCheckTag(next, _current, (XMLTag)_tag);
      }
    }

    public void Reset()
    {
      _current = default(T);
    }

    T IEnumerator<T>.Current
    {
      get
      {
        return _current;
      }
    }

    #endregion

    #region IEnumerator Members

    public object Current
    {
      get { return _current; }
    }

    #endregion

  }// XactDocEnumerator

  /// <summary>IList class for XactDoc.</summary>
  /// <typeparam name="TInterface">TInterface denotes the interface, and should be derived
  /// from IEnumerable.</typeparam>
  /// <typeparam name="TImplementation">TImplementation should be a sealed class derived from XactDoc
  /// and derived from TInterface</typeparam>
  [Serializable()]
  protected class XactDocList<TInterface, TImplementation> : IList<TInterface>, ICollection<TInterface>, IEnumerable<TInterface>
    where TImplementation : XactDoc, TInterface, new()
  {
    /// <summary>
    /// List view over all children of _xactdoc regardless of tag; indexes count every child.
    /// </summary>
    private readonly XactDoc _xactdoc;

    public XactDocList(XactDoc xactdoc)
    {
      _xactdoc = xactdoc;
    }

    private XactDocEnumerable<TImplementation> AsImplementation()
    {
      return new XactDocEnumerable<TImplementation>(_xactdoc);
    }

    #region IEnumerable<TInterface> Members
    public IEnumerator<TInterface> GetEnumerator()
    {
      return new XactDocEnumerator<TImplementation>(_xactdoc);
    }
    #endregion

    #region IEnumerable Members
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
      return new XactDocEnumerator<TImplementation>(_xactdoc);
    }

    #endregion

    #region IList<TInterface> Members
    /// <summary>
    /// AppendChild requires the item to come from another document, and afterwards the item (unless
    /// it was copied) views the inserted child.
    /// </summary>
    public void Add(TInterface item)
    {
      _xactdoc.AppendChild(EnsureXactDoc(item));
    }

    /// <summary>
    /// Removing through RemoveAllChildren releases attachment references.
    /// </summary>
    public void Clear()
    {
      _xactdoc.RemoveAllChildren();
    }

    /// <summary>
    /// Membership is element identity, not equal content.
    /// </summary>
    public bool Contains(TInterface item)
    {
      TImplementation tempXactDoc = EnsureXactDoc(item);
      foreach (TImplementation xactDoc in AsImplementation())
      {
        if (xactDoc.Element == tempXactDoc.Element)
          return true;
      }
      return false;
    }

    /// <summary>
    /// Writes from arrayIndex on with no bounds check beyond the array's own.
    /// </summary>
    public void CopyTo(TInterface[] array, int arrayIndex)
    {
      int i = arrayIndex;
      foreach (TInterface child in this)
      {
        array[i] = child;
        i++;
      }
    }

    /// <summary>
    /// Any exception from RemoveChild, such as an item from another document, is reported as false.
    /// </summary>
    public bool Remove(TInterface item)
    {
      try
      {
        _xactdoc.RemoveChild(EnsureXactDoc(item));
      }
      catch
      {
        return false;//doesn't exist
      }
      return true;
    }
    #endregion

    #region ICollection<TInterface> Members

    public int Count
    {
      get
      {
        return _xactdoc.GetChildCount();
      }
    }

    public bool IsReadOnly
    {
      get { return false; }
    }

    #endregion

    #region IList<TInterface> Members

    public int IndexOf(TInterface item)
    {
      if (item == null) return -1;
      TImplementation tempXactDoc = EnsureXactDoc(item);
      int i = 0;
      foreach (TImplementation xactDoc in AsImplementation())
      {
        if (xactDoc.Element == tempXactDoc.Element) return i;
        i++;
      }
      return -1;
    }

    /// <summary>
    /// index == Count appends; smaller values insert before the child currently at that index;
    /// larger ones throw.
    /// </summary>
    public void Insert(int index, TInterface item)
    {
      var elementNum = Count;
      if (index > elementNum) throw new ArgumentOutOfRangeException("index");
      if (index == elementNum) { _xactdoc.AppendChild(EnsureXactDoc(item)); }
      else
      {
        TImplementation doc = new TImplementation();
        _xactdoc.GetNthChild(index, doc);
        _xactdoc.AddChildBefore(doc, EnsureXactDoc(item));
      }
    }

    public void RemoveAt(int index)
    {
      if (index >= Count) throw new ArgumentOutOfRangeException("index");
      TImplementation doc = new TImplementation();
      _xactdoc.GetNthChild(index, doc);
      _xactdoc.RemoveChild(doc);
    }

    /// <summary>
    /// The getter returns a fresh view per call; the setter replaces that child's content with a
    /// copy of value through Assign.
    /// </summary>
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
    #endregion
  }// XactDocList

  /// <summary>IList class for XactDoc with tag check.</summary>
  /// <typeparam name="TInterface">TInterface denotes the interface, and should be derived
  /// from IEnumerable.</typeparam>
  /// <typeparam name="TImplementation">TImplementation should be a sealed class derived from XactDoc
  /// and derived from TInterface</typeparam>

  [Serializable()]
  protected class XactDocListWithCheckTag<TInterface, TImplementation> : IList<TInterface>, ICollection<TInterface>, IEnumerable<TInterface>
    where TImplementation : XactDoc, TInterface, new()
  {
    /// <summary>
    /// The child tag comes from the head element a fresh TImplementation creates, so only children
    /// with that tag are listed, counted, indexed or cleared; other children are left untouched.
    /// </summary>
    private readonly XactDoc _xactdoc; //The parent xact doc that owns this lit of children
    private readonly XMLTag _childTag; //The DOC_TAG that represents the the child node

    public XactDocListWithCheckTag(XactDoc xactdoc)
    {
      _xactdoc = xactdoc;
      _childTag = new TImplementation().DocTag;
    }

    private XactDocEnumerable<TImplementation> AsImplementation()
    {
      return new XactDocEnumerable<TImplementation>(_xactdoc, _childTag);
    }

    #region IEnumerable<TInterface> Members

    public IEnumerator<TInterface> GetEnumerator()
    {
      return new XactDocEnumerator<TImplementation>(_xactdoc, _childTag);
    }

    #endregion

    #region IEnumerable Members

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
      return new XactDocEnumerator<TImplementation>(_xactdoc, _childTag);
    }

    #endregion

    #region IList<TInterface> Members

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
      TImplementation tempXactDoc = EnsureXactDoc(item);
      foreach (TImplementation xactDoc in AsImplementation())
      {
        if (xactDoc.Element == tempXactDoc.Element)
          return true;
      }
      return false;
    }

    public void CopyTo(TInterface[] array, int arrayIndex)
    {
      int i = arrayIndex;
      foreach (TInterface child in this)
      {
        array[i] = child;
        i++;
      }
    }

    /// <summary>
    /// Membership is checked first so the result reflects it; an item from another document makes
    /// RemoveChild throw here rather than returning false.
    /// </summary>
    public bool Remove(TInterface item)
    {
      bool exists = Contains(item);

      _xactdoc.RemoveChild(EnsureXactDoc(item));
      return exists;
    }

    #endregion

    #region ICollection<TInterface> Members

    public int Count
    {
      get
      {
        return _xactdoc.GetChildCountCheckTag(_childTag);
      }
    }

    public bool IsReadOnly
    {
      get { return false; }
    }

    #endregion

    #region IList<TInterface> Members

    public int IndexOf(TInterface item)
    {
      if (item == null) return -1;
      TImplementation tempXactDoc = EnsureXactDoc(item);
      int i = 0;
      foreach (TImplementation xactDoc in AsImplementation())
      {
        if (xactDoc.Element == tempXactDoc.Element) return i;
        i++;
      }
      return -1;
    }

    /// <summary>
    /// index counts only children with the tag; index == Count appends after all children.
    /// </summary>
    public void Insert(int index, TInterface item)
    {
      var elementNum = Count;
      if (index > elementNum) throw new ArgumentOutOfRangeException("index");

      if (index == elementNum) { _xactdoc.AppendChild(EnsureXactDoc(item)); }
      else
      {
        TImplementation doc = new TImplementation();
        _xactdoc.GetNthChildCheckTag(index, doc, _childTag);
        _xactdoc.AddChildBefore(doc, EnsureXactDoc(item));
      }
    }

    public void RemoveAt(int index)
    {
      if (index >= Count) throw new ArgumentOutOfRangeException("index");
      TImplementation doc = new TImplementation();
      _xactdoc.GetNthChildCheckTag(index, doc, _childTag);
      _xactdoc.RemoveChild(doc);
    }

    public TInterface this[int index]
    {
      get
      {
        TImplementation doc = new TImplementation();
        if (!_xactdoc.GetNthChildCheckTag(index, doc, _childTag))
          throw new ArgumentOutOfRangeException("index");
        return doc;
      }
      set
      {
        TImplementation doc = new TImplementation();
        if (!_xactdoc.GetNthChildCheckTag(index, doc, _childTag))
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
    #endregion
  }// XactDocListWithCheckTag
    
    /// <summary>
    /// Lets one XactDoc type point to a different underlying type of the XactDoc like an ExtFileRef
    /// Only supports GetXssFile, GetXssImage and SetXssFile.
    /// </summary>
    protected class ExtFileReferenceProxy : IExtFileReference
    {
        /// <summary>
        /// Stateless adapter: every property call goes back to _doc and _tag, so it always reflects
        /// the current attachment entry.
        /// </summary>
        readonly XactDoc _doc;
        readonly XMLTag _tag;
        readonly string _extension;
        readonly ExtFileType _fileType;
        readonly Func<string> _getNextId;
        readonly CreateAttachmentOptions _createOptions;

        public ExtFileReferenceProxy(XactDoc doc, XMLTag tag, string extension, ExtFileType fileType, Func<string> getNextId = null, CreateAttachmentOptions createOptions = null)
        {
            _doc = doc;
            _tag = tag;
            _extension = extension;
            _fileType = fileType;
            _getNextId = getNextId;
            _createOptions = createOptions;
        }

        public static ExtFileReferenceProxy CreateImageProxy(XactDoc doc, XMLTag tag, Func<string> getNextId = null, CreateAttachmentOptions createOptions = null)
        {
            return new ExtFileReferenceProxy(doc, tag, "JPG", ExtFileType.Image, getNextId, createOptions);
        }

        public string XssFileName
        {
            get
            {
                // Without create options, CreateAttachmentOptions.None is used for the lookup.
                return _doc.GetXssFile(_tag, _createOptions ?? CreateAttachmentOptions.None, _fileType, _getNextId);
            }
            set
            {
                // Setting an empty name when no entry exists is ignored, so no entry is created
                // just to hold nothing.
                if (!string.IsNullOrEmpty(value) || ExternalReferenceCreated()) { _doc.SetXssFile(_tag, value, _extension, _fileType, _getNextId); }
            }
        }

        public bool IsArchived
        {
            // Reads false when no entry exists; setting false then does nothing, while setting
            // true creates the entry first.
            get { return ExternalReferenceCreated() && ExternalReference.Archived; }
            set { if (value || ExternalReferenceCreated()) ExternalReference.Archived = value; }
        }

        public bool DoNotDataTransfer
        {
            get { return ExternalReferenceCreated() && ExternalReference.DoNotDataTransfer; }
            set { if (value || ExternalReferenceCreated()) ExternalReference.DoNotDataTransfer = value; }
        }

        public bool SkipCollection
        {
            get { return ExternalReferenceCreated() && ExternalReference.SkipCollection; }
            set { if (value || ExternalReferenceCreated()) ExternalReference.SkipCollection = value; }
        }

        public string LegacyID
        {
            // Null when no entry exists; setting a value goes through ChangeExternalFileID, which
            // creates the entry if needed and then renames it.
            get { return ExternalReferenceCreated() ? ExternalReference.ID : null; }
            set
            {
                if (!string.IsNullOrEmpty(value) || ExternalReferenceCreated())
                {
                    _doc.ChangeExternalFileID(_tag, _extension, _fileType, value);
                }
            }
        }

        private ExtFileDoc ExternalReference
        {
            // Creates an entry on access, so only call it after deciding one is needed.
            get { return _doc.GetExtFileReferenceCreateIfNeeded(_tag, _extension, _fileType); }
        }

        private bool ExternalReferenceCreated()
        {
            return _doc.GetExistingExternalFile(_tag) != null;
        }
    }
    #endregion
  }// XactDoc
}// Core.Sys.XactDocs
