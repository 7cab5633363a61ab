/*
 * Holds the supplement or correction choices for a project, loads the selectable reasons from
 * profile lists and packages the choices into a SupplementCorrectionInfo. The Show flags and the
 * loaded reason lists decide which controls are enabled. On-site inspection needs supplement
 * reasons to be enabled, which in turn needs at least one loaded supplement reason. A static
 * helper asks the project API whether a supplement or correction is needed and reports failures in
 * its result instead of throwing.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Core.Interface.ITables;
using Core.Sys;
using Shared.Data;
using Shared.IoC;
using Shared.Networking;
using Shared.Networking.Api;
using Shared.Networking.Bridge;
using Shared.Networking.Errors;
using Shared.Res;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables;

namespace Shared.Models
{
	public class SupplementCorrectionModel
	{
		public bool Supplement { get; set; }
		public ObservableCollection<string> ReasonsSupp { get; } = new ObservableCollection<string>();
		public ObservableCollection<string> ReasonsCorr { get; } = new ObservableCollection<string>();
		public bool Corrected { get; set; }
		public bool InProgress { get; set; }
		public bool Completed { get; set; }
		public bool OnSiteInspection { get; set; }
		public string SuppReason { get; set; }
		public string CorrReason { get; set; }

		public bool ShowReasons { get; set; }
		public bool ShowOnsite { get; set; }
		public bool ShowSuppCorr { get; set; }
		public bool ShowSupp => ShowSuppCorr && Supplement;
		public bool ShowCorr => ShowSuppCorr && Corrected;
		/// <summary>
		/// Both reason lists start empty, so these stay false until SetReasons has added entries.
		/// </summary>
		public bool SuppReasonsEnabled => ShowReasons && ShowSupp && ReasonsSupp?.Count > 0;
		public bool CorrReasonsEnabled => ShowReasons && ShowCorr && ReasonsCorr?.Count > 0;
		public bool OnSiteEnabled => ShowOnsite && ShowSupp && SuppReasonsEnabled;
		public bool ReasonSet => !string.IsNullOrEmpty(CorrReason) || !string.IsNullOrEmpty(SuppReason);
		private IXm8State _xm8State;
		public IXm8State Xm8State => _xm8State;

		private Ixrerio.Interface.ITables.Translator _translator;

		public SupplementCorrectionModel(IXm8State xm8State)
		{
			_xm8State = xm8State;
			// The state's own translator is used when it has one; otherwise one is built from the
			// state.
			_translator = _xm8State.Translator ?? new Ixrerio.Interface.ITables.Translator(_xm8State);
		}

		private void GetListAsync(ProfileListType type, System.Action<IEnumerable<ProfileListsSelectionItem>> onComplete)
		{
			var coreTables = _xm8State.CoreTables;
			var profileLists = coreTables?.ProfileLists;
			// Without profile lists, the callback is handed to SysAction.RunAction with an empty
			// list instead of being dropped.
			if (profileLists != null)
			{
				profileLists.GetSelectionItemsAsync(type, onComplete);
			}
			else
			{
				SysAction.RunAction(onComplete, new List<ProfileListsSelectionItem>());
			}
		}

		public void SetReasons()
		{
			if (ShowReasons)
			{
				GetListAsync(ProfileListType.Supp, suppList =>
				{
					// Codes are de-duplicated before translation and appended without clearing, so
					// calling SetReasons again adds the entries again. Correction codes also go
					// through SuppReasonsDescToDisplay.
					suppList.Select(x => x.Code).Distinct().ForEach(
						code =>
						{
							ReasonsSupp.Add(_translator.SuppReasonsDescToDisplay(code));
						});
				});

				GetListAsync(ProfileListType.Corr, corrList =>
				{
					corrList.Select(x => x.Code).Distinct().ForEach(
						code =>
						{
							ReasonsCorr.Add(_translator.SuppReasonsDescToDisplay(code));
						});
				});
			}
		}

		public static async Task<SupplementCorrectionNeededResult> IsSupplementCorrectionNeededAsync(string projectGuid)
		{
			INetworkErrorBridge<IProjectApi> projectApiBridge = NetworkApi.Resolve<IProjectApi>();
			var result = new SupplementCorrectionNeededResult();
			try
			{
				result.IsSupplementCorrectionNeeded = await projectApiBridge.Execute(
					api => api.IsSupplementCorrectionNeeded(projectGuid));
			}
			catch (NetworkTaskException ex)
			{
				result.ErrorMessage = NetworkTaskException.GetMessageForNetworkError(ex.Error);
				result.Exception = ex;
			}
			catch (System.Exception ex)
			{
				result.ErrorMessage = RS.SERVER_COMMUNICATION_ERROR_UNKNOWN_SUPPLEMENT_CORRECTION_NEEDED;
				result.Exception = ex;
			}

			return result;
		}

		public SupplementCorrectionInfo GetSupplementInfo()
		{
			var supplementCorrectionInfo = new SupplementCorrectionInfo
			{
				IsSupplement = Supplement,
				Reason = ReasonSet ? Supplement ? SuppReason : CorrReason : string.Empty,
				IsOnsite = OnSiteInspection,
				IsPrintedOnsite = OnSiteInspection,
				Confirmed = false
			};

			return supplementCorrectionInfo;
		}
	}
}
