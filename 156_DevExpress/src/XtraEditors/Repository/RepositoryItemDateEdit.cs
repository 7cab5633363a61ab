/*
 * A popup repository item whose settings are a PersistentDateEdit. CreatePropertiesCore creates
 * the settings object, and Properties reads it back typed.
 */
using DevExpress.XtraEditors.Persistent;
using System.ComponentModel;

namespace DevExpress.XtraEditors.Repository {
	public class RepositoryItemDateEdit : RepositoryItemPopup {
		public RepositoryItemDateEdit() { }
		public RepositoryItemDateEdit(PersistentDateEdit p) : base(p) { }
		/// <summary>
		/// ExpandableObjectConverter shows the settings as an expandable node whose members can be
		/// edited in the property grid.
		/// </summary>
		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Category("Appearance"), TypeConverter(typeof(ExpandableObjectConverter))]
		public new PersistentDateEdit Properties {
			get { return base.Properties as PersistentDateEdit; }
		}
		protected override void CreatePropertiesCore() {
			PropertiesCore = new PersistentDateEdit();
		}
	}
}
