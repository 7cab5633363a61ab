/*
 * A multiline text editor built on TextEdit. It sets the inner text box up for wrapped, vertically
 * scrolling input and then keeps those settings in step with the PersistentMemoEdit properties.
 * Whether Return and Tab are claimed by the editor depends on AcceptsReturn and AcceptsTab. When
 * they are accepted, OnKeyDown writes the line break or tab into Text at the selection itself
 * instead of passing the key to the base. The inner box is kept on the view info's edit rectangle.
 */
namespace DevExpress.XtraEditors{
	using System.Windows.Forms;
	using System.ComponentModel;
	using System.Drawing;
	using System.ComponentModel.Design.Serialization;
	using DevExpress.XtraEditors.ViewInfo;
	using DevExpress.XtraEditors.Persistent;
	using DevExpress.XtraEditors.Controls;
	[ToolboxItem(true)] 
	public class MemoEdit : TextEdit {
		public MemoEdit() : this(null) {}
		public MemoEdit(PersistentMemoEdit p) : base(p) {
		}
		/// <summary>
		/// These are starting values only; UpdateTextBoxProperties later replaces WordWrap,
		/// ScrollBars, AcceptsTab and AcceptsReturn with the Properties values, while Multiline
		/// stays true.
		/// </summary>
		protected override void InitializeComponent() {
			base.InitializeComponent();
			textBoxEditor.Multiline = true;
			textBoxEditor.WordWrap = true;
			textBoxEditor.AcceptsTab = false;
			textBoxEditor.AcceptsReturn = true;
			textBoxEditor.ScrollBars = ScrollBars.Vertical;
		}
		/// <summary>
		/// A positive LinesCount forces a resize check even when the base finds no reason for one.
		/// </summary>
		protected override bool CheckResize() {
			return base.CheckResize() || Properties.LinesCount > 0;
		}

		/// <summary>
		/// Return and Tab are decided by the Properties flags alone, before the base is consulted.
		/// </summary>
		protected override bool IsNeededKeyCore(KeyEventArgs e) {
			if(e.KeyCode == Keys.Return)
				return Properties.AcceptsReturn;
			if(e.KeyCode == Keys.Tab)
				return Properties.AcceptsTab;
			bool res = base.IsNeededKeyCore(e);
			// Up and Down without Ctrl are claimed even when the base declines them.
			if(!res && !e.Control) {
				if(e.KeyCode == Keys.Up || 
					e.KeyCode == Keys.Down || 
					e.KeyCode == Keys.Return || 
					e.KeyCode == Keys.Return
					) return true;
			}
			return res;
		}

        /// <summary>
        /// The Properties getter casts with "as", so it yields null if PropertiesCore holds any
        /// other type.
        /// </summary>
        protected override void CreateProperties() {
            PropertiesCore = new PersistentMemoEdit();
        }
		/// <summary>
		/// Gets the MemoEdit's editor properties.
		/// </summary>
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[Browsable(true)] 
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Category("Appearance")]
		public PersistentMemoEdit Properties { 
			get { return base.Properties as PersistentMemoEdit; } 
            set { base.Properties = value; }
		}

		/// <summary>
		/// Bounds are written only when they differ, so an unchanged rectangle causes no relayout.
		/// </summary>
		protected override void CalcTextboxSize() {
			Rectangle r = (viewInfo as TextEditViewInfo).EditRect;
			if(r != textBoxEditor.Bounds)
				textBoxEditor.Bounds = r;
		}

		/// <summary>
		/// Each setting is copied only when it differs, unless always is true; Multiline is forced
		/// to true whatever Properties says.
		/// </summary>
		protected override void UpdateTextBoxProperties(bool always) 
		{
			base.UpdateTextBoxProperties (always);
			if(textBoxEditor.WordWrap != Properties.WordWrap || always) textBoxEditor.WordWrap = Properties.WordWrap;
			if(textBoxEditor.ScrollBars != Properties.ScrollBars || always) textBoxEditor.ScrollBars = Properties.ScrollBars;
			if(textBoxEditor.AcceptsTab != Properties.AcceptsTab || always) textBoxEditor.AcceptsTab = Properties.AcceptsTab;
			if(textBoxEditor.AcceptsReturn != Properties.AcceptsReturn || always) textBoxEditor.AcceptsReturn = Properties.AcceptsReturn;
			if(!textBoxEditor.Multiline || always) textBoxEditor.Multiline = true;
		}

		/// <summary>
		/// Example: Text "abcd", SelectionStart 1, SelectionLength 2, Return accepted gives "a" +
		/// "\r\n" + "d" = "a\r\nd", and the caret moves to 1 + 2 = 3, just after the break, with no
		/// selection.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e) {
			string insStr = string.Empty;
			if(e.KeyCode == Keys.Return && Properties.AcceptsReturn) {
				insStr = "\r\n";
			}
			if(e.KeyCode == Keys.Tab && Properties.AcceptsTab) {
				insStr = "\t";
			}
			// Layout is suspended around the edit, and Handled stops any further handling of the
			// key; keys not inserted here go to the base handler.
			if(insStr.Length > 0) {
                if (textBoxEditor != null)
                    textBoxEditor.SuspendLayout();
				string s = Text.Substring(0, SelectionStart) + insStr + Text.Substring(SelectionStart + SelectionLength);
				Text = s;
				SelectionStart += insStr.Length;
				SelectionLength = 0;
				ScrollToCaret();
				e.Handled = true;
                if (textBoxEditor != null)
                    textBoxEditor.ResumeLayout();
			}
			else base.OnKeyDown (e);
		}
	}
}
