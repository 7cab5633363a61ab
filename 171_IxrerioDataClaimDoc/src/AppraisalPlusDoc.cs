/*
 * Models an APPRAISAL_PLUS element that holds three kinds of content: scalar attributes
 * (construction, occupancy, deductible, print flag), narrative text stored in child elements
 * through ReadEditorText and WriteEditorText, and one AppraisalLossRecap child. The child is
 * cached in _lossRecap from its first access until DestroySubElements clears the field. After
 * that, the next access builds a fresh child under this doc. Callers that go through the
 * IAppraisalPlusDoc interface reach the same cached child.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ClaimDoc {

	/// <summary>
	/// <para><b>Real Appraisal with Narrative</b></para>
	/// </summary>
	public class AppraisalPlusDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.IAppraisalPlusDoc
	{
		/// <summary>
		/// Forwards to the concrete LossRecap getter, so an interface caller also triggers the lazy
		/// creation.
		/// </summary>
		Jalterel.Core.Project.ClaimDoc.IAppraisalLossRecap Jalterel.Core.Project.ClaimDoc.IAppraisalPlusDoc.LossRecap { get { return LossRecap; } }

		#region private constants

		internal static readonly XMLTag
			TAG_NAME = XMLTagStrings.GetTag( "APPRAISAL_PLUS" ),
			ATTR_CONSTRUCTION = XMLTagStrings.GetTag( "construction" ),
			ATTR_OCCUPANCY = XMLTagStrings.GetTag( "occupancy" ),
			ELE_CAUSE_LOSS = XMLTagStrings.GetTag( "CAUSE_OF_LOSS" ),
			ELE_SALVAGE = XMLTagStrings.GetTag( "SALVAGE" ),
			ELE_EXCLUSIONS = XMLTagStrings.GetTag( "EXCLUSIONS" ),
			ELE_OTHER_INS = XMLTagStrings.GetTag( "OTHER_INSURANCE" ),
			ATTR_DED = XMLTagStrings.GetTag( "deductible" ),
			ATTR_OK_TO_PRINT = XMLTagStrings.GetTag( "okToPrint" );

		#endregion

		/// <summary>
		/// Holds the loss recap child. It is null until LossRecap is first read, and null again
		/// after DestroySubElements.
		/// </summary>
		private AppraisalLossRecap _lossRecap;

		public AppraisalPlusDoc()
			: base( TAG_NAME )
		{
		}

		public AppraisalPlusDoc( [NotNull] AppraisalPlusDoc peer )
			: base( peer )
		{
		}

		#region protected methods & properties

		public AppraisalPlusDoc( [NotNull] XactDoc parent )
			: base( parent, TAG_NAME )
		{
		}


		#endregion

		/// <summary>
		/// Drops the cached child reference so it is not reused. The next LossRecap read constructs
		/// a new AppraisalLossRecap with this doc as its parent.
		/// </summary>
		protected override void DestroySubElements()
		{
			_lossRecap = null;
		}

		public bool OkToPrint
		{
			[SchemaMethod(
				 SchemaType = SchemaType.Attribute,
				 TypeOfData = TypeOfData.type_xbool,
				 Use = SchemaUsage.required,
				 RequiresReview = true )]
			get { return ReadBool( ATTR_OK_TO_PRINT ); }
			set { Write( ATTR_OK_TO_PRINT, value ); }
		}

		/// <summary>
		/// Stored as a double attribute. The class only reads and writes this value and does no
		/// rounding or arithmetic on it.
		/// </summary>
		public double Deductible
		{
			[SchemaMethod(
				SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_double,
				Use = SchemaUsage.required,
				RequiresReview = true)]
			get { return ReadDouble( ATTR_DED ); }
			set { Write( ATTR_DED, value ); }
		}

		/// <summary>
		/// The getter creates the child on first use, so it never returns null. The setter does not
		/// replace _lossRecap. It calls Assign on the child the getter returns, so the field keeps
		/// pointing at the object built with this doc as parent.
		/// </summary>
		[NotNull]
		public AppraisalLossRecap LossRecap
		{
			[SchemaMethod(
			SchemaType = SchemaType.Element,
			Recurrance = Recurrance.ZeroToOne,
			RequiresReview = true)]
			get
			{
				if ( _lossRecap == null )
					_lossRecap = new AppraisalLossRecap( this );
				return _lossRecap;
			}
			set { LossRecap.Assign( value ); }
		}

		[NotNull]
		public string Construction
		{
			[SchemaMethod(
				SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_string,
				Use = SchemaUsage.required,
				RequiresReview = true)]
			get { return ReadString( ATTR_CONSTRUCTION ); }
			set { Write( ATTR_CONSTRUCTION, value ); }
		}

		[NotNull]
		public string Occupancy
		{
			[SchemaMethod(
				SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_string,
				Use = SchemaUsage.required,
				RequiresReview = true)]
			get { return ReadString( ATTR_OCCUPANCY ); }
			set { Write( ATTR_OCCUPANCY, value ); }
		}

		/// <summary>
		/// These narrative fields are child elements rather than attributes, which is why they use
		/// the editor text helpers. The schema allows zero or one of each.
		/// </summary>
		[NotNull]
		public string CauseOfLoss
		{
			[SchemaMethod(
			SchemaType = SchemaType.Element,
			TypeOfData = TypeOfData.type_string,
			Recurrance = Recurrance.ZeroToOne,
			RequiresReview = true)]
			get { return ReadEditorText( ELE_CAUSE_LOSS ); }
			set { WriteEditorText( ELE_CAUSE_LOSS, value ); }
		}

		[NotNull]
		public string Salvage
		{
			[SchemaMethod(
			SchemaType = SchemaType.Element,
			TypeOfData = TypeOfData.type_string,
			Recurrance = Recurrance.ZeroToOne,
			RequiresReview = true)]
			get { return ReadEditorText( ELE_SALVAGE ); }
			set { WriteEditorText( ELE_SALVAGE, value ); }
		}

		[NotNull]
		public string Exclusions
		{
			[SchemaMethod(
			SchemaType = SchemaType.Element,
			TypeOfData = TypeOfData.type_string,
			Recurrance = Recurrance.ZeroToOne,
			RequiresReview = true)]
			get { return ReadEditorText( ELE_EXCLUSIONS ); }
			set { WriteEditorText( ELE_EXCLUSIONS, value ); }
		}

		[NotNull]
		public string OtherInsurance
		{
			[SchemaMethod(
			SchemaType = SchemaType.Element,
			TypeOfData = TypeOfData.type_string,
			Recurrance = Recurrance.ZeroToOne,
			RequiresReview = true)]
			get { return ReadEditorText( ELE_OTHER_INS ); }
			set { WriteEditorText( ELE_OTHER_INS, value ); }
		}

		protected override XMLTag EleTag
		{
			get { return TAG_NAME; }
		}
	}
}
