/*
 * Handles the version 4 template. It reads the whole Inventory sheet with its header at table row
 * index 7, and each extra column whose header cell has text becomes a note column.
 */
using System;
using System.Data;
using Core.Sys;

namespace Ixrerio.Busi {
	internal class Version4_0TemplateRowParser : TemplateRowParser {
		public override string QuryString { get { return @"SELECT * FROM [Inventory$]"; } }

		public override Int32 HeaderRow { get { return 7; } }

		protected override Type ColumnEnum { get { return typeof(MILCol_4); } }

		protected override void GeneratePropertyMap([NotNull] DataSet dataSet, Int32 headerRow) {
			DataColumnCollection columns = dataSet.Tables[0].Columns;
			if (columns.Count > ColumnToPropertyMap.Count) {
				// Scanning starts at column index 10; a column with a blank header cell is left
				// unmapped.
				for (int i = 10; i < columns.Count; i++) {
					if (!string.IsNullOrWhiteSpace(dataSet.Tables[0].Rows[headerRow][columns[i]].ToString())) {
						ColumnToPropertyMap.Add(columns[i], MILColMaster.Note);
						_noteHeaders.Add(columns[i], dataSet.Tables[0].Rows[headerRow][columns[i]].ToString());
					}
				}
			}
		}
	}
}
