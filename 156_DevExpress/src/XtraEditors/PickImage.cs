/*
 * A ComboBox whose items also carry images; a change to either image list or the end of a batch
 * update queues a resize. Value is not stored: reading it looks up the item whose text equals the
 * displayed Text, and writing it puts the matching item's Description into Text. Left and Right
 * are released from the keys the editor claims.
 */
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Persistent;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Controls;
using System.Drawing.Design;

namespace DevExpress.XtraEditors {
	[ToolboxItem(true)]
	public class PickImage : ComboBox {
		public PickImage() : this(null) {}

		public PickImage(PersistentPickImage p) : base(p) {}
		/// <summary>
		/// Left and Right are dropped from the claimed keys, so the editor no longer takes them for
		/// itself.
		/// </summary>
		protected override void InitializeComponent() {
			base.InitializeComponent();
			if(neededKeys != null) {
				neededKeys.Remove(Keys.Left);
				neededKeys.Remove(Keys.Right);
			}
		}
		
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual object Value {
			// A displayed text that equals no item's text gives null.
			get { return ConvertDisplayTextToEditValue(Text); }
			set {
				// A value with no item (index -1) leaves Text as it was. A Description that is not
				// a string yields null text because of the as-cast.
				int index = Properties.Items.IndexByValue(value);
				if(index != -1)
					Text = Properties.Items[index].Description as string;
			}
		}
		[TypeConverter("DevExpress.XtraEditors.TypeConverters.PickImageItemsDescriptionsTypeConverter, DevExpress.XtraEditors.Design"), Browsable(true), RefreshProperties(RefreshProperties.All), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override string Text { get { return base.Text; } set { base.Text = value; } }
		/// <summary>
		/// The comparison is exact and case-sensitive, and the first equal item wins.
		/// </summary>
		protected override object ConvertDisplayTextToEditValue(string str) {
			for(int i = 0; i < Properties.Items.Count; i ++)
				if(Properties.Items[i].ToString() == str)
					return Properties.Items[i].Value;
			return null;
		}
		protected override void PropertiesChanged(object sender, PropertiesChangedEventArgs e) {
			// The OnResize message is queued ahead of base processing, and only when a small image
			// list is assigned.
			if(e.IsExists("EndUpdates") || e.IsExists("SmallImages") || e.IsExists("LargeImages")) {
				if(Properties.SmallImages != null) e.Messages.Add(new ChangeMessage(sender, "OnResize"));
			}
			base.PropertiesChanged(sender, e);
		}

		internal new DevExpress.XtraEditors.Controls.PopupPickImage Popup {
			get { return base.Popup as DevExpress.XtraEditors.Controls.PopupPickImage; }
			set { base.Popup = value; }
		}
		protected override void CreatePopup() {
			this.Popup = new DevExpress.XtraEditors.Controls.PopupPickImage(this);
		}
		protected override void CreateProperties() {
			this.Properties = new PersistentPickImage();
		}
		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), TypeConverter(typeof(ExpandableObjectConverter)), Category("Appearance")]
		public new PersistentPickImage Properties {
			get { return base.Properties as PersistentPickImage; }
			set { base.Properties = value; }
		}
	}
}
