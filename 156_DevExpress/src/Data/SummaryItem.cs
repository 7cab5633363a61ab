/*
 * Represents one summary definition, holding a summary type, a field name, a display format and a
 * computed value, and is kept in a SummaryItems owner assigned through SetOwner. Setting
 * DisplayFormat, SummaryType or FieldName to a new value calls Changed, which reports the item to
 * the owner. A new FieldName is also resolved to a column handle through the owner's data
 * controller. Index is looked up in the owner on first use and then cached, and Dispose removes
 * the item from its owner.
 */
namespace DevExpress.Data {
	using System;
	using System.Windows.Forms;
	using DevExpress.XtraGrid;
	using DevExpress.Data;
	using System.ComponentModel;
	using DevExpress.Utils.Serializing;

	public class SummaryItem : MarshalByRefObject, IDisposable {
		protected SummaryItemType summaryType;
		protected string fieldName;
		protected int columnHandle;
		protected SummaryItems owner;
		protected string displayFormat;
		internal object summaryValue;
		/// <summary>
		/// A value of -1 means the position has not been looked up yet.
		/// </summary>
		internal int internalIndex;
		internal SummaryItem() {
			internalIndex = -1;
			summaryValue = null;
			summaryType = SummaryItemType.None;
			displayFormat = "";
			fieldName = "";
			columnHandle = -1;
			owner = null;
		}
		[DefaultValue("")]
		[XtraSerializableProperty]
		public virtual string DisplayFormat {
			get { return displayFormat; }
			set {
				if(value == DisplayFormat) return;
				displayFormat = value;
				Changed(false);
			}
		}
		[DefaultValue(SummaryItemType.None), XtraSerializableProperty]
		public virtual SummaryItemType SummaryType {
			get { return summaryType; }
			set {
				if(value == SummaryType) return;
				summaryType = value;
				Changed(true);
			}
		}
		[Browsable(false)]
		public int Index {
			get {
				// The index is cached only when an owner exists, so an unowned item keeps
				// returning -1 and retries on later reads.
				if(internalIndex == -1 && Owner != null) internalIndex = Owner.IndexOf(this);
				return internalIndex;
			}
		}
		internal virtual bool ShouldSerializeFieldName() {
			return FieldName.Length > 0;
		}
		protected virtual string RealFieldName { get { return FieldName; } }
		[TypeConverter("DevExpress.XtraGrid.TypeConverters.FieldNameTypeConverter, DevExpress.XtraGrid.Design"), XtraSerializableProperty]
		public virtual string FieldName { 
			get { return fieldName; }
			set {
				// A null value is ignored, so the previous name is kept.
				if(value == FieldName || value == null) return;
				fieldName = value;
				// The handle is resolved before the owner is notified, so the owner sees the new
				// handle.
				UpdateColumnHandle();
				Changed(true);
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public virtual object SummaryValue { get { return summaryValue; } }
		[Browsable(false)]
		public virtual SummaryItems Owner { get { return owner; } }
		public virtual void Assign(SummaryItem source) {
			if(source == null) return;
			// Fields are copied directly, bypassing the setters, so no change is reported and the
			// owner and cached index stay unchanged.
			this.summaryType = source.SummaryType;
			this.displayFormat = source.displayFormat;
			this.fieldName = source.fieldName;
			this.columnHandle = source.columnHandle;
			this.summaryValue = source.summaryValue;
		}
		public virtual string GetDisplayText(object value, bool fullForm) {
			string displayFormat = DisplayFormat;
			// With an empty format the base fallback is "{0}", so a value of 42 is shown as "42".
			if(displayFormat.Length == 0) displayFormat = GetDisplayFormatByType(SummaryType, fullForm);
			return String.Format(displayFormat, value);
		}
		public virtual string GetDisplayFormatByType(SummaryItemType summaryType, bool fullForm) {
			return "{0}";
		}
		public virtual void Dispose() {
			if(Owner != null) Owner.Remove(this);
		}
		internal int ColumnHandle { get { return columnHandle; } }
		internal virtual void UpdateColumnHandle() {
			// The handle stays -1 when there is no owner or no column matches the name.
			columnHandle = -1;
			if(Owner != null) {
                DataColumnInfo col = Owner.dataManager.DataController.Columns[RealFieldName];
                if (col != null) columnHandle = col.Handle;
			}
		}
		protected virtual void Changed(bool needRecalc) {
			// The needRecalc flag is not read here, so the owner is notified either way.
			if(Owner != null) Owner.OnItemChangedCore(this);
		}
		internal virtual void SetOwner(SummaryItems owner) { this.owner = owner; }
	}
}
