/*
 * Models the NARRATIVE_RPT element: plain attributes such as adjuster name, date, heading, title
 * and attention, editor-text elements for cc, notes and opening statement, and three child
 * documents for enclosures, items and sections. The child documents are built lazily on first get,
 * with this report passed as their parent, and cached in private fields until DestroySubElements
 * drops them. Setters for the children never swap the cached object; they copy the incoming
 * document into it through Assign. Explicit interface members expose the same data through
 * INarrativeRptDoc and convert ReportDate between DateTime and XWDateTime.
 */
using System;

using Core.Sys;
using Ixrerio.Data.Contact;

namespace Ixrerio.Data.ClaimDoc
{
	/// <summary>
	/// Handles the narrative report document.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations=true)]
	public class NarrativeRptDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.INarrativeRptDoc
	{
		/// <summary>
		/// These interface views return the concrete getters' results, so code using
		/// INarrativeRptDoc and code using this class reach the same cached child while it stays
		/// cached.
		/// </summary>
		Jalterel.Core.Project.ClaimDoc.IEnclosuresDoc Jalterel.Core.Project.ClaimDoc.INarrativeRptDoc.Enclosures { get { return Enclosures; } }
		Jalterel.Core.Project.ClaimDoc.INarrItemsDoc Jalterel.Core.Project.ClaimDoc.INarrativeRptDoc.Items { get { return Items; } }
		/// <summary>
		/// The interface getter unwraps the stored XWDateTime through its DateTime member; the
		/// setter wraps the incoming value with SaveFormat.Date and stores it through the
		/// ReportDate property.
		/// </summary>
		System.DateTime Jalterel.Core.Project.ClaimDoc.INarrativeRptDoc.ReportDate { get { return ReportDate.DateTime; } set { ReportDate = new XWDateTime(value, SaveFormat.Date); } }
		Jalterel.Core.Project.ClaimDoc.INarrSectionsDoc Jalterel.Core.Project.ClaimDoc.INarrativeRptDoc.Sections { get { return Sections; } }

		/// <summary>
		/// Null means the child has not been built yet or was released by DestroySubElements; only
		/// the matching getter fills each field.
		/// </summary>
		EnclosuresDoc	_enclosuresDoc;
		NarrItemsDoc	_itemsDoc;
		NarrSectionsDoc	_sectionsDoc;

		/// <summary>
		/// Tag names for the report element and its attributes or editor-text elements; each
		/// property uses exactly one of them.
		/// </summary>
		internal static readonly XMLTag	TAG_NAME		= XMLTagStrings.GetTag("NARRATIVE_RPT");
		internal static readonly XMLTag	ATTR_ADJ_NAME	= XMLTagStrings.GetTag("adjName");
		internal static readonly XMLTag	ATTR_CC			= XMLTagStrings.GetTag("cc");
		internal static readonly XMLTag	ATTR_DATE		= XMLTagStrings.GetTag("date");
		internal static readonly XMLTag	ATTR_HEADING	= XMLTagStrings.GetTag("heading");
		internal static readonly XMLTag	ATTR_NOTES		= XMLTagStrings.GetTag("notes");
		internal static readonly XMLTag	ATTR_STMT		= XMLTagStrings.GetTag("openingStmt");
		internal static readonly XMLTag	ATTR_TITLE		= XMLTagStrings.GetTag("title");
		internal static readonly XMLTag	ATTR_ATTN		= XMLTagStrings.GetTag("attn");

		/// <summary>
		/// Called from within the generated class in order to initialize the base XactDoc.
		/// </summary>
		public NarrativeRptDoc() : base(TAG_NAME)
		{
		}

		/// <summary>
		/// Explicit copy construction using the Copy() method.
		/// </summary>
		/// <param name="peer"><c>NarrativeRptDoc</c> The document to copy.</param>
		public NarrativeRptDoc(NarrativeRptDoc peer) : base(peer)
		{
		}

		/// <summary>
		/// This is the constructor that must be available in the base XactDoc.
		/// </summary>
		/// <param name="parent">The parent that this document is built from.</param>
		public NarrativeRptDoc(XactDoc parent) : base(parent, TAG_NAME)
		{
		}

		/// <summary>
		/// Releases all document references maintained by this document.
		/// </summary>
		protected override void DestroySubElements()
		{
			// After this runs, the next get of Enclosures, Items or Sections builds a fresh child
			// from this document instead of reusing the released one.
			_enclosuresDoc	= null;
			_itemsDoc		= null;
			_sectionsDoc	= null;
		}

		public string AdjusterName
		{
		    [SchemaMethod(SchemaType=SchemaType.Attribute, Use=SchemaUsage.optional, TypeOfData=TypeOfData.type_string, RequiresReview=true)]
		    get
		    {
		        return ReadString(ATTR_ADJ_NAME);
		    }
		    set
		    {
		        Write(ATTR_ADJ_NAME, value);
		    }
		}

		/// <summary>
		/// Read and written as editor text, an element per its schema attribute, rather than as a
		/// plain attribute like Title.
		/// </summary>
		public string CC
		{
		    [SchemaMethod(SchemaType=SchemaType.Element, Recurrance=Recurrance.One, TypeOfData=TypeOfData.type_string, RequiresReview=true)]
		    get
		    {
		        return ReadEditorText(ATTR_CC);
		    }
		    set
		    {
		        WriteEditorText(ATTR_CC, value);
		    }
		}

		public EnclosuresDoc Enclosures
		{
			[SchemaMethod(SchemaType=SchemaType.Element, Recurrance=Recurrance.One, RequiresReview=true)]
			get	
			{
				// First access creates the child with this report as parent and caches it, so
				// later gets return the same object.
				if (_enclosuresDoc == null)
				{
					_enclosuresDoc	= new EnclosuresDoc(this);
				}
				return(_enclosuresDoc);
			}
			set
			{
				// Goes through the getter so the child exists first, then Assign copies the given
				// document into it; the passed reference itself is not kept.
				Enclosures.Assign(value);
			}
		}

		public NarrItemsDoc Items
		{
			[SchemaMethod(SchemaType=SchemaType.Element, Recurrance=Recurrance.One, RequiresReview=true)]
			get	
			{
				if (_itemsDoc == null)
				{
					_itemsDoc		= new NarrItemsDoc(this);
				}
				return(_itemsDoc);
			}
			set
			{
				// Same pattern as Enclosures: the cached NarrItemsDoc is filled from value, not
				// replaced by it.
				Items.Assign(value);
			}
		}

		public string Notes
		{
		    [SchemaMethod(SchemaType=SchemaType.Element, Recurrance=Recurrance.One, TypeOfData=TypeOfData.type_string, RequiresReview=true)]
		    get
		    {
		        return ReadEditorText(ATTR_NOTES);
		    }
		    set
		    {
		        WriteEditorText(ATTR_NOTES, value);
		    }
		}

		public string OpeningStatement
		{
		    [SchemaMethod(SchemaType=SchemaType.Element, Recurrance=Recurrance.One, TypeOfData=TypeOfData.type_string, RequiresReview=true)]
		    get
		    {
		        return ReadEditorText(ATTR_STMT);
		    }
		    set
		    {
		        WriteEditorText(ATTR_STMT, value);
		    }
		}

		/// <summary>
		/// Date kept under the date attribute through ReadDate and WriteDate; the interface member
		/// adapts it to DateTime.
		/// </summary>
		public XWDateTime ReportDate
		{
		    [SchemaMethod(SchemaType=SchemaType.Attribute, Use=SchemaUsage.optional, TypeOfData=TypeOfData.type_date, RequiresReview=true)]
		    get
		    {
		        return ReadDate(ATTR_DATE);
		    }
		    set
		    {
		        WriteDate(ATTR_DATE, value);
		    }
		}

		public string ReportHeading
		{
		    [SchemaMethod(SchemaType=SchemaType.Attribute, Use=SchemaUsage.optional, TypeOfData=TypeOfData.type_string, RequiresReview=true)]
		    get
		    {
		        return ReadString(ATTR_HEADING);
		    }
		    set
		    {
		        Write(ATTR_HEADING, value);
		    }
		}

		public string Title
		{
		    [SchemaMethod(SchemaType=SchemaType.Attribute, Use=SchemaUsage.optional, TypeOfData=TypeOfData.type_string, RequiresReview=true)]
		    get
		    {
		        return ReadString(ATTR_TITLE);
		    }
		    set
		    {
		        Write(ATTR_TITLE, value);
		    }
		}

		public string Attention
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, Use=SchemaUsage.optional, TypeOfData=TypeOfData.type_string, RequiresReview=true)]
			get
			{
				return ReadString(ATTR_ATTN);
			}
			set
			{
				Write(ATTR_ATTN, value);
			}
		}

		public NarrSectionsDoc Sections
		{
			[SchemaMethod(SchemaType=SchemaType.Element, Recurrance=Recurrance.One, RequiresReview=true)]
			get	
			{
				if (_sectionsDoc == null)
				{
					_sectionsDoc	= new NarrSectionsDoc(this);
				}
				return(_sectionsDoc);
			}
			set
			{
				// Same pattern as Enclosures: the cached NarrSectionsDoc receives a copy of value
				// through Assign.
				Sections.Assign(value);
			}
		}

		protected override XMLTag EleTag
		{
			get { return(TAG_NAME); }
		}

	}
}
