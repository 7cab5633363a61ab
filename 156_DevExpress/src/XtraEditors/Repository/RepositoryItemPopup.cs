/*
 * A button-edit repository item that passes subscriptions for popup open and close events on to
 * its settings object. Properties views those settings as PersistentPopup, so every event accessor
 * goes through that typed view.
 */
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Persistent;
using System.ComponentModel;

namespace DevExpress.XtraEditors.Repository {
	public class RepositoryItemPopup : RepositoryItemButtonEdit {
		public RepositoryItemPopup() { }
		public RepositoryItemPopup(PersistentPopup p) : base(p) { }
		/// <summary>
		/// Handlers are kept on the settings object returned by Properties. When that value is
		/// null, for example because the stored settings are not a PersistentPopup, the add or
		/// remove is skipped without an error.
		/// </summary>
		public event CancelEventHandler QueryCloseUp { 
			add { if(Properties != null) Properties.QueryCloseUp += value; }
			remove { if(Properties != null) Properties.QueryCloseUp -= value; }
		}
		public event CancelEventHandler QueryPopUp { 
			add { if(Properties != null) Properties.QueryPopUp += value; }
			remove { if(Properties != null) Properties.QueryPopUp -= value; }
		}
		public event CloseUpEventHandler CloseUp { 
			add { if(Properties != null) Properties.CloseUp += value; }
			remove { if(Properties != null) Properties.CloseUp -= value; }
		}
		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Category("Appearance"), TypeConverter(typeof(ExpandableObjectConverter))]
		public new PersistentPopup Properties {
			// Returns null when the settings object is not a PersistentPopup, and the event
			// accessors above then do nothing.
			get { return base.Properties as PersistentPopup; }
		}
		protected override void CreatePropertiesCore() {
			PropertiesCore = new PersistentPickImage();
		}
	}
}
