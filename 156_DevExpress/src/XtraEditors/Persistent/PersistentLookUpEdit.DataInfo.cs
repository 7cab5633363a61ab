using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Globalization;
using System.Drawing.Design;
using System.Data;
using System.Security.Permissions;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Design;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Persistent;
using DevExpress.Accessibility;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Mask.Design;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Persistent.Design;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.ButtonPanel;
using DevExpress.XtraEditors.Popup.Design;
using DevExpress.XtraEditors.Mask.Serialize;
using DevExpress.Utils.Svg;
using System.Reflection;
using DevExpress.XtraEditors.Internal;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Designer;
using DevExpress.XtraEditors.Persistent.Adapters;
using DevExpress.Utils.Serializing;
using DevExpress.Utils.Serializing.Helpers;
using DevExpress.XtraEditors.Widget;
using DevExpress.Utils.Design.Serializable;
using System.Runtime.Serialization;
using DevExpress.Data.ExpressionEditor;
using DevExpress.XtraEditors.Preview;

namespace DevExpress.XtraEditors.Persistent {
	/// <summary>
	/// Represents a collection of lookup columns.
	/// </summary>
	[ Editor("DevExpress.XtraEditors.Design.LookUpFieldsCollectionEditor, DevExpress.XtraEditors.Design", "System.Drawing.Design.UITypeEditor, System.Drawing") ]
	public class FieldsList : XtraArrayList {
		internal PersistentLookUpEdit persistent;
		/// <summary>
		/// Initializes a new instance of the FieldsList class.
		/// </summary>
		public FieldsList() {
			this.persistent = null;
		}
		/// <summary>
		/// Copies inner fields to the specified list. All previous items in the destination list are removed.
		/// </summary>
		/// <param name="dest">The destination list.</param>
		public void CopyTo(FieldsList dest) {
			if(dest == null) return;
			// The Begin and End calls wrap the clear and refill, so listeners get one batched
			// change, not one per column.
			if(dest.MessageCenter != null) dest.MessageCenter.BeginUpdate();
			dest.Clear();
			foreach(LookUpColumnInfo field in this) {
				// Each column is rebuilt as a new object, so later edits to the destination do not
				// alter the source columns.
				LookUpColumnInfo finfo = new LookUpColumnInfo();
				finfo.Caption = field.Caption;
				finfo.FieldName = field.FieldName;
				finfo.Width = field.Width;
				finfo.LeftSide = field.LeftSide;
				finfo.FormatType = field.FormatType;
				finfo.FormatString = field.FormatString;
				finfo.Alignment = field.Alignment;
				finfo.orderIndex = field.orderIndex;
				finfo.Visible = field.Visible;
				dest.Add(finfo);
			}
			if(dest.MessageCenter != null) dest.MessageCenter.EndUpdate();
		}
		/// <summary>
		/// Gets or sets an item at the specified index.
		/// </summary>
		public LookUpColumnInfo this[int index] {
			get { return base[index] as LookUpColumnInfo; }
			set { base[index] = value; }
		}
		/// <summary>
		/// Gets or sets the column that has the specified column field name.
		/// </summary>
		public LookUpColumnInfo this[string name] {
			get {
				for(int i = 0; i < Count; i++) {
					LookUpColumnInfo lk = base[i] as LookUpColumnInfo;
					// Matching is exact and case-sensitive; the first column with that name wins
					// and null means there is no such column.
					if(lk != null && lk.FieldName == name) return lk;
				}
				return null;
			}
		}
		/// <summary>
		/// Re-populates the columns collection.
		/// </summary>
		public void Reset() {
			if(persistent != null) persistent.PopulateColumns();
		}
	}
	/// <summary>
	/// Provides information which will be used for populating look-up drop-down.
	/// </summary>
	public class LookUpDataInfo {
		string keyField;
		string displayField;
		object keyValue;
		object dataSource;
		FieldsList listFields;
		internal delegate void PropertyChangedHandler(object sender, string name);
		internal event LookUpDataInfo.PropertyChangedHandler iChanged;

		/// <summary>
		/// Initializes a new instance of the LookUpDataInfo class.
		/// </summary>
		public LookUpDataInfo() {
			this.dataSource = null;
			this.keyField = String.Empty;
			this.displayField = String.Empty;
			this.keyValue = null;
			this.listFields = new FieldsList();
			this.iChanged = null;
		}
		/// <summary>
		/// Copies property values from another instance.
		/// </summary>
		/// <param name="ldi">The LookUpDataInfo instance whose values are copied.</param>
		/// <param name="canAssignSavedOptions">true to copy data fields as well; otherwise, false.</param>
		public void Assign(LookUpDataInfo ldi, bool canAssignSavedOptions) {
			this.keyField = ldi.keyField;
			this.displayField = ldi.displayField;
			this.keyValue = ldi.keyValue;
			// Must run before dataSource is replaced, because GetListChanged unhooks the list that
			// DataSource still returns.
			GetListChanged(ldi.dataSource);
			this.dataSource = ldi.dataSource;
			// Without saved options the existing columns of this instance stay as they are.
			if(canAssignSavedOptions) ldi.listFields.CopyTo(this.listFields);
		}
		/// <summary>
		/// Gets or sets the data source for this editor instance.
		/// </summary>
		[DefaultValue(null), TypeConverter("System.Windows.Forms.Design.DataSourceConverter, System.Design")]
		public object DataSource {
			get { return dataSource; }
			set {
				if(DataSource != value) {
					// Same ordering rule as in Assign: the old list is unhooked while dataSource
					// still holds it.
					GetListChanged(value);
					dataSource = value;
					RaisePropertyChanged(this, "DataSource");
				}
			}
		}
		/// <summary>
		/// Gets or sets the name of the key data column.
		/// </summary>
		[DefaultValue(""), Editor("DevExpress.XtraEditors.Design.LookUpFieldsEditor, DevExpress.XtraEditors.Design", typeof(UITypeEditor)), ListFields("DataSource")]
		public string KeyField {
			get { return keyField; }
			set {
				// Null is stored as an empty string, so KeyField never returns null.
				if(value == null) value = String.Empty;
				if(KeyField != value) {
					keyField = value;
					RaisePropertyChanged(this, "KeyField");
				}
			}
		}
		/// <summary>
		/// Gets or sets the name of the column whose values are to be displayed in a drop-down list.
		/// </summary>
		[DefaultValue(""), Editor("DevExpress.XtraEditors.Design.LookUpFieldsEditor, DevExpress.XtraEditors.Design", typeof(UITypeEditor)), ListFields("DataSource")]
		public string DisplayField {
			get { return displayField; }
			set {
				if(value == null) value = String.Empty;
				if(DisplayField != value) {
					displayField = value;
					RaisePropertyChanged(this, "DisplayField");
				}
			}
		}
		/// <summary>
		/// Gets or sets the key data value.
		/// </summary>
		[DefaultValue(null), Editor("DevExpress.Utils.Editors.UIObjectEditor, DevExpress.Utils", typeof(UITypeEditor))]
		public object KeyValue {
			get { return keyValue; }
			set {
				// Compares references, so a boxed value equal to the current one still counts as a
				// change and raises a notice.
				if(KeyValue != value) {
					keyValue = value;
					RaisePropertyChanged(this, "KeyValue");
				}
			}
		}
		/// <summary>
		/// Gets fields of the data source used to display columns in the drop-down window.
		/// </summary>
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Content) ]
		public FieldsList ListFields { get { return listFields; } }
		void RaisePropertyChanged(object sender, string name) {
			if(iChanged != null) iChanged(sender, name);
		}
		IBindingList GetBindingList(object ds) {
			IBindingList source = null;
			if(ds != null) {
				if(ds is IBindingList) 
					source = ds as IBindingList;
				else {
					// A DataTable raises list changes through its DefaultView; other sources that
					// are not IBindingList are never watched.
					if(ds is DataTable)
						source = (ds as DataTable).DefaultView;
				}
			}
			return source;
		}
		void GetListChanged(object ds) {
			IBindingList source = GetBindingList(DataSource);
			// Unhooks the handler from the old list before hooking the new one, so a list is never
			// subscribed twice.
			if(source != null) source.ListChanged -= new ListChangedEventHandler(OnListChanged);
			source = GetBindingList(ds);
			if(source != null) source.ListChanged += new ListChangedEventHandler(OnListChanged);
		}
		/// <summary>
		/// Handles changes of the bound list.
		/// </summary>
		/// <param name="sender">The event source.</param>
		/// <param name="e">A ListChangedEventArgs instance representing the arguments passed along with the event.</param>
		protected virtual void OnListChanged(object sender, ListChangedEventArgs e) {
			RaisePropertyChanged(this, "ListChanged");
		}
	}
	/// <summary>
	/// Represents base data adapter for look-up editor.
	/// </summary>
	internal class LookUpDataAdapter {
		protected LookUpDataAdapter() { }
		internal static int LocateValue(PersistentLookUpEdit ple, string propName, object obj) {
			return LocateValue(ple, propName, obj, 0);
		}
		internal static int LocateValue(PersistentLookUpEdit ple, string propName, object obj, int indexFrom) {
			IList list = ple.DataSource;
			// Returns -1 when there is no list or it is empty; obj must not be null, as Equals is
			// called on it.
			if(list == null || list.Count == 0) return -1;
			// A negative start index is treated as 0.
			if(indexFrom < 0) indexFrom = 0;
			PropertyDescriptor desc = GetPropertyDescriptor(list, propName);
			if(desc != null) {
				for(int i = indexFrom; i < list.Count; i++) {
					object lo = list[i];
					if(obj.Equals(desc.GetValue(lo))) return i;
				}
			}
			else {
				// When the field is not a property of the items, values come from the editor's
				// not-in-list provider if it has one, otherwise whole items are compared.
				if(ple.GetNotInListValueExists) {
					for(int i = indexFrom; i < list.Count; i++) {
						object lo = ple.InternalGetNotInListValue(propName, i);
						if(obj.Equals(lo)) return i;
					}
				}
				else {
					for(int i = indexFrom; i < list.Count; i++) {
						object lo = list[i];
						if(obj.Equals(lo)) return i;
					}
				}
			}
			return -1;
		}
		internal static object GetValueByIndex(PersistentLookUpEdit ple, string dispFieldName, int index) {
			IList list = ple.DataSource;
			if(list == null) return Null(list);
			// Out-of-range indexes, -1 included, give the list's empty value rather than throwing.
			if(index < 0 || index > list.Count - 1) return Null(list);
			if(!PropertyIsInList(list, dispFieldName)) {
				return ple.InternalGetNotInListValue(dispFieldName, index);
			}
			else {
				object obj = list[index];
				PropertyDescriptor desc = GetPropertyDescriptor(list, dispFieldName);
				if(desc != null) obj = desc.GetValue(obj);
				return obj;
			}
		}
		internal static string GetStringByObject(object obj, LookUpColumnInfo ci) {
			string val = String.Empty;
			if(obj != null && obj != DBNull.Value) {
				IFormattable form = obj as IFormattable;
				// The column's format string is used only for DateTime or Numeric columns whose
				// value is IFormattable; every other value shows its ToString text.
				if(ci.FormatType == LookUpFormatType.DateTime && form != null) {
					val = form.ToString(ci.FormatString, CultureInfo.CurrentCulture.DateTimeFormat);
				}
				else if(ci.FormatType == LookUpFormatType.Numeric && form != null) {
					val = form.ToString(ci.FormatString, CultureInfo.CurrentCulture.NumberFormat);
				}
				else val = obj.ToString();
			}
			return val;
		}
		internal static PropertyDescriptorCollection GetPropertyCollection(IList lst) {
			if(lst != null) {
				if(lst is ITypedList)
					return (lst as ITypedList).GetItemProperties(null);
				else if(lst.Count > 0) {
					PropertyDescriptorCollection cprop = TypeDescriptor.GetProperties(lst[0]);
					if(cprop == null || cprop.Count == 0) return null;
					return cprop;
				}
			}
			return null;
		}
		static PropertyDescriptor GetPropertyDescriptor(IList list, string propName) {
			PropertyDescriptorCollection collection = GetPropertyCollection(list);
			if(collection == null) return null;
			for(int n = 0; n < collection.Count; n++) {
				PropertyDescriptor desc = collection[n];
				if(desc.Name == propName) return desc;
			}
			return null;
		}
		internal static Type GetFieldType(IList list, string propName) {
			PropertyDescriptor desc = GetPropertyDescriptor(list, propName);
			if(desc != null) return desc.PropertyType;
			// Unknown fields report Object as their type.
			return typeof(Object);
		}
		internal static bool PropertyIsInList(IList list, string propName) {
			return GetPropertyDescriptor(list, propName) != null;
		}
		internal static object Null(IList list) {
			// DataView rows use DBNull for "no value", while other lists use null.
			if(list is DataView) return DBNull.Value;
			return null;
		}
	}
}
