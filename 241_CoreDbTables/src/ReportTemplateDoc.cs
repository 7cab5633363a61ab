/*
 * Stores report-template documents (name, lower-case type, permanent flag, description, XML blob,
 * base instance, last-updated) in one table whose layout is built once and shared. Get reads one
 * row by name and Add writes one row, both through fixed column positions. During import,
 * PreImportDelete caches the currently stored data for each incoming row's name in VersionedData.
 * The update pre-write hook then compares LastModified of the cached or stored document with the
 * incoming one. When the old document is newer, it is kept and the incoming row is reported as
 * needing no action.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Core.Busi;
using Core.Db.Database;
using Core.Data;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.NoRes;
using Jalterel.Core.Project;


namespace Core.Db.Tables
{
	[Serializable]
	public class ReportTemplateDoc : DalmeNixInstanceWithOverrideTable, IReportTemplateDoc
	{
		/// <summary>
		/// Built on the first GetLayout call and reused by every instance, since the constructor
		/// passes GetLayout() to the base.
		/// </summary>
		static TableLayout _layout = null;
		[NotNull]
		public static TableLayout GetLayout()
		{
			if (_layout == null)
			{
				// Array positions are the integer column indexes used throughout the class (0
				// name, 1 type, 2 permanent, 3 description, 4 doc, 5 base_instance), so reordering
				// breaks every ColumnValue and GetColumnAs call.
				Column[] columns = new Column[]
				{
					/*0*/new Column("name", Column.DataTypeEnum.String, false, 31, 0, false, true, null, StringCaseEnum.Upper),
					/*1*/new Column("type", Column.DataTypeEnum.String, true, 9, 0, false, true, null, StringCaseEnum.Lower),
					/*2*/new Column("permanent", Column.DataTypeEnum.BoolNChar, false, 1, 0, false, true, null),
					/*3*/new Column("description", Column.DataTypeEnum.String, true, 1024, 0, false, true, null, ""),
					/*4*/Column.BlobColumn("doc", true, 1048576, "xml", true, null),
					/*5*/new Column ("base_instance", Column.DataTypeEnum.Integer, false, 0, 0, false, false, "0"),
					/*6*/Column.LastUpdatedColumn("last_updated")
				};
				// Both indexes lead with base_instance, so names are grouped per instance.
				Index[] indexes = new Index[]
				{
					new Index("i0", new Column[] {columns[5], columns[0]}, true, true),
					new Index("i1", new Column[] {columns[5], columns[1], columns[0]}, true)
				};
				_layout = new TableLayout("rpttmpdocs", columns, indexes);
			}
			return _layout;
		}

		/// <summary>
		/// Optional name filter: null adds no name condition, while an array, even an empty one,
		/// narrows GetFilterConditions.
		/// </summary>
		string[] _names = null;
		Dictionary<string, ReportTemplateDocData> _versionedData;

		public ReportTemplateDoc([CanBeNull]Database.Database database, [CanBeNull]string tableOwner, [CanBeNull]CoreTables coreTables)
			: base(GetLayout(), database, tableOwner, coreTables)
		{
		}

		public ReportTemplateDoc([NotNull]ReportTemplateDoc peer)
			: base(peer)
		{
			// A null peer leaves _names null; a non-null array is copied element by element, so
			// the copies do not share it.
			if (peer == null)
			{
				return;
			}
			if (peer._names != null)
			{
				_names = new string[peer._names.Length];
				peer._names.CopyTo(_names, 0);
			}
		}

		public override ITable ConstructCopy()
		{
			return new ReportTemplateDoc(this);
		}

		/// <summary>
		/// Tells the base class that column 5, base_instance, holds the instance.
		/// </summary>
		public override int InstanceColumn
		{
			get { return 5; }
		}

		[NotNull]
		public override WhereConditions GetFilterConditions(FilterLevelEnum filterLevel)
		{
			WhereConditions conditions = base.GetFilterConditions(filterLevel);
			// Applied only when the filter level includes all. Three cases: an empty array
			// compares column 0 NotEqual against ModifiedColumn(0), one name gives an equality
			// test, and {"A","B"} gives an In list.
			if (FilterIncludesAll(filterLevel) && _names != null)
			{
				switch (_names.Length)
				{
					case 0:
						conditions.And(new WhereCondition(0, WhereCondition.CompareTypeEnum.NotEqual, new ModifiedColumn(0)));
						break;
					case 1:
						conditions.And(new WhereCondition(0, _names[0]));
						break;
					default:
						conditions.And(new WhereCondition(0, WhereCondition.CompareTypeEnum.In, _names));
						break;
				}
			}
			return conditions;
		}

		private WhereConditions GetWhereConditions(string name)
		{
			// Starts from the base conditions at the current FilterLevel rather than this class's
			// override, so a lookup by name ignores _names.
			WhereConditions whereConditions = base.GetFilterConditions(FilterLevel);
			whereConditions.And(new WhereCondition(0, name));

			return whereConditions;
		}

		public bool Get([NotNull]string name, out ReportTemplateDocData data)
		{
			// Selects every column except last_updated.
			int[] columns = new int[] { 5, 0, 1, 2, 3, 4 };

			try
			{
				DataRowCollection rows;
				if (GetDataRows(columns, GetWhereConditions(name), null, out rows) && rows.Count > 0)
				{
					data = new ReportTemplateDocData();
					FillDataFromRow(data, rows[0]);
					// A row whose doc is null still fills data, yet the method returns false, so
					// callers treat it as not found.
					return data.DocBytes != null;
				}
			}
			catch (XDbException)
			{
			}
			data = null;
			return false;
		}

		private ColumnValue[] GetColumnValues(ReportTemplateDocData data, bool excludeNullDoc)
		{
			TemplateType templateValues = new TemplateType();
			var list = new List<ColumnValue>
						   {
							   new ColumnValue(5, data.Instance == 0 ? BaseInstance : data.Instance), // For a merged table, the base instance should not be zero -- if delivered as blank from server, fill in with local data
							   new ColumnValue(0, data.Name),
							   new ColumnValue(1, templateValues.TemplateTypeList.GetDbValue(data.Type)),
							   new ColumnValue(2, data.Permanent),
							   new ColumnValue(3, data.Desc)
						   };
			// Add passes false, so the doc column is always written, even when DocBytes is null.
			if (!excludeNullDoc || data.DocBytes != null)
			{
				list.Add(new ColumnValue(4, data.DocBytes));
			}
			return list.ToArray();
		}

		public bool Add(ReportTemplateDocData data, ref string reason)
		{
			bool inserted = false;
			return Insert(GetColumnValues(data, false), ref inserted, ref reason);
		}

		internal void FillItemFromRow(ReportTemplateDocSelectionItem item, DataRow row)
		{
			TemplateType templateValues = new TemplateType();
			item.Instance = GetColumnAsInteger(5, row);
			item.Name = GetColumnAsString(0, row);
			// Converts the stored type string back to the enum through the same TemplateTypeList
			// that GetColumnValues uses for the reverse mapping.
			item.Type = templateValues.TemplateTypeList.GetEnumValue(GetColumnAsString(1, row));
			item.Desc = GetColumnAsString(3, row);
			item.Permanent = GetColumnAsBoolean(2, row);
		}

		internal void FillDataFromRow(ReportTemplateDocData data, DataRow row)
		{
			FillItemFromRow(data, row);
			data.DocBytes = GetColumnAsBlob(4, row);
		}

		public override bool Import([NotNull]IVirtualDirectory path, ImportOptions options, PreWriteDataRow preWrite, out PreWriteResultEnum[] preWriteResults, IDynamicProgress prog, out string reason)
		{
			preWriteResults = null;
			reason = string.Empty;
			//We do not support importing of off the shelf templates anymore, we will use the new templates instead 
			//but we do not want to waste the import call therefore we return true instead of running through the process again and importing something
			// that is going to be overwritten shortly afterwards.
			if (path.SubDirectory("templates").Exists())
			{
				return true;
			}
			// Without a templates subdirectory, the normal base import runs.
			return base.Import(path, options, preWrite, out preWriteResults, prog, out reason);
		}

		protected override void PreImportDelete(DataRow row)
		{
			// Only names whose stored row has a non-null doc are cached, because Get reports false
			// otherwise. A repeated name replaces the earlier entry.
			ReportTemplateDocData existingData = GetExistingData(row);
			if (existingData != null)
			{
				string rowKey = GetRowKey(row);
				if (VersionedData.ContainsKey(rowKey))
				{
					VersionedData[rowKey] = existingData;
				}
				else
				{
					VersionedData.Add(rowKey, existingData);
				}
			}
		}

		/// <summary>
		/// Created on first use and never cleared in this class, so entries persist across later
		/// pre-write checks.
		/// </summary>
		private Dictionary<string, ReportTemplateDocData> VersionedData
		{
			get
			{
				if (_versionedData == null)
				{
					_versionedData = new Dictionary<string, ReportTemplateDocData>();
				}
				return _versionedData;
			}
		}

		/// <summary>
		/// The key is the name alone, so rows with the same name in different instances share one
		/// entry.
		/// </summary>
		private string GetRowKey(DataRow row)
		{
			return GetColumnAsString(0, row);
		}

		private ReportTemplateDocData GetExistingData(DataRow row)
		{
			string name = GetColumnAsString(0, row);
			ReportTemplateDocData data;
			if (!Get(name, out data))
			{
				return null;
			}
			return data;
		}

		private bool ShouldKeepOldVersion(DataRow newRow, ReportTemplateDocData oldData)
		{
			// A null old document, or a failure to parse either document, lets the new row
			// through.
			if (oldData.DocBytes != null)
			{
				string reason;
				ReportTemplateDocRecord oldRecord = new ReportTemplateDocRecord();
				if (!oldRecord.FromData(oldData, out reason))
				{
					return false;
				}

				ReportTemplateDocData newData = new ReportTemplateDocData();
				FillDataFromRow(newData, newRow);

				ReportTemplateDocRecord newRecord = new ReportTemplateDocRecord();
				if (!newRecord.FromData(newData, out reason))
				{
					return false;
				}

				// Only a strictly newer old document wins; equal timestamps let the incoming row
				// overwrite.
				if (oldRecord.Doc.LastModified > newRecord.Doc.LastModified)
				{
					return true;
				}
			}
			return false;
		}

		private bool WriteOldData(ReportTemplateDocData data)
		{
			// The failure reason is discarded, and the caller sees only the boolean.
			string reason = null;
			return Add(data, ref reason);
		}

		public override PreWriteDataRow GetPreWriteFunctionForUpdate()
		{
			return PreWriteCheckVersion;
		}

		private PreWriteResultEnum PreWriteCheckVersion(DataRow row, out string reason)
		{
			// The base check on filter columns runs first, and any non-normal result is returned
			// unchanged.
			PreWriteResultEnum preWrite = PreWriteChangeFilterColumns(row, out reason);
			if (preWrite != PreWriteResultEnum.normal)
			{
				return preWrite;
			}
			ReportTemplateDocData oldData;
			if (VersionedData.TryGetValue(GetRowKey(row), out oldData))
			{
				// The cached old row is re-added before the write is skipped. If Add fails, the
				// result stays normal and the incoming row is written.
				if (ShouldKeepOldVersion(row, oldData) && WriteOldData(oldData))
				{
					return PreWriteResultEnum.noActionNeeded;
				}
			}
			else
			{
				// Without a cache entry the old row is still in the table, so the write is skipped
				// without rewriting anything.
				oldData = GetExistingData(row);
				if (oldData != null && ShouldKeepOldVersion(row, oldData))
				{
					return PreWriteResultEnum.noActionNeeded;
				}
			}
			return PreWriteResultEnum.normal;
		}

		public override bool UpdateDataSetVersion(DataSet dataSet, out string reason)
		{
			// Base version handling runs first; its failure ends the method with its reason.
			if (!base.UpdateDataSetVersion(dataSet, out reason))
			{
				return false;
			}

			//instance is optional from server that supports mult-instance
			if (dataSet.Tables[GetName(NameStyleEnum.database)].Columns.Contains("instance"))
			{
				try
				{
					// If removal throws, the exception message becomes the reason and the update
					// stops.
					dataSet.Tables[GetName(NameStyleEnum.database)].Columns.Remove("instance");
				}
				catch (Exception e)
				{
					reason = e.Message;
					return false;
				}
			}

			//we can quietly remove notes from the data set.  This is only used internally
			if (dataSet.Tables[GetName(NameStyleEnum.database)].Columns.Contains("notes"))
			{
				try
				{
					dataSet.Tables[GetName(NameStyleEnum.database)].Columns.Remove("notes");
				}
				catch (Exception e)
				{
					reason = e.Message;
					return false;
				}
			}
			// Reached only when both optional columns are absent or were removed.
			return true;
		}

	}
}
