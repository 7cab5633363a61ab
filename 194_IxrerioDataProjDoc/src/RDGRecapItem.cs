/*
 * Recap entries for a document tree. An abstract base stores description, percentage, RCV,
 * depreciation and ACV; a rate-bearing subclass takes its element tag per instance; and overhead,
 * profit, permit, sales tax and category entries each add a coverage-info child that is created on
 * first read. Each property reads and writes through the inherited ReadString, ReadDouble and
 * Write calls, keyed by a static tag, so none of these classes keeps the values in its own fields.
 * RDGRecapSalesTaxesDoc collects tax entries as appended children, and its five-value Add builds,
 * fills and appends one entry in a single call.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	public abstract class RDGRecapItem : XactDoc
	{
		/// <summary>
		/// Attribute tags shared by every recap entry, resolved once per type through
		/// XMLTagStrings.GetTag.
		/// </summary>
		static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag( "desc");
		static readonly XMLTag ATTR_RCV = XMLTagStrings.GetTag( "rcv");
		static readonly XMLTag ATTR_PERCENT = XMLTagStrings.GetTag( "percentage");
		static readonly XMLTag ATTR_DEPREC = XMLTagStrings.GetTag( "deprec");
		static readonly XMLTag ATTR_ACV = XMLTagStrings.GetTag( "acv");
		/// <summary>
		/// The three constructors mirror XactDoc: a bare element with a tag, a copy of a peer, or a
		/// child created under a parent with a tag.
		/// </summary>
		protected RDGRecapItem( XMLTag tag) : base( tag) { }
		protected RDGRecapItem( RDGRecapItem peer) : base( peer) { }
		protected RDGRecapItem( XactDoc parent, XMLTag tag) : base( parent, tag) { }

		public string Desc
		{
			[	SchemaMethod(	SchemaType=SchemaType.Attribute,
				TypeOfData=TypeOfData.type_string, 
				MaxLength=50, 
				Documentation=
				@"Description.",
				Use=SchemaUsage.required,
				RequiresReview=true)]
			get { return ReadString( ATTR_DESC);	}
			set { Write( ATTR_DESC, value);	}
		}
		/// <summary>
		/// The schema declares two fraction digits, but the setter writes the value exactly as
		/// given and does no rounding here.
		/// </summary>
		public double Percentage
		{
			[	SchemaMethod(	SchemaType=SchemaType.Attribute,
				TypeOfData=TypeOfData.type_double, 
				FractionDigits=2,
				Use=SchemaUsage.required, 
				Documentation=
				@"Percentage the rcv represents of the total.",
				RequiresReview=true)]
			get { return ReadDouble( ATTR_PERCENT);	}
			set { Write( ATTR_PERCENT, value);	}
		}
		public double RCV
		{
			[	SchemaMethod(	SchemaType=SchemaType.Attribute,
				TypeOfData=TypeOfData.type_double,
				Use=SchemaUsage.required,
				Documentation=
				@"Replacement Cost Value for this entry.",
				RequiresReview=true)]
			get { return ReadDouble( ATTR_RCV);	}
			set { Write( ATTR_RCV, value);}
		}
		public double ACV
		{
			[	SchemaMethod(	SchemaType=SchemaType.Attribute,
				TypeOfData=TypeOfData.type_double,
				Documentation=
				@"Actual Cost Value of the Overhead or Profit.",
				Use=SchemaUsage.required,
				RequiresReview=true)]
			get { return ReadDouble( ATTR_ACV);	}
			set { Write( ATTR_ACV, value);}
		}
		public double Deprec
		{
			[	SchemaMethod(	SchemaType=SchemaType.Attribute,
				TypeOfData=TypeOfData.type_double, 
				Documentation=
				@"Depreciation amount of the Overhead or Profit.",
				Use=SchemaUsage.required,
				RequiresReview=true)]
			get { return ReadDouble( ATTR_DEPREC);	}
			set { Write( ATTR_DEPREC, value);	}
		}
	}

	[ ClassCertified( NoMonetaryCalculations=true) ]
	public class RecapRateDoc : RDGRecapItem
	{
		static readonly XMLTag RATE = XMLTagStrings.GetTag( "rate");

		/// <summary>
		/// Element tag supplied at construction and returned by EleTag, so one class can serve
		/// several element names, such as OVERHEAD and PROFIT in the subclasses below.
		/// </summary>
		readonly XMLTag	_tag;

		public RecapRateDoc( XMLTag TAG_NAME) : base( TAG_NAME) { _tag = TAG_NAME; }
		/// <summary>
		/// The copy takes the peer's EleTag, so it keeps the same element name as the source rather
		/// than a fixed one.
		/// </summary>
		public RecapRateDoc( RecapRateDoc peer) : base( peer) { _tag = peer.EleTag; }
		public RecapRateDoc( XactDoc parent, XMLTag TAG_NAME) : base( parent, TAG_NAME) { _tag = TAG_NAME; }

		public double Rate
		{
			[	SchemaMethod(	SchemaType=SchemaType.Attribute,
				TypeOfData=TypeOfData.type_double, 
				Documentation=
				@"Rate of this sales tax.",
				Use=SchemaUsage.required,
				RequiresReview=true)]
			get { return ReadDouble( RATE);	}
			set { Write( RATE, value);		}
		}

		override protected XMLTag EleTag { get { return _tag; }	}
	}

	[ClassCertified( NoMonetaryCalculations=true)]
	public class RDGRecapOverheadOrProfitDoc : RecapRateDoc
	{
		/// <summary>
		/// Cached coverage child. It is built on the first read of CoverageInfo and reset to null
		/// by DestroySubElements.
		/// </summary>
		RDCovInfoDoc _covInfo;

		public RDGRecapOverheadOrProfitDoc( XMLTag TAG_NAME) : base( TAG_NAME) { }
		public RDGRecapOverheadOrProfitDoc( RDGRecapOverheadOrProfitDoc peer) : base( peer) { }
		public RDGRecapOverheadOrProfitDoc( XactDoc parent, XMLTag TAG_NAME) : base( parent, TAG_NAME) { }

		public	RDCovInfoDoc	CoverageInfo
		{
			[	SchemaMethod(
				SchemaType=SchemaType.Element, 
				Recurrance=Recurrance.ZeroToOne,
				RequiresReview=true)]
			get 
			{
				// The getter never returns null: on first access it creates the child with this
				// entry as its parent and caches it.
				if ( _covInfo == null)
					_covInfo = new RDCovInfoDoc( this);
				return _covInfo;
			}
			set 
			{
				// The setter copies the incoming object into the cached child through Assign
				// instead of replacing the reference, so the stored child is always the one
				// created with this entry as parent.
				CoverageInfo.Assign( value);
			}
		}

		protected override void DestroySubElements()
		{
			// Dropping the cache means the next read of CoverageInfo builds a fresh child.
			_covInfo = null;
		}
	}

	[ClassCertified( NoMonetaryCalculations=true)]
	public class RDGRecapOverheadDoc : RDGRecapOverheadOrProfitDoc
	{
		static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "OVERHEAD");

		public RDGRecapOverheadDoc() : base( TAG_NAME) { }
		public RDGRecapOverheadDoc(RDGRecapOverheadDoc peer) : base( peer) { }
		public RDGRecapOverheadDoc(XactDoc parent) : base( parent, TAG_NAME) { }
	}

	[ClassCertified( NoMonetaryCalculations=true)]
	public class RDGRecapProfitDoc : RDGRecapOverheadOrProfitDoc
	{
		static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "PROFIT");

		public RDGRecapProfitDoc() : base( TAG_NAME) { }
		public RDGRecapProfitDoc(RDGRecapProfitDoc peer) : base( peer) { }
		public RDGRecapProfitDoc(XactDoc parent) : base( parent, TAG_NAME) { }
	}

	[ClassCertified( NoMonetaryCalculations=true)]
	public class RDGRecapPermitDoc : RDGRecapItem
	{
		RDCovInfoDoc _covInfo;
		static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "RECAP_PERMIT");

		public RDGRecapPermitDoc() : base( TAG_NAME) { }
		public RDGRecapPermitDoc(RDGRecapPermitDoc peer) : base( peer) { }
		public RDGRecapPermitDoc(XactDoc parent) : base( parent, TAG_NAME) { }

		public	RDCovInfoDoc	CoverageInfo
		{
			[	SchemaMethod(
				SchemaType=SchemaType.Element, 
				Recurrance=Recurrance.ZeroToOne,
				RequiresReview=true)]
			get 
			{
				if ( _covInfo == null)
					_covInfo = new RDCovInfoDoc( this);
				return _covInfo;
			}
			set 
			{
				CoverageInfo.Assign( value);
			}
		}

		protected override void DestroySubElements()
		{
			_covInfo = null;
			// Clears the local cache first, then lets the base class tear down whatever
			// sub-elements it tracks.
			base.DestroySubElements ();
		}
	}

	[ClassCertified( NoMonetaryCalculations=true)]
	public class RDGRecapTaxDoc : RecapRateDoc
	{
		RDCovInfoDoc _covInfo;
		static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "SALES_TAX");

		public RDGRecapTaxDoc() : base( TAG_NAME) { }
		public RDGRecapTaxDoc(RDGRecapTaxDoc peer) : base( peer) { }
		public RDGRecapTaxDoc(XactDoc parent) : base( parent, TAG_NAME) { }

		public	RDCovInfoDoc	CoverageInfo
		{
			[	SchemaMethod(
				SchemaType=SchemaType.Element, 
				Recurrance=Recurrance.ZeroToOne,
				RequiresReview=true)]
			get 
			{
				if ( _covInfo == null)
					_covInfo = new RDCovInfoDoc( this);
				return _covInfo;
			}
			set 
			{
				CoverageInfo.Assign( value);
			}
		}

		protected override void DestroySubElements()
		{
			_covInfo = null;
		}
	}

	/// <summary>
	/// Marks this element as the schema container for RDGRecapTaxDoc entries.
	/// </summary>
	[SchemaElement(AsContainerInSchemaFor="Ixrerio.Data.ProjDoc.RDGRecapTaxDoc")]
	[ClassCertified( NoMonetaryCalculations=true)]
	public class RDGRecapSalesTaxesDoc : XactDoc
	{
		static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "SALES_TAXES");

		public RDGRecapSalesTaxesDoc() : base( TAG_NAME) { }
		public RDGRecapSalesTaxesDoc(RDGRecapSalesTaxesDoc peer) : base( peer) { }
		public RDGRecapSalesTaxesDoc(XactDoc parent) : base( parent, TAG_NAME) { }

		public void Add( RDGRecapTaxDoc toAdd)
		{
			AppendChild( toAdd);
		}

		/// <summary>
		/// The arguments map onto properties in a different order than they are listed:
		/// Add("State", 100, 10, 90, 6.5) gives Desc "State", RCV 100, Deprec 10, ACV 90 and
		/// Percentage 6.5. Rate and CoverageInfo are left unset.
		/// </summary>
		public RDGRecapTaxDoc Add( string desc, double rcvTaxAmt, double deprec, double acvTaxAmt, double percentage)
		{
			RDGRecapTaxDoc	newTax = new RDGRecapTaxDoc();
			newTax.Desc		= desc;
			newTax.Percentage		= percentage;
			newTax.RCV		= rcvTaxAmt;
			newTax.Deprec	= deprec;
			newTax.ACV		= acvTaxAmt;

			// The new entry is returned after it is appended, so the caller can still set Rate or
			// coverage info on it.
			Add( newTax);
			return newTax;
		}
	}

	[ClassCertified( NoMonetaryCalculations=true)]
	public class RDGRecapCat : RDGRecapItem
	{
		RDCovInfoDoc _covs;
		static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "CATEGORY");

		public RDGRecapCat() : base( TAG_NAME) { }
		public RDGRecapCat(RDGRecapCat peer) : base( peer) { }
		public RDGRecapCat(XactDoc parent) : base( parent, TAG_NAME) { }
		protected override void DestroySubElements()
		{
			_covs = null;
			base.DestroySubElements ();
		}

		public	RDCovInfoDoc		Coverages
		{
			[	SchemaMethod(	SchemaType=SchemaType.Element, 
				Recurrance=Recurrance.ZeroToOne,
				RequiresReview=true)]
			get 
			{
				if ( _covs == null)
					_covs = new RDCovInfoDoc( this);
				return _covs;
			}
			set 
			{
				Coverages.Assign( value);
			}
		}
		/// <summary>
		/// Unlike RecapRateDoc, a category always reports the fixed CATEGORY tag.
		/// </summary>
		protected override XMLTag EleTag	{ get { return TAG_NAME; } }
	}
}
