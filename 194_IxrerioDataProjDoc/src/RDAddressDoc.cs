using System;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// One address entry inside RDAddressesDoc, with each part held as a required attribute.
	/// </summary>
	[Core.Sys.ClassCertified( NoMonetaryCalculations = true )]
    public class RDAddressDoc : Core.Sys.XactDocContained
	{
		#region declarations
		// static
		internal static readonly Core.Sys.XMLTag 
			TAG_NAME = Core.Sys.XMLTagStrings.GetTag( "ADDRESS" ),
			ATTR_ZIP = Core.Sys.XMLTagStrings.GetTag( "zip" ),
			ATTR_TYPE = Core.Sys.XMLTagStrings.GetTag( "type" ),
			ATTR_STREET = Core.Sys.XMLTagStrings.GetTag( "street" ),
			ATTR_CITY = Core.Sys.XMLTagStrings.GetTag( "city" ),
			ATTR_STATE = Core.Sys.XMLTagStrings.GetTag( "state" ),
			ATTR_PRIMARY = Core.Sys.XMLTagStrings.GetTag( "primary" );
		
		#endregion declarations
		#region constructors
		/// <summary>
		/// Construct a <see cref="RDAddressDoc"/>.
		/// </summary>
		//Added once for each constructor
		public RDAddressDoc()
			: base( TAG_NAME )
		{
		}
		
        public RDAddressDoc( RDAddressDoc peer )
			: base( peer )
		{
		}

		/// <summary>
		/// Flattens a contact address into this report form. A null addressDoc throws on its first
		/// access. Multiple street lines are joined with ", ", so "12 Main" and "Apt 4" become "12
		/// Main, Apt 4", which must fit the 150-character Street limit.
		/// </summary>
		public void CopyFrom( Ixrerio.Data.Contact.AddressDoc addressDoc )
		{
			// Type allows only 12 characters in the schema, so a longer contact type fails
			// validation.
			Type = addressDoc.Type;
			Street = addressDoc.AllStreets( ", " );
			City = addressDoc.City;
			State = addressDoc.State;
			Zip = addressDoc.Postal;
			Primary = addressDoc.Primary;
		}
		#endregion constructors

        #region properties
		
        
		/// <summary>
		/// Gets and sets the zip code.
		/// </summary>
		public string Zip
		{
			// The pattern bans lowercase letters only; digits, dashes and uppercase letters pass,
			// so "84097-1111" is 10 characters and fits MaxLength.
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required,
				MaxLength=10, Pattern = @"[^a-z]*",
				Documentation = "Zip code (postal) part of the address.(Example: 84097-1111)", RequiresReview=true)]
			get { return ReadString( ATTR_ZIP ); }
			set { Write( ATTR_ZIP, value ); }
		}

		//Added once for each class
		protected override XMLTag EleTag { get { return TAG_NAME; } }

		/// <summary>
		/// Gets and sets the type of address.
		/// </summary>
		public string Type
		{
			// Free text of at most 12 characters.
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required,
				MaxLength=12, Documentation = "The type of address (Example: Property, Billing, etc.)", RequiresReview=true)]
			get { return ReadString( ATTR_TYPE ); }
			set { Write( ATTR_TYPE, value ); }
		}
		
		/// <summary>
		/// Gets and sets the street part of the address.
		/// </summary>
		public string Street
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required,
				MaxLength=150, Documentation = "Street part of the address.", RequiresReview=true)]
			get { return ReadString( ATTR_STREET ); }
			set { Write( ATTR_STREET, value ); }
		}


		/// <summary>
		/// Gets and sets the city name.
		/// </summary>
		public string City
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required,
				MaxLength=30,  Documentation = "City part of the address.", RequiresReview=true)]
			get { return ReadString( ATTR_CITY ); }
			set { Write( ATTR_CITY, value ); }
		}
		
		/// <summary>
		/// Gets and sets the state abbreviation.
		/// </summary>
		public string State
		{
			// Limited to 2 characters, meaning an abbreviation such as "UT".
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required,
				MaxLength=2, Documentation = "State part of the address. (Example: UT)", RequiresReview=true)]
			get { return ReadString( ATTR_STATE ); }
			set { Write( ATTR_STATE, value ); }
		}
		
		/// <summary>
		/// Gets and sets whether or not this address is the primary address or not.
		/// </summary>
		public bool Primary
		{
			// Required boolean; this class does not check that only one address is primary.
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required,
				Documentation = "Is this address the primary address?", RequiresReview=true)]
			get { return ReadBool( ATTR_PRIMARY ); }
			set { Write( ATTR_PRIMARY, value ); }
		}


		#endregion properties

   }
}
