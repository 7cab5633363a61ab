/*
 * Adds a search string to the popup editor's view state. Assign copies the string, and when
 * Compare finds it changed, the whole edit area is repainted.
 */
namespace DevExpress.XtraEditors.ViewInfo {
	using System;

	using DevExpress.XtraEditors;
	using DevExpress.XtraEditors.Persistent;
	using DevExpress.XtraEditors.Controls;

	public class ComboBoxViewInfo : PopupViewInfo {
		public	String FindString;
		public ComboBoxViewInfo(PersistentBaseEdit persist) : base(persist) {
		}

		public override void Assign(BaseEditViewInfo viewInfo) {
			base.Assign (viewInfo);
			if(viewInfo is ComboBoxViewInfo) {
				this.FindString = ((ComboBoxViewInfo)viewInfo).FindString;
			}
		}

		public override bool Compare(BaseEditViewInfo viewInfo) {
			bool result = base.Compare (viewInfo);
			ComboBoxViewInfo info = viewInfo as ComboBoxViewInfo;
			if(info != null) {
				// Both operands are strings, so the comparison is by value and equal texts count
				// as unchanged.
				if(FindString != info.FindString) {
					if(UpdateRegion != null)
						UpdateRegion.Union(EditRect);
					result = false;
				}
			}
			return result;
		}
	}
}
