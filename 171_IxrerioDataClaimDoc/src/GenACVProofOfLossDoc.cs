/*
 * Models a proof of loss whose ACV, depreciation, deductible and repair figures are each a child
 * POLAmountsDoc element holding blanket, building and contents amounts, plus a time-of-loss
 * attribute. Each child document is created on first access and cached in a private field.
 * DestroySubElements drops those caches, so the next access builds fresh wrappers. Explicit
 * interface members expose the same children as IPOLAmountsDoc and convert the time of loss
 * between DateTime and XWDateTime.
 */
using System;
using Core.Sys;
namespace Ixrerio.Data.ClaimDoc
{
	[ClassCertified(NoMonetaryCalculations=true)]
	public class GenACVProofOfLossDoc : ACVProofOfLossDoc, Jalterel.Core.Project.ClaimDoc.IGenACVProofOfLossDoc
	{
		Jalterel.Core.Project.ClaimDoc.IPOLAmountsDoc Jalterel.Core.Project.ClaimDoc.IGenACVProofOfLossDoc.ACV { get { return ACV; } }
		Jalterel.Core.Project.ClaimDoc.IPOLAmountsDoc Jalterel.Core.Project.ClaimDoc.IGenACVProofOfLossDoc.Deductible { get { return Deductible; } }
		Jalterel.Core.Project.ClaimDoc.IPOLAmountsDoc Jalterel.Core.Project.ClaimDoc.IGenACVProofOfLossDoc.Depreciation { get { return Depreciation; } }
		Jalterel.Core.Project.ClaimDoc.IPOLAmountsDoc Jalterel.Core.Project.ClaimDoc.IGenACVProofOfLossDoc.RepairCost { get { return RepairCost; } }
		/// <summary>
		/// Setting through the interface wraps the DateTime in an XWDateTime in DateTime save
		/// format before it is written to the attribute.
		/// </summary>
		System.DateTime Jalterel.Core.Project.ClaimDoc.IGenACVProofOfLossDoc.TimeOfLoss { get { return TimeOfLoss.DateTime; } set { TimeOfLoss = new XWDateTime(value, SaveFormat.DateTime); } }

		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "ACV_PROOF_OF_LOSS");
		
		internal static readonly XMLTag ATTR_TIME = XMLTagStrings.GetTag( "timeOfLoss");
		internal static readonly XMLTag ATTR_ACV = XMLTagStrings.GetTag( "ACV");
		internal static readonly XMLTag ATTR_DEPRECIATION = XMLTagStrings.GetTag( "DEPRECIATION");
		internal static readonly XMLTag ATTR_DEDUCTIBLE = XMLTagStrings.GetTag( "DEDUCTIBLE");
		internal static readonly XMLTag ATTR_REPAIR = XMLTagStrings.GetTag( "REPAIR");
		
		/// <summary>
		/// Lazily built wrappers over the four child elements. Each stays null until its matching
		/// property is first read.
		/// </summary>
		private POLAmountsDoc _acvDoc;
		private POLAmountsDoc _depreciationDoc;
		private POLAmountsDoc _deductibleDoc;
		private POLAmountsDoc _repairDoc;

		public GenACVProofOfLossDoc() : base(TAG_NAME)
		{
			// Empty.
		}

		public GenACVProofOfLossDoc([NotNull] GenACVProofOfLossDoc peer) : base (peer)
		{
			// Empty.
		}

		public GenACVProofOfLossDoc( [NotNull] XactDoc parent) : base( parent, TAG_NAME)
		{
			// Empty.
		}

		#region DESTROY ELEMENTS

		/// <summary>
		/// Resets all four caches to null, so the next read of each property constructs a new
		/// POLAmountsDoc under this document.
		/// </summary>
		protected override void DestroySubElements()
		{
			_acvDoc=null;
			_depreciationDoc=null;
			_deductibleDoc=null;
			_repairDoc=null;
		}

		#endregion DESTROY ELEMENTS

		#region SCHEMA REFLECTION
		/// <summary>
		/// The setter does not replace the cached child. It fetches the existing ACV child,
		/// creating it if needed, and calls Assign on it with the given document. The other three
		/// amount properties follow the same pattern.
		/// </summary>
		[NotNull]
		public POLAmountsDoc ACV { [SchemaMethod(SchemaType=SchemaType.Element, Recurrance=Recurrance.One, RequiresReview=true)] get { return _acvDoc ?? ( _acvDoc = new POLAmountsDoc( this, ATTR_ACV)); } set { ACV.Assign( value); } }
		[NotNull]
		public POLAmountsDoc Depreciation { [SchemaMethod(SchemaType=SchemaType.Element, Recurrance=Recurrance.One, RequiresReview=true)] get { return _depreciationDoc ?? ( _depreciationDoc = new POLAmountsDoc( this, ATTR_DEPRECIATION)); } set { Depreciation.Assign( value); } }
		[NotNull]
		public POLAmountsDoc Deductible { [SchemaMethod(SchemaType=SchemaType.Element, Recurrance=Recurrance.One, RequiresReview=true)] get { return _deductibleDoc ?? ( _deductibleDoc = new POLAmountsDoc( this, ATTR_DEDUCTIBLE)); } set { Deductible.Assign( value); } }
		[NotNull]
		public POLAmountsDoc RepairCost { [SchemaMethod(SchemaType=SchemaType.Element, Recurrance=Recurrance.One, RequiresReview=true)] get { return _repairDoc ?? ( _repairDoc=new POLAmountsDoc(this, ATTR_REPAIR)); } set { RepairCost.Assign( value); } }
		/// <summary>
		/// Unlike the four amount children, the time of loss is a plain attribute read and written
		/// through ReadTime and WriteTime.
		/// </summary>
		[NotNull]
		public XWDateTime TimeOfLoss { [SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_XWDateTime, Use=SchemaUsage.optional, RequiresReview=true)] get { return ReadTime( ATTR_TIME); } set { WriteTime( ATTR_TIME, value); } }

		#endregion

		/// <summary>
		/// Always reports the fixed tag, whatever tag the base class stored.
		/// </summary>
		protected override XMLTag EleTag { get { return TAG_NAME; } }
	}

}
