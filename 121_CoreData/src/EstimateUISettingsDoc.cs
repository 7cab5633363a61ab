using Core.Sys;

namespace Core.Data
{
	public class EstimateUISettingsDoc : XactDoc
	{
		#region Constructors
		public EstimateUISettingsDoc()
			: base(TAG_ID)
		{ }

		public EstimateUISettingsDoc(EstimateUISettingsDoc peer) : base(peer)
		{ }
		#endregion

		#region Private Variables/Constants
		/// <summary>
		/// Both attribute tags are declared here, each with its property.
		/// </summary>
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("EstimateUISettings");
		private static readonly XMLTag ATTR_DISABLE_QE_DESC_PRED_TEXT = XMLTagStrings.GetTag("disableQeDescPredText");
		private static readonly XMLTag ATTR_EXPAND_ITEM_ACTIVITY_DETAILS = XMLTagStrings.GetTag("expandItemActivityDetails");
		#endregion

		#region Properties
		protected override XMLTag EleTag
		{
			get { return TAG_ID; }
		}

		/// <summary>
		/// Stored as an attribute on the EstimateUISettings element; the value read when the
		/// attribute is absent is decided by ReadBool.
		/// </summary>
		public bool ExpandItemActivityDetails
		{
			get { return this.ReadBool(ATTR_EXPAND_ITEM_ACTIVITY_DETAILS); }
			set { this.Write(ATTR_EXPAND_ITEM_ACTIVITY_DETAILS, value); }
		}
		/// <summary>
		/// Whether the quick-entry description box offers no predictive text; stored like
		/// ExpandItemActivityDetails. Named by Ixrerio.Busi.EstimateData (125).
		/// </summary>
		public bool DisableQEDescPredictiveText
		{
			get { return this.ReadBool(ATTR_DISABLE_QE_DESC_PRED_TEXT); }
			set { this.Write(ATTR_DISABLE_QE_DESC_PRED_TEXT, value); }
		}
		#endregion
	}
}
