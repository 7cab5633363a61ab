using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Runtime.Serialization;
using Core.Data;
using Core.Db.Database;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Interface.IDatabase;
using Jalterel.Core.Collections;
using Jalterel.Core.ResourceStrings.Data;

namespace Core.Db.Tables
{
	[Serializable]
	public class InstalledProfile : SharedInstanceTable, IInstalledProfile
	{
		private static TableLayout _layout;

		[NotNull]
		public static TableLayout GetLayout()
		{
			// Create the layout
			if (_layout == null)
			{
				// Create the columns
				Column[] c = new Column[]
					{
						new Column("instance", Column.DataTypeEnum.Integer, false),
						new Column("version", Column.DataTypeEnum.String, false, 16, 0, false, true, null, StringCaseEnum.Upper, false),
						new Column("id", Column.DataTypeEnum.Integer, false),
						new Column("current", Column.DataTypeEnum.Boolean, true),
						new Column("expiration_date", Column.DataTypeEnum.Date, true),
						new Column("crc", Column.DataTypeEnum.Integer, true),
						Column.LastUpdatedColumn("last_updated")
					};
				// Create index
				Index[] i = new []
					{
						new Index("i0", new[] {c[0], c[1], c[2]}, true, true)
					};
				
				_layout = new TableLayout("installed_profiles", c, i);
			}
			
			return _layout;
		}
		
		// Member variables
		private string _version = VersionData.CurrentDbVersionStoredValue;

		// Constructors
		public InstalledProfile([CanBeNull] Core.Db.Database.Database database, [CanBeNull] string tableOwner, [NotNull] SharedTables sharedTables)
			: base(GetLayout(), database, tableOwner, sharedTables)
		{
		}

		public InstalledProfile([NotNull] InstalledProfile table)
			: base(table)
		{
		}
		
		// ICopyable
		public override ITable ConstructCopy()
		{
			return new InstalledProfile(this);
		}
		
		// Overridden properties
		public override int InstanceColumn
		{
			get { return 0; }
		}

		[NotNull]
		public override WhereConditions GetFilterConditions(FilterLevelEnum filterLevel)
		{
			WhereConditions where = base.GetFilterConditions(filterLevel);
			
			// If only apply the static part of the filter...
			if (FilterIncludesAll(filterLevel))
			{
				if (_version != null)
				{
					// ...and select only those records in the current version
					where.And(new WhereCondition(1, _version));
				}
			}

			return where;
		}

		private WhereConditions GetWhereConditions(string version, int id)
		{
			WhereConditions where = base.GetFilterConditions(FilterLevel);
			
			if (version != null)
			{
				where.And(new WhereCondition(1, version));
			}

			if (id != -1)
			{
				where.And(new WhereCondition(2, id));
			}

			return where;
		}

		private string GetCacheKey(string version)
		{
			return IdentityKey.ToLower() + "|" + ((version == null) ? "<null>" : version.ToLower());
		}

		private IEnumerable<InstalledProfileRecord> GetCache(string version)
		{
			string key = GetCacheKey(version);
			InstallProfileRecordListCache caches = SharedTables.InstalledProfileCache;
			lock (caches)
			{
				InstallProfileRecordList cache;
				if (!caches.TryGetValue(key, out cache))
				{
					cache = new InstallProfileRecordList();
					if (!GetRecs(version, -1, cache))
					{
						return null; // An error has occurred
					}

					caches.Add(key, cache);
				}

				return cache;
			}
		}

		private InstalledProfileCacheItem GetJoinCache(string version)
		{
			string key = GetCacheKey(version);
			InstalledProfileCacheItemCache caches = SharedTables.InstalledProfileJoinCache;
			lock (caches)
			{
				InstalledProfileCacheItem cacheItem;
				if (!caches.TryGetValue(key, out cacheItem))
				{
					cacheItem = new InstalledProfileCacheItem();
					caches.Add(key, cacheItem);
				}
				return cacheItem;
			}
		}

		#if !(DONT_USE_CACHE)
		public override void ResetCache()
		{
			InstalledProfileCacheItemCache joinCache = SharedTables.InstalledProfileJoinCache;
			lock (joinCache)
			{
				joinCache.Clear();
			}
			InstallProfileRecordListCache recordCache = SharedTables.InstalledProfileCache;
			lock (recordCache)
			{
				recordCache.Clear();
			}
		}
		#endif
		
		private void FillRecordFromRow(InstalledProfileRecord record, [NotNull] DataRow row)
		{
			record.Version = GetColumnAsString(1, row);
			record.ID = GetColumnAsInteger(2, row);
			record.IsCurrent = GetColumnAsBoolean(3, row);
			record.ExpirationDate = GetColumnAsXDateTime(4, row);
			record.TestCRC(GetColumnAsInteger(5, row));
		}

		private static bool RecordMatchesCriteria(InstalledProfileRecord rec, string version, int id)
		{
			bool bMatchesID = (id == -1) || (rec.ID == id);
			bool bMatchesVersion = (version == null) || (String.Compare(rec.Version, version, true) == 0);
			return bMatchesID && bMatchesVersion;
		}

		// IInstalledProfile implementation
		public bool Delete(int id)
		{
			return Delete(_version, id);
		}

		public InstalledProfileRecord[] Get(string version, int id)
		{
			InstallProfileRecordList recs = new InstallProfileRecordList();

			IEnumerable<InstalledProfileRecord> cache = GetCache(version);
			if (cache != null)
			{
				foreach (InstalledProfileRecord rec in cache)
				{
					if (RecordMatchesCriteria(rec, version, id))
					{
						recs.Add(rec);
					}
				}
			}

			return recs.ToArray();
		}

		[NotNull]
		private static int[] GetRecColumns()
		{
			return new[] { 1, 2, 3, 4, 5 };
		}

		private bool GetRecs(string version, int id, [NotNull] InstallProfileRecordList recs)
		{
			DataRowCollection rows;
			if (GetDataRows(GetRecColumns(), GetWhereConditions(version, id), null, out rows))
			{
				foreach (DataRow row in rows)
				{
					InstalledProfileRecord rec = new InstalledProfileRecord();
					FillRecordFromRow(rec, row);
					recs.Add(rec);
				}

				return true; // Success
			}

			return false; // Error
		}

		[NotNull]
		private static ColumnValue[] GetColumnValues([NotNull] InstalledProfileRecord rec)
		{
			return new[]
				{
// ReSharper disable RedundantArgumentName
					new ColumnValue(columnIndex: 1, value: rec.Version),
					new ColumnValue(columnIndex: 2, value: rec.ID),
					new ColumnValue(columnIndex: 3, value: rec.IsCurrent),
					new ColumnValue(columnIndex: 4, value: rec.ExpirationDate),
					new ColumnValue(columnIndex: 5, value: rec.CRC)
// ReSharper restore RedundantArgumentName
				};
		}

		public bool Delete(string version, int id)
		{
			return (Delete(GetWhereConditions(version, id)) >= 0);
		}

		private IEnumerable<JoinedProfileRecord> GetRecordCache(IProfile profileTbl)
		{
			InstalledProfileCacheItem cacheItem = GetJoinCache(VersionData.CurrentDbVersionStoredValue);

			if (cacheItem.Recs == null) // No cached record
			{
				List<JoinedProfileRecord> recs;
				if (!GetJoin(profileTbl, VersionData.CurrentDbVersionStoredValue, ApplicationEnum.UNKNOWN, false, false, out recs))
				{
					return null; // Error
				}
				cacheItem.Recs = new ObservableCollection<JoinedProfileRecord>(recs);
			}
			return cacheItem.Recs;
		}

		public bool GetJoin([NotNull] IProfile profileTbl, string version, ApplicationEnum app, bool excludeSystem, bool excludeExpired, [NotNull] out List<JoinedProfileRecord> recs)
		{
			recs = new List<JoinedProfileRecord>();
			
			// Get all the installed profiles
			WhereConditions where = GetWhereConditions(version, -1);
			if (excludeExpired)
			{
				where.And(new WhereCondition(4, WhereCondition.CompareTypeEnum.GreaterThanOrEqual, new XWDateTime(true, SaveFormat.OnlyDateSQL)));
			}

			DataRowCollection rows;
			if (!GetDataRows(GetRecColumns(), where, null, out rows))
			{
				return false; // Error
			}

			Dictionary<int, InstalledProfileRecord> links = new Dictionary<int, InstalledProfileRecord>();
			foreach (DataRow row in rows)
			{
				InstalledProfileRecord rec = new InstalledProfileRecord();
				FillRecordFromRow(rec, row);
				links.Add(rec.ID, rec);
			}

			// Now get the associated selection items
			List<ProfilesSelectionItem> selItems;
			if (!profileTbl.GetSelectionItems(new List<int>(links.Keys), out selItems))
			{
				return false; // Error
			}
			
			// Join the selection items with their matching install profile records
			foreach (ProfilesSelectionItem selItem in selItems)
			{
				InstalledProfileRecord rec;
				if (links.TryGetValue(selItem.ID, out rec))
				{
					recs.Add(new JoinedProfileRecord { Profile = selItem, InstalledProfile = rec });
				}
			}

			return true; // Success
		}

		public IEnumerable<JoinedProfileRecord> GetJoin(IProfile profileTbl, ApplicationEnum app, bool excludeSystem, bool excludeExpired, bool excludeDisallowedVersions)
		{
			IEnumerable<JoinedProfileRecord> recs = GetRecordCache(profileTbl);
			if (recs == null)
			{
				return new JoinedProfileRecord[0];	// Error
			}

			var retRecs = new List<JoinedProfileRecord>();

			foreach (JoinedProfileRecord rec in recs)
			{
				// Filter based on criteria
				if (app != ApplicationEnum.UNKNOWN && app != rec.Profile.Application)
				{
					continue;
				}
				if (excludeSystem && rec.Profile.Code == "00")
				{
					continue;
				}
				if (excludeExpired && rec.InstalledProfile.IsExpired)
				{
					continue;
				}
				if (excludeDisallowedVersions && !IsAllowedVersion(rec.InstalledProfile))
				{
					continue;
				}

				// This record passes, so add it to our collection
				retRecs.Add(rec);
			}

			return retRecs;
		}

		/// <summary>
		/// Checks whether the InstalledProfile is current, in the current version and allowed in the current version
		/// </summary>
		/// <param name="rec"></param>
		/// <returns></returns>
		public bool IsAllowedVersion(InstalledProfileRecord rec)
		{
			if (rec.Version.Length > 0)
			{
				if (!rec.IsCurrent)
				{
					return false;
				}
				if (rec.Version != VersionData.CurrentDbVersionStoredValue)
				{
					return false;
				}		
				if (!SharedTables.ProfileVersions.AllowedInCurrentVersion(rec.ID))
				{
					return false;
				}
			}
			// else this profile has no version, so assume it's ok
			return true;
		}

		[NotNull]
		public string[] GetValidProfiles(IProfile profileTbl)
		{
			InstalledProfileCacheItem cacheItem = GetJoinCache(VersionData.CurrentDbVersionStoredValue);

			if (cacheItem.ValidProfiles == null)
			{
				IEnumerable<JoinedProfileRecord> recs = GetValidProfileRecs(profileTbl, true);
				var validProfiles = new List<string>();
				foreach (JoinedProfileRecord rec in recs)
				{
					validProfiles.Add(rec.Profile.Code);
				}

				cacheItem.ValidProfiles = new ObservableCollection<string>(validProfiles);
				return validProfiles.ToArray();
			}
			
			var val = new string[cacheItem.ValidProfiles.Count];
			cacheItem.ValidProfiles.CopyTo(val, 0);
			return val;
		}

		/// <summary>
		/// Get all the valid profile records for the current version's profiles.
		/// </summary>
		/// <param name="profileTbl"></param>
		/// <param name="excludeDisallowedVersions">Whether records whose version is not allowed are excluded.</param>
		/// <returns>Null = error, count==0 is success</returns>
		public IEnumerable<JoinedProfileRecord> GetValidProfileRecs(IProfile profileTbl, bool excludeDisallowedVersions)
		{
			var recs = new List<JoinedProfileRecord>();

			// Get all the valid profiles for this database, not excluding expired records
			IEnumerable<JoinedProfileRecord> allRecs = GetJoin(profileTbl, ApplicationEnum.UNKNOWN, false, false, excludeDisallowedVersions);
			if (allRecs == null)
			{
				return null; // Error
			}

			foreach (JoinedProfileRecord rec in allRecs)
			{
				if (!rec.IsValid(true))
				{
					continue;
				}

				if (rec.Profile.Application != ApplicationEnum.APP_ESTIMATE && rec.Profile.Application != ApplicationEnum.APP_ESTIMATE_JOB)
				{
					continue;
				}

				if (rec.Profile.IsSystemProfile)
				{
					continue;
				}

				recs.Add(rec);
			}

			return recs.ToArray();
		}

		public void GetJoinAsync(IProfile profileTable, ApplicationEnum app, bool excludeSystem, bool excludeExpired, bool excludeDisallowedVersions, Action<ObservableCollection<JoinedProfileRecord>> onComplete)
		{
			if (onComplete == null)
			{
				return;
			}

			// The records are loaded synchronously before the callback is run
			IEnumerable<JoinedProfileRecord> recs = GetJoin(profileTable, app, excludeSystem, excludeExpired, excludeDisallowedVersions);
			onComplete.RunAction(new ObservableCollection<JoinedProfileRecord>(recs));
		}

		public bool GetInstancesWithID(int id, bool excludeExpired, out SysDictionary<int> instances)
		{
			instances = null;
			int[] colIndexes = {0, 4}; // instance, expiration_date

			// Define where conditions to select the records
			var where = new WhereConditions(new WhereCondition(2, id)); // id
			where.And(new WhereCondition(1, VersionData.CurrentDbVersionStoredValue)); // version
			if (excludeExpired)
			{
				where.And(new WhereCondition(3, "Y")); // current
			}

			// Define order by
			OrderBy[] orderBys = { new OrderBy(0, false) }; // instance

			// Get all the records
			DataRowCollection rows;
			if (!GetDataRows(colIndexes, where, orderBys, out rows))
			{
				return false; // Failure
			}

			// Get the last selected dates for the instances
			Dictionary<int, XWDateTime> lastSelects = new Dictionary<int,XWDateTime>();
			if (excludeExpired)
			{
				foreach (IniFileRecordWithInstance iniRec in SharedTables.IniFile.GetRecords(null, new List<string> { "xcentral.ini" }, new List<string> { "XactNet" }, new List<string> { "Last Connected" }))
				{
					lastSelects.Add(iniRec.Instance, XWDateTime.FromDb(iniRec.Value));
				}
			}

			// Fill the return set
			instances = new SysDictionary<int>();
			foreach (DataRow row in rows)
			{
				int instance = GetColumnAsInteger(0, row); // instance
				if (excludeExpired)
				{
					XWDateTime lastSelectDate;
					if (!lastSelects.TryGetValue(instance, out lastSelectDate))
					{
						lastSelectDate = XWDateTime.MinValue; // Default to a very small last select date if not found
					}
					if (InstalledProfileRecord.GetRealExpirationDate(GetColumnAsXDateTime(4, row)) < lastSelectDate)
					{
						continue;
					}
				}

				instances.Add(instance);
			}

			return true; // Success
		}
		
		public override PreWriteDataRow GetPreWriteFunctionForUpdate()
		{
			return PreWriteChangeCRC;
		}
		
		private PreWriteResultEnum PreWriteChangeCRC(DataRow row, out string reason)
		{
			PreWriteResultEnum result = PreWriteChangeFilterColumns(row, out reason);
			if (result  != PreWriteResultEnum.Ok)
			{
				return result;
			}

			InstalledProfileRecord rec = new InstalledProfileRecord();
			FillRecordFromRow(rec, row);
			SetColumnValue(row, 5, rec.CRC);
			return PreWriteResultEnum.Ok;
		}

		public override bool UpdateLayout(int layoutVersion, bool updateLayout, List<string> descriptionsOnly, out string reason)
		{
			reason = null;
			if (layoutVersion == 1)
			{
				if (!updateLayout)
				{
					if (descriptionsOnly != null)
					{
						descriptionsOnly.Add("Update version in INSTALLED_PROFILES and INI_FILES tables to version 28 (Online only)");
					}
					else
					{
						if (!UpdateToMajorVersion28(out reason))
						{
							return false;
						}
					}
				}
			}
			return true;
		}
		
		private bool UpdateToMajorVersion28([CanBeNull] out string reason)
		{
			// Increment the 27.3 version in the table to 28
			string newVersion = VersionData.CurrentDbVersionStoredValue;

			if (newVersion == "28.300")
			{
				// Get all 27.3 version records
				WhereConditions where = new WhereConditions(new WhereCondition(1, WhereCondition.CompareTypeEnum.Like, SQLLikePhrase("27.3") + "__"));
				var cols = new List<int>(GetRecColumns());
				cols.Add(0); // Also get the instance id

				DataRowCollection rows;
				if (!GetDataRows(cols.ToArray(), where, null, out rows))
				{
					reason = RS.COULD_NOT_GET_FROM_TABLE;
					return false; // Error
				}
				
				// Update all these records
				int numErrors = 0;
				var instances = new SysDictionary<int>();
				foreach (DataRow row in rows)
				{
					InstalledProfileRecord rec = new InstalledProfileRecord();
					FillRecordFromRow(rec, row);

					int instance = GetColumnAsInteger(0, row);
					instances.AddIfNotExists(instance);

					// Define where condition (WHERE instance = x AND version = x AND id = x)
					WhereConditions updateWhere = new WhereConditions();
					updateWhere.And(new WhereCondition(0, instance));
					updateWhere.And(new WhereCondition(1, rec.Version));
					updateWhere.And(new WhereCondition(2, rec.ID));

					// Update record, setting version to the current version
					rec.Version = newVersion;
					List<ColumnValue> colValues = new List<ColumnValue>(GetColumnValues(rec));
					colValues.Add(new ColumnValue(0, instance));
					if (Update(colValues.ToArray(), updateWhere) < 0)
					{
						// Check if there is an existing record for this version
						WhereConditions existingVersionWhere = new WhereConditions();
						existingVersionWhere.And(new WhereCondition(0, instance));
						existingVersionWhere.And(new WhereCondition(1, rec.Version));
						existingVersionWhere.And(new WhereCondition(2, rec.ID));
						if (Count(existingVersionWhere, 1) == 0)
						{
							// No existing record with the new profile version, so the update failed
							numErrors++;
						}
						else
						{
							// There it is, delete the old one
							Delete(updateWhere);
						}
					}
				}
				
				if (!SharedTables.IniFileTable.UpdateToMajorVersion28(instances, out reason))
				{
					return false; // Error
				}

				if (numErrors > 0)
				{
					reason = Core.Data.Res.RS.COULD_NOT_UPDATE_TABLE;
					return false;
				}
			}

			reason = null;
			return true;
		}
		
	}

	#region Serializable Dictionaries and Caches

	[Serializable]
	internal class InstallProfileRecordList : List<InstalledProfileRecord> { }

	[Serializable]
	internal class InstallProfileRecordListCache : Dictionary<string, InstallProfileRecordList> 
	{
		public InstallProfileRecordListCache()
		{
		}

		protected InstallProfileRecordListCache(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}

	[Serializable]
	internal class InstalledProfileCacheItemCache : Dictionary<string, InstalledProfileCacheItem> 
	{
		public InstalledProfileCacheItemCache()
		{
		}

		protected InstalledProfileCacheItemCache(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}

	#endregion
}
