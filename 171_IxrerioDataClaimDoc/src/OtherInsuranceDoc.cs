/*
 * Describes another insurance policy as attributes of an OTHER_INS element: company, policy
 * number, type text, a covers-flood flag, and two coverage amounts. Each property reads or writes
 * exactly one attribute through the inherited helpers. Type here is plain text, with no lookup
 * list or enum conversion.
 */
using Core.Sys;

namespace Ixrerio.Data.ClaimDoc
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public class OtherInsuranceDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.IOtherInsuranceDoc
	{
		#region fields
		//==========================================================================
		internal static readonly XMLTag TAG_NAME		= XMLTagStrings.GetTag("OTHER_INS");

		/// <summary>
		/// Each attribute name backs one property below; the property names differ from some tags,
		/// so BldgCov writes building and UPPCov writes upp.
		/// </summary>
		internal static readonly XMLTag ATTR_CMPNY	= XMLTagStrings.GetTag("company");
		internal static readonly XMLTag ATTR_COVERS	= XMLTagStrings.GetTag("coversFlood");
		internal static readonly XMLTag ATTR_POLICY	= XMLTagStrings.GetTag("policyNo");
		internal static readonly XMLTag ATTR_TYPE		= XMLTagStrings.GetTag("type");
		internal static readonly XMLTag ATTR_BUILDING			= XMLTagStrings.GetTag("building");
		internal static readonly XMLTag ATTR_COVERAGE_UPP	= XMLTagStrings.GetTag("upp");
		#endregion
		#region constructors
		//==========================================================================
		/// Create a new, empty OtherInsuranceDoc.
		public OtherInsuranceDoc() : base(TAG_NAME) { }
		/// Create a clone of the given peer.
		public OtherInsuranceDoc([NotNull] OtherInsuranceDoc peer) : base(peer) { }
		/// Create a new child of the given parent.
		public OtherInsuranceDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) { }
		#endregion

		#region properties
		//==========================================================================
		public string Company
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_string, RequiresReview = true)]
			get { return ReadString(ATTR_CMPNY); }
			set { Write(ATTR_CMPNY, value); }
		}

		/// <summary>
		/// Stored as the xbool schema type and read back through ReadBool.
		/// </summary>
		public bool CoversFlood
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_xbool, RequiresReview = true)]
			get { return ReadBool(ATTR_COVERS); }
			set { Write(ATTR_COVERS, value); }
		}

		public string Policy
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_string, RequiresReview = true)]
			get { return ReadString(ATTR_POLICY); }
			set { Write(ATTR_POLICY, value); }
		}

		/// <summary>
		/// Unlike the enum-backed type fields in this namespace, this value is stored and returned
		/// as raw text with no validation.
		/// </summary>
		public string Type
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_string, RequiresReview = true)]
			get { return ReadString(ATTR_TYPE); }
			set { Write(ATTR_TYPE, value); }
		}

		/// <summary>
		/// Coverage amount stored as a double under the building attribute; it is only stored and
		/// returned, never computed.
		/// </summary>
		public double BldgCov
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_double, RequiresReview = true)]
			get { return ReadDouble(ATTR_BUILDING); }
			set { Write(ATTR_BUILDING, value); }
		}

		/// <summary>
		/// Coverage amount stored as a double under the upp attribute.
		/// </summary>
		public double UPPCov
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_double, RequiresReview = true)]
			get { return ReadDouble(ATTR_COVERAGE_UPP); }
			set { Write(ATTR_COVERAGE_UPP, value); }
		}
		#endregion

		#region overrides
		//==========================================================================
		/// <see cref="XactDoc.EleTag"/>
		protected override XMLTag EleTag { get { return TAG_NAME; } }
		#endregion
	}
}
