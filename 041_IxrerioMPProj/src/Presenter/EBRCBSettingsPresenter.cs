/*
 * Drives a dialog for choosing a policy type and assigning EBRCB, Fraud Language and SDCP document
 * codes to the state and country rows of a smart list. The constructor wires the commands and
 * smart-list events, then asynchronously loads the policy types, and the chosen one refills the
 * list. Selecting rows rebuilds _toChange, and each apply command turns _toChange into
 * PCALinkRecords that are written through Update once Authenticate succeeds. The picker dialogs
 * and the RTF viewer are shown through delegates the host assigns. Each picker or viewer is
 * subscribed when it opens and unsubscribed in its close handler.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Security.Principal;
using System.Windows;
using System.Windows.Input;
using Core.Data;
using Core.MP.Model.UI.Extended;
using Core.MP.Presenter;
using Core.MP.Presenter.UI.Extended;
using Core.Sys;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Proj.Model;
using Core.Interface.ITables;

namespace Ixrerio.MP.Proj.Presenter
{
	public class EBRCBSettingsPresenter : PresenterDialog<EBRCBSettingsModel>
	{
		/// <summary>
		/// These three flags are always set together by UpdateButtons from ToChangeNotEmpty, so all
		/// three apply buttons enable and disable as one.
		/// </summary>
		private bool _btnApplyEbrcbChangesEnabled;
		private bool _btnFraudEnabled;
		private bool _btnSDCPEnabled;
		/// <summary>
		/// The document last shown in the RTF editor, kept so that GetCultureRtfContent can read
		/// another language from it when the editor asks to reload.
		/// </summary>
		private MultLangTextDoc _currentMlDoc;
		/// <summary>
		/// The editor model and presenter are kept so that RtfEditorDialogWindowClosed can detach
		/// its handlers and ReloadRtfContent can push new text.
		/// </summary>
		private RtfEditorDialogModel _currentRtfEditorDialogModel;
		private RtfEditorDialogPresenter _currentRtfEditorDialogPresenter;
		/// <summary>
		/// Holds the picker dialog that is open now; each picker callback overwrites it, and each
		/// close handler detaches its events and sets it back to null.
		/// </summary>
		private EBRCBDocSLPresenter _ebrcbSlPresenter;
		/// <summary>
		/// The rows the apply commands act on, rebuilt from the grid selection in
		/// _SLPresenter_SelectionChanged and replaced by matching rows in UpdateLinks.
		/// </summary>
		private readonly List<EBRCBSettingsModel.EbrcbClass> _toChange = new List<EBRCBSettingsModel.EbrcbClass>();

		/// <summary>
		/// Handlers are attached before UpdatePolicyType starts its async lookup, so the first
		/// callbacks find a fully wired presenter.
		/// </summary>
		public EBRCBSettingsPresenter([NotNull] EBRCBSettingsModel model) : base(model)
		{
			this.SLPresenter = new SmartListPresenter(_model, false);
			this.SfPolicyTypeSmartListCommand = new RelayCommand(OnSfPolicyTypeSmartListClick);
			this.SfEbrcbSmartListCommand = new RelayCommand(OnEbrcbSmartListClick);
			this.SfFraudSmartListCommand = new RelayCommand(OnFraudSlClick);
			this.SfSDCPSmartListCommand = new RelayCommand(OnSDCPSlClick);
			this.ApplyEbrcbChangesCommand = new RelayCommand(OnApplyEbrcbChanges);
			this.ApplyFraudCommand = new RelayCommand(OnBtnFraudClick);
			this.ApplySDCPCommand = new RelayCommand(OnBtnSDCPClick);
			this.PublishCommand = new RelayCommand(OnPublishClick);
			this.CloseCommand = new RelayCommand(OnCloseClick);

			this.SLPresenter.SelectionChanged += this._SLPresenter_SelectionChanged;
			this.SLPresenter.MouseDoubleClick += this._SLPresenter_MouseDoubleClick;

			this.UpdatePolicyType();
		}

		public override void Initialized()
		{
			
		}

		/// <summary>
		/// Detaches the two smart-list handlers that the constructor attached; call this when the
		/// dialog is discarded.
		/// </summary>
		public void CleanupPresenter()
		{
			this.SLPresenter.SelectionChanged -= this._SLPresenter_SelectionChanged;
			this.SLPresenter.MouseDoubleClick -= this._SLPresenter_MouseDoubleClick;
		}

		[NotNull] public ICommand SfPolicyTypeSmartListCommand { get; private set; }
		[NotNull] public ICommand SfEbrcbSmartListCommand { get; private set; }
		[NotNull] public ICommand SfFraudSmartListCommand { get; private set; }
		[NotNull] public ICommand SfSDCPSmartListCommand { get; private set; }
		[NotNull] public ICommand ApplyEbrcbChangesCommand { get; private set; }
		[NotNull] public ICommand ApplyFraudCommand { get; private set; }
		[NotNull] public ICommand ApplySDCPCommand { get; private set; }
		[NotNull] public ICommand PublishCommand { get; private set; }
		[NotNull] public ICommand CloseCommand { get; private set; }
		[NotNull] public SmartListPresenter SLPresenter { get; private set; }

		[NotNull]
		public IXm8State Xm8State
		{
			get { return this._model.Xm8State; }
		}

		public bool ReadOnly
		{
			get { return this._model.ReadOnly; }
		}

		/// <summary>
		/// Every set raises a change notification, even when the value is unchanged, so the view's
		/// binding is refreshed on each UpdateButtons call.
		/// </summary>
		public bool BtnApplyEbrcbChangesEnabled
		{
			get { return this._btnApplyEbrcbChangesEnabled; }
			set
			{
				this._btnApplyEbrcbChangesEnabled = value;
				OnChange(() => this.BtnApplyEbrcbChangesEnabled);
			}
		}

		public bool BtnFraudEnabled
		{
			get { return this._btnFraudEnabled; }
			set
			{
				this._btnFraudEnabled = value;
				OnChange(() => this.BtnFraudEnabled);
			}
		}

		public bool BtnSDCPEnabled
		{
			get { return this._btnSDCPEnabled; }
			set
			{
				this._btnSDCPEnabled = value;
				OnChange(() => this.BtnSDCPEnabled);
			}
		}

		/// <summary>
		/// The smart-field texts are stored on the model, not here, so the model and the view see
		/// the same value.
		/// </summary>
		[CanBeNull]
		public string SmartFieldPolicyTypeText
		{
			get { return this._model.SmartFieldPolicyTypeText; }
			set
			{
				this._model.SmartFieldPolicyTypeText = value;
				OnChange(() => this.SmartFieldPolicyTypeText);
			}
		}

		[CanBeNull]
		public string SmartFieldEbrcbText
		{
			get { return this._model.SmartFieldEbrcbText; }
			set
			{
				this._model.SmartFieldEbrcbText = value;
				OnChange(() => this.SmartFieldEbrcbText);
			}
		}

		[CanBeNull]
		public string SmartFieldFraudText
		{
			get { return this._model.SmartFieldFraudText; }
			set
			{
				this._model.SmartFieldFraudText = value;
				OnChange(() => this.SmartFieldFraudText);
			}
		}

		[CanBeNull]
		public string SmartFieldSDCPText
		{
			get { return this._model.SmartFieldSDCPText; }
			set
			{
				this._model.SmartFieldSDCPText = value;
				OnChange(() => this.SmartFieldSDCPText);
			}
		}

		/// <summary>
		/// Raises no change notification of its own; views see it only through the three
		/// Btn...Enabled properties that UpdateButtons copies it into.
		/// </summary>
		public bool ToChangeNotEmpty
		{
			get { return this._toChange.Count > 0; }
		}

		/// <summary>
		/// Read fresh on each access from the permission state, with no change notification.
		/// </summary>
		public bool PublishVisible
		{
			get { return Xm8State.IsAvailable(AvailableEnum.Prem_Memo_Admin); }
		}

		/// <summary>
		/// Reacts only to a mouse-button event whose original source sits inside a GridViewCell
		/// whose column has a header. The header text is then matched against the UniqueName values
		/// of the smart-list columns.
		/// </summary>
		private void _SLPresenter_MouseDoubleClick(object sender, EventArgs e)
		{
			MouseButtonEventArgs mouseUp = e as MouseButtonEventArgs;
			if (mouseUp == null)
			{
				return;
			}

			FrameworkElement ori = mouseUp.OriginalSource as FrameworkElement;
			GridViewCell cell = ori == null ? null : ori.ParentOfType<GridViewCell>();
			if (cell == null || cell.Column == null || cell.Column.Header == null)
			{
				return;
			}
			string sSelectedColumn = cell.Column.Header.ToString();

			// The row passed on is the list's current item, and the column comes from the clicked
			// cell.
			GridViewDoubleClick(this.SLPresenter.CurrentItem, sSelectedColumn);
		}

		/// <summary>
		/// Picks the document kind from the clicked column, reads that row's code, fetches the
		/// multi-language document asynchronously and opens it read-only. A column matching none of
		/// the three does nothing. Only the EBRCB lookup also takes the policy string.
		/// </summary>
		public void GridViewDoubleClick([NotNull] SmartListRow row, [NotNull] string sSelectedColumn)
		{
			if (row == null)
			{
				return;
			}
			if (sSelectedColumn == _model.EbrcbSlc.UniqueName)
			{
				string policyString = _model.PolicyString;
				string ebrcb = row.GetColVal("EBRCB").ToString();
				IXm8State xm8State = this.Xm8State;
				EBRCBSettingsModel.GetPCADocAsync(policyString, ebrcb, xm8State, mlDoc => { DoShowRtfEditor(mlDoc, true); });
			}
			else if (sSelectedColumn == _model.FraudSlc.UniqueName)
			{
				string fraud = row.GetColVal("Fraud").ToString();
				IXm8State xm8State = this.Xm8State;
				EBRCBSettingsModel.GetFraudLanguageDocAsync(fraud, xm8State, mlDoc => { DoShowRtfEditor(mlDoc, true); });
			}
			else if (sSelectedColumn == _model.SDCPSlc.UniqueName)
			{
				string sdcp = row.GetColVal("SDCP").ToString();
				IXm8State xm8State = this.Xm8State;
				EBRCBSettingsModel.GetSDCPDocAsync(sdcp, xm8State, mlDoc => { DoShowRtfEditor(mlDoc, true); });
			}
		}

		/// <summary>
		/// A null document is ignored. Otherwise the document is stored so that language switching
		/// can read it. ReloadContent and WindowClosedEvent are subscribed, the text for the
		/// current culture is loaded, and the host's ShowRtfEditorDialog delegate is run through
		/// SysAction.RunAction.
		/// </summary>
		private void DoShowRtfEditor([NotNull] MultLangTextDoc mlDoc, bool showReadOnly)
		{
			if (mlDoc != null)
			{
				this._currentMlDoc = mlDoc;
				var dlgModel = new RtfEditorDialogModel(showReadOnly, this.Xm8State);
				this._currentRtfEditorDialogModel = dlgModel;
				this._currentRtfEditorDialogModel.ReloadContent += ReloadRtfContent;
				var dialog = new RtfEditorDialogPresenter(dlgModel);
				this._currentRtfEditorDialogPresenter = dialog;
				this._currentRtfEditorDialogPresenter.ShowLanguageMenu = true;
				this._currentRtfEditorDialogPresenter.WindowClosedEvent += RtfEditorDialogWindowClosed;
				dialog.RtfText = GetCultureRtfContent(Cultures.Current);
				SysAction.RunAction(ShowRtfEditorDialog, dialog);
			}
		}

		/// <summary>
		/// Detaches the two handlers attached in DoShowRtfEditor, using the presenter and model
		/// held in the fields.
		/// </summary>
		private void RtfEditorDialogWindowClosed([NotNull] RtfEditorDialogModel returnedModel)
		{
			this._currentRtfEditorDialogModel.ReloadContent -= ReloadRtfContent;
			this._currentRtfEditorDialogPresenter.WindowClosedEvent -= RtfEditorDialogWindowClosed;
		}

		/// <summary>
		/// Returns the Text of the requested culture from _currentMlDoc. When Get leaves no entry,
		/// the Text of a fresh LangTextDoc is returned. With no stored document the result is
		/// String.Empty.
		/// </summary>
		[NotNull]
		private string GetCultureRtfContent([NotNull] string culture)
		{
			if (this._currentMlDoc != null)
			{
				LangTextDoc langDoc = new LangTextDoc();
				this._currentMlDoc.Get(culture, out langDoc);
				if (langDoc == null)
				{
					langDoc = new LangTextDoc();
				}

				return langDoc.Text;
			}
			else
			{
				return String.Empty;
			}
		}

		/// <summary>
		/// A null culture from the editor falls back to "en-us"; nothing happens if no editor has
		/// been opened.
		/// </summary>
		private void ReloadRtfContent([CanBeNull] string culture)
		{
			if (this._currentRtfEditorDialogPresenter != null)
			{
				this._currentRtfEditorDialogPresenter.RtfText = GetCultureRtfContent(culture ?? "en-us");
			}
		}

		/// <summary>
		/// Rebuilds _toChange from the selected rows. Each row becomes an EbrcbClass built from its
		/// State, its Country decoded by CountryCode.GetFromCode, the current PolicyString, and the
		/// row's Fraud, SDCP and EBRCB codes. With no GetSelectedRows delegate the list ends up
		/// empty and the buttons are disabled.
		/// </summary>
		private void _SLPresenter_SelectionChanged(object sender, EventArgs e)
		{
			List<SmartListRow> selectedRows = new List<SmartListRow>();
			if (this._model.GetSelectedRows != null)
			{
				selectedRows = this._model.GetSelectedRows();
			}

			EBRCBSettingsModel.EbrcbClass clazz;
			// Cleared before the loop so that the selection replaces the earlier set rather than
			// adding to it.
			this._toChange.Clear();
			foreach (SmartListRow selectedRow in selectedRows)
			{
				clazz = new EBRCBSettingsModel.EbrcbClass(selectedRow.GetColVal("State").ToString(),
					CountryCode.GetFromCode(selectedRow.GetColVal("Country").ToString()), 
					_model.PolicyString,
					new EBRCBSettingsModel.EbrcbItemClass(selectedRow.GetColVal("Fraud").ToString(),
						selectedRow.GetColVal("SDCP").ToString(),
						selectedRow.GetColVal("EBRCB").ToString()));
				this._toChange.Add(clazz);
			}
			UpdateButtons();
		}

		/// <summary>
		/// Links every row in _toChange to the Fraud code in the smart field under the fixed type
		/// "Fraud Language", then refreshes the display once the write completes.
		/// </summary>
		public void OnBtnFraudClick()
		{
			Update("Fraud Language", SmartFieldFraudText, true);
		}

		public void OnBtnSDCPClick()
		{
			Update("SDCP", SmartFieldSDCPText, true);
		}

		public void OnCloseClick()
		{
			CloseWindow();
		}

		public void OnPublishClick()
		{
			_model.Publish();
		}

		/// <summary>
		/// For EBRCB the link type is the current policy string rather than a fixed literal, so
		/// links are kept per policy type.
		/// </summary>
		public void OnApplyEbrcbChanges()
		{
			Update(_model.PolicyString, SmartFieldEbrcbText, true);
		}

		/// <summary>
		/// Loads the selection items for "Policy Type" and opens the picker in the callback.
		/// </summary>
		public void OnSfPolicyTypeSmartListClick()
		{
			this.Xm8State.Xm8Tables.PCA.GetSelectionItemsAsync("Policy Type", SfPolicyTypeSmartListClickCallBack);
		}

		private void SfPolicyTypeSmartListClickCallBack ([NotNull] System.Collections.ObjectModel.ObservableCollection<PCASelectionItem> Items)
		{
			var model = new EBRCBDocSLModel(this.SmartFieldEbrcbText, 0, "Policy Type", PCATypeEnum.PolicyType, Items,
				this.Xm8State);
			this._ebrcbSlPresenter = new EBRCBDocSLPresenter(model);
			this._ebrcbSlPresenter.RefreshLinks += this.RefreshLinks;
			this._ebrcbSlPresenter.UpdateLinks += UpdateLinks;
			this._ebrcbSlPresenter.WindowClosedEvent += OnEbrcbDocSlFromPolicyTypeClosed;
			SysAction.RunAction(ShowEbrcbDocSL, _ebrcbSlPresenter);
		}

		/// <summary>
		/// Only an accepted dialog with at least one key changes anything. The first column of the
		/// first key becomes PolicyString, and the other three fields are blanked because they
		/// belonged to the earlier policy type. The list is then refilled. The handlers are
		/// detached whether or not the dialog was accepted.
		/// </summary>
		private void OnEbrcbDocSlFromPolicyTypeClosed([NotNull] EBRCBDocSLModel returnedModel)
		{
			List<object[]> selectedKeys = returnedModel.SelectedKeys;
			if (returnedModel.DialogAccepted && selectedKeys.Count > 0)
			{
				// A key whose first column is not a string yields null here through the as cast.
				_model.PolicyString = selectedKeys[0][0] as string;
				this.SmartFieldPolicyTypeText = _model.PolicyString;
				this.SmartFieldEbrcbText = String.Empty;
				this.SmartFieldFraudText = String.Empty;
				this.SmartFieldSDCPText = String.Empty;
				_model.FillSmartList(false);
			}
			this._ebrcbSlPresenter.WindowClosedEvent -= OnEbrcbDocSlFromPolicyTypeClosed;
			this._ebrcbSlPresenter.RefreshLinks -= this.RefreshLinks;
			this._ebrcbSlPresenter.UpdateLinks -= UpdateLinks;
			this._ebrcbSlPresenter = null;
		}

		/// <summary>
		/// EBRCB documents are listed under the current policy string, so the picker offers only
		/// documents of that policy type.
		/// </summary>
		public void OnEbrcbSmartListClick()
		{
			this.Xm8State.Xm8Tables.PCA.GetSelectionItemsAsync(_model.PolicyString, SfEbrcbSmartListClickCallBack);
		}

		private void SfEbrcbSmartListClickCallBack([NotNull] System.Collections.ObjectModel.ObservableCollection<PCASelectionItem> Items)
		{
			var model = new EBRCBDocSLModel(this.SmartFieldEbrcbText, 0, _model.PolicyString, PCATypeEnum.Doc, Items, this.Xm8State);
			this._ebrcbSlPresenter = new EBRCBDocSLPresenter(model);
			this._ebrcbSlPresenter.RefreshLinks += this.RefreshLinks;
			this._ebrcbSlPresenter.UpdateLinks += UpdateLinks;
			this._ebrcbSlPresenter.WindowClosedEvent += OnEbrcbSmartlistDocSlFromEbrcbClosed;
			SysAction.RunAction(ShowEbrcbDocSL, _ebrcbSlPresenter);
		}

		/// <summary>
		/// Only sets the field text; the link is written later by ApplyEbrcbChangesCommand.
		/// </summary>
		private void OnEbrcbSmartlistDocSlFromEbrcbClosed([NotNull] EBRCBDocSLModel returnedModel)
		{
			List<object[]> selectedKeys = returnedModel.SelectedKeys;
			if (returnedModel.DialogAccepted && selectedKeys.Count > 0)
			{
				this.SmartFieldEbrcbText = selectedKeys[0][0] as string;
			}
			this._ebrcbSlPresenter.WindowClosedEvent -= OnEbrcbSmartlistDocSlFromEbrcbClosed;
			this._ebrcbSlPresenter.RefreshLinks -= this.RefreshLinks;
			this._ebrcbSlPresenter.UpdateLinks -= UpdateLinks;
			this._ebrcbSlPresenter = null;
		}

		public void OnFraudSlClick()
		{
			this.Xm8State.Xm8Tables.PCA.GetSelectionItemsAsync("Fraud Language", SfFraudSmartListClickCallBack);
		}

		public void OnSDCPSlClick()
		{
			this.Xm8State.Xm8Tables.PCA.GetSelectionItemsAsync("SDCP", SfSDCPSmartListClickCallBack);
		}

		/// <summary>
		/// Same pattern as the policy-type picker, with the fixed type "Fraud Language"; the result
		/// goes to SmartFieldFraudText in OnSmartlistDocSlFromFraudClosed.
		/// </summary>
		private void SfFraudSmartListClickCallBack([NotNull] System.Collections.ObjectModel.ObservableCollection<PCASelectionItem> Items)
		{
			var model = new EBRCBDocSLModel(this.SmartFieldEbrcbText, 0, "Fraud Language", PCATypeEnum.Fraud, Items, this.Xm8State);
			this._ebrcbSlPresenter = new EBRCBDocSLPresenter(model);
			this._ebrcbSlPresenter.RefreshLinks += this.RefreshLinks;
			this._ebrcbSlPresenter.UpdateLinks += UpdateLinks;
			this._ebrcbSlPresenter.WindowClosedEvent += OnSmartlistDocSlFromFraudClosed;
			SysAction.RunAction(ShowEbrcbDocSL, _ebrcbSlPresenter);
		}

		/// <summary>
		/// Same pattern for "SDCP", with the result going to SmartFieldSDCPText.
		/// </summary>
		private void SfSDCPSmartListClickCallBack([NotNull] System.Collections.ObjectModel.ObservableCollection<PCASelectionItem> Items)
		{
			var model = new EBRCBDocSLModel(this.SmartFieldEbrcbText, 0, "SDCP", PCATypeEnum.SDCP, Items, this.Xm8State);
			this._ebrcbSlPresenter = new EBRCBDocSLPresenter(model);
			this._ebrcbSlPresenter.RefreshLinks += this.RefreshLinks;
			this._ebrcbSlPresenter.UpdateLinks += UpdateLinks;
			this._ebrcbSlPresenter.WindowClosedEvent += OnSmartlistDocSlFromSDCPClosed;
			SysAction.RunAction(ShowEbrcbDocSL, _ebrcbSlPresenter);
		}

		private void OnSmartlistDocSlFromFraudClosed([NotNull] EBRCBDocSLModel returnedModel)
		{
			List<object[]> selectedKeys = returnedModel.SelectedKeys;
			if (returnedModel.DialogAccepted && selectedKeys.Count > 0)
			{
				this.SmartFieldFraudText = selectedKeys[0][0] as string;
			}
			this._ebrcbSlPresenter.WindowClosedEvent -= OnSmartlistDocSlFromFraudClosed;
			this._ebrcbSlPresenter.RefreshLinks -= this.RefreshLinks;
			this._ebrcbSlPresenter.UpdateLinks -= UpdateLinks;
			this._ebrcbSlPresenter = null;
		}

		private void OnSmartlistDocSlFromSDCPClosed([NotNull] EBRCBDocSLModel returnedModel)
		{
			List<object[]> selectedKeys = returnedModel.SelectedKeys;
			if (returnedModel.DialogAccepted && selectedKeys.Count > 0)
			{
				this.SmartFieldSDCPText = selectedKeys[0][0] as string;
			}
			this._ebrcbSlPresenter.WindowClosedEvent -= OnSmartlistDocSlFromSDCPClosed;
			this._ebrcbSlPresenter.RefreshLinks -= this.RefreshLinks;
			this._ebrcbSlPresenter.UpdateLinks -= UpdateLinks;
			this._ebrcbSlPresenter = null;
		}

		private void UpdateButtons()
		{
			BtnApplyEbrcbChangesEnabled = ToChangeNotEmpty;
			BtnFraudEnabled = ToChangeNotEmpty;
			BtnSDCPEnabled = ToChangeNotEmpty;
		}

		/// <summary>
		/// Raised by an open picker; refreshes keys, policy type and buttons through UpdateDisplay.
		/// </summary>
		private void RefreshLinks()
		{
			this.UpdateDisplay();
		}

		/// <summary>
		/// Passes null as the selector; the callback keeps only items whose Type is "Policy Type".
		/// </summary>
		private void UpdatePolicyType()
		{
			this.Xm8State.Xm8Tables.PCA.GetSelectionItemsAsync(null, UpdatePolicyTypeCallBack);
		}

		/// <summary>
		/// Keeps the field's previous text, blanks the field, then looks for a "Policy Type" item
		/// whose Code equals that text. A match reloads that item. With no match, the "Homeowner"
		/// item is used. If neither exists, the field stays empty and the list is not refilled.
		/// </summary>
		private void UpdatePolicyTypeCallBack([NotNull] System.Collections.ObjectModel.ObservableCollection<PCASelectionItem> items)
		{
			this._model.Items = items;

			string smartFieldText = this.SmartFieldPolicyTypeText;
			this.SmartFieldPolicyTypeText = String.Empty;

			if (this._model.Items == null)
			{
				return;
			}

			PCASelectionItem homeownerItem = null;
			foreach (PCASelectionItem item in this._model.Items)
			{
				if (item.Type != "Policy Type")
				{
					continue;
				}

				//If the existing policy type on the view can still be found, read it.
				if (smartFieldText == item.Code)
				{
					this.Xm8State.Xm8Tables.PCA.GetAsync(item.Type, item.Code,
						retPcaDoc => { SetPolicyStringAndSmartfieldText(retPcaDoc, item.Code); });

					// Returning here ends the loop and also skips the Homeowner fallback below.
					return;
				}

				if (item.Code == "Homeowner")
				{
					homeownerItem = item;
				}
			}

			if (homeownerItem != null)
			{
				this.Xm8State.Xm8Tables.PCA.GetAsync(homeownerItem.Type, homeownerItem.Code, retPcaDoc => { SetPolicyStringAndSmartfieldText(retPcaDoc, homeownerItem.Code); });
			}
		}

		/// <summary>
		/// PolicyString and the field change only when the document has text in the current
		/// culture. The list is refilled in every case, using whatever PolicyString the model
		/// holds.
		/// </summary>
		private void SetPolicyStringAndSmartfieldText([NotNull] PCADocRecord pcaDocRecord, [NotNull] string itemCode)
		{
			MultLangTextDoc policyType = pcaDocRecord.Doc;
			if (policyType != null)
			{
				LangTextDoc langText;
				if (policyType.Get(Cultures.Current, out langText))
				{
					this._model.PolicyString = itemCode;
					this.SmartFieldPolicyTypeText = langText.Text;
				}
			}
			_model.FillSmartList(false);
		}

		/// <summary>
		/// Finds, for each doc code, the rows of the current policy string whose Fraud, SDCP or
		/// EBRCB code (chosen by pcaType, with any other type comparing EBRCB) equals it. For each
		/// code it then calls Update with an empty Code and no refresh, and refreshes once at the
		/// end.
		/// </summary>
		private void UpdateLinks([NotNull] string sfPolicyTypeText, [NotNull] List<string> docCodes, PCATypeEnum pcaType)
		{
			// Cleared only once, so matches pile up across doc codes. With codes A and B matching
			// two rows and one row, the first Update sends two records and the second sends three.
			this._toChange.Clear();
			foreach (string docCode in docCodes)
			{
				foreach (EBRCBSettingsModel.EbrcbClass ebrcb in this._model.DataList.EbrcbList)
				{
					bool add = false;
					switch (pcaType)
					{
						case PCATypeEnum.Fraud:
							if (ebrcb.Info.Fraud == docCode)
							{
								add = true;
							}
							break;
						case PCATypeEnum.SDCP:
							if (ebrcb.Info.SDCP == docCode)
							{
								add = true;
							}
							break;
						default:
							if (ebrcb.Info.Ebrcb == docCode)
							{
								add = true;
							}
							break;
					}
					if (ebrcb.PolicyString == this._model.PolicyString)
					{
						if (add)
						{
							var a = new EBRCBSettingsModel.EbrcbClass(ebrcb.State, ebrcb.Country, _model.PolicyString, new EBRCBSettingsModel.EbrcbItemClass(ebrcb.Info.Fraud,
								ebrcb.Info.SDCP, ebrcb.Info.Ebrcb));
							this._toChange.Add(a);
						}
					}
				}
				//Update PCA links for each selection.
				Update(sfPolicyTypeText, "", false);
			}
			UpdateDisplay();
		}

		private void UpdateDisplay()
		{
			// Stores the keys of the selected rows on the model before UpdatePolicyType triggers a
			// refill of the list.
			this._model.SelectedKeys = SLPresenter.GetKeys(_model.GetSelectedRows());

			//Updates the Policy Type Fields.
			this.UpdatePolicyType();

			this.UpdateButtons();
		}

		/// <summary>
		/// Builds one PCALinkRecord per _toChange entry, taking State and Country from the entry
		/// and Code and Type from the arguments, and sends them all in one UpdateOrAddAsync call.
		/// Three selected rows and the Fraud button give three records of type "Fraud Language"
		/// with the field's code.
		/// </summary>
		private void Update([NotNull] string sfPolicyTypeText, [NotNull] string docCode, bool updateDisplay)
		{
			var linkRecords = new List<PCALinkRecord>();
			// When Authenticate fails, nothing is written and no refresh happens.
			if (Authenticate())
			{
				foreach (EBRCBSettingsModel.EbrcbClass ebrcbclazz in this._toChange)
				{
					var a = new PCALinkRecord
						{
							Code = docCode,
							State = ebrcbclazz.State,
							Type = sfPolicyTypeText,
							Country = ebrcbclazz.Country
						};
					linkRecords.Add(a);
				}
				if (this.Xm8State != null)
				{
					this.Xm8State.Xm8Tables.PCAModify.UpdateOrAddAsync(linkRecords, () =>
					{
						if(updateDisplay)
							this.UpdateDisplay();
					});
				}
			}
		}

		/// <summary>
		/// Tries three steps in order: an existing PCAModify table, SetPCAModifyIfAllowed, then a
		/// login prompt for the current Windows user.
		/// </summary>
		private bool Authenticate()
		{
			if (this.Xm8State.Xm8Tables.PCAModify != null)
			{
				return true;
			}

			if (this.Xm8State.Xm8Tables.SetPCAModifyIfAllowed())
			{
				return true;
			}

			WindowsIdentity currentWindowsIdentity = WindowsIdentity.GetCurrent();
			string user = currentWindowsIdentity == null ? String.Empty : currentWindowsIdentity.Name;
			int backslashPos = user.IndexOf('\\');
			if (backslashPos >= 0)
			{
				user = user.Substring(backslashPos + 1);
			}
			return ShowLoginDialog(user);
		}

		/// <summary>
		/// Returns false when the host has not assigned ShowLoginDialog_, which makes Update skip
		/// the write.
		/// </summary>
		public bool ShowLoginDialog([NotNull] string user)
		{
			bool flag = false;
			Func<string, bool> showLoginDialog = this.ShowLoginDialog_;
			if (showLoginDialog != null)
			{
				flag = showLoginDialog(user);
			}
			return flag;
		}

		/// <summary>
		/// Delegates the host view assigns so that this presenter can show windows without
		/// referencing the view itself.
		/// </summary>
		public Action<MultLangTextDoc, string, string, bool, bool> OpenPCAForm;
		public Action<RtfEditorDialogPresenter> ShowRtfEditorDialog;
		public Action<EBRCBDocSLPresenter> ShowEbrcbDocSL;
		public Func<string, bool> ShowLoginDialog_;
	}
}
