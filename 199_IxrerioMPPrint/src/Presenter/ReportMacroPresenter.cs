/*
 * Drives the report macro tab of the print screen: a smart list of macro rows, add and edit
 * dialogs, merge and PDF check boxes, and view, print, export and upload actions. A selection
 * change in the list does three things: it rebuilds the image and sketch options, sets the merge
 * box, and enables the action buttons only when exactly one row is selected. The actions don't run
 * a macro here. They parse the current row's documents and raise ProcessMacro with the selected
 * code, the state's instance and user id, the PDF and merge flags, and the action. A static helper
 * finds a custom document template by code and returns bytes from the template collection
 * replacer.
 */
namespace Ixrerio.MP.Print.Presenter
{
	#region

	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Linq;
	using System.Linq.Expressions;
	using System.Windows;
	using System.Windows.Input;
	using Core.Interface.ITables;
	using Core.MP.Model;
	using Core.MP.Presenter;
	using Core.MP.ViewModel;
	using Core.Sys.Windows;
	using Core.Sys.Windows.ButtonControllers;
	using Core.Sys.XactDocs;
	using Jalterel.Core.Project.Extensions.ProjDoc;
	using Jalterel.Core.Project.Report;
	using Ixrerio.Busi.EstimateData;
	using Ixrerio.Data.Contact;
	using Ixrerio.Data.ProjDoc;
	using Ixrerio.Data.Res;
	using Ixrerio.Data.SmartListRows;
	using Ixrerio.Interface.ITables;
	using Ixrerio.MP.Print.Model;
	using Ixrerio.Rpt.DataParse;
	using Ixrerio.MP.Global;
	using Ixrerio.MP.Global.Model;
	using Ixrerio.Busi.ThirdParty;
	using Ixrerio.Busi.CustomForms;
	using Core.Data.SmartListRows;
	using Jalterel.Core.Project.CustomForms;
	using PrintFormat = Core.Rpt.Data.PrintFormat;

	#endregion

	public class ReportMacroPresenter : Presenter<ReportMacroModel>, IPrintPresenter
	{

		public Ixrerio.Busi.EstimateData.EstData EstData
		{
			get { return _model.EstData; }
		}

		/// <summary>
		/// The constructor fills this with the export list and both email buttons, to hide them on
		/// this tab.
		/// </summary>
		public List<PrintFormPresenter.PrintButtons> HiddenPrintButtons { get; private set; }

		public bool Merge
		{
			get { return _model.Merge; }
			set { _model.Merge = value; }
		}

		public bool ConvertToPdf
		{
			get { return _model.ConvertToPdf; }
			set { _model.ConvertToPdf = value; }
		}

		public string Name
		{
			get { return _model.Name; }
		}

		public ObservableCollection<CheckBoxController> PrintSelectionItems
		{
			get { return _model.PrintSelectionItems; }
			set
			{
				_model.PrintSelectionItems = value;
				OnChange(() => PrintSelectionItems);
			}
		}

		public PrintControl PrintType
		{
			get { return _model.PrintType; }
		}

		public SmartListPresenter ReportMacroSmartListPresenter { get; set; }

		public ObservableCollection<ReportTemplateSelectionItem> Reports
		{
			get { return _model.Reports; }
			set
			{
				_model.Reports = value;
				OnChange(() => Reports);
			}
		}

		public HorizontalAlignment TabButtonAlignment
		{
			get { return HorizontalAlignment.Right; }
		}

		public ButtonListModel TabButtonList { get; set; }
		internal ButtonController ViewButton { get; set; }
		internal ButtonController PrintButton { get; set; }
		internal ButtonController ExportButton { get; set; }
		internal ButtonController UploadButton { get; set; }
		public bool IsSelected { get; set; }

		public event Action<RptMacrosViewPresenter> PresentRptMacrosView;
		public event Action<string, int, long, bool, bool, 
			ReportMacroDocs, ReportMacroAction> ProcessMacro;
		
		/// <summary>
		/// Last merge choice made while the merge box was enabled; it is restored when a later
		/// selection enables merging again.
		/// </summary>
		private bool _merge;
		/// <summary>
		/// Cast once from the model's list model; it reloads the list after an accepted add or edit
		/// dialog.
		/// </summary>
		private readonly ReportMacroSLModel _reportMacroSLModel;

		public ReportMacroPresenter(ReportMacroModel model)
			: base(model)
		{
			// Created up front so UpdatePrintSelectionItems can clear and fill it without a null
			// check.
			PrintSelectionItems = new ObservableCollection<CheckBoxController>();
			_reportMacroSLModel = (ReportMacroSLModel) model.ReportMacroSmartListModel;

			ReportMacroSmartListPresenter = new SmartListPresenter(model.ReportMacroSmartListModel, false) { ShowGroupPanel = false };

			HiddenPrintButtons = new List<PrintFormPresenter.PrintButtons> { PrintFormPresenter.PrintButtons.ExportList, PrintFormPresenter.PrintButtons.Email, PrintFormPresenter.PrintButtons.EmailList };

			// The edit and view buttons both open the edit dialog; CleanUp detaches each of these
			// four handlers.
			ReportMacroSmartListPresenter.SelectionChanged += SelectionChanged;
			ReportMacroSmartListPresenter.AddButtonClick += AddButtonClicked;
			ReportMacroSmartListPresenter.EditButtonClick += EditButtonClicked;
			ReportMacroSmartListPresenter.ViewButtonClick += EditButtonClicked;
		}

		public override void Initialized()
		{}

		/// <summary>
		/// The PDF and merge boxes start from the user's saved settings. SetButtonsAreEnabled does
		/// nothing until this method has created the merge box.
		/// </summary>
		public ButtonListModel SetupButtons()
		{
			TabButtonList = new ButtonListModel { ListOrientation = System.Windows.Controls.Orientation.Vertical };

			_model.ConvertToPdfCheckBox = new CheckBoxController(RS.CONVERT_TO_PDF,
				_model.EstData.Xm8State.UserSettings.ConvertMacroReportsToPdf, "_cb_convertMacroReportsToPdf") { Margin = new Thickness(3, 3, 10, 3) };

			_model.MergeCheckBox = new CheckBoxController(RS.MERGE_REPORTS,
				_model.EstData.Xm8State.UserSettings.MergeMacroReports, "_cb_mergeReports") {  Margin = new Thickness(3, 3, 10, 3) };

			TabButtonList.CreateButton(_model.ConvertToPdfCheckBox);
			TabButtonList.CreateButton(_model.MergeCheckBox);

			return TabButtonList;
		}

		public override void Refresh()
		{
			base.Refresh();
			
			// The as-cast skips the reload when the list model is not a ReportMacroSLModel.
			if (ReportMacroSmartListPresenter != null) (_model.ReportMacroSmartListModel as ReportMacroSLModel)?.Refresh();
		}

		private void AddButtonClicked(object sender, EventArgs e)
		{
			// The dialog gets the available report templates so a new macro can be built from
			// them. Closing the dialog reloads the list only if it was accepted.
			var addCarrierPresenter = new RptMacrosViewPresenter(new RptMacrosViewModel(Reports, _model.EstData));
			addCarrierPresenter.WindowClosedEvent += AddEditClosed;

			if (PresentRptMacrosView != null) PresentRptMacrosView(addCarrierPresenter);
		}

		private void EditButtonClicked(object sender, EventArgs e)
		{
			var row = ReportMacroSmartListPresenter.CurrentItem as ReportMacroRow;
			if (row == null) return;

			// The macro is the current profile's report macro entry of that name.
			var editCarriersPresenter = new RptMacrosViewPresenter(new RptMacrosViewModel(
				Reports, _model.EstData, row.MacroName, row.Description, row.ReportMacroDocs));

			editCarriersPresenter.WindowClosedEvent += AddEditClosed;

			if (PresentRptMacrosView != null) PresentRptMacrosView(editCarriersPresenter);
		}

		public bool OnPrint(PrintFormat format)
		{
			// GetAction maps only Preview and Print; any other format makes this throw instead of
			// returning false.
			return ActOnReportMacro(GetAction(format));
		}

		public void OnExport()
		{
			ActOnReportMacro(ReportMacroAction.Export);
		}

		public void OnUpload()
		{
			// Upload runs only when the project doc's Info.IsAsgn is true; otherwise the call does
			// nothing.
			if (((ProjectDoc)EstData.EstimateDoc).Info.IsAsgn)
			{
				ActOnReportMacro(ReportMacroAction.Upload);
			}
		}

		private bool ActOnReportMacro(ReportMacroAction action)
		{
			var reportMacroRow = ReportMacroSmartListPresenter.CurrentItem as ReportMacroRow;
			// Copying the event into a local before the null check means a handler removed in
			// between can't cause a null call.
			Action<string, int, long, bool, bool, ReportMacroDocs, ReportMacroAction> processMacro = ProcessMacro;
			if (processMacro != null && reportMacroRow != null)
			{
				var reportMacroDocs = new ReportMacroDocs();
				// The row keeps its documents as a string, so they are parsed into a
				// ReportMacroDocs before being handed on.
				reportMacroDocs.LoadFromString(reportMacroRow.ReportMacroDocs, true);
				// Ixrerio's report macros are the profile's, kept under no user: the instance and user are the state's.
				var state = _model.EstData.Xm8State;
				processMacro(_model.GetSelectedCode(), state.Instance, state.UserRecord.Xid, ConvertToPdf, Merge, reportMacroDocs, action);
			}
			// Returns true even when no handler is attached or no row is current, so callers can't
			// tell that nothing ran.
			return true;
		}

		private void SelectionChanged(object sender, EventArgs e)
		{
			SelectionChanged();
		}

		internal void SelectionChanged()
		{
			var currentItem = ReportMacroSmartListPresenter.CurrentItem as ReportMacroRow;
			
			UpdatePrintSelectionItems(currentItem);
			SetButtonsAreEnabled(currentItem);
			SetPrintEnabled();
		}

		private void AddEditClosed(RptMacrosViewModel model)
		{
			// A cancelled dialog leaves the list as it was.
			if (model.DialogAccepted) _reportMacroSLModel.Refresh();
		}

		public void SetPrintEnabled()
		{
			// With no list model or no selected-rows delegate the count is 0, so every button is
			// disabled.
			var getSelectedRows = _model.ReportMacroSmartListModel == null ? null : _model.ReportMacroSmartListModel.GetSelectedRows;
			var count = getSelectedRows == null ? 0 : getSelectedRows().Count;
			// Example: one selected row enables all four buttons, while zero rows or three rows
			// disable them all.
			var macroSelected = count == 1;
			if (ExportButton != null)
			{
				ExportButton.IsEnabled = macroSelected;
			}

			if (PrintButton != null)
			{
				PrintButton.IsEnabled = macroSelected;
			}
			if (ViewButton != null)
			{
				ViewButton.IsEnabled = macroSelected;
			}
			if (UploadButton != null)
			{
				UploadButton.IsEnabled = macroSelected;
			}
		}

		private void SetButtonsAreEnabled(ReportMacroRow currentItem)
		{
			// A null current row passes null here; the resulting count decides the merge box
			// below.
			var reportMacroList = RptMacrosViewModel.ReadMacroList(currentItem == null ? null : currentItem.ReportMacroDocs);
			var reportCount = reportMacroList.Count;

			if (_model.MergeCheckBox == null) return;

			if (_model.MergeCheckBox.IsEnabled) //Remember previous good state of merge
			{
				_merge = _model.MergeCheckBox.IsChecked;
			}

			// Any entry whose value contains a backslash forces merge off and disabled, whatever
			// the report count.
			if (reportMacroList.Any(r => r.ValueMember.Contains("\\")))
			{
				_model.MergeCheckBox.IsEnabled = false;
				_model.MergeCheckBox.IsChecked = false;
				return;
			}
			
			// Example: 3 reports enable the box and restore _merge. 1 report disables and unchecks
			// it. 0 reports disable the box but check it, because reportCount != 1 is true.
			_model.MergeCheckBox.IsEnabled = (reportCount > 1);
			_model.MergeCheckBox.IsChecked = _model.MergeCheckBox.IsEnabled ? _merge : reportCount != 1;
		}

		private void UpdatePrintSelectionItems(ReportMacroRow item)
		{
			PrintSelectionItems.Clear();
			var getSelectedRows = _model.ReportMacroSmartListModel.GetSelectedRows;

			// The image and sketch options are offered only for exactly one selected row;
			// otherwise the collection stays empty after the Clear.
			if (item == null || getSelectedRows == null || getSelectedRows().Count != 1) return;

			if (item.HasImages)
			{
				// The box is checked unless the user's settings hide images in macro reports; the
				// sketch box below follows its own hide setting the same way.
				_model.ImagesCheckBox.IsChecked = !_model.EstData.Xm8State.UserSettings.HideImagesInReportMacroReports;
				PrintSelectionItems.Add(_model.ImagesCheckBox);
			}

			if (item.HasSketch)
			{
				_model.SketchCheckBox.IsChecked = !_model.EstData.Xm8State.UserSettings.HidbrimeRelInReportMacroReports;
				PrintSelectionItems.Add(_model.SketchCheckBox);
			}
		}

		private ReportMacroAction GetAction(PrintFormat format)
		{
			if (format == PrintFormat.Preview) { return ReportMacroAction.View; }

			if (format == PrintFormat.Print) { return ReportMacroAction.Print; }

			// Any format other than Preview or Print throws a bare Exception.
			throw new Exception();
		}

		public void SetPrintButtonsEnabled()
		{
			SetPrintEnabled();
		}

		public void CleanUp()
		{
			// Returns early when there is no list presenter; otherwise it undoes exactly the four
			// subscriptions made in the constructor.
			if (ReportMacroSmartListPresenter == null) return;

			ReportMacroSmartListPresenter.SelectionChanged -= SelectionChanged;
			ReportMacroSmartListPresenter.AddButtonClick -= AddButtonClicked;
			ReportMacroSmartListPresenter.EditButtonClick -= EditButtonClicked;
			ReportMacroSmartListPresenter.ViewButtonClick -= EditButtonClicked;
		}

		/// <summary>
		/// Returns null in four cases: the code isn't among the templates, no profile data comes
		/// back, the custom document fails to load, or it has no file bytes.
		/// </summary>
		public static byte[] GetTemplateBytes(EstData estData, string templateName)
		{
			string state = string.Empty;
			
			// Get the primary address for the Policy Holder of this estimate.
			AddressDoc address;
			// The state filter is the primary client address's country followed by its state, e.g.
			// "US" and "CA" give "USCA". With no primary address it stays empty, and only
			// unfiltered templates are searched.
			if ( ((ProjectDoc)estData.EstimateDoc).Contacts.Client.Addresses.GetPrimary(out address) )
			{
				if (address != null)
				{
					state = string.Concat(address.Country, address.State);
				}
			}

			IEnumerable<TemplateItem> templateList = GetTemplateList(estData, state);
			// The first template whose code equals templateName wins, and global items come first
			// in the list.
			var selectedTemplate = templateList.FirstOrDefault(template => template.Code == templateName);
			if (selectedTemplate == null) return null;

			var profileIds = new List<ProfileDataKey>();
			var globalProfileIds = new List<GlobalProfileDataKey>();

			var templateCollectionReplacer = new Ixrerio.Rpt.ProjAB.TemplateCollectionReplacer(
				estData,
				estData.Xm8Tables.ProfileData,
				estData.Xm8Tables.GlobalProfileData);

			var customFormsDataBytes = new List<byte[]>();
		   
			// Only the key list for the template's table is filled; the other stays empty when
			// both are passed to the replacer.
			if (selectedTemplate.IsGlobal)
			{
				globalProfileIds.Add(new GlobalProfileDataKey(selectedTemplate.Profile, new GlobalProfileDataType(selectedTemplate.Type), selectedTemplate.Code));

				estData.Xm8State.Xm8Tables.GlobalProfileData.GetList(
					globalProfileIds,
					out customFormsDataBytes);
			}
			else
			{
				var template = selectedTemplate;

				var id = new ProfileDataKey(
					template.Profile,
					new ProfileDataType(template.Type),
					template.Code);

				profileIds.Add(id);

				estData.Xm8State.Xm8Tables.ProfileData.GetList(
					profileIds,
					out customFormsDataBytes);
			}

			if (customFormsDataBytes == null || customFormsDataBytes.Count == 0)
				return null;

			var customForm = new CustomDocumentDoc();

			// Only the first returned byte array is loaded.
			var success = customForm.Load(
				customFormsDataBytes[0],
				true);

			if (!success) 
				return null;

			// The loaded form is only checked for file bytes; the returned bytes come from the
			// replacer, using the same key lists.
			if (customForm.FileBytes != null)
			{
				string executedCode;
				return templateCollectionReplacer.ReplaceCollection(
					profileIds,
					globalProfileIds,
					out executedCode);
			}

			return null;
		}

		private static IEnumerable<TemplateItem> GetTemplateList(EstData estData, string stateFilter)
		{
			var xm8State = estData.Xm8State;
			// An empty profile code becomes null in every key.
			var profileCode = string.IsNullOrEmpty(xm8State.ProfileCode) ? null : xm8State.ProfileCode;

			var templateList = new List<TemplateItem>();

			// Profile Data ids
			var profileIds = new List<ProfileDataKey>();
			var type = new ProfileDataType(ProfileDataTypeEnum.CustomDocument);
			var stateType = type;

			// Global profile data ids
			var gids = new List<GlobalProfileDataKey>();
			var gtype = new GlobalProfileDataType(GlobalProfileDataTypeEnum.CustomDocument);
			var gStateType = gtype;

			// Each table is searched under the current profile and under "--". A state filter adds
			// two state-typed keys per table, making four keys each.
			gids.Add(new GlobalProfileDataKey(profileCode, gtype, null));
			gids.Add(new GlobalProfileDataKey("--", gtype, null));
			profileIds.Add(new ProfileDataKey(profileCode, type, null));
			profileIds.Add(new ProfileDataKey("--", type, null));

			if (!string.IsNullOrEmpty(stateFilter))
			{
				stateType = new ProfileDataType(ProfileDataTypeEnum.CustomDocument, stateFilter);
				gStateType = new GlobalProfileDataType(GlobalProfileDataTypeEnum.CustomDocument, stateFilter);

				gids.Add(new GlobalProfileDataKey(profileCode, gStateType, null));
				gids.Add(new GlobalProfileDataKey("--", gStateType, null));
				profileIds.Add(new ProfileDataKey(profileCode, stateType, null));
				profileIds.Add(new ProfileDataKey("--", stateType, null));
			}

			var gitems = xm8State.Xm8Tables.GlobalProfileData.GetSelectionItems(gids);
			if (gitems != null)
			{
				foreach (var item in gitems)
				{
					templateList.Add(new TemplateItem(true, item.Type.Key, item.Profile, item.Code) { DisplayText = item.Code, Description = item.Desc, GetProfileNameFromCode = xm8State.CoreTables.ProfileMethods.GetProfileName });
				}
			}

			// Ixrerio.Interface.ITables' profile data is read by profile, type and code keys, as the global data above.
			var items = xm8State.Xm8Tables.ProfileData.GetSelectionItems(profileIds);
			if (items != null)
			{
				foreach (var item in items)
				{
					// Profile items are kept only for the current profile or "--"; global items
					// above are added without this check.
					if (item.Profile == profileCode || item.Profile == "--")
                    // Note that what we're doing here is eliminating duplicates by only adding items for the current profile.
					{
						templateList.Add(new TemplateItem(false, item.Type.Key, item.Profile, item.Code)
						{
							DisplayText = item.Code,
							Description = item.Desc,
							GetProfileNameFromCode = xm8State.CoreTables.ProfileMethods.GetProfileName
						});
					}
				}
			}

			return templateList;
		}

		/// <summary>
		/// GetAction yields View and Print; OnExport and OnUpload pass Export and Upload.
		/// </summary>
		public enum ReportMacroAction
		{
			View,
			Print,
			Export,
			Upload
		}
	}
}
