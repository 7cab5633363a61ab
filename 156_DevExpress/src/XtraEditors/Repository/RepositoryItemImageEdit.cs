/*
 * A repository item built on RepositoryItemBlobEdit. Its CreatePropertiesCore override supplies a
 * PersistentImageEdit in place of the base's settings, and Properties exposes it typed.
 */
using DevExpress.XtraEditors.Persistent;
using System.ComponentModel;

namespace DevExpress.XtraEditors.Repository {
	public class RepositoryItemImageEdit : RepositoryItemBlobEdit {
		public RepositoryItemImageEdit() { }
		public RepositoryItemImageEdit(PersistentImageEdit p) : base(p) { }
		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Category("Appearance"), TypeConverter(typeof(ExpandableObjectConverter))]
		public new PersistentImageEdit Properties {
			// The value is null when the settings object is not a PersistentImageEdit.
			get { return base.Properties as PersistentImageEdit; }
		}
		protected override void CreatePropertiesCore() {
			PropertiesCore = new PersistentImageEdit();
		}
	}
}
