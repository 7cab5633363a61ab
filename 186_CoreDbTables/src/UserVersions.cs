/*
 * Runs the user-table data migrations for layout versions 30, 32 and 20. The version 30 step
 * splits the table into 100-row pages and converts each page on a thread-pool worker, keeping at
 * most 8 workers in flight. The coordinating thread collects each worker's converted keys and
 * failure reasons. The version 32 step is one bulk update of instance types. The version 20 step
 * rewrites every row on a single thread, uppercasing codes and filling in missing XIDs through a
 * lookup client.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Threading;

using Core.Data;
using Core.Data.Res;
using Core.Db.Database;
using Core.Interface.ITables;
using Core.Interface.IDatabase;
using Core.Sys;

namespace Core.Db.Tables {
	/// <summary>
	/// User table.
	/// </summary>
	public partial class User {
		#region Layout Version 30

		/// <summary>
		/// Converts user docs to new format.
		/// </summary>
		private bool ConvertUserDocs([CanBeNull] out string reason) {
			// Backup users table in cloud system.
			if (BuildType.Online != BuildOnlineEnum.NotOnline) {
				// The backup runs only in online builds, and a failed backup stops the conversion
				// before any row is touched.
				if (!BackupTable(out reason)) {
					return false;
				}
			}

			int totalRows = Count(null, -1);
			int pageSize = 100;
			// Rounds up to whole pages, so 250 rows give 2 + 1 = 3 pages; checked arithmetic
			// throws rather than wrapping.
			int pages = checked(totalRows / pageSize + ((totalRows % pageSize) == 0 ? 0 : 1));

			// threadParams and resetEvents stay in step, so the same index in each refers to one
			// queued page.
			List<ConvertInstanceUserDocParams> threadParams = new List<ConvertInstanceUserDocParams>(8);
			List<ManualResetEvent> resetEvents = new List<ManualResetEvent>(8);
			List<string> reasons = new List<string>();
			List<string> converted = new List<string>();
			for (int page = 0; page < pages; page = checked(page + 1)) {
				// Caps concurrency at 8: once 8 pages are outstanding, the loop blocks until one
				// finishes before queuing the next.
				if (resetEvents.Count == 8) {
					WaitForOne(reasons, threadParams, resetEvents, converted);
				}
				ConvertInstanceUserDocParams param = new ConvertInstanceUserDocParams {
					Page = page,
					PageSize = pageSize,
					ResetEvent = new ManualResetEvent(false),
					Converted = new List<string>()
				};
				threadParams.Add(param);
				resetEvents.Add(param.ResetEvent);
				ThreadPool.QueueUserWorkItem(ConvertInstanceUserDocs, param);
			}
			// Drains the remaining workers so all pages are merged before the output files and
			// reason are produced.
			while (resetEvents.Count != 0) {
				WaitForOne(reasons, threadParams, resetEvents, converted);
			}
			// In online builds, the converted instance|code keys and the failure reasons go to the
			// same users folder that BackupTable exports to.
			if (BuildType.Online != BuildOnlineEnum.NotOnline) {
				using (ImpersonationContext ctx = new ImpersonationContext(null, null)) {
					string filePath = Path.Combine(Database.UncBase, "users", "converted.txt");
					File.WriteAllLines(filePath, converted);

					filePath = Path.Combine(Database.UncBase, "users", "reasons.txt");
					File.WriteAllLines(filePath, reasons);
				}
			}
			if (reasons.Count != 0) {
				reason = string.Join("\n", reasons.ToArray());
				return true;
			}

			reason = null;
			return true;
		}

		private static void WaitForOne(List<string> reasons, List<ConvertInstanceUserDocParams> threadParams,
		List<ManualResetEvent> resetEvents, List<string> converted) {
			// WaitAny returns the index of a signaled handle, which is also the index of its
			// parameters because both lists are kept aligned.
			int which = WaitHandle.WaitAny(resetEvents.ToArray());
			ConvertInstanceUserDocParams result = threadParams[which];
			if (!result.Result) {
				lock (reasons) {
					reasons.AddRange(result.Reasons);
				}
			}
			lock (converted) {
				converted.AddRange(result.Converted);
			}
			// Removes both entries at the same index so the lists stay aligned for the next
			// WaitAny.
			resetEvents.RemoveAt(which);
			threadParams.RemoveAt(which);
		}

		/// <summary>
		/// Carries one page between the coordinator and a worker: Page, PageSize and ResetEvent are
		/// inputs, and Converted, Result and Reasons are filled by the worker.
		/// </summary>
		private class ConvertInstanceUserDocParams {
			internal int Page;
			internal int PageSize;
			internal ManualResetEvent ResetEvent;

			internal List<string> Reasons;
			internal bool Result;
			internal List<string> Converted;

			internal void SetResult(bool result, List<string> reasons) {
				Result = result;
				// A null list becomes empty, so callers can AddRange without a null check.
				Reasons = reasons ?? new List<string>();
			}
		}
		/// <summary>
		/// Converts one page of instance user docs.
		/// </summary>
		/// <param name="obj">An instance of <see cref="ConvertInstanceUserDocParams"/> class.</param>
		private void ConvertInstanceUserDocs(object obj) {
			ConvertInstanceUserDocParams param = obj as ConvertInstanceUserDocParams;
			if (param == null) {
				return;
			}
			try {
				// A thread's name can be set only once, and pool threads are reused across pages,
				// so an existing name is left alone.
				if (Thread.CurrentThread.Name == null) {
					Thread.CurrentThread.Name = "ConvertInstancePasswords_" + param.Page;
				}
				// A fixed order on instance then code makes each page select a distinct slice of
				// rows.
				OrderBy[] orderBy = new OrderBy[] {
					new OrderBy(colInstance, false),
					new OrderBy(colCode, false),
				};
				DataRowCollection rows;
				int[] selectCols = GetRecordColumns();
				// The start row is page * size + 1, so page 0 starts at row 1 and page 2 starts at
				// row 201.
				if (!GetDataRows(selectCols, null, orderBy, checked(param.Page * param.PageSize + 1),
				param.PageSize, out rows) || rows == null) {
					param.SetResult(false, new List<string> {
						RS.COULD_NOT_GET_TYPE_CODE(GetName(NameStyleEnum.Database), "<all>")
					});
					return;
				}

				List<string> reasons = new List<string>();
				foreach (DataRow row in rows) {
					if (row == null) {
						continue;
					}

					int instance = GetColumnAsInteger(colInstance, row);
					string code = GetColumnAsString(colCode, row);

					// The row is matched on its stored code, before uppercasing, so the update
					// finds the original row.
					WhereConditions where = new WhereConditions(new WhereCondition(colInstance, instance));
					where.And(new WhereCondition(colCode, code));

					string logInfo = string.Format("{0}|{1}", instance, code);

					UserRecord rec = new UserRecord();
					if (!FillRecordFromRow(rec, row)) {
						reasons.Add(RS.COULD_NOT_GET_TYPE_CODE(GetName(NameStyleEnum.Database), logInfo));
						continue;
					}

					rec.Instance = instance;
					// The code is uppercased, and the doc's encrypted passwords are dropped,
					// before the record is written back.
					rec.Code = code.ToUpper();
					rec.UserDoc.RemoveEncryptedPasswords();

					ColumnValue[] colVals;
					if (!GetColumnValuesFromRecord(rec, out colVals) || colVals == null) {
						reasons.Add(RS.COULD_NOT_MODIFY_TYPE_CODE(GetName(NameStyleEnum.Database), logInfo));
						continue;
					}

					// Anything other than exactly one updated row counts as a failure for this
					// key.
					if (Update(colVals, where) != 1) {
						reasons.Add(RS.COULD_NOT_MODIFY_TYPE_CODE(GetName(NameStyleEnum.Database), logInfo));
						continue;
					}

					param.Converted.Add(logInfo);
				}
				if (reasons.Count != 0) {
					param.SetResult(false, reasons);
					return;
				}

				param.SetResult(true, null);
			} finally {
				// The event is signaled in finally, so the coordinator is released even if the
				// page throws.
				param.ResetEvent.Set();
			}
		}

		#endregion Layout Version 30

		#region Layout Version 32

		/// <summary>
		/// Fixes instance type for all instance users.
		/// </summary>
		/// <param name="reason">
		/// The reason for an error; <see langword="null"/> if no error.
		/// </param>
		/// <returns>
		/// <see langword="true"/> if successful.
		/// </returns>
		private bool FixDesktopInstanceTypes([CanBeNull] out string reason) {
			// Online builds skip this step and report success.
			if (BuildType.Online != BuildOnlineEnum.NotOnline) {
				reason = null;
				return true;
			}

			InstanceType instanceType = CoreTables.InstanceType;

			ColumnValue[] colVals = new ColumnValue[] {
				new ColumnValue(colInstanceType, instanceType)
			};

			// Limits the update to this table's instance and to rows whose instance type differs
			// from the current one.
			WhereConditions where = GetWhereConditions(Instance);
			where.And(new WhereCondition(colInstanceType, WhereCondition.CompareTypeEnum.NotEqual,
				instanceType));

			// Only a negative count is a failure; zero updated rows means nothing needed fixing.
			if (Update(colVals, where) < 0) {
				reason = RS.COULD_NOT_MODIFY_TYPE_CODE(GetName(NameStyleEnum.Database),
					string.Format("{0} <> {1}", Layout.Columns[colInstanceType].GetName(NameStyleEnum.Database),
					(int) instanceType));
				return false;
			}

			reason = null;
			return true;
		}

		#endregion Layout Version 32

		#region Layout Version 20

		/// <summary>
		/// Sets all xidLogin docs XIDs.
		/// </summary>
		/// <param name="reason">
		/// The reason for an error; <see langword="null"/> if no error.
		/// </param>
		/// <returns>
		/// <see langword="true"/> if the function succeeds.
		/// </returns>
		private bool SetXidsFixCRCsAndUpperCode([CanBeNull] out string reason) {
			// Get each instance user in the table
			DataRowCollection dataRows;
			// Reads all rows in one query, with no paging or threads, unlike the version 30
			// conversion.
			int[] selectedCols = GetRecordColumns();
			if (!GetDataRows(selectedCols, null, null, out dataRows) || dataRows == null) {
				reason = RS.COULD_NOT_GET_TYPE_CODE(GetName(NameStyleEnum.Database), "<all>");
				return false;
			}

			List<string> reasons = new List<string>();
			string xidServer = Urls.Combine(Urls.GetURL(UrlEnum.Xid_WebServices, UrlPrefixEnum.HTTP, BuildProductEnum.None),
				"/xid/external/doExtRequest");
			// One client is created and reused for every row's lookup.
			XidClient xidClient = new XidClient(xidServer, Cultures.Current, false, false);
			foreach (DataRow row in dataRows) {
				if (row == null) {
					continue;
				}

				int instance = GetColumnAsInteger(colInstance, row);
				string code = GetColumnAsString(colCode, row);

				WhereConditions where = new WhereConditions(new WhereCondition(colInstance, instance));
				where.And(new WhereCondition(colCode, code));

				string logInfo = string.Format("{0}|{1}", instance, code);

				UserRecord rec = new UserRecord();
				if (!FillRecordFromRow(rec, row)) {
					reasons.Add(RS.COULD_NOT_GET_TYPE_CODE(GetName(NameStyleEnum.Database), logInfo));
					continue;
				}

				rec.Instance = instance;
				// UpdateLayout sets the code column to upper case while this step runs.
				rec.Code = code.ToUpper();

				// Only try to get XID if not already defined.
				if (rec.Xid == 0 && !string.IsNullOrEmpty(rec.XidLogin)) {
					// A lookup can change the record's doc, and the row is written back either
					// way.
					GetXidLoginInfo(xidClient, rec.XidLogin, rec);
				}

				ColumnValue[] colVals;
				if (!GetColumnValuesFromRecord(rec, out colVals) || colVals == null) {
					reasons.Add(RS.COULD_NOT_MODIFY_TYPE_CODE(GetName(NameStyleEnum.Database), logInfo));
					continue;
				}

				if (Update(colVals, where) != 1) {
					reasons.Add(RS.COULD_NOT_MODIFY_TYPE_CODE(GetName(NameStyleEnum.Database), logInfo));
					continue;
				}
			}

			if (reasons.Count != 0) {
				reason = string.Join("\n", reasons.ToArray());
				return false;
			}

			reason = null;
			return true;
		}

		/// <summary>
		/// Gets xid login info and saves into <paramref name="rec"/>.
		/// </summary>
		private static void GetXidLoginInfo([NotNull] XidClient xidClient, [NotNull] string xidLogin,
		[NotNull] UserRecord rec) {
			UserLookupResponse xidResponse = xidClient.UserLookup(xidLogin);
			// On a nonzero error code the record is left unchanged, so the row is still saved
			// without an XID.
			if (xidResponse.ErrorCode != 0) {
				return;
			}

			rec.UserDoc.SetXidResponse(xidResponse);
		}

		#endregion
	}
}
