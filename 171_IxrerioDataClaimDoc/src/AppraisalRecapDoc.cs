/*
 * Models an APPRAISAL_RECAP element: a print flag and a deductible as attributes, three narrative
 * texts as child elements, and one AppraisalLossRecap child built on demand. It follows the same
 * pattern as AppraisalPlusDoc. The child is cached in _lossRecap from first access until
 * DestroySubElements sets the field to null. Setting LossRecap fills that child through Assign
 * instead of swapping the reference.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ClaimDoc {

	/// <summary>
	/// <para><b>Real Appraisal Recap</b></para>
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class AppraisalRecapDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.IAppraisalRecapDoc
	{
		/// <summary>
		/// Returns the concrete child through the lazy getter, so access through the interface
		/// creates the child if it is absent.
		/// </summary>
		Jalterel.Core.Project.ClaimDoc.IAppraisalLossRecap Jalterel.Core.Project.ClaimDoc.IAppraisalRecapDoc.LossRecap { get { return LossRecap; } }

		#region private constants

		/// <summary>
		/// Tag strings are looked up once per type. The cause, salvage and exclusions element tags
		/// use the same strings as in AppraisalPlusDoc.
		/// </summary>
		internal static readonly XMLTag
			TAG_NAME = XMLTagStrings.GetTag( "APPRAISAL_RECAP" ),
			ELE_CAUSE_LOSS = XMLTagStrings.GetTag( "CAUSE_OF_LOSS" ),
			ELE_SALVAGE = XMLTagStrings.GetTag( "SALVAGE" ),
			ELE_EXCLUSIONS = XMLTagStrings.GetTag( "EXCLUSIONS" ),
			ATTR_DED = XMLTagStrings.GetTag( "deducible" ),
			ATTR_OK_TO_PRINT = XMLTagStrings.GetTag( "okToPrint" );

		#endregion


		/// <summary>
		/// Null until LossRecap is first read, and null again after DestroySubElements.
		/// </summary>
		private AppraisalLossRecap _lossRecap;

		public AppraisalRecapDoc()
			: base( TAG_NAME )
		{
		}

		public AppraisalRecapDoc( [NotNull] AppraisalRecapDoc peer )
			: base( peer )
		{
		}

		#region protected methods & properties

		public AppraisalRecapDoc( [NotNull] XactDoc parent )
			: base( parent, TAG_NAME )
		{
		}

		#endregion

		protected override void DestroySubElements()
		{
			_lossRecap = null;
		}

		/// <summary>
		/// Never returns null. A missing child is built with this doc as parent and cached before
		/// it is returned.
		/// </summary>
		[NotNull]
		public AppraisalLossRecap LossRecap
		{
			[SchemaMethod(
			SchemaType = SchemaType.Element,
			Recurrance = Recurrance.ZeroToOne,
			RequiresReview = true)]
			get {
				if (_lossRecap == null)
					_lossRecap = new AppraisalLossRecap( this );
				return _lossRecap;
			}
			set { LossRecap.Assign( value ); }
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
		/// Stored as the text of a child element through the editor text helpers, not as an
		/// attribute like OkToPrint and Deductible.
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

		protected override XMLTag EleTag
		{
			get { return TAG_NAME; }
		}
	}
}
