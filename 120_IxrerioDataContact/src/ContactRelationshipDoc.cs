using System;
using Ixrerio.Data.Res;
using Core.Sys;

namespace Ixrerio.Data.Contact
{
	/// <summary>
	///     parent: contact
	///     children: (None)
	///  Represents a Relationship Block.  Represented in the XML as CRELATIONSHIP
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class ContactRelationshipDoc : XactDocContained, Jalterel.Core.Project.Contact.IContactRelationshipDoc
	{               
		/// <summary>
		/// Base constructor for this class
		/// </summary>
		public ContactRelationshipDoc() : base(TAG_NAME) {}

		/// <summary>
		/// Copy constructor for the class
		/// </summary>
		/// <param name="peer">The object to duplicate</param>
		public ContactRelationshipDoc(ContactRelationshipDoc peer) : base(peer) {}
		
		/// <summary>
		/// Copies the peer object into this object
		/// </summary>
		/// <param name="peer">The object to copy</param>
		public void Assign(ContactRelationshipDoc peer)
		{
			// Copies only what the base copies; this class keeps no state outside its XML
			// attributes.
			base.Assign(peer);
		}

		/// <summary>
		/// The tag used for this document in the XML 
		/// </summary>
		protected override XMLTag EleTag {get{return TAG_NAME;}}
	      
		/// <summary>
		/// Readback the key of this relationship, which is its type
		/// </summary>
		/// <returns>The value of the type attribute</returns>
		public override string GetKey()
		{
			// The type is the key, so ContactRelationshipsDoc.Add can find and replace an existing
			// relationship of the same type.
			return Type;
		}

		/// <summary>
		/// The type attribute
		/// </summary>
		public string Type
		{
			// Changing the type changes the key, so two relationships may end up sharing a key if
			// set after being added.
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, 
				     Use = SchemaUsage.required, RequiresReview = true)]
			get {return ReadString(ATTR_TYPE);}
			set {Write(ATTR_TYPE, value);}
		}

		/// <summary>
		/// The Name atribute
		/// </summary>
		public string Name
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
				     Use = SchemaUsage.required, RequiresReview = true)]
			get {return ReadString(ATTR_NAME);}
			set {Write(ATTR_NAME, value);}
		}

		/// <summary>
		/// These tag strings are the XML names; changing them stops existing documents from reading
		/// back.
		/// </summary>
		internal static readonly XMLTag TAG_NAME    = XMLTagStrings.GetTag("CRELATIONSHIP"); //Don't certify: Tag 
		internal static readonly XMLTag ATTR_TYPE   = XMLTagStrings.GetTag("type");          //Don't certify: Tag
		internal static readonly XMLTag ATTR_NAME   = XMLTagStrings.GetTag("name");          //Don't certify: Tag
	}
} //namespace Ixrerio.Data.Contact
