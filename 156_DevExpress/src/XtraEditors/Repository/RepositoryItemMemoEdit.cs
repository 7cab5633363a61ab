/*
 * A repository item based on RepositoryItemTextEdit that uses PersistentMemoEdit settings.
 * CreatePropertiesCore creates them, and Properties returns them typed.
 */
using DevExpress.XtraEditors.Persistent;
using System.ComponentModel;

namespace DevExpress.XtraEditors.Repository {
	public class RepositoryItemMemoEdit : RepositoryItemTextEdit {
		public RepositoryItemMemoEdit() { }
		public RepositoryItemMemoEdit(PersistentMemoEdit p) : base(p) { }
		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Category("Appearance"), TypeConverter(typeof(ExpandableObjectConverter))]
		public new PersistentMemoEdit Properties {
			// The as-cast gives null instead of an exception when the settings are some other
			// type.
			get { return base.Properties as PersistentMemoEdit; }
		}
		protected override void CreatePropertiesCore() {
			PropertiesCore = new PersistentMemoEdit();
		}
	}
}
