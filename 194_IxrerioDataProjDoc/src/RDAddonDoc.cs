/*
 * Holds one overhead-or-profit figure as attributes of an XML element whose tag is chosen by
 * whoever creates it, so one class can back both an OVERHEAD and a PROFIT element. Every
 * constructor stores the tag in _tag and EleTag returns it, so the copy constructor keeps the
 * peer's tag. Rate and Amount read and write their attributes directly, while Base can only be
 * read.
 */
using Core.Data;
using Core.Data.SollaTro;
using Core.Sys;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;

namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// Represents an Overhead or Profit value.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class RDAddonDoc : XactDoc
	{

		#region Methods

		/// <summary>
		/// Constructor.
		/// </summary>
		public RDAddonDoc( XMLTag tag ) : base( tag ) { _tag = tag; }

		/// <summary>
		/// Copy Constructor.
		/// </summary>
		/// <param name="peer">Original</param>
		public RDAddonDoc( RDAddonDoc peer ) : base( peer ) { _tag = peer._tag; }

		/// <summary>
		/// Constructor unattached to a parent.
		/// </summary>
		/// <param name="parent">Parent document.</param>
		/// <param name="tag">Element tag name.</param>
		public RDAddonDoc( XactDoc parent, XMLTag tag ) : base( parent, tag ) { _tag = tag; }

		#endregion

		#region Properties

		public double Rate
		{
			// The schema allows at most 999.9 with one fractional digit, so 12.5 fits its range
			// but 12.55 does not.
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, MaxInclusive = 999.9,
				FractionDigits = 1, Documentation = "Overhead or Profit rate.", Use = SchemaUsage.optional, RequiresReview = true )]
			get { return ReadDouble( ATTR_RATE ); }

			set { Write( ATTR_RATE, value ); }
		}

		/// <summary>
		/// There is no setter, so this class only reads a base attribute that the element already
		/// carries.
		/// </summary>
		public double Base
		{
			[SchemaMethod( SchemaType=SchemaType.Attribute, TypeOfData = TypeOfData.type_double, 
				MaxInclusive = 9.999999999E7, RequiresReview = true, FractionDigits = 2,
				Documentation = "Base for the tax. As of version 27.5, this attribute is no longer written out. (Do not Remove until version 30.0)", Use = SchemaUsage.optional)]
			get
			{
				return ReadDouble( ATTR_BASE );
			}
		}

		public double Amount
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, MaxInclusive = 9.9999999999E8, FractionDigits = 2, AllowNeg = true,
				Documentation = "Calculated amount of Overhead or Profit.", Use = SchemaUsage.optional,
				RequiresReview = true )]
			get { return ReadDouble( ATTR_AMOUNT ); }
			set { Write( ATTR_AMOUNT, value ); }
		}

		#endregion

		#region Constants

		internal static readonly XMLTag ATTR_RATE = XMLTagStrings.GetTag( "rate" );
		internal static readonly XMLTag ATTR_BASE = XMLTagStrings.GetTag( "base" );
		internal static readonly XMLTag ATTR_AMOUNT = XMLTagStrings.GetTag( "amount" );

		#endregion

		/// <summary>
		/// Only the base-class Assign runs here. Because _tag is readonly, EleTag still reports the
		/// tag this object was built with, even when the peer came from an element with the other
		/// tag.
		/// </summary>
		public void Assign( RDAddonDoc peer ) { base.Assign( peer ); }

		protected override XMLTag EleTag { get { return _tag; } }

		/// <summary>
		/// Every constructor sets this once, and EleTag reports it. It is readonly, so the element
		/// name cannot change after construction.
		/// </summary>
		private readonly XMLTag _tag;
	}
}
