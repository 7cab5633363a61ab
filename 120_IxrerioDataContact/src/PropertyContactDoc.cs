using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.Contact
{
	/// <summary>
	/// 	parent:    ixrerio
	/// 	children:  
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class PropertyContactDoc : ContactTypeDoc, Jalterel.Core.Project.Contact.IPropertyContactDoc
	{  
		/// <summary>
		/// Type name and fixed id sent to the base; "7" must not collide with other contact type
		/// ids.
		/// </summary>
		internal const string TYPE_NAME       = "Property_Contact";
		internal const string PROPERTY_CONTACT_FIXED_ID   = "7";

		/// <summary>
		/// Base constructor for this class
		/// </summary>
		public PropertyContactDoc() 
			: base(TYPE_NAME, PROPERTY_CONTACT_FIXED_ID){}

		/// <summary>
		/// Copy constructor for the class
		/// </summary>
		/// <param name="peer">The object to duplicate</param>
		public PropertyContactDoc(PropertyContactDoc peer) 
			: base(peer){}

		/// <summary>
		/// Constructor for this class as a child element in parent
		/// </summary>
		/// <param name="parent">The parent element which will be the EleDoc for this object</param>
		public PropertyContactDoc(XactDoc parent) 
			: base(parent, TYPE_NAME, PROPERTY_CONTACT_FIXED_ID){}

		/// <summary>
		/// The Building Number
		/// </summary>
		public string BuildingNumber
		{
			// Kept as a string, so any text is accepted; there is no numeric check here.
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, 
					 Use = SchemaUsage.required, RequiresReview = true)]
			get {return ReadString(ATTR_BUILDING_NUMBER);}
			set {Write(ATTR_BUILDING_NUMBER, value);}
		}

		/// <summary>
		/// The Contact for this Contact
		/// </summary>
		public string Contact
		{
			// Holds contact text as a plain attribute, separate from the inherited contact fields.
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, 
					 Use = SchemaUsage.required, RequiresReview = true)]
			get {return ReadString(ATTR_CONTACT);}
			set {Write(ATTR_CONTACT, value);}
		}
		
		/// <summary>
		/// XML attribute names; renaming them breaks existing documents.
		/// </summary>
		internal static readonly XMLTag ATTR_BUILDING_NUMBER    = XMLTagStrings.GetTag("buildingNumber"); 
		internal static readonly XMLTag ATTR_CONTACT            = XMLTagStrings.GetTag("contact"); 
	} //class
} //namespace
