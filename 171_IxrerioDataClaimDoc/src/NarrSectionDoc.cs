using Core.Sys;
using Ixrerio.Data.Contact;

namespace Ixrerio.Data.ClaimDoc
{
	/// <summary>
	/// Types supported by the Narrative report document.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations=true)]
	public class NarrSectionDoc : XactDocContained, Jalterel.Core.Project.ClaimDoc.INarrSectionDoc
	{
		/// <summary>
		/// The name and instructions are plain attributes, while the text is a child element.
		/// </summary>
		internal static readonly XMLTag	TAG_NAME		= XMLTagStrings.GetTag("SECTION");
		internal static readonly XMLTag	ATTR_NAME		= XMLTagStrings.GetTag("name");
		internal static readonly XMLTag	ATTR_INSTRUCTIONS	= XMLTagStrings.GetTag("instructions");
		internal static readonly XMLTag	ATTR_TEXT		= XMLTagStrings.GetTag("text");
		
		/// <summary>
		/// Called from within the generated class in order to initialize the base XactDoc.
		/// </summary>
		public NarrSectionDoc() : base(TAG_NAME)
		{
		}

		/// <summary>
		/// Explicit copy construction using the Copy() method.
		/// </summary>
		/// <param name="peer"><c>NarrSectionDoc</c> The document to copy.</param>
		public NarrSectionDoc(NarrSectionDoc peer) : base(peer)
		{
		}

		public string Name
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, Use=SchemaUsage.optional, TypeOfData=TypeOfData.type_string, RequiresReview=true)]
			get
			{
				return ReadString(ATTR_NAME);
			}
			set
			{
				Write(ATTR_NAME, value);
			}
		}

		public string Instructions
		{
		    [SchemaMethod(SchemaType=SchemaType.Attribute, Use=SchemaUsage.optional, TypeOfData=TypeOfData.type_string, RequiresReview=true)]
		    get
		    {
		        return ReadString(ATTR_INSTRUCTIONS);
		    }
		    set
		    {
		        Write(ATTR_INSTRUCTIONS, value);
		    }
		}

		/// <summary>
		/// Section text is stored through the editor-text helpers as an element, so it can hold
		/// longer formatted text that a plain attribute would not.
		/// </summary>
		public string Text
		{
			[SchemaMethod(SchemaType=SchemaType.Element, Recurrance=Recurrance.One, TypeOfData=TypeOfData.type_string, RequiresReview=true)]
			get
			{
			    return ReadEditorText(ATTR_TEXT);
			}
			set
			{
			    WriteEditorText(ATTR_TEXT, value);
			}
		}

		/// <summary>
		/// This must stay equal to TAG_NAME so the sections container writes and finds its children
		/// under SECTION.
		/// </summary>
		protected override XMLTag EleTag
		{
			get { return(TAG_NAME); }
		}

	}
}
