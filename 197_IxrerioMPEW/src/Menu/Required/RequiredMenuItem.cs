/*
 * Defines the required info entry, which shows a warning count taken from the estimate writer's
 * status bar. The constructor subscribes to the status bar's inspection status event and seeds the
 * warning with the current violation count, and Dispose unsubscribes. The data context is a
 * required presenter built once, on first request.
 */
using System;
using Ixrerio.MP.EW.Presenter;
using Ixrerio.MP.EW.Presenter.Menu.Required;
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Low.Menu.MenuItemBases;
using Ixrerio.MP.Low.Menu.MenuItemParams;
using Shared.Res;

namespace Ixrerio.MP.EW.Menu.Required
{
	public class RequiredMenuItem : MenuItem
	{
		private const string ImageKey = "VQ";
		private const string AutomationId = "RequiredInformationTab";
		private static readonly string ResourceKey = RS.LBL_REQUIRED_INFO;
		private RequiredPresenter _presenter;
		private readonly RequiredParameters _reqParams;
		/// <summary>
		/// This is null when there are no parameters or the presenter is not an
		/// EstimateWriterPresenter, and in that case the constructor skips the warning hookup.
		/// </summary>
		private EstimateWriterPresenter EstWriterPresenter => _reqParams?.EstWriterPresenter as EstimateWriterPresenter;
		private Busi.ProjMasterInspectDataNew Inspector => EstWriterPresenter?.Inspector;
		public Action WarningUpdated { get; set; }

		public override object GetDataContext()
		{
			return _presenter ?? (_presenter = MakeRequiredPresenter());
		}

		private RequiredPresenter MakeRequiredPresenter()
		{
			// Falls back to an already completed task holding an empty reason list when there is
			// no presenter, status changer or choices task.
			var statusChoicesTask = EstWriterPresenter?.ChangeStatusPresenter?.ClaimStatusChoicesTask
									?? System.Threading.Tasks.Task.FromResult(new Ixrerio.Data.ReasonList());

			return new RequiredPresenter(new Ixrerio.MP.EW.Model.Menu.Required.RequiredModel(this), 
				new Presenter.Menu.EstimateDashboardPresenter(), 
				EstWriterPresenter,
				statusChoicesTask);

		}

		public void UpdateWarning(int invalidCount)
		{
			// For example, a count of 3 shows the warning with the text "3", while a count of 0
			// hides it and sets the text to "0".
			ShowWarning = invalidCount > 0;
			WarningData = $"{invalidCount}";
			WarningUpdated?.Invoke();
		}

		public override void InitializeMenu()
		{
		}

		public override void Dispose()
		{
			// Uses the same type check as the constructor's cast, so the handler removed here is
			// the one that was added.
			if (_reqParams.EstWriterPresenter is Presenter.EstimateWriterPresenter estWriterPresenter)
			{
				estWriterPresenter.StatusBarPresenter.InspectionStatusChanged -= UpdateWarning;
			}
		}

		public RequiredMenuItem(MenuItemData data, RequiredParameters reqParams) : base(data.Update(AutomationId, ResourceKey, MenuItemType.Required, imageSource: ImageKey))
		{
			HeaderTitle = RS.REQUIRED;
			WarningIsIcon = true;
			WarningText = "warning";
			_reqParams = reqParams;
			if (EstWriterPresenter != null)
			{
				EstWriterPresenter.StatusBarPresenter.InspectionStatusChanged += UpdateWarning;
				// Inspector.RealTimeViolationCount (another version's) -> the real-time violation count the status bar
				// holds, the same number its InspectionStatusChanged reports.
				UpdateWarning( EstWriterPresenter.StatusBarPresenter.ViolationCount );
			}
		}
	}
}
