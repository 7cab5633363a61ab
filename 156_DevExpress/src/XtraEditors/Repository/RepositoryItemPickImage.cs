/*
 * A repository item derived from RepositoryItemComboBox, so it inherits the selection events.
 * CreatePropertiesCore creates PersistentPickImage settings, and Properties exposes them typed.
 */
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Persistent;
using System.ComponentModel;

namespace DevExpress.XtraEditors.Repository {
	public class RepositoryItemPickImage : RepositoryItemComboBox {
		public RepositoryItemPickImage() { }
		public RepositoryItemPickImage(PersistentPickImage p) : base(p) { }
		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Category("Appearance"), TypeConverter(typeof(ExpandableObjectConverter))]
		public new PersistentPickImage Properties {
			// The result is null if the settings object is not a PersistentPickImage.
			get { return base.Properties as PersistentPickImage; }
		}
		protected override void CreatePropertiesCore() {
			PropertiesCore = new PersistentPickImage();
		}
	}
}
