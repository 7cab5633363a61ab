/*
 * Runs a price-list merge and then a compare on a BackgroundWorker, and exposes progress counts
 * plus elapsed and estimated times for a progress dialog. Initialized calls Start, which builds a
 * PLCompareMerge from the shared IMergeProgressInfo and hands it, with the compare and merge
 * types, to _worker_DoWork. The worker first merges the MergeType category from results held in
 * that merge info, then compares the CompareType category and writes the new results back into it.
 * Progress reports go through the dispatcher captured in the constructor, and WorkCompleted sets
 * the model's error and abort flags and then closes the window.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;
using Core.Data;
using Core.MP;
using Core.Sys;
using Ixrerio.Busi.PL;
using Ixrerio.MP.PLCompareMerge.Model;

namespace Ixrerio.MP.PLCompareMerge.Presenter
{
	public class CompareProgressPresenter : PresenterDialog<CompareProgressModel>
	{
		#region Public Methods
		public CompareProgressPresenter([NotNull] IMergeProgressInfo mergeInfo,
										CompareMergeType compareType,
										CompareMergeType mergeType)
			: base(new CompareProgressModel())
		{
			// Captures the dispatcher of the constructing thread, so the property updates posted
			// by ProgressChanged and WorkCompleted run on that thread.
			_dispatcher	= Dispatcher.CurrentDispatcher;
			_mergeInfo	= mergeInfo;
			CompareType	= compareType;
			MergeType	= mergeType;

			SourcePLName	= mergeInfo.SourcePLName;
			TargetPLName	= mergeInfo.TargetPLName;
			// Both time texts start at zero, so the dialog has a value to show before the first
			// progress report.
			ElapsedTime		= EstimatedTime = "00:00:00";

			IsCancelled		= false;
		}

		public bool IsCancelled { get; set; }

		public int TotalItems
		{
			get
			{
				return _totalItems;
			}
			private set
			{
				if (_totalItems != value)
				{
					_totalItems = value;
					OnChange("TotalItems");
				}
			}
		}

		public int ItemsCompared
		{
			get
			{
				return _itemsCompared;
			}
			private set
			{
				if (_itemsCompared != value)
				{
					_itemsCompared = value;
					OnChange("ItemsCompared");
					// Every change to the processed count recomputes the times, and UpdateTimes
					// reads _totalItems, so TotalItems has to be set first.
					UpdateTimes();
				}
			}
		}

		public string SourcePLName
		{
			[NotNull]get;
			[NotNull]private set;
		}

		public string TargetPLName
		{
			[NotNull]get;
			[NotNull]private set;
		}

		public string ElapsedTime
		{
			[NotNull]get
			{
				return _elapsedTime;
			}
			[NotNull]
			private set
			{
				if (_elapsedTime != value)
				{
					_elapsedTime = value;
					OnChange("ElapsedTime");
				}
			}
		}

		public string EstimatedTime
		{
			[NotNull]get
			{
				return _estimatedTime;
			}
			[NotNull]
			private set
			{
				if (_estimatedTime != value)
				{
					_estimatedTime = value;
					OnChange("EstimatedTime");
				}
			}
		}


		public bool IsDialogVisible
		{
			get
			{
				return _isDialogVisible;
			}
			private set
			{
				if (_isDialogVisible != value)
				{
					_isDialogVisible = value;
					OnChange("IsDialogVisible");
				}
			}
		}

		internal CompareMergeType CompareType
		{
			get
			{
				return _compareType;
			}
			set
			{
				_compareType = value;
			}
		}

		internal CompareMergeType MergeType
		{
			get
			{
				return _mergeType;
			}
			set
			{
				_mergeType = value;
			}
		}

		#endregion //Public Methods

		#region Private Methods

		/// <summary>
		/// Runs on the worker thread. It returns without doing any work if the sender is not a
		/// BackgroundWorker or the argument is not a MergeWorkerArgs.
		/// </summary>
		private static void _worker_DoWork([NotNull]object sender, [NotNull]DoWorkEventArgs e)
		{
			var worker = sender as BackgroundWorker;
			var args = e.Argument as MergeWorkerArgs;

			if (worker == null || args == null)
			{
				return;
			}

			Ixrerio.Busi.PL.PLCompareMerge	cmpareMerge			= args.CompareMerge;
			IMergeProgressInfo			mergeInfo			= args.MergeInfo;

			// Turns each notification into a percentage: 30 of 120 processed gives 3000 / 120 =
			// 25. An overflow in the checked multiply, or a total of zero, throws, and the run
			// then ends with e.Error set.
			PLCompareMergeProgressNotify progressFn	= (cmpareMergeProgress)=>
			{
				worker.ReportProgress(checked(cmpareMergeProgress.ProcessedCount * 100) / cmpareMergeProgress.TotalDataPointsToProcess, (object) cmpareMergeProgress);
			};

			// The merge runs before the compare. A failed merge puts ERROR in Result and skips the
			// compare, and None skips the merge.
			switch (args.MergeType)
			{
				case CompareMergeType.Burden:
					if(!cmpareMerge.MergeBurdens(mergeInfo.CompareBurdenResults, progressFn))
					{
						e.Result = ERROR;
						return;
					}
					break;

				case CompareMergeType.Components:
					if(!cmpareMerge.MergeComponents(mergeInfo.CompareComponentResults, progressFn))
					{
						e.Result = ERROR;
						return;
					}
					break;

				case CompareMergeType.SupportingEvents:
					if(!cmpareMerge.MergeSupportingEvents(mergeInfo.CompareSupEvResults, progressFn))
					{
						e.Result = ERROR;
						return;
					}
					break;

				case CompareMergeType.Items:
					if(!cmpareMerge.MergeItems(mergeInfo.CompareItemResults, progressFn))
					{
						e.Result = ERROR;
						return;
					}

					// Custom graphics and sales taxes are merged only together with items, and
					// only when the merge info asks for them. Their return values are not checked.
					if (mergeInfo.MergeAllCustomGraphics)
					{
						cmpareMerge.MergeAllCustomGraphics();
					}
					if (mergeInfo.CompareSalesTaxes)
					{
						cmpareMerge.MergeSalesTaxes();
					}

					break;

				case CompareMergeType.LaborMinimums:
					if(!cmpareMerge.MergeLaborMinimums(mergeInfo.CompareAllLaborMinimumResults, progressFn))
					{
						e.Result = ERROR;
						return;
					}

					break;

				default:
					break;
			}

			// Each compare overwrites the matching result set in the shared merge info, which a
			// later merge run reads back. None compares nothing.
			switch (args.CompareType)
			{
				case CompareMergeType.Burden:
					mergeInfo.CompareBurdenResults = cmpareMerge.CompareBurdens(progressFn);
					break;

				case CompareMergeType.Components:
					mergeInfo.CompareComponentResults = cmpareMerge.CompareComponents(progressFn);
					break;

				case CompareMergeType.SupportingEvents:
					mergeInfo.CompareSupEvResults = cmpareMerge.CompareSupportingEvents(progressFn);
					break;

				case CompareMergeType.Items:
					mergeInfo.CompareItemResults = cmpareMerge.CompareItems(progressFn);
					break;

				case CompareMergeType.LaborMinimums:
					mergeInfo.CompareAllLaborMinimumResults = cmpareMerge.CompareLaborMinimums(progressFn);
					break;
			}
		}

		private void ProgressChanged([NotNull]object sender, [NotNull]ProgressChangedEventArgs e)
		{
			var progress = e.UserState as PLCompareMergeProgress;
			if (progress == null)
			{
				return;
			}

			BackgroundWorker worker = sender as BackgroundWorker;
			if(worker != null)
			{
				// When cancellation is pending, sets Abort on the progress object and skips the UI
				// update.
				if (worker.CancellationPending)
				{
					progress.Abort = true;
					return;
				}
			}
			// Sets TotalItems before ItemsCompared, so the estimate uses the current total.
			_dispatcher.BeginInvoke(new Action (() =>
			{
				TotalItems = progress.TotalDataPointsToProcess;
				ItemsCompared = progress.ProcessedCount;
			}));
		}

		/// <summary>
		/// A merge failure (the ERROR string in Result) or an exception from the worker sets
		/// HasError; a cancelled run sets IsAborted.
		/// </summary>
		private void WorkCompleted([NotNull]object sender, [NotNull]RunWorkerCompletedEventArgs e)
		{
			// Result is read only after a normal completion, because reading it after an error or
			// a cancel throws.
			var result = (e.Error == null && !e.Cancelled) ? e.Result as string : null;
			if(result == ERROR || e.Error != null)
			{
				_model.HasError = true;
			}
			_model.IsAborted = e.Cancelled;
			_dispatcher.BeginInvoke(new Action(()=>
			{
				BackgroundWorker worker = sender as BackgroundWorker;
				if(worker != null)
				{
					worker.Dispose();
				}
				CloseWindow();
			}));
		}

		/// <summary>
		/// The _started guard means a second Initialized call starts no second worker.
		/// </summary>
		private void Start()
		{
			if (_started)
			{
				return;
			}
			_started = true;
			BackgroundWorker worker	= new BackgroundWorker
											{
												WorkerReportsProgress = true,
												WorkerSupportsCancellation = true
											};
			worker.DoWork				+= _worker_DoWork;
			worker.ProgressChanged		+= ProgressChanged;
			worker.RunWorkerCompleted	+= WorkCompleted;
			// The start time is taken just before the worker runs, so the elapsed time covers the
			// whole run.
			_startTime					= DateTime.Now;

			var targetPl		= new Ixrerio.Busi.PL.PLCompareMerge(_mergeInfo.CompareMergeInfo);
			var args			= new MergeWorkerArgs
									{
										CompareType = CompareType,
										MergeType = MergeType,
										CompareMerge = targetPl,
										MergeInfo = _mergeInfo
									};

			worker.RunWorkerAsync(args);
		}
		#endregion //Private Methods

		public override void Initialized()
		{
			Start();
		}

		/// <summary>
		/// Called each time ItemsCompared changes. The dialog turns visible only once more than
		/// PAUSE_BEFORE_DISPLAY ms have passed, so a short run never shows it.
		/// </summary>
		private void UpdateTimes()
		{
			DateTime when	= DateTime.Now;
			TimeSpan elapsed= when - _startTime;

			IsDialogVisible = (elapsed.TotalMilliseconds > PAUSE_BEFORE_DISPLAY);

			if (IsDialogVisible)
			{
				// Scales the elapsed time by total / processed: 10 s elapsed with 25 of 100 done
				// gives 40 s, which is the projected total time, not the time left.
				long estimatedTicks = checked((long)(elapsed.Ticks * ((double)_totalItems / _itemsCompared)));
				TimeSpan estimated	= TimeSpan.FromTicks(estimatedTicks);

				// Drops the fraction of a second from the text, so 00:00:12.3456789 becomes
				// 00:00:12.
				string txt			= elapsed.ToString();
				int index			= txt.IndexOf('.');
				if (index > 0)
				{
					txt = txt.Substring(0, index);
				}
				ElapsedTime			= txt;

				// Changes the estimate only when its Seconds part, which runs 0 to 59, moves by
				// more than 2. A jump from 59 to 0 counts as such a move.
				if (Math.Abs(estimated.Seconds - _lastEstimateSeconds) > 2)
				{
					txt					= estimated.ToString();
					index				= txt.IndexOf('.');
					if(index > 0)
					{
						txt = txt.Substring(0, index);
					}
					EstimatedTime = txt;
					_lastEstimateSeconds = estimated.Seconds;
				}
			}
		}

		#region Data
		/// <summary>
		/// Set as e.Result by the worker when a merge step fails, and checked for in WorkCompleted.
		/// </summary>
		private const string						ERROR				= "Error";
		/// <summary>
		/// Milliseconds of elapsed time before the dialog becomes visible.
		/// </summary>
		private const int							PAUSE_BEFORE_DISPLAY= 500;
		private int									_lastEstimateSeconds = 0;
		private readonly IMergeProgressInfo			_mergeInfo;
		private CompareMergeType					_compareType;
		private CompareMergeType					_mergeType;
		private DateTime							_startTime;
		private readonly Dispatcher					_dispatcher;
		private int									_totalItems;
		private int									_itemsCompared;
		private string								_elapsedTime;
		private string								_estimatedTime;
		private bool								_isDialogVisible;
		private bool								_started;
		#endregion //Data
	
		#region Types
		/// <summary>
		/// None leaves out the merge step or the compare step, so one run may merge, compare, do
		/// both or do neither.
		/// </summary>
		public enum CompareMergeType
		{
			Burden,
			Components,
			SupportingEvents,
			Items,
			LaborMinimums,
			None
		}

		/// <summary>
		/// Carries everything the static DoWork handler needs, passed in as the worker argument.
		/// </summary>
		private class MergeWorkerArgs
		{
			public CompareMergeType CompareType { get; set; }
			public CompareMergeType MergeType { get; set; }
			
			public Ixrerio.Busi.PL.PLCompareMerge CompareMerge
			{
				[NotNull]
				get;
				[NotNull]
				set;
			}

			public IMergeProgressInfo MergeInfo
			{
				[NotNull]
				get;
				[NotNull]
				set;
			}
		}
		#endregion //Types
	}
}
