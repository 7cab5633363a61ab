/*
 * Wraps one COMPANY_HEADER XML element as a typed document. Each property reads or writes one
 * attribute or child element through the XactDoc read and write helpers, keyed by the static
 * XMLTag fields at the bottom. The constructors can create a fresh element, copy a peer, or attach
 * a child under a parent document. Assign then copies all five property values across from another
 * header.
 */
using Core.Sys;
using System;
using Ixrerio.Data.Res;



namespace Ixrerio.Data
{
    /// <summary>
    /// This document contains the Company Header Information for Eclipse Line Items (not just LossDoc Company)
    /// Description information:
    ///     Info: Additional address information.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations=true)] 
    public partial class CompanyHeaderDoc : XactDoc
    {
        /// <summary>
        /// Length limit for Name; the Name setter below writes the value without checking it
        /// against this limit.
        /// </summary>
        public const int MaxNameLength = 80;
        #region Member(s)

        public CompanyHeaderDoc()
            : base(TAG_NAME)
        {
        }

        public CompanyHeaderDoc([NotNull]CompanyHeaderDoc peer)
            : base(peer)
        {
        }

        public CompanyHeaderDoc([NotNull]XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        /// <summary>
        /// Copies Code, Name, Info, UpdateImageOnly and Image from peer one by one. Image is read
        /// from peer as bytes and written back through the Image setter, so it takes the same
        /// WriteGraphic path as any normal Image assignment.
        /// </summary>
        public void Assign([NotNull]CompanyHeaderDoc peer)
        {
            this.Code = peer.Code;
            this.Name = peer.Name;
            this.Info = peer.Info;
            this.UpdateImageOnly = peer.UpdateImageOnly;
            this.Image = peer.Image;
        }

        #endregion Member(s)

        #region Properties

        /// <summary>
        /// Tells the base document which element name this object reads and writes.
        /// </summary>
        protected override XMLTag EleTag { get { return TAG_NAME; } }
        [NotNull]
        public string Code
        {
            [SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string,  Use =SchemaUsage.required, RequiresReview=true)]
            get { return ReadString(ATTR_CODE); }
            set { Write(ATTR_CODE, value); }
        }
        [NotNull]
        public string Name
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadString(ATTR_NAME); }
            set { Write(ATTR_NAME, value); }
        }
        [NotNull]
        public string Info
        {
            // Info is held as a child element rather than an attribute, optional in the schema. It
            // goes through the editor-text helpers, unlike the plain string properties around it.
            [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Recurrance = Recurrance.ZeroToOne, RequiresReview=true)]
            get { return ReadEditorText(ATTR_INFO); }
            set { WriteEditorText(ATTR_INFO, value); }
        }
        [NotNull]
        public bool UpdateImageOnly
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, Documentation="ADDED:6-29-12 jdoe 105524 d94748")]
            get { return ReadBool(ATTR_UPDATEIMAGEONLY); }
            set { Write(ATTR_UPDATEIMAGEONLY, value); }
        }
        public byte[] Image
        {
            // Image is read back as a raw byte array but written through WriteGraphic. Its tag
            // comes from GetExternalFileTag, unlike every other tag in this class.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadByteArray(ATTR_IMAGE); }
            set { WriteGraphic(ATTR_IMAGE, value); }
        }
        #endregion Properties

        #region Data

        /// <summary>
        /// Tags are resolved once and shared by all instances. Changing one of these strings
        /// changes which XML name is read and written, so existing documents would no longer match.
        /// </summary>
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("COMPANY_HEADER");
        internal static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag("code");
        internal static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");
        internal static readonly XMLTag ATTR_INFO = XMLTagStrings.GetTag("INFO");
        internal static readonly XMLTag ATTR_UPDATEIMAGEONLY = XMLTagStrings.GetTag("updateImageOnly");
        internal static readonly XMLTag ATTR_IMAGE = XMLTagStrings.GetExternalFileTag("image");

        #endregion Data
    }   // CompanyHeaderDoc
}
