// Stand-in, written for this project: the tool tip window of the grid, the designer frame base,
// the about box with serial number, the string-to-object converter of the serializer and the
// designer editors for flags and objects, written from how the project's code uses them. Not the
// vendor's code.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace DevExpress.Utils.Win {
	// A small window that shows one line of text near a point of the screen.
	public class ToolTipWindow : IDisposable {
		Form window;
		Label label;
		string toolTip = string.Empty;
		StringAlignment toolTipAlignment = StringAlignment.Near;
		public ToolTipWindow() { }
		public string ToolTip {
			get { return toolTip; }
			set {
				toolTip = value == null ? string.Empty : value;
				if(label != null) {
					label.Text = toolTip;
					window.ClientSize = label.PreferredSize;
				}
			}
		}
		// Near shows the tip to the right of the point, Far to the left of it.
		public StringAlignment ToolTipAlignment { get { return toolTipAlignment; } set { toolTipAlignment = value; } }
		public bool Visible { get { return window != null && window.Visible; } }
		void CreateWindow() {
			if(window != null) return;
			window = new Form();
			window.FormBorderStyle = FormBorderStyle.None;
			window.ShowInTaskbar = false;
			window.TopMost = true;
			window.StartPosition = FormStartPosition.Manual;
			window.BackColor = SystemColors.Info;
			label = new Label();
			label.AutoSize = true;
			label.ForeColor = SystemColors.InfoText;
			label.BorderStyle = BorderStyle.FixedSingle;
			label.Dock = DockStyle.Fill;
			window.Controls.Add(label);
		}
		public void ShowTip(Point screenPoint, Point alignPoint) {
			CreateWindow();
			label.Text = toolTip;
			window.ClientSize = label.PreferredSize;
			int x = toolTipAlignment == StringAlignment.Far ? alignPoint.X - window.Width : screenPoint.X;
			window.Location = new Point(x, screenPoint.Y);
			if(!window.Visible) window.Show();
		}
		public void HideTip() {
			if(window != null && window.Visible) window.Hide();
		}
		public void Dispose() {
			if(window != null) window.Dispose();
			window = null;
			label = null;
		}
	}
}

namespace DevExpress.Utils.Frames {
	// A designer page: a caption over a main panel; InitFrame gives it the object it edits.
	public class XtraFrame : UserControl {
		protected Label lbCaption;
		protected Panel pnlMain;
		XtraFrameBaseInit frameInit;
		bool havePG, autoApply = true;
		public event MouseEventHandler ShowPGMenu;
		public XtraFrame() : this(0) { }
		public XtraFrame(int i) {
			lbCaption = new Label();
			lbCaption.Dock = DockStyle.Top;
			lbCaption.Height = 24;
			lbCaption.TextAlign = ContentAlignment.MiddleLeft;
			pnlMain = new Panel();
			pnlMain.Dock = DockStyle.Fill;
		}
		// True when the frame shows a property grid.
		public bool HavePG { get { return havePG; } protected set { havePG = value; } }
		// When set, changes made in the frame go to the edited object at once.
		public bool AutoApply { get { return autoApply; } set { autoApply = value; } }
		public Size UserControlSize { get { return Size; } }
		public XtraFrameBaseInit FrameInit { get { return frameInit; } }
		public object EditingObject { get { return frameInit == null ? null : frameInit.EditingObject; } }
		public virtual void InitFrame(XtraFrameBaseInit init) {
			frameInit = init;
			lbCaption.Text = init == null ? string.Empty : init.Caption;
			InitFrameCore();
		}
		protected virtual void InitFrameCore() { }
		protected void RaiseShowPGMenu(object sender, MouseEventArgs e) {
			if(ShowPGMenu != null) ShowPGMenu(sender, e);
		}
	}
}

namespace DevExpress.Utils.About {
	// The about box that checks a product serial number. No serial number is held here, so it
	// always shows the demo about box.
	public class AboutSN {
		public static void Show(string title, Type t, int[] productIds) {
			frmAbout.Show(title, t, true);
		}
	}
}

namespace DevExpress.Utils.Serializing.Helpers {
	// Turns a saved string back into a value of the given type through the type's converter.
	public class ObjectConverter {
		public static object StringToObject(string s, Type type) {
			if(type == null || type == typeof(string) || type == typeof(object)) return s;
			TypeConverter converter = TypeDescriptor.GetConverter(type);
			if(converter != null && converter.CanConvertFrom(typeof(string))) return converter.ConvertFromInvariantString(s);
			return s;
		}
		public static string ObjectToString(object value) {
			if(value == null) return null;
			TypeConverter converter = TypeDescriptor.GetConverter(value.GetType());
			if(converter != null && converter.CanConvertTo(typeof(string))) return converter.ConvertToInvariantString(value);
			return value.ToString();
		}
	}
}

namespace DevExpress.Utils.Editors {
	// The drop-down of the flags editor: one check box per flag of the edited enum.
	public class AttributesEditorForm : UserControl {
		AttributesEditor owner;
		CheckedListBox list;
		Type enumType;
		object editValue;
		public AttributesEditorForm(AttributesEditor owner) {
			this.owner = owner;
			list = new CheckedListBox();
			list.CheckOnClick = true;
			list.Dock = DockStyle.Fill;
			list.BorderStyle = BorderStyle.None;
			Controls.Add(list);
			Size = new Size(200, 160);
		}
		public object EditValue {
			get {
				if(enumType == null) return editValue;
				long value = 0;
				foreach(object item in list.CheckedItems) value |= Convert.ToInt64(Enum.Parse(enumType, (string)item));
				return Enum.ToObject(enumType, value);
			}
			set {
				editValue = value;
				list.Items.Clear();
				enumType = value == null ? null : value.GetType();
				if(enumType == null || !enumType.IsEnum) { enumType = null; return; }
				long current = Convert.ToInt64(value);
				foreach(string name in Enum.GetNames(enumType)) {
					long flag = Convert.ToInt64(Enum.Parse(enumType, name));
					if(flag == 0) continue;
					list.Items.Add(name, (current & flag) == flag);
				}
			}
		}
	}

	// A dialog that edits an object's properties in a property grid.
	public class ObjectEditor : Form {
		PropertyGrid grid;
		object editValue;
		public ObjectEditor(object value) {
			editValue = value;
			Text = "Object Editor";
			Size = new Size(360, 420);
			StartPosition = FormStartPosition.CenterParent;
			grid = new PropertyGrid();
			grid.Dock = DockStyle.Fill;
			grid.SelectedObject = value;
			Panel buttons = new Panel();
			buttons.Dock = DockStyle.Bottom;
			buttons.Height = 36;
			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.SetBounds(180, 6, 75, 24);
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.SetBounds(265, 6, 75, 24);
			buttons.Controls.Add(ok);
			buttons.Controls.Add(cancel);
			Controls.Add(grid);
			Controls.Add(buttons);
			AcceptButton = ok;
			CancelButton = cancel;
		}
		public object EditValue { get { return editValue; } }
	}
}
