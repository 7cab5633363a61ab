/*
 * A repository item derived directly from RepositoryItem, without any popup or button layer.
 * CreatePropertiesCore creates its PersistentPictureEdit settings, and Properties exposes them
 * typed.
 */
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Persistent;
using System.ComponentModel;
using System.Runtime;

namespace DevExpress.XtraEditors.Repository {
	public class RepositoryItemPictureEdit : RepositoryItem {
		public RepositoryItemPictureEdit() { }
		public RepositoryItemPictureEdit(PersistentPictureEdit p) : base(p) { }
		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Category("Appearance"), TypeConverter(typeof(ExpandableObjectConverter))]
		public new PersistentPictureEdit Properties {
			// The as-cast yields null, rather than throwing, for settings of another type.
			get { return base.Properties as PersistentPictureEdit; }
		}
		protected override void CreatePropertiesCore() {
			PropertiesCore = new PersistentPictureEdit();
		}
	}
}
