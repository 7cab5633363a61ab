/*
 * A popup repository item with PersistentComboBox settings. It passes its selection-change event
 * subscriptions on to that settings object and keeps no handlers of its own.
 */
using DevExpress.XtraEditors.Persistent;
using System;
using System.ComponentModel;

namespace DevExpress.XtraEditors.Repository {
	public class RepositoryItemComboBox : RepositoryItemPopup {
		public RepositoryItemComboBox() { }
		public RepositoryItemComboBox(PersistentComboBox p) : base(p) { }
		/// <summary>
		/// Handlers are stored on the current settings object, not on this item. While Properties
		/// is null, an add or remove does nothing and the handler is dropped.
		/// </summary>
		public event EventHandler SelectedIndexChanged { 
			add { if(Properties != null) Properties.SelectedIndexChanged += value; }
			remove { if(Properties != null) Properties.SelectedIndexChanged -= value; }
		}
		/// <summary>
		/// Works the same way as SelectedIndexChanged, so the null case applies here too.
		/// </summary>
		public event EventHandler SelectedItemChanged { 
			add { if(Properties != null) Properties.SelectedItemChanged += value; }
			remove { if(Properties != null) Properties.SelectedItemChanged -= value; }
		}
		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Category("Appearance"), TypeConverter(typeof(ExpandableObjectConverter))]
		public new PersistentComboBox Properties {
			get { return base.Properties as PersistentComboBox; }
		}
		protected override void CreatePropertiesCore() {
			PropertiesCore = new PersistentComboBox();
		}
	}
}
