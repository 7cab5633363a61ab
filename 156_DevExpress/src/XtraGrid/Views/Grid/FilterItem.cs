/*
 * Pairs display text with a value; ToString returns Text, so list controls show the text.
 */
namespace DevExpress.XtraGrid.Views.Grid {
	public class FilterItem {
		public string Text;
		private object val;

		public FilterItem(string text, object val) {
			this.val = val;
			Text = text;
		}
		public object Value { get { return val; } }
		public override string ToString() {
			return Text;
		}
	}
}
