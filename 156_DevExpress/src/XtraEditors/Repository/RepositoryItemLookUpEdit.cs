/*
 * A popup repository item with PersistentLookUpEdit settings. It passes its value-handling event
 * subscriptions straight on to that settings object.
 */
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Persistent;
using System.ComponentModel;

namespace DevExpress.XtraEditors.Repository {
	public class RepositoryItemLookUpEdit : RepositoryItemPopup {
		public RepositoryItemLookUpEdit() { }
		public RepositoryItemLookUpEdit(PersistentLookUpEdit p) : base(p) { }
		/// <summary>
		/// A subscription is stored on the settings object that Properties returns. If Properties
		/// is null, adding or removing a handler is silently ignored.
		/// </summary>
		new public event GetNotInListValueEventHandler GetNotInListValue {
			add { if(Properties != null) Properties.GetNotInListValue += value; }
			remove { if(Properties != null) Properties.GetNotInListValue -= value; }
		}
		/// <summary>
		/// Follows the same rule as GetNotInListValue: there is no storage here, and nothing
		/// happens while Properties is null.
		/// </summary>
		new public event ProcessNewValueEventHandler ProcessNewValue {
			add { if(Properties != null) Properties.ProcessNewValue += value; }
			remove { if(Properties != null) Properties.ProcessNewValue -= value; }
		}
		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Category("Appearance"), TypeConverter(typeof(ExpandableObjectConverter))]
		public new PersistentLookUpEdit Properties {
			get { return base.Properties as PersistentLookUpEdit; }
		}
		protected override void CreatePropertiesCore() {
			PropertiesCore = new PersistentLookUpEdit();
		}
	}
}
