/*
 * Brings the local report template tables in line with the server's template list.
 * SyncReportTemplatesAsync first builds name-keyed maps of local items for each instance and a map
 * of server templates. FindSyncItems then sorts names into per-instance delete sets and a download
 * set. Deletions run next, and when anything is queued, DoImport downloads one archive,
 * ProcessImportBytes splits it into two zips, and ImportReportTemplateDocs loads them into the two
 * tables. Every intermediate result passes through the shared RptSyncData, so each step relies on
 * the step before it having filled it. Progress is raised as a fraction of 22 weighted steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Core.Data;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.Zip;
using XactZip = Core.Sys.Zip.XactZip;
using XactZipDirectory = Core.Sys.Zip.XactZipDirectory;
using Shared.Networking.Api;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi.Windows.Sync
{
	public class ReportSync
	{
		#region Data Members
		/// <summary>
		/// Entry names looked up in the downloaded archive and reused as the entry names of the two
		/// zips rebuilt for import.
		/// </summary>
		private const string RptTmpsDataFilename = "rpttmps_data.xml";
		private const string RptTmpsSchemaFilename = "rpttmps_schema.xml";
		private const string RptTmpDocsDataFilename = "rpttmpdocs_data.xml";
		private const string RptTmpDocsSchemaFilename = "rpttmpdocs_schema.xml";
		private readonly IXm8State _xm8State;
		private readonly IReportTemplate _rptTmpsTable;
		private readonly IReportTemplateDoc _rptTmpDocsTable;
		private readonly bool _forceFullSync;

		/// <summary>
		/// Outside a forced sync, server templates whose Type is in this set are left out of the
		/// server map, so none of them is downloaded and a local copy of one is queued for
		/// deletion.
		/// </summary>
		private static readonly HashSet<string> SubdocTypes = new HashSet<string>
		{
			"1FA0S",
			"1FA1S",
			"1R00S",
			"1RCPS",
			"1RI0S",
			"1MA1S",
			"NS",
			"1RP0S",
			"1QR0S",
			"1RS0S",
			"1R60S",
			"1RCOMM60S",
			"1RAGR60S",
			"1RCBWI60S",
			"1RCAB60S",
			"1RMAN60S",
			"1RW0S",
			"1RWBC0S"
		};

		/// <summary>
		/// A run that imports successfully adds weights summing to exactly TotalSyncTasks:
		/// incremental 2+3+1+1+2+2+3+2+3+3 = 22, full sync 2+2+2+3+1+1+3+2+3+3 = 22. Every other
		/// exit jumps straight to the total through Finished.
		/// </summary>
		private int _completedSyncTasks;
		private const int TotalSyncTasks = 22;

		private enum CompletionWeight
		{
			One = 1,
			Two = 2,
			Three = 3,
			Finished = TotalSyncTasks
		}

		/// <summary>
		/// Receives the completed weight divided by 22, from 0 to 1.0, invoked directly from within
		/// the sync steps.
		/// </summary>
		public delegate void ReportCompletionProgressDelegate(float completionValue);
		public event ReportCompletionProgressDelegate ReportCompletionProgress;
		#endregion

		public ReportSync(IXm8State xm8State)
		{
			_xm8State = xm8State;
			_rptTmpsTable = _xm8State.CoreTables.ReportTemplate;
			_rptTmpDocsTable = _xm8State.CoreTables.ReportTemplateDoc;
			_completedSyncTasks = 0;
			// Read once and kept readonly, so an instance follows the same path on every call.
			_forceFullSync = DebugMode.ForceSyncAllReports;

			RptSyncData = new ReportSyncData();
		}

		#region Properties
		public ReportSyncData RptSyncData { get; }
		#endregion

		#region Public Methods
		public async Task<bool> SyncReportTemplatesAsync()
		{
			_completedSyncTasks = 0;
			if (_forceFullSync)
			{
				return await DoFullSync();
			}
			InitLocalMaps();
			ReportProgress(CompletionWeight.Two);

			RptSyncData.ServerReportsMap = await GetServerReportsMapAsync();

			// A failed server call also ends up as an empty map, so it stops here with false
			// instead of reaching FindSyncItems and queueing every local template for deletion.
			if (!RptSyncData.ServerReportsMap.Any())
			{
				ReportProgress(CompletionWeight.Finished);
				return false;
			}
			ReportProgress(CompletionWeight.Three);

			FindSyncItems();

			if (RptSyncData.BaseInstanceDeleteTemplates.Any())
			{
				DeleteReportTemplates(_xm8State.BaseInstance, RptSyncData.BaseInstanceDeleteTemplates.ToList());
				DeleteReportTemplateDocs(_xm8State.BaseInstance, RptSyncData.BaseInstanceDeleteTemplates.ToList());
			}
			ReportProgress(CompletionWeight.Two);

			if (RptSyncData.InstanceSpecificDeleteTemplates.Any())
			{
				DeleteReportTemplates(_xm8State.Instance, RptSyncData.InstanceSpecificDeleteTemplates.ToList());
				DeleteReportTemplateDocs(_xm8State.Instance, RptSyncData.InstanceSpecificDeleteTemplates.ToList());
			}
			ReportProgress(CompletionWeight.Two);

			// The download runs only when names are queued; otherwise Finished fills the remaining
			// weight.
			if (RptSyncData.SyncTemplates.Any())
			{
				return await DoImport();
			}
			ReportProgress(CompletionWeight.Finished);
			return true;
		}
		#endregion

		/// <summary>
		/// Example: from 5, Two makes 7 and reports 7/22 ≈ 0.318; Finished reports 22/22 = 1.0
		/// whatever the count was.
		/// </summary>
		private void ReportProgress(CompletionWeight stepWeight)
		{
			switch (stepWeight)
			{
				case CompletionWeight.One:
				case CompletionWeight.Two:
				case CompletionWeight.Three:
					_completedSyncTasks += (int)stepWeight;
					OnReportCompletionProgress(_completedSyncTasks);
					break;
				case CompletionWeight.Finished:
					_completedSyncTasks = TotalSyncTasks;
					OnReportCompletionProgress(TotalSyncTasks);
					break;
			}
		}

		private void OnReportCompletionProgress(int completedSyncTasks)
		{
			ReportCompletionProgress?.Invoke(completedSyncTasks / (float)TotalSyncTasks);
		}

		
		/// <summary>
		/// Both tables are emptied before the server list is fetched, so a failed fetch returns
		/// false with both tables empty. InitLocalMaps is not called, so on a fresh ReportSyncData
		/// the local map is empty and FindSyncItems queues every server name.
		/// </summary>
		private async Task<bool> DoFullSync()
		{
			ReportProgress(CompletionWeight.Two);
			_rptTmpsTable.DeleteAll();
			ReportProgress(CompletionWeight.Two);

			_rptTmpDocsTable.DeleteAll();
			ReportProgress(CompletionWeight.Two);

			RptSyncData.ServerReportsMap = await GetServerReportsMapAsync();
			if (!RptSyncData.ServerReportsMap.Any())
			{
				ReportProgress(CompletionWeight.Finished);
				return false;
			}
			ReportProgress(CompletionWeight.Three);

			FindSyncItems();
			if (RptSyncData.SyncTemplates.Any())
			{
				return await DoImport();
			}
			ReportProgress(CompletionWeight.Finished);

			return true;
		}

		/// <summary>
		/// A false from ProcessImportBytes short-circuits the &amp;&amp;, so no table import runs
		/// unless all four archive entries were read.
		/// </summary>
		private async Task<bool> DoImport()
		{
			var templateBytes = await GetUpdatedTemplateBytesAsync(RptSyncData.SyncTemplates.ToList());
			ReportProgress(CompletionWeight.Three);
			//terminate if we have no templates to save
			if (templateBytes == null)
			{
				ReportProgress(CompletionWeight.Finished);
				return false;
			}
			return ProcessImportBytes(templateBytes) && ImportReportTemplateDocs();
		}

		private void InitLocalMaps()
		{
			var baseMap = GetLocalReportsMap(_xm8State.BaseInstance);
			var instanceMap = GetLocalReportsMap(_xm8State.Instance);
			// When a name is in both maps, the base-instance entry wins, so its timestamp is the
			// one FindSyncItems compares.
			var localMap = GetLocalReportsMap(baseMap, instanceMap);
			RptSyncData.BaseInstanceMap = baseMap;
			RptSyncData.InstanceSpecificMap = instanceMap;
			RptSyncData.LocalReportsMap = localMap;
		}

		/// <summary>
		/// When several items share a Name, the first one returned is kept and the rest are
		/// ignored.
		/// </summary>
		private Dictionary<string, ReportTemplateDocSyncItem> GetLocalReportsMap(int instance)
		{
			var syncs = _rptTmpDocsTable.GetSyncItems(instance);
			var retMap = new Dictionary<string, ReportTemplateDocSyncItem>();
			foreach (var sync in syncs)
			{
				if (!retMap.ContainsKey(sync.Name))
				{
					retMap.Add(sync.Name, sync);
				}
			}
			return retMap;
		}

		private static Dictionary<string, ReportTemplateDocSyncItem> GetLocalReportsMap(IDictionary<string, ReportTemplateDocSyncItem> baseInstanceMap, Dictionary<string, ReportTemplateDocSyncItem> instanceMap)
		{
			var retMap = new Dictionary<string, ReportTemplateDocSyncItem>(baseInstanceMap);
			foreach (var pair in instanceMap)
			{
				if (!retMap.ContainsKey(pair.Key))
				{
					retMap.Add(pair.Key, pair.Value);
				}
			}
			return retMap;
		}

		private void FindSyncItems()
		{
			foreach (var localReport in RptSyncData.LocalReportsMap)
			{
				var localReportName = localReport.Key;
				ReportTemplateData serverReport;
				// Reached for each name at most once, because a dictionary's keys are unique. The
				// name goes to the delete set of each instance whose local map holds it.
				if (!RptSyncData.ServerReportsMap.TryGetValue(localReportName, out serverReport))
				{
					//delete it locally because it no longer exists on the server
					//Add it for each instance that holds it locally
					if (RptSyncData.BaseInstanceMap.ContainsKey(localReportName) && !RptSyncData.BaseInstanceDeleteTemplates.Contains(localReportName))
					{
						RptSyncData.BaseInstanceDeleteTemplates.Add(localReportName);
					}
					if (RptSyncData.InstanceSpecificMap.ContainsKey(localReportName) && !RptSyncData.InstanceSpecificDeleteTemplates.Contains(localReportName))
					{
						RptSyncData.InstanceSpecificDeleteTemplates.Add(localReportName);
					}

					continue;
				}
				//if the report exists on the server, we need to check whether it should be updated
				DateTime stemp;
				// A server date that does not parse leaves the name out of every set, so that
				// local copy is neither updated nor deleted. A null local item makes the right
				// side null, and a lifted comparison with null is false, so it is not queued
				// either.
				if (DateTime.TryParse(serverReport.LastUpdated, out stemp))
				{
					var massagedDateTime = stemp.Ticks;
					var localReportLastUpdate = localReport.Value?.LastUpdated.Ticks ?? default(long?);
					if (massagedDateTime > localReportLastUpdate)
					{
                        //this local report needs to be updated
                        RptSyncData.SyncTemplates.Add(localReportName);
					}
				}
			}
			ReportProgress(CompletionWeight.One);

			// Example: local {A, B}, server {A newer, C}. B goes to the delete set of each
			// instance holding it, A is queued by the first pass and C by this one.
			foreach (var serverReport in RptSyncData.ServerReportsMap)
			{
				var serverReportName = serverReport.Key;
				//if the server report is not on the device, we need to download it
				ReportTemplateDocSyncItem localReport;
				if (!RptSyncData.LocalReportsMap.TryGetValue(serverReportName, out localReport))
				{
					RptSyncData.SyncTemplates.Add(serverReportName);
				}
			}
			ReportProgress(CompletionWeight.One);
		}

		/// <summary>
		/// Must run after ProcessImportBytes, because before that the lazy getters return empty
		/// zips. Templates import first, and a failure there skips the docs import.
		/// </summary>
		private bool ImportReportTemplateDocs()
		{
			PreWriteResultEnum[] results;
			var importOptions = new ImportOptions(false, true, false, false, false, true);
			string errorMsg;
			if (!_rptTmpsTable.Import(new XactZipDirectory(RptSyncData.RptTmpsImportZip), importOptions, null, out results, null, out errorMsg))
			{
				Log.WriteLog(LogLevel.Error, string.Format("Failed to import to report templates table: {0}", errorMsg));
				ReportProgress(CompletionWeight.Finished);
				return false;
			}
			ReportProgress(CompletionWeight.Three);

			if (!_rptTmpDocsTable.Import(new XactZipDirectory(RptSyncData.RptTmpDocsImportZip), importOptions, null, out results, null, out errorMsg))
			{
				Log.WriteLog(LogLevel.Error, string.Format("Failed to import to report template docs table: {0}", errorMsg));
				ReportProgress(CompletionWeight.Finished);
				return false;
			}
			ReportProgress(CompletionWeight.Three);
			return true;
		}

		/// <summary>
		/// A failed delete is only logged; the sync goes on and still reports progress.
		/// </summary>
		private void DeleteReportTemplates(int instance, List<string> itemsToDelete)
		{
			if (!_rptTmpsTable.Delete(instance, itemsToDelete))
			{
				Log.WriteLog(LogLevel.Error, string.Format("Failed to delete report templates for instance id {0} from report templates table.", instance));
			}
		}

		private void DeleteReportTemplateDocs(int instance, List<string> itemsToDelete)
		{
			if (!_rptTmpDocsTable.Delete(instance, itemsToDelete))
			{
				Log.WriteLog(LogLevel.Error, string.Format("Failed to delete report template docs for instanceId {0} from report template docs table.", instance));
			}
		}

		private async Task<Dictionary<string, ReportTemplateData>> GetServerReportsMapAsync()
		{
			var serverReports = await GetReportTemplateListAsync();
			return serverReports == null ? new Dictionary<string, ReportTemplateData>() : BuildServerReportsMap(serverReports, _forceFullSync);
		}

		/// <summary>
		/// Outside a forced sync, the first report of each name is kept and later duplicates are
		/// dropped.
		/// </summary>
		private static Dictionary<string, ReportTemplateData> BuildServerReportsMap(IEnumerable<ReportTemplateData> serverReports, bool forceFullSync)
		{
			var retMap = new Dictionary<string, ReportTemplateData>();
			foreach (var report in serverReports)
			{
				if (forceFullSync || (!SubdocTypes.Contains(report.Type) && !retMap.ContainsKey(report.Name)))
				{
					retMap.Add(report.Name, report);
				}
			}
			return retMap;
		}

		/// <summary>
		/// The first missing entry logs an error, jumps progress to Finished and returns false. On
		/// success, each data and schema pair goes into its own new zip on RptSyncData.
		/// </summary>
		private bool ProcessImportBytes(byte[] importBytes)
		{
			var importZip = new XactZip();
			string errorMsg;
			if (!importZip.Load(importBytes, out errorMsg))
			{
				Log.WriteLog(LogLevel.Error, string.Format("Could not load bytes to be imported to XactZip: {0}", errorMsg));
				ReportProgress(CompletionWeight.Finished);
				return false;
			}

			//rpttmps stuff
			var rptTmpsData = importZip.ReadFile(RptTmpsDataFilename);
			if (rptTmpsData == null)
			{
				Log.WriteLog(LogLevel.Error, string.Format("Failed to read bytes for {0}. Terminating import.", RptTmpsDataFilename));
				ReportProgress(CompletionWeight.Finished);
				return false;
			}
			var rptTmpsSchema = importZip.ReadFile(RptTmpsSchemaFilename);
			if (rptTmpsSchema == null)
			{
				Log.WriteLog(LogLevel.Error, string.Format("Failed to read bytes for {0}. Terminating import.", RptTmpsSchemaFilename));
				ReportProgress(CompletionWeight.Finished);
				return false;
			}

			//rpttmpdocs stuff
			var rptTmpDocsData = importZip.ReadFile(RptTmpDocsDataFilename);
			if (rptTmpDocsData == null)
			{
				Log.WriteLog(LogLevel.Error, string.Format("Failed to read bytes for {0}. Terminating import.", RptTmpDocsDataFilename));
				ReportProgress(CompletionWeight.Finished);
				return false;
			}
			var rptTmpDocsSchema = importZip.ReadFile(RptTmpDocsSchemaFilename);
			if (rptTmpDocsSchema == null)
			{
				Log.WriteLog(LogLevel.Error, string.Format("Failed to read bytes for {0}. Terminating import.", RptTmpDocsSchemaFilename));
				ReportProgress(CompletionWeight.Finished);
				return false;
			}
			RptSyncData.RptTmpsImportZip = new XactZip();
			RptSyncData.RptTmpsImportZip.AddFile(RptTmpsDataFilename, rptTmpsData);
			RptSyncData.RptTmpsImportZip.AddFile(RptTmpsSchemaFilename, rptTmpsSchema);
			RptSyncData.RptTmpDocsImportZip = new XactZip();
			RptSyncData.RptTmpDocsImportZip.AddFile(RptTmpDocsDataFilename, rptTmpDocsData);
			RptSyncData.RptTmpDocsImportZip.AddFile(RptTmpDocsSchemaFilename, rptTmpDocsSchema);
			ReportProgress(CompletionWeight.Two);
			return true;
		}

		/// <summary>
		/// Every exception is logged and turned into null, which GetServerReportsMapAsync maps to
		/// an empty dictionary. A null name list is sent as an empty list.
		/// </summary>
		private static async Task<List<ReportTemplateData>> GetReportTemplateListAsync(List<string> templateNames = null)
		{
			try
			{
				return await NetworkApi.Resolve<IReportTemplateApi>().Execute(api => api.GetReportTemplateData(templateNames ?? new List<string>()));
			}
			catch (Exception exception)
			{
				Log.WriteLog(LogLevel.Error, $"Failed to get report templates list from cloud. \n{exception.Message}");
				return null;
			}
		}

		/// <summary>
		/// The response is read as UTF-8 text, all double quotes are removed and the rest is
		/// decoded as Base64. Any failure, a decode error included, is logged and yields null,
		/// which DoImport treats as nothing to save.
		/// </summary>
		private static async Task<byte[]> GetUpdatedTemplateBytesAsync(List<string> templateNames)
		{
			try
			{
				var bytes = await NetworkApi.Resolve<IReportTemplateApi>().Execute(api => api.GetReportTemplateDictionary(templateNames));
				return Convert.FromBase64String(Encoding.UTF8.GetString(bytes)
													.Replace("\"", string.Empty));
			}
			catch (Exception exception)
			{
				Log.WriteLog(LogLevel.Error, $"Failed to get report templates from cloud. \n{exception.Message}");
				return null;
			}
		}
	}
}
