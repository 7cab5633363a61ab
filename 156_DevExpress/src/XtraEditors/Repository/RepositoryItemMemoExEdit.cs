/*
 * A repository item built on RepositoryItemBlobEdit. CreatePropertiesCore substitutes
 * PersistentMemoExEdit settings for the base's, and Properties reads them back typed.
 */
using DevExpress.XtraEditors.Persistent;
using System.ComponentModel;

namespace DevExpress.XtraEditors.Repository {
	public class RepositoryItemMemoExEdit : RepositoryItemBlobEdit {
		public RepositoryItemMemoExEdit() { }
		public RepositoryItemMemoExEdit(PersistentMemoExEdit p) : base(p) { }
		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Category("Appearance"), TypeConverter(typeof(ExpandableObjectConverter))]
		public new PersistentMemoExEdit Properties {
			// The value is null whenever the stored settings are not a PersistentMemoExEdit.
			get { return base.Properties as PersistentMemoExEdit; }
		}
		protected override void CreatePropertiesCore() {
			PropertiesCore = new PersistentMemoExEdit();
		}
	}
}
