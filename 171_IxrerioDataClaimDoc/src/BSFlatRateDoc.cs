/*
 * Holds one FLAT_RATE element with three attributes: whether the flat rate applies, its fee as a
 * double, and whether it is taxable. Each property reads and writes its attribute directly through
 * the inherited helpers. The class computes nothing from the fee.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ClaimDoc {

	/// <summary>
	/// Flat Rate
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class BSFlatRateDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.IBSFlatRateDoc
	{
		#region private constants

		/// <summary>
		/// These are per-type tags. isChecked and isTaxable use the same strings as the matching
		/// tags in BSServicesDoc.
		/// </summary>
		internal static readonly XMLTag
			TAG_NAME = XMLTagStrings.GetTag( "FLAT_RATE" ),
			ATTR_CHECKED = XMLTagStrings.GetTag( "isChecked" ),
			ATTR_FEE = XMLTagStrings.GetTag( "fee" ),
			ATTR_TAXABLE = XMLTagStrings.GetTag( "isTaxable" );

		#endregion

		public BSFlatRateDoc()
			: base( TAG_NAME )
		{
		}

		public BSFlatRateDoc( [NotNull] BSFlatRateDoc peer )
			: base( peer )
		{
		}

		#region protected methods & properties

		/// <summary>
		/// Creates the element as a child of parent under the FLAT_RATE tag.
		/// </summary>
		public BSFlatRateDoc( [NotNull] XactDoc parent )
			: base( parent, TAG_NAME )
		{
		}

		protected override XMLTag EleTag
		{
			get { return TAG_NAME; }
		}

		#endregion

		/// <summary>
		/// Whether we are billing a flat rate.
		/// </summary>
		public bool IsChecked
		{
			[SchemaMethod(
			SchemaType = SchemaType.Attribute,
			TypeOfData = TypeOfData.type_xbool,
			Use = SchemaUsage.required,
			RequiresReview = true)]
			get { return ReadBool( ATTR_CHECKED ); }
			set { Write( ATTR_CHECKED, value ); }
		}

		/// <summary>
		/// The fee we are charging for the flat rate.
		/// </summary>
		public double Fee
		{
			// Returns Fee exactly as stored. Unlike BSServicesDoc.Total, no rounding is applied
			// here.
			[SchemaMethod(
			SchemaType = SchemaType.Attribute,
			TypeOfData = TypeOfData.type_double,
			Use = SchemaUsage.required,
			RequiresReview = true)]
			get { return ReadDouble( ATTR_FEE ); }
			set { Write( ATTR_FEE, value ); }
		}

		/// <summary>
		/// Whether the flat rate is taxable.
		/// </summary>
		public bool IsTaxable
		{
			[SchemaMethod(
			SchemaType = SchemaType.Attribute,
			TypeOfData = TypeOfData.type_xbool,
			Use = SchemaUsage.required,
			RequiresReview = true)]
			get { return ReadBool( ATTR_TAXABLE ); }
			set { Write( ATTR_TAXABLE, value ); }
		}

	}
}
