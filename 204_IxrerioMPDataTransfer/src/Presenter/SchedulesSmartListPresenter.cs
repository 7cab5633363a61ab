/*
 * Shows schedule instance-data items in a smart list. After the columns are set, each item whose
 * description contains '|' is parsed into a start date, a finish date and a resource field, then
 * added as a row; other items are skipped. Percent complete and critical path are requested
 * asynchronously for each row. Their callbacks write into the row, possibly after it is already in
 * the list.
 */
using System;
using System.Collections.Generic;
using Core.Sys;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Interface.ITables;
using Ixrerio.Data.Res;
using Ixrerio.Data.SmartListRows;
using Ixrerio.Busi.ProjMan;
using Ixrerio.MP.DataTransfer.Model;

namespace Ixrerio.MP.DataTransfer.Presenter
{
	public class SchedulesSmartListPresenter : Presenter<SchedulesSmartListModel>, IDataSelectionProvider
	{
		private SmartListPresenter slPresenter;

		#region public
		[NotNull]
		public SmartListPresenter SLPresenter { get { return slPresenter; } [NotNull] set { slPresenter = value; } }

		#endregion

		#region конструктор, инициализация


		public SchedulesSmartListPresenter([NotNull] SchedulesSmartListModel model) : base (model)
		{
			SLPresenter = new SmartListPresenter(model) { ShowComboBox = false };
			PrepareSmartlist();
			FillSmartList();
		}

		public override void Initialized()
		{
		}

		private void PrepareSmartlist()
		{
			SLPresenter.ColumnsList.Add(new SmartListColumn("Code", RS.SCHEDULE_NAME, typeof(string), false, _model.AllowFilter, false, false, true, false) {Width = 150});
			SLPresenter.ColumnsList.Add(new SmartListColumn("Project", RS.PROJECT_COL, typeof(string), false, false, _model.AllowFilter, true, true, false));
			SLPresenter.ColumnsList.Add(new SmartListColumn("Start", RS.GLOBAL_START, typeof(DateTime), false, false, _model.AllowFilter, true, true, false));
			SLPresenter.ColumnsList.Add(new SmartListColumn("Finish", RS.GLOBAL_FINISH, typeof(DateTime), false, false, _model.AllowFilter, true, true, false));
			SLPresenter.ColumnsList.Add(new SmartListColumn("PercentComplete", RS.PERCENT_SYMBOL_COMPLETE, typeof(string), false, false, _model.AllowFilter, true, true, false));
			SLPresenter.ColumnsList.Add(new SmartListColumn("CriticalPath", RS.CRITICAL_PATH, typeof(string), false, false, _model.AllowFilter, true, true, false));
		}

		private void FillSmartList()
		{
			SLPresenter.ListData.Clear();
			// A null item list leaves the list empty.
			List<InstanceDataSelectionItem> list = _model.Items;

			if (list == null)
				return;

			foreach (InstanceDataSelectionItem sendScheduleDataEntry in list)
			{
				string str = sendScheduleDataEntry.Desc;
				if (str.Contains("|"))
				{
					string strresource = "";
					string startDate = "";
					string finishDate = "";
					// Example: a description with three '|'-separated parts gives the start from
					// part 0, the finish from part 1 and the resource text from part 2; with two
					// parts the resource stays empty. Only the date of each parsed value is shown,
					// in short date form.
					string[] words = str.Split('|');
					
					if (words.Length > 0)
					{
						DateTime XStartDateTime = XWDateTime.FromDb(words[0]).Date;
						startDate = XStartDateTime.ToShortDateString();
					}

					if (words.Length > 1)
					{
						finishDate = XWDateTime.FromDb(words[1]).Date.ToShortDateString();
					}

					if (words.Length > 2)
					{
						string tempRes = words[2];
						// A '*' anywhere in the resource part blanks it, and 'MULT' anywhere maps
						// it to the multiple label; the '*' check wins when both appear.
						if (tempRes.Contains("*"))
						{
							tempRes = "";
						}
						else if (tempRes.Contains("MULT"))
						{
							tempRes = RS.MULT;
						}
						strresource = tempRes;
					}

					SchedulesSLRow newRow = new SchedulesSLRow(sendScheduleDataEntry.Code, strresource, startDate, finishDate);

					// Both callbacks capture this row, so their results update it in place
					// whenever they complete.
					AssignPercentComplete(sendScheduleDataEntry.Code, percent => { newRow.PercentComplete = percent; });
					AssignCriticalPath(sendScheduleDataEntry.Code, criticalPath => { newRow.CriticalPath = criticalPath; });

					slPresenter.ListData.Add(newRow);
				}
			}
		}

		/// <summary>
		/// Passes the schedule code and state to AdjustSchedule and forwards its string result
		/// unchanged to onComplete.
		/// </summary>
		private void AssignPercentComplete([NotNull] string code, [NotNull] Action<string> onComplete)
		{
			AdjustSchedule.CalculateAndSavePercentCompleteAsync(
				_model.Xm8State, code, (percentComplete) => { onComplete(percentComplete); });
		}

		private void AssignCriticalPath([NotNull] string code, [NotNull] Action<string> onComplete)
		{
			ScheduleMisc.GetCriticalPathStringAsync(_model.Xm8State, code, 
				(criticalPathString) => { onComplete(criticalPathString); });
		}

		#endregion

		#region IDataSelectionProvider

		/// <summary>
		/// Returns an array copy of the model's selection, empty when the model has no row getter.
		/// </summary>
		public IEnumerable<object> GetSelectedItems()
		{
			List<object> result = new List<object>();

			if (_model.GetSelectedRows != null)
				result.AddRange(_model.GetSelectedRows());

			return result.ToArray();
		}

		#endregion
	}
}
