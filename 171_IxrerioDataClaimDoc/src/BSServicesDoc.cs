using System;
using Core.Sys;

namespace Ixrerio.Data.ClaimDoc {	

	/// <summary>
	/// Base data class for billed services
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = false )]
	public abstract class BSServicesDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.IBSServicesDoc
	{
		#region private constants

		/// <summary>
		/// Subclasses supply their own element tag; these attribute names are shared by every
		/// service kind.
		/// </summary>
		internal static readonly XMLTag
			ATTR_CHECKED = XMLTagStrings.GetTag( "isChecked" ),
			ATTR_RATE = XMLTagStrings.GetTag( "rate" ),
			ATTR_HRS = XMLTagStrings.GetTag( "hours" ),
			ATTR_TAXABLE = XMLTagStrings.GetTag( "isTaxable" );

		#endregion

		/// <summary>
		/// Element name passed in by the subclass; EleTag returns it.
		/// </summary>
		private readonly XMLTag _tag;

		protected BSServicesDoc( XMLTag tag )
			: base( tag )
		{
			_tag = tag;
		}

		/// <summary>
		/// The copy constructor takes _tag from the peer, so EleTag on a copy returns the same tag.
		/// </summary>
		protected BSServicesDoc( [NotNull] BSServicesDoc peer )
			: base( peer )
		{
			_tag = peer._tag;
		}

		#region protected methods & properties

		protected BSServicesDoc( [NotNull] XactDoc parent, XMLTag tag )
			: base( parent, tag )
		{
			_tag = tag;
		}

		#endregion

		/// <summary>
		/// The hours that we are going to use in our bill.
		/// </summary>
		public double Hours
		{
			[SchemaMethod(
			SchemaType = SchemaType.Attribute,
			TypeOfData = TypeOfData.type_double,
			Use = SchemaUsage.required,
			RequiresReview = true)]
			get { return ReadDouble( ATTR_HRS ); }
			set { Write( ATTR_HRS, value ); }
		}

		/// <summary>
		/// Whether we are billing these services.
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
		/// The hourly rate that we are using in our bill.
		/// </summary>
		public double Rate
		{
			[SchemaMethod(
			SchemaType = SchemaType.Attribute,
			TypeOfData = TypeOfData.type_double,
			Use = SchemaUsage.required,
			RequiresReview = true)]
			get { return ReadDouble( ATTR_RATE ); }
			set { Write( ATTR_RATE, value ); }
		}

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

		/// <summary>
		/// The total that we are billing for these services.
		/// </summary>
		[MethodCertified]
		public double Total
		{
			// Rounded to cents, so 12.5 hours at 33.333 gives 416.66 rather than 416.6625.
			[SchemaMethod( ExcludeFromSchema = true )]
			get { return Math.Round( Rate * Hours, 2 ); }
		}

		/// <summary>
		/// Returns the tag given to the constructor, letting one base class serve several element
		/// names.
		/// </summary>
		protected override XMLTag EleTag
		{
			get { return _tag; }
		}
	}
}
