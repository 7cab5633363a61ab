/*
 * Models an item's coverage breakdown as a container element, COV_INFO by default, holding one COV
 * child per coverage with its name, rate and amount as attributes. The container stores whatever
 * element tag its constructor receives and reports it through EleTag, so the same class can appear
 * under different element names. The child class only stores its three values. Rate and amount are
 * written independently, and neither is derived from the other or from an item total here.
 */
using Core.Data;
using Core.Sys;
using Core.Data.Estimation;

namespace Ixrerio.Data.ProjDoc
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public class RDCovInfoDoc : XactDocContainer<RDCovAmtDoc>
	{
		/// <summary>
		/// Used by the constructors that take no tag. The two that take one use theirs instead, and
		/// the peer constructor copies the peer's.
		/// </summary>
		internal static readonly XMLTag DEFAULT_TAG_NAME = XMLTagStrings.GetTag("COV_INFO");

		/// <summary>
		/// Holds the name of this coverage info tag.  The name is set by the constructor, which passes the info along
		/// to one of the base constructors, and is exposed through EleTag.
		/// </summary>
		private readonly XMLTag _tag;

		//------------------------------------------------------------------
		// RDCovInfoDoc
		// 
		//------------------------------------------------------------------
		public RDCovInfoDoc() : base(DEFAULT_TAG_NAME)
		{
			// C# runs the base constructor before this body, so _tag is still null while the base
			// constructor runs, even though the tag has already been passed to it.
			_tag = DEFAULT_TAG_NAME;
		}
		//------------------------------------------------------------------
		// RDCovInfoDoc
		// 
		//------------------------------------------------------------------
		public RDCovInfoDoc(XMLTag tag) : base(tag)
		{
			_tag = tag;
		}
		//------------------------------------------------------------------
		// RDCovInfoDoc
		// 
		//------------------------------------------------------------------
		public RDCovInfoDoc(RDCovInfoDoc peer) : base(peer)
		{
			// Copying the peer's tag keeps a container built under a non-default name under that
			// name; the base receives only the peer.
			_tag = peer._tag;
		}
		//------------------------------------------------------------------
		// RDCovInfoDoc
		// 
		//------------------------------------------------------------------
		public RDCovInfoDoc(XactDoc parent) : base(parent, DEFAULT_TAG_NAME)
		{
			_tag = DEFAULT_TAG_NAME;
		}
		//------------------------------------------------------------------
		// RDCovInfoDoc
		// 
		//------------------------------------------------------------------
		public RDCovInfoDoc(XactDoc parent, XMLTag tag) : base(parent, tag)
		{
			// Both the tag and the parent reach the base, and the same tag is kept for EleTag so
			// the two agree.
			_tag = tag;
		}
		//------------------------------------------------------------------
		// EleTag
		// 
		//------------------------------------------------------------------
		protected override XMLTag EleTag
		{
			get { return _tag; }
		}

	}

	[ClassCertified(NoMonetaryCalculations = true)]
	public class RDCovAmtDoc : XactDocContained
	{
		// Tags and Attributes Contained by this xml
		internal static readonly XMLTag TAG_NAME      = XMLTagStrings.GetTag("COV");
		/// <summary>
		/// Attribute tags are resolved once and shared across instances.
		/// </summary>
		internal static readonly XMLTag ATTR_NAME     = XMLTagStrings.GetTag("name");
		internal static readonly XMLTag ATTR_RATE	  = XMLTagStrings.GetTag("rate");
		internal static readonly XMLTag ATTR_AMOUNT   = XMLTagStrings.GetTag("amount");
		//------------------------------------------------------------------
		// Constructors
		//------------------------------------------------------------------
		public RDCovAmtDoc() : base(TAG_NAME)
		{}
		/// <summary>
		/// Unlike the container, this class has no parent constructor; children are built
		/// standalone or copied from a peer.
		/// </summary>
		public RDCovAmtDoc(RDCovAmtDoc peer) : base(peer)
		{}

		//------------------------------------------------------------------
		// Name
		// 
		//------------------------------------------------------------------
		public string Name
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, 
				  TypeOfData = TypeOfData.type_string, 
				  Use=SchemaUsage.optional, 
				  MaxLength = 500,
				  RequiresReview = true, 
				  Documentation="Coverage name.")]
			get { return ReadString(ATTR_NAME); }
			set { Write(ATTR_NAME, value); }
		}
		//------------------------------------------------------------------
		// Rate
		// 
		//------------------------------------------------------------------
		public double Rate
		{
			// Rate is a percentage of at most 100 with no negative values allowed, for example 25
			// for a quarter of the item. Amount is stored separately, so an item total of 400 at
			// rate 25 shows an Amount of 100 only if a caller writes 100.
			[SchemaMethod(SchemaType = SchemaType.Attribute, 
				TypeOfData = TypeOfData.type_double, 
				Use=SchemaUsage.optional, 
				MaxInclusive=100,
				FractionDigits=2,
				RequiresReview = true, 
				Documentation="The percentage of the item that applies to the coverage.")]
			get { return ReadDouble(ATTR_RATE); }
			set { Write(ATTR_RATE, value); }
		}
		//------------------------------------------------------------------
		// Amount
		// 
		//------------------------------------------------------------------
		public double Amount
		{
			// Amount, unlike Rate, allows negative values, as item Total does.
			[SchemaMethod(SchemaType = SchemaType.Attribute, 
				TypeOfData = TypeOfData.type_double, 
				Use=SchemaUsage.optional, 
				MaxInclusive=999999999.99,
				AllowNeg=true,
				FractionDigits=2,
				RequiresReview = true, 
				Documentation="Amount of the item total that applies to the coverage.")]
			get { return ReadDouble(ATTR_AMOUNT); }
			set { Write(ATTR_AMOUNT, value); }
		}
		//------------------------------------------------------------------
		// EleTag
		// 
		//------------------------------------------------------------------
		protected override XMLTag EleTag
		{
			get { return TAG_NAME; }
		}
		///------------------------------------------------------------------
		/// Assign
		///------------------------------------------------------------------
		public void Assign(RDCovAmtDoc peer)
		{
			// Typed overload for coverage peers; all the work is left to the base Assign.
			base.Assign(peer);
		}
	}
}
