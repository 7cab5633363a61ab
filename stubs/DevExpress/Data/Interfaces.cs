// Stand-in, written for this project: the list interfaces that the grid's data adapters look for
// on a data source, with the members the adapters call. Not the vendor's code.
using System;
using System.Collections;
using System.ComponentModel;

namespace DevExpress.Data {
	// A source that exposes master-detail relations.
	public interface IRelationList {
		int RelationCount { get; }
		IList GetDetailList(int index, int relationIndex);
		string GetRelationName(int index, int relationIndex);
		bool IsMasterRowEmpty(int index, int relationIndex);
	}

	// A list that reads and writes cell values itself and describes its own columns.
	public interface IXtraList {
		PropertyDescriptorCollection GetColumns();
		object GetRowValue(int index, int columnHandle);
		void SetRowValue(int index, int columnHandle, object value);
	}

	// A list that filters its rows by a filter string.
	public interface IXtraRowFilter {
		string RowFilter { get; set; }
	}

	// A list that sorts itself by a sort string such as "Name,Price DESC".
	public interface IXtraSortable {
		bool SupportsSorting { get; }
		bool CanSortColumn(PropertyDescriptor property);
		string Sort { get; set; }
	}
}
