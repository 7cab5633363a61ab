/*
 * A conditional style rule: a comparison against one or two values, optionally limited to one
 * column, that names a view style to apply on a match. Each setter changes its field only when the
 * new value differs, then notifies the owning collection, which links itself in through the
 * collection field when the rule is added.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Controls;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Repository;

namespace DevExpress.XtraGrid {
	[TypeConverter("DevExpress.XtraGrid.TypeConverters.StyleFormatConditionTypeConverter, DevExpress.XtraGrid.Design")]
	public class StyleFormatCondition {
		private object tag;
		private object value1;
		private object value2;
		private bool applyToRow;
		FormatConditionEnum condition;
		string styleName;
		GridColumn column;
		/// <summary>
		/// Set by the owning StyleFormatConditions when the rule is added; while it is null,
		/// ViewStyle returns null and change notification does nothing.
		/// </summary>
		internal StyleFormatConditions collection;
		public StyleFormatCondition() : this(FormatConditionEnum.None, null, "", null, null, null) {
		}
		public StyleFormatCondition(FormatConditionEnum condition, 
			object tag, 
			string styleName, 
			object val1, 
			object val2, 
			GridColumn column) : 
			this(condition, tag, styleName, val1, val2, column, false){
		}
		public StyleFormatCondition(FormatConditionEnum condition, 
			object tag, 
			string styleName, 
			object val1, 
			object val2, 
			GridColumn column,
			bool applyToRow) {
			this.collection = null;
			this.tag = tag;
			this.condition = condition;
			this.styleName = styleName;
			this.value1 = val1;
			this.value2 = val2;
			this.column = column;
			this.applyToRow = applyToRow;
		}
		[Browsable(false)]
		public StyleFormatConditions Collection { get { return collection; } }
		[Browsable(false)]
		public ViewStyle ViewStyle { get { 
				if(Collection == null) return null;
				return Collection.GetStyleByViewName(StyleName);
			} }
		[
		TypeConverter("DevExpress.XtraGrid.TypeConverters.GridStyleNamesTypeConverter, DevExpress.XtraGrid.Design")
		]
		public string StyleName {
			get {return styleName;}
			set {
				if(StyleName == value) return;
				styleName = value;
				ItemChanged();
			}
		}
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		TypeConverter("DevExpress.XtraGrid.TypeConverters.ColumnReferenceConverter, DevExpress.XtraGrid.Design")
		]
		public GridColumn Column {
			get {return column;}
			set {
				if(Column == value) return;
				column = value;
				ItemChanged();
			}
		}
		public FormatConditionEnum Condition {
			get{ return condition;}
			set {
				if(value == Condition) return;
				condition = value;
				ItemChanged();
			}
		}
		[
		Editor("DevExpress.Utils.Editors.UIObjectEditor, DevExpress.Utils", typeof(UITypeEditor))
		]
		public object Value1 {
			get{return value1;}
			set {
				// Object values compare by reference here, so assigning an equal but separately
				// boxed value, such as a new boxed 5 over an old one, still counts as a change.
				if(Value1 == value) return;
				value1 = value;
				ItemChanged();
			}
		}
		[
		Editor("DevExpress.Utils.Editors.UIObjectEditor, DevExpress.Utils", typeof(UITypeEditor))
		]
		public object Value2 {
			get{return value2;}
			set {
				if(Value2 == value) return;
				value2 = value;
				ItemChanged();
			}
		}
		[
		Editor("DevExpress.Utils.Editors.UIObjectEditor, DevExpress.Utils", typeof(UITypeEditor))
		]
		public virtual object Tag {
			get {return tag;}
			set {
				if(Tag == value) return;
				tag = value;
				ItemChanged();
			}
		}
		[
		DefaultValue(false)
		]
		public virtual bool ApplyToRow {
			get { return applyToRow; }
			set {
				if(ApplyToRow == value) return;
				applyToRow = value;
				ItemChanged();
			}
		}
		[Browsable(false)]
		public virtual bool IsValid { get { return Condition != FormatConditionEnum.None; } }
		public virtual bool CheckValue(GridColumn column, object val) {
			// A rule with Condition None never matches. A rule bound to a column matches only
			// values from that column, while an unbound rule tests every column.
			if(!IsValid || Column != null && column != Column) return false;
			object value1 = Value1, value2 = Value2;
			try {
				// Value1 is converted to the runtime type of the tested value so both sides have
				// the same type, for example the string "10" becomes Int32 10 for an int cell. Any
				// conversion or comparison that throws makes the check return false.
				if(val != null) { 
					Type fieldType = val.GetType();
					if(value1 == null || !fieldType.Equals(value1.GetType()))
						value1 = Convert.ChangeType(value1, fieldType);
				}
				int result = CustomDataController.comparer.Compare(val, value1);
				switch(Condition) {
					case FormatConditionEnum.Equal :
						return result == 0;
					case FormatConditionEnum.NotEqual :
						return result != 0;
					case FormatConditionEnum.Less :
						return result < 0;
					case FormatConditionEnum.Greater :
						return result > 0;
					case FormatConditionEnum.GreaterOrEqual :
						return result >= 0;
					case FormatConditionEnum.LessOrEqual :
						return result <= 0;
					// Between excludes both ends and NotBetween is its complement: with Value1 =
					// 10 and Value2 = 20, 15 is between, while 10 and 20 fall under NotBetween.
					case FormatConditionEnum.Between:
					case FormatConditionEnum.NotBetween:
						if(val != null) value2 = Convert.ChangeType(value2, val.GetType());
						// Value2 is compared with the default comparer, not the one used for
						// Value1.
						int result2 = System.Collections.Comparer.Default.Compare(val, value2);
						if(Condition == FormatConditionEnum.Between) {
							return result > 0 && result2 < 0;
						}
						else {
							return result <= 0 || result2 >= 0;
						}
				}
			}catch{
				return false;
			}
			return true;
		}
		public virtual void Assign(StyleFormatCondition source) {
			// Fields are written directly, which skips the per-property notifications, and a
			// single ItemChanged is raised at the end.
			this.condition = source.Condition;
			this.value1 = source.Value1;
			this.value2 = source.Value2;
			this.column = null;
			this.applyToRow = source.ApplyToRow;
			// The source's column belongs to its own view, so the column at the same AbsoluteIndex
			// in this rule's view is used. Without a ColumnView owner, or with an index of -1, the
			// rule ends with no column.
			if(Collection != null && Collection.GridView is ColumnView) {
				ColumnView view = Collection.GridView as ColumnView;
				if(source.Column != null && source.Column.AbsoluteIndex != -1) column = view.Columns[source.Column.AbsoluteIndex];
			}
			this.styleName = source.StyleName;
			this.tag = source.tag;
			ItemChanged();
		}
		protected virtual void ItemChanged() {
			if(Collection != null) Collection.OnCollectionChanged(this);
		}
	}
}
