/*
 * Describes the columns a data controller works with. DataColumnInitInfo carries a column's name,
 * caption, type, read-only flag, handle and property descriptor into DataColumnInfo.Init.
 * DataColumnsInfo keeps the columns in a list, whose positions serve as lookup indexes, plus a
 * name-to-column hashtable for lookup by name. Add, RemoveAt and Clear keep the hashtable in step
 * with the list, and UpdateNames rebuilds it from the list.
 */
namespace DevExpress.Data {
	using System;
	using System.ComponentModel;

	using DevExpress.Utils;
    using DevExpress.XtraGrid;

	public class DataColumnInitInfo {
		public string Name;
		public string Caption;
		public PropertyDescriptor PropertyDescriptor;
		public Type Type;
		public bool ReadOnly;
		public int Handle;
		public DataColumnInitInfo(PropertyDescriptor p, string name, string caption, Type type, bool readOnly, int handle) {
			Name = name;
			Type = type;
			ReadOnly = readOnly;
			Handle = handle;
			Caption = caption;
			PropertyDescriptor = p;
		}
	}
	
	public class DataColumnInfo {
		DataColumnsInfo columns;
		int groupIndex;
		int handle;
		ColumnSortOrder sortOrder;
		Type type;
		string name;
		string caption;
		bool readOnly;
		PropertyDescriptor propertyDescriptor;

		/// <summary>
		/// New columns start ungrouped (group index -1) and unsorted, with an empty name and
		/// caption until Init is called.
		/// </summary>
		internal DataColumnInfo(DataColumnsInfo columns) {
			this.columns= columns;
			groupIndex = -1;
			sortOrder = ColumnSortOrder.None;
			type = null;
			caption = this.name = "";
			propertyDescriptor = null;
		}

		/// <summary>
		/// Init leaves SortOrder untouched, so an existing sort survives re-initialisation.
		/// </summary>
		public virtual void Init(DataColumnInitInfo initInfo) {
			this.name = initInfo.Name;
			this.readOnly = initInfo.ReadOnly;
			this.type = initInfo.Type;
			this.handle = initInfo.Handle;
			this.caption = initInfo.Caption;
			this.propertyDescriptor = initInfo.PropertyDescriptor;
		}
		public PropertyDescriptor PropertyDescriptor { get { return propertyDescriptor; } }
		public string Caption { get { return caption; } }
		public string Name { get { return name; } }
		public Type Type { get { return type; } }
		public bool ReadOnly { get { return readOnly; } }
		public ColumnSortOrder SortOrder { get {return sortOrder;} set {sortOrder = value;} }
		public int Handle { get {return handle;} }
	}

	public class DataColumnsInfo {
		System.Collections.ArrayList columns;
		System.Collections.Hashtable columnNames;

		internal DataColumnsInfo() {
			columns = new System.Collections.ArrayList();
			columnNames = new System.Collections.Hashtable();
		}
		protected virtual System.Collections.Hashtable ColumnNames { get { return columnNames; } }

		public virtual int Count { get { return columns.Count; } }

		/// <summary>
		/// Rebuilds the name map in list order, so when two columns share a name the later one
		/// wins.
		/// </summary>
		public virtual void UpdateNames() {
			ColumnNames.Clear();
			for(int i = 0; i < Count; i ++) {
				DataColumnInfo col = this[i];
				ColumnNames[col.Name] = col;
			}
		}
		/// <summary>
		/// Negative or out-of-range handles give null rather than throwing.
		/// </summary>
		public virtual DataColumnInfo this[int handle] { 
			get {
				if(handle < 0) return null;
				if(columns == null || columns.Count <= handle) return null;
				return columns[handle] as DataColumnInfo;
			}
		}
		public virtual DataColumnInfo this[string name] { 
			get {
				if(columns == null || name == null) return null;
				return ColumnNames[name] as DataColumnInfo;
			}
		}

		public System.Collections.IEnumerator GetEnumerator() { return columns.GetEnumerator(); }

		/// <summary>
		/// Returns the column's position in the list, found through the name map, rather than its
		/// stored Handle value; unknown names give -1.
		/// </summary>
		public virtual int GetColumnHandle(string name) {
			DataColumnInfo c = this[name];
			if(c != null) return columns.IndexOf(c);
			return -1;
		}
		public virtual void Clear() {
			columns.Clear();
			ColumnNames.Clear();
		}

		/// <summary>
		/// A duplicate name replaces the earlier column in the name map while both columns stay in
		/// the list; Changed runs after each add.
		/// </summary>
		public virtual void Add(DataColumnInfo column) {
			ColumnNames[column.Name] = column;
			columns.Add(column);
			Changed(null);
		}
		public virtual void RemoveAt(int handle) {
			string name = (columns[handle] as DataColumnInfo).Name;
			if(ColumnNames.Contains(name))
				ColumnNames.Remove(name);
			columns.RemoveAt(handle);
			Changed(null);
		}

		protected virtual void Changed(DataColumnInfo column) {}
	}
}
