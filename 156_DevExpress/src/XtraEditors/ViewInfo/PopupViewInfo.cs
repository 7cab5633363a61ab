/*
 * Base layout for popup editors. It adds PopupRect and moves it with the other bounds. Hit testing
 * reports Popup for a point inside it only when the base hit test found nothing there.
 */
namespace DevExpress.XtraEditors.ViewInfo {
	using System;
	using System.Drawing;

	using DevExpress.XtraEditors;
	using DevExpress.XtraEditors.Persistent;
	using DevExpress.XtraEditors.Controls;
	using DevExpress.XtraEditors.Popup;
	using DevExpress.Utils;
	using DevExpress.Utils.Paint;

	public class PopupViewInfo : ButtonEditViewInfo {
		public Rectangle PopupRect;

		protected override void OffsetCore(int x, int y) {
			base.OffsetCore (x, y);
			PopupRect.Offset(x, y);
		}

		public override ObjectType HitTestInfo(int x, int y) {
			ObjectType result = base.HitTestInfo(x, y);
			if(result == ObjectType.None && PopupRect.Contains(x, y))
				result = ObjectType.Popup;
			return result;
		}
		public PopupViewInfo(PersistentBaseEdit persist) : base(persist) {
		}
	}
}
