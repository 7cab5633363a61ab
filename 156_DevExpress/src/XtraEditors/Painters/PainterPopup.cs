/*
 * Shared base for the popup editor painters here; adds nothing to button-edit painting.
 */
namespace DevExpress.XtraEditors.Painters {
	using DevExpress.Utils.Paint;
	using DevExpress.XtraEditors.ViewInfo;
	using DevExpress.XtraEditors.Persistent;
	public class PainterPopup : PainterButtonEdit {
	}
}
