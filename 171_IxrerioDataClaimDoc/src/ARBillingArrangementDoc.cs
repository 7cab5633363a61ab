/*
 * Wraps one BILLING_ARRANGEMENT XML element and exposes its four boolean attributes as typed
 * properties. No property has a field of its own. Getters go through the inherited ReadBool and
 * setters through Write, each keyed by a static tag, so the element holds all the state. The
 * constructors build a standalone element, a copy of a peer, or a child under a parent XactDoc;
 * AssignmentReferralDoc uses the last one.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ClaimDoc {

	[ClassCertified( NoMonetaryCalculations = true )]
	public class ARBillingArrangementDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.IARBillingArrangementDoc
	{
		#region private constants

		/// <summary>
		/// Each tag is looked up once per type through XMLTagStrings.GetTag. Every instance shares
		/// the same objects as its element name and attribute keys.
		/// </summary>
		internal static readonly XMLTag
			TAG_NAME = XMLTagStrings.GetTag( "BILLING_ARRANGEMENT" ),
			ATTR_CLIENT_SPECIFIC = XMLTagStrings.GetTag( "clientSpecific" ),
			ATTR_T_AND_E = XMLTagStrings.GetTag( "teBillingMethod" ),
			ATTR_FEE_SCHEDULED = XMLTagStrings.GetTag( "feeScheduledAssignment" ),
			ATTR_LIMITED_ASSIGNMENT = XMLTagStrings.GetTag( "limitedAssignment" );

		#endregion

		public ARBillingArrangementDoc()
			: base( TAG_NAME )
		{
		}

		public ARBillingArrangementDoc( [NotNull] ARBillingArrangementDoc peer )
			: base( peer )
		{
		}

		#region protected methods & properties

		public ARBillingArrangementDoc( [NotNull] XactDoc parent )
			: base( parent, TAG_NAME )
		{
		}

		/// <summary>
		/// Gives the base the element name, the same tag the constructors pass down.
		/// </summary>
		protected override XMLTag EleTag
		{
			get { return TAG_NAME; }
		}

		#endregion

		public bool ClientSpecific
		{
			[SchemaMethod(
			SchemaType = SchemaType.Attribute,
			TypeOfData = TypeOfData.type_xbool,
			Use = SchemaUsage.required,
			RequiresReview = true)]
			get { return ReadBool( ATTR_CLIENT_SPECIFIC ); }
			set { Write( ATTR_CLIENT_SPECIFIC, value ); }
		}

		public bool TandE
		{
			[SchemaMethod(
			SchemaType = SchemaType.Attribute,
			TypeOfData = TypeOfData.type_xbool,
			Use = SchemaUsage.required,
			RequiresReview = true)]
			get { return ReadBool( ATTR_T_AND_E ); }
			set { Write( ATTR_T_AND_E, value ); }
		}

		public bool FeeScheduled
		{
			[SchemaMethod(
			SchemaType = SchemaType.Attribute,
			TypeOfData = TypeOfData.type_xbool,
			Use = SchemaUsage.required,
			RequiresReview = true)]
			get { return ReadBool( ATTR_FEE_SCHEDULED ); }
			set { Write( ATTR_FEE_SCHEDULED, value ); }
		}

		public bool LimitedAssignment
		{
			[SchemaMethod(
			SchemaType = SchemaType.Attribute,
			TypeOfData = TypeOfData.type_xbool,
			Use = SchemaUsage.required,
			RequiresReview = true)]
			get { return ReadBool( ATTR_LIMITED_ASSIGNMENT ); }
			set { Write( ATTR_LIMITED_ASSIGNMENT, value ); }
		}
	}
}
