/*
 * Backs a dialog that builds or edits a report macro, an ordered list of reports and external
 * files saved as one ReportMacro profile entry. The constructors set edit mode and the starting
 * selected entries. Init then lists the report types and starts the document loads, and their
 * callback sets ReportSelectedIndex, which fills _availableReports for the chosen type.
 * UpdateDisplayAvailableReports copies the visible entries of _availableReports into
 * DisplayAvailableReports. Add, Remove and Clear toggle IsVisible, matched by ValueMember, so an
 * entry appears in only one list at a time. Property changes reach the view by name through
 * RptMacrosPropertyChanged. Validate checks that the name is unique, then SaveMacro serializes
 * SelectedReports and reports the result through a callback.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using Core.Data;
using Core.Data.Res;
using Core.Interface.ITables;
using Core.Rpt.Data;
using Core.Sys;
using Microsoft.Win32;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Model;
using Ixrerio.Rpt.DataParse;
using Ixrerio.Rpt.ProjAB;
using RS = Ixrerio.Data.Res.RS;

namespace Ixrerio.MP.Print.Model
{
	public class RptMacrosViewModel : IModel
	{
		#region Constants
		/// <summary>
		/// ValueMember of the extra entry that InternalFill appends for property and base estimate
		/// report types; it is saved as that entry's ReportName.
		/// </summary>
		public const string TAG_RPT  = "TAG";
		// Used only to create description for "Time Card Report" static report 
		public const string REPORT_RESOURCE_ID      = "RES_TOK_9664";
		#endregion Constants

		#region Delegates
		public System.Action<string> ShowWarningMessage;
		/// <summary>
		/// Receives the name of each changed property from OnChange; the view must subscribe here
		/// to refresh its bindings, since the view model raises no PropertyChanged event of its
		/// own.
		/// </summary>
		public System.Action<string> RptMacrosPropertyChanged;
		#endregion Delegates

		#region Private, Static, Constant Variables
		/// <summary>
		/// Template type that FillTemplateReports uses to choose a filter; FillReports sets it for
		/// the three template types and leaves it unchanged for custom documents.
		/// </summary>
		private TemplateTypeEnum _selectedItem = TemplateTypeEnum.Estimate;
		/// <summary>
		/// These captions fill ReportTypes, and FillReports compares SelectedReport against them by
		/// string value to decide which list to build.
		/// </summary>
		private readonly string EST_RPTS = RS.PRINT_UI_RM_EST_RPTS;
		private readonly string CLM_RPTS = RS.PRINT_UI_RM_CLM_RPTS;
		private readonly string ADM_RPTS = RS.PRINT_UI_RM_ADM_RPTS;
		private readonly string CST_RPTS = RS.PRINT_UI_FORM_CUSTOM_DOCS;
		#endregion Private, Static, Constant Variables

		#region Other Variables
		/// <summary>
		/// True for the two editing constructors; Validate uses it to skip the duplicate check for
		/// an unchanged name, and SaveMacro uses it to choose update over add.
		/// </summary>
		private bool _editMode;
		/// <summary>
		/// Copy of the caller's template items; InternalFill filters it again each time a template
		/// report type is chosen.
		/// </summary>
		private List<ReportTemplateSelectionItem> _allItems;
		/// <summary>
		/// Name of the macro being edited, or empty for a new one; SaveMacro passes it to
		/// UpdateAsync along with the current Name.
		/// </summary>
		private string _orgRptMacroName;
		private IXm8State _xm8State;
		private EstData _estData;
		private bool _addButtonEnabled;
		private bool _addExtButtonEnabled;
		private bool _addExtButtonIsVisible;
		private bool _removeButtonEnabled;
		private bool _clearButtonEnabled;
		private bool _upButtonEnabled;
		private bool _downButtonEnabled;
		private bool _okButtonEnabled;
		private int _availableSelectedIndex;
		private int _selectedSelectedIndex;
		private int _reportSelectedIndex;
		private bool _saving;
		/// <summary>
		/// Full list for the current report type, including entries hidden because they are already
		/// selected; it is replaced on every report type change.
		/// </summary>
		private ObservableCollection<ListBoxEntry> _availableReports;
		private ObservableCollection<ListBoxEntry> _selectedReports;
		/// <summary>
		/// Visible subset of _availableReports shown by the view; AvailableSelectedIndex indexes
		/// this list, not _availableReports.
		/// </summary>
		private ObservableCollection<ListBoxEntry> _displayAvailableReports;
		/// <summary>
		/// Entries shown for the custom documents type, filled by the LoadTemplateDocuments
		/// callback.
		/// </summary>
		private ObservableCollection<ListBoxEntry> _customDocuments;
		private string _name;
		private string _description;
		#endregion Other Variables

		#region Properties
		public ReportMacroDocs ReportMacroDocs { get; private set; }

		public ObservableCollection<ListBoxEntry> DisplayAvailableReports
		{
			get { return _displayAvailableReports; }
			set
			{
				_displayAvailableReports = value;
				OnChange("DisplayAvailableReports");
			}
		}

		public ObservableCollection<ListBoxEntry> SelectedReports
		{
			get { return _selectedReports; }
			set
			{
				_selectedReports = value;
				OnChange("SelectedReports");
			}
		}

		public bool DialogAccepted { get; internal set; }

		internal string Title { get; set; }

		public ObservableCollection<string> ReportTypes { get; private set; }

		/// <summary>
		/// The indexer throws if ReportSelectedIndex is outside ReportTypes, so the index must stay
		/// within the list that Init builds.
		/// </summary>
		public string SelectedReport
		{
			get { return ReportTypes[ReportSelectedIndex]; }
		}

		/// <summary>
		/// Setting this refills the available list for the chosen type but raises no change
		/// notification; setting the same value again refills again.
		/// </summary>
		public int ReportSelectedIndex
		{
			get { return _reportSelectedIndex; }
			set
			{
				_reportSelectedIndex = value;
				FillReports();
			}
		}

		/// <summary>
		/// AvailableSelectionChanged updates the Add button before the notification, so the button
		/// state already matches the new index when the view reacts.
		/// </summary>
		public int AvailableSelectedIndex
		{
			get { return _availableSelectedIndex; }
			set
			{
				_availableSelectedIndex = value;
				AvailableSelectionChanged();
				OnChange("AvailableSelectedIndex");
			}
		}

		/// <summary>
		/// SelectedSelectionChanged updates Remove, Up and Down for the new index; -1 means no row
		/// is selected.
		/// </summary>
		public int SelectedSelectedIndex
		{
			get { return _selectedSelectedIndex; }
			set
			{
				_selectedSelectedIndex = value;
				SelectedSelectionChanged();
				OnChange("SelectedSelectedIndex");
			}
		}

		/// <summary>
		/// Every set reevaluates OKButtonIsEnabled; the constructors start Name as empty or as the
		/// macro code, so OK starts disabled for a new macro.
		/// </summary>
		public string Name
		{
			get { return _name; }
			set
			{
				_name = value;
				OnChange("Name");
				UpdateOKButtonState();
			}
		}

		public string Description
		{
			get { return _description; }
			set
			{
				_description = value;
				OnChange("Description");
			}
		}

		public bool AddButtonIsEnabled
		{
			get { return _addButtonEnabled; }
			set
			{
				_addButtonEnabled = value;
				OnChange("AddButtonIsEnabled");
			}
		}

		public bool AddExtButtonIsEnabled
		{
			get { return _addExtButtonEnabled; }
			set
			{
				_addExtButtonEnabled = value;
				OnChange("AddExtButtonIsEnabled");
			}
		}

		public bool AddExtButtonIsVisible
		{
			get { return _addExtButtonIsVisible; }
			set
			{
				_addExtButtonIsVisible = value;
				OnChange("AddExtButtonIsVisible");
			}
		}

		public bool RemoveButtonIsEnabled
		{
			get { return _removeButtonEnabled; }
			set
			{
				_removeButtonEnabled = value;
				OnChange("RemoveButtonIsEnabled");
			}
		}

		public bool ClearButtonIsEnabled
		{
			get { return _clearButtonEnabled; }
			set
			{
				_clearButtonEnabled = value;
				OnChange("ClearButtonIsEnabled");
			}
		}

		public bool UpButtonIsEnabled
		{
			get { return _upButtonEnabled; }
			set
			{
				_upButtonEnabled = value;
				OnChange("UpButtonIsEnabled");
			}
		}

		public bool DownButtonIsEnabled
		{
			get { return _downButtonEnabled; }
			set
			{
				_downButtonEnabled = value;
				OnChange("DownButtonIsEnabled");
			}
		}

		public bool OKButtonIsEnabled
		{
			get { return _okButtonEnabled; }
			set
			{
				_okButtonEnabled = value;
				OnChange("OKButtonIsEnabled");
			}
		}

		public bool Saving
		{
			get { return _saving; }
			set
			{
				_saving = value;
				OnChange("Saving");
			}
		}
		#endregion Properties

		#region Constructors
		/// <summary>
		/// Creates a new macro with no selected entries and an empty original name, so Validate
		/// always runs the duplicate check.
		/// </summary>
		public RptMacrosViewModel(ObservableCollection<ReportTemplateSelectionItem> items, EstData estData)
		{
			_editMode = false;
			_xm8State = estData.Xm8State;
			_estData = estData;
			Title = RS.PRINT_UI_RM_ADD_MACRO;
			_orgRptMacroName = "";
			Description = "";
			// The setters call OnChange, but no handler can be attached yet, so nothing is raised;
			// Name also sets OKButtonIsEnabled to false for the empty string.
			Name = "";
			SelectedReports = new ObservableCollection<ListBoxEntry>();
			ReportTypes = new ObservableCollection<string>();
			// Copying the items into a new list keeps the filter source fixed if the caller's
			// collection changes later.
			_allItems = new List<ReportTemplateSelectionItem>(items);
			// Init must run last because it fills ReportTypes, and its load callback sets
			// ReportSelectedIndex, which reads SelectedReports to hide entries already chosen.
			Init();
		}

		/// <summary>
		/// Opens an existing macro from its serialized text; ReadMacroList keeps each entry's
		/// ReportMacroDoc, so CreateMacroList reuses it unchanged on save.
		/// </summary>
		public RptMacrosViewModel(ObservableCollection<ReportTemplateSelectionItem> items, EstData estData, string code, string desc, string docText)
		{
			_editMode = true;
			_xm8State = estData.Xm8State;
			_estData = estData;
			Title = RS.PRINT_UI_RM_EDIT_MACRO;
			_orgRptMacroName = code;
			var doc = new ReportMacroDocs();
			doc.LoadFromString(docText, true);
			Description = desc;
			Name = code;
			SelectedReports = ReadMacroList(doc);
			ReportTypes = new ObservableCollection<string>();
			_allItems = new List<ReportTemplateSelectionItem>(items);
			Init();
		}

		/// <summary>
		/// Same as the text overload, but takes an already loaded ReportMacroDocs.
		/// </summary>
		public RptMacrosViewModel(ObservableCollection<ReportTemplateSelectionItem> items, EstData estData, string code, string desc, ReportMacroDocs doc)
		{
			_editMode = true;
			_xm8State = estData.Xm8State;
			_estData = estData;
			Title = RS.PRINT_UI_RM_EDIT_MACRO;
			_orgRptMacroName = code;
			Description = desc;
			Name = code;
			SelectedReports = ReadMacroList(doc);
			ReportTypes = new ObservableCollection<string>();
			_allItems = new List<ReportTemplateSelectionItem>(items);
			Init();
		}
		#endregion Constructors

		#region Public Methods
		/// <summary>
		/// Any non-empty name enables OK, so a name of only spaces counts, e.g. " " has length 1.
		/// </summary>
		public void UpdateOKButtonState()
		{
			OKButtonIsEnabled = Name.Length > 0;
		}

		/// <summary>
		/// Validates that the document isn't attempting to use a profile code for another document which already
		/// exists (in the Profile table) for the project.
		/// </summary>
		public void Validate(Action<bool, string> OnComplete)
		{
			// OnComplete runs from an asynchronous callback when the name must be checked, so
			// saving may not have finished when Validate returns; e.g. renaming A to B fails if a
			// ReportMacro named B exists.
			if (_editMode && _orgRptMacroName == Name)
			{
				SaveMacro(OnComplete);		// No need to check it editing the macro and the name is the same
			}
			else
			{
				var profileDatas = _estData.Xm8Tables.ProfileData;
				profileDatas.ExistsAsync(ProfileDataTypes.ReportMacro, Name, exists =>
				{
					if (exists)
					{
						// Fails with a message naming the duplicate; nothing is saved.
						OnComplete(false, RS.PRINT_UI_MACRO_ALREADY_EXISTS(Name));
					}
					else
					{
						SaveMacro(OnComplete);
					}
				});
			}
		}

		/// <summary>
		/// Adds the item in the Available listbox to the Selected listbox
		/// </summary>
		public void AddClicked()
		{
			// Copies the chosen display row to SelectedReports and hides its match; next is the
			// row above it, or 0 for the first row, e.g. adding row 3 leaves row 2 selected.
			if (AvailableSelectedIndex != -1)
			{
				var next = (AvailableSelectedIndex - 1 >= 0) ? AvailableSelectedIndex - 1 : 0;

				// The row is read before the display list is rebuilt, so the index still matches
				// what the user picked.
				var lbe = DisplayAvailableReports[AvailableSelectedIndex];
				SelectedReports.Add(lbe);

				// Looked up by ValueMember because the same object sits at different positions in
				// the display list and the full list.
				var index = IndexOfAvailableReport(lbe);
				if (index != -1)
				{
					_availableReports[index].IsVisible = false;
				}

				// Every selection-driven button is reset; the index assignment below re-enables
				// Add through AvailableSelectionChanged when rows remain.
				AddButtonIsEnabled = false;
				RemoveButtonIsEnabled = false;
				UpButtonIsEnabled = false;
				DownButtonIsEnabled = false;
				ClearButtonIsEnabled = true;
				UpdateDisplayAvailableReports();

				// The index is set after the display list is rebuilt, so it refers to positions
				// from after the added item was hidden.
				AvailableSelectedIndex = (DisplayAvailableReports.Count == 0) ? -1 : next;
			}
		}

		/// <summary>
		/// Adds an actual, external file rather than an item from the 'AvailableReports'
		/// </summary>
		public void AddExtClicked()
		{
			// Each choice is a display text and a pattern list joined by '|', and the first choice
			// combines every supported extension.
			const string filterList =
				"All Supported File Types (*.pdf, *.jpg, *.jpeg, *.png, *.bmp, *.doc, *.dot, *.docm, *.docx, *.dotx, *.xls, *.xlt, *.xlsx, *.xlsm, *.xltx)|*.pdf;*.jpg;*.jpeg;*.png;*.bmp;*.doc;*.dot;*.docm;*.docx;*.dotx;*.xls;*.xlt;*.xlsx;*.xlsm;*.xltx;|" +
				"\r\n\t\t\t\t\t\t\t\tPDF Files (*.pdf)|*.pdf|" +
				"\r\n\t\t\t\t\t\t\t\tImage Files (*.jpg, *.jpeg, *.png, *.bmp)|*.jpg;*.jpeg;*.png;*.bmp;|" +
				"\r\n\t\t\t\t\t\t\t\tMicrosoft Word Files (*.doc, *.dot, *.docm, *.docx, *.dotx)|*.doc;*.dot;*.docm;*.docx;*.dotx;|" +
				"\r\n\t\t\t\t\t\t\t\tMicrosoft Excel Files (*.xls, *.xlt, *.xlsx, *.xlsm, *.xltx)|*.xls;*.xlt;*.xlsx;*.xlsm;*.xltx;";
			var open = new OpenFileDialog { Filter = filterList };
			open.Multiselect = true;	// Allow multiple selections at one time
			// ShowDialog returns a nullable bool, and only an explicit true means files were
			// chosen.
			var result = open.ShowDialog();
			if (result == true)
			{
				foreach (var fullToFile in open.FileNames)
				{
					if (fullToFile != null)
					{
						var info = new System.IO.FileInfo(fullToFile);
						// The file name serves as both ValueMember and display text, and the whole
						// file is read into memory now, so the macro stores bytes rather than a
						// path; two files with the same name share one ValueMember.
						var lbe = new ListBoxEntry(info.Name, info.Name, "", SysFile.ReadAllBytes(info));
						SelectedReports.Add(lbe);
					}
				}
				// External entries have no counterpart in _availableReports, so this only
				// refreshes the display, and selection indices and buttons stay as they were.
				UpdateDisplayAvailableReports();
			}
		}

		/// <summary>
		/// Removes an item from the Selected listbox
		/// </summary>
		public void RemoveClicked()
		{
			// Unhides the matching available entry when it belongs to the current report type;
			// entries from other types and external files simply leave the list. For example,
			// removing row 0 of three leaves row 0 selected.
			if (SelectedSelectedIndex != -1)
			{
				var next = (SelectedSelectedIndex - 1 >= 0) ? SelectedSelectedIndex - 1 : 0;
				var index = IndexOfAvailableReport(SelectedReports[SelectedSelectedIndex]);
				if (index != -1)
				{
					_availableReports[index].IsVisible = true;
				}

				SelectedReports.Remove(SelectedReports[SelectedSelectedIndex]);
				AddButtonIsEnabled = false;
				RemoveButtonIsEnabled = false;
				ClearButtonIsEnabled = SelectedReports.Count > 0;
				// Setting the index reruns SelectedSelectionChanged, which re-enables Remove and
				// sets Up and Down for the new position.
				SelectedSelectedIndex = (SelectedReports.Count == 0) ? -1 : next;

				UpdateDisplayAvailableReports();
			}
		}

		/// <summary>
		/// Removes all items from the Selected listbox and clears the Name and Description text boxes
		/// </summary>
		public void ClearClicked()
		{
			// Only entries of the current report type are unhidden; selected entries from other
			// types or external files just drop out with the clear.
			foreach (ListBoxEntry t in _availableReports)
			{
				t.IsVisible = true;
			}
			UpdateDisplayAvailableReports();

			SelectedReports.Clear();
			AddButtonIsEnabled = false;
			RemoveButtonIsEnabled = false;
			UpButtonIsEnabled = false;
			DownButtonIsEnabled = false;
			ClearButtonIsEnabled = false;
			// Both indices go to -1, so the selection handlers disable Add, Remove, Up and Down.
			SelectedSelectedIndex = -1;
			AvailableSelectedIndex = -1;
		}

		/// <summary>
		/// Moves the currently selected item in the Selected listbox up one position
		/// </summary>
		public void UpClicked()
		{
			// Relies on Up being enabled only above index 0, and the selection moves with the
			// item; e.g. at index 2, rows 1 and 2 swap and the selection becomes 1.
			var index = SelectedSelectedIndex;
			var swap = SelectedReports[index];		// Hold the item that is being moved

			var temp = SelectedReports[index - 1];
			SelectedReports[index] = temp;
			SelectedReports[index - 1] = swap;		// put swapped item one up in list

			SelectedSelectedIndex = index - 1;
		}

		/// <summary>
		/// Moves the currently selected item in the Selected listbox down one position
		/// </summary>
		public void DownClicked()
		{
			// Relies on Down being enabled only above the last row; e.g. at index 0 of three, rows
			// 0 and 1 swap and the selection becomes 1.
			var index = SelectedSelectedIndex;
			var swap = SelectedReports[index];		// Hold the item that is being moved

			var temp = SelectedReports[index + 1];
			SelectedReports[index] = temp;
			SelectedReports[index + 1] = swap;		// put swapped item one down in list

			SelectedSelectedIndex = index + 1;
		}
		#endregion Public Methods

		#region Private Methods
		#region Init
		private void Init()
		{
			// The external file button starts shown and enabled, and is hidden below when custom
			// documents are unavailable.
			AddExtButtonIsVisible = true;
			AddExtButtonIsEnabled = true;

			AddButtonIsEnabled = false;
			RemoveButtonIsEnabled = false;

			// Estimate reports are always first, so index 0 selects them. If Property or
			// PropertyEstimateReports is available, the admin type is not listed even when
			// BaseEstimateReports is.
			ReportTypes.Add(EST_RPTS);
			if (_xm8State.IsAvailable(AvailableEnum.Property) || _xm8State.IsAvailable(AvailableEnum.PropertyEstimateReports))
			{
				ReportTypes.Add(CLM_RPTS);
			}
			else if(_xm8State.IsAvailable(AvailableEnum.BaseEstimateReports))
			{
				ReportTypes.Add(ADM_RPTS);
			}

			if (_xm8State.IsAvailable(AvailableEnum.CustomDocs))
			{
				ReportTypes.Add(CST_RPTS);
			}

			if (!_xm8State.IsAvailable(AvailableEnum.CustomDocs))
			{
				AddExtButtonIsVisible = false;
			}

			// Safe before any list exists, since AvailableSelectionChanged checks for a null
			// display list and UpdateOrderButtons treats -1 as no selection.
			AvailableSelectedIndex = -1;
			SelectedSelectedIndex = -1;

			// LoadCustomDocuments sets ReportSelectedIndex to 0 from its callback, which fills the
			// estimate list once the profile read completes.
			LoadCustomDocuments(() => ReportSelectedIndex = 0);
			// Must follow LoadCustomDocuments, which creates _customDocuments synchronously before
			// this method clears it.
			LoadTemplateDocuments(() => ReportSelectedIndex = 0);
		}

		private void LoadCustomDocuments(Action OnComplete)
		{
			// Created before the asynchronous read starts, so LoadTemplateDocuments, called right
			// after, finds a collection to clear and fill.
			_customDocuments = new ObservableCollection<ListBoxEntry>();
			var profile = new ProfileDataType(ProfileDataTypeEnum.CustomDocument, string.Empty);
			// OnComplete runs once, after the loop over the profiles the read returns.
			_estData.Xm8Tables.ProfileData.GetAllAsync(profile, docs =>
			{
				foreach (var doc in docs)
				{
					if (doc != null)
					{
						var customDoc = new CustomDocumentDoc();
						customDoc.Load(doc, false);
					}
				}
				OnComplete();
			});
		}

		private void LoadTemplateDocuments(Action OnComplete)
		{
			// Clears instead of replacing, so the collection that LoadCustomDocuments created is
			// kept.
			_customDocuments.Clear();

			string path = string.Empty;
			OfficeTemplate template = new OfficeTemplate();
			template.Initialize(_estData.Xm8State);
			// Templates arrive asynchronously and are appended; if the custom type is chosen
			// before they arrive, FillCustomReports copies only the entries present at that
			// moment.
			template.GetTemplateListAsync(path, templates =>
			{
				foreach (var entry in templates)
				{
					// The template code is both ValueMember and display text, and Profile becomes
					// ProfileCode for CreateMacroList to save.
					var lbe = new ListBoxEntry(entry.Code, entry.Code, entry.Description, entry.Profile);
					_customDocuments.Add(lbe);
				}
			});
		}
		#endregion Init

		/// <summary>
		/// With no handler attached, as during construction, the change is dropped.
		/// </summary>
		private void OnChange(string propName)
		{
			if (RptMacrosPropertyChanged != null)
			{
				RptMacrosPropertyChanged(propName);
			}
		}

		/// <summary>
		/// Maps the caption at ReportSelectedIndex to a fill method; a caption matching none of the
		/// four leaves the available lists unchanged.
		/// </summary>
		private void FillReports()
		{
			var report = SelectedReport;
			if (report == EST_RPTS)
			{
				_selectedItem = TemplateTypeEnum.Estimate;
				FillTemplateReports();
			}
			else if (report == CLM_RPTS)
			{
				_selectedItem = TemplateTypeEnum.PropertyReport;
				FillTemplateReports();
			}
			else if(report == ADM_RPTS)
			{
				_selectedItem = TemplateTypeEnum.BaseEstimateReport;
				FillTemplateReports();
			}
			else if (report == CST_RPTS)
			{
				FillCustomReports();
			}
		}

		/// <summary>
		/// OnComplete gets true and an empty message on success, or false and a generic error text
		/// when serialization or the table call fails.
		/// </summary>
		private void SaveMacro(Action<bool, string> OnComplete)
		{
			var profileTables = _xm8State.Xm8Tables.ProfileData;
			// The property is set even when the save then fails, so callers can read the macro
			// that was attempted.
			ReportMacroDocs = CreateMacroList();
			byte[] macroBytes;
			if (ReportMacroDocs.Save(out macroBytes, false) && macroBytes != null)
			{
				// New macros are added under Name, with a first argument that is always false in
				// this branch; edits pass _orgRptMacroName as well as the new Name.
				if (!_editMode)
				{
					profileTables.AddOrUpdateAsync(_editMode, ProfileDataTypes.ReportMacro, this.Name, this.Description, macroBytes, success =>
					{
						if (OnComplete != null)
							OnComplete(success, success ? "" : RS.USER_INFORMATION_ERROR);
					});
				}
				else
				{
					profileTables.UpdateAsync(ProfileDataTypes.ReportMacro, _orgRptMacroName, this.Name, this.Description, macroBytes, success =>
					{
						if (OnComplete != null)
							OnComplete(success, success ? "" : RS.USER_INFORMATION_ERROR);
					});
				}
			}
			else if (OnComplete != null)
				OnComplete(false, RS.USER_INFORMATION_ERROR);
		}

		/// <summary>
		/// Entries read from a saved macro reuse their ReportMacroDoc as is. New entries get a
		/// fresh doc whose description falls back to DisplayMember when FullDescription is empty;
		/// e.g. an external file has an empty FullDescription and is described by its file name.
		/// </summary>
		private ReportMacroDocs CreateMacroList()
		{
			var macroDocs = new ReportMacroDocs();
			foreach (var lbe in SelectedReports)
			{
				if (lbe.MacroDoc == null)
				{
					var finalizeMacroDoc = new ReportMacroDoc
					{
						ReportName = lbe.ValueMember,
						Description = string.IsNullOrEmpty(lbe.FullDescription) ? lbe.DisplayMember : lbe.FullDescription,
						ProfileCode = lbe.ProfileCode,
					};
					var bytes = lbe.ExternalFileBytes;
					if (bytes != null && bytes.Length > 0)
					{
						// The extension comes from DisplayMember, which holds the file name for
						// external entries.
						finalizeMacroDoc.SetExternalFileBytes(bytes, SysFile.GetFileExtWithOutLeadingPeriod(lbe.DisplayMember));
						finalizeMacroDoc.IsExternalFile = true;
					}
					macroDocs.Add(finalizeMacroDoc);
				}
				else
					macroDocs.Add(lbe.MacroDoc);
			}
			return macroDocs;
		}

		/// <summary>
		/// Walks the parsed docs with GetFirst and GetNext until null, making one entry per doc
		/// with localized display text and the doc attached for reuse on save.
		/// </summary>
		public static ObservableCollection<ListBoxEntry> ReadMacroList(string macroList)
		{
			var listBoxEntries = new ObservableCollection<ListBoxEntry>();
			var macroDocs = new ReportMacroDocs();
			macroDocs.LoadFromString(macroList, true);

			var culture = Report.GetReportCultureName();
			ReportMacroDoc doc;
			macroDocs.GetFirst(out doc);
			while (doc != null)
			{
				var desc = doc.Description;
				var newDesc = Report.GetReportDescription(culture, desc);
				var lbe = new ListBoxEntry(doc.ReportName, newDesc, doc.Description, doc.ProfileCode, doc);
				listBoxEntries.Add(lbe);
				macroDocs.GetNext(ref doc);
			}
			return listBoxEntries;
		}

		public static ObservableCollection<ListBoxEntry> ReadMacroList(ReportMacroDocs macroDocs)
		{
			var listBoxEntries = new ObservableCollection<ListBoxEntry>();
			var culture = Report.GetReportCultureName();
			ReportMacroDoc doc;
			macroDocs.GetFirst(out doc);
			while (doc != null)
			{
				var desc = doc.Description;	// resource constant+number or english description
				var reportName = doc.ReportName;
				// Unlike the string overload, docs whose description contains "Template Document"
				// are localized from their ReportName instead.
				var newDesc = Report.GetReportDescription(culture, desc.Contains("Template Document") ? reportName : desc);
				var lbe = new ListBoxEntry(reportName, newDesc, doc.Description, doc.ProfileCode, doc);
				listBoxEntries.Add(lbe);
				macroDocs.GetNext(ref doc);
			}
			return listBoxEntries;
		}

		/// <summary>
		/// Copies the loaded template entries, then hides those whose ValueMember is already
		/// selected.
		/// </summary>
		private void FillCustomReports()
		{
			_availableReports = new ObservableCollection<ListBoxEntry>();
			DisplayAvailableReports = new ObservableCollection<ListBoxEntry>();
			foreach (var lbe in _customDocuments)
			{
				_availableReports.Add(lbe);
			}
			RemoveDuplicatesFromAvail();
			UpdateDisplayAvailableReports();
		}

		/// <summary>
		/// Property reports also allow base estimate and common reports, and base estimate allows
		/// common ones. Estimate filters come asynchronously from PrintLib, so for that type
		/// InternalFill runs later in a callback.
		/// </summary>
		private void FillTemplateReports()
		{
			_availableReports = new ObservableCollection<ListBoxEntry>();
			DisplayAvailableReports = new ObservableCollection<ListBoxEntry>();
			switch (_selectedItem)
			{
				case TemplateTypeEnum.PropertyReport:
				{
					var filter = new EstimateReportFilter();
					filter.AllowType(_selectedItem);
					filter.AllowType(TemplateTypeEnum.BaseEstimateReport);
					filter.AllowType(TemplateTypeEnum.CommonReport);
					InternalFill(filter);
					break;
				}
				case TemplateTypeEnum.BaseEstimateReport:
				{
					var filter = new EstimateReportFilter();
					filter.AllowType(_selectedItem);
					filter.AllowType(TemplateTypeEnum.CommonReport);
					InternalFill(filter);
					break;
				}
				case TemplateTypeEnum.Estimate:
				{
					PrintLib.GetNonValuationEstimateReportFilterAsync(_estData, true, filter => InternalFill(filter));
					break;
				}
				default:
				{
					var filter = new EstimateReportFilter();
					filter.AllowType(_selectedItem);
					InternalFill(filter);
					break;
				}
			}
		}

		/// <summary>
		/// Adds every filtered item except one excluded by name, with localized display text and
		/// the raw description kept as FullDescription for saving.
		/// </summary>
		private void InternalFill(EstimateReportFilter filter)
		{
			var items = PrintLib.GetFilteredItems(_allItems, filter);
			foreach (var item in items)
			{
				var name = item.Name;
				if (name != "DAY_CARD_EVVEZO")
				{
					var desc = item.Desc;
					var displayDesc = Report.GetReportDescription(Report.GetReportCultureName(), desc);
					_availableReports.Add(new ListBoxEntry(name, displayDesc, desc));
				}
			}

			// For property and base estimate types without PropertyEstimateReports, a fixed
			// TAG_RPT entry is appended, described by a resource key built from
			// REPORT_RESOURCE_ID.
			if (_selectedItem == TemplateTypeEnum.PropertyReport || _selectedItem == TemplateTypeEnum.BaseEstimateReport)
			{
				if (!_xm8State.IsAvailable(AvailableEnum.PropertyEstimateReports))
				{
					var resourceDesc = Report.RESOURCE_CONSTANT + REPORT_RESOURCE_ID;
					var displayDesc = Report.GetReportDescription(Report.GetReportCultureName(), resourceDesc);
					_availableReports.Add(new ListBoxEntry(TAG_RPT, displayDesc, resourceDesc));
				}
			}
			RemoveDuplicatesFromAvail();
			UpdateDisplayAvailableReports();
		}

		/// <summary>
		/// Compares every selected entry with every available one by ValueMember; it only hides
		/// entries and never unhides them.
		/// </summary>
		private void RemoveDuplicatesFromAvail()
		{
			for (int i = 0; i < SelectedReports.Count; i++)
			{
				for (int j = 0; j < _availableReports.Count; j++)
				{
					var selected = SelectedReports[i];
					var available = _availableReports[j];
					if (selected.ValueMember.Equals(available.ValueMember))
					{
						_availableReports[j].IsVisible = false;
					}
				}
			}
		}

		/// <summary>
		/// Add is enabled only when a visible row exists and one is selected.
		/// </summary>
		private void AvailableSelectionChanged()
		{
			if (DisplayAvailableReports != null && DisplayAvailableReports.Count > 0 && AvailableSelectedIndex != -1)
			{
				AddButtonIsEnabled = true;
			}
			else
			{
				AddButtonIsEnabled = false;
			}
		}

		private void SelectedSelectionChanged()
		{
			if (SelectedReports != null && SelectedReports.Count > 0 && SelectedSelectedIndex != -1)
			{
				RemoveButtonIsEnabled = true;
			}
			else
			{
				RemoveButtonIsEnabled = false;
			}
			UpdateOrderButtons();
		}

		private void UpdateOrderButtons()
		{
			// Up is allowed from index 1. Down is allowed below the last index, but only when a
			// row is selected.
			UpButtonIsEnabled = SelectedSelectedIndex > 0;
			DownButtonIsEnabled = SelectedSelectedIndex != -1 && SelectedSelectedIndex < SelectedReports.Count - 1;
		}

		/// <summary>
		/// Reuses the same collection and keeps the order of _availableReports, e.g. with A, B, C
		/// where B is hidden, the display holds A, C.
		/// </summary>
		private void UpdateDisplayAvailableReports()
		{
			DisplayAvailableReports.Clear();
			foreach (var lbe in _availableReports)
			{
				if (lbe.IsVisible)
				{
					DisplayAvailableReports.Add(lbe);
				}
			}
		}

		/// <summary>
		/// Returns the first position with an equal ValueMember, or -1, so separately created
		/// entries, such as those read from a saved macro, still find their counterpart.
		/// </summary>
		private int IndexOfAvailableReport(ListBoxEntry lbe)
		{
			for (int i = 0; i < _availableReports.Count; i++)
			{
				if (_availableReports[i].ValueMember.Equals(lbe.ValueMember))
				{
					return i;
				}
			}
			return -1;
		}
		#endregion Private Methods

		#region Inner Classes
		/// <summary>
		/// One row in either list: ValueMember identifies the report, DisplayMember is the shown
		/// text, FullDescription is saved with the macro, and IsVisible decides whether the row
		/// appears in the available list.
		/// </summary>
		public class ListBoxEntry : INotifyPropertyChanged
		{
			private bool _isVisible;
			private byte[] _externalFileBytes;

			/// <summary>
			/// Template items use this form; the other constructors add a profile code for
			/// templates, file bytes for external files, or the saved ReportMacroDoc for entries
			/// read from a macro.
			/// </summary>
			public ListBoxEntry(string valueMember, string displayMember, string fullDesc)
			{
				ValueMember = valueMember;
				DisplayMember = displayMember;
				FullDescription = fullDesc;
				_isVisible = true;
			}
			public ListBoxEntry(string valueMember, string displayMember, string fullDesc, string profileCode)
			{
				ValueMember = valueMember;
				DisplayMember = displayMember;
				FullDescription = fullDesc;
				ProfileCode = profileCode;
				_isVisible = true;
			}
			public ListBoxEntry(string valueMember, string displayMember, string fullDesc, byte[] bytes)
			{
				ValueMember = valueMember;
				DisplayMember = displayMember;
				FullDescription = fullDesc;
				_isVisible = true;
				ExternalFileBytes = bytes;
			}
			public ListBoxEntry(string valueMember, string displayMember, string fullDesc, string profileCode, ReportMacroDoc doc)
			{
				ValueMember = valueMember;
				DisplayMember = displayMember;
				ProfileCode = profileCode;
				FullDescription = fullDesc;
				_isVisible = true;
				MacroDoc = doc;
			}

			#region Properties
			public string DisplayMember { get; private set; }
			public string FullDescription { get; private set; }
			public string ValueMember { get; private set; }
			public bool IsVisible
			{
				get { return _isVisible; }
				set
				{
					_isVisible = value;
					OnPropertyChanged("IsVisible");
				}
			}
			public string ProfileCode { get; private set; }
			public ReportMacroDoc MacroDoc { get; private set; }
			/// <summary>
			/// For entries from a saved macro, the bytes are fetched from MacroDoc on the first
			/// read and then cached; an entry with neither bytes nor a doc returns null.
			/// </summary>
			public byte[] ExternalFileBytes
			{
				get
				{
					if (_externalFileBytes == null && MacroDoc != null)
						_externalFileBytes = MacroDoc.ExternalFileBytes;
					return _externalFileBytes;
				}
				private set { _externalFileBytes = value; }
			}
			#endregion Properties

			#region Implementation of INotifyPropertyChanged
			public event PropertyChangedEventHandler PropertyChanged;

			/// <summary>
			/// The handler is copied to a local before the null check, so the value checked is the
			/// value invoked.
			/// </summary>
			public void OnPropertyChanged(string propertyName)
			{
				var handler = PropertyChanged;
				if (handler != null)
				{
					handler(this, new PropertyChangedEventArgs(propertyName));
				}
			}
			#endregion Implementation of INotifyPropertyChanged
		}
		#endregion Inner Classes
	}
}
