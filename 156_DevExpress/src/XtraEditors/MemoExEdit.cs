/*
 * A memo editor that edits in a drop-down: CreatePopup gives PopupBase a MemoExPopup, and the
 * popup may open even when the editor is read-only. savePopupSize makes PopupBase record the
 * popup's size when destroying it and reuse that size the next time it creates one. While the
 * popup is open, arrow keys are claimed so they reach the key handlers that forward them to it.
 */
namespace DevExpress.XtraEditors{
	using System.Windows.Forms;
	using System.ComponentModel;
	using System.ComponentModel.Design.Serialization;
	using DevExpress.XtraEditors.Controls;
	using DevExpress.XtraEditors.ViewInfo;
	using DevExpress.XtraEditors.Persistent;

	[ToolboxItem(true)] 
	public class MemoExEdit : PopupBase {
		public MemoExEdit() : this(null) {}
		public MemoExEdit(PersistentMemoExEdit p) : base(p) {
		}

		internal MemoExPopup Popup {
			get { return base.Popup as MemoExPopup; }
			set { base.Popup = value; }
		}
        /// <summary>
        /// Replaces the base check against Properties.ReadOnly, so opening is never refused here.
        /// </summary>
        protected override bool CanPopupOpen {
            get {
                return true;
            }
        }
		protected override void InitializeComponent() {
			base.InitializeComponent();
			savePopupSize = true;
		}

		protected override void CreatePopup() {
			Popup = new MemoExPopup(this);
		} 

		/// <summary>
		/// Gets the MemoExEdit's editor properties.
		/// </summary>
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[Browsable(true)] 
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Category("Appearance")]
		public PersistentMemoExEdit Properties { 
			get { return base.Properties as PersistentMemoExEdit; } 
            set { base.Properties = value; }
		}
        protected override void CreateProperties() {
            PropertiesCore = new PersistentMemoExEdit();
        }

		/// <summary>
		/// Arrow keys are claimed only while the popup is visible; otherwise only what the base
		/// claims is kept.
		/// </summary>
		protected override bool IsNeededKeyCore(KeyEventArgs e) {
			if(base.IsNeededKeyCore(e)) return true;
			if(IsPopupOpen) {
				if(e.KeyCode == Keys.Down || 
					e.KeyCode == Keys.Up || 
					e.KeyCode == Keys.Right ||
				    e.KeyCode == Keys.Left
					) return true;
			}
			return false;
		}
	}

}
