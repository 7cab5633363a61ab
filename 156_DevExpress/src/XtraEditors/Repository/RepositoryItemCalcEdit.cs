/*
 * A popup repository item whose settings are a PersistentCalcEdit. CreatePropertiesCore creates
 * the settings object, and Properties exposes it with that type.
 */
using DevExpress.XtraEditors.Persistent;
using System.ComponentModel;

namespace DevExpress.XtraEditors.Repository {
	public class RepositoryItemCalcEdit : RepositoryItemPopup {
		public RepositoryItemCalcEdit() { }
		public RepositoryItemCalcEdit(PersistentCalcEdit p) : base(p) { }
		/// <summary>
		/// Content visibility makes the designer serialize the members of the settings object
		/// rather than the reference.
		/// </summary>
		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Category("Appearance"), TypeConverter(typeof(ExpandableObjectConverter))]
		public new PersistentCalcEdit Properties {
			get { return base.Properties as PersistentCalcEdit; }
		}
		protected override void CreatePropertiesCore() {
			PropertiesCore = new PersistentCalcEdit();
		}
	}
}
