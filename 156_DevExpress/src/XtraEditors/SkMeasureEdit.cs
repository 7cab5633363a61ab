/*
 * A popup editor whose drop-down is an SkMeasurePopup built around an SkMeasureData object. The
 * data is supplied at construction, and later assignments through Data are also pushed into an
 * existing popup. The popup is fixed at 200 by 200 pixels and its size is not remembered.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Persistent;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors {
	[ToolboxItem(true)]
	public class SkMeasureEdit : DevExpress.XtraEditors.PopupBase {
		public SkMeasureEdit() : this(null, new SkMeasureData()) {}

		public SkMeasureEdit(PersistentSkMeasureEdit p, SkMeasureData data) : base(p) {
			_data = data;
		}

		internal new DevExpress.XtraEditors.Controls.SkMeasurePopup Popup {
			get { return base.Popup as DevExpress.XtraEditors.Controls.SkMeasurePopup; }
			set { base.Popup = value; }
		}
		/// <summary>
		/// The popup may always be opened.
		/// </summary>
		protected override bool CanPopupOpen { get { return true; } }
		protected override void InitializeComponent() {
			base.InitializeComponent ();
			this.savePopupSize = false;
		}	
		/// <summary>
		/// Equal minimum and maximum sizes keep the popup at exactly 200 by 200.
		/// </summary>
		protected override void CreatePopup() {
			this.Popup = new SkMeasurePopup(this, _data);
			Popup.Size = new Size(200, 200);      
			Popup.MinimumSize = new Size(200, 200);      
			Popup.MaximumSize = new Size(200, 200);      
		}
		private SkMeasureData _data;
		public SkMeasureData Data {
			get{return _data;}
			// If no popup exists yet, CreatePopup later reads _data, so the new data still reaches
			// it.
			set{
				_data = value;
				if(Popup != null)
					Popup.Data = _data;
			}
		}
		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), TypeConverter(typeof(ExpandableObjectConverter)), Category("Appearance")]
		public new PersistentSkMeasureEdit Properties {
			get { return base.Properties as PersistentSkMeasureEdit; }
			set { base.Properties = value; }
		}
		protected override void CreateProperties() {
			this.PropertiesCore = new PersistentSkMeasureEdit();
		}
		/// <summary>
		/// The four arrow keys are claimed only while the popup is open.
		/// </summary>
		protected override bool IsNeededKeyCore(KeyEventArgs e) {
			if(base.IsNeededKeyCore(e)) return true;
			if(IsPopupOpen && (e.KeyCode == Keys.Down || e.KeyCode == Keys.Up || e.KeyCode == Keys.Right || e.KeyCode == Keys.Left)) return true;
			return false;
		}
	}
}
