// Stand-in, written for this project: smaller parts of the grid that the project's grid code
// uses: the detail tip of master rows, the custom filter dialogs, the print info, the print
// designer frame and the card view type. Not the vendor's code.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Grid {
	// Lists the relations of a master row over its cell; a click opens that relation's detail.
	public class DetailTip : Control {
		GridView view;
		int rowHandle;
		public DetailTip(GridView view, int rowHandle) {
			this.view = view;
			this.rowHandle = rowHandle;
			Visible = false;
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
		}
		public int RowHandle { get { return rowHandle; } set { rowHandle = value; } }
		string[] Relations {
			get {
				int count = view.GetRelationCount(rowHandle);
				string[] res = new string[Math.Max(0, count)];
				for(int i = 0; i < res.Length; i++) res[i] = view.GetRelationName(rowHandle, i);
				return res;
			}
		}
		public bool CanShowTip { get { return view.IsMasterRow(rowHandle) && Relations.Length > 0; } }
		public Size CalcSize() {
			int w = 0, h = 0;
			using(Graphics g = CreateGraphics()) {
				foreach(string s in Relations) {
					SizeF sz = g.MeasureString(s, Font);
					w = Math.Max(w, (int)sz.Width + 6);
					h += Font.Height + 2;
				}
			}
			return new Size(w, h + 2);
		}
		public void ShowTip() {
			Visible = true;
			BringToFront();
			Invalidate();
		}
		public void HideTip() { Visible = false; }
		protected override void OnPaint(PaintEventArgs e) {
			using(SolidBrush back = new SolidBrush(BackColor)) e.Graphics.FillRectangle(back, ClientRectangle);
			e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, Width - 1, Height - 1);
			int y = 1;
			using(SolidBrush fore = new SolidBrush(ForeColor)) {
				foreach(string s in Relations) {
					e.Graphics.DrawString(s, Font, fore, 3, y);
					y += Font.Height + 2;
				}
			}
		}
		protected override void OnMouseUp(MouseEventArgs e) {
			base.OnMouseUp(e);
			int index = (e.Y - 1) / (Font.Height + 2);
			HideTip();
			if(index >= 0 && index < view.GetRelationCount(rowHandle)) view.SetMasterRowExpandedEx(rowHandle, index, true);
		}
	}

	// The dialog of a custom column filter: one condition on the column's values.
	public class FilterCustomDialog : Form {
		protected GridColumn column;
		protected ComboBox operatorBox;
		protected TextBox valueBox;
		static readonly string[] operators = { "=", "<>", ">", ">=", "<", "<=", "Like" };
		public FilterCustomDialog(GridColumn column) {
			this.column = column;
			Text = "Custom Filter" + (column == null ? string.Empty : " - " + column.Caption);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = MaximizeBox = false;
			ClientSize = new Size(320, 80);
			operatorBox = new ComboBox();
			operatorBox.DropDownStyle = ComboBoxStyle.DropDownList;
			operatorBox.Items.AddRange(operators);
			operatorBox.SelectedIndex = 0;
			operatorBox.SetBounds(8, 10, 80, 21);
			valueBox = new TextBox();
			valueBox.SetBounds(96, 10, 216, 21);
			Button ok = new Button();
			ok.Text = "OK";
			ok.SetBounds(156, 46, 75, 24);
			ok.Click += new EventHandler(OnOkClick);
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.SetBounds(237, 46, 75, 24);
			Controls.AddRange(new Control[] { operatorBox, valueBox, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
		}
		// The filter string of the condition, such as "[Price] > 10".
		protected virtual string BuildFilter() {
			if(column == null) return string.Empty;
			string value = valueBox.Text.Replace("'", "''");
			string field = "[" + column.FieldName + "]";
			string op = (string)operatorBox.SelectedItem;
			if(op == "Like") return field + " LIKE '" + value + "'";
			Type t = column.ColumnType;
			bool quote = t == typeof(string) || t == typeof(DateTime) || t == typeof(object);
			return field + " " + op + " " + (quote ? "'" + value + "'" : value);
		}
		void OnOkClick(object sender, EventArgs e) {
			if(column != null) column.FilterInfo = new ColumnFilterInfo(ColumnFilterType.DisplayCriteria, valueBox.Text, BuildFilter());
			DialogResult = DialogResult.OK;
		}
	}

	// The custom filter dialog that may also name another column of the view.
	public class FilterCustomDialog2 : FilterCustomDialog {
		GridColumns columns;
		public FilterCustomDialog2(GridColumn column, GridColumns columns) : base(column) {
			this.columns = columns;
		}
	}
}

namespace DevExpress.XtraGrid.Views.Printing {
	public class PrintInfoArgs {
		public PrintInfoArgs(BaseView view, DevExpress.XtraPrinting.IPrintingSystem ps,
			DevExpress.XtraPrinting.IBrickGraphics graph, int indent, int level) {
			View = view;
			PrintingSystem = ps;
			Graph = graph;
			Indent = indent;
			Level = level;
		}
		public BaseView View;
		public DevExpress.XtraPrinting.IPrintingSystem PrintingSystem;
		public DevExpress.XtraPrinting.IBrickGraphics Graph;
		public int Indent, Level;
	}
	// Prints a grid view through a printing system. No printing system is present here (see
	// PrintHelper), so there is nothing to put bricks on and the parts print nothing.
	public class GridViewPrintInfo {
		PrintInfoArgs args;
		public GridViewPrintInfo(PrintInfoArgs args) { this.args = args; }
		public PrintInfoArgs Args { get { return args; } }
		public void PrintHeader(DevExpress.XtraPrinting.IBrickGraphics graph) { }
		public void PrintRows(DevExpress.XtraPrinting.IBrickGraphics graph) { }
		public void PrintFooter(DevExpress.XtraPrinting.IBrickGraphics graph) { }
	}
	// The designer page of a grid view's print options.
	public class GridViewPrinting : DevExpress.Utils.Frames.XtraFrame {
		public GridViewPrinting() { }
	}
}

namespace DevExpress.XtraGrid.Views.Card {
	// The card view type, named by the designer frame; the project creates no card views.
	public class CardView : ColumnView {
		public CardView() : base(null) { }
		protected override BaseView CreateInstance() { return new CardView(); }
	}
}
