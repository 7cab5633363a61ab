using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.Windows;
using Core.Analytics.Windows;
using Core.Analytics.Windows.AnalyticsString;
using Core.Data;
using Core.Busi;
using Core.MP.ExtensionMethods;
using static Shared.SyncData.ProfileSyncTask;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.MP.ControlCenter.Data;
using Ixrerio.MP.ControlCenter.Model;
using Ixrerio.MP.DataTransfer.ViewModel;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.Global.ViewModel;
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Proj.Presenter.UI;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Model.UI;
using Urls = Core.Busi.Urls;
using AnalyticsString = Core.Analytics.Windows.AnalyticsString;

namespace Ixrerio.MP.ControlCenter.Presenter
{
	public class ToolsPresenter : CCMenuPresenterBase
	{
		const int MaxItemsIntTemplateSuggestedItems = 100;
		private BatchObservableCollection<SortedTokenItem> _filteredTokensList;
		private string _tokensSearchText;
		const int MaxCopiedToClipboardText = 45;
		private bool _isImportingTemplates = false;
		private bool _syncingProfiles;

		private readonly ProjectSmartListDialogPresenter _smartListPresenter;

		private ToolsModel ToolsModel => _model as ToolsModel;

		public ToolsPresenter(ToolsModel model) : base(model, DashboardType.Tools)
		{
			// The tools page hides the dashboard's profile selector.
			DashboardPresenter.ShowProfileCb = false;

			CopyTokensCommand = new Core.Sys.Windows.RelayCommand<SortedTokenItem>(OnCopyTokensCommand);
			ExportReports = new Core.Sys.Windows.RelayCommand<Stream>(OnExportReports);
			ExportTemplates = new Core.Sys.Windows.RelayCommand<Stream>(OnExportTemplates);
			DeleteTemplateCommand = new Core.Sys.Windows.RelayCommand<TemplateItem>(OnDeleteTemplateCommand);
			DeleteTemplatesCommand = new Core.Sys.Windows.RelayCommand<List<TemplateItem>>(OnDeleteTemplatesCommand);
			ShowEstimatesCommand = new RelayCommand(OnShowEstimatesCommand);
			SyncAdditionalProfilesCommand = new RelayCommand(OnSyncAdditionalProfiles);

			ProjectViewModel = new ProjectSmartListDialogModel(Xm8State);
			ProjectViewModel.RefreshLocalList(RefreshPagedDataEventArgs.RefreshReason.All);
			// Subscribe before requesting the first page so that its completion is handled by
			// LoadSuggestedSearch.
			ProjectViewModel.DataHandler.GetPagedDataCompleted += LoadSuggestedSearch;
			// The suggestions are drawn from the first 200 projects (the data handler here has no page-size override).
			var firstPage = ProjectViewModel.DataHandler.GetPagedQueryParams();
			firstPage.MaxRows = 200;
			ProjectViewModel.DataHandler.GetPagedData(firstPage);

			_smartListPresenter = new ProjectSmartListDialogPresenter(ProjectViewModel);
		}

		protected void LoadSuggestedSearch(object sender, GetPagedDataCompletedEventArgs args)
		{
			// Only the first 100 returned rows are offered as suggestions, even though the page
			// size is set to 200; rows that are not ProjectSLRow are dropped.
			var results = args.ReturnRows.Take(MaxItemsIntTemplateSuggestedItems).Select(r => r as ProjectSLRow).Where(row => row != null);
			// Capture the current selection before Clear, because PossibleSearchResults and
			// ToolsModel.PossibleSearchResults are the same dictionary and the entry would
			// otherwise be lost.
			var errorResult = PossibleSearchResults
				.FirstOrDefault(item => item.Key == EstimateSearchKey);

			ToolsModel.PossibleSearchResults.Clear();
			foreach (var row in results)
			{
				var uniqueKey = ToolsModel.GetUniqueKey(row);
				// Rows with a blank key are skipped, and for rows sharing a key only the first is
				// kept, so Add never sees a duplicate key.
				if (string.IsNullOrWhiteSpace(uniqueKey) || ToolsModel.PossibleSearchResults.ContainsKey(uniqueKey)) continue;
				ToolsModel.PossibleSearchResults.Add(uniqueKey, row.Name);
			}

			// add any existing search key as a valid value so it doesn't look like it's not selected
			if (!string.IsNullOrEmpty(EstimateSearchKey) && !ToolsModel.PossibleSearchResults.ContainsKey(EstimateSearchKey))
			{
				ToolsModel.PossibleSearchResults.Add(EstimateSearchKey, errorResult.Value);
			}
		}

		#region Activity Calendar

		public event Action<ActivityCalendarDialogPresenter> ShowActivityCalendarEvent;
		public string ActivityCalendarIcon => @"Mevent";
		/// <summary>
		/// Each read creates a new command instance.
		/// </summary>
		public ICommand OpenActivityCalendarCommand => new RelayCommand(LaunchActivityCalendar);

		private void LaunchActivityCalendar()
		{
			DesktopAnalytics.LogFeatureUsed(
				DesktopNavigationPage.ControlCenterTools,
				AnalyticsString.ControlCenter.ToolsDescription.ActivityCalendar);

			var presenter = new ActivityCalendarDialogPresenter(new ActivityCalendarDialogModel(Xm8State, false));
			SysAction.RunAction(ShowActivityCalendarEvent, presenter);
		}
		#endregion

		#region Data Transfer

		public ICommand PerformDataTransferCommand => new RelayCommand(PerformDataTransfer);

		public Action DataTransferConfigViewSetup { get; set; }

		readonly ActionController _actionControllerReceive = new ActionController(string.Empty, XfrAction.Receive);
		readonly ActionController _actionControllerSend = new ActionController(string.Empty, XfrAction.Send);

		public bool Export { get; set; } = true;
		public bool Import { get; set; }
		private DataTransferConfigViewModel _dataTransferConfig;
		public DataTransferConfigViewModel DataTransferConfig => 
			_dataTransferConfig ?? (_dataTransferConfig = new DataTransferConfigViewModel(_model.Xm8State));

		public string DataTransferFileLocation
		{
			get => ToolsModel.DataTransferFileLocation;
			set
			{
				ToolsModel.DataTransferFileLocation = value;
				OnChange(nameof(DataTransferFileLocation));
			}
		}

		public void PerformDataTransfer()
		{
			var analytics = Import ?
				AnalyticsString.ControlCenter.ToolsDescription.DataTransferSelectDataImport :
				AnalyticsString.ControlCenter.ToolsDescription.DataTransferSelectDataExport;

			DesktopAnalytics.LogFeatureUsed(
				DesktopNavigationPage.ControlCenterTools,
				analytics);

			// DataTransferConfigViewSetup must be assigned by the view before this command runs;
			// it is invoked without a null check.
			DataTransferConfigViewSetup();

			DataTransferConfig.OnActionChecked(Import ? _actionControllerReceive : _actionControllerSend);
#if false // No version of DataTransferConfigViewModel is pointed at a folder from here (RetrieveFromFolder); its folder controller uses the data-transfer path it keeps.
			DataTransferConfig.RetrieveFromFolder(DataTransferFileLocation);
#endif
		}

		#endregion

		#region Additional Profiles

		private static InstanceSettings InstanceSettings => InstanceSettings.Instance;

		public bool SyncButtonEnabled => AdditionalProfileList.Any(item => item.IsSelected) && !SyncingAdditionalProfiles;

		public bool AdditionalProfilesCardVisiblity => AdditionalProfileList.Count > 0;

		public ObservableCollection<ProfileCollectionItem> AdditionalProfileList => ToolsModel.AdditionalProfileList;

		public bool SyncingAdditionalProfiles
		{
			get => _syncingProfiles;
			set
			{
				_syncingProfiles = value;
				OnChange(nameof(SyncingAdditionalProfiles));
				// The button state depends on this flag, so it is raised here as well.
				OnChange(nameof(SyncButtonEnabled));
			}
		}

		public ICommand SyncAdditionalProfilesCommand { get; private set; }

		private async void OnSyncAdditionalProfiles()
		{
			// Only one sync runs at a time. A sync already shown on the dashboard button blocks
			// this one.
			if (DashboardPresenter.SyncButtonPresenter.SyncState.State == SyncButtonStateEnum.Syncing)
			{
				ShowSnackbar(RS.ADDL_PROFILE_SYNC_ALREADY_IN_PROGRESS);
				return;
			}
			DesktopAnalytics.LogFeatureUsed(
				DesktopNavigationPage.ControlCenterTools,
				AnalyticsString.ControlCenter.ToolsDescription.SyncAdditionalProfiles);
			
			SyncingAdditionalProfiles = true;
			// Checked profiles are locked with CanDeselect = false for the whole sync, so the set
			// being downloaded cannot change underneath it.
			var checkedProfiles = AdditionalProfileList.Where((x => x.IsSelected)).ToList();
			foreach (var profile in checkedProfiles)
			{
				profile.CanDeselect = false;
			}
			var profilesToDownload = checkedProfiles.Select(profileListItem => profileListItem.Code).ToList();

			var syncHelper = new ProfileSyncHelper(Xm8State, null); //no progress passed in
			DashboardPresenter.SyncButtonPresenter.StartSyncing(SyncSource.ProfileSync);
			// If the sync throws InvalidOperationException, the result stays at this failure value
			// and is handled like skipped profiles.
			var result = ProfileSyncResult.SyncSkipped;
			try
			{
				// ConfigureAwait(true) resumes on the UI thread, which the following collection
				// and snackbar updates need.
				result = await syncHelper.SyncProfilesAsync(profilesToDownload, null, null, null).ConfigureAwait(true);
			}
			catch (InvalidOperationException)
			{
				//muted: ignore this if something went wrong. extra safety measures. error message already shown
			}
			DashboardPresenter.SyncButtonPresenter.StopSyncing(SyncSource.ProfileSync);

			if (!HandleAdditionalProfileSyncResults(syncHelper, checkedProfiles, result))
			{
				ShowSnackbar(RS.ADDL_PROFILE_SYNC_FAILED);
			}
			SyncingAdditionalProfiles = false;
		}

		private bool HandleAdditionalProfileSyncResults(ProfileSyncHelper syncHelper, IEnumerable<ProfileCollectionItem> checkedProfiles, ProfileSyncResult result)
		{
			// Some profiles succeeded. The next check separates a partial success, where the run
			// was cut short, from a full success.
			if (syncHelper.SuccessfulProfiles.Count > 0)
			{
				if (result == ProfileSyncResult.SyncSkipped || result == ProfileSyncResult.NoInternet || result == ProfileSyncResult.UnableToComplete)
				{
					// Partial success: persist the profiles that succeeded, take them off the
					// list, and unlock the ones left so they can be retried.
					if (AddProfiles(syncHelper, checkedProfiles))
					{
						//remove already synced profiles
						foreach (var successfulProfileCode in syncHelper.SuccessfulProfiles)
						{
							// The name is looked up while the profile is still in
							// AdditionalProfileList; First throws if no item has this code.
							string profileName = GetProfileNameFromCode(successfulProfileCode);
							AdditionalProfileList.Remove(AdditionalProfileList.FirstOrDefault(x => x.Name == profileName));
						}
						foreach (var item in checkedProfiles)
						{
							// Only items still in the list get unlocked; the removed items are
							// already synced.
							if (AdditionalProfileList.Contains(item))
							{
								item.CanDeselect = true;
							}
						}
						ShowSnackbar(RS.SOME_ADDL_PROFILES_FAILED);
						return true;
					}
					else
					{
						ShowSnackbar(RS.ADDL_PROFILE_SYNC_FAILED);
						return false;
					}
				}
				else
				{
					// Full success: every checked item leaves the list, even if persisting failed.
					if (AddProfiles(syncHelper, checkedProfiles))
					{
						ShowSnackbar(syncHelper.SuccessfulProfiles.Count == 1
							? RS.ADDL_PROFILE_SYNCED(GetProfileNameFromCode(syncHelper.LastProfile))
							: RS.ADDL_PROFILES_SYNCED(syncHelper.SuccessfulProfiles.Count)
						);
						ToolsModel.PrepareTemplateList();
					}
					// This runs whether AddProfiles succeeded or not.
					foreach (var item in checkedProfiles)
					{
						AdditionalProfileList.Remove(item);
					}
				}
			}
			else
			{
				// Nothing succeeded. Connection failures and cancellation point the user at the
				// network; all checked items are unlocked for retry.
				if (result == ProfileSyncResult.NoInternet || result == ProfileSyncResult.UnableToComplete)
				{
					ShowSnackbar(RS.VERIFY_CONNECTION);
				}
				else
				{
					ShowSnackbar(RS.ADDL_PROFILE_SYNC_FAILED);
				}
				foreach (var item in checkedProfiles)
				{
					item.CanDeselect = true;
				}
			}
			// The card hides once the list is empty.
			OnChange(nameof(AdditionalProfilesCardVisiblity));
			return true;
		}

		private bool AddProfiles(ProfileSyncHelper syncHelper, IEnumerable<ProfileCollectionItem> checkedProfiles)
		{
			// Profiles are saved to the instance settings first; if that fails, the dashboard and
			// template profiles are left unchanged.
			if (!InstanceSettings.AddProfilesSynced(syncHelper.SuccessfulProfiles)) return false;
			DashboardPresenter.SyncedProfiles.AddRange(checkedProfiles.Where(p => syncHelper.SuccessfulProfiles.Contains(p.Code)));
			// A new collection, re-sorted by name, replaces the old one so bindings see the whole
			// list change.
			DashboardPresenter.SyncedProfiles = new ObservableCollection<ProfileCollectionItem>(
				DashboardPresenter.SyncedProfiles.OrderBy(x => x.Name).ToList()
			);
			ToolsModel.PopulateTemplateProfiles();
			return true;
		}

		private string GetProfileNameFromCode(string lastProfile)
		{
			return AdditionalProfileList.Where(x => x.Code == lastProfile).Select(item => item.Name).First();
		}

		public void ProfileSelectionChanged()
		{
			OnChange(nameof(SyncButtonEnabled));
		}

		#endregion

		#region Tokens

		public bool TokensCardVisible => Xm8State.IsAvailable(AvailableEnum.Touchtone);

		public ICommand CopyTokensCommand { get; set; }

		public BatchObservableCollection<SortedTokenItem> TokenItemList => ToolsModel.TokenItemList;

		public BatchObservableCollection<SortedTokenItem> FilteredTokenItemList
		{
			get
			{
				// A null list means the search text changed. Create an empty list, start a
				// background filter that fills it, and return it at once. Later reads return the
				// same instance until the text changes again.
				if (_filteredTokensList == null)
				{
					_filteredTokensList = new BatchObservableCollection<SortedTokenItem>();
				} else return _filteredTokensList;
				
				Task.Run(() =>
				{
					// Take a snapshot of the text once, so the whole pass filters against one
					// value even if the user keeps typing.
					var searchSnapshot = TokensSearchText;
					var list = new BatchObservableCollection<SortedTokenItem>();
					if (string.IsNullOrEmpty(searchSnapshot))
					{
						list.AddRange(TokenItemList);
					}
					else
					{
						foreach (var item in TokenItemList)
						{
							// Stop early if the list was reset by a newer search while this pass
							// was still running.
							if (_filteredTokensList == null) return;
							// No part holds the fuzzy IsSimilarTo match; the token's text containing the search is taken instead.
							if (item.DisplayText?.IndexOf(searchSnapshot, StringComparison.OrdinalIgnoreCase) >= 0)
								list.Add(item);
						}
					}
					
					// The collection is bound to the UI, so its contents are replaced on the
					// dispatcher thread. Notifications are suppressed so the view refreshes once,
					// not once per item.
					Application.Current.Dispatcher.BeginInvoke((Action) (() =>
					{
						// A newer search may have nulled the field while this update was queued;
						// in that case its own pass will fill the new list.
						if (_filteredTokensList != null)
						{
							_filteredTokensList.SuppressNotifications();
							_filteredTokensList.Clear();
							_filteredTokensList.AddRange(list);
							_filteredTokensList.StopSuppressingNotifications();
						}
					}));
				});
				return _filteredTokensList;
			}
			set
			{
				_filteredTokensList = value;
				OnChange(nameof(FilteredTokenItemList));
			}
		}

		public string TokensSearchText
		{
			get => _tokensSearchText;
			set
			{
				if (_tokensSearchText != value)
				{
					_tokensSearchText = value;
					// Setting null makes the next getter read, triggered by the OnChange here,
					// start a fresh filter pass.
					FilteredTokenItemList = null;
					OnChange(nameof(TokensSearchText));
				}
			}
		}

		private void OnCopyTokensCommand(SortedTokenItem tokenItem)
		{
			if (tokenItem == null)
				return;

			DesktopAnalytics.LogFeatureUsed(
				DesktopNavigationPage.ControlCenterTools,
				AnalyticsString.ControlCenter.ToolsDescription.CreateCopyTokenDescription(tokenItem.TokenName));

			Clipboard.SetDataObject(tokenItem.Token);
			// Long labels are shortened for the snackbar. For example, a 50-character label shows
			// its first 45 characters followed by "...".
			string displayText =  tokenItem.DisplayText.Length > MaxCopiedToClipboardText ? $"{tokenItem.DisplayText.Substring(0, MaxCopiedToClipboardText)}..." : tokenItem.DisplayText;

			Application.Current.Dispatcher.BeginInvoke((Action)(() =>
			{
				ShowSnackbar(RS.COPIED_TO_CLIPBOARD(displayText));
			}));
		}

		#endregion

		#region Printing

		private ProjectSmartListDialogModel ProjectViewModel { get; }

		public BatchObservableCollection<TemplateItem> TemplateList => ToolsModel.TemplateList;

		public ObservableCollection<TemplateItem> SelectedTemplates { get; } = new ObservableCollection<TemplateItem>();

		public string EstimateSearchKey
		{
			get => ToolsModel.EstimateSearchKey;
			set
			{
				ToolsModel.EstimateSearchKey = value;
				OnChange(nameof(EstimateSearchKey));
			}
		}

		public Dictionary<string, string> PossibleSearchResults
		{
			get => ToolsModel.PossibleSearchResults;
			set
			{
				ToolsModel.PossibleSearchResults = value;
				OnChange(nameof(PossibleSearchResults));
			}
		}
		public ICommand ShowEstimatesCommand { get; set; }

		public Action<ProjectSmartListDialogPresenter> ShowEstimatesSmartListView { get; set; }

		#endregion

		public ObservableCollection<ProfileCollectionItem> Profiles => ToolsModel.Profiles;

		public ObservableCollection<KeyValuePair<Jalterel.Core.Project.CountryType, string>> Countries => ToolsModel.Countries;

		public ObservableCollection<Jalterel.Core.Project.Busi.StateInfo> States => ToolsModel.States;

		public KeyValuePair<Jalterel.Core.Project.CountryType, string> SelectedCountryRestriction
		{
			get => ToolsModel.SelectedCountryRestriction;
			set
			{
				ToolsModel.SelectedCountryRestriction = value;
				OnChange(nameof(SelectedCountryRestriction));
				// The state list depends on the chosen country, so bindings must refetch it.
				OnChange(nameof(States));
			}
		}

		public Jalterel.Core.Project.Busi.StateInfo SelectedStateRestriction
		{
			get => ToolsModel.SelectedStateRestriction;
			set
			{
				ToolsModel.SelectedStateRestriction = value;
				OnChange(nameof(SelectedStateRestriction));
			}
		}

		public ProfileCollectionItem SelectedProfileRestriction
		{
			get => ToolsModel.SelectedProfileRestriction;
			set
			{
				ToolsModel.SelectedProfileRestriction = value;
				OnChange(nameof(SelectedProfileRestriction));
			}
		}

		public bool RestrictToProfile
		{
			get => ToolsModel.RestrictToProfile;
			set =>  ToolsModel.RestrictToProfile = value;
		}

		public bool RestrictToLocation
		{
			get => ToolsModel.RestrictToLocation;
			set => ToolsModel.RestrictToLocation = value;
		}

		public ICommand ExportReports { get; set; }
		public ICommand ExportTemplates { get; set; }

		public ICommand DeleteTemplateCommand { get; set; }

		public ICommand DeleteTemplatesCommand { get; set; }

		public bool IsImportingTemplates
		{
			get => _isImportingTemplates;
			set
			{
				_isImportingTemplates = value;
				OnChange(nameof(IsImportingTemplates));
			}
		}

		public override void Refresh()
		{
			base.Refresh();
			ToolsModel.Refresh();
			ProjectViewModel.DataHandler.GetPagedData(ProjectViewModel.DataHandler.GetPagedQueryParams());
			// An empty property name tells WPF bindings that every property changed.
			OnChange(string.Empty);
		}

		public void SaveTemplates([NotNull]List<FileInfo> files)
		{
			DesktopAnalytics.LogFeatureUsed(
				DesktopNavigationPage.ControlCenterTools,
				AnalyticsString.ControlCenter.ToolsDescription.TemplateDocumentsImport);

			int filesHandled = 0;
			List<FileInfo> templateFiles = null;
			// The location restriction is the country value followed by the state abbreviation,
			// and it is empty when there is no restriction or no state is chosen.
			var state = !RestrictToLocation || SelectedStateRestriction == null ? string.Empty : SelectedCountryRestriction.Value + SelectedStateRestriction.Abbreviation;
			// "--" marks a template that is not tied to any profile.
			var profile = !RestrictToProfile || SelectedProfileRestriction == null ? "--" : SelectedProfileRestriction.Code; // "--" is for internal templates

			IsImportingTemplates = true;
			//This is for lots of files that do not need to be done at once so we can task
			Task.Run(() =>
			{
				// Only the Word, Excel and PDF extensions in OfficeTemplatesViewModel.TemplateExtensions
				// are passed on, compared case-insensitively; other files are ignored.
				ToolsModel.OfficeTemplate.SaveTemplatesAsync(
					false, profile, state,
					templateFiles = files.Where(i =>
						OfficeTemplatesViewModel.TemplateExtensions.Contains(i.Extension.ToLowerInvariant())).ToList(),
					(saved, item) =>
					{
						filesHandled++;
						// The template list is rebuilt once, after the callback count reaches the
						// number of files given.
						if (filesHandled == templateFiles.Count)
							ToolsModel.PrepareTemplateList();
						IsImportingTemplates = false;
					});
				// With no file of those types no callback runs, so the import ends here.
				if (templateFiles.Count == 0)
					IsImportingTemplates = false;
			});
		}

		private void OnDuplicateFound(bool isPerfectMatch, TemplateItem item, Action<bool> onQuestionAnswered)
		{
			// An exact match may be replaced if the user agrees. Any other clash is reported and
			// the file is not saved.
			if (isPerfectMatch)
			{
				MessageBoxInfo boxinfo = new MessageBoxInfo
				{
					ClosedEvent = (result, model) => { onQuestionAnswered(result == Result.Yes); }
				};
				ShowMessageBox(MessageType.YesNo, Ixrerio.Data.Res.RS.REPLACE_EXISTING_TEMPLATE_DOC_QUESTION(item.Code), boxinfo);
			}
			else
			{
				ShowMessageBox(MessageType.Info, Ixrerio.Data.Res.RS.IXRERIO_ALREADY_EXISTS(Ixrerio.Data.Res.RS.SMOBJ_TYPE_TEMPLATE_DOC, item.Code));
				// Answer at once with "no" so the save can move past this file.
				onQuestionAnswered(false);
			}
		}

		private void OnExportReports(Stream stream)
		{
			// Exporting reports needs a resolvable estimate selection; without one nothing is
			// exported or logged.
			if (!ToolsModel.TryGetProfileCodeAndName(EstimateSearchKey, out var profileCode, out var profileName, out var xactNetProfileId)) return;
			DesktopAnalytics.LogFeatureUsed(
				DesktopNavigationPage.ControlCenterTools,
				AnalyticsString.ControlCenter.ToolsDescription.TemplateDocumentsExportReport);
			// Handle the Export
			ToolsModel.OfficeTemplate.GetReplacedTemplatesZipAndSaveAsync(profileName, profileCode, SelectedTemplates, stream, OnExportContinued);
		}

		private void OnExportTemplates(Stream stream)
		{
			DesktopAnalytics.LogFeatureUsed(
				DesktopNavigationPage.ControlCenterTools,
				AnalyticsString.ControlCenter.ToolsDescription.TemplateDocumentsExport);
			ToolsModel.OfficeTemplate.GetTempatesZipAndSaveAsync(SelectedTemplates, stream, OnExportContinued);
		}

		/// <summary>
		/// Only a failure is reported; a successful save shows no message.
		/// </summary>
		private void OnExportContinued(bool saved)
		{
			if (!saved)
				ShowSnackbar(Core.Data.Res.RS.FAILED_TO_SAVE);
		}

		private void OnDeleteTemplateCommand(TemplateItem itemToDelete)
		{
			OnDeleteTemplatesCommand(new List<TemplateItem> { itemToDelete });
		}

		private void OnDeleteTemplatesCommand(List<TemplateItem> itemsToDelete)
		{
			// The singular or plural prompt is picked by how many items are being deleted.
			string message = itemsToDelete.Count == 1 ? Core.Data.Res.RS.ARE_YOU_SURE_YOU_WANT_TO_DELETE_THE_SELECTED_ITEM : Core.Data.Res.RS.ARE_YOU_SURE_YOU_WANT_TO_DELETE_THE_SELECTED_ITEMS;
			MessageBoxInfo boxinfo = new MessageBoxInfo
			{
				ClosedEvent = (result, model) =>
				{
					if (result == Result.Yes)
					{
						Task.Run(() =>
						{
							// Notifications stay suppressed while deleted items are removed, and
							// resume on the UI thread once in a single refresh.
							TemplateList.SuppressNotifications();
							ToolsModel.OfficeTemplate.DeleteAsync(itemsToDelete, (deletedItems) =>
							{
								foreach (var deletedItem in deletedItems)
								{
									TemplateList.Remove(deletedItem);
								}

								Application.Current.Dispatcher.BeginInvoke((Action)(() =>
								{
									TemplateList.StopSuppressingNotifications();

								}));
							});
						});
					}
				}
			};
			ShowMessageBox(MessageType.YesNo, message, boxinfo,
				MessageBoxAutoId.ControlCenter_ToolsView_DeleteTemplatesConfirmation);
		}

		private void OnShowEstimatesCommand()
		{
			// The view shows the dialog; the selection is read after it returns. Only the first
			// selected row is used.
			if (ShowEstimatesSmartListView != null)
			{
				ShowEstimatesSmartListView(_smartListPresenter);
				var selectedRows = _smartListPresenter.GetSelectedProjects();
				if (_smartListPresenter.DialogResult == Core.MP.Model.Result.OK && selectedRows.Count > 0)
				{
					var estimate = selectedRows[0] as ProjectSLRow;
					var uniqueKey = ToolsModel.GetUniqueKey(estimate);
					// An estimate not already offered is added so the picker can show it as
					// selected; rows without a name are not added.
					if (!PossibleSearchResults.ContainsKey(uniqueKey))
					{
						if (!string.IsNullOrEmpty(estimate?.Name))
						{
							PossibleSearchResults.Add(uniqueKey, estimate.Name);
							OnChange(nameof(PossibleSearchResults));
						}
					}
					EstimateSearchKey = uniqueKey;
				}
			}
		}

		#region External Links

		public string ExternalLinksIcon => "Mopen_in_new";

		public System.Windows.Input.ICommand OpenPriceListEditorCommand => new RelayCommand(OpenPriceListEditor);

		private void OpenPriceListEditor()
		{
			var url = Urls.GetUrl(Xm8State, UrlEnum.JalterelWebPriceListEditor);
			// The editor opens only when a URL is available for this state; otherwise nothing
			// happens and nothing is logged.
			if(url != null)
			{
				DesktopAnalytics.LogFeatureUsed(
					DesktopNavigationPage.ControlCenterTools,
					AnalyticsString.ControlCenter.ToolsDescription.PriceListEditor);
				System.Diagnostics.Process.Start(url);
			}
		}
		#endregion external links
	}
}
