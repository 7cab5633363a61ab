/*
 * Groups two admin fee forms under one BS_ADMIN_FEE element: a percentage fee (BSAdminFeeDoc) and
 * a flat rate (BSFlatRateDoc), plus checked and percentChecked flags. Each child is created lazily
 * on first access and cached in a field; DestroySubElements drops the caches so the next access
 * builds new ones.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ClaimDoc
{
	public class BSNewAdminFeeDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.IBSNewAdminFeeDoc
	{
		/// <summary>
		/// These explicit interface members hand out the same cached children as the public
		/// properties, typed as their interfaces.
		/// </summary>
		Jalterel.Core.Project.ClaimDoc.IBSFlatRateDoc Jalterel.Core.Project.ClaimDoc.IBSNewAdminFeeDoc.FlatRate { get { return FlatRate; } }
		Jalterel.Core.Project.ClaimDoc.IBSAdminFeeDoc Jalterel.Core.Project.ClaimDoc.IBSNewAdminFeeDoc.PercentFee { get { return PercentFee; } }

		#region constants
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("BS_ADMIN_FEE");

		internal static readonly XMLTag ATTR_PERCENT_CHECKED = XMLTagStrings.GetTag("percentChecked");
		internal static readonly XMLTag ATTR_CHECKED = XMLTagStrings.GetTag("checked");
		#endregion constants

		#region constructors
		public BSNewAdminFeeDoc()
			: base( TAG_NAME )
		{
		}

		public BSNewAdminFeeDoc( [NotNull]BSNewAdminFeeDoc peer )
			: base( peer )
		{
		}

		public BSNewAdminFeeDoc( [NotNull]XactDoc parent )
			: base( parent, TAG_NAME )
		{
		}
		#endregion constructors

		#region methods
		protected override XMLTag EleTag
		{
			get { return TAG_NAME; }
		}

		/// <summary>
		/// Clears both cached child wrappers; PercentFee and FlatRate recreate them, attached to
		/// this element, on the next access.
		/// </summary>
		protected override void DestroySubElements()
		{
			_oldAdminFee = null;
			_flatRate = null;
		}

		#endregion methods

		#region SubElements
		/// <summary>
		/// Never returns null: the getter creates the child with this element as parent when none
		/// is cached. The setter keeps the cached object and calls Assign on it with the given
		/// value instead of replacing the reference.
		/// </summary>
		[NotNull]
		public BSAdminFeeDoc PercentFee
		{
			[SchemaMethod( SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview=true  )]
			get
			{
				if ( _oldAdminFee == null )
				{
					_oldAdminFee = new BSAdminFeeDoc( this );
				}
				return _oldAdminFee;
			}
			set
			{
				PercentFee.Assign( value );
			}

		}

		/// <summary>
		/// Same lazy creation and Assign-based setter as PercentFee.
		/// </summary>
		[NotNull]
		public BSFlatRateDoc FlatRate
		{
			[SchemaMethod( SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview=true  )]
			get
			{
				if ( _flatRate == null )
				{
					_flatRate = new BSFlatRateDoc( this );
				}
				return _flatRate;
			}
			set
			{
				FlatRate.Assign( value );
			}

		}
		#endregion SubElements

		#region Attributes
		/// <summary>
		/// Uses the percentChecked attribute; IsChecked below uses checked, not the isChecked name
		/// used by the fee and expense elements.
		/// </summary>
		public bool PercentChecked
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Recurrance = Recurrance.One, Use = SchemaUsage.optional, RequiresReview=true  )]
			get
			{
				return ReadBool( ATTR_PERCENT_CHECKED );
			}
			set
			{
				Write( ATTR_PERCENT_CHECKED, value );
			}
		}
		public bool IsChecked
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Recurrance = Recurrance.One, Use = SchemaUsage.optional, RequiresReview=true  )]
			get
			{
				return ReadBool( ATTR_CHECKED );
			}
			set
			{
				Write( ATTR_CHECKED, value );
			}
		}
		#endregion Attributes

		#region Members
		private BSAdminFeeDoc _oldAdminFee = null;
		private BSFlatRateDoc _flatRate = null;
		#endregion Members

	}
}
