/*
 * Hashtable that maps relation names to detail views and hands its grid control to any view that
 * lacks one. Removing or clearing entries disposes the removed views, so the table owns the views
 * it holds.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Data;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Drawing;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Repository;

namespace DevExpress.XtraGrid {
	using System.ComponentModel.Design.Serialization;
	using System.ComponentModel.Design;
	[DesignerSerializer("DevExpress.Utils.Serializers.HashCodeDomSerializer, DevExpress.Utils", "System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design")]
	public class GridLevels : Hashtable {
		GridControl gridControl;
		internal GridLevels(GridControl owner) {
			this.gridControl = owner;
		}
		public BaseView Add(string relationName, BaseView view) {
			// A null view is not stored and yields null; an existing name throws instead of
			// replacing the stored view.
			if(view == null) return null;
			if(Contains(relationName)) throw new ArgumentException("Relation " + relationName + " already exists");
			if(view.GridControl == null) view.SetGridControl(gridControl);
			base.Add(relationName, view);
			return view;
		}
		public new BaseView this[string relationName] { get { return base[relationName] as BaseView; } }
		public override void Remove(object key) {
			BaseView v = this[key] as BaseView;
			if(v != null) v.Dispose();
			base.Remove(key);
		}
		public override void Clear() {
			// The values are copied out first because the table is cleared before the views are
			// disposed.
			ArrayList al = new ArrayList() ;
			foreach(DictionaryEntry de in this) {
				al.Add(de.Value);
			}
			base.Clear();
			foreach(BaseView v in al) {
				v.Dispose();
			}
		}
	}
}
