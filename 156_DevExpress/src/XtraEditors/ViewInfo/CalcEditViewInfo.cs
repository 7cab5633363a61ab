/*
 * Holds view state for a calculator-style popup editor. While the popup flag is set, the shown
 * text is the raw value's string instead of the base formatting. Assign and Compare carry that
 * flag, so a copied view info matches its source.
 */
namespace DevExpress.XtraEditors.ViewInfo {
	using System;
	using System.Windows.Forms;
	using DevExpress.XtraEditors;
	using DevExpress.XtraEditors.Persistent;
	using DevExpress.XtraEditors.Controls;
	using DevExpress.Utils;
	using DevExpress.Utils.Paint;

	public class CalcEditViewInfo : PopupViewInfo
	{
		internal bool isPopupOpen;

		public CalcEditViewInfo(PersistentBaseEdit persist) : base(persist) { isPopupOpen = false; }

		protected override void SetDisplayText()
		{
			if(isPopupOpen)
			{
				// Null and DBNull both show as empty text; any other value uses its own ToString
				// and skips the base formatting.
				displayText = EditValue == null || EditValue == DBNull.Value ? string.Empty : EditValue.ToString();
				return;
			}
			base.SetDisplayText();
		}
		public override void Assign(BaseEditViewInfo viewInfo)
		{
			base.Assign(viewInfo);
			if(viewInfo is CalcEditViewInfo)
				isPopupOpen = ((CalcEditViewInfo)viewInfo).isPopupOpen;
		}
		public override bool Compare(BaseEditViewInfo viewInfo) 
		{
			bool result = base.Compare(viewInfo);
			CalcEditViewInfo info = viewInfo as CalcEditViewInfo;
			if(info != null && result)
				result = isPopupOpen == info.isPopupOpen;
			return result;
		}
	}
}
