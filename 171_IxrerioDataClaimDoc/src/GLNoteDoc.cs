using Core.Sys;
using Ixrerio.Data.Res;

// = The note document, which must be contained within the notes document. This
//   used to be identified as a NOTE in claim data. It is the one way nesting that
//   exists in claim data.
namespace Ixrerio.Data.ClaimDoc {
	/// <summary>
	/// A single note that lives inside the NOTES container, the one nested element in claim data.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class GLNoteDoc : XactDocContained, Jalterel.Core.Project.ClaimDoc.IGLNoteDoc {

		// ======================================================== object initialize
		public GLNoteDoc()
			: base(TAG_NAME) { }
		/// <summary>
		/// Copy constructor; there is no parent constructor because notes are added through their
		/// container.
		/// </summary>
		public GLNoteDoc([NotNull]GLNoteDoc peer)
			: base(peer) { }

		// ======================================================= element attributes
		[NotNull]
		public string Heading {
			[SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadString(ATTR_HEAD); }
			set { Write(ATTR_HEAD, value); }
		}

		/// <summary>
		/// Stored as an optional child element of editor text rather than an attribute, so it can
		/// hold longer formatted content.
		/// </summary>
		[NotNull]
		public string Text {
			[SchemaMethodAttribute(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
			get { return ReadEditorText(ATTR_TEXT); }
			set { WriteEditorText(ATTR_TEXT, value); }
		}
		// ======================================================================= data
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("NOTE");
		/// <summary>
		/// The heading is an attribute and the text is a child element; the tags must match saved
		/// claims.
		/// </summary>
		internal static readonly XMLTag ATTR_HEAD = XMLTagStrings.GetTag("heading");
		internal static readonly XMLTag ATTR_TEXT = XMLTagStrings.GetTag("text");

		#region protected implementation

		protected override XMLTag EleTag { get { return GLNoteDoc.TAG_NAME; } }

		#endregion protected implementation
	}
}
