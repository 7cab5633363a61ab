/*
 * Adds a public RepositoryItem field to the row-and-column cell arguments.
 */
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraGrid.Views.Grid {
	public class CustomRowCellEditEventArgs : CustomRowCellEventArgs {		
		public RepositoryItem RepositoryItem;
		/// <summary>
		/// Chains to the three-argument constructor with null, so RepositoryItem starts unset
		/// unless a caller supplies it.
		/// </summary>
		public CustomRowCellEditEventArgs(int rowHandle, GridColumn column) : this(rowHandle, column, null) { }
		public CustomRowCellEditEventArgs(int rowHandle, GridColumn column, RepositoryItem repositoryItem) : base(rowHandle, column){ 
			RepositoryItem = repositoryItem;
		}
	}
}
