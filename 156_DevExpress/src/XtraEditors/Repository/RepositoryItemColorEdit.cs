/*
 * A popup repository item backed by PersistentColorEdit settings. CreatePropertiesCore creates
 * those settings, and Properties returns them typed.
 */
using System.ComponentModel;

namespace DevExpress.XtraEditors.Repository {
	public class RepositoryItemColorEdit : RepositoryItemPopup {
		public RepositoryItemColorEdit() { }
		public RepositoryItemColorEdit(Persistent.PersistentColorEdit p) : base(p) { }
		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Category("Appearance"), TypeConverter(typeof(ExpandableObjectConverter))]
		public new Persistent.PersistentColorEdit Properties {
			// The result is null if the settings object is not a PersistentColorEdit.
			get { return base.Properties as Persistent.PersistentColorEdit; }
		}
		protected override void CreatePropertiesCore() {
			PropertiesCore = new Persistent.PersistentColorEdit();
		}
	}
}
