/*
 * Records which loss categories a progress report covers, as boolean attributes on a fixed
 * element, together with a day count and contact-inspection text. It also totals the estimated
 * loss from a reserves document. GetTotalEstimatedLoss reads each flag and adds the matching
 * reserve only when that flag is set. The contact-inspection text is stored as a child element
 * through the editor-text helpers, not as an attribute.
 */
using System;
using Core.Sys;
using Ixrerio.Data.Contact;

namespace Ixrerio.Data.ClaimDoc
{
	[ClassCertified(NoMonetaryCalculations=false)]
	public class ProgressRptDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.IProgressRptDoc
	{
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "PROGRESS_RPT");

		internal static readonly XMLTag ATTR_BLDG_CHECKED = XMLTagStrings.GetTag( "bldgChecked");
		internal static readonly XMLTag ATTR_CONT_INSPECTION = XMLTagStrings.GetTag( "contactInsp");
		internal static readonly XMLTag ATTR_FRV_CHECKED = XMLTagStrings.GetTag( "frvChecked");
		internal static readonly XMLTag ATTR_LOSS_USE_CHECKED = XMLTagStrings.GetTag( "lossUseChecked");
		internal static readonly XMLTag ATTR_NUM_DAYS = XMLTagStrings.GetTag( "numDays");
		internal static readonly XMLTag ATTR_OTHER_CHECKED = XMLTagStrings.GetTag( "otherChecked");
		internal static readonly XMLTag ATTR_OTHER_STRUCT_CHECKED = XMLTagStrings.GetTag( "otherStructChecked");
		internal static readonly XMLTag ATTR_UPP_CHECKED = XMLTagStrings.GetTag( "uppChecked");
		
		public ProgressRptDoc() : base( TAG_NAME)
		{
			// Empty.
		}

		public ProgressRptDoc( ProgressRptDoc peer) : base( peer)
		{
			// Empty.
		}

		public ProgressRptDoc( XactDoc parent) : base( parent, TAG_NAME)
		{
			// Empty.
		}

		/// <summary>
		/// Maps each flag to one reserve field: building to Building, other structures to APS, UPP
		/// to Contents, loss of use to ALE, FRV to FRV and other to Other. With building and UPP
		/// checked and reserves of 20000 building and 5000 contents, the total is 25000. With no
		/// flags checked, the total is 0.
		/// </summary>
		[MethodCertified]
		public double GetTotalEstimatedLoss( AmountsExDoc reserves)
		{
			double total = 0;
			// The conditional operator reads a reserve field only when its flag is set. A null
			// reserves argument therefore throws only if at least one flag is checked.
			total += ( BuildingChecked ? reserves.Building : 0);
			total += ( OtherStructChecked ? reserves.APS : 0);
			total += ( UPPChecked ? reserves.Contents : 0);
			total += ( LossOfUseChecked ? reserves.ALE : 0);
			total += ( FRVChecked ? reserves.FRV : 0);
			total += ( OtherChecked ? reserves.Other : 0);
			return total;
		}

		#region SCHEMA REFLECTION

		public bool BuildingChecked { [SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool, Use=SchemaUsage.optional, RequiresReview=true)] get { return ReadBool( ATTR_BLDG_CHECKED); } set { Write( ATTR_BLDG_CHECKED, value); } }

		/// <summary>
		/// Kept as an element rather than an attribute, and read and written through ReadEditorText
		/// and WriteEditorText.
		/// </summary>
		public string ContactInspection { [SchemaMethod(SchemaType=SchemaType.Element, TypeOfData=TypeOfData.type_string, Recurrance=Recurrance.One, RequiresReview=true)] get { return ReadEditorText( ATTR_CONT_INSPECTION); } set { WriteEditorText( ATTR_CONT_INSPECTION, value); } }

		public bool FRVChecked { [SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool, Use=SchemaUsage.optional, RequiresReview=true)] get { return ReadBool( ATTR_FRV_CHECKED); } set { Write( ATTR_FRV_CHECKED, value); } }

		public bool LossOfUseChecked { [SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool, Use=SchemaUsage.optional, RequiresReview=true)] get { return ReadBool( ATTR_LOSS_USE_CHECKED); } set { Write( ATTR_LOSS_USE_CHECKED, value); } }

		/// <summary>
		/// An integer attribute read with ReadInt. GetTotalEstimatedLoss does not use it.
		/// </summary>
		public int NumDays { [SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_integer, Use=SchemaUsage.optional, RequiresReview=true)] get { return ReadInt( ATTR_NUM_DAYS); } set { Write( ATTR_NUM_DAYS, value); } }

		public bool OtherChecked { [SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool, Use=SchemaUsage.optional, RequiresReview=true)] get { return ReadBool( ATTR_OTHER_CHECKED); } set { Write( ATTR_OTHER_CHECKED, value); } }

		public bool OtherStructChecked { [SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool, Use=SchemaUsage.optional, RequiresReview=true)] get { return ReadBool( ATTR_OTHER_STRUCT_CHECKED); } set { Write( ATTR_OTHER_STRUCT_CHECKED, value); } }

		public bool UPPChecked { [SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool, Use=SchemaUsage.optional, RequiresReview=true)] get { return ReadBool( ATTR_UPP_CHECKED); } set { Write( ATTR_UPP_CHECKED, value); } }
		
		#endregion

		/// <summary>
		/// Always reports the fixed report tag used by the constructors.
		/// </summary>
		protected override XMLTag EleTag { get { return TAG_NAME; } }
	}
}
