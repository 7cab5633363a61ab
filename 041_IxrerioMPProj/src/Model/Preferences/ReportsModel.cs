/*
 * Backs the report and email preferences page with a SystemSettingsDoc that it edits in place.
 * Each setter writes into the live settings and then sets the matching flag in ChangeFlags. The
 * flag is set by comparing against a second SystemSettingsDoc built from the settings at
 * construction, so setting a value back to its starting state clears the flag again. The
 * constructor builds the language checklist, sets the export visibility flags from IXm8State
 * availability and creates a resequence settings model that shares the same settings doc. Language
 * choices reach the settings only when SaveLanguages is called.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Core.Data;
using static Core.Data.PreferenceChanges;
using Core.MP.Model.UI.Extended;
using Core.MP.ViewModel;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Proj.Model.Preferences.System;
using Ixrerio.MP.Proj.ViewModel;

namespace Ixrerio.MP.Proj.Model.Preferences {
	public class ReportsModel : IPreferenceModel, IModel {
		private readonly SystemSettingsDoc _settings;
		private readonly SystemSettingsDoc _origSettings;

		private readonly WasteResequenceSettingsChangeFlags _resequenceFlags;
		
		public ReportsModel (
			bool readOnly,
			SystemSettingsDoc settings,
			bool includeSignature,
			IXm8State xm8State,
			[NotNull] ObservableCollection<ReportLanguageRecord> recordList,
			ReportPreferencesChangeFlags changeFlags,
			WasteResequenceSettingsChangeFlags resequenceFlags) {
			ReadOnly = readOnly;
			ChangeFlags = changeFlags;
			_resequenceFlags = resequenceFlags;
			_settings = settings;
			// Baseline for every change flag below; all comparisons are made against this object,
			// never against the previous setter call.
			_origSettings = new SystemSettingsDoc(_settings);
			_rtfModel = new RtfEditorModel(xm8State);
			State = xm8State;
			_includeSignatureVisible = includeSignature;

			// With zero or one language record the language section is hidden.
			ReportLanguageVisible = recordList.Count > 1;
			ReportLanguageSettingsHeader = RS.REPORT_LANGUAGE_SETTINGS_HEADER;
			SelectLangTxtBlkText = RS.SELECT_LANG_TXT_BLK_TEXT;
			UseAllLinkText = RS.USE_ALL_LINK_TEXT;
			RecordList = recordList;
			// Must follow the RecordList assignment, because SetLanguageList iterates RecordList
			// and a foreach over a null collection throws.
			SetLanguageList();
			SetVisibility(xm8State);
			// Receives the same _settings instance and ReadOnly value, so its edits land in the
			// same document this model compares against _origSettings.
			ResequenceSettingsModel = new SystemInspectionWasteResequenceSettingsModel(ReadOnly, _settings, _resequenceFlags);
		}

		private void SetVisibility(IXm8State xm8State)
		{
			ExportRoughDraftVisible = xm8State.IsAvailable(AvailableEnum.Exportguts);
			// The individual export options are only queried when rough-draft export is available;
			// otherwise they keep their default of false.
			if (ExportRoughDraftVisible)
			{
				ExportHeaderVisible = xm8State.IsAvailable(AvailableEnum.ExportGutsHeader);
				ExportCoverSheetVisible = xm8State.IsAvailable(AvailableEnum.ExportGutsCoverSheet);
				ExportCoveragesVisible = xm8State.IsAvailable(AvailableEnum.ExportGutsCoverages);
				ExportLineItemsVisible = xm8State.IsAvailable(AvailableEnum.ExportGutsLineItems);
				ExportLineItemsBreakdownVisible = xm8State.IsAvailable(AvailableEnum.ExportGutsLineItemBreakdown);
				RecapByCategoryVisible = xm8State.IsAvailable(AvailableEnum.ExportGutsRecapByCategory);
				RecapByRoomVisible = xm8State.IsAvailable(AvailableEnum.ExportGutsRecapByRoom);
				ReportTotalsVisible = xm8State.IsAvailable(AvailableEnum.ExportGutsReportTotals);
			}
		}

		public ReportPreferencesChangeFlags ChangeFlags { get; private set; }
		public bool ReadOnly { get; private set; }

		private IXm8State State { get; set; }

		private readonly RtfEditorModel _rtfModel;

		public RtfEditorModel RtfModel { get { return _rtfModel; } }

		public string EmailSubjectLine
		{
			// The value is returned and stored trimmed, so a subject of "  Claim " is saved as
			// "Claim".
			get { return _settings.EmailDefaultTitle.Trim(); }
			set
			{
				_settings.EmailDefaultTitle = value.Trim();
				ChangeFlags.EmailSubjectChanged = _origSettings.EmailDefaultTitle != _settings.EmailDefaultTitle;
			}
		}

		public bool IncludeSignature
		{
			// Stored inverted as NoEmailSignature, so true here means the stored flag is false.
			get { return !_settings.NoEmailSignature; }
			set
			{
				_settings.NoEmailSignature = !value;
				ChangeFlags.IncludeSignatureChanged = _origSettings.NoEmailSignature != _settings.NoEmailSignature;
			}
		}

		private readonly bool _includeSignatureVisible;

		public bool IncludeSignatureVisible { get { return _includeSignatureVisible; } }

		public bool UseInsuredEmail
		{
			get { return _settings.UseInsuredEmail; }
			set
			{
				_settings.UseInsuredEmail = value;
				ChangeFlags.UseInsuredEmailChanged = _origSettings.UseInsuredEmail != _settings.UseInsuredEmail;
			}
		}

		public bool ReportLanguageVisible { get; private set; }
		public string ReportLanguageSettingsHeader { get; private set; }
		public string SelectLangTxtBlkText { get; private set; }
		public string UseAllLinkText { get; private set; }

		public ObservableCollection<ReportLanguageViewModel> LanguageList { get; private set; }

		private void SetLanguageList()
		{
			LanguageList = new ObservableCollection<ReportLanguageViewModel>();
			string uploadReportLanguages = _settings.UploadReportLanguages;

			foreach (ReportLanguageRecord rec in RecordList)
			{
				// A stored value of "all", in any letter case, marks every language as used.
				bool isAll = string.Compare(uploadReportLanguages, "all", StringComparison.InvariantCultureIgnoreCase) == 0;
				// Otherwise a record counts as used when its code appears anywhere in the stored
				// string, compared ordinally and case-sensitively, e.g. "en,fr" marks codes "en"
				// and "fr".
				bool used = isAll || uploadReportLanguages.Contains(rec.Code);
				LanguageList.Add(new ReportLanguageViewModel(rec.DisplayName, rec.Code, used));
			}
		}

		public void SaveLanguages()
		{
			// Joins the checked codes with a trailing comma, e.g. en and fr checked gives
			// "en,fr,".
			string selectedLanguages = LanguageList.Where(lang => lang.Used).Aggregate("", (current, lang) => current + lang.Code + ",");

			if (!string.IsNullOrEmpty(selectedLanguages))
			{
				// Drops the trailing comma, so "en,fr," becomes "en,fr". With nothing checked the
				// empty string is stored as is, not "all".
				selectedLanguages = selectedLanguages.Substring(0, selectedLanguages.Length - 1);
			}
			_settings.UploadReportLanguages = selectedLanguages;
			ChangeFlags.UploadReportLanguageChanged = _origSettings.UploadReportLanguages != _settings.UploadReportLanguages;
		}
        
		public ObservableCollection<ReportLanguageRecord> RecordList { get; private set; }

		//visibility
		internal bool ExportRoughDraftVisible { get; private set; }
		internal bool ExportHeaderVisible { get; private set; }
		internal bool ExportCoverSheetVisible { get; private set; }
		internal bool ExportCoveragesVisible { get; private set; }
		internal bool ExportLineItemsVisible { get; private set; }
		internal bool ExportLineItemsBreakdownVisible { get; private set; }
		internal bool RecapByCategoryVisible { get; private set; }
		internal bool RecapByRoomVisible { get; private set; }
		internal bool ReportTotalsVisible { get; private set; }


		/// <summary>
		/// The export properties below share one pattern: write to _settings, then flag a change
		/// when the new value differs from the construction-time value.
		/// </summary>
		internal bool DoExportXML
		{
			get { return _settings.JobCostXMLExport; }
			set
			{
				_settings.JobCostXMLExport = value;
				ChangeFlags.DoExportXMLChanged = _origSettings.JobCostXMLExport != value;
			}
		}
		internal bool SeparateRemoveAndReplaceItems
		{
			get { return _settings.SeparateRemAndReplItemsInRoughDraftXML; }
			set
			{
				_settings.SeparateRemAndReplItemsInRoughDraftXML = value;
				ChangeFlags.SeparateRemoveAndReplaceItemsChanged = _origSettings.SeparateRemAndReplItemsInRoughDraftXML != value;
			}
		}
		internal bool ExportHeader
		{
			get { return _settings.ProjectXMLExportHeader; }
			set
			{
				_settings.ProjectXMLExportHeader = value;
				ChangeFlags.ExportHeaderChanged = _origSettings.ProjectXMLExportHeader != value;
			}
		}
		internal bool ExportCoverSheet
		{
			get { return _settings.ProjectXMLExportCoversheet; }
			set
			{
				_settings.ProjectXMLExportCoversheet = value;
				ChangeFlags.ExportCoverSheetChanged = _origSettings.ProjectXMLExportCoversheet != value;
			}
		}
		internal bool ExportCoverages
		{
			get { return _settings.ProjectXMLExportCoverages; }
			set
			{
				_settings.ProjectXMLExportCoverages = value;
				ChangeFlags.ExportCoveragesChanged = _origSettings.ProjectXMLExportCoverages != value;
			}
		}
		internal bool ExportLineItems
		{
			get { return _settings.ProjectXMLExportLineItems; }
			set
			{
				_settings.ProjectXMLExportLineItems = value;
				ChangeFlags.ExportLineItemsChanged = _origSettings.ProjectXMLExportLineItems != value;
			}
		}
		internal bool ExportLineItemsBreakdown
		{
			get { return _settings.ProjectXMLExportLineItemBreakdown; }
			set
			{
				_settings.ProjectXMLExportLineItemBreakdown = value;
				ChangeFlags.ExportLineItemsBreakdownChanged = _origSettings.ProjectXMLExportLineItemBreakdown != value;
			}
		}
		internal bool RecapByRoom
		{
			get { return _settings.ProjectXMLExportRecapByRoom; }
			set
			{
				_settings.ProjectXMLExportRecapByRoom = value;
				ChangeFlags.RecapByRoomChanged = _origSettings.ProjectXMLExportRecapByRoom != value;
			}
		}
		internal bool RecapByCategory
		{
			get { return _settings.ProjectXMLExportRecapByCategory; }
			set
			{
				_settings.ProjectXMLExportRecapByCategory = value;
				ChangeFlags.RecapByCategoryChanged = _origSettings.ProjectXMLExportRecapByCategory != value;
			}
		}
		internal bool ReportTotals
		{
			get { return _settings.ProjectXMLExportReportTotals; }
			set
			{
				_settings.ProjectXMLExportReportTotals = value;
				ChangeFlags.ReportTotalsChanged = _origSettings.ProjectXMLExportReportTotals != value;
			}
		}
		internal string ExportXMLPath
		{
			get { return _settings.JobCostXMLExportPath; }
			set
			{
				_settings.JobCostXMLExportPath = value;
				ChangeFlags.ExportXMLPathChanged = _origSettings.JobCostXMLExportPath != value;
			}
		}
		
		/// <summary>
		/// This property returns the default rich text used in an email sent from the application.
		/// </summary>
		public string RtfText
		{
			// Only the getter trims. The setter stores the text as given and compares it
			// untrimmed, unlike EmailSubjectLine.
			get
			{
				//return the default rich text, if any
				return _settings.EmailDefaultText.Trim();
			}
			set
			{
				_settings.EmailDefaultText = value;
				ChangeFlags.EmailTextChanged = _origSettings.EmailDefaultText != value;
			}
		}

		public SystemInspectionWasteResequenceSettingsModel ResequenceSettingsModel { get; private set; }

		public string GetDefaultLanguageCode()
		{
			// Taken from the language methods of the state passed to the constructor, not from
			// RecordList.
			return State.LanguageMethods.DefaultEnglishRec.Code;
		}
	}
}
