using System;
using System.Linq;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// The header element of the rough-draft report, holding the company name, creation time and
	/// rich-text company info as parts of the XML element.
	/// </summary>
	[Core.Sys.ClassCertified( NoMonetaryCalculations = true )]
	public class RDHeaderDoc : Core.Sys.XactDoc
	{
		#region declarations
		// static
		private static readonly Core.Sys.XMLTag 
			TAG_NAME = Core.Sys.XMLTagStrings.GetTag( "HEADER" ),
			ATTR_COMP_NAME = Core.Sys.XMLTagStrings.GetTag( "compName" ),
			ATTR_DATE_CREATED = Core.Sys.XMLTagStrings.GetTag( "dateCreated" ),
			ATTR_COMP_INFO = Core.Sys.XMLTagStrings.GetTag( "COMP_INFO" );
		
		#endregion declarations
		#region constructors
		/// <summary>
		/// Construct a <see cref="RDHeaderDoc"/>.
		/// </summary>
		//Added once for each constructor
		public RDHeaderDoc()
			: base( TAG_NAME )
		{
		}

        /// <summary>
        /// Copy constructor; the base class copies the element state, so this class adds nothing of
        /// its own.
        /// </summary>
        public RDHeaderDoc( RDHeaderDoc peer )
			: base( peer )
		{
		}

		/// <summary>
		/// Construct a <see cref="RDHeaderDoc"/> that is
		/// contained within the <paramref name="parent"/>.
		/// </summary>
		/// <param name="parent">The parent to contain this
		/// instance.</param>
        public RDHeaderDoc( Core.Sys.XactDoc parent )
			: base( parent, TAG_NAME )
		{
		}
		
		#endregion constructors

        #region properties
		//Added once for each class
		protected override XMLTag EleTag { get { return TAG_NAME; } }

		
		/// <summary>
		/// The name of the Company.
		/// </summary>
		public string CompanyName
		{
			// Required attribute of at most 80 characters; the schema metadata drives validation,
			// so a longer name fails it.
			[SchemaMethod(TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, SchemaType = SchemaType.Attribute, MaxLength = 80, Documentation = "Company Name")]
			get { return ReadString( ATTR_COMP_NAME ); }
			set { Write( ATTR_COMP_NAME, value ); }
		}
		
		/// <summary>
		/// Gets and sets the date and time the file was created.
		/// </summary>
		public Core.Sys.XWDateTime DateCreated
		{
			// Required date-time attribute marking when the XML file was created.
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime, Use = SchemaUsage.required,
				Documentation = "Date and time this XML file was created.", RequiresReview=true)]
			get { return ReadDateTime( ATTR_DATE_CREATED ); }
			set { Write( ATTR_DATE_CREATED, value ); }
		}

		
		/// <summary>
		/// Gets and sets the Company Info text that is contained within the Company Header on the Estimate Face.
		/// </summary>
		public string CompanyInfo
		{
			// Stored as a rich-edit sub-element rather than an attribute, so formatted text up to
			// 1024 characters survives; it is optional in the schema.
			[SchemaMethod( SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, MaxLength = 1024,
				Recurrance = Recurrance.ZeroToOne, Documentation = "Company information from the company header.", RequiresReview=true)]
			get { return ReadEditorText( ATTR_COMP_INFO ); }
			set { WriteEditorText( ATTR_COMP_INFO, value ); }
		}

		#endregion properties

        #region methods
		//Added once for each constructor
		/// <summary>
		/// Assign values from the <paramref name="peer"/> to this instance.
		/// </summary>
		/// <param name="peer">An instance of the class that will have its values assigned to this instance.</param>
		public void Assign( RDHeaderDoc peer )
		{
			// Only the base assignment runs, because every value lives in the element itself and
			// this class keeps no cached fields.
			base.Assign( peer );
		}

		#endregion methods
	}
}
