/*
 * Shows an estimate's coverage limits as a read-only smart list and opens edit dialogs for a
 * selected coverage. The constructor builds the columns, whose labels and ACV visibility depend on
 * availability flags, wires the list's buttons and selection, then fills the rows from
 * CovLimitInfo. A selection change enables the edit button only for one editable coverage; for
 * FEMA flood estimates this also needs flood defaults, loaded once asynchronously and cached. When
 * an edit dialog closes with a true result, updated limit info is pulled through SubLimitChanged,
 * the list is refilled and the estimate is marked changed. Views refresh through ViewRefresh,
 * guarded against re-entry.
 */
using System;
using System.Collections.Generic;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys;
using Core.Data;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.EDPL;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.CovLoss.Model;
using Ixrerio.MP.CovLoss.Presenter;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter;

namespace Ixrerio.MP.EWD.Presenter
{
	public class CoverageLimitsPresenter : PresenterDialog<CoverageLimitsModel>, IInspectionPresenter
	{
		/// <summary>
		/// Set while ViewRefresh runs inside RefreshView, so a refresh started from within the
		/// handler does not recurse.
		/// </summary>
		private bool _isRefreshing;
		/// <summary>
		/// Cached flood coverage defaults; null until the first asynchronous load completes, then
		/// kept even when that load produced no data.
		/// </summary>
		private FloodCoverageDefaultsDoc _defaultCoverages;
		/// <summary>
		/// Edit dialog presenter, held only while its window is open and cleared when it closes.
		/// </summary>
		private EditCovLimitPresenter _editFormPres;
		private LimitsFormPresenter _listFormPres;
		public event Action<EditCovLimitPresenter> ShowEditCoverage;
		public event Action<LimitsFormPresenter> ShowLimitsForm;
		/// <summary>
		/// Must be subscribed before selection or edit events fire, since both handlers invoke it
		/// directly.
		/// </summary>
		public event Func<List<SmartListRow>> GetSelectedRows;
		/// <summary>
		/// Queried after an accepted coverage edit for recomputed limit info; a null result keeps
		/// the current CovLimitInfo.
		/// </summary>
		public event Func<CoverageLimitInfo> SubLimitChanged;
		public VoidDelegate ViewRefresh;
		[NotNull]
		public string EditTitle { get; set; }

		internal CoverageLimitInfo CovLimitInfo
		{
			get { return _model.CovLimitInfo; }
			set { _model.CovLimitInfo = value; }
		}

		internal EDPL Edpl { get { return _model.Edpl; } }

		internal IXm8State Xm8State { get { return _model.Xm8State; } }
		
		
		public bool HasChanges
		{
			get { return _model.HasChanges; }
			set { _model.HasChanges = value; }
		}

		public SmartListPresenter SLPresenter { get; set; }

		public CoverageLimitsPresenter([NotNull]CoverageLimitsModel model)
			: base(model)
		{
			SLPresenter = new SmartListPresenter(model, false);
			string coverageColumn = RS.COVERAGE, limitColumn = RS.LIMIT, rcv = RS.EWD2_RCV;
			var isAcvVisible = true;
			// Outside an inspection the dialog gets the coverage-limits title, which the
			// HideIsSharedCoverageCol branch below may replace.
			if (!_model.FromInspection)
				EditTitle = RS.COVERAGE_LIMITS;

			if (Xm8State.IsAvailable(AvailableEnum.HideIsSharedCoverageCol))
			{
				coverageColumn = RS.EWD2_LIMIT;
				limitColumn = RS.EWD2_AMOUNT;
				EditTitle = RS.EWD2_LIMITS;
			}

			// When HideACVCol is not available, the ACV column is hidden and the RCV column is
			// relabeled as a total.
			if (!Xm8State.IsAvailable(AvailableEnum.HideACVCol))
			{
				isAcvVisible = false;
				rcv = RS.EWD2_TOTAL;
			}

			 
			// A zero width keeps the order column out of view; it carries the running row number
			// set in FillSmartList.
			SLPresenter.ColumnsList.Add(new SmartListColumn("Order", RS.PL_UI_ORDER, typeof(int), false, false, false, true, false, true){ Width = 0}); // Order hidden column

			SLPresenter.ColumnsList.Add(new SmartListColumn("Coverage", coverageColumn,
				typeof(string), false, false, false, true, true, true){ Width = 200});
			SLPresenter.ColumnsList.Add(new SmartListColumn("Limit", limitColumn,
				typeof(string), false, false, false, true, true, true){ Width = 100});
			SLPresenter.ColumnsList.Add(new SmartListColumn("Acv", RS.EWD2_ACV,
				typeof(string), false, false, false, true, isAcvVisible, true){ Width = 100});
			SLPresenter.ColumnsList.Add(new SmartListColumn("Rcv", rcv,
				typeof(string), false, false, false, true, true, true){ Width = 100});
			SLPresenter.ColumnsList.Add(new SmartListColumn("Overage", RS.OVERAGE,
				typeof(string), false, false, false, true, true, true){ Width = 100});
			
			// Only standalone use turns Cancel into a Close button; CleanUpMemory checks the same
			// flag before unsubscribing.
			if (!_model.FromInspection) 
			{
				SLPresenter.CancelButton.ButtonName = "Close";
				SLPresenter.CancelButtonClick += CloseButtonClicked;
			}
			SLPresenter.EditButtonClick += SLEditButtonClick;
			SLPresenter.SelectionChanged += GridViewSelectionChanged;
			
			FillSmartList();
		}
		public override void Initialized()
		{
			_model.ViewRefresh = RefreshView;
		}
		public override void CleanUpMemory()
		{
			SLPresenter.SelectionChanged -= GridViewSelectionChanged;
			SLPresenter.EditButtonClick -= SLEditButtonClick;
			if (!_model.FromInspection)
				SLPresenter.CancelButtonClick -= CloseButtonClicked;
			base.CleanUpMemory();
		}

		public void FillSmartList()
		{
			Dictionary<int, CovInfo> covInfos = CovLimitInfo.CovInfos;
			// One counter runs through the coverages and their child rows: a coverage with two
			// sublimits and one additional coverage takes 1, its sublimits 2 and 3, the additional
			// coverage 4, and the next coverage starts at 5.
			int order = 1;
			
			SLPresenter.ListData.Clear();
			foreach (CovInfo covInfo in covInfos.Values)
			{
				var covName = covInfo.Name;

				// The limit cell shows the policy limit as currency with two decimals, or a
				// shared-with label naming the other coverage when the limit is shared.
				var newrow = new CoverageLimitsSLRow(
					order++,
					Xm8State.Translator.CoverageDescToDisplay(covName),
					string.IsNullOrEmpty(covInfo.SharedPolicyLimitCovName)
						? covInfo.Limit.ToString("c2")
						: RS.SHARED_WITH(Xm8State.Translator.CoverageDescToDisplay(covInfo.SharedPolicyLimitCovName)),
					covInfo.ACV.ToString("c2"), covInfo.RCV.ToString("c2"), covInfo.Overage.ToString("c2"));
				SLPresenter.ListData.Add(newrow);
				AddSublimitOrAddlCovRows(covInfo.SubLimits.Values, ref order);
				AddSublimitOrAddlCovRows(covInfo.AdditionalCovs.Values, ref order);
			}
		}
		private void AddSublimitOrAddlCovRows(IEnumerable<SubLimitOrAddlCovInfo> values, ref int order)
		{
			foreach (SubLimitOrAddlCovInfo subLimitOrAddlCovInfo in values)
			{
				var covName = subLimitOrAddlCovInfo.Name;
				// Child rows are indented by four spaces and show their limits as single /
				// aggregate.
				var newrow = new CoverageLimitsSLRow(
					order++,
					"    " + Xm8State.Translator.CoverageDescToDisplay(covName),
					subLimitOrAddlCovInfo.SingleLimit.ToString("c2") + @" / " + subLimitOrAddlCovInfo.AggLimit.ToString("c2"),
					subLimitOrAddlCovInfo.ACV.ToString("c2"), subLimitOrAddlCovInfo.RCV.ToString("c2"),
					subLimitOrAddlCovInfo.Overage.ToString("c2"));

				SLPresenter.ListData.Add(newrow);
			}
		}

		private void CloseButtonClicked(object sender, EventArgs e)
		{
			CloseWindow();
		}

		private void EditCoverage(CoverageDoc cov)
		{
			// The coverage ID must be a key of CovInfos, since the dictionary indexer throws
			// otherwise.
			var covLimitInfo = CovLimitInfo.CovInfos[cov.ID];
			var editCovLimitModel = new EditCovLimitModel(Edpl.ED, cov.ID, covLimitInfo);
			_editFormPres = new EditCovLimitPresenter(editCovLimitModel);
			_editFormPres.WindowClosedEvent += EditFormPresOnWindowClosedEvent;
			SysAction.RunAction(ShowEditCoverage, _editFormPres);
		}

		private void EditFormPresOnWindowClosedEvent(EditCovLimitModel model)
		{
			_editFormPres.WindowClosedEvent -= EditFormPresOnWindowClosedEvent;
			// A null dialog result counts as cancelled and leaves both the data and the list
			// untouched.
			if (_editFormPres.DialogResult.GetValueOrDefault())
			{
				var coverageLimitInfo = SysFunc.RunFunc(SubLimitChanged, null);
				if (coverageLimitInfo != null)
					CovLimitInfo = coverageLimitInfo;
				HasChanges = true;
				FillSmartList();
				Edpl.ED.Changed = true;
			}
			_editFormPres = null;
		}
		private void SLEditButtonClick(object sender, EventArgs e)
		{
			EstData estData = Edpl.ED;
			// With HideIsSharedCoverageCol the limits form edits the whole estimate and ignores
			// the selection; otherwise the first selected row is mapped from its display text back
			// to a coverage ID.
			if (Xm8State.IsAvailable(AvailableEnum.HideIsSharedCoverageCol))
			{
				_listFormPres = new LimitsFormPresenter(new LimitsFormModel(estData));
				_listFormPres.WindowClosedEvent += ListFormPresOnWindowClosedEvent;
				SysAction.RunAction(ShowLimitsForm, _listFormPres);
			}
			else
			{
				var selectedRows = GetSelectedRows();
				var window = (selectedRows[0] as CoverageLimitsSLRow);
				var coverage = IDbUtils.ObjectToString(window.Coverage, false);
				string coverageName = Xm8State.Translator.CoverageDescFromDisplay(coverage);
				var coverageId = estData.GetCoverageID(coverageName);
				CoverageDoc cov;
				// Additional coverages and unknown IDs are not editable here, so the click then
				// does nothing.
				if (estData.Get(coverageId, out cov) && !cov.IsAdditionalCoverage)
				{
					EditCoverage(cov);
				}
			}
		}

		private void ListFormPresOnWindowClosedEvent(LimitsFormModel model)
		{
			_listFormPres.WindowClosedEvent -= ListFormPresOnWindowClosedEvent;
			// Only an accepted limits form marks the estimate changed; the list itself is not
			// refilled here.
			if (_listFormPres.DialogResult.GetValueOrDefault())
			{
				Edpl.ED.Changed = true;
			}
			_listFormPres = null;
		}

		private void GridViewSelectionChanged(object sender, EventArgs eventArgs)
		{
			var selectedRows = GetSelectedRows();
			// Default value
			SLPresenter.EditButton.IsEnabled = false;
			// enable edit button only when selecting one row
			if (selectedRows.Count == 1)
			{
				string coverageName = Xm8State.Translator.CoverageDescFromDisplay(IDbUtils.ObjectToString(((CoverageLimitsSLRow)selectedRows[0]).Coverage, false));
				var coverageId = Edpl.ED.GetCoverageID(coverageName);
				CoverageDoc cov;
				// Rows whose coverage shares another coverage's limit, shown by a nonzero
				// SharedLimitRefID, stay disabled.
				if (Edpl.ED.Get(coverageId, out cov) && !cov.IsAdditionalCoverage && cov.SharedLimitRefID == 0)
				{
					if (Edpl.ED.Info.IsFemaFlood)
					{
						// For FEMA flood estimates the button is enabled only later, in the
						// callback, once the defaults show that the coverage's policy limit is not
						// read-only.
						LoadDefaultCoverageData(() =>
							{
								FloodCoverageDoc floodCov;
								if (_defaultCoverages.FloodCoverages.GetByID(coverageId, out floodCov) && !floodCov.PolicyLimitReadOnly)
								{
									SLPresenter.EditButton.IsEnabled = true;
								}
							});
					}
					else
					{
						SLPresenter.EditButton.IsEnabled = true;
					}
				}
			}
		}

		private void LoadDefaultCoverageData(Action onComplete)
		{	//Implemented as a callback.
			if (_defaultCoverages == null)
			{
				Edpl.ED.Xm8State.CoreTables.GlobalData.GetAsync(GlobalDataType.FloodCoverageDefaults, delegate(byte[] bytes)
					{
						var doc = new XactDoc();
						_defaultCoverages = new FloodCoverageDefaultsDoc();
						// An empty defaults doc is kept when no bytes arrive or loading fails, so
						// later calls reuse it instead of fetching again; onComplete runs either
						// way.
						if (bytes != null && doc.Load(bytes, true))
							_defaultCoverages.CloneReferenceFrom(doc);
						SysAction.RunAction(onComplete);
					});
			}
			else
			{
				SysAction.RunAction(onComplete);
			}
		}

		/// <summary>
		/// Calls the handler directly, without the re-entry guard used in RefreshView; SaveData has
		/// nothing to persist and always reports success.
		/// </summary>
		public bool ReloadData()
		{
			if (ViewRefresh != null)
				ViewRefresh();
			return true;
		}

		public bool SaveData()
		{
			return true;
		}

		public void RefreshView()
		{
			// Copies the delegate first so that the null check and the call use the same handler.
			VoidDelegate viewRefreshHandler = ViewRefresh;
			if (viewRefreshHandler != null && !_isRefreshing)
			{
				_isRefreshing = true;
				viewRefreshHandler();
				_isRefreshing = false;
			}
		}
	}
}
