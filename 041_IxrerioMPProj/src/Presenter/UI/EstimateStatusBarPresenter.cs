/*
 * Backs the estimate status bar. It reads totals, status, profile, language and limit state from
 * EstimateStatusBarModel, and turns model events into property-change notifications and outgoing
 * events. Clicks arrive through RelayCommands whose handlers raise a presenter event for the view
 * (print, coverage limits, maximums dialog or inspection), and the grand-total handler calls into
 * the model first. Change notifications pass the string constants as property names, so each must
 * match a property exactly. The constructor subscribes to four model events, Initialized sets the
 * starting maximums state, and CleanUp detaches those subscriptions and releases the model.
 */
using System;
using System.Collections.Generic;
using Core.Busi;
using Core.Data.Res;
using Core.Sys;
using System.Windows.Input;
using System.Windows.Media;
using Ixrerio.MP.Proj.Model.UI;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Core.Interface.ITables;
using Ixrerio.Data.Res;
using Ixrerio.Data.ProjDoc;
using RS = Ixrerio.Data.Res.RS;

namespace Ixrerio.MP.Proj.Presenter.UI {
	public class EstimateStatusBarPresenter : Presenter<EstimateStatusBarModel> {
		/// <summary>
		/// These are property names handed to OnChange so that bindings re-read the matching
		/// property, for example SHOWLIMITS for ShowLimits, and a mismatch would silently skip the
		/// refresh.
		/// </summary>
		public const string GRAND_TOTAL					= "GrandTotal";
		public const string SUB_TOTAL					= "SubTotal";
		public const string CoverageLimitsLinkColorConst= "CoverageLimitsLinkColor";
		public const string InspectionLinkColorConst	= "InspectionLinkColor";
		public const string ToolTipTextConst			= "ToolTipText";
		public const string SHOWLIMITS					= "ShowLimits";
		public const string STATUS						= "Status";
		public const string PRINTING					= "Printing";

		[CanBeNull]
		public ICommand GrandTotalCommand { get; private set; }

		[CanBeNull]
		public ICommand CoverageLimitsCommand { get; private set; }

		[CanBeNull]
		public ICommand DoInspectionCommand { get; private set; }

		[NotNull]
		public ICommand MaximumsCommand { get; private set; }

		public event Action<EstData, string> ShowPrintEvent;
		public event Action<List<CompMaxInfo>> ShowMaximumsDialog;
		public event Action ShowInspectionFromLinkEvent;
		// Named by 197's Required menu item (its warning badge): raised with the new violation count when the
		// inspection status changes.
		public event Action<int> InspectionStatusChanged;
		public event Action OpenViolationsIncreasedToolTip;
		public event Action ShowMaxToolTip;
		public event Action<string> PrintUITimeout;
		public event VoidDelegate MysteryWarning;

		public event VoidDelegate RunCoverageLimitsEvent;

		private string _language;
		private bool	_showMaximums;
		private string	_maxToolTip;

		public EstimateStatusBarPresenter([NotNull] EstimateStatusBarModel model) : base(model) {
			Warning						+= OnRaiseWarning;
			// IsEnabled is evaluated once, at construction: template projects get a disabled
			// grand-total command.
			GrandTotalCommand			= new RelayCommand(GrandTotalClicked) { IsEnabled = _model.Estimate.Info.ProjType != ProjectType.Template };
			CoverageLimitsCommand		= new RelayCommand(CoverageLimitsClicked);
			DoInspectionCommand			= new RelayCommand(InspectionClicked);
			MaximumsCommand				= new RelayCommand(OnMaximumsClicked);

			((ICoreState)_model.Xm8State).LanguageMethods.GetAvailableLanguagesAsync(true, records => {
				if (records.Count > 1)
					Language = RS.STATUSBAR_LANGUAGE(((ICoreState)_model.Xm8State).LanguageMethods.GetCurrentLanguageName());

			});
			JobType						= _model.CurrentJobType;

			// CleanUp removes each of these four subscriptions again, so any new subscription
			// added here needs a matching removal there.
			_model.GrandTotalChanged			+= OnGrandTotalChanged;
			_model.InspectionStatusChanged		+= OnInspectionStatusChanged;
			_model.ViolationsIncreased			+= OnViolationsIncreased;
			_model.ComponentMaximumsChanged		+= NotifyComponentMaxChanged;
		}

		/// <summary>
		/// Detaches from the model and drops the commands and several event handlers. Because
		/// _model becomes null, the pass-through properties below can no longer be read afterwards,
		/// and a second call skips the model part.
		/// </summary>
		public void CleanUp() {
			if(_model != null) {
				Warning								-= OnRaiseWarning;
				_model.GrandTotalChanged			-= OnGrandTotalChanged;
				_model.InspectionStatusChanged		-= OnInspectionStatusChanged;
				_model.ViolationsIncreased			-= OnViolationsIncreased;
				_model.ComponentMaximumsChanged		-= NotifyComponentMaxChanged;

				_model = null;
			}

			ShowPrintEvent						= null;
			ShowInspectionFromLinkEvent			= null;
			RunCoverageLimitsEvent				= null;
			GrandTotalCommand					= null;
			CoverageLimitsCommand				= null;
			DoInspectionCommand					= null;
		}

		/// <summary>
		/// Routes warnings by their message text. Only the print-UI timeout text goes to
		/// PrintUITimeout, carrying the message; any other message raises MysteryWarning with no
		/// arguments, so its text is not passed on.
		/// </summary>
		public void OnRaiseWarning(string msg, Action onClosed) {
			if (msg == RS.PRINT_UI_TIMEOUT)
				SysAction.RunAction(PrintUITimeout, msg);
			else {
				// Copying the delegate to a local before the null check means a handler removed
				// between the check and the call cannot cause a null invocation; the same pattern
				// is used for coverage limits and printing.
				VoidDelegate warning = MysteryWarning;
				if (warning != null)
					warning();
			}
		}

		/// <summary>
		/// A total change refreshes both totals and both link colours, because those brushes are
		/// rebuilt from model state on every read.
		/// </summary>
		private void OnGrandTotalChanged() {
			OnChange(GRAND_TOTAL);
			OnChange(SUB_TOTAL);
			OnChange(CoverageLimitsLinkColorConst);
			OnChange(InspectionLinkColorConst);
		}

		private void OnInspectionStatusChanged() {
			OnChange(InspectionLinkColorConst);
			OnChange(ToolTipTextConst);
			// Bindings are notified first, then listeners receive the count read back from the
			// model at that moment.
			SysAction.RunAction(InspectionStatusChanged, ViolationCount);
		}

		/// <summary>The real-time inspection's violations (those that colour the link), by number.</summary>
		public int ViolationCount { get { return _model.ViolationCount; } }

		private void OnViolationsIncreased() {
			SysAction.RunAction(OpenViolationsIncreasedToolTip);
		}

		private void CoverageLimitsClicked() {
			VoidDelegate runCoverageLimits = RunCoverageLimitsEvent;
			if (runCoverageLimits != null)
				runCoverageLimits();
		}

		[NotNull]
		public string Profile { get { return _model.CurrentProfile; } }

		public ProductivityStatistics ProductivityStatistics { get { return _model.ProductivityStatistics;} }

		public string JobType { get; private set; }

		public bool ShowJobType { get { return(!string.IsNullOrEmpty(JobType)); } }

		[NotNull]
		public string Language {
			get { return _language; }
			private set {
				_language = value;
				OnChange(() => Language);
			}
		}

		[NotNull]
		public string ToolTipText { get { return _model.ToolTipText; } }


		[NotNull]
		public string SubTotal { get { return _model.CurrentSubtotal; } }

		[NotNull]
		public string GrandTotal { get { return _model.CurrentGrandTotal; } }

		[NotNull]
		public string Status { get { return _model.CurrentStatus; } }

		[NotNull]
		public string CurrentDate { get { return _model.CurrentDate; } }

		[NotNull]
		public Brush CoverageLimitsLinkColor {
			// A new brush is built on each read: blue while within limits, red once the model
			// reports over limit.
			get {
				if (!_model.OverLimit)
					return new SolidColorBrush(Colors.Blue);

				return new SolidColorBrush(Colors.Red);
			}
		}

		public Brush InspectionLinkColor {
			get {
				if (!_model.ViolationsExist)
					return new SolidColorBrush(Colors.Blue);

				return new SolidColorBrush(Colors.Red);
			}
		}

		public bool ShowLimits { 
			get {
				// All three conditions must hold, and && stops at the first false, so availability
				// and coverage are queried only when the estimate applies limits.
				return _model.GetEstimateApplyLimits() && 
					   ((ICoreState)_model.Xm8State).IsAvailable(AvailableEnum.CoverageLimits) &&
					   _model.GetEstimateHasCoverage(); 
			} 
		}

		public bool ShowMaximums {
			get{ return _showMaximums;}
			private set { _showMaximums = value;
						  OnChange("ShowMaximums");}
		}

		public string MaxToolTip {
			get { return _maxToolTip; }
			private set { _maxToolTip = value;
						  OnChange("MaxToolTip");}
		}

		public bool ShowInspectionLink { get { return _model.ShowInspectionLink; }}

		/// <summary>
		/// Computes the maximums flag and tooltip once at start-up, before any
		/// ComponentMaximumsChanged event arrives.
		/// </summary>
		public override void Initialized() {
			NotifyComponentMaxChanged();
		}

		public void NotifyApplyLimitsChanged () { OnChange(SHOWLIMITS); }

		public void NotifyCovLimitsChanged () { OnChange(SHOWLIMITS); }

		public void NotifyStatusChanged() { OnChange(STATUS); }

		/// <summary>
		/// ShowMaximums is true only for a TAM estimate with a non-null, non-empty list. When true,
		/// every call also raises ShowMaxToolTip, so repeated change events re-show the tooltip;
		/// when false, the tooltip text is cleared.
		/// </summary>
		public void NotifyComponentMaxChanged() {
			List<CompMaxInfo> compMaxInfo = _model.CompMaxInfos;
			ShowMaximums = _model.Estimate.IsTAM && compMaxInfo != null && compMaxInfo.Count > 0;

			if (ShowMaximums) {
				MaxToolTip = RS.VALUE_EXCEEDED_MAXIMUM;
				SysAction.RunAction(ShowMaxToolTip);
			}
			else
				MaxToolTip = string.Empty;
		}

		public bool Printing {
			get { return _model.Printing; }
			set {
					// The model is written before the notification, so bindings that re-read
					// Printing see the new value.
					_model.Printing = value;
					OnChange(PRINTING);
			}
		}

		/// <summary>
		/// Sales tax is verified before the report is chosen. Profile code 2T takes precedence over
		/// the NewSystemType check: a 2T estimate gets the PSP_2T report even where the new system
		/// type is available. Otherwise NewSystemType selects SUMMARY_TOTALS_70, and failing both
		/// the default name stays.
		/// </summary>
		public void GrandTotalClicked() {
			_model.Edpl.VerifySalesTaxExistsSetIfNeeded();

			var reportName = "SUMMARY_TOTALS_REPORT";

			if (_model.Estimate.Info.ProfileCode == "2T")
				reportName = "SUMMARY_TOTALS_REPORT_PSP_2T";
			else if (((ICoreState)_model.Xm8State).IsAvailable(AvailableEnum.NewSystemType))
				reportName = "SUMMARY_TOTALS_70";

			Action<EstData, string> showPrint = ShowPrintEvent;
			if (showPrint != null)
				showPrint(_model.Estimate, reportName);
		}

		/// <summary>
		/// Passes the model's current list as it stands, which may be null or empty.
		/// </summary>
		private void OnMaximumsClicked() {
			List<CompMaxInfo> compMaxInfo = _model.CompMaxInfos;

			SysAction.RunAction(ShowMaximumsDialog, compMaxInfo);
		}

		public void InspectionClicked() {
			SysAction.RunAction(ShowInspectionFromLinkEvent);
		}
	}
}
