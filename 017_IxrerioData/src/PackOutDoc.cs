/*
 * Maps a pack-out document onto tagged XML data through typed wrappers built on XactDoc.
 * PackOutDoc is the root. Its XssConfig, InsuredInfo, Attachments and Inventory sections are each
 * built on the first get, bound to their parent through the parent constructor, and then cached in
 * a field. Inventory holds Groups, and each Group holds its own Attachments, Items and nested
 * Groups, so groups can nest to any depth. Scalar properties read and write tagged values on their
 * own element, and each DestroySubElements override drops cached wrappers after the base cleanup
 * so that later gets rebuild them.
 */
using System;



using Core.Sys;
using Sketch.Interface;
using Ixrerio.Data.Contact;
using Ixrerio.Data.Res;
using Core.Data;
using Core.Data.Res;

namespace Ixrerio.Data
{
    #region Root
    /// <summary>
    /// Root element tagged DATA, carrying one flag and four lazily built sections.
    /// </summary>
    public class PackOutDoc : XactDoc
    {
        #region Fields
        /// <summary>
        /// Element tag for the root; the parent constructor passes it too, so a PackOutDoc made
        /// under another document gets the same tag.
        /// </summary>
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("DATA");
        private static readonly XMLTag ATTR_IS_FROM_XC = XMLTagStrings.GetTag("isFromXC");

        /// <summary>
        /// Cached section wrappers, null until their property is first read and set back to null by
        /// DestroySubElements.
        /// </summary>
        private XssConfig _xssConfig;
        private InsuredInfo _insuredInfo;
        private Attachments _attachments;
        private Inventory _inventory;
        #endregion

        #region Construction/Destruction
        /// <summary>ctor.
        /// </summary>
        public PackOutDoc() : base(TAG_ID) { }

        /// <summary>ctor.
        /// </summary>
        public PackOutDoc([NotNullAttribute] PackOutDoc peer) : base(peer) { }

        /// <summary>ctor.
        /// </summary>
        public PackOutDoc([NotNullAttribute] XactDoc parent) : base(parent, TAG_ID) { }
        #endregion

        #region properties
        /// <summary>
        /// Flag kept under the isFromXC tag; the getter returns whatever ReadBool writes to its out
        /// argument.
        /// </summary>
        public bool IsFromXC
        {
            get
            {
                bool isFromXC = false;
                ReadBool(ATTR_IS_FROM_XC, out isFromXC);
                return isFromXC;
            }
            set { Write(ATTR_IS_FROM_XC, value); }
        }

        /// <summary>
        /// The getter builds the wrapper on first use, passing this document as parent, and returns
        /// that same instance on every later read.
        /// </summary>
        public XssConfig XssConfig
        {
            get
            {
                if (_xssConfig == null)
                    _xssConfig = new XssConfig(this);
                return _xssConfig;
            }
            // The setter does not replace the cached wrapper: it gets (or first builds) it and
            // hands the value to its Assign, so references already handed out still point at the
            // live section.
            set { this.XssConfig.Assign(value); }
        }

        /// <summary>
        /// Same build-on-first-read caching and Assign-on-set pattern as XssConfig.
        /// </summary>
        public InsuredInfo InsuredInfo
        {
            get
            {
                if (_insuredInfo == null)
                    _insuredInfo = new InsuredInfo(this);
                return _insuredInfo;
            }
            set { this.InsuredInfo.Assign(value); }
        }

        /// <summary>
        /// Same pattern again; this Attachments sits at document level, separate from the
        /// Attachments each Group owns.
        /// </summary>
        public Attachments Attachments
        {
            get
            {
                if (_attachments == null)
                    _attachments = new Attachments(this);
                return _attachments;
            }
            set { this.Attachments.Assign(value); }
        }

        /// <summary>
        /// Same pattern; the Inventory built here is the entry point to the nested group tree.
        /// </summary>
        public Inventory Inventory
        {
            get
            {
                if (_inventory == null)
                    _inventory = new Inventory(this);
                return _inventory;
            }
            set { this.Inventory.Assign(value); }
        }
        #endregion

        #region Virtual
        /// <summary>
        /// Runs the base cleanup first, then forgets every cached section, so the next property
        /// read builds a new wrapper instead of returning one made before the destroy.
        /// </summary>
        protected override void DestroySubElements()
        {
            base.DestroySubElements();

            _attachments = null;
            _insuredInfo = null;
            _inventory = null;
            _xssConfig = null;
        }
        #endregion
    }

    #endregion

    #region XssConfig
    /// <summary>
    /// Section tagged XSSCONFIG that holds a single bucket string.
    /// </summary>
    public class XssConfig : XactDoc
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("XSSCONFIG");
        private static readonly XMLTag ATTR_BUCKET = XMLTagStrings.GetTag("xssBucket");

        public XssConfig() : base(TAG_ID) {}
        public XssConfig([NotNullAttribute] XssConfig peer) : base(peer) {}
        public XssConfig([NotNullAttribute] XactDoc parent) : base(parent, TAG_ID) {}

        public string XssBucket
        {
            get { return ReadString(ATTR_BUCKET); }
            set { Write(ATTR_BUCKET, value); }
        }
    }
    #endregion

    #region InsuredInfo
    /// <summary>
    /// Section tagged INSURED_INFO with the claim number and insured name as string values.
    /// </summary>
    public class InsuredInfo : XactDoc
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("INSURED_INFO");
        private static readonly XMLTag ATTR_CLAIM_NUMBER = XMLTagStrings.GetTag("claimNumber");
        private static readonly XMLTag ATTR_INSURED_NAME = XMLTagStrings.GetTag("insuredName");

        public InsuredInfo() : base(TAG_ID) {}
        public InsuredInfo([NotNullAttribute] InsuredInfo peer) : base(peer) {}
        public InsuredInfo([NotNullAttribute] XactDoc parent) : base(parent, TAG_ID) {}

        public string ClaimNumber
        {
            get { return ReadString(ATTR_CLAIM_NUMBER); }
            set { Write(ATTR_CLAIM_NUMBER, value); }
        }

        public string InsuredName
        {
            get { return ReadString(ATTR_INSURED_NAME); }
            set { Write(ATTR_INSURED_NAME, value); }
        }
    }
    #endregion

    #region Attachments
    /// <summary>
    /// Container of PackOutAttachment entries under an ATTACHMENTS tag, used both at the document
    /// root and inside each Group.
    /// </summary>
    public class Attachments : XactDocContainer<PackOutAttachment>
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("ATTACHMENTS");

        public Attachments() : base(TAG_ID) {}
        public Attachments([NotNullAttribute] Attachments peer) : base(peer) {}
        public Attachments([NotNullAttribute] XactDoc parent) : base(parent, TAG_ID) {}
    }

    /// <summary>
    /// One attachment tagged ATTACHMENT; unlike the sections it has only default and copy
    /// constructors and no parent constructor, so it is built on its own and kept as an entry of an
    /// Attachments container.
    /// </summary>
    public class PackOutAttachment : XactDocContained
    {
        #region Fields
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("ATTACHMENT");
        private static readonly XMLTag NOTE_ID = XMLTagStrings.GetTag("NOTE");
        private static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag("type");
        private static readonly XMLTag ATTR_INTERNAL = XMLTagStrings.GetTag("isInternal");
        private static readonly XMLTag ATTR_XSS_PATH = XMLTagStrings.GetTag("xssPath");
        private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");

        private static readonly XMLTag ATTR_DATE = XMLTagStrings.GetTag("dateTaken");
        private static readonly XMLTag ATTR_TAKEN_BY = XMLTagStrings.GetTag("takenBy");
        private static readonly XMLTag ATTR_DATE_RECORDED = XMLTagStrings.GetTag("dateRecorded");

        /// <summary>
        /// One-letter codes stored as the type value; each equals the first letter of a
        /// PackOutAttachmentTypeEnum member name, which is exactly what the Type setter writes.
        /// </summary>
        private const string VAR_TYPE_IMAGE = "I";
        private const string VAR_TYPE_SOUND = "S";
        private const string VAR_TYPE_TEXT = "T";
        private const string VAR_TYPE_VIDEO = "V";
        #endregion

        #region Construction/Destruction
        public PackOutAttachment() : base(TAG_ID) {}
        public PackOutAttachment([NotNullAttribute] PackOutAttachment peer) : base(peer) {}
        #endregion

        #region properties
        /// <summary>
        /// Note goes through ReadEditorText/WriteEditorText under the NOTE tag rather than the
        /// ReadString/Write pair that the other properties use.
        /// </summary>
        public string Note
        {
            get { return ReadEditorText(NOTE_ID); }
            set { WriteEditorText(NOTE_ID, value); }
        }

        public bool IsInternal
        {
            get
            {
                bool isInternal = false;
                ReadBool(ATTR_INTERNAL, out isInternal);
                return isInternal;
            }
            set { Write(ATTR_INTERNAL, value); }
        }

        public string XssPath
        {
            get { return ReadString(ATTR_XSS_PATH); }
            set { Write(ATTR_XSS_PATH, value); }
        }

        /// <summary>
        /// The setter keeps only the first character of the enum name, and the getter maps it back
        /// through ConvertStringToAttachmentType, so Video becomes "V" and reads back as Video;
        /// Unknown writes "U", which falls to the default case and reads back as Unknown.
        /// </summary>
        public PackOutAttachmentTypeEnum Type
        {
            get { return ConvertStringToAttachmentType(ReadString(ATTR_TYPE)); }
            set { Write(ATTR_TYPE, value.ToString().Substring(0, 1)); }
        }

        public string Name
        {
            get { return ReadString(ATTR_NAME); }
            set { Write(ATTR_NAME, value); }
        }

        /// <summary>
        /// Dates are stored as strings made by XWDateTime.Serialize and parsed with
        /// XWDateTime.Deserialize on every read, with no parsed value cached.
        /// </summary>
        public XWDateTime DateTaken
        {
            get { return XWDateTime.Deserialize(ReadString(ATTR_DATE)); }
            set { Write(ATTR_DATE, XWDateTime.Serialize(value)); }
        }

        public string TakenBy
        {
            get { return ReadString(ATTR_TAKEN_BY); }
            set { Write(ATTR_TAKEN_BY, value); }
        }

        public XWDateTime DateRecorded
        {
            get { return XWDateTime.Deserialize(ReadString(ATTR_DATE_RECORDED)); }
            set { Write(ATTR_DATE_RECORDED, XWDateTime.Serialize(value)); }
        }
        #endregion

        /// <summary>
        /// Maps a stored code to the enum; any other string, including null (a null switch value
        /// goes to default) or a lowercase letter, yields Unknown.
        /// </summary>
        private static PackOutAttachmentTypeEnum ConvertStringToAttachmentType(string str)
        {
            switch (str)
            {
                case VAR_TYPE_IMAGE:   return PackOutAttachmentTypeEnum.Image;
                case VAR_TYPE_SOUND:   return PackOutAttachmentTypeEnum.Sound;
                case VAR_TYPE_TEXT:    return PackOutAttachmentTypeEnum.Text;
                case VAR_TYPE_VIDEO:   return PackOutAttachmentTypeEnum.Video;
                default:               return PackOutAttachmentTypeEnum.Unknown;
            }
        }        

        #region Virtual
        /// <summary>
        /// Holds no cached child wrappers, so only the base cleanup runs.
        /// </summary>
        protected override void DestroySubElements()
        {
            base.DestroySubElements();
        }
        #endregion
    }
    #endregion

    #region inventory
    /// <summary>
    /// Section tagged INVENTORY whose only content is a lazily built Groups container.
    /// </summary>
    public class Inventory : XactDoc
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("INVENTORY");

        private Groups _groups;

        public Inventory() : base(TAG_ID) { }
        public Inventory([NotNullAttribute] Inventory peer) : base(peer) { }
        public Inventory([NotNullAttribute] XactDoc parent) : base(parent, TAG_ID) { }

        public Groups Groups
        {
            get
            {
                if (_groups == null)
                    _groups = new Groups(this);
                return _groups;
            }
            set { this.Groups.Assign(value); }
        }

        /// <summary>
        /// Base cleanup first, then the cached Groups is dropped so the next read rebuilds it.
        /// </summary>
        protected override void DestroySubElements()
        {
            base.DestroySubElements();

            _groups = null;
        }
    }
    #endregion

    #region groups
    /// <summary>
    /// Container of Group entries under a GROUPS tag; it appears under Inventory and inside every
    /// Group.
    /// </summary>
    public class Groups : XactDocContainer<Group>
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("GROUPS");

        public Groups() : base(TAG_ID) { }
        public Groups([NotNullAttribute] Groups peer) : base(peer) { }
        public Groups([NotNullAttribute] XactDoc parent) : base(parent, TAG_ID) { }
    }

    /// <summary>
    /// One GROUP entry with a name and three lazily built children; its Groups child makes the tree
    /// recursive, as in Inventory, then Groups, then Group, then Groups, then Group, and so on.
    /// </summary>
    public class Group : XactDocContained
    {
        #region Fields
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("GROUP");
        /// <summary>
        /// Same "name" tag text that PackOutAttachment uses, held here in a separate field.
        /// </summary>
        private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");

        private Attachments _attachments;
        private Items _items;
        private Groups _groups;
        #endregion

        #region Construction/Destruction
        public Group() : base(TAG_ID) { }
        public Group([NotNullAttribute] Group peer) : base(peer) { }
        #endregion

        #region Properties
        public string Name
        {
            get { return ReadString(ATTR_NAME); }
            set { Write(ATTR_NAME, value); }
        }

        public Attachments Attachments
        {
            get
            {
                if (_attachments == null)
                    _attachments = new Attachments(this);
                return _attachments;
            }
            set { this.Attachments.Assign(value); }
        }

        public Items Items
        {
            get
            {
                if (_items == null)
                    _items = new Items(this);
                return _items;
            }
            set { this.Items.Assign(value); }
        }

        /// <summary>
        /// Nested sub-groups; building this creates a Groups wrapper whose parent is this group,
        /// not the Inventory.
        /// </summary>
        public Groups Groups
        {
            get
            {
                if (_groups == null)
                    _groups = new Groups(this);
                return _groups;
            }
            set { this.Groups.Assign(value); }
        }
        #endregion

        #region Virtual
        /// <summary>
        /// Clears all three cached children after the base cleanup so later reads rebuild them.
        /// </summary>
        protected override void DestroySubElements()
        {
            base.DestroySubElements();

            _attachments = null;
            _groups = null;
            _items = null;
        }
        #endregion
    }
    #endregion

    #region items
    /// <summary>
    /// Container of PackOutItem entries under an ITEMS tag, reached through Group.Items.
    /// </summary>
    public class Items : XactDocContainer<PackOutItem>
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("ITEMS");

        public Items() : base(TAG_ID) { }
        public Items([NotNullAttribute] Items peer) : base(peer) { }
        public Items([NotNullAttribute] XactDoc parent) : base(parent, TAG_ID) { }
    }
    #endregion
}
