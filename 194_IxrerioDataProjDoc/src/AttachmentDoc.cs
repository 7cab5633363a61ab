/*
 * Wraps one ATTACHMENT element of the project XML. Each property reads or writes an attribute, or
 * the NOTES child element, through the XactDoc helpers, keyed by the static tags below. The file
 * content goes under the external-file tag ATTR_ATTACHMENT. Only SetAttachment writes it,
 * Attachment reads it back as bytes, and ExtFileID exposes the external file's identifier.
 * GetIsXactNetGenerated combines the number inside that identifier with the XNetGenerated flag.
 */
using System;
using System.Diagnostics;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public partial class AttachmentDoc : XactDoc
	{
		static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ATTACHMENT");
		static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag("type");
		static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");
		static readonly XMLTag ATTR_DATE = XMLTagStrings.GetTag("dateTime");
		static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("desc");
		static readonly XMLTag ATTR_NOTES = XMLTagStrings.GetTag("NOTES");
		static readonly XMLTag ATTR_ORIG_FN = XMLTagStrings.GetTag("origFilename");
		/// <summary>
		/// Built with GetExternalFileTag rather than GetTag, so its value is handled as an external
		/// file; the schema pattern on Attachment expects identifiers of EXT followed by digits.
		/// </summary>
		static readonly XMLTag ATTR_ATTACHMENT = XMLTagStrings.GetExternalFileTag("attach");
		static readonly XMLTag ATTR_XNET_GENERATED = XMLTagStrings.GetTag("xnGenerated");
		static readonly XMLTag ATTR_TITLE = XMLTagStrings.GetTag("title");
		/// <summary>
		/// Prefix handed to the ID read/write helpers; the schema pattern ATT[0-9]+ on ID expects
		/// the stored text to begin with it.
		/// </summary>
		const string ID_PREFIX = "ATT";

		#region Constructors

		public AttachmentDoc()
			: base(TAG_NAME) { }

		public AttachmentDoc(AttachmentDoc peer)
			: base(peer) { }

		public AttachmentDoc(XactDoc parent)
			: base(parent, TAG_NAME) { }

		#endregion

		protected override XMLTag EleTag
		{
			get { return TAG_NAME; }
		}

		/// <summary>
		/// Integer ID read and written through the prefixed ID helpers; AttachmentsDoc.Add(bytes,
		/// ...) assigns it from NextAvailID.
		/// </summary>
		public int ID
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
				Pattern = "ATT[0-9]+", Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadIDAttribute(IDPrefix); }
			set { WriteIDAttribute(IDPrefix, value); }
		}

		public string Type
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
				 Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadString(ATTR_TYPE); }
			set { Write(ATTR_TYPE, value); }
		}

		public string Name
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
				Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadString(ATTR_NAME); }
			set { Write(ATTR_NAME, value); }
		}

		public XWDateTime DateTime
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime,
				Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadDateTime(ATTR_DATE); }
			set { Write(ATTR_DATE, value); }
		}

		public string Desc
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
				Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadString(ATTR_DESC); }
			set { Write(ATTR_DESC, value); }
		}

		/// <summary>
		/// Unlike the other string fields, which are attributes, this is stored as a NOTES child
		/// element via the editor-text helpers.
		/// </summary>
		public string Notes
		{
			[SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string,
				Recurrance = Recurrance.One, RequiresReview = true)]
			get { return ReadEditorText(ATTR_NOTES); }
			set { WriteEditorText(ATTR_NOTES, value); }
		}

		public string OrigFilename
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
				Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadString(ATTR_ORIG_FN); }
			set { Write(ATTR_ORIG_FN, value); }
		}

		public bool XNetGenerated
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,
				Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadBool(ATTR_XNET_GENERATED); }
			set { Write(ATTR_XNET_GENERATED, value); }
		}

		public string Title
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
				Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadString(ATTR_TITLE); }
			set { Write(ATTR_TITLE, value); }
		}

		/// <summary>
		/// Read-only: the bytes are written only through SetAttachment, which also supplies the
		/// file extension and an optional external-file ID.
		/// </summary>
		public byte[] Attachment
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
				SchemaNameOverride = "extFile_attach", Pattern = "EXT[0-9]+",
				Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadByteArray(ATTR_ATTACHMENT); }
		}

		static string IDPrefix
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			get { return ID_PREFIX; }
		}

		/// <summary>
		/// May be null; GetIsXactNetGenerated checks for null or empty before parsing it.
		/// </summary>
		[CanBeNull]
		public string ExtFileID
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			get { return GetExternalFileID(ATTR_ATTACHMENT); }
		}

		public void Assign(AttachmentDoc peer)
		{
			base.Assign(peer);
		}

		public void SetAttachment(byte[] attachment, string extWithOutLeadingPeriod)
		{
			// Passes a null external-file ID to the three-argument overload.
			SetAttachment(attachment, extWithOutLeadingPeriod, null);
		}

		public void SetAttachment(byte[] attachment, string extWithOutLeadingPeriod, string extFileID)
		{
			// A null extension is replaced by an empty string before the write.
			Write(ATTR_ATTACHMENT, attachment, extWithOutLeadingPeriod ?? string.Empty, true, extFileID, null);
		}

		public bool GetIsXactNetGenerated()
		{
			string extFileID = ExtFileID;
			if (!string.IsNullOrEmpty(extFileID)) // null/empty should never occur, but just in case...
			{
				// Skips the first three characters and parses the rest as a 64-bit number, e.g.
				// EXT00042 gives 42, which is below 10000, so the method returns true.
				var extFileIDNumeric = Convert.ToInt64(extFileID.Substring(3) /* 'EXT' */);
				if (extFileIDNumeric < 10000 || XNetGenerated) // accounts for attachments created before XNet was aware of this attribute
					return true;
				Debug.Assert(extFileIDNumeric >= 10000); // always starts at 10000, auto-increments from there
			}
			// Reached when there is no external-file ID, or when the number is 10000 or more and
			// XNetGenerated is false.
			return false;
		}
	}
}
