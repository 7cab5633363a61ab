/*
 * Exposes the family-information element of a claim document as typed properties. Each property
 * reads or writes one named value on the element through the XactDoc base methods. The key for
 * each value is a static XMLTag fetched once from XMLTagStrings. The constructors pass TAG_NAME to
 * the base, either standalone or under a parent XactDoc, and EleTag reports that same tag, so the
 * element's identity comes from that one field. Nothing is cached in this class; every read and
 * write goes straight to the base document. SchemaMethod attributes on the getters declare every
 * value as an optional element: family income is typed double and the rest are strings.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ClaimDoc
{
	/// <summary>
	/// ALFamilyInfoDoc defines the XML tag/element within the ClaimPak XACT document for
	/// the Active Listening redaction mask of the family information.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class ALFamilyInfoDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.IALFamilyInfoDoc
	{
		/// <summary>
		/// Element name for this class, built once from "FAMILY_INFO". The parameterless and shadow
		/// constructors pass it to XactDoc and EleTag returns it, so changing it changes the
		/// element name in every one of those places at once.
		/// </summary>
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("FAMILY_INFO");

		/// <summary>
		/// Each ATTR_ field names one stored value and is used by exactly one property's getter and
		/// setter, so a value written through a setter is read back under the same key. Changing
		/// one of these strings changes where that value is kept in the document.
		/// </summary>
		internal static readonly XMLTag ATTR_FAMILY_INCOME = XMLTagStrings.GetTag("familyIncome");
		internal static readonly XMLTag ATTR_INS_BUS_PHONE = XMLTagStrings.GetTag("insBusPhone");
		internal static readonly XMLTag ATTR_INS_BUS_PHONE_EXT = XMLTagStrings.GetTag("insBusPhoneExt");
		internal static readonly XMLTag ATTR_INS_OCCUPATION = XMLTagStrings.GetTag("insOccupation");
		internal static readonly XMLTag ATTR_SPOUSE_BUS_PHONE = XMLTagStrings.GetTag("spouseBusPhone");
		internal static readonly XMLTag ATTR_SPOUSE_BUS_PHONE_EXT = XMLTagStrings.GetTag("spouseBusPhoneExt");
		internal static readonly XMLTag ATTR_SPOUSE_OCCUPATION = XMLTagStrings.GetTag("spouseOccupation");
		internal static readonly XMLTag ATTR_TEMP_ADDR1 = XMLTagStrings.GetTag("tempAddr1");
		internal static readonly XMLTag ATTR_TEMP_ADDR2 = XMLTagStrings.GetTag("tempAddr2");
		internal static readonly XMLTag ATTR_TEMP_PHONE = XMLTagStrings.GetTag("tempPhone");
		/// <summary>
		/// Like the other keys, this one is internal, so other classes in this assembly can address
		/// the same stored value directly by tag.
		/// </summary>
		internal static readonly XMLTag ATTR_TEMP_PHONE_EXT = XMLTagStrings.GetTag("tempPhoneExt");

		/// <summary/>                                                            
		public ALFamilyInfoDoc() : base(ALFamilyInfoDoc.TAG_NAME) {
		}
		// $BLOCK copy	
		/////////////////////////////////////////////////////////////////////////////
		/// <summary>	Copy constructor.
		/// </summary>			
		public ALFamilyInfoDoc(ALFamilyInfoDoc peer) : base(peer) {
		}
		// $ENDBLOCK copy
		/////////////////////////////////////////////////////////////////////////////
		/// <summary>	Shadow constructor.  Doc is the parent of 'this' instance of this class.
		/// </summary>	
		public ALFamilyInfoDoc(XactDoc parent) : base(parent, ALFamilyInfoDoc.TAG_NAME) {
		}

		#region properties
		/////////////////////////////////////////////////////////////////////////////
		/// <summary>   </summary>                                                            
		public double FamilyIncome {
			// Declares this value to the schema as an optional element of type double that
			// requires review; every other getter in this class carries the same attribute with
			// type string.
			[SchemaMethod(SchemaType = Core.Sys.SchemaType.Element, TypeOfData = Core.Sys.TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
			get {
				// Reads through the base class on every call; no copy is kept in this object.
				return base.ReadDouble(ALFamilyInfoDoc.ATTR_FAMILY_INCOME);
			}
			set {
				// Writes under the same tag the getter reads, which keeps the getter and setter in
				// step.
				base.Write(ALFamilyInfoDoc.ATTR_FAMILY_INCOME, value);
			}
		}
		/////////////////////////////////////////////////////////////////////////////
		/// <summary>   </summary>                                                            
		public string InsuredBusPhone {
			// From here on each property follows the FamilyIncome pattern with strings in place of
			// doubles: ReadString in the getter and Write with the same tag in the setter.
			[SchemaMethod(SchemaType = Core.Sys.SchemaType.Element, TypeOfData = Core.Sys.TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get {
				return base.ReadString(ALFamilyInfoDoc.ATTR_INS_BUS_PHONE);
			}
			set {
				base.Write(ALFamilyInfoDoc.ATTR_INS_BUS_PHONE, value);
			}
		}
		/////////////////////////////////////////////////////////////////////////////
		/// <summary>   </summary>                                                            
		public string InsuredBusPhoneExt {
			[SchemaMethod(SchemaType = Core.Sys.SchemaType.Element, TypeOfData = Core.Sys.TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get {
				return base.ReadString(ALFamilyInfoDoc.ATTR_INS_BUS_PHONE_EXT);
			}
			set {
				base.Write(ALFamilyInfoDoc.ATTR_INS_BUS_PHONE_EXT, value);
			}
		}
		/////////////////////////////////////////////////////////////////////////////
		/// <summary>   </summary>                                                            
		public string InsuredOccupation {
			[SchemaMethod(SchemaType = Core.Sys.SchemaType.Element, TypeOfData = Core.Sys.TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get {
				return base.ReadString(ALFamilyInfoDoc.ATTR_INS_OCCUPATION);
			}
			set {
				base.Write(ALFamilyInfoDoc.ATTR_INS_OCCUPATION, value);
			}
		}
		/////////////////////////////////////////////////////////////////////////////
		/// <summary>   </summary>                                                            
		public string SpouseBusPhone {
			[SchemaMethod(SchemaType = Core.Sys.SchemaType.Element, TypeOfData = Core.Sys.TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get {
				return base.ReadString(ALFamilyInfoDoc.ATTR_SPOUSE_BUS_PHONE);
			}
			set {
				base.Write(ALFamilyInfoDoc.ATTR_SPOUSE_BUS_PHONE, value);
			}
		}
		/////////////////////////////////////////////////////////////////////////////
		/// <summary>   </summary>                                                            
		public string SpouseBusPhoneExt {
			[SchemaMethod(SchemaType = Core.Sys.SchemaType.Element, TypeOfData = Core.Sys.TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get {
				return base.ReadString(ALFamilyInfoDoc.ATTR_SPOUSE_BUS_PHONE_EXT);
			}
			set {
				base.Write(ALFamilyInfoDoc.ATTR_SPOUSE_BUS_PHONE_EXT, value);
			}
		}
		/////////////////////////////////////////////////////////////////////////////
		/// <summary>   </summary>                                                            
		public string SpouseOccupation {
			[SchemaMethod(SchemaType = Core.Sys.SchemaType.Element, TypeOfData = Core.Sys.TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get {
				return base.ReadString(ALFamilyInfoDoc.ATTR_SPOUSE_OCCUPATION);
			}
			set {
				base.Write(ALFamilyInfoDoc.ATTR_SPOUSE_OCCUPATION, value);
			}
		}
		/////////////////////////////////////////////////////////////////////////////
		/// <summary>   </summary>                                                            
		public string TempAddr1 {
			[SchemaMethod(SchemaType = Core.Sys.SchemaType.Element, TypeOfData = Core.Sys.TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get {
				return base.ReadString(ALFamilyInfoDoc.ATTR_TEMP_ADDR1);
			}
			set {
				base.Write(ALFamilyInfoDoc.ATTR_TEMP_ADDR1, value);
			}
		}
		/////////////////////////////////////////////////////////////////////////////
		/// <summary>   </summary>                                                            
		public string TempAddr2 {
			[SchemaMethod(SchemaType = Core.Sys.SchemaType.Element, TypeOfData = Core.Sys.TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get {
				return base.ReadString(ALFamilyInfoDoc.ATTR_TEMP_ADDR2);
			}
			set {
				base.Write(ALFamilyInfoDoc.ATTR_TEMP_ADDR2, value);
			}
		}
		/////////////////////////////////////////////////////////////////////////////
		/// <summary>   </summary>                                                            
		public string TempPhone {
			[SchemaMethod(SchemaType = Core.Sys.SchemaType.Element, TypeOfData = Core.Sys.TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get {
				return base.ReadString(ALFamilyInfoDoc.ATTR_TEMP_PHONE);
			}
			set {
				base.Write(ALFamilyInfoDoc.ATTR_TEMP_PHONE, value);
			}
		}
		/////////////////////////////////////////////////////////////////////////////
		/// <summary>   </summary>                                                            
		public string TempPhoneExt {
			[SchemaMethod(SchemaType = Core.Sys.SchemaType.Element, TypeOfData = Core.Sys.TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get {
				return base.ReadString(ALFamilyInfoDoc.ATTR_TEMP_PHONE_EXT);
			}
			set {
				base.Write(ALFamilyInfoDoc.ATTR_TEMP_PHONE_EXT, value);
			}
		}
		#endregion properties

		#region virtual && overridden methods
		/// <summary>   </summary>                                                            
		protected override XMLTag EleTag {
			// Returns the same tag the constructors pass to the base, keeping the element's
			// reported name in step with the one it was created with.
			get {
				return ALFamilyInfoDoc.TAG_NAME;
			}
		}
		#endregion
	}
}
