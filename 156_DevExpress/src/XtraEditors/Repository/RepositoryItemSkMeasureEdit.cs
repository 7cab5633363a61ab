/*
 * A repository item built on RepositoryItemBlobEdit whose CreatePropertiesCore supplies
 * PersistentSkMeasureEdit settings in place of the base's. Properties exposes those settings
 * typed.
 */
using DevExpress.XtraEditors.Persistent;
using System.ComponentModel;

namespace DevExpress.XtraEditors.Repository {
	public class RepositoryItemSkMeasureEdit : RepositoryItemBlobEdit {
		public RepositoryItemSkMeasureEdit() { }
		public RepositoryItemSkMeasureEdit(PersistentSkMeasureEdit p) : base(p) { }
		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Category("Appearance"), TypeConverter(typeof(ExpandableObjectConverter))]
		public new PersistentSkMeasureEdit Properties {
			// The as-cast yields null instead of throwing for settings of any other type.
			get { return base.Properties as PersistentSkMeasureEdit; }
		}
		protected override void CreatePropertiesCore() {
			PropertiesCore = new PersistentSkMeasureEdit();
		}
	}
}
