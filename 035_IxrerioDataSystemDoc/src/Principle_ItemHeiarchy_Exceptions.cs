/*
 * Models the item hierarchy exception document as a tree of typed XML elements. A root
 * IHExceptionsDoc holds image hides, header hides, new headers and change headers, and the two
 * header kinds hold item additions; change headers can also hold item hides. Each element keeps
 * its key in Value, usually two parts joined by '|', and lookups match on the trimmed key plus the
 * element type. Children are read back as generic nodes, GetCorrectType rebuilds the matching
 * subclass from the tag, and Attach checks the parent's allowed type flags before inserting a
 * child at its Value position. The root is saved to and loaded from a zip entry named after its
 * tag.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;
using Core.Data;

namespace Ixrerio.Data.SystemDoc
{
    #region IHExceptionBaseDoc

    public class IHExceptionBaseDoc : XactDoc
    {
        /// <summary>
        /// Joins the two parts of each composite key, such as parent and header, or category and
        /// selection. The split properties below expect exactly one separator in a Value.
        /// </summary>
        public const char ELEMENT_SEPERATOR = '|';

        public IHExceptionBaseDoc() : base() { }
        public IHExceptionBaseDoc(XMLTag tag) : base(tag) { }
        public IHExceptionBaseDoc(IHExceptionBaseDoc peer) : base(peer) { }
        public IHExceptionBaseDoc(XactDoc parent, XMLTag tag) : base(parent, tag) { }

        /// <summary>
        /// The element's key text. Lookups, sorted insertion and the Parent, Code, Cat and Sel
        /// splits all read it.
        /// </summary>
        public String Value
        {
            get
            {
                return EleValue;
            }
            set
            {
                EleValue = value;
            }
        }

        #region Virtuals

        /// <summary>
        /// Type flag of this element, overridden by each concrete class. Both the base class and
        /// the root report None.
        /// </summary>
        public virtual IHExceptionDocTypes MyType
        {
            get
            {
                return IHExceptionDocTypes.None;
            }
        }

        /// <summary>
        /// Flags for the child types this element accepts, as read by CanAttach. The base class
        /// accepts none.
        /// </summary>
        public virtual IHExceptionDocTypes AttachableTypes
        {
            get
            {
                return IHExceptionDocTypes.None;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Returns the first direct child whose trimmed Value equals the trimmed value and whose
        /// rebuilt type equals type. A child with a matching key but another type is skipped, so
        /// the same text can exist once per type. On a false result, theChild may still hold the
        /// last same-key child of a different type, so callers must go by the bool. value must not
        /// be null, because Trim is called on it.
        /// </summary>
        public bool FindChildByType(String value, IHExceptionDocTypes type, out IHExceptionBaseDoc theChild)
        {
            theChild = null;
            // The same object is passed as both current and next to GetNextChild, so it serves as
            // the moving cursor for the loop.
            IHExceptionBaseDoc child = new IHExceptionBaseDoc();
            if(GetFirstChild(child))
            {
                do
                {
                    if (child.Value.Trim() == value.Trim())
                    {
                        // A child with an unrecognised tag makes GetCorrectType throw
                        // InvalidCastException, which ends the search.
                        theChild = GetCorrectType(child);
                        if (theChild.MyType == type)
                            return true;
                    }
                }
                while(GetNextChild(child, child));
            }
            return false;
        }

        /// <summary>
        /// Inserts newDoc before the first child whose Value sorts after it. For example, with
        /// children "A|1" and "C|1", the value "B|1" goes between them. An equal value goes after
        /// the existing ones, and a parent with no children or no larger child gets newDoc
        /// appended. No type check is made, and the result is always true.
        /// </summary>
        public bool AttachIgnoreStructure(IHExceptionBaseDoc newDoc)
        {
            String childValue = newDoc.Value;
            IHExceptionBaseDoc child = new IHExceptionBaseDoc();
            if(GetFirstChild(child))
            {
                do
                {
                    if (child.Value.CompareTo(childValue) > 0)
                    {
                        // attach sorted
                        AddChildBefore(child, newDoc);
                        return true;
                    }
                }
                while(GetNextChild(child, child));
            }
            // can't find proper child, so append
            AppendChild(newDoc);
            return true;
        }

        /// <summary>
        /// On false, theChild is a new blank base document rather than null.
        /// </summary>
        public bool GetFirst(out IHExceptionBaseDoc theChild)
        {
            theChild = new IHExceptionBaseDoc();
            IHExceptionBaseDoc child = new IHExceptionBaseDoc();
            if (GetFirstChild(child))
            {
                theChild = GetCorrectType(child);
                return true;
            }
            return false;
        }

        /// <summary>
        /// As with GetFirst, next is never null. A found sibling comes back rebuilt as its typed
        /// subclass.
        /// </summary>
        public bool GetNext(IHExceptionBaseDoc current, out IHExceptionBaseDoc next)
        {
            next = new IHExceptionBaseDoc();
            if (GetNextChild(current, next))
            {
                next = GetCorrectType(next);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Refuses a child whose type flags are not all allowed here, and otherwise inserts it at
        /// its sorted position. The Add methods in this file ignore the result.
        /// </summary>
        public bool Attach(IHExceptionBaseDoc newDoc)
        {
            if(!CanAttach(newDoc))
                return false;
            return AttachIgnoreStructure(newDoc);
        }
        
        /// <summary>
        /// Passes only when every flag in the candidate's type is also in AttachableTypes. A change
        /// header (ItemAddition | ItemHide) accepts an item hide, while a new header (ItemAddition
        /// only) rejects one.
        /// </summary>
        public virtual bool CanAttach(IHExceptionBaseDoc newDoc)
        {
            IHExceptionDocTypes newType = newDoc.MyType;
            IHExceptionDocTypes myTypes = AttachableTypes;
            IHExceptionDocTypes theResult = myTypes & newType;
            if (theResult == newType)
                return true;
            return false;
        }

        /// <summary>
        /// Applies the same flag test to a bare type value, with no document instance needed.
        /// </summary>
        public virtual bool CanAttach(IHExceptionDocTypes docType)
        {
            IHExceptionDocTypes myTypes = AttachableTypes;
            IHExceptionDocTypes theResult = myTypes & docType;
            if (theResult == docType)
                return true;
            return false;
        }

        public void Remove(IHExceptionBaseDoc oldDoc)
        {
            RemoveChild(oldDoc, null);
        }

        public void RemoveAll()
        {
            RemoveAllChildren();
        }

        /// <summary>
        /// Creates a fresh instance of the subclass whose TAG_NAME equals the element's tag,
        /// checking the tags in turn, and calls CloneReferenceFrom on it with the original before
        /// returning it. Any other tag throws InvalidCastException with the tag name in the
        /// message.
        /// </summary>
        public IHExceptionBaseDoc GetCorrectType(IHExceptionBaseDoc theDoc)
        {
            IHExceptionBaseDoc output;
            XMLTag type = theDoc.DocTag;
            if (type == IHExceptionsDoc.TAG_NAME)
                output = new IHExceptionsDoc();
            else if (type == IHImageHideDoc.TAG_NAME)
                output = new IHImageHideDoc();
            else if (type == IHHeaderHideDoc.TAG_NAME)
                output = new IHHeaderHideDoc();
            else if (type == IHNewHeaderDoc.TAG_NAME)
                output = new IHNewHeaderDoc();
            else if (type == IHChangeHeaderDoc.TAG_NAME)
                output = new IHChangeHeaderDoc();
            else if (type == IHItemHideDoc.TAG_NAME)
                output = new IHItemHideDoc();
            else if (type == IHItemAdditionDoc.TAG_NAME)
                output = new IHItemAdditionDoc();
            else
                throw new InvalidCastException("Item MyType is not valid item hierarchy exception document MyType: " + theDoc.DocTagName);

            output.CloneReferenceFrom(theDoc);
            return output;
        }

        #endregion
    }

    #endregion

    #region IHExceptionsDoc : IHExceptionBaseDoc

    /// <summary>
    /// Root element. Its Add and Remove methods build each key from two parts, and adding keeps at
    /// most one element per key and type.
    /// </summary>
    public class IHExceptionsDoc : IHExceptionBaseDoc
    {
        /// <summary>
        /// The four kinds of direct child the root accepts. Item additions and item hides can only
        /// go under a header.
        /// </summary>
        private const IHExceptionDocTypes ATTACHABLE_TYPES =
            IHExceptionDocTypes.ImageHide
            | IHExceptionDocTypes.HeaderHide
            | IHExceptionDocTypes.NewHeader
            | IHExceptionDocTypes.ChangeHeader;
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("IHEXCEPTIONS");
        /// <summary>
        /// Attribute read and written through DateSaved. SaveDoc and LoadDoc here do not set it, so
        /// it holds whatever a caller wrote.
        /// </summary>
        internal static readonly XMLTag ATTR_DATE_SAVED = XMLTagStrings.GetTag("dateSaved");

        public IHExceptionsDoc() : base(TAG_NAME)
        {
            // The root carries a fixed Value instead of a key.
            Value = "IHEXCEPTIONS";
        }

        #region Properties

        public override IHExceptionDocTypes MyType
        {
            get
            {
                return IHExceptionDocTypes.None;
            }
        }

        public String DateSaved
        {
            get
            {
                return ReadString(ATTR_DATE_SAVED);
            }
            set
            {
                Write(ATTR_DATE_SAVED, value);
            }
        }

        public override IHExceptionDocTypes AttachableTypes
        {
            get
            {
                return ATTACHABLE_TYPES;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Writes only when the filename ends with ".zip", compared case-sensitively. The document
        /// is serialised to bytes and stored as a single zip entry named after its tag. Any other
        /// name returns false and writes nothing.
        /// </summary>
        public bool SaveDoc(String filename)
        {
            byte[] output;
            if (filename.EndsWith(".zip"))
            {
                if (!Save(out output, true))
                    return false;
                XactZip zip = new XactZip();
                zip.AddFile(DocTagName, output);
                return zip.SaveToFile(filename, false);
            }
            return false;
        }

        /// <summary>
        /// Returns false unless the file exists, opens as a zip, contains an entry named after this
        /// document's tag and yields a non-null buffer. Only then are the entry's bytes parsed into
        /// this document. Load's error text is not kept.
        /// </summary>
        public bool LoadDoc(String filename)
        {
            XactZip theZip;
            String error;
            if (File.Exists(filename))
            {
                theZip = new XactZip();
                if (theZip.Load(filename, out error))
                {
                    String reportTag = this.DocTagName;
                    if (theZip.ContainsFile(reportTag))
                    {
                        byte[] docbuffer = theZip.ReadFile(reportTag);
                        if (docbuffer != null)
                        {
                            return Load(docbuffer, true);
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Walks the root's direct children from the first one, rebuilds each as its typed subclass
        /// and keeps only image hides. A root with no children gives an empty list, and a child
        /// with an unknown tag throws.
        /// </summary>
        public List<IHImageHideDoc> GetImageHideDocs()
        {
            List<IHImageHideDoc> theList = new List<IHImageHideDoc>();
            XactDoc child = new XactDoc();
            if(GetFirstChild(child))
            {
                // The generic first child is wrapped as a base document so that GetCorrectType can
                // rebuild it. The loop then steps from each typed child to the next sibling
                // through GetNext.
                IHExceptionBaseDoc child2 = new IHExceptionBaseDoc();
                child2.CloneReferenceFrom(child);
                child2 = GetCorrectType(child2);
                if (child2.MyType == IHExceptionDocTypes.ImageHide)
                    theList.Add((IHImageHideDoc)child2);
                while(child2.GetNext(child2, out child2))
                {
                    if (child2.MyType == IHExceptionDocTypes.ImageHide)
                        theList.Add((IHImageHideDoc)child2);
                }
            }
            return theList;
        }

        /// <summary>
        /// Same walk as GetImageHideDocs, keeping only header hides.
        /// </summary>
        public List<IHHeaderHideDoc> GetHeaderHideDocs()
        {
            List<IHHeaderHideDoc> theList = new List<IHHeaderHideDoc>();
            XactDoc child = new XactDoc();
            if (GetFirstChild(child))
            {
                IHExceptionBaseDoc child2 = new IHExceptionBaseDoc();
                child2.CloneReferenceFrom(child);
                child2 = GetCorrectType(child2);
                if (child2.MyType == IHExceptionDocTypes.HeaderHide)
                    theList.Add((IHHeaderHideDoc)child2);
                while (child2.GetNext(child2, out child2))
                {
                    if (child2.MyType == IHExceptionDocTypes.HeaderHide)
                        theList.Add((IHHeaderHideDoc)child2);
                }
            }
            return theList;
        }

        /// <summary>
        /// Same walk as GetImageHideDocs, keeping only new headers.
        /// </summary>
        public List<IHNewHeaderDoc> GetNewHeaderDocs()
        {
            List<IHNewHeaderDoc> theList = new List<IHNewHeaderDoc>();
            XactDoc child = new XactDoc();
            if (GetFirstChild(child))
            {
                IHExceptionBaseDoc child2 = new IHExceptionBaseDoc();
                child2.CloneReferenceFrom(child);
                child2 = GetCorrectType(child2);
                if (child2.MyType == IHExceptionDocTypes.NewHeader)
                    theList.Add((IHNewHeaderDoc)child2);
                while (child2.GetNext(child2, out child2))
                {
                    if (child2.MyType == IHExceptionDocTypes.NewHeader)
                        theList.Add((IHNewHeaderDoc)child2);
                }
            }
            return theList;
        }

        /// <summary>
        /// Same walk as GetImageHideDocs, keeping only change headers.
        /// </summary>
        public List<IHChangeHeaderDoc> GetChangeHeaderDocs()
        {
            List<IHChangeHeaderDoc> theList = new List<IHChangeHeaderDoc>();
            XactDoc child = new XactDoc();
            if (GetFirstChild(child))
            {
                IHExceptionBaseDoc child2 = new IHExceptionBaseDoc();
                child2.CloneReferenceFrom(child);
                child2 = GetCorrectType(child2);
                if (child2.MyType == IHExceptionDocTypes.ChangeHeader)
                    theList.Add((IHChangeHeaderDoc)child2);
                while (child2.GetNext(child2, out child2))
                {
                    if (child2.MyType == IHExceptionDocTypes.ChangeHeader)
                        theList.Add((IHChangeHeaderDoc)child2);
                }
            }
            return theList;
        }

        /// <summary>
        /// The key here is the image ID itself, not a joined pair.
        /// </summary>
        public bool CheckIfImageHideDocExists(String imageID, out IHImageHideDoc theDoc)
        {
            theDoc = null;
            IHExceptionBaseDoc baseDoc = null;
            bool found = FindChildByType(imageID, IHExceptionDocTypes.ImageHide, out baseDoc);
            if(found)
                theDoc = (IHImageHideDoc)baseDoc;
            return found;
        }

        /// <summary>
        /// headerPath is matched against the joined parent|header key.
        /// </summary>
        public bool CheckIfHeaderHideDocExists(String headerPath, out IHHeaderHideDoc theDoc)
        {
            theDoc = null;
            IHExceptionBaseDoc baseDoc = null;
            bool found = FindChildByType(headerPath, IHExceptionDocTypes.HeaderHide, out baseDoc);
            if (found)
                theDoc = (IHHeaderHideDoc)baseDoc;
            return found;
        }

        public bool CheckIfNewHeaderDocExists(String headerPath, out IHNewHeaderDoc theDoc)
        {
            theDoc = null;
            IHExceptionBaseDoc baseDoc = null;
            bool found = FindChildByType(headerPath, IHExceptionDocTypes.NewHeader, out baseDoc);
            if (found)
                theDoc = (IHNewHeaderDoc)baseDoc;
            return found;
        }

        public bool CheckIfChangeHeaderDocExists(String headerPath, out IHChangeHeaderDoc theDoc)
        {
            theDoc = null;
            IHExceptionBaseDoc baseDoc = null;
            bool found = FindChildByType(headerPath, IHExceptionDocTypes.ChangeHeader, out baseDoc);
            if (found)
                theDoc = (IHChangeHeaderDoc)baseDoc;
            return found;
        }

        /// <summary>
        /// Adds at most one image hide per ID. The new element goes to its sorted position, and
        /// Attach's result is ignored.
        /// </summary>
        public void AddImageHideDoc(String imageID)
        {
            IHImageHideDoc doc;
            if (!CheckIfImageHideDocExists(imageID, out doc))
            {
                IHImageHideDoc newDoc = new IHImageHideDoc();
                newDoc.Value = imageID;
                Attach(newDoc);
            }
        }

        /// <summary>
        /// An ID that is not present is ignored.
        /// </summary>
        public void RemoveImageHideDoc(String imageID)
        {
            IHImageHideDoc doc;
            if (CheckIfImageHideDocExists(imageID, out doc))
                Remove(doc);
        }

        /// <summary>
        /// For example, ("Root", "Sales") is stored as "Root|Sales". An existing header hide with
        /// that key is left untouched.
        /// </summary>
        public void AddHeaderHideDoc(String parentHeader, String header)
        {
            IHHeaderHideDoc doc;
            String docVal = parentHeader + IHExceptionBaseDoc.ELEMENT_SEPERATOR + header;
            if (!CheckIfHeaderHideDocExists(docVal, out doc))
            {
                IHHeaderHideDoc newDoc = new IHHeaderHideDoc();
                newDoc.Value = docVal;
                Attach(newDoc);
            }
        }

        public void RemoveHeaderHideDoc(String parentHeader, String header)
        {
            IHHeaderHideDoc doc;
            String docVal = parentHeader + IHExceptionBaseDoc.ELEMENT_SEPERATOR + header;
            if (CheckIfHeaderHideDocExists(docVal, out doc))
                Remove(doc);
        }

        /// <summary>
        /// DisplayString is written only when the header is first added. Calling again with the
        /// same key but a different display string changes nothing.
        /// </summary>
        public void AddNewHeaderDoc(String parent, String headerName, String displayStr)
        {
            IHNewHeaderDoc doc;
            String docVal = parent + IHExceptionBaseDoc.ELEMENT_SEPERATOR + headerName;
            if (!CheckIfNewHeaderDocExists(docVal, out doc))
            {
                IHNewHeaderDoc newDoc = new IHNewHeaderDoc();
                newDoc.Value = docVal;
                newDoc.DisplayString = displayStr;
                Attach(newDoc);
            }
        }

        public void RemoveNewHeaderDoc(String parentHeader, String headerName)
        {
            IHNewHeaderDoc doc;
            String docVal = parentHeader + IHExceptionBaseDoc.ELEMENT_SEPERATOR + headerName;
            if (CheckIfNewHeaderDocExists(docVal, out doc))
                Remove(doc);
        }
        
        /// <summary>
        /// A change header may share its key with a new header or a header hide, because duplicates
        /// are checked only within the ChangeHeader type.
        /// </summary>
        public void AddChangeHeaderDoc(String parentHeader, String headerName)
        {
            IHChangeHeaderDoc doc;
            String docVal = parentHeader + IHExceptionBaseDoc.ELEMENT_SEPERATOR + headerName;
            if (!CheckIfChangeHeaderDocExists(docVal, out doc))
            {
                IHChangeHeaderDoc newDoc = new IHChangeHeaderDoc();
                newDoc.Value = docVal;
                Attach(newDoc);
            }
        }

        public void RemoveChangeHeaderDoc(String parentHeader, String headerName)
        {
            IHChangeHeaderDoc doc;
            String docVal = parentHeader + IHExceptionBaseDoc.ELEMENT_SEPERATOR + headerName;
            if (CheckIfChangeHeaderDocExists(docVal, out doc))
                Remove(doc);
        }

        #endregion
    }

    #endregion

    #region IHImageHideDoc : IHExceptionBaseDoc

    /// <summary>
    /// Leaf element whose Value is an image ID. It lists no attachable child types.
    /// </summary>
    public class IHImageHideDoc : IHExceptionBaseDoc
    {
        private const IHExceptionDocTypes ATTACHABLE_TYPES =
            IHExceptionDocTypes.None;
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("IHIMAGEHIDE");

        public IHImageHideDoc() : base(TAG_NAME) { }
        public IHImageHideDoc(IHImageHideDoc peer) : base(peer) { }
        public IHImageHideDoc(XactDoc parent) : base(parent, TAG_NAME) { }

        public override IHExceptionDocTypes MyType
        {
            get
            {
                return IHExceptionDocTypes.ImageHide;
            }
        }

        public override IHExceptionDocTypes AttachableTypes
        {
            get
            {
                return ATTACHABLE_TYPES;
            }
        }
    }

    #endregion

    #region IHHeaderHideDoc : IHExceptionBaseDoc

    /// <summary>
    /// Leaf element whose Value is the joined parent|header key.
    /// </summary>
    public class IHHeaderHideDoc : IHExceptionBaseDoc
    {
        private const IHExceptionDocTypes ATTACHABLE_TYPES =
            IHExceptionDocTypes.None;
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("IHHEADERHIDE");

        public IHHeaderHideDoc() : base(TAG_NAME) { }
        public IHHeaderHideDoc(IHHeaderHideDoc peer) : base(peer) { }
        public IHHeaderHideDoc(XactDoc parent) : base(parent, TAG_NAME) { }

        public override IHExceptionDocTypes MyType
        {
            get
            {
                return IHExceptionDocTypes.HeaderHide;
            }
        }

        public override IHExceptionDocTypes AttachableTypes
        {
            get
            {
                return ATTACHABLE_TYPES;
            }
        }

        /// <summary>
        /// First part of the key. It is empty unless Value splits into exactly two parts, so
        /// "Root|Sales" gives "Root", while "A|B|C" or "Root" gives an empty string.
        /// </summary>
        public String Parent
        {
            get
            {
                String[] vals = Value.Split(IHExceptionBaseDoc.ELEMENT_SEPERATOR);
                if (vals.Length == 2)
                    return vals[0];
                return String.Empty;
            }
        }

        /// <summary>
        /// Second part, under the same two-part rule: "Root|Sales" gives "Sales".
        /// </summary>
        public String HeaderCode
        {
            get
            {
                String[] vals = Value.Split(IHExceptionBaseDoc.ELEMENT_SEPERATOR);
                if (vals.Length == 2)
                    return vals[1];
                return String.Empty;
            }
        }
    }

    #endregion

    #region IHExceptionItemAttachableBase : IHExceptionBaseDoc

    /// <summary>
    /// Shared base for the two header kinds that hold items. Item keys are category and selection
    /// joined with the separator, and lookups and adds look only at this header's own children.
    /// </summary>
    public class IHExceptionItemAttachableBase : IHExceptionBaseDoc
    {
        public IHExceptionItemAttachableBase() : base() { }
        public IHExceptionItemAttachableBase(XMLTag tag) : base(tag) { }
        public IHExceptionItemAttachableBase(IHExceptionItemAttachableBase peer) : base(peer) { }
        public IHExceptionItemAttachableBase(XactDoc parent, XMLTag tag) : base(parent, tag) { }

        /// <summary>
        /// Looks for cat|sel among this header's item additions only, so an item hide with the same
        /// key is not seen.
        /// </summary>
        public bool CheckIfItemAdditionDocExists(String cat, String sel, out IHItemAdditionDoc theDoc)
        {
            theDoc = null;
            IHExceptionBaseDoc baseDoc = null;
            bool found = FindChildByType((cat + IHExceptionBaseDoc.ELEMENT_SEPERATOR + sel), IHExceptionDocTypes.ItemAddition, out baseDoc);
            if (found)
                theDoc = (IHItemAdditionDoc)baseDoc;
            return found;
        }

        /// <summary>
        /// Virtual, so that a header kind that cannot hold hides can report none.
        /// </summary>
        public virtual bool CheckIfItemHideDocExists(String cat, String sel, out IHItemHideDoc theDoc)
        {
            theDoc = null;
            IHExceptionBaseDoc baseDoc = null;
            bool found = FindChildByType((cat + IHExceptionBaseDoc.ELEMENT_SEPERATOR + sel), IHExceptionDocTypes.ItemHide, out baseDoc);
            if (found)
                theDoc = (IHItemHideDoc)baseDoc;
            return found;
        }

        /// <summary>
        /// There is no check for an item hide with the same key, so one change header can both add
        /// and hide an item. Attach still refuses the new element if this header's AttachableTypes
        /// lack ItemAddition.
        /// </summary>
        public void AddItemAdditionDoc(String cat, String sel)
        {
            IHItemAdditionDoc doc;
            if (!CheckIfItemAdditionDocExists(cat, sel, out doc))
            {
                IHItemAdditionDoc newDoc = new IHItemAdditionDoc();
                newDoc.Value = cat + IHExceptionBaseDoc.ELEMENT_SEPERATOR + sel;
                Attach(newDoc);
            }
        }

        public void RemoveItemAdditionDoc(String cat, String sel)
        {
            IHItemAdditionDoc doc;
            if (CheckIfItemAdditionDocExists(cat, sel, out doc))
                Remove(doc);
        }

        /// <summary>
        /// Through Attach, the new element is kept only under a header whose AttachableTypes
        /// include ItemHide, as a change header's do.
        /// </summary>
        public virtual void AddItemHideDoc(String cat, String sel)
        {
            IHItemHideDoc doc;
            if (!CheckIfItemHideDocExists(cat, sel, out doc))
            {
                IHItemHideDoc newDoc = new IHItemHideDoc();
                newDoc.Value = cat + IHExceptionBaseDoc.ELEMENT_SEPERATOR + sel;
                Attach(newDoc);
            }
        }

        public virtual void RemoveItemHideDoc(String cat, String sel)
        {
            IHItemHideDoc doc;
            if (CheckIfItemHideDocExists(cat, sel, out doc))
                Remove(doc);
        }

        /// <summary>
        /// Same walk from the first child to its siblings as the root's list methods, run over this
        /// header's children.
        /// </summary>
        public List<IHItemAdditionDoc> GetItemAdditionDocs()
        {
            List<IHItemAdditionDoc> theList = new List<IHItemAdditionDoc>();
            XactDoc child = new XactDoc();
            if (GetFirstChild(child))
            {
                IHExceptionBaseDoc child2 = new IHExceptionBaseDoc();
                child2.CloneReferenceFrom(child);
                child2 = GetCorrectType(child2);
                if (child2.MyType == IHExceptionDocTypes.ItemAddition)
                    theList.Add((IHItemAdditionDoc)child2);
                while (child2.GetNext(child2, out child2))
                {
                    if (child2.MyType == IHExceptionDocTypes.ItemAddition)
                        theList.Add((IHItemAdditionDoc)child2);
                }
            }
            return theList;
        }

        /// <summary>
        /// Same walk as GetItemAdditionDocs, keeping only item hides.
        /// </summary>
        public List<IHItemHideDoc> GetItemHideDocs()
        {
            List<IHItemHideDoc> theList = new List<IHItemHideDoc>();
            XactDoc child = new XactDoc();
            if (GetFirstChild(child))
            {
                IHExceptionBaseDoc child2 = new IHExceptionBaseDoc();
                child2.CloneReferenceFrom(child);
                child2 = GetCorrectType(child2);
                if (child2.MyType == IHExceptionDocTypes.ItemHide)
                    theList.Add((IHItemHideDoc)child2);
                while (child2.GetNext(child2, out child2))
                {
                    if (child2.MyType == IHExceptionDocTypes.ItemHide)
                        theList.Add((IHItemHideDoc)child2);
                }
            }
            return theList;
        }
    }

    #endregion

    #region IHChangeHeaderDoc : IHExceptionItemAttachableBase

    /// <summary>
    /// Header element with a parent|code key. It may hold item additions and item hides.
    /// </summary>
    public class IHChangeHeaderDoc : IHExceptionItemAttachableBase
    {
        private const IHExceptionDocTypes ATTACHABLE_TYPES =
            IHExceptionDocTypes.ItemAddition
            | IHExceptionDocTypes.ItemHide;
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("IHHEADERCHANGE");

        public IHChangeHeaderDoc() : base(TAG_NAME) { }
        public IHChangeHeaderDoc(IHChangeHeaderDoc peer) : base(peer) { }
        public IHChangeHeaderDoc(XactDoc parent) : base(parent, TAG_NAME) { }

        public override IHExceptionDocTypes MyType
        {
            get
            {
                return IHExceptionDocTypes.ChangeHeader;
            }
        }

        public override IHExceptionDocTypes AttachableTypes
        {
            get
            {
                return ATTACHABLE_TYPES;
            }
        }

        /// <summary>
        /// Empty unless Value has exactly two parts.
        /// </summary>
        public String Parent
        {
            get
            {

                String[] vals = Value.Split(IHExceptionBaseDoc.ELEMENT_SEPERATOR);
                if (vals.Length == 2)
                    return vals[0];
                return String.Empty; 
            }
        }

        /// <summary>
        /// Second part of the key, also empty unless Value has exactly two parts.
        /// </summary>
        public String Code
        {
            get
            { 
                String[] vals = Value.Split(IHExceptionBaseDoc.ELEMENT_SEPERATOR);
                if (vals.Length == 2)
                    return vals[1];
                return String.Empty;
            }
        }
        
    }

    #endregion

    #region IHNewHeaderDoc : IHExceptionItemAttachableBase

    /// <summary>
    /// Header element with a parent|code key and a display string attribute. It accepts only item
    /// additions.
    /// </summary>
    public class IHNewHeaderDoc : IHExceptionItemAttachableBase
    {
        private const IHExceptionDocTypes ATTACHABLE_TYPES =
            IHExceptionDocTypes.ItemAddition;
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("IHNEWHEADER");
        internal static readonly XMLTag ATTR_DISP = XMLTagStrings.GetTag("dispString");

        public IHNewHeaderDoc() : base(TAG_NAME) { }
        public IHNewHeaderDoc(IHNewHeaderDoc peer) : base(peer) { }
        public IHNewHeaderDoc(XactDoc parent) : base(parent, TAG_NAME) { }

        public override IHExceptionDocTypes MyType
        {
            get
            {
                return IHExceptionDocTypes.NewHeader;
            }
        }

        public override IHExceptionDocTypes AttachableTypes
        {
            get
            {
                return ATTACHABLE_TYPES;
            }
        }

        /// <summary>
        /// Kept as an attribute, separate from the Value key, so changing it does not affect
        /// lookups.
        /// </summary>
        public String DisplayString
        {
            get
            {
                return ReadString(ATTR_DISP);
            }
            set
            {
                Write(ATTR_DISP, value);
            }
        } 

        public String Parent
        {
            get
            {

                String[] vals = Value.Split(IHExceptionBaseDoc.ELEMENT_SEPERATOR);
                if (vals.Length == 2)
                    return vals[0];
                return String.Empty; 
            }
        }

        public String Code
        {
            get
            {
                String[] vals = Value.Split(IHExceptionBaseDoc.ELEMENT_SEPERATOR);
                if (vals.Length == 2)
                    return vals[1];
                return String.Empty;
            }
        }

        //new headers cannot hold hidden items, so the item hide virtuals do nothing here
        public override bool CheckIfItemHideDocExists(String cat, String sel, out IHItemHideDoc theDoc)
        {
            theDoc = null;
            return false;
        }

        public override void AddItemHideDoc(String cat, String sel)
        { }

        public override void RemoveItemHideDoc(String cat, String sel)
        { }
    }

    #endregion

    #region IHItemBase : IHExceptionBaseDoc

    /// <summary>
    /// Shared base for item elements whose Value is cat|sel.
    /// </summary>
    public class IHItemBase : IHExceptionBaseDoc
    {
        public IHItemBase() : base() { }
        public IHItemBase(XMLTag tag) : base(tag) { }
        public IHItemBase(IHItemBase peer) : base(peer) { }
        public IHItemBase(XactDoc parent, XMLTag tag) : base(parent, tag) { }

        /// <summary>
        /// For example, "Books|Fiction" gives Cat "Books" and Sel "Fiction". Any Value that does
        /// not split into exactly two parts gives an empty string for both.
        /// </summary>
        public String Cat
        {
            get
            {
                String[] vals = Value.Split(IHExceptionBaseDoc.ELEMENT_SEPERATOR);
                if (vals.Length == 2)
                    return vals[0];
                return String.Empty;
            }
        }

        public String Sel
        {
            get
            {
                String[] vals = Value.Split(IHExceptionBaseDoc.ELEMENT_SEPERATOR);
                if (vals.Length == 2)
                    return vals[1];
                return String.Empty;
            }
        }
    }

    #endregion

    #region IHItemAdditionDoc : IHItemBase

    /// <summary>
    /// Leaf element marking an item added under a header. It lists no attachable child types.
    /// </summary>
    public class IHItemAdditionDoc : IHItemBase
    {
        private const IHExceptionDocTypes ATTACHABLE_TYPES =
            IHExceptionDocTypes.None;
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("IHITEMADDITION");

        public IHItemAdditionDoc() : base(TAG_NAME) { }
        public IHItemAdditionDoc(IHItemAdditionDoc peer) : base(peer) { }
        public IHItemAdditionDoc(XactDoc parent) : base(parent, TAG_NAME) { }

        public override IHExceptionDocTypes MyType
        {
            get
            {
                return IHExceptionDocTypes.ItemAddition;
            }
        }

        public override IHExceptionDocTypes AttachableTypes
        {
            get
            {
                return ATTACHABLE_TYPES;
            }
        }
    }

    #endregion

    #region IHItemHideDoc : IHItemBase

    /// <summary>
    /// Leaf element marking an item hidden under a change header. It lists no attachable child
    /// types.
    /// </summary>
    public class IHItemHideDoc : IHItemBase
    {
        private const IHExceptionDocTypes ATTACHABLE_TYPES =
            IHExceptionDocTypes.None;
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("IHITEMHIDE");

        public IHItemHideDoc() : base(TAG_NAME) { }
        public IHItemHideDoc(IHItemHideDoc peer) : base(peer) { }
        public IHItemHideDoc(XactDoc parent) : base(parent, TAG_NAME) { }

        public override IHExceptionDocTypes MyType
        {
            get
            {
                return IHExceptionDocTypes.ItemHide;
            }
        }

        public override IHExceptionDocTypes AttachableTypes
        {
            get
            {
                return ATTACHABLE_TYPES;
            }
        }
    }

    #endregion
}
