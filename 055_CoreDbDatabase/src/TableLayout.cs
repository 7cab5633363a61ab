/*
 * Holds a table's columns and indexes and works out, once at construction, its blob flags,
 * identity column and primary index position. The remaining members read these cached values or
 * map index columns back to positions in the column array. A null index array becomes an empty
 * one, so Indexes is never null. Identity and primary are -1 when absent.
 */
using System;
using System.Collections.Generic;
using Core.Interface;
using Core.Sys;

namespace Core.Db.Database {
	[Serializable]
	public class TableLayout {
		[NotNull] private readonly string _tableName;
		[NotNull] private readonly Column[] _columns;
		[NotNull] private readonly Index[] _indexes;
		private readonly bool _hasBlobs;
		private readonly int _primaryIndex = -1;
		private readonly int _identityCol = -1;
		private readonly bool _hasFileSysBlobs;

		public TableLayout([NotNull] string tableName, [NotNull] Column[] columns, [CanBeNull] Index[] indexes) {
			_tableName = tableName;
			_columns = columns;
			_indexes = indexes ?? new Index[0];
			var n = _columns.Length;
			for(var i = 0; i < n; i++) {
				var column = _columns[i];
				// A blob column is never taken as the identity column. Only blobs with a non-empty
				// ExportExtension count as file-system blobs. When several columns are identity,
				// the last one wins, and the same holds for primary indexes.
				if(column.DataType == Column.DataTypeEnum.Blob) {
					_hasBlobs = true;
					if(column.ExportExtension.Length > 0) {
						_hasFileSysBlobs = true;
					}
				}
				else if(column.Identity) {
					_identityCol = i;
				}
			}

			n = _indexes.Length;
			for(var i = 0; i < n; i++) {
				if(_indexes[i].Primary) {
					_primaryIndex = i;
				}
			}
		}

		[NotNull]
		public int[] IndexColumns(int indexIndex) {
			var index = _indexes[indexIndex];
			var cs = index.Columns;
			var result = new int[cs.Length];
			for(var j = 0; j < cs.Length; j++) {
				var name = cs[j].GetName(IDatabase.NameStyleEnum.StyleTableColumn);
				for(var n = 0; n < _columns.Length; n++) {
					if(_columns[n].GetName(IDatabase.NameStyleEnum.StyleTableColumn) == name) {
						result[j] = n;
						break;
					}
				}
			}
			return result;
		}

		[CanBeNull]
		internal Index PrimaryIndex {
			get {
				if(_primaryIndex < 0) {
					return null;
				}
				return _indexes[_primaryIndex];
			}
		}

		[NotNull]
		public int[] PrimaryIndexColumns() {
			if(_primaryIndex >= 0) {
				return IndexColumns(_primaryIndex);
			}

			return new int[0];
		}

		[NotNull]
		public int[] BlobColumns() {
			var rc = new List<int>(); 
			for(var i = 0; i < _columns.Length; i++) {
				if(_columns[i].DataType == Column.DataTypeEnum.Blob) {
					rc.Add(i);
				}
			}
			return rc.ToArray();
		}

		[NotNull]
		public string TableName {
			get {
				return _tableName;
			}
		}

		public bool HasBlobs {
			get {
				return _hasBlobs;
			}
		}

		public int IdentityCol {
			get {
				return _identityCol;
			}
		}

		[NotNull]
		public Column[] Columns {
			get {
				return _columns;
			}
		}

		public Index[] Indexes {
			get {
				return _indexes;
			}
		}

		public bool HasFileSysBlobs {
			get {
				return _hasFileSysBlobs;
			}
		}
	}
}
