/*
 * Ordered collection of style format rules owned by a view, which resolves a cell value to the
 * first rule that matches it. Adding a rule links it back to this collection. Every add or change
 * also calls the grid control's FireChanged, even inside a BeginUpdate batch, before the base
 * class decides whether to raise its own events.
 */
using System.Diagnostics.CodeAnalysis;
using DevExpress.Utils;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.Data.Filtering.Helpers;
namespace DevExpress.XtraGrid {
	public class StyleFormatConditions : DevXCollection {
		public StyleFormatConditions(BaseView gridView) : base(gridView) { }
		public BaseView GridView { get { return Owner as BaseView; } }
		public ViewStyle GetStyleByViewName(string styleName) {
			if(Styles == null) return null;
			return Styles[styleName];
		}
		/// <summary>
		/// Null when the view has no grid control, and GetStyleByViewName then returns null too.
		/// </summary>
		public ViewStyleHashtable Styles { get { return this.GridControl == null ? null : GridView.GridControl.Styles; } }
		/// <summary>
		/// Order matters: an earlier rule wins over any later rule that would also match.
		/// </summary>
		public StyleFormatCondition GetStyleFormatByValue(GridColumn column, object value) {
			int count = Count;
			if(count == 0) return null;
			for(int i = 0; i < count; i++) {
				StyleFormatCondition condition = this[i];
				if(condition.CheckValue(column, value)) return condition;
			}
			return null;
		}
		protected override object CreateItem() { return new StyleFormatCondition(); }
		protected override void OnItemAdded(object item) {
			(item as StyleFormatCondition).collection = this;
			if(this.GridControl != null) this.GridControl.FireChanged();
			base.OnItemAdded(item);
		}
		protected GridControl GridControl { get { return GridView == null ? null : GridView.GridControl; } }
		internal override void OnCollectionChanged(object item) {
			if(this.GridControl != null) this.GridControl.FireChanged();
			base.OnCollectionChanged(item);
		}
		public virtual void Add(StyleFormatCondition condition) { base.Add(condition); }
		public virtual void AddRange(StyleFormatCondition[] conditions) {
			BeginUpdate();
			try {
				foreach(StyleFormatCondition condition in conditions) Add(condition);
			}
			finally {
				EndUpdate();
			}
		}
		public new virtual StyleFormatCondition this[int index] { get { return base[index] as StyleFormatCondition; } }
		public virtual StyleFormatCondition this[object tag] {
			get {
				foreach(StyleFormatCondition c in this) {
					// Tags compare by reference and the first rule with that tag is returned; the
					// result is null when none matches.
					if(c.Tag == tag) return c;
				}
				return null;
			}
		}
		protected override void AssignItem(object item, object source) {
			(item as StyleFormatCondition).Assign(source as StyleFormatCondition);
		}
	}
}
