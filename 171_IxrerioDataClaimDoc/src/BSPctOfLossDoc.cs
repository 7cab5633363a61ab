/*
 * Models a fee computed as a percentage of a loss amount, storing the loss in lossAmt and taking
 * Percent and the flags from BSFeesDoc.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ClaimDoc
{
	[ClassCertified( NoMonetaryCalculations = false )]
	public class BSPctOfLossDoc : BSFeesDoc, Jalterel.Core.Project.ClaimDoc.IBSPctOfLossDoc
	{
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "PCT_OF_LOSS" );
		internal static readonly XMLTag ATTR_LOSS = XMLTagStrings.GetTag( "lossAmt" );
		#region constructors
		public BSPctOfLossDoc()
			: base( TAG_NAME )
		{
		}

		public BSPctOfLossDoc( [NotNull]BSPctOfLossDoc peer )
			: base( peer )
		{
		}

		public BSPctOfLossDoc( [NotNull]XactDoc parent )
			: base( parent, TAG_NAME )
		{
		}
		#endregion constructors

		#region methods
		/// <summary>
		/// Returns the fixed PCT_OF_LOSS tag rather than the one BSFeesDoc keeps in _tag.
		/// </summary>
		protected override XMLTag EleTag
		{
			get { return TAG_NAME; }
		}

		#endregion methods
		#region SubElements
		#endregion SubElements
		#region Attributes
		public double Loss
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Recurrance = Recurrance.One, Use = SchemaUsage.optional, RequiresReview=true  )]
			get
			{
				return ReadDouble( ATTR_LOSS );
			}
			set
			{
				Write( ATTR_LOSS, value );
			}
		}
		#endregion Attributes

		/// <summary>
		/// Loss times Percent over 100 with no rounding, unlike BSAdminFeeDoc: a loss of 12,345 at
		/// 2.5 percent returns 308.625.
		/// </summary>
		[MethodCertified( Review = MethodReview.ContainsMonetaryCalculation )]
		public override double Total
		{
			[SchemaMethod( ExcludeFromSchema = true )]
			get { return Loss * Percent / 100.0; }
		}
	}
}
