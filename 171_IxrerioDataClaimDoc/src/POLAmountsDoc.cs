/*
 * Wraps one XML element that carries blanket, building and contents amounts as double attributes,
 * and totals them under either a blanket rule or a split rule. The tag is supplied by the caller,
 * so one class serves several differently named children, such as the ACV, depreciation,
 * deductible and repair elements of a proof of loss.
 */
using Core.Sys;

namespace Ixrerio.Data.ClaimDoc
{
	/// <summary>
	/// Container for blanket, building and contents amounts.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations=false)]
	public class POLAmountsDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.IPOLAmountsDoc
	{
		internal static readonly XMLTag ATTR_BLANKET = XMLTagStrings.GetTag( "blanket");
		internal static readonly XMLTag ATTR_BLDG = XMLTagStrings.GetTag( "building");
		internal static readonly XMLTag ATTR_CNTS = XMLTagStrings.GetTag( "contents");

		/// <summary>
		/// Tag chosen by the creator and returned by EleTag. The copy constructor reads it from the
		/// peer.
		/// </summary>
		private readonly XMLTag _tag;

		public POLAmountsDoc(XMLTag tag) : base(tag)
		{
			_tag = tag;
		}
		public POLAmountsDoc([NotNull] POLAmountsDoc peer) : base (peer)
		{
			_tag = peer.EleTag;
		}

		public POLAmountsDoc( [NotNull] XactDoc parent, XMLTag tag) : base( parent, tag)
		{
			_tag = tag;
		}

		#region GET AMOUNT

		/// <summary>
		/// Blanket and split amounts are alternatives. With isBlanket true, Blanket is returned
		/// alone (for example 50000). With isBlanket false, Building plus Contents is returned
		/// (30000 + 15000 = 45000).
		/// </summary>
		[MethodCertified]
		public double Total( bool isBlanket)
		{
			if ( isBlanket)
				return Blanket;
			return Building + Contents;
		}

		#endregion GET AMOUNT

		#region SCHEMA REFLECTION

		public double Blanket { [SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double, Use=SchemaUsage.optional, RequiresReview=true)] get { return ReadDouble( ATTR_BLANKET); } set { Write( ATTR_BLANKET, value); } }

		public double Building { [SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double, Use=SchemaUsage.optional, RequiresReview=true)] get { return ReadDouble( ATTR_BLDG); } set { Write( ATTR_BLDG, value); } }

		public double Contents { [SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double, Use=SchemaUsage.optional, RequiresReview=true)] get { return ReadDouble( ATTR_CNTS); } set { Write( ATTR_CNTS, value); } }

		#endregion

		protected override XMLTag EleTag { get { return _tag; } }
	}
}
