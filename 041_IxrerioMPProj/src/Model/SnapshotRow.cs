/*
 * Wraps one project snapshot document as a single list row and reads its name, ID and user-created
 * flag from that document on each access. The row has one column, Name, which is also its only key
 * column.
 */
using System;
using Core.Data;
using Core.Sys;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.MP.Proj.Model
{
	public class SnapshotRow : SmartListRow
	{
		internal const string NAME_COL = "Name";

		private readonly ProjectSnapshotDoc _snapshotDoc;



		public SnapshotRow(ProjectSnapshotDoc snapshotDoc)
		{
			_snapshotDoc = snapshotDoc;
		}

		public string Name
		{
			get { return _snapshotDoc.Name;}
		}

        public int ID
        {
            get { return (_snapshotDoc.ID); }
        }
		public bool UserCreated
		{
			get { return (_snapshotDoc.UserCreated); }
		}

		#region implemented abstract members of SmartListRow
		
		public override object GetColVal(string columnName)
		{
			switch (columnName)
			{
			case NAME_COL:
				return (Name);
			default:
				// Name is the only column this row can supply, so any other column name is
				// rejected.
				throw new ArgumentException(string.Format("Invalid column name: {0}", columnName), "columnName");
			}
		}

		public override string[] ColumnKeys
		{
			get { return (_keyColumns); }
		}

		private static readonly string[] _keyColumns = new string[] { NAME_COL };

		#endregion
	}
}
