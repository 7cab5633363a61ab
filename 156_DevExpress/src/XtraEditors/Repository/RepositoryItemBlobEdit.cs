/*
 * A popup repository item whose settings object is a PersistentBlobEdit. CreatePropertiesCore
 * stores a new PersistentBlobEdit in PropertiesCore, and Properties reads the inherited settings
 * back as that type.
 */
using DevExpress.XtraEditors.Persistent;
using System.ComponentModel;

namespace DevExpress.XtraEditors.Repository {
	public class RepositoryItemBlobEdit : RepositoryItemPopup {
		public RepositoryItemBlobEdit() { }
		public RepositoryItemBlobEdit(PersistentBlobEdit p) : base(p) { }
		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Category("Appearance"), TypeConverter(typeof(ExpandableObjectConverter))]
		public new PersistentBlobEdit Properties {
			// The as-cast returns null, rather than throwing, when the stored settings are some
			// other type.
			get { return base.Properties as PersistentBlobEdit; }
		}
		protected override void CreatePropertiesCore() {
			PropertiesCore = new PersistentBlobEdit();
		}
	}
}
