/*
 * Drives a status bar for an open estimate: its string properties format status, profile, date,
 * subtotal, grand total and job type, while a chain of background steps recalculates the grand
 * total and related checks. The chain runs CalculateGrandTotal on a BackgroundWorker.
 * OnGrandTotalCalculated then applies the result, raises GrandTotalChanged and runs
 * UpdateLossRecapAndSOL on the same worker, and OnLossRecapAndSOLUpdated starts a one-second
 * timer. The timer's OnTick begins the chain again only when the estimate flags that its total
 * needs updating. Each step unhooks its own handler, so the worker carries only the current step's
 * handlers, and results from the worker thread reach listeners through the captured UI dispatcher.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using Core.Busi.XactNet;
using Core.Data;
using Core.MP.XactNet;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Proj.Model.UI
{
	public class EstimateStatusBarModel : IModel, IDisposable
	{
		public event Action GrandTotalChanged;
		public event Action InspectionStatusChanged;
		public event Action ViolationsIncreased;
		public event Action ComponentMaximumsChanged;

		public event EventHandler PrintStarted;
		public event EventHandler PrintEnded;

		public EstData Estimate
		{
			[NotNull] get { return _estimate; }
			[CanBeNull] set { _estimate = value; }
		}

		public EDPL Edpl { [NotNull] get { return _edpl; } [CanBeNull] set { _edpl = value; } }

		public string ToolTipText { [NotNull] get { return _toolTipText; } [NotNull] set { _toolTipText = value; } }

		public ProductivityStatistics ProductivityStatistics { [NotNull] get; [NotNull] private set; }

		// ReSharper disable once InconsistentNaming
		public bool Printing
		{
			get { return _printing; }

			// Raises PrintStarted when set to true and PrintEnded when set to false, on every
			// assignment even if the value is unchanged; the handlers are copied to locals before
			// the null check so a subscriber removed meanwhile is not called through a null field.
			set
			{
				_printing = value;
				EventHandler eventHandler = PrintStarted;
				EventHandler eventHandler1 = PrintEnded;

				if (_printing && eventHandler != null)
				{
					eventHandler(this, EventArgs.Empty);
					return;
				}

				if (!_printing && eventHandler1 != null)
				{
					eventHandler1(this, EventArgs.Empty);
					return;
				}
			}
		}
		private bool _printing = false;

		// ReSharper disable once InconsistentNaming
		public bool ViolationsExist
		{
			get
			{
				if (_violations == null || _violations.Count == 0)
				{
					return false;
				}

				// A violation counts only if it is not a warning and either has no ignored
				// explanation or has HideBypassField set, so an explained violation with the
				// bypass field shown does not count; ViolationCount applies the same test.
				return _violations.Any(v => !v.TreatAsWarning && (string.IsNullOrEmpty(v.IgnoredExplanationForViolation) || v.HideBypassField));
			}
		}

		/// <summary>
		/// Written for 197's Required menu item (its warning count): the violations ViolationsExist counts, by number.
		/// </summary>
		public int ViolationCount
		{
			get
			{
				return _violations == null ? 0 : _violations.Count(v => !v.TreatAsWarning && (string.IsNullOrEmpty(v.IgnoredExplanationForViolation) || v.HideBypassField));
			}
		}

		// ReSharper disable once InconsistentNaming
		private List<Violation> _violations = null;

		// ReSharper disable once InconsistentNaming
		private bool? _showInspectionLink = null;

		/// <summary>
		/// Starts the first grand total calculation at once; the timer is created here but only
		/// started when that first chain reaches OnLossRecapAndSOLUpdated.
		/// </summary>
		public EstimateStatusBarModel([NotNull]EDPL edpl, [NotNull]IXm8State state, 
			[NotNull]ProductivityStatistics productivityStatistics, [NotNull] ProjMasterInspectDataNew inspector)
		{
			// Establish a ProductivityStatistics instance
			Edpl = edpl;
			Estimate = edpl.ED;
			Xm8State = state;
			ProductivityStatistics = productivityStatistics;

			// Establish a Master Inspection Data (for live checking)
			_inspector = inspector;

			// Initialize a new timer
			_timer = new DispatcherTimer { Interval = new TimeSpan(0, 0, 1) };
			_timer.Tick += OnTick;

			// Update Grand Total information
			_bw.DoWork += CalculateGrandTotal;
			_bw.RunWorkerCompleted += OnGrandTotalCalculated;
			_bw.RunWorkerAsync();
			
			// The constructing thread's dispatcher is kept so that results computed on the worker
			// thread can be posted back to it; ProductivityStatistics is given the same
			// dispatcher.
			_dispatcher = Dispatcher.CurrentDispatcher;
			ProductivityStatistics.Dispatcher = _dispatcher;
		}
		
		/// <summary>
		/// Stops the timer, cancels and detaches the worker and drops references and event
		/// subscribers; afterwards the timer and worker fields are null.
		/// </summary>
		public void Cleanup()
		{
			// Stop "Master Inspect" live check timer
			_timer.Stop();
			_timer.Tick -= OnTick;
			_timer = null;

			// Kill any background workers
			KillBackgroundWorker();

			// Nullify properties
			Estimate = null;
			Xm8State = null;
			CompMaxInfos = null;

			// Nullify delegates
			PrintStarted = null;
			PrintEnded = null;
			GrandTotalChanged = null;
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// The Disposed flag makes Cleanup run at most once through Dispose; calling Cleanup
		/// directly does not set it, so CheckForDisposed still passes afterwards.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!Disposed)
			{
				if (disposing) Cleanup();
				Disposed = true;
			}
		}

		protected void CheckForDisposed()
		{
			if (Disposed) throw new ObjectDisposedException(GetType().Name);
		}

		/// <summary>
		/// Cancellation is only requested while the worker is running, then all four step handlers
		/// are removed whichever step is current, since removing a handler that is not attached
		/// does nothing.
		/// </summary>
		private void KillBackgroundWorker()
		{
			if (_bw != null && _bw.WorkerSupportsCancellation && _bw.IsBusy)
				_bw.CancelAsync();
			
			if (_bw != null)
			{
				_bw.DoWork -= CalculateGrandTotal;
				_bw.RunWorkerCompleted -= OnGrandTotalCalculated;
				_bw.DoWork -= UpdateLossRecapAndSOL;
				_bw.RunWorkerCompleted -= OnLossRecapAndSOLUpdated;

				_bw.Dispose();
				_bw = null;
			}
		}

		internal bool GetEstimateApplyLimits()
		{
			CheckForDisposed();
			return Estimate.Adm.CoverageLossInfo.Coverages.ApplyLimits;
		}

		// ReSharper disable once InconsistentNaming
		internal bool GetEstimateHasCoverage() 
		{
			CheckForDisposed();
			// Coverage exists only when the policy limits add up to more than zero, so limits of 0
			// and 0 give false.
			return Estimate.Adm.CoverageLossInfo.Coverages.GetPolicyLimits().Sum() > 0;
		}

		internal IXm8State Xm8State { [NotNull] get { return _xm8State; } [CanBeNull] private set { _xm8State = value; } }

		public string CurrentStatus
		{
			[NotNull] get
			{
				CheckForDisposed();
				ProjInfoDoc info = Estimate.Info;
				bool isAsgn = info.IsAsgn;
				bool isQRAsgn = info.IsQRAsgn;
				// An assignment code equal to this literal counts as a field assignment even when
				// IsFieldAsgn is false.
				bool isFieldAsgn = info.IsFieldAsgn || (info.AsgnCode == "XCORESTX");
				bool isCollab = info.Collaborate;
				bool isLocked = info.ProgressLock;
				string statusString = ProjInfoDoc.ProjectStatusString(info.Status, isAsgn, isFieldAsgn, isQRAsgn, isCollab, isLocked);
				return RS.UI_XO_STATUS_BAR_STATUS(statusString);
			}
		}

		public string CurrentProfile
		{
			[NotNull] get
			{
				CheckForDisposed();
				return RS.UI_XO_STATUS_BAR_PROFILE(Estimate.Xm8State.Xm8Tables.ProfileName);
			}
		}

		public string CurrentDate
		{
			[NotNull] get { return DateTime.Now.ToString("MMMM d, yyyy"); }
		}

		public string CurrentSubtotal
		{
			[NotNull] get 
			{
				CheckForDisposed(); 
				return RS.EW2_SUB_TOTAL(Estimate.FilteredEstimateTotal.ToString("c2"));
			}
		}

		// ReSharper disable once InconsistentNaming
		internal bool OverLimit { get; set; }

		public string CurrentGrandTotal
		{
			[NotNull] get 
			{
				CheckForDisposed();
				return RS.EW2_GRAND_TOTAL(Estimate.LastCalculatedGrandTotal.ToString("c2"));
			}
		}

		public bool ShowInspectionLink
		{
			get
			{
				if (!_showInspectionLink.HasValue)
				{
					// The setting is read on first access and cached, so later reads keep that
					// value even if the setting changes, while ShouldDoInspect reads it fresh on
					// each run.
					_showInspectionLink = Xm8State.InspectionSettings.RunRealTimeEnabled;
				}

				return _showInspectionLink.GetValueOrDefault();
			}
		}
		public string CurrentJobType
		{
			[NotNull] get
			{
				CheckForDisposed();
				var prod = Estimate.XNetInfo.RotationTrade;

				// The trade is compared upper-cased, so any casing of the two recognised values
				// matches; every other value yields an empty string.
				if (prod.ToUpper() == "EMERGENCY")
				{
					return string.Format("{0}:   {1}", RS.PLC_CH_JOB_TYPE, RS.CLMDOC_EMERGENCY);
				}
				
				if (prod.ToUpper() == "GENERAL")
				{
					return string.Format("{0}:   {1}", RS.PLC_CH_JOB_TYPE, RS.SETUP_SYSTEM_GENERAL);
				}

				return string.Empty;
			}
		}

		internal List<CompMaxInfo> CompMaxInfos { get; private set; }
		protected bool Disposed { get; private set; }

		// So outside entities can force a recalc on changes at inopportune times.
		public void ForceCalculateGrandTotal()
		{
			// Kill any background workers
			_timer.Stop();
			// Stopping the timer keeps OnTick from starting a second chain; the worker is then
			// replaced so the calculation step starts whichever step the old worker was in, and
			// the timer restarts at the end of the new chain.
			Estimate.ResetWhenGrandTotalLastCalculated(true);

			KillBackgroundWorker();
			_bw = new BackgroundWorker { WorkerSupportsCancellation = true };
			_bw.DoWork += CalculateGrandTotal;
			_bw.RunWorkerCompleted += OnGrandTotalCalculated;
			_bw.RunWorkerAsync();
		}

		// The grandTotal amount calculation is expensive therefore a dispatcher-based time is
		// used to space out the calculations
		private void OnTick(object sender, EventArgs e)
		{
			// Is there work left over from our last background workers?
			if (Estimate.UpdateGrandTotal)
			{
				// The timer is stopped for the whole chain, so a tick only arrives between chains
				// and a busy worker here means the step order was broken.
				if (_bw.IsBusy)
				{
					// Should never occur
					throw new Exception("Our BackgroundWorker should not be doing anything at this stage of execution. But _bw.IsBusy == true.");
				}

				_timer.Stop();
				CheckForDisposed();

				// Handlers are attached again on each run because every step removes its own;
				// attaching without that removal would run a step twice.
				_bw.DoWork += CalculateGrandTotal;
				_bw.RunWorkerCompleted += OnGrandTotalCalculated;
				_bw.RunWorkerAsync();
			}
		}

		private void OnGrandTotalCalculated(object sender, RunWorkerCompletedEventArgs e)
		{
			// Obtain Result
			_bw.RunWorkerCompleted -= OnGrandTotalCalculated;
			// The result is null when the amount calculation threw, because CalculateGrandTotal
			// swallows exceptions.
			ProjAmounts projAmts = (ProjAmounts)e.Result;
			ProjectUtils.SetGrandTotalAmounts(Estimate, projAmts);
			Estimate.ResetWhenGrandTotalLastCalculated(false);

			// Access certain estimate amounts and send it out to other entities
			SysAction.RunAction(GrandTotalChanged);

			// Next calculation (if necessary)
			_bw.DoWork += UpdateLossRecapAndSOL;
			_bw.RunWorkerCompleted += OnLossRecapAndSOLUpdated;
			// Starting the worker again from its own completion handler works because it no longer
			// reports busy at this point; the same amounts become the next step's argument.
			_bw.RunWorkerAsync(projAmts);
		}

		private void UpdateLossRecapAndSOL(object sender, DoWorkEventArgs e)
		{
			// Unregister event handler
			_bw.DoWork -= UpdateLossRecapAndSOL;

			// Calculate Loss Recap and Statement of Loss
			var projType = Estimate.Info.ProjType;
			// The loss recap is only updated for standard and auto projects while ProjectUtils is
			// not locked by a loss recap; otherwise this step does nothing and the chain moves on
			// to restarting the timer.
			if(!ProjectUtils.LockedByLossRecap && 
				(projType == ProjectType.Standard || projType == ProjectType.Auto))
			{
				StatementOfLossCalc.UpdateLossRecapAndSOL(Estimate, (ProjAmounts)e.Argument);
			}
		}

		private void OnLossRecapAndSOLUpdated(object sender, RunWorkerCompletedEventArgs e)
		{
			// Unregister event handler
			_bw.RunWorkerCompleted -= OnLossRecapAndSOLUpdated;

			// Restart active tick timer
			_timer.Start();
		}

		/// <summary>
		/// Runs on the worker thread, so the policy, component and inspection checks it calls also
		/// run off the UI thread and must post their events through the dispatcher.
		/// </summary>
		private void CalculateGrandTotal(object sender, DoWorkEventArgs e)
		{
				// Unregister event handler
				_bw.DoWork -= CalculateGrandTotal;

				// If a check after the amount calculation throws, the computed amounts are still
				// passed on but the checks after it are skipped for this run.
				ProjAmounts projAmts = null;
				try
				{
					// Calculate Grand Total
					ProjAccumUtils.CalculateProjAmounts(
						Estimate, 
						ProjAmountsIgnore.TaxableFlags | ProjAmountsIgnore.LinePricesByCategow | ProjAmountsIgnore.Mdrc, 
						out projAmts);

					// Next calculations coming up
					CheckPolicyLimits(projAmts);
					CheckComponentMaximums(projAmts);

					RunInspectionXpertAllTheTimeOption();
					if (DebugMode.ProjIntegrityTests)
					{
						RunIntegrityTests();
					}
				}
				catch
				{
					// Eat the exception and we'll retry through the timer
				}

				// Pass result onto the UI thread
				e.Result = projAmts;
		}

		/// <summary>
		/// With real-time inspection off the violation list is cleared, so ViolationsExist turns
		/// false, while the tooltip text keeps its last value.
		/// </summary>
		private void RunInspectionXpertAllTheTimeOption()
		{
			if (!ShouldDoInspect())
			{
				_violations = null;
				return;
			}

			int oldCount = _violations != null ? _violations.Count : 0;

			_violations = GetMasterInspectionXpertViolationsNoUI();

			int newCount = _violations.Count;

			string summary = GetInspectionToolTipText(_violations);
			ToolTipText = !string.IsNullOrEmpty(summary) ? RC.GetStr("POSSIBLE_INSPECTION_VIOLATION") + "\n\n" + summary : string.Empty;

			Action updateKees = () =>
			{
				SysAction.RunAction(InspectionStatusChanged);

				// ViolationsIncreased fires only when the list grew, for example from 2 to 3
				// violations but not 3 to 3 or 3 to 2; InspectionStatusChanged fires after every
				// inspection run.
				if (newCount > oldCount)
				{
					SysAction.RunAction(ViolationsIncreased);
				}
			};

			// With no dispatcher captured yet, neither event is raised for this run.
			if (_dispatcher != null)
			{
				_dispatcher.BeginInvoke(updateKees);
			}
		}

		/// <summary>
		/// Joins with newlines the rule descriptions of violations that have no ignored
		/// explanation; unlike ViolationsExist it ignores TreatAsWarning and HideBypassField, and a
		/// null or fully explained list gives an empty string.
		/// </summary>
		public static string GetInspectionToolTipText(List<Violation> violations)
		{
			string summary = "";
			if (violations != null)
			{
				foreach (Violation cur in violations)
				{
					if (!string.IsNullOrEmpty(cur.IgnoredExplanationForViolation)) continue;
					if (summary.Length > 0)
					{
						summary += "\n";
					}
					summary += cur.RuleDesc;
				}
			}
			return summary;
		}

		private bool ShouldDoInspect()
		{
			return Xm8State.InspectionSettings.RunRealTimeEnabled;
		}

		/// <summary>
		/// Returns the list handed to the callback if InspectAsync invokes it before returning;
		/// otherwise the empty list created here is returned.
		/// </summary>
		[NotNull]private List<Violation> GetMasterInspectionXpertViolationsNoUI()
		{
			List<Violation> violations = new List<Violation>();
			_inspector.InspectAsync(Edpl, InspSettingsEnum.MasterInspectEngine, true, delegate(List<Violation> list)
						   {
							   violations = list;
						   });
			return violations;
		}

		// This doesn't really need to be in the Stb, but just as easy to design for here as anywhere else...
		protected bool GetLastCalculatedGrandTotal(out double grandTotal)
		{
			CheckForDisposed();
			grandTotal = Estimate.LastCalculatedGrandTotal;
			return true;
		}

		private void CheckPolicyLimits([NotNull]ProjAmounts projAmts)
		{
			OverLimit = ProjectUtils.DetermineIfCoverageLimitExceeded(Estimate);
		}

		private void AddToMaxList([NotNull]string code, double amount, double percentage, double val, bool isTotal)
		{
			//Create container
			if (CompMaxInfos == null)
			{
				CompMaxInfos = new List<CompMaxInfo>();
			}

			//Set tip
			var compMaxInfo = new CompMaxInfo(code, amount, percentage, val, isTotal);
			CompMaxInfos.Add(compMaxInfo);
		}

		private void CheckComponentMaximums([NotNull]ProjAmounts projAmts)
		{
			// Reset max component tree, and get max comps doc
			ComponentsMaxDoc compsMax = Estimate.Prm.ComponentsMax;

			// Gather old count of ComponentsMaxInfos
			int originalCount = 0;
			if (CompMaxInfos != null)
			{
				originalCount = CompMaxInfos.Count;
				CompMaxInfos.Clear();
			}

			// Get "Use Total Maximum" property.
			ComponentDoc compDoc = null;
			if (compsMax.UseTotal)
			{
				// Maximum must be non-zero
				double grandTot = projAmts.ReportTots.GrandTotal;
				// An entry is added only for a positive maximum that the grand total exceeds, for
				// example a maximum of 5000 and a total of 5200 gives one entry at 100 percent.
				if (SysMath.CompareDoubles(compsMax.Total, 0) > 0 && SysMath.CompareDoubles(grandTot, compsMax.Total) > 0)
				{
					AddToMaxList("", compsMax.Total, 100, grandTot, true);
				}
			}
			else
			{
				// Enumerate through Component Max document entries
				ComponentMaxDoc compMaxDoc;
				if (compsMax.GetFirst(out compMaxDoc)) do
				{
					// Find matching bucket
					foreach (var compInfo in projAmts.ComponentList.Values)
					{
						// Equipment Components only
						if (compInfo.Div != "E") continue;
						var ec = Estimate.EmbeddedPL.Components.EquComponents;
						// A component matches when it is in the equipment division and both its ID
						// and the maximum's code agree with the equipment component found by that
						// code.
						if (ec.GetFirstFromCode(compMaxDoc.Code, out compDoc) && compInfo.CmpID == compDoc.ID && compMaxDoc.Code == compDoc.Code)
						{
							// The allowed amount is the percentage of the maximum amount, for
							// example 1000 at 80 percent gives 800; an extended amount of 850 is
							// recorded and ends the search for this maximum, while 800 or less
							// moves on to the next component.
							double limit = compMaxDoc.Amount * compMaxDoc.Percentage * .01;
							if (SysMath.CompareDoubles(compInfo.ExtendedAmount, limit) <= 0) continue;
							AddToMaxList(compMaxDoc.Code, compMaxDoc.Amount, compMaxDoc.Percentage, compInfo.ExtendedAmount, false);
							break;
						}
					}
				} while (compsMax.GetNext(ref compMaxDoc));
			}

			// We've updated our ComponentsMaxInfos, perform actions accordingly
			int newCount = CompMaxInfos == null ? 0 : CompMaxInfos.Count;
			// Only a change in count raises ComponentMaximumsChanged, so a different set of
			// exceeded components with the same count raises nothing.
			if (newCount != originalCount)
			{
				_dispatcher.BeginInvoke(ComponentMaximumsChanged);
			}
		}

		#region Inpsection xpert
		// If DebugMode.ProjIntegrityTests is true, will run the integrity tests.
		private void RunIntegrityTests()
		{
			if (DebugMode.ProjIntegrityTests)
			{
				var integrityTests = new IntegrityTests(Estimate);

				string resultHtml;
				integrityTests.RunTests(out resultHtml);
			}
		}
		#endregion

		/// <summary>
		/// Created with the instance so the constructor can start the first calculation;
		/// KillBackgroundWorker nulls it and ForceCalculateGrandTotal replaces it.
		/// </summary>
		private BackgroundWorker _bw = new BackgroundWorker { WorkerSupportsCancellation = true };
		private ProjMasterInspectDataNew _inspector;
		private DispatcherTimer _timer;
		private Dispatcher _dispatcher;

		// ReSharper disable once InconsistentNaming
		private EstData _estimate;
		private EDPL _edpl;
		private string _toolTipText;

		private IXm8State _xm8State;
	}
}
