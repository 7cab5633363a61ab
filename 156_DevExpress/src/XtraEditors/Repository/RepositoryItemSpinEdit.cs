/*
 * A button-edit repository item without the popup events, backed by PersistentSpinEdit settings.
 * CreatePropertiesCore creates them, and Properties returns them typed.
 */
using DevExpress.XtraEditors.Persistent;
using System.ComponentModel;

namespace DevExpress.XtraEditors.Repository {
	public class RepositoryItemSpinEdit : RepositoryItemButtonEdit {
		public RepositoryItemSpinEdit() { }
		public RepositoryItemSpinEdit(PersistentSpinEdit p) : base(p) { }
		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Category("Appearance"), TypeConverter(typeof(ExpandableObjectConverter))]
		public new PersistentSpinEdit Properties {
			// The value is null if the settings object is not a PersistentSpinEdit.
			get { return base.Properties as PersistentSpinEdit; }
		}
		protected override void CreatePropertiesCore() {
			PropertiesCore = new PersistentSpinEdit();
		}
	}
}
