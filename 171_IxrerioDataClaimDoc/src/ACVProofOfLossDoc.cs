/*
 * Holds the shared amounts of an actual-cash-value proof of loss as attributes on an XML element,
 * and derives the coverage limit from them. Each amount property reads or writes one tagged
 * attribute through the base document's ReadDouble, ReadBool and Write calls, so no amount is kept
 * in a field. The element tag is stored in _tag and reported through EleTag. Subclasses override
 * EleTag to report their own fixed tag instead.
 */
using Core.Sys;

namespace Ixrerio.Data.ClaimDoc
{
	/// <summary>
	/// ACV document.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations=false)]
	public class ACVProofOfLossDoc : ProofOfLossDoc, Jalterel.Core.Project.ClaimDoc.IAcvProofOfLossDoc
	{
		internal static readonly XMLTag ATTR_BLDG_AMT = XMLTagStrings.GetTag( "buildingAmt");
		internal static readonly XMLTag ATTR_BLKT = XMLTagStrings.GetTag( "blanket");
		internal static readonly XMLTag ATTR_BLKT_AMT = XMLTagStrings.GetTag( "blanketAmt");
		internal static readonly XMLTag ATTR_CNTS_AMT = XMLTagStrings.GetTag( "contentsAmt");

		/// <summary>
		/// Tag this element was created with. The copy constructor takes it from the peer's EleTag,
		/// so for a subclass instance it is whatever that subclass's override reports.
		/// </summary>
		private readonly XMLTag _tag;
		
		/// <summary>
		/// Create.
		/// </summary>
		public ACVProofOfLossDoc(XMLTag tag) : base(tag)
		{
			_tag = tag;
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		public ACVProofOfLossDoc([NotNull] ACVProofOfLossDoc peer) : base (peer)
		{
			_tag = peer.EleTag;
		}
		
		/// <summary>
		/// Create an ACV doc in the specified element of the parent.
		/// </summary>
		/// <param name="parent">The Parent Doc</param>
		public ACVProofOfLossDoc( [NotNull] XactDoc parent, XMLTag tag) : base( parent, tag)
		{
			_tag = tag;
		}

		#region SCHEMA REFLECTION

		public double BuildingAmount { [SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double, Use=SchemaUsage.optional, RequiresReview=true)] get { return ReadDouble( ATTR_BLDG_AMT); } set { Write( ATTR_BLDG_AMT, value); } }

		public bool Blanket { [SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool, Use=SchemaUsage.optional, RequiresReview=true)] get { return ReadBool( ATTR_BLKT); } set { Write( ATTR_BLKT, value); } }

		public double BlanketAmount { [SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double, Use=SchemaUsage.optional, RequiresReview=true)] get { return ReadDouble( ATTR_BLKT_AMT); } set { Write( ATTR_BLKT_AMT, value); } }

		public double ContentsAmount { [SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double, Use=SchemaUsage.optional, RequiresReview=true)] get { return ReadDouble( ATTR_CNTS_AMT); } set { Write( ATTR_CNTS_AMT, value); } }

		#endregion SCHEMA REFLECTION

		/// <summary>
		/// Blanket coverage replaces the split limits rather than adding to them. With Blanket
		/// false, 100000 building and 40000 contents give 140000. With Blanket true only
		/// BlanketAmount counts, whatever the other two hold.
		/// </summary>
		[MethodCertified]
		public double CoverageAmt { [SchemaMethod(ExcludeFromSchema=true)] get { return Blanket ? BlanketAmount : BuildingAmount + ContentsAmount; } }

		protected override XMLTag EleTag { get { return _tag; } }
	}
}
