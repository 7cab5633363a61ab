/*
 * Sends an estimate's phases to an MSProj session as tasks and reports how far it got through
 * ExportResultEnum. The constructor clones the estimate, and every later step reads that clone.
 * DoExport sets the clone to standard labor efficiencies, builds the phase-level list and opens
 * MSProj. ExportItems then adds one task per phase and stops at the first failure. If every task
 * was added, it links predecessors, makes the project visible and saves it as an .mpp file named
 * after the project code. ExportProgressEvent reports progress during the export.
 */
using System;

using Core.Data.ThirdPartyApps;
using Ixrerio.Data.Res;
using Ixrerio.Busi.EstimateData;

namespace Ixrerio.Busi.ThirdParty
	{
	public class MSProjectExport
		{
		/// <summary>
		/// Filled by estData.Clone in the constructor; DoExport changes labor efficiencies on this
		/// object, not on the estData the caller passed in.
		/// </summary>
		private readonly EstData	_estDataCopy;

		public enum ExportResultEnum
			{
			NothingToExport,
			InitAPIFailed,
			AddProjectFailed,
			GetPredecessorIDFailed,
			AddTaskFailed,
			MakeVisibleFailed,
			SaveProjectFailed,
			CloseProjectFailed,
            ProjPathEmpty,
			Success
			}

		public MSProjectExport(EstData estData)
			{
			string errorMsg;
			estData.Clone(out _estDataCopy, out errorMsg);
			}

		public event ExportProgressEventHandler ExportProgressEvent;

		/// <summary>
		/// The progress calls follow one pattern: a call starting with 0 gives a message and a step
		/// count, and calls starting with 1 then advance a step. The gathering stage announces 2
		/// steps and advances twice. The sending stage announces one step per phase, and ExportItem
		/// advances once per task it adds.
		/// </summary>
		public ExportResultEnum DoExport(string szProjDir, int groupSize, DateTime startDate)
			{
			ExportResultEnum result = ExportResultEnum.Success;

			if (ExportProgressEvent != null)
				ExportProgressEvent(0, RS.TP_GATHER_INFO, 2);
			_estDataCopy.SetLaborEfficienciesType(Ixrerio.Data.LaborEfficienciesType.Standard);
			PhaseLevelData phases = _estDataCopy.GetPhaseLevelList(null, _estDataCopy.Phases, false);
			if (ExportProgressEvent != null)
				ExportProgressEvent(1, null, -1);

			if (ExportProgressEvent != null)
				ExportProgressEvent(1, null, -1);
			int itemCount = phases.Count;

			if (ExportProgressEvent != null)
				ExportProgressEvent(0, RS.TP_SEND_TO_MS_PROJ, itemCount);

			// The using block disposes the MSProj session on every outcome. Init and AddProject
			// run only when there is at least one phase.
			using (MSProj msExport = new MSProj())
				{
				if (itemCount <= 0)
					result = ExportResultEnum.NothingToExport;
				else if (!msExport.Init())
					result = ExportResultEnum.InitAPIFailed;
				else if (!msExport.AddProject())
					result = ExportResultEnum.AddProjectFailed;
				else
					result = ExportItems(msExport, phases, groupSize, startDate, result, szProjDir);
				}

			// The usage count is raised on every path, failed exports included.
			Core.Data.UsageCounts.Current.IncrementUsage(Core.Data.UsageCounts.Xm8Features.MsProject,
				_estDataCopy.Xm8State.ProfileCode);

			return result;
			}

		private ExportResultEnum ExportItems(MSProj msExport, PhaseLevelData phases, int groupSize,
			DateTime startDate, ExportResultEnum result, string szProjDir)
			{
			// don't close the application until all the steps are complete
			msExport.QuitOnEnd = false;
			// Stops at the first task that fails; in that case no predecessor links are set and
			// the project is neither shown nor saved.
			for (int i = 0, c = phases.Count; i < c; ++i)
				{
				result = ExportItem(msExport, phases.GetItem(i), groupSize, startDate);
				if (result != ExportResultEnum.Success)
					break;
				}

			if (result == ExportResultEnum.Success)
				{
				// set the predecessor links
				SetDependencies(msExport, phases);

				// display the project
				if (!msExport.MakeVisible(true))
					result = ExportResultEnum.NothingToExport;
				// if a project dir is set, try to save there
				else if (szProjDir != null && System.IO.Directory.Exists(szProjDir))
					{
					// Example: szProjDir "C:\Jobs" and project code "A12" give "C:\Jobs\A12.mpp".
					// The backslash check keeps the separator from being doubled.
					string szFiler = szProjDir;
					if (!szFiler.EndsWith(@"\"))
						szFiler += @"\";
					szFiler += _estDataCopy.Info.ProjCode;
					szFiler += ".mpp";
					// save the project
					if (!msExport.SaveProject(szFiler))
						result = ExportResultEnum.SaveProjectFailed;
					}
				else
					result = ExportResultEnum.ProjPathEmpty;
				}
			return result;
			}

		/// <summary>
		/// Finds each phase's predecessor by PredID and links the two tasks by display text. That
		/// text goes through the same PhaseDescToDisplay and Trim steps as ExportItem, so it
		/// matches the names the tasks were added with. Phases whose PredID is -1, or whose
		/// predecessor isn't in the list, are skipped.
		/// </summary>
		private void SetDependencies(MSProj msExport, PhaseLevelData phases)
			{
			for (int i = 0, c = phases.Count; i < c; ++i)
				{
				PhaseLevelItem item = phases.GetItem(i);
				if (item != null && item.PredID != -1)
					{
					PhaseLevelItem predItem = phases.Find(item.PredID);
					if (predItem != null)
						{
						string szChildTask = item.Desc;
						string szPredTask = predItem.Desc;

						szChildTask = _estDataCopy.Translator.PhaseDescToDisplay(item.PhaseID, szChildTask).Trim();
						szPredTask = _estDataCopy.Translator.PhaseDescToDisplay(predItem.PhaseID, szPredTask).Trim();

						msExport.SetTaskPredecessor(szChildTask, szPredTask);
						}
					}
				}
			}

		private ExportResultEnum ExportItem(MSProj msExport, PhaseLevelItem pItem, int groupSize,
			DateTime startDate)
			{
			int taskID;
			string szDescription = pItem.Desc;

			szDescription = _estDataCopy.Translator.PhaseDescToDisplay(pItem.PhaseID, szDescription).Trim();

			// convert hours to minutes and divide by the group size
			double dMinutes = pItem.LaborHours * 60 / groupSize;

			// Every task starts at startDate. The duration is in minutes split across the group:
			// 10 labor hours with groupSize 4 gives 600 / 4 = 150. The checked cast drops any
			// fraction and throws OverflowException when the value is outside the int range.
			bool bResult = msExport.AddTask(szDescription, out taskID,
				startDate, checked((int) dMinutes));

			if (!bResult)
				return ExportResultEnum.AddTaskFailed;

			if (ExportProgressEvent != null)
				ExportProgressEvent(1, null, -1);

			return ExportResultEnum.Success;
			}
		}
	}
