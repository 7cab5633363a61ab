/*
 * A repository item derived directly from RepositoryItem that uses PersistentProgressBar settings.
 * CreatePropertiesCore creates them, and Properties reads them back typed.
 */
using DevExpress.XtraEditors.Persistent;
using System.ComponentModel;

namespace DevExpress.XtraEditors.Repository {
	public class RepositoryItemProgressBar : RepositoryItem {
		public RepositoryItemProgressBar() { }
		public RepositoryItemProgressBar(PersistentProgressBar p) : base(p) { }
		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Category("Appearance"), TypeConverter(typeof(ExpandableObjectConverter))]
		public new PersistentProgressBar Properties {
			// The value is null when the settings are not a PersistentProgressBar.
			get { return base.Properties as PersistentProgressBar; }
		}
		protected override void CreatePropertiesCore() {
			PropertiesCore = new PersistentProgressBar();
		}
	}
}
