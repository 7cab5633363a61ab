/*
 * Runs a report-management screen. It builds a navigation menu of report and form pages from
 * availability checks and per-user flag bitmasks, creates and caches one presenter per page, and
 * forwards toolbar commands (view, print, export, upload, select all) to whichever presenter is
 * current. A menu rebuild refills NavigationMenuBarPresenter.Items, records the page order in
 * _reportPageTypes and the item for each page in _menuBarItems, and then SetupNavigationTree
 * flattens the items into ReportItems for display. A selection goes through
 * NavigationMenuBarPresenter_SelectedItemChanged and FinishNavigationMenuSelectionItemChanged,
 * which stages _newPageType before assigning CurrentPresenter, because that setter copies the
 * staged type into _currentPageType. It also attaches dropped files to the estimate and, when the
 * state changes, collects opening and closing statements from two asynchronous callbacks before
 * asking the user whether to apply them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Threading;
using Core.Busi;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys;
using Sketch.Interface;
using Ixrerio.Busi.EDPL;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.MP.ClaimManager.Presenter;
using PrmFlag = Ixrerio.Data.ProjDoc.PrmFlag;
using Res = Ixrerio.Data.Res.RS;
using Ixrerio.Busi.EstimateData;

namespace Ixrerio.MP.EWD.Presenter
{
	public partial class ReportManagementPresenter : Presenter<Model.ReportManagementModel>
	{
		/// <summary>
		/// The order of the steps matters. The commands exist before anything can raise them.
		/// SetUpNavigationMenuBarPresenter fills _reportPageTypes and _menuBarItems, which
		/// SetupNavigationTree then reads to build ReportItems. LossRecap is the starting page
		/// type, but the menu code never registers LossRecap in _reportPageTypes, so IndexOf
		/// returns -1 and the Back and Next handlers return early until another page is selected.
		/// </summary>
		public ReportManagementPresenter(Model.ReportManagementModel model)
			: base(model)
		{
			this.ViewButtonCommand = new RelayCommand(OnViewButtonCommandExecuted);
			this.PrintButtonCommand = new RelayCommand(OnPrintButtonCommandExecuted);
			this.ExportButtonCommand = new RelayCommand(OnExportButtonCommandExecuted);
			this.ExportEmailButtonCommand = new RelayCommand(OnExportEmailButtonCommandExecuted);
			this.UploadButtonCommand = new RelayCommand(OnUploadButtonCommandExecuted);
			this.BackButtonCommand = new RelayCommand(OnBackButtonCommandExecuted);
			this.NextButtonCommand = new RelayCommand(OnNextButtonCommandExecuted);
			this.AddDocumentsCommand = new RelayCommand(OnAddDocumentsCommandExecuted);
			this.IsFormCompleteLinkCommand = new RelayCommand(OnIsFormCompleteClick);
			this.SelectAllCommand = new RelayCommand(OnSelectAllCommandExecuted);
			this.UnselectAllCommand = new RelayCommand(OnUnselectAllCommandExecuted);

			this.SetUpNavigationMenuBarPresenter();
			this._currentPageType = ClaimManagerType.LossRecap;
			SetupNavigationTree();
			this.RefreshIsFormCompleteLinkVisibility();
		}

		/// <summary>
		/// Property names passed to OnChange where the string overload is used instead of the
		/// expression overload.
		/// </summary>
		private const string PROPERTY_NAME_CURRENT_PRESENTER = "CurrentPresenter";
		private const string PROPERTY_NAME_REPORT_ITEMS = "ReportItems";

		/// <summary>
		/// Maps a boxed page-type enum value to the menu item created for it. Boxed enums compare
		/// by both type and value, so AdminFlag.ALE and GaltavexReportFlag.ALE are separate keys
		/// even if their numbers match.
		/// </summary>
		private readonly IDictionary<object, INavigationMenuBarItem> _menuBarItems = new Dictionary<object, INavigationMenuBarItem>();
		/// <summary>
		/// Page types in the order they were registered, with no duplicates. The Back and Next
		/// handlers walk this list, and UpdateNavigationButtonCommands enables them from a page's
		/// index in it.
		/// </summary>
		private readonly IList<object> _reportPageTypes = new List<object>();
		/// <summary>
		/// One presenter per cache key, created the first time its page is selected and kept until
		/// this presenter goes away. Several menu entries can share a key, such as the three
		/// narrative entries that all use AdminFlag.Narrative.
		/// </summary>
		private readonly IDictionary<object, object> _cachedPresenters = new Dictionary<object, object>();

		/// <summary>
		/// The flattened menu that the view shows. SetupNavigationTree replaces it wholesale on
		/// every rebuild.
		/// </summary>
		private ObservableCollection<INavigationMenuBarItem> _reportItems = new ObservableCollection<INavigationMenuBarItem>();

		#region Events

		/// <summary>
		/// Event for anything that wants to update the IClaimManagerPresenter that is displayed in their view.
		/// </summary>
		public event Action<IClaimManagerPresenter> CurrentPresenterChanged;

		/// <summary>
		/// _newPageType is the page type staged by a selection. UpdateNavigationButtonCommands
		/// copies it into _currentPageType, which Back and Next use as their starting point.
		/// </summary>
		IClaimManagerPresenter _currentPresenter;
		object _newPageType;
		object _currentPageType;

		/// <summary>
		/// Event that is fired when the user clicks a button/link that should trigger an "Add Document" action. This displays the appropriate control in the main UI (MainWindow) that allows the user to add documents to the merge list.
		/// </summary>
		public event Action<Ixrerio.MP.ClaimManager.Presenter.AddMergeDocumentsPresenter, Action> ShowAddMergeDocuments;

		/// <summary>
		/// Receives message text from DoDrop: either the list of rejected file extensions or the
		/// message of the exception that stopped the drop.
		/// </summary>
		public event Action<string> ShowFileTypeError;

		/// <summary>
		/// Raised by OnIsFormCompleteClick with the flood report flag of the current page, false,
		/// and no callback.
		/// </summary>
		public event Action<InspSettingsEnum, bool, Action> ShowInspection;

		/// <summary>
		/// Relays the ChangeMergeHidden event of the cached ProofOfLossPresenter through
		/// OnChangeMergeHidden.
		/// </summary>
		public event Action<bool> ChangeMergeHidden;

		private bool _addMergeOpen;

		#endregion Events

		#region Properties

		/// <summary>
		/// Must be assigned before DoDrop runs, because DoDrop queues every UI update through it.
		/// </summary>
		public Dispatcher Dispatcher { get; set; }

		/// <summary>
		/// Called through RunUpdateResetPaymentsBackstageItem when the GeneralLossReportPresenter
		/// invokes its callback.
		/// </summary>
		public Action UpdateResetPaymentsBackstageItem;

		private bool _attaching;

		/// <summary>
		/// Set to true while DoDrop reads and attaches files, and back to false on both the success
		/// path and the exception path.
		/// </summary>
		public bool Attaching
		{
			get { return this._attaching; }
			set
			{
				this._attaching = value;
				this.OnChange(() => Attaching);
			}
		}

		/// <summary>
		/// The setter is private and raises a change notification, because SetupNavigationTree
		/// swaps in a new collection rather than clearing the old one, and bindings must pick up
		/// the new instance.
		/// </summary>
		public ObservableCollection<INavigationMenuBarItem> ReportItems
		{
			get { return this._reportItems; }
			private set
			{
				this._reportItems = value;
				this.OnChange(PROPERTY_NAME_REPORT_ITEMS);
			}
		}

		public NavigationMenuBarPresenter NavigationMenuBarPresenter { get; private set; }

		/// <summary>
		/// Kept so CleanUpPresenter can detach the handlers that the create lambdas in
		/// GetClaimReportsPresenter, GetGaltavexFormsPresenter, GetGaltavexReportsPresenter and
		/// GetFloodFormsPresenter attached.
		/// </summary>
		ClaimReportsPresenter ClaimReportsPresenter { get; set; }

		GaltavexFormsPresenter GaltavexFormsPresenter { get; set; }

		GaltavexReportsPresenter GaltavexReportsPresenter { get; set; }

		FloodFormsAdminPresenter FloodFormsAdminPresenter { get; set; }

		/// <summary>
		/// On a real change, the setter first saves the outgoing presenter's merge-document list,
		/// then swaps, notifies, and recomputes Back and Next. The event at the end fires even when
		/// the value is unchanged, so assigning the same presenter still refreshes listeners and
		/// the form-complete link.
		/// </summary>
		public IClaimManagerPresenter CurrentPresenter
		{
			get { return this._currentPresenter; }
			set
			{
				if (this._currentPresenter != value)
				{
					if (this._currentPresenter != null)
						this._currentPresenter.SaveMergeDocsList();
					this._currentPresenter = value;
					this.OnChange(PROPERTY_NAME_CURRENT_PRESENTER);
					this.UpdateNavigationButtonCommands();
				}
				this.OnCurrentPresenterChanged(value);
			}
		}

		/// <summary>
		/// Applied to each newly selected presenter in FinishNavigationMenuSelectionItemChanged,
		/// and pushed to all existing presenters by SetReadOnly.
		/// </summary>
		bool IsReadOnly { get; set; }

		/// <summary>
		/// Backed by the model rather than a field, so the model keeps the value across presenter
		/// instances.
		/// </summary>
		public bool IsFormCompleteLinkVisible
		{
			get { return this._model.IsFormCompleteLinkVisible; }
			set
			{
				this._model.IsFormCompleteLinkVisible = value;
				this.OnChange(() => IsFormCompleteLinkVisible);
			}
		}

		/// <summary>
		/// While InitialLRPinned holds a value, every assignment is followed by a one-shot timer
		/// tick that restores that initial value and then clears InitialLRPinned. Example:
		/// InitialLRPinned = true and the view writes false; false is stored and notified at once,
		/// and about a millisecond later the tick sets it back to true. Later writes stick.
		/// </summary>
		public bool LossRecapPinned
		{
			get { return this._model.LossRecapPinned; }
			set
			{
				this._model.LossRecapPinned = value;
				this.OnChange(() => LossRecapPinned);
				if (this.InitialLRPinned != null)
				{
					// Send priority and a 1 ms interval make the restore run almost immediately
					// after the current dispatcher work.
					DispatcherTimer timer = new DispatcherTimer(DispatcherPriority.Send) { Interval = new TimeSpan(0, 0, 0, 0, 1) };
					// Captured now because the tick clears InitialLRPinned before it writes the
					// value back.
					var val = InitialLRPinned.Value;
					EventHandler tick = null;
					tick = delegate
					{
						// Unsubscribing and stopping inside the handler keeps the restore to a
						// single run.
						timer.Tick -= tick;
						this.InitialLRPinned = null;
						this._model.LossRecapPinned = val;
						this.OnChange(() => LossRecapPinned);
						timer.Stop();
						timer = null;
					};
					timer.Tick += tick;
					timer.Start();
				}
			}
		}

		/// <summary>
		/// A pinned state to force back once after the next LossRecapPinned assignment, or null for
		/// no override.
		/// </summary>
		public bool? InitialLRPinned { get; set; }

		/// <summary>
		/// Created on first access and kept outside _cachedPresenters. That is why SetReadOnly,
		/// CleanUpPresenter and OnLeavingLossRecap handle it separately, through the field, so they
		/// do not create it.
		/// </summary>
		[NotNull]
		public LossRecapPresenter LossRecapPresenter
		{
			get
			{
				if (this._lossRecapPresenter == null)
				{
					var model = new LossRecapModel(this._model.EstData, showErrors: true);
					this._lossRecapPresenter = new LossRecapPresenter(model);

					// When loss-recap values change, LossRecapValuesChanged refreshes the cached
					// report presenters that use them. AttachHandlers passes callbacks that set
					// the busy state of the current page and add a valuation PDF to the final
					// report's merge list.
					this._lossRecapPresenter.OnValuesChanged += new Action(LossRecapValuesChanged);
					this._lossRecapPresenter.AttachHandlers(new Action<bool>(SetBusy), new Action<MergeDocumentItem>(AddValuationPdfToFinalReportMergeList));
				}

				return this._lossRecapPresenter;
			}
		}

		/// <summary>
		/// Null until LossRecapPresenter is first read, and null again after CleanUpPresenter, so
		/// the next read builds a new one.
		/// </summary>
		[CanBeNull]
		LossRecapPresenter _lossRecapPresenter;

		/// <summary>
		/// Section headings come from the resource class, so they follow the current UI language.
		/// </summary>
		public string LossRecapHeader { get { return Res.LOSS_RECAP; } }

		public string ReportsHeader { get { return Res.REPORTS; } }

		public string MergeDocsHeader { get { return Res.MERGE_DOCUMENTS; } }

		#endregion Properties

		#region Commands

		/// <summary>
		/// Each command is bound in the constructor to the handler of the same name below.
		/// </summary>
		public RelayCommand ViewButtonCommand { get; private set; }
		public RelayCommand PrintButtonCommand { get; private set; }
		public RelayCommand ExportButtonCommand { get; private set; }
		public RelayCommand ExportEmailButtonCommand { get; private set; }
		public RelayCommand IsFormCompleteLinkCommand { get; private set; }

		public RelayCommand UploadButtonCommand { get; private set; }

		public RelayCommand BackButtonCommand { get; private set; }
		public RelayCommand NextButtonCommand { get; private set; }
		public RelayCommand AddDocumentsCommand { get; private set; }
		public RelayCommand SelectAllCommand { get; private set; }
		public RelayCommand UnselectAllCommand { get; private set; }

		/// <summary>
		/// Notifies listeners through SysAction.RunAction and then re-evaluates the form-complete
		/// link for the new page.
		/// </summary>
		void OnCurrentPresenterChanged(IClaimManagerPresenter presenter)
		{
			SysAction.RunAction(this.CurrentPresenterChanged, presenter);
			RefreshIsFormCompleteLinkVisibility();
		}

		/// <summary>
		/// View is skipped when no page presenter is current, such as on pages that map to no
		/// presenter.
		/// </summary>
		void OnViewButtonCommandExecuted()
		{
			if (this.CurrentPresenter != null)
				this.CurrentPresenter.ViewReport();
		}

		/// <summary>
		/// Print, export, e-mail export and upload each forward to the current page's presenter,
		/// which produces the report itself.
		/// </summary>
		void OnPrintButtonCommandExecuted()
		{
			this.CurrentPresenter.PrintReport();
		}

		void OnExportButtonCommandExecuted()
		{
			this.CurrentPresenter.ExportReport();
		}

		void OnExportEmailButtonCommandExecuted()
		{
			this.CurrentPresenter.ExportEmailReport();
		}

		void OnUploadButtonCommandExecuted()
		{
			this.CurrentPresenter.UploadReport();
		}

		/// <summary>
		/// Opens the add-documents dialog over the current report's merge list; the documents the user adds are
		/// appended to that list. (This presenter's two command handlers were in no file; written from the commands,
		/// the ShowAddMergeDocuments event and the AddMergeDocuments presenter they drive.)
		/// </summary>
		void OnAddDocumentsCommandExecuted()
		{
			// The list is captured once, so documents chosen in the dialog go into the list of the
			// page that was current when the dialog opened, even if the page changes before they
			// are added.
			var documents = this.CurrentPresenter.Documents;
			// The third argument is true only when the current page is the preliminary flood
			// report.
			var model = new Ixrerio.MP.ClaimManager.Model.AddMergeDocumentsModel(this._model.EstData, documents, this.CurrentPresenter is PreliminaryReportPresenter);
			var presenter = new Ixrerio.MP.ClaimManager.Presenter.AddMergeDocumentsPresenter(model)
			{
				AddDocuments = items =>
				{
					foreach (var item in items)
						documents.Add(item);
				}
			};
			// The event is copied to a local before the null check, so it cannot become null
			// between the check and the call.
			var show = this.ShowAddMergeDocuments;
			if (show != null)
				show(presenter, null);
		}

		/// <summary>
		/// Combines an inspection flag for each report document marked for merge, by its document
		/// name. Example: merged PRELIMINARY_REPORT and FEMA_PROOF_OF_LOSS entries give
		/// RunOnFemaPreliminary | RunOnFemaProofOfLoss. Any other name adds nothing, and an empty
		/// list gives None.
		/// </summary>
		InspSettingsEnum GetReportsToValidate()
		{
			InspSettingsEnum reports = InspSettingsEnum.None;
			foreach (var mergeDocument in this.CurrentPresenter.Documents.Where(item => item.DocumentType == MergeDocumentItem.DocType.Report && item.Merge))
			{
				if (mergeDocument.DocName == "PRELIMINARY_REPORT")
				{
					reports |= InspSettingsEnum.RunOnFemaPreliminary;
				}
				else if (mergeDocument.DocName == "FINAL_REPORT")
				{
					reports |= InspSettingsEnum.RunOnFemaFinal;
				}
				else if (mergeDocument.DocName == "FEMA_PROOF_OF_LOSS")
				{
					reports |= InspSettingsEnum.RunOnFemaProofOfLoss;
				}
				else if (mergeDocument.DocName == "ADVANCE_PAYMENT_REQUEST")
				{
					reports |= InspSettingsEnum.RunOnFemaAdvancePayment;
				}
			}
			return reports;
		}

		/// <summary>
		/// Steps backward through _reportPageTypes from the current page to the nearest page that
		/// has a menu item, and selects it. Example: with pages [ClaimReports, ALE, Billing] and
		/// Billing current (index 2), the loop checks index 1 and selects the ALE item.
		/// </summary>
		void OnBackButtonCommandExecuted()
		{
			if (_currentPageType == null)
				return;

			var indexOfCurrentPage = this._reportPageTypes.IndexOf(this._currentPageType);
			// Index 0 has nothing before it, and -1 means the current page type was never
			// registered.
			if (indexOfCurrentPage <= 0)
				return;
			INavigationMenuBarItem prevItem = null;
			bool gotItem = false;
			do
			{
				indexOfCurrentPage--;
				var prevPage = this._reportPageTypes[indexOfCurrentPage];
				if (prevPage != null)
				{
					prevItem = this._menuBarItems[prevPage];
					if (prevItem != null)
					{
						gotItem = true;
						break;
					}
				}
			}
			while (indexOfCurrentPage > 0);
			if (gotItem == false)
				return;
			// Menu items are created with OnSelectedItemChanged set to
			// NavigationMenuBarPresenter_SelectedItemChanged, and that handler is what swaps the
			// presenter. So marking the item selected is how navigation happens.
			prevItem.IsSelected = true;
		}

		/// <summary>
		/// Mirrors the Back handler in the forward direction over _reportPageTypes, selecting the
		/// nearest later page that has a menu item.
		/// </summary>
		void OnNextButtonCommandExecuted()
		{
			if (_currentPageType == null)
				return;
			var maxIndex = this._reportPageTypes.Count;

			var indexOfCurrentPage = this._reportPageTypes.IndexOf(this._currentPageType);
			if (indexOfCurrentPage < 0 || indexOfCurrentPage >= maxIndex)
				return;
			INavigationMenuBarItem nextItem = null;
			bool gotItem = false;
			do
			{
				indexOfCurrentPage++;
				var nextPage = this._reportPageTypes[indexOfCurrentPage];
				if (nextPage != null)
				{
					nextItem = this._menuBarItems[nextPage];
					if (nextItem != null)
					{
						gotItem = true;
						break;
					}
				}
			}
			while (indexOfCurrentPage < maxIndex - 1);
			if (gotItem == false)
				return;
			nextItem.IsSelected = true;
		}

		/// <summary>
		/// Maps the current presenter's type to a flood inspection flag. eFormsReport serves as the
		/// value meaning "none of the four flood reports", and in that case the handler returns
		/// without raising anything. Example: a FinalReportPresenter raises
		/// ShowInspection(RunOnFemaFinal, false, null).
		/// </summary>
		void OnIsFormCompleteClick()
		{
			InspSettingsEnum reportType = InspSettingsEnum.eFormsReport;

			if (this.CurrentPresenter is FinalReportPresenter)
			{
				reportType = InspSettingsEnum.RunOnFemaFinal;
			}
			else if (this.CurrentPresenter is PreliminaryReportPresenter)
			{
				reportType = InspSettingsEnum.RunOnFemaPreliminary;
			}
			else if (this.CurrentPresenter is ProofOfLossPresenter)
			{
				reportType = InspSettingsEnum.RunOnFemaProofOfLoss;
			}
			else if (this.CurrentPresenter is AdvancePaymentRequestPresenter)
			{
				reportType = InspSettingsEnum.RunOnFemaAdvancePayment;
			}
			if (reportType == InspSettingsEnum.eFormsReport)
				return;

			var onShowInsp = this.ShowInspection;
			if (onShowInsp != null)
				onShowInsp(reportType, false, null);
		}

		/// <summary>
		/// SelectAll(true) marks every entry in the current page's merge list; the unselect handler
		/// below passes false.
		/// </summary>
		void OnSelectAllCommandExecuted()
		{
			this.CurrentPresenter.SelectAll(true);
		}

		void OnUnselectAllCommandExecuted()
		{
			this.CurrentPresenter.SelectAll(false);
		}

		/// <summary>
		/// Reads each file fully into memory and adds it to a new, temporary AttachedDocuments
		/// collection. The id and path that Add returns are discarded here; DoDrop gets the real
		/// ones when it adds each accepted file to the estimate.
		/// </summary>
		AttachedDocuments AddFilesToAttachedDocs(IEnumerable<string> fileInfo)
		{
			AttachedDocuments docs = new AttachedDocuments();
			int imageID;
			string defaultImgPath;
			foreach (var file in fileInfo)
			{
				docs.Add(SysFile.ReadAllBytes(file), Path.GetFileName(file), out imageID, out defaultImgPath);
			}
			return docs;
		}

		/// <summary>
		/// Loads the dropped files, rejects those whose extension is not in
		/// AddMergeDocumentsModel.ALLOWED_EXTENSIONS, adds the rest to the estimate's AttachedDocs,
		/// and hands the resulting PHOTOGRAPHS merge items to the current page. The UI calls go
		/// through Dispatcher.BeginInvoke at Send priority. Any exception clears Attaching and its
		/// message is shown through ShowFileTypeError.
		/// </summary>
		public void DoDrop(string[] files)
		{
			try
			{
				this.Attaching = true;

				AttachedDocuments docs = AddFilesToAttachedDocs(files);

				var isUnsupportedExtension = false;
				var unsupportedExtensionsFound = new List<string>();

				var mergeDocList = new List<Ixrerio.MP.ClaimManager.Presenter.MergeDocumentItem>();
				AttachedDocument doc;
				if (docs.GetFirst(out doc))
				{
					do
					{
						// Path.GetExtension keeps the leading dot, for example ".PDF" from
						// "report.PDF". The allowed-list check ignores case.
						string ext = Path.GetExtension(doc.Filename);
						if (!Ixrerio.MP.ClaimManager.Model.AddMergeDocumentsModel.ALLOWED_EXTENSIONS.Contains(ext, StringComparer.OrdinalIgnoreCase))
						{
							isUnsupportedExtension = true;
							docs.Remove(doc);
							// Rejected extensions are de-duplicated with the default
							// case-sensitive string comparison, so the error lists each distinct
							// spelling once.
							if (!unsupportedExtensionsFound.Contains(ext))
								unsupportedExtensionsFound.Add(ext);

							continue;
						}

						int imageID;
						string imagePath;
						// Only attachments that the estimate's AttachedDocs accepts become merge
						// items. The image id becomes the item key as an invariant-culture string,
						// for example 42 gives "42".
						if (this._model.EstData.AttachedDocs.Add(doc.Attachment, doc.Filename, out imageID, out imagePath))
						{
							mergeDocList.Add(new MergeDocumentItem(imagePath, imageID.ToString(CultureInfo.InvariantCulture), MergeDocumentItem.DocType.PHOTOGRAPHS));
						}
					}
					while (docs.GetNext(doc, out doc));
				}
				// Queued even when mergeDocList is empty. The current presenter is read when the
				// queued action runs, not when it is queued.
				this.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() => this.CurrentPresenter.AddDroppedItems(mergeDocList)));

				this.Attaching = false;

				if (isUnsupportedExtension)
				{
					// Example: rejected ".exe" and ".bat" give the resource text followed by ":
					// .EXE .BAT ", including the trailing space from GetUnsupportedExtensionArray.
					var ToolTipText = Res.UNSUPPORTED_FILE_FORMAT + @": " + GetUnsupportedExtensionArray(unsupportedExtensionsFound);
					this.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() => ShowFileTypeError(ToolTipText)));
				}
			}
			catch (Exception e)
			{
				this.Attaching = false;
				this.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() => ShowFileTypeError(e.Message)));
			}			
		}

		/// <summary>
		/// Upper-cases each extension and appends it followed by one space. An empty input returns
		/// an empty string.
		/// </summary>
		static string GetUnsupportedExtensionArray(IEnumerable<string> unsupportedExtensions)
		{
			return unsupportedExtensions.Aggregate("", (current, ext) => current + (ext.ToUpper() + " "));
		}

		#endregion Commands

		#region Public Methods

		/// <summary>
		/// Selects the first child of the first top-level menu item, and returns quietly if either
		/// level is missing or empty. With the Claim Reports node present, this is the first
		/// section header or page registered under it.
		/// </summary>
		public override void Initialized()
		{
			if (this.NavigationMenuBarPresenter.Items == null || this.NavigationMenuBarPresenter.Items.Count == 0)
				return;

			// Set initial selected Item to the first child node
			var selectedTreeItem = NavigationMenuBarPresenter.Items[0];
			if (selectedTreeItem.Items == null)
				return;
			var selectedChildItems = selectedTreeItem.Items;
			if (selectedChildItems.Count == 0)
				return;

			NavigationMenuBarPresenter.SelectedItem = selectedChildItems[0];
		}

		/// <summary>
		/// Detaches every handler this presenter attached to child presenters, so those children no
		/// longer call back into it. Each detach is guarded by a null or cache check because a
		/// child exists only if its page was visited.
		/// </summary>
		public void CleanUpPresenter()
		{
			/* Remove event handlers */
			if (NavigationMenuBarPresenter != null)
			{
				this.NavigationMenuBarPresenter.ItemClicked -= this.NavigationMenuBarPresenter_ItemClicked;
				this.NavigationMenuBarPresenter.SelectedItemChanged -= this.NavigationMenuBarPresenter_SelectedItemChanged;
			}

			if (ClaimReportsPresenter != null)
				ClaimReportsPresenter.EventPropertyChanged -= RepopuplateClaimReportsMenuItems;

			if (GaltavexFormsPresenter != null)
				GaltavexFormsPresenter.EventPropertyChanged -= RepopulateGaltavexFormsMenuItems;

			if (GaltavexReportsPresenter != null)
				GaltavexReportsPresenter.EventPropertyChanged -= RepopulateGaltavexReportsMenuItems;

			if (FloodFormsAdminPresenter != null)
			{
				FloodFormsAdminPresenter.FloodFormCheckboxChanged -= RepopuplateClaimReportsMenuItems;
				FloodFormsAdminPresenter.FloodFormsAdminChanged -= TheEstimateHasChanged;
			}
			// The loss-recap presenter cleans up first, then its handlers are removed and the
			// field is cleared, so a later read of LossRecapPresenter would build a fresh one.
			if (_lossRecapPresenter != null)
			{
				this._lossRecapPresenter.CleanUpPresenter();
				this._lossRecapPresenter.OnValuesChanged -= new Action(LossRecapValuesChanged);
				this._lossRecapPresenter.AddPdfToFinalReportMergeList -= new Action<MergeDocumentItem>(AddValuationPdfToFinalReportMergeList);
				_lossRecapPresenter = null;
			}

			object cachedPresenter;
			// ProofOfLossPresenter is always cached under AdminFlag.ProofOfLoss, whichever of its
			// three menu entries created it.
			if (this._cachedPresenters.TryGetValue(AdminFlag.ProofOfLoss, out cachedPresenter))
			{
				var adminConverter = cachedPresenter as ProofOfLossPresenter;
				if (adminConverter != null)
					adminConverter.ChangeMergeHidden -= OnChangeMergeHidden;
			}
		}

		#endregion Public Methods

		#region Private methods

		/// <summary>
		/// Creates the menu presenter, subscribes to its click and selection events, and fills it.
		/// It must run before SetupNavigationTree, which reads the filled items.
		/// </summary>
		void SetUpNavigationMenuBarPresenter()
		{
			var model = new NavigationMenuBarModel();
			this.NavigationMenuBarPresenter = new NavigationMenuBarPresenter(model);
			this.NavigationMenuBarPresenter.ItemClicked += this.NavigationMenuBarPresenter_ItemClicked;
			this.NavigationMenuBarPresenter.SelectedItemChanged += this.NavigationMenuBarPresenter_SelectedItemChanged;

			this.PopulateTopLevelMenuItems();
		}

		/// <summary>
		/// The link shows only on a FEMA flood estimate while the current page is the final,
		/// preliminary, proof-of-loss or advance-payment report. In every other case it is hidden.
		/// </summary>
		void RefreshIsFormCompleteLinkVisibility()
		{
			if (_model.EstData.Info.IsFemaFlood)
			{
				if (this.CurrentPresenter is FinalReportPresenter ||
				    this.CurrentPresenter is PreliminaryReportPresenter ||
				    this.CurrentPresenter is ProofOfLossPresenter ||
				    this.CurrentPresenter is AdvancePaymentRequestPresenter)
				{
					IsFormCompleteLinkVisible = true;
					return;
				}
			}
			IsFormCompleteLinkVisible = false;
		}

		/// <summary>
		/// Transfers the items of the NavigationMenuBarPresenter to <code>ReportItems</code> so they may be displayed in the NavigationMenu.
		/// </summary>
		void SetupNavigationTree()
		{
			// A new collection on every call, so earlier items do not carry over into a rebuild.
			ReportItems = new ObservableCollection<INavigationMenuBarItem>();
			var menuBarItems = this.NavigationMenuBarPresenter.Items;
			foreach (var topLevelMenuItem in menuBarItems)
			{
				// Flattens the menu into ReportItems. A top-level page with no children goes in
				// directly. A section header (Claim Reports, Flood Forms, Galtavex Reports or
				// Galtavex Forms) is added, and the siblings right after it whose item type
				// matches that section are moved under it as children.
				if (topLevelMenuItem is ITypeProvider<ClaimManagerType> && topLevelMenuItem.Items.Count == 0)
				{
					ReportItems.Add(topLevelMenuItem);
					continue;
				}
				var items = topLevelMenuItem.Items;
				// Example: children [ClaimReports header, ALE, Billing, FloodFormsAdministration
				// header, FinalRpt] produce two ReportItems entries, ClaimReports holding ALE and
				// Billing, and FloodFormsAdministration holding FinalRpt.
				for (var i = 0; i < items.Count; i++)
				{
					var childItem = items[i];
					var typeProvider = childItem as ITypeProvider<ClaimManagerType>;
					if (typeProvider != null)
					{
						var claimManagerType = typeProvider.Type;
						switch (claimManagerType)
						{
							case ClaimManagerType.ClaimReports:
							case ClaimManagerType.FloodFormsAdministration:
							case ClaimManagerType.GaltavexReports:
							case ClaimManagerType.GaltavexForms:
								ReportItems.Add(childItem);

								// Steps past the header so the inner loop starts at its first
								// candidate child.
								i++;
								for (; i < items.Count; i++)
								{
									var subChild = items[i];
									// A child belongs to a section only if its enum type matches
									// that section, such as AdminFlag under ClaimReports or
									// FloodFlag under FloodFormsAdministration. The first child
									// that does not match ends the section.
									if (!(claimManagerType == ClaimManagerType.ClaimReports && subChild is ITypeProvider<AdminFlag>) &&
									    !(claimManagerType == ClaimManagerType.FloodFormsAdministration && subChild is ITypeProvider<FloodFlag>) &&
									    !(claimManagerType == ClaimManagerType.GaltavexReports && subChild is ITypeProvider<GaltavexReportFlag>) &&
									    !(claimManagerType == ClaimManagerType.GaltavexForms && subChild is ITypeProvider<GaltavexFormFlag>))
									{
										// This is the point that we are done going through the child items. And the parent was added already.
										i--;
										break;
									}
									// The child is appended under the header. It still sits in the
									// top-level item's list, but the index has already passed it,
									// so it is not also added to ReportItems directly.
									childItem.Items.Add(subChild);
								}
								childItem.IsExpanded = true;
								continue;
						}
					}
					// Claim-info pages of the listed kinds are added flat at the top of
					// ReportItems, such as ClaimCorrespondence and NarrativeReport when EditForms
					// is available. Children of any other kind are left out.
					if (childItem is ClaimInfoMenuBarItem<ClaimInfoChildType>)
					{
						var converter = childItem as ClaimInfoMenuBarItem<ClaimInfoChildType>;
						var childType = converter.Type;
						switch (childType)
						{
							case ClaimInfoChildType.AdminInfo:
							case ClaimInfoChildType.AppraisalForm:
							case ClaimInfoChildType.CoverageLoss:
							case ClaimInfoChildType.Parameters:
							case ClaimInfoChildType.ClaimCorrespondence:
							case ClaimInfoChildType.NarrativeReport:
							case ClaimInfoChildType.XactInfo:
							case ClaimInfoChildType.ReportManagement:
								ReportItems.Add(childItem);
								break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns the unflattened menu tree, unlike ReportItems.
		/// </summary>
		[NotNull]
		public ObservableCollection<INavigationMenuBarItem> GetMenuItems()
		{
			return this.NavigationMenuBarPresenter.Items;
		}

		/// <summary>
		/// Commits the staged page type as the current one and derives the button states from its
		/// index. Example: with 5 registered pages, index 0 disables Back and enables Next, and
		/// index 4 enables Back and disables Next. A null staged type disables both.
		/// </summary>
		void UpdateNavigationButtonCommands()
		{
			_currentPageType = _newPageType;

			if (_newPageType == null)
			{
				this.BackButtonCommand.IsEnabled = false;
				this.NextButtonCommand.IsEnabled = false;
				return;
			}

			var nextPageTypeIndex = this._reportPageTypes.IndexOf(_newPageType);
			this.BackButtonCommand.IsEnabled = (nextPageTypeIndex > 0);
			this.NextButtonCommand.IsEnabled = (nextPageTypeIndex < (this._reportPageTypes.Count - 1));
		}

		/// <summary>
		/// Clears the menu and both lookup tables before rebuilding, so the page order and the item
		/// map reflect only the current flags.
		/// </summary>
		void PopulateTopLevelMenuItems()
		{
			var items = this.NavigationMenuBarPresenter.Items;
			items.Clear();

			this._reportPageTypes.Clear();
			this._menuBarItems.Clear();

			PopulateMenuItems(items);
		}

		/// <summary>
		/// Chooses the Galtavex layout when both GaltavexReports and EditClaimReports are
		/// available. Otherwise it uses the standard claim-report layout when EditClaimReports or
		/// EditForms is available, and otherwise it adds no Claim Reports node. The registration
		/// order here is the Back and Next order.
		/// </summary>
		void PopulateMenuItems([NotNull] ObservableCollection<INavigationMenuBarItem> items)
		{
			var state = _model.State;
			var estData = _model.EstData;

			// Claim Reports
			if (state.IsAvailable(AvailableEnum.GaltavexReports) && state.IsAvailable(AvailableEnum.EditClaimReports))
			{
				// Claim Reports
				var claimReportNavItem = new NavigationMenuBarItem(Res.CLAIM_REPORTS)
				{
					// This is the event that sets CurrentPresenter
					OnSelectedItemChanged = this.NavigationMenuBarPresenter_SelectedItemChanged
				};
				items.Add(claimReportNavItem);

				PopulateGaltavexReportsMenuItems(claimReportNavItem);
			}
			else if (state.IsAvailable(AvailableEnum.EditClaimReports) || state.IsAvailable(AvailableEnum.EditForms))
			{
				// Claim Reports
				var claimReportNavItem = new NavigationMenuBarItem(Res.CLAIM_REPORTS)
				{
					// This is the event that sets CurrentPresenter
					OnSelectedItemChanged = this.NavigationMenuBarPresenter_SelectedItemChanged
				};
				items.Add(claimReportNavItem);

				PopulateClaimReportsMenuItems(claimReportNavItem);
			}

			// Activity Diary
			if (state.IsAvailable(AvailableEnum.ActivityDiary))
			{
				this.CreateClaimInfoMenuBarItem<ClaimManagerType>(items, ClaimManagerType.ActivityDiary, Res.ACTIVITY_DIARY, true);
			}

			// Collab with XactInfo
			if (state.IsAvailable(AvailableEnum.HasSollaTro) && estData.Info.IsAsgn && estData.XNetInfo.TransactionID.Length > 0 && state.IsAvailable(AvailableEnum.XcIMAG))
			{
				// Registered with addToReportPages false, so this page gets a menu item but is
				// never a Back or Next target.
				this.CreateClaimInfoMenuBarItem<ClaimInfoChildType>(items, ClaimInfoChildType.XactInfo, Res.COLLABORATE_W_XACTINFO, false);
			}
		}

		/// <summary>
		/// Adds, in this fixed order, the Galtavex Reports header and its flagged pages, the
		/// Galtavex Forms header and its flagged pages, and then the flood-forms section. Each flag
		/// is tested with a bitwise AND, so only the pages whose bits are set appear. Example: ALE
		/// | BillingSheet yields just those two reports, ALE first.
		/// </summary>
		void PopulateGaltavexReportsMenuItems([NotNull] INavigationMenuBarItem item)
		{
			// Add claim reports items to the Claim Reports node
			var childItems = item.Items;
			if (childItems == null) return;

			var state = _model.State;

			// Galtavex Reports menu bar header
			CreateClaimInfoMenuBarItem(childItems, ClaimManagerType.GaltavexReports, Res.GALTAVEX_REPORTS, true);

			// Galtavex Reports menu bar items
			var galtavexReportsFlags = (GaltavexReportFlag) state.XCUserData.GaltavexReportFlags;
			if ((galtavexReportsFlags & GaltavexReportFlag.ALE) != 0)
			{
				this.CreateClaimInfoMenuBarItem(childItems, GaltavexReportFlag.ALE, Res.ADDITIONAL_LIVING_EXPENSES, true, true);
			}

			if ((galtavexReportsFlags & GaltavexReportFlag.AppraisalPlusReport) != 0)
			{
				this.CreateClaimInfoMenuBarItem(childItems, GaltavexReportFlag.AppraisalPlusReport, Res.APPRAISAL_PLUS_REPORT, true, true);
			}

			if ((galtavexReportsFlags & GaltavexReportFlag.AppraisalRecap) != 0)
			{
				this.CreateClaimInfoMenuBarItem(childItems, GaltavexReportFlag.AppraisalRecap, Res.APPRAISAL_RECAP_REPORT, true, true);
			}

			if ((galtavexReportsFlags & GaltavexReportFlag.BillingSheet) != 0)
			{
				this.CreateClaimInfoMenuBarItem(childItems, GaltavexReportFlag.BillingSheet, Res.BILLING_SHEET, true, true);
			}

			if ((galtavexReportsFlags & GaltavexReportFlag.ContactLetter) != 0)
			{
				this.CreateClaimInfoMenuBarItem(childItems, GaltavexReportFlag.ContactLetter, Res.CONTACT_LETTER, true, true);
			}			

			if ((galtavexReportsFlags & GaltavexReportFlag.Transmittal) != 0)
			{
				this.CreateClaimInfoMenuBarItem(childItems, GaltavexReportFlag.Transmittal, Res.PROPERTY_ADJUSTERS_TRANSMITTAL, true, true);
			}

			if ((galtavexReportsFlags & GaltavexReportFlag.ReinspectionPlus) != 0)
			{
				this.CreateClaimInfoMenuBarItem(childItems, GaltavexReportFlag.ReinspectionPlus, Res.REINSPECTION_PLUS_REPORT, true, true);
			}

			// Galtavex Forms
			this.CreateClaimInfoMenuBarItem(childItems, ClaimManagerType.GaltavexForms, Res.CLAIM_REPORTS, true);
			var galtavexFormsFlags = (GaltavexFormFlag)state.XCUserData.GaltavexFormFlags;
			if ((galtavexFormsFlags & GaltavexFormFlag.Narrative) != 0)
			{
				this.CreateClaimInfoMenuBarItem(childItems, GaltavexFormFlag.Narrative, Res.NARRATIVE_REPORT, true, true);
			}
			if ((galtavexFormsFlags & GaltavexFormFlag.ProofOfLoss) != 0)
			{
				this.CreateClaimInfoMenuBarItem(childItems, GaltavexFormFlag.ProofOfLoss, Res.PROOF_OF_LOSS_REPORT, true, true);
			}

			PopulateFloodFormsMenuItems(item);
		}

		/// <summary>
		/// With EditForms, only the correspondence and narrative pages are added and the method
		/// returns before the flood-forms section. Otherwise it adds the Claim Reports header, one
		/// page per set bit of AdminFormFlags, and then the flood forms.
		/// </summary>
		void PopulateClaimReportsMenuItems([NotNull] INavigationMenuBarItem item)
		{
			// Add claim reports items to the Claim Reports node
			var childItems = item.Items;
			if (childItems == null) return;

			var state = _model.State;
			if (state.IsAvailable(AvailableEnum.EditForms))
			{
				this.CreateClaimInfoMenuBarItem(childItems, ClaimInfoChildType.ClaimCorrespondence, Res.CLAIM_CORRESPONDENCE, true);
				this.CreateClaimInfoMenuBarItem(childItems, ClaimInfoChildType.NarrativeReport, Res.NARRATIVE_REPORT, true);
				return;
			}
			else
			{
				// Create Claim Reports item.
				this.CreateClaimInfoMenuBarItem(childItems, ClaimManagerType.ClaimReports, Res.CLAIM_REPORTS, true);
				var adminFormFlags = (AdminFlag)state.XCUserData.AdminFormFlags;
				{
					if ((adminFormFlags & AdminFlag.ALE) != 0)
					{
						this.CreateClaimInfoMenuBarItem(childItems, AdminFlag.ALE, Res.ADDITIONAL_LIVING_EXPENSES, true, true);
					}
					if ((adminFormFlags & AdminFlag.AgreedAppraisal) != 0)
					{
						this.CreateClaimInfoMenuBarItem(childItems, AdminFlag.AgreedAppraisal, Res.AGREED_APPRAISAL, true, true);
					}
					if ((adminFormFlags & AdminFlag.Billing) != 0)
					{
						this.CreateClaimInfoMenuBarItem(childItems, AdminFlag.Billing, Res.BILLING_SHEET, true, true);
					}
					if ((adminFormFlags & AdminFlag.GeneralLoss) != 0)
					{
						this.CreateClaimInfoMenuBarItem(childItems, AdminFlag.GeneralLoss, Res.GENERAL_LOSS_REPORT, true, true);
					}
					if ((adminFormFlags & AdminFlag.InsuredCorrespondence) != 0)
					{
						this.CreateClaimInfoMenuBarItem(childItems, AdminFlag.InsuredCorrespondence, Res.INSURED_CORRESPONDENCE, true, true);
					}
					if ((adminFormFlags & AdminFlag.Narrative) != 0)
					{
						this.CreateClaimInfoMenuBarItem(childItems, AdminFlag.Narrative, Res.NARRATIVE_REPORT, true, true);
					}
					// The admin proof of loss appears only on non-FEMA-flood projects. The
					// flood-forms list adds its own proof-of-loss entry only when Info.IsFemaFlood
					// is true.
					if ((adminFormFlags & AdminFlag.ProofOfLoss) != 0 && _model.EstData.Info.ProjType != ProjectType.FemaFlood)
					{
						this.CreateClaimInfoMenuBarItem(childItems, AdminFlag.ProofOfLoss, Res.PROOF_OF_LOSS_REPORT, true, true);
					}
					if ((adminFormFlags & AdminFlag.PropertyReport) != 0)
					{
						this.CreateClaimInfoMenuBarItem(childItems, AdminFlag.PropertyReport, Res.PROPERTY_REPORT, true, true);
					}
				}
			}

			PopulateFloodFormsMenuItems(item);
		}

		/// <summary>
		/// Adds the Flood Forms Administration header and one page for each bit set in
		/// FloodFormFlags, appended to the same child list that the callers filled.
		/// </summary>
		void PopulateFloodFormsMenuItems([NotNull] INavigationMenuBarItem item)
		{
			// Add flood forms items to the Claim Reports node
			var childItems = item.Items;
			if (childItems == null) return;

			this.CreateClaimInfoMenuBarItem(childItems, ClaimManagerType.FloodFormsAdministration, Res.FLOOD_FORMS_ADMINISTRATION, true);
			var flags = (FloodFlag)_model.State.XCUserData.FloodFormFlags;
			if ((flags & FloodFlag.AdvancePaymentRequest) != 0)
			{
				this.CreateClaimInfoMenuBarItem(childItems, FloodFlag.AdvancePaymentRequest, Res.ADVANCE_PAYMENT_REQUEST_REPORT, true, true);
			}
			if ((flags & FloodFlag.BuildingWks) != 0)
			{
				this.CreateClaimInfoMenuBarItem(childItems, FloodFlag.BuildingWks, Res.BUILDING_WORKSHEET, true, true);
			}
			if ((flags & FloodFlag.CauseOfLoss) != 0)
			{
				this.CreateClaimInfoMenuBarItem(childItems, FloodFlag.CauseOfLoss, Res.CAUSE_OF_LOSS, true, true);
			}
			if ((flags & FloodFlag.ContentsWks) != 0)
			{
				this.CreateClaimInfoMenuBarItem(childItems, FloodFlag.ContentsWks, Res.CONTENTS_WORKSHEET, true, true);
			}
			if ((flags & FloodFlag.FinalRpt) != 0)
			{
				this.CreateClaimInfoMenuBarItem(childItems, FloodFlag.FinalRpt, Res.FINAL_REPORT, true, true);
			}
			if ((flags & FloodFlag.ICCAdjusterReport) != 0)
			{
				this.CreateClaimInfoMenuBarItem(childItems, FloodFlag.ICCAdjusterReport, Res.ICC_ADJUSTER_REPORT, true, true);
			}
			if ((flags & FloodFlag.MobileHomeWorksheet) != 0)
			{
				this.CreateClaimInfoMenuBarItem(childItems, FloodFlag.MobileHomeWorksheet, Res.MOBILE_HOME_WORKSHEET, true, true);
			}
			if ((flags & FloodFlag.NoticeOfLoss) != 0)
			{
				this.CreateClaimInfoMenuBarItem(childItems, FloodFlag.NoticeOfLoss, Res.NOTICE_OF_LOSS, true, true);
			}
			if ((flags & FloodFlag.PreliminaryDamageReport) != 0)
			{
				this.CreateClaimInfoMenuBarItem(childItems, FloodFlag.PreliminaryDamageReport, Res.PRELIMINARY_DAMAGE_ASSESSMENT, true, true);
			}
			if ((flags & FloodFlag.PreliminaryRpt) != 0)
			{
				this.CreateClaimInfoMenuBarItem(childItems, FloodFlag.PreliminaryRpt, Res.PRELIMINARY_REPORT, true, true);
			}
			if ((flags & FloodFlag.ProofOfLoss) != 0 && _model.EstData.Info.IsFemaFlood)
			{
				this.CreateClaimInfoMenuBarItem(childItems, FloodFlag.ProofOfLoss, Res.PROOF_OF_LOSS_REPORT, true, true);
			}
		}

		/// <summary>
		/// Shorthand that passes indentHeader as false.
		/// </summary>
		void CreateClaimInfoMenuBarItem<PageType>([NotNull] ICollection<INavigationMenuBarItem> items, PageType pageType, string header, bool addToReportPages) where PageType : struct
		{
			CreateClaimInfoMenuBarItem(items, pageType, header, addToReportPages, false);
		}

		/// <summary>
		/// Adds a new menu item wired to the selection handler. The first item made for a page type
		/// stays in _menuBarItems, and the page type is appended to _reportPageTypes at most once,
		/// and only when addToReportPages is true.
		/// </summary>
		void CreateClaimInfoMenuBarItem<PageType>([NotNull] ICollection<INavigationMenuBarItem> items, PageType pageType, string header, bool addToReportPages, bool indentHeader) where PageType : struct
		{
			var menuBarItem = new ClaimInfoMenuBarItem<PageType>(pageType, header)
			{
				// This is the event that sets CurrentPresenter
				OnSelectedItemChanged = this.NavigationMenuBarPresenter_SelectedItemChanged,
			};
			items.Add(menuBarItem);

			INavigationMenuBarItem item;
			if (!this._menuBarItems.TryGetValue(pageType, out item))
				this._menuBarItems.Add(pageType, (INavigationMenuBarItem)menuBarItem);

			if (addToReportPages && !this._reportPageTypes.Contains(pageType))
				this._reportPageTypes.Add(pageType);
		}

		/// <summary>
		/// Treats a click as a selection by assigning it to the menu presenter.
		/// </summary>
		void NavigationMenuBarPresenter_ItemClicked(INavigationMenuBarItem item)
		{
			this.NavigationMenuBarPresenter.SelectedItem = item;
		}

		/// <summary>
		/// Selection changes are ignored while the current presenter identifies as the
		/// AppraisalForm claim-info page, so that page stays shown.
		/// </summary>
		public void NavigationMenuBarPresenter_SelectedItemChanged(INavigationMenuBarItem item)
		{
			var timePg = this.CurrentPresenter as ITypeProvider<ClaimInfoChildType>;
			if (timePg != null && timePg.Type == ClaimInfoChildType.AppraisalForm)
				return;

			FinishNavigationMenuSelectionItemChanged(item);
		}

		/// <summary>
		/// Maps the selected item's enum type and value to a page presenter. Pages without a
		/// presenter, such as CoverageLoss, MergeDocuments or any PrmFlag page, leave newPresenter
		/// null, so the current page becomes empty but its type is still recorded.
		/// </summary>
		void FinishNavigationMenuSelectionItemChanged([NotNull] INavigationMenuBarItem item)
		{
			var packageInfoTypeChanged = false;
			IClaimManagerPresenter newPresenter = null;
			object pageType = null;
			if (item is ITypeProvider<ClaimInfoChildType>)
			{
				var claimType = ((ITypeProvider<ClaimInfoChildType>)item).Type;
				pageType = claimType;
				switch (claimType)
				{
					case ClaimInfoChildType.AppraisalForm:
					case ClaimInfoChildType.CoverageLoss:
					case ClaimInfoChildType.Parameters:
						break;
					case ClaimInfoChildType.ClaimCorrespondence:
						newPresenter = GetContactLetterPresenter();
						break;
					case ClaimInfoChildType.NarrativeReport:
						newPresenter = GetNarrativeReportPresenter();
						break;
					case ClaimInfoChildType.ReportManagement:
						ClaimManagerType gotoReportType;
						if (_model.State.IsAvailable(AvailableEnum.GaltavexReports) && _model.State.IsAvailable(AvailableEnum.EditClaimReports))
						{
							gotoReportType = ClaimManagerType.GaltavexReports;
						}
						else
						{
							gotoReportType = ClaimManagerType.ClaimReports;
						}

						// Example: in the Galtavex layout this looks up the GaltavexReports page.
						// If that page is missing, the break leaves packageInfoTypeChanged false,
						// so the block at the end sets a null presenter with ReportManagement as
						// the page type.
						var pageIndex = this._reportPageTypes.IndexOf(gotoReportType);
						if (pageIndex < 0 || pageIndex >= this._reportPageTypes.Count) break;
						var pageTypeObj = this._reportPageTypes[pageIndex];
						var gotoItem = this._menuBarItems[pageTypeObj];
						// Selecting the header item starts a second pass through the selection
						// handler, and that pass sets the presenter. packageInfoTypeChanged stops
						// this outer pass from overwriting the result.
						gotoItem.IsSelected = true;
						packageInfoTypeChanged = true;
						break;
				}
			}
			else if (item is ITypeProvider<ClaimManagerType>)
			{
				pageType = ((ITypeProvider<ClaimManagerType>)item).Type;
				switch ((ClaimManagerType)pageType)
				{
					case ClaimManagerType.ActivityDiary:
						newPresenter = GetActivityDiaryPresenter();
						break;
					case ClaimManagerType.ClaimReports:
						newPresenter = GetClaimReportsPresenter();
						break;
					case ClaimManagerType.GaltavexForms:
						newPresenter = GetGaltavexFormsPresenter();
						break;
					case ClaimManagerType.GaltavexReports:
						newPresenter = GetGaltavexReportsPresenter();
						break;
					case ClaimManagerType.FloodFormsAdministration:
						newPresenter = GetFloodFormsPresenter();
						break;
					case ClaimManagerType.LossRecap:
						newPresenter = this.LossRecapPresenter;
						break;
					case ClaimManagerType.MergeDocuments:
						break;
				}
			}
			else if (item is ITypeProvider<PrmFlag>)
			{
				var specType = ((ITypeProvider<PrmFlag>)item).Type;
				pageType = specType;
				switch (specType)
				{
					case PrmFlag.Narrative:
					case PrmFlag.Openning:
					case PrmFlag.Closing:
					case PrmFlag.ZoneRating:
						break;
				}
			}
			else if (item is ITypeProvider<AdminFlag>)
			{
				var adminType = ((ITypeProvider<AdminFlag>)item).Type;
				pageType = adminType;
				switch (adminType)
				{
					case AdminFlag.LocationDiagram:
					case AdminFlag.EventDiagram:
					case AdminFlag.ReceiptsList:
						break;
					case AdminFlag.AgreedAppraisal:
						newPresenter = GetAgreedAppraisalPresenter();
						break;
					case AdminFlag.ALE:
						newPresenter = GetAdditionalLivingExpensesPresenter();
						break;
					case AdminFlag.Billing:
						newPresenter = GetBillingSheetPresenter();
						break;
					case AdminFlag.GeneralLoss:
						newPresenter = GetGeneralLossReportPresenter();
						break;
					case AdminFlag.InsuredCorrespondence:
						newPresenter = GetInsuredCorrespondencePresenter();
						break;
					case AdminFlag.Narrative:
						newPresenter = GetNarrativeReportPresenter();
						break;
					case AdminFlag.ProofOfLoss:
						newPresenter = GetProofOfLossPresenter();
						break;
					case AdminFlag.PropertyReport:
						newPresenter = GetPropertyReportPresenter();
						break;
				}
			}
			else if (item is ITypeProvider<GaltavexFormFlag>)
			{
				var galtavexForms = ((ITypeProvider<GaltavexFormFlag>)item).Type;
				pageType = galtavexForms;
				switch (galtavexForms)
				{
					case GaltavexFormFlag.Narrative:
						newPresenter = GetNarrativeReportPresenter();
						break;
					case GaltavexFormFlag.ProofOfLoss:
						newPresenter = GetProofOfLossPresenter();
						break;
				}
			}
			else if (item is ITypeProvider<GaltavexReportFlag>)
			{
				var galtavexReport = ((ITypeProvider<GaltavexReportFlag>)item).Type;
				pageType = galtavexReport;
				switch (galtavexReport)
				{
					case GaltavexReportFlag.ALE:
						newPresenter = GetAdditionalLivingExpensesPresenter();
						break;
					case GaltavexReportFlag.AppraisalPlusReport:
						newPresenter = GetAppraisalPlusPresenter();
						break;
					case GaltavexReportFlag.AppraisalRecap:
						newPresenter = GetAppraisalRecapPresenter();
						break;
					case GaltavexReportFlag.BillingSheet:
						newPresenter = GetBillingSheetPresenter();
						break;
					case GaltavexReportFlag.ContactLetter:
						newPresenter = GetContactLetterPresenter();
						break;
					case GaltavexReportFlag.Transmittal:
						newPresenter = GetPropertyAdjTransmittalPresenter();
						break;
					case GaltavexReportFlag.ReinspectionPlus:
						newPresenter = GetReinspectionPlusPresenter();
						break;
				}
			}
			else if (item is ITypeProvider<FloodFlag>)
			{
				var floodFlag = ((ITypeProvider<FloodFlag>)item).Type;
				pageType = floodFlag;
				switch (floodFlag)
				{
					case FloodFlag.BuildingWks:
						newPresenter = GetBuildingWorksheetPresenter();
						break;
					case FloodFlag.CauseOfLoss:
						newPresenter = GetCauseOfLossPresenter();
						break;
					case FloodFlag.ContentsWks:
						newPresenter = GetContentsWorksheetPresenter();
						break;
					case FloodFlag.FinalRpt:
						newPresenter = GetFinalReportPresenter();
						break;
					case FloodFlag.ICCAdjusterReport:
						newPresenter = GetIccAdjusterReportPresenter();
						break;
					case FloodFlag.MobileHomeWorksheet:
						newPresenter = GetMobileHomeWorksheetPresenter();
						break;
					case FloodFlag.NoticeOfLoss:
						newPresenter = GetNoticeOfLossPresenter();
						break;
					case FloodFlag.PreliminaryDamageReport:
						newPresenter = GetPreliminaryDamageAssessmentPresenter();
						break;
					case FloodFlag.PreliminaryRpt:
						newPresenter = GetPreliminaryReportPresenter();
						break;
					case FloodFlag.ProofOfLoss:
						newPresenter = GetProofOfLossPresenter();
						break;
					case FloodFlag.AdvancePaymentRequest:
						newPresenter = GetAdvancePaymentRequestPresenter();
						break;
				}
			}

			if (!packageInfoTypeChanged)
			{
				// The staged type must be set before CurrentPresenter, because the setter's call
				// to UpdateNavigationButtonCommands copies it into _currentPageType.
				this._newPageType = pageType;
				this.CurrentPresenter = newPresenter;
				// Newly shown presenters pick up the read-only mode here. SetReadOnly handles the
				// presenters that already exist.
				if (IsReadOnly && CurrentPresenter != null)
					CurrentPresenter.SetReadOnly(this.IsReadOnly);
			}
		}

		/// <summary>
		/// Records the mode and pushes it to every cached presenter and to the loss-recap presenter
		/// if one exists. Presenters created later get it when they are selected.
		/// </summary>
		public void SetReadOnly(bool isReadOnly)
		{
			this.IsReadOnly = isReadOnly;
			foreach (var item in this._cachedPresenters.Values)
			{
				var cachedPresenter = item as IClaimManagerPresenter;
				if (cachedPresenter != null)
					cachedPresenter.SetReadOnly(isReadOnly);
			}
			if (this._lossRecapPresenter != null)
				this._lossRecapPresenter.SetReadOnly(isReadOnly);
		}
		#endregion Private methods

		#region Presenter Accessors

		/// <summary>
		/// Each accessor below hands GetOrCreatePresenter a cache key and a factory that builds the
		/// page model from the shared estimate data, so repeated selections reuse one presenter.
		/// </summary>
		public ActivityDiaryPresenter GetActivityDiaryPresenter()
		{
			return GetOrCreatePresenter(ClaimManagerType.ActivityDiary, () =>
			{
				var model = new ActivityDiaryModel(this._model.EstData);
				var presenter = new ActivityDiaryPresenter(model);

				return presenter;
			});
		}

		/// <summary>
		/// Besides caching, this keeps the instance in ClaimReportsPresenter and subscribes the
		/// menu rebuild to its property changes. The Galtavex forms and reports accessors below
		/// follow the same pattern.
		/// </summary>
		ClaimReportsPresenter GetClaimReportsPresenter()
		{
			return GetOrCreatePresenter(ClaimManagerType.ClaimReports, () =>
			{
				var model = new ClaimReportsModel(this._model.EstData);
				ClaimReportsPresenter = new ClaimReportsPresenter(model);
				ClaimReportsPresenter.EventPropertyChanged += RepopuplateClaimReportsMenuItems;

				return ClaimReportsPresenter;
			});
		}

		[NotNull]
		GaltavexFormsPresenter GetGaltavexFormsPresenter()
		{
			return GetOrCreatePresenter(ClaimManagerType.GaltavexForms, () =>
			{
				var model = new GaltavexFormsModel(this._model.EstData);
				GaltavexFormsPresenter = new GaltavexFormsPresenter(model);
				GaltavexFormsPresenter.EventPropertyChanged += RepopulateGaltavexFormsMenuItems;

				return GaltavexFormsPresenter;
			});
		}

		[NotNull]
		GaltavexReportsPresenter GetGaltavexReportsPresenter()
		{
			return GetOrCreatePresenter(ClaimManagerType.GaltavexReports, () =>
			{
				var model = new GaltavexReportsModel(this._model.EstData);
				GaltavexReportsPresenter = new GaltavexReportsPresenter(model);
				GaltavexReportsPresenter.EventPropertyChanged += RepopulateGaltavexReportsMenuItems;

				return GaltavexReportsPresenter;
			});
		}

		/// <summary>
		/// A checkbox change in this page rebuilds the menu, since it can change which flood forms
		/// are listed. Any other admin change marks the estimate as changed.
		/// </summary>
		FloodFormsAdminPresenter GetFloodFormsPresenter()
		{
			return GetOrCreatePresenter(ClaimManagerType.FloodFormsAdministration, () =>
			{
				var model = new FloodFormsAdminModel(this._model.EstData, false);
				FloodFormsAdminPresenter = new FloodFormsAdminPresenter(model);
				FloodFormsAdminPresenter.FloodFormCheckboxChanged += RepopuplateClaimReportsMenuItems;
				FloodFormsAdminPresenter.FloodFormsAdminChanged += TheEstimateHasChanged;

				return FloodFormsAdminPresenter;
			});
		}

		/// <summary>
		/// Flags the estimate data as modified so the change is treated as unsaved.
		/// </summary>
		void TheEstimateHasChanged()
		{
			_model.EstData.Changed = true;
		}

		/// <summary>
		/// Cached under AdminFlag.ALE, so the admin ALE entry and the Galtavex ALE entry share one
		/// instance.
		/// </summary>
		AdditionalLivingExpensesPresenter GetAdditionalLivingExpensesPresenter()
		{
			return GetOrCreatePresenter(AdminFlag.ALE, () =>
			{
				var model = new AdditionalLivingExpensesModel(this._model.EstData);
				var presenter = new AdditionalLivingExpensesPresenter(model);

				return presenter;
			});
		}

		AgreedAppraisalPresenter GetAgreedAppraisalPresenter()
		{
			return GetOrCreatePresenter(AdminFlag.AgreedAppraisal, () =>
			{
				var model = new AgreedAppraisalModel(this._model.EstData);
				var presenter = new AgreedAppraisalPresenter(model);

				return presenter;
			});
		}

		InsuredCorrespondencePresenter GetInsuredCorrespondencePresenter()
		{
			return GetOrCreatePresenter(AdminFlag.InsuredCorrespondence, () =>
			{
				var model = new InsuredCorrespondenceModel(this._model.EstData);
				var presenter = new InsuredCorrespondencePresenter(model);

				return presenter;
			});
		}

		/// <summary>
		/// The presenter gets a callback that forwards to the public
		/// UpdateResetPaymentsBackstageItem action, if one is assigned.
		/// </summary>
		GeneralLossReportPresenter GetGeneralLossReportPresenter()
		{
			return GetOrCreatePresenter(AdminFlag.GeneralLoss, () =>
			{
				var model = new GeneralLossReportModel(this._model.EstData);
				return new GeneralLossReportPresenter(model)
				{
					UpdateResetPaymentsBackstageItem = RunUpdateResetPaymentsBackstageItem
				};
			});
		}

		void RunUpdateResetPaymentsBackstageItem()
		{
			if (this.UpdateResetPaymentsBackstageItem != null)
			{
				SysAction.RunAction(this.UpdateResetPaymentsBackstageItem);
			}
		}

		/// <summary>
		/// Cached under AdminFlag.Narrative and shared by the claim-info, admin and Galtavex-forms
		/// narrative entries.
		/// </summary>
		NarrativeReportPresenter GetNarrativeReportPresenter()
		{
			return GetOrCreatePresenter(AdminFlag.Narrative, () =>
			{
				var model = new NarrativeReportModel(this._model.EstData);
				var presenter = new NarrativeReportPresenter(model);

				return presenter;
			});
		}

		/// <summary>
		/// Shared by the admin, Galtavex-forms and flood proof-of-loss entries. The
		/// ChangeMergeHidden relay is attached once, at creation, and CleanUpPresenter removes it
		/// through the same cache key.
		/// </summary>
		ProofOfLossPresenter GetProofOfLossPresenter()
		{
			return GetOrCreatePresenter(AdminFlag.ProofOfLoss, () =>
			{
				var model = new ProofOfLossModel(this._model.EstData, showErrors: true);
				var presenter = new ProofOfLossPresenter(model);
				presenter.ChangeMergeHidden += OnChangeMergeHidden;

				return presenter;
			});
		}

		AdvancePaymentRequestPresenter GetAdvancePaymentRequestPresenter()
		{
			return this.GetOrCreatePresenter(FloodFlag.AdvancePaymentRequest, () =>
			{
				var model = new AdvancePaymentRequestModel(this._model.EstData);
				var presenter = new AdvancePaymentRequestPresenter(model);

				return presenter;
			});
		}

		PropertyReportPresenter GetPropertyReportPresenter()
		{
			return GetOrCreatePresenter(AdminFlag.PropertyReport, () =>
			{
				var model = new PropertyReportModel(this._model.EstData);
				var presenter = new PropertyReportPresenter(model);

				return presenter;
			});
		}

		[NotNull]
		BillingSheetPresenter GetBillingSheetPresenter()
		{
			return GetOrCreatePresenter(AdminFlag.Billing, () =>
			{
				var model = new BillingSheetModel(this._model.EstData);
				var presenter = new BillingSheetPresenter(model);

				return presenter;
			});
		}

		[NotNull]
		BuildingWorksheetPresenter GetBuildingWorksheetPresenter()
		{
			return GetOrCreatePresenter(FloodFlag.BuildingWks, () =>
			{
				var model = new BuildingWorksheetModel(this._model.EstData);
				var presenter = new BuildingWorksheetPresenter(model);

				return presenter;
			});
		}

		CauseOfLossReportPresenter GetCauseOfLossPresenter()
		{
			return GetOrCreatePresenter(FloodFlag.CauseOfLoss, () =>
			{
				var model = new CauseOfLossReportModel(this._model.EstData);
				var presenter = new CauseOfLossReportPresenter(model);

				return presenter;
			});
		}

		/// <summary>
		/// Besides its menu entry, AddValuationPdfToFinalReportMergeList also uses this accessor,
		/// so the final report presenter can exist without ever being shown.
		/// </summary>
		[NotNull]
		FinalReportPresenter GetFinalReportPresenter()
		{
			return GetOrCreatePresenter(FloodFlag.FinalRpt, () =>
			{
				var model = new FinalReportModel(this._model.EstData, false);
				var presenter = new FinalReportPresenter(model);

				return presenter;
			});
		}

		IccAdjusterReportPresenter GetIccAdjusterReportPresenter()
		{
			return GetOrCreatePresenter(FloodFlag.ICCAdjusterReport, () =>
			{
				var model = new IccAdjusterReportModel(this._model.EstData);
				var presenter = new IccAdjusterReportPresenter(model);

				return presenter;
			});
		}

		[NotNull]
		MobileHomeWorksheetPresenter GetMobileHomeWorksheetPresenter()
		{
			return GetOrCreatePresenter(FloodFlag.MobileHomeWorksheet, () =>
			{
				var model = new MobileHomeWorksheetModel(this._model.EstData);
				var presenter = new MobileHomeWorksheetPresenter(model);

				return presenter;
			});
		}

		[NotNull]
		NoticeOfLossPresenter GetNoticeOfLossPresenter()
		{
			return GetOrCreatePresenter(FloodFlag.NoticeOfLoss, () =>
			{
				var model = new NoticeOfLossModel(this._model.EstData);
				var presenter = new NoticeOfLossPresenter(model);

				return presenter;
			});
		}

		PreliminaryDamageAssessmentPresenter GetPreliminaryDamageAssessmentPresenter()
		{
			return GetOrCreatePresenter(FloodFlag.PreliminaryDamageReport, () =>
			{
				var model = new PreliminaryDamageAssessmentModel(this._model.EstData);
				var presenter = new PreliminaryDamageAssessmentPresenter(model);

				return presenter;
			});
		}

		PreliminaryReportPresenter GetPreliminaryReportPresenter()
		{
			return GetOrCreatePresenter(FloodFlag.PreliminaryRpt, () =>
			{
				var model = new PreliminaryReportModel(this._model.EstData, showErrors: true);
				var presenter = new PreliminaryReportPresenter(model);

				return presenter;
			});
		}

		ContentsWorksheetPresenter GetContentsWorksheetPresenter()
		{
			return GetOrCreatePresenter(FloodFlag.ContentsWks, () =>
			{
				var model = new ContentsWorksheetModel(this._model.EstData);
				var presenter = new ContentsWorksheetPresenter(model);

				return presenter;
			});
		}

		[NotNull]
		AppraisalPlusPresenter GetAppraisalPlusPresenter()
		{
			return GetOrCreatePresenter(GaltavexReportFlag.AppraisalPlusReport, () =>
			{
				var model = new AppraisalPlusModel(this._model.EstData);
				var presenter = new AppraisalPlusPresenter(model);

				return presenter;
			});
		}

		[NotNull]
		AppraisalRecapPresenter GetAppraisalRecapPresenter()
		{
			return GetOrCreatePresenter(GaltavexReportFlag.AppraisalRecap, () =>
			{
				var model = new AppraisalRecapModel(this._model.EstData);
				var presenter = new AppraisalRecapPresenter(model);

				return presenter;
			});
		}

		/// <summary>
		/// Cached under GaltavexReportFlag.ContactLetter and also returned for the
		/// ClaimCorrespondence claim-info page.
		/// </summary>
		[NotNull]
		ContactLetterPresenter GetContactLetterPresenter()
		{
			return GetOrCreatePresenter(GaltavexReportFlag.ContactLetter, () =>
			{
				var model = new ContactLetterModel(this._model.EstData);
				var presenter = new ContactLetterPresenter(model);

				return presenter;
			});
		}

		[NotNull]
		PropertyAdjTransmittalPresenter GetPropertyAdjTransmittalPresenter()
		{
			return GetOrCreatePresenter(GaltavexReportFlag.Transmittal, () =>
			{
				var model = new PropertyAdjTransmittalModel(this._model.EstData);
				var presenter = new PropertyAdjTransmittalPresenter(model);

				return presenter;
			});
		}

		[NotNull]
		ReinspectionPlusPresenter GetReinspectionPlusPresenter()
		{
			return GetOrCreatePresenter(GaltavexReportFlag.ReinspectionPlus, () =>
			{
				var model = new ReinspectionPlusModel(this._model.EstData);
				var presenter = new ReinspectionPlusPresenter(model);

				return presenter;
			});
		}

		#endregion Presenter Accessors

		#region Refreshing

		/// <summary>
		/// Returns the presenter cached under cacheKey if it is of type P. Otherwise it calls
		/// onCreate and stores the result under that key, replacing any entry of another type. A
		/// null from onCreate throws InvalidOperationException. Example: the first call for
		/// AdminFlag.Billing builds a BillingSheetPresenter, and later calls return that same
		/// instance.
		/// </summary>
		[NotNull]
		P GetOrCreatePresenter<T, P>([NotNull] T cacheKey, [NotNull] Func<P> onCreate) where T : struct where P : class
		{
			// If we already have a cached presenter then use it.
			object cachedPresenter;
			if (!this._cachedPresenters.TryGetValue(cacheKey, out cachedPresenter) || !(cachedPresenter is P))
			{
				// Otherwise create one and cache it.
				cachedPresenter = onCreate();
				this._cachedPresenters[cacheKey] = cachedPresenter;
			}

			if (cachedPresenter == null)
				throw new InvalidOperationException("Instantiated presenter should not be null");
			return cachedPresenter as P;
		}

		/// <summary>
		/// Rebuilds the menu after a page's settings change. The current page type is re-staged so
		/// UpdateNavigationButtonCommands recomputes Back and Next against the new page order
		/// without changing the page, and ReportItems is then rebuilt from the new items. The
		/// overloads below do the same and ignore their argument.
		/// </summary>
		void RepopuplateClaimReportsMenuItems()
		{
			this.PopulateTopLevelMenuItems();
			this._newPageType = _currentPageType;
			this.UpdateNavigationButtonCommands();
			this.SetupNavigationTree();
		}

		void RepopuplateClaimReportsMenuItems(AdminFlag obj)
		{
			this.PopulateTopLevelMenuItems();
			this._newPageType = _currentPageType;
			this.UpdateNavigationButtonCommands();
			this.SetupNavigationTree();
		}

		void RepopulateGaltavexFormsMenuItems(GaltavexFormFlag flag)
		{
			this.PopulateTopLevelMenuItems();
			this._newPageType = _currentPageType;
			this.UpdateNavigationButtonCommands();
			this.SetupNavigationTree();
		}

		void RepopulateGaltavexReportsMenuItems(GaltavexReportFlag flag)
		{
			this.PopulateTopLevelMenuItems();
			this._newPageType = _currentPageType;
			this.UpdateNavigationButtonCommands();
			this.SetupNavigationTree();
		}

		void OnChangeMergeHidden(bool isHidden)
		{
			var listener = this.ChangeMergeHidden;
			if (listener != null)
				listener(isHidden);
		}

		/// <summary>
		/// Only cached presenters that report a photo in their merge list update their image
		/// counts. The current page is then re-assigned so its view reloads.
		/// </summary>
		public void RefreshPhotosInMergeLists()
		{
			foreach (var converter in this._cachedPresenters.Values.OfType<IClaimManagerPresenter>().Where(pres => pres.HasPhotoInMergeList()))
			{
				converter.UpdateImageCountIfNecessary();
			}
			this.RefreshCurrentMergeList();
		}

		/// <summary>
		/// Updates attached and template documents in each cached presenter whose merge list holds
		/// any. Unlike the photo refresh, it does not reload the current page.
		/// </summary>
		public void RefreshAttTemDocsInMergeLists()
		{
			foreach (var converter in this._cachedPresenters.Values.OfType<IClaimManagerPresenter>().Where(pres => pres.HasAttOrTemDocsInList()))
			{
				converter.UpdateAttTemDocsIfNecessary();
			}
		}

		/// <summary>
		/// Assigning null and then the same presenter makes the setter treat both as real changes.
		/// That saves the current merge list, raises CurrentPresenterChanged twice (null, then the
		/// page), and recomputes Back and Next each time.
		/// </summary>
		void RefreshCurrentMergeList()
		{
			var currentPresenter = this.CurrentPresenter;
			this.CurrentPresenter = null;
			this.CurrentPresenter = currentPresenter;
		}

		/// <summary>
		/// Goes through the accessor, so the final report presenter is created if it does not exist
		/// yet.
		/// </summary>
		void AddValuationPdfToFinalReportMergeList(MergeDocumentItem mdi)
		{
			var converter = this.GetFinalReportPresenter();
			converter.AddItemToMergeList(mdi);
		}

		void SetBusy(bool isBusy)
		{
			if (this.CurrentPresenter != null)
				this.CurrentPresenter.SetBusy(isBusy);
		}

		/// <summary>
		/// Only forwards when the loss-recap presenter exists, so leaving never creates one.
		/// </summary>
		public void OnLeavingLossRecap()
		{
			if (this._lossRecapPresenter != null)
				this._lossRecapPresenter.LeavingLossRecap();
		}

		/// <summary>
		/// Only presenters that already exist are refreshed, each under the key and type its
		/// accessor caches. Presenters created later read the current values when they are built.
		/// </summary>
		void LossRecapValuesChanged()
		{
			// Refresh any cached presenter that uses the values that Loss Recap changes,
			//     else we'll have to wait for their page Initialized() and that could possibly be too late if printed.
			object cachedPresenter;
			if (this._cachedPresenters.TryGetValue(FloodFlag.FinalRpt, out cachedPresenter))
				((FinalReportPresenter)cachedPresenter).Refresh();
			if (this._cachedPresenters.TryGetValue(AdminFlag.ProofOfLoss, out cachedPresenter))
				((ProofOfLossPresenter)cachedPresenter).Refresh();
			if (this._cachedPresenters.TryGetValue(FloodFlag.PreliminaryDamageReport, out cachedPresenter))
				((PreliminaryDamageAssessmentPresenter)cachedPresenter).Refresh();
			if (this._cachedPresenters.TryGetValue(AdminFlag.ALE, out cachedPresenter))
				((AdditionalLivingExpensesPresenter)cachedPresenter).Refresh();
			if (this._cachedPresenters.TryGetValue(AdminFlag.GeneralLoss, out cachedPresenter))
				((GeneralLossReportPresenter)cachedPresenter).Refresh();
			if (this._cachedPresenters.TryGetValue(GaltavexReportFlag.AppraisalPlusReport, out cachedPresenter))
				((AppraisalPlusPresenter)cachedPresenter).Refresh();
			if (this._cachedPresenters.TryGetValue(GaltavexReportFlag.AppraisalRecap, out cachedPresenter))
				((AppraisalRecapPresenter)cachedPresenter).Refresh();
		}
		#endregion Refreshing

		#region State Change Statements

		/// <summary>
		/// Looks up the statements configured for the state code and returns the closing or opening
		/// text. A state with no entry gives an empty string.
		/// </summary>
		private static string GetDefaultStatement(ProjDefaultsDoc doc, string stateCode, bool getClosingStatement)
		{
			StatementDoc doc2;
			if (doc.StatementsDefault.Get(stateCode, out doc2))
			{
				if (!getClosingStatement)
				{
					return doc2.OpeningStatement;
				}
				return doc2.ClosingStatement;
			}
			return string.Empty;
		}

		/// <summary>
		/// Pairing slots for the two asynchronous statement callbacks. Null means that statement
		/// has not arrived in the current round.
		/// </summary>
		private readonly object _statementSyncObj = new object();
		private string _stateChangeOpeningStatement;
		private string _stateChangeClosingStatement;

		/// <summary>
		/// The two callbacks can finish in either order and possibly on different threads. Each
		/// stores its text under the lock, and the one that completes the pair takes both texts and
		/// resets both slots to null so a later call starts fresh. The action runs outside the
		/// lock. Example: opening arrives first and is stored; when closing arrives, both are set
		/// and the action runs once.
		/// </summary>
		private void SetStatementAndRunActionWhenBothStatementsReady(string statement, bool isClosing, Action<string, string> toRunWhenBothReady)
		{
			string opening = null;
			string closing = null;

			lock (_statementSyncObj)
			{
				// Null becomes empty so a callback that delivers no text still counts as having
				// arrived.
				statement = statement ?? string.Empty;
				if (isClosing)
					_stateChangeClosingStatement = statement;
				else
					_stateChangeOpeningStatement = statement;

				if ((_stateChangeOpeningStatement != null) && (_stateChangeClosingStatement != null))
				{
					opening = _stateChangeOpeningStatement;
					closing = _stateChangeClosingStatement;
					_stateChangeClosingStatement = null;
					_stateChangeOpeningStatement = null;
				}
			}

			// Opening is non-null only in the call that completed the pair.
			if (opening != null)
			{
				toRunWhenBothReady(opening, closing);
			}
		}

		/// <summary>
		/// Calls to ask the use to take the profile defined state statment. If yes the OpeninStatement
		/// and the ClosingStatement are loaded into the PRM. This will run the supplied OnComplete
		/// either in the case where the profile is not configured to use the state statements or
		/// where the user answers Yes or No, both executing OnComplete but setting the Statements or
		/// not based on the user's response.
		/// </summary>
		/// <param name="OnComplete"></param>
		public void StateChangedHandlerAsync([CanBeNull] Action OnComplete)
		{
			var state = this._model.State;
			var estData = this._model.EstData;
			var prm = estData.Prm;
			var profileProjDefaults = state.ProfileProjDefaults;
			string stateCode;
			// Returns at once, after running OnComplete, when the profile does not use defined
			// statements or no state code can be derived from the estimate's address.
			if (!(profileProjDefaults.IsProfileDefinedStatement
				&& EDPL.GetModelStatementLocalCodeFromAddress(_model.EstData, out stateCode)))
			{
				SysAction.RunAction(OnComplete);
				return;
			}

			string newOpening = "";
			string newClosing = "";
			var useClosingStatement = state.IsAvailable(AvailableEnum.EditClosingStatement);
			// An empty state code skips the state lookup, so the profile's model statements below
			// become the candidates.
			if (!string.IsNullOrEmpty(stateCode))
			{
				newOpening = GetDefaultStatement(profileProjDefaults, stateCode, false);
				if (useClosingStatement)
				{
					newClosing = GetDefaultStatement(profileProjDefaults, stateCode, true);
				}
			}

			// Set when either statement came from the state table. It only chooses the wording of
			// the question.
			var stateDefaultFound = false;
			if (string.IsNullOrEmpty(newOpening))
			{
				newOpening = profileProjDefaults.ModelOpeningStatement;
			}
			else
			{
				stateDefaultFound = true;
			}

			// The closing falls back to the profile default only when closing statements are in
			// use. Otherwise it stays empty.
			if (string.IsNullOrEmpty(newClosing))
			{
				if (useClosingStatement)
					newClosing = profileProjDefaults.ClosingStatement;
			}
			else
			{
				stateDefaultFound = true;
			}

			Action<string, string> toRunWhenBothStatementsReady = (openingText, closingText) =>
			{
				// Compared with current-culture rules against the PRM's existing texts. The
				// closing counts only when closing statements are in use. If all compared texts
				// match, OnComplete runs without a question.
				bool openingIsEqual = (string.Compare(openingText, prm.OpeningStatement, StringComparison.CurrentCulture) == 0);
				if (openingIsEqual)
				{
					if (useClosingStatement)
					{
						openingIsEqual = (string.Compare(closingText, prm.ClosingStatement, StringComparison.CurrentCulture) == 0);
					}
				}

				if (openingIsEqual) // No change
				{
					SysAction.RunAction(OnComplete);
				}
				else
				{
					// Example: a state default found with closing statements off gives
					// DEFAULT_OPEN_STATEMENT_FOR_STATE(stateCode). No state default with closing
					// on gives DEFAULT_OPEN_CLOSE_STATEMENT.
					var message = stateDefaultFound
						? useClosingStatement
							  ? Res.DEFAULT_OPEN_CLOSE_STATEMENT_FOR_STATE(stateCode)
							  : Res.DEFAULT_OPEN_STATEMENT_FOR_STATE(stateCode)
						: useClosingStatement
							  ? Res.DEFAULT_OPEN_CLOSE_STATEMENT
							  : Res.DEFAULT_OPEN_STATEMENT;

					// Yes writes the resolved texts into the PRM and marks the estimate changed.
					// No leaves them as they are. OnComplete runs in both cases.
					Action<bool> wasAnsweredYesDelegate = wasAnsweredYes =>
					{
						if (wasAnsweredYes)
						{
							prm.OpeningStatement = openingText ?? "";
							if (useClosingStatement)
							{
								prm.ClosingStatement = closingText ?? "";
							}

							estData.Changed = true;
						}

						SysAction.RunAction(OnComplete);
					};
					AskYesNoQuestion(message, wasAnsweredYesDelegate);
				}
			};

			// The closing slot is filled by an asynchronous fetch or, when closing statements are
			// off, at once with an empty string. Either way, the pair completes as soon as the
			// opening text arrives.
			if (useClosingStatement)
			{
				EDPL.GetStatementTextAsync(state, newClosing, closingStatement =>
				{
					SetStatementAndRunActionWhenBothStatementsReady(closingStatement, true, toRunWhenBothStatementsReady);
				});
			}
			else
			{
				SetStatementAndRunActionWhenBothStatementsReady(string.Empty, true, toRunWhenBothStatementsReady);
			}
			// The opening text is resolved asynchronously. Whichever callback completes the pair
			// runs the comparison and any question.
			EDPL.GetStatementTextAsync(state, newOpening, statement =>
			{
				SetStatementAndRunActionWhenBothStatementsReady(statement, false, toRunWhenBothStatementsReady);
			});
		}

		#endregion State Change Statements

	}
}
