/*
 * Extends the popup view state with a sizing flag and a lookup box text. While PopupSizing is set,
 * every hit test reports Popup, whatever the point. Compare checks these two fields only when the
 * base already reports equal.
 */
namespace DevExpress.XtraEditors.ViewInfo {
	using System;
	using System.Windows.Forms;
	using DevExpress.XtraEditors;
	using DevExpress.XtraEditors.Persistent;
	using DevExpress.XtraEditors.Controls;
	using DevExpress.Utils;
	using DevExpress.Utils.Paint;

	public class LookUpEditViewInfo : PopupViewInfo
	{
		internal bool PopupSizing;
		internal string lookUpBoxText;
		public LookUpEditViewInfo(PersistentBaseEdit persist) : base(persist) {
			PopupSizing = false;
			lookUpBoxText = String.Empty;
		}
		public override ObjectType HitTestInfo(int x, int y) {
			if(PopupSizing) return ObjectType.Popup;
			return base.HitTestInfo(x, y);
		}
		public override void Assign(BaseEditViewInfo viewInfo) {
			base.Assign (viewInfo);
			if(viewInfo is LookUpEditViewInfo) {
				LookUpEditViewInfo info = viewInfo as LookUpEditViewInfo;
				this.PopupSizing = info.PopupSizing;
				this.lookUpBoxText = info.lookUpBoxText;
			}
		}

		public override bool Compare(BaseEditViewInfo viewInfo) {
			bool result = base.Compare (viewInfo);
			LookUpEditViewInfo info = viewInfo as LookUpEditViewInfo;
			// Both fields join the equality test, but unlike the rectangle checks in sibling
			// classes, nothing is added to UpdateRegion here.
			if(info != null && result)
				result = PopupSizing == info.PopupSizing && lookUpBoxText == info.lookUpBoxText;
			return result;
		}
	}
}
