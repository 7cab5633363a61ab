/*
 * Summary items for the grid, each optionally tied to a column where it is shown. An item's show
 * style follows ShowInColumn: a column gives ShowInColumn and no column gives ShowInGroupRow. The
 * collection's CanChangeShowInColumn flag, true by default, decides whether a set column may be
 * replaced, where the real field name comes from and which properties are serialized.
 */
using System;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.Data;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Layout;

namespace DevExpress.XtraGrid {
	public class GridSummaryItems : DevExpress.Data.SummaryItems {
		internal bool CanChangeShowInColumn;
		public GridSummaryItems(object owner) : base(owner) {
			CanChangeShowInColumn = true;
		}
		protected override SummaryItem CreateItem() { return new GridSummaryItem(); }
		public new GridSummaryItem this[int index] { get { return base[index] as GridSummaryItem; } }
		public virtual SummaryItem Add(SummaryItemType summaryType, string fieldName, GridColumn showInColumn) {
			return Add(summaryType, fieldName, showInColumn, SummaryItemShowStyle.ShowInGroupRow);
		}
		/// <summary>
		/// The style is set before ShowInColumn because the setter overwrites it whenever the
		/// column actually changes. A non-null column therefore ends as ShowInColumn, and only a
		/// null column keeps the passed style. For example, Add(Sum, "Price", null, ShowInColumn)
		/// keeps ShowInColumn.
		/// </summary>
		public virtual SummaryItem Add(SummaryItemType summaryType, string fieldName, GridColumn showInColumn, SummaryItemShowStyle showStyle) {
			GridSummaryItem item = CreateItem() as GridSummaryItem;
			item.showStyle = showStyle;
			item.ShowInColumn = showInColumn;
			item.SummaryType = summaryType;
			item.FieldName = fieldName;
			Add(item);
			return item;
		}
		public virtual void AddRange(GridSummaryItem[] items) {
			BeginUpdate();
			try {
				foreach(GridSummaryItem item in items) Add(item);
			}
			finally {
				EndUpdate();
			}
		}
	}
	/// <summary>
	/// Adds nothing to GridSummaryItem; its only constructor is internal, so outside code cannot
	/// create one directly.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public sealed class GridColumnSummaryItem : GridSummaryItem {
		internal GridColumnSummaryItem() : base() { }
	}
	[TypeConverter("DevExpress.XtraGrid.TypeConverters.GroupSummaryItemTypeConverter, DevExpress.XtraGrid.Design")]
	public class GridSummaryItem : DevExpress.Data.SummaryItem {
		internal SummaryItemShowStyle showStyle;
		protected GridColumn showInColumn;
		internal GridSummaryItem() : base() {
			this.showStyle = SummaryItemShowStyle.ShowInGroupRow;
			this.showInColumn = null;
		}
		public GridSummaryItem(SummaryItemType summaryType, string fieldName, GridColumn showInColumn, string displayFormat) : base() {
			this.showInColumn = showInColumn;
			this.summaryType = summaryType;
			this.fieldName = fieldName;
			this.showStyle = SummaryItemShowStyle.ShowInGroupRow;
			this.displayFormat = displayFormat;
		}
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public virtual SummaryItemShowStyle ShowStyle { get { return showStyle; } }
		/// <summary>
		/// The field name is written out when columns may change, or when the real field name
		/// differs from the stored one. While changes are locked, the real name is taken from the
		/// shown column.
		/// </summary>
		internal override bool ShouldSerializeFieldName() {
			return Owner != null &&
				((Owner as GridSummaryItems).CanChangeShowInColumn || RealFieldName != FieldName);
		}
		internal virtual bool ShouldSerializeShowInColumn() {
			return Owner != null && (Owner as GridSummaryItems).CanChangeShowInColumn;
		}
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		TypeConverter("DevExpress.XtraGrid.TypeConverters.ColumnReferenceConverter, DevExpress.XtraGrid.Design"),
		RefreshProperties(RefreshProperties.All)
		]
		public virtual GridColumn ShowInColumn {
			get { return showInColumn; }
			set {
				// Once a column is set, a locked owner collection turns later assignments into
				// silent no-ops.
				if(ShowInColumn == value) return;
				if(Owner != null && ShowInColumn != null &&
					!(Owner as GridSummaryItems).CanChangeShowInColumn)
					return;
				this.showInColumn = value;
				this.showStyle = ShowInColumn == null ? SummaryItemShowStyle.ShowInGroupRow : SummaryItemShowStyle.ShowInColumn;
				Changed(true);
			}
		}
		public override void Assign(SummaryItem source) {
			base.Assign(source);
			GridSummaryItem item = source as GridSummaryItem;
			if(item == null) return;
			this.showStyle = item.showStyle;
			this.showInColumn = item.showInColumn;
			// A source from a different view carries a column of that view, so the column at the
			// same AbsoluteIndex in this item's view replaces it. An index outside this view's
			// columns leaves the source's column in place.
			if(ShowInColumn != null && Owner != null && source.Owner != null && 
				Owner.Owner != source.Owner.Owner) {
				ColumnView ownerView = Owner.Owner as ColumnView;
				if(ownerView != null) {
					int index = ShowInColumn.AbsoluteIndex;
					if(index > -1 && index < ownerView.Columns.Count)
						this.showInColumn =  ownerView.Columns[index];
				}
			}
		}
		public override string GetDisplayFormatByType(SummaryItemType itemType, bool fullForm) {
			// With fullForm the pattern labels the value by type, for example Sum gives
			// "(SUM={0})"; otherwise the result is the bare "{0}". Types not listed give an empty
			// string in full form.
			string item1 = "{0}"; 
			string item2 = ""; 
			switch(itemType) {
				case SummaryItemType.Average:	
					item2 = "(AVG={0})"; 
					break;
				case SummaryItemType.Sum:		
					item2 = "(SUM={0})"; 
					break;
				case SummaryItemType.Count:
					item2 = "(Count={0})"; 
					break;
				case SummaryItemType.Min:
					item2 = "(MIN={0})"; 
					break;
				case SummaryItemType.Max:
					item2 = "(MAX={0})"; 
					break;
				case SummaryItemType.Custom:
					item2 = "(Custom={0})"; 
					break;
			}
			if(fullForm) return item2;			
			return item1;
		}
		protected override string RealFieldName {
			get {
				// With no column, no owner, or changes allowed, the base field name is used;
				// otherwise the shown column's field name wins.
				if(ShowInColumn == null || Owner == null || (Owner as GridSummaryItems).CanChangeShowInColumn)
					return base.RealFieldName;
				else return ShowInColumn.FieldName;
			}
		}
	}
}
