using Core.Rpt.Data;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Data;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.ClaimManager.Model;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Core.Data;

namespace Ixrerio.MP.ClaimManager.Presenter
{
    /// <summary>
    /// One instance serves one FinalReportModel. The private fields hold the coverage documents and
    /// amounts that ReloadData rebuilds, plus the error text and visibility state that
    /// CheckReqInput and UpdateFields drive.
    /// </summary>
    public class FinalReportPresenter : ClaimManagerPresenter<FinalReportModel, FloodFlag>, Core.Sys.IInspectionPresenter
    {
        /// <summary>
        /// Rule names handed to CheckRequiredInputAsync as one batch. UpdateFields turns violations
        /// for three RequiredField values into on-screen flags, so a rule added here needs a
        /// matching case there before it can show anything.
        /// </summary>
        private static readonly List<string> Rules = new List<string> {
            "INSPECT_FLD_DURATION_BLDG_NOT_HABITABLE",
            "INSPECT_FLD_INSURED_QUALIFIES_FOR_RCV",
            "INSPECT_FINAL_RPT_DATE_OF_REPORT"
        };

        /// <summary>
        /// Names the three columns whose figures are computed from coverage documents. The contents
        /// appurtenant-unit column has no member because all of its values are stored directly on
        /// CntsUnit.
        /// </summary>
        private enum BuildingOrContentsTypeEnum
        {
            BuildingMainAssn,
            ContentsMainAssn,
            BuildingAppurtenantUnit
        }

        /// <summary>
        /// Selects which LossRecapData figure GetValueFromDoc returns. Deductible maps to
        /// DeductApplied and RCL feeds the gross-loss row.
        /// </summary>
        private enum ValueTypeEnum
        {
            RCV,
            ACV,
            ACVLoss,
            Salvage,
            RCL,
            Deductible
        }

        /// <summary>
        /// Caller-supplied checker that takes rule names and a callback for the resulting
        /// violations. Its bool result is ignored here, and a null delegate makes CheckReqInput
        /// stop after clearing the errors.
        /// </summary>
        public Func<List<string>, Action<List<Violation>>, bool> CheckRequiredInputAsync { get; set; }

        /// <summary>
        /// Read from the model on every access. It gates CheckReqInput and, among the visibility
        /// flags, only DateOfFinalReportErrorVisible.
        /// </summary>
        public bool ShowErrors { get { return _model.ShowErrors; } }

        /// <summary>
        /// The first coverage of each kind, as found by InitializeDocsAndAmounts. Any of the three
        /// can be null, and the getters then show 0 for that column.
        /// </summary>
        private CoverageDoc _structDoc;
        private CoverageDoc _otherStructDoc;
        private CoverageDoc _contentsDoc;

        /// <summary>
        /// Starts at MinValue so the first unforced UpdateFromEstimate finds a gap of far more than
        /// one second.
        /// </summary>
        private DateTime _timeLastAccumulated = DateTime.MinValue;

        /// <summary>
        /// Created in InitializeDocsAndAmounts. UpdateFromEstimate returns without doing anything
        /// while this is still null.
        /// </summary>
        private FinalReportAmounts _finalReportAmounts;
        /// <summary>
        /// True from the moment CheckReqInput starts a check until UpdateFields runs. While it is
        /// true, any further call to CheckReqInput does nothing.
        /// </summary>
        private bool _checkingReqInput;
        private bool _durationBuildingNotHabitableReqVisible;
        private string _durationBuildingNotHabitableReqErrorText;
        private bool _insuredQualifiesForReqVisible;
        private string _insuredQualifiesForReqErrorText;
        /// <summary>
        /// CheckReqInput and UpdateFields never touch the county and state error fields, so they
        /// change only through their own property setters.
        /// </summary>
        private bool _certificationCountyReqVisible;
        private string _certificationCountyReqErrorText;
        private bool _certificationStateReqVisible;
        private string _certificationStateReqErrorText;
        private bool _dateOfFinalReportErrorVisible;
        private string _dateOfFinalReportErrorText;

        /// <summary>
        /// Header is set first because InitializeMergeDocuments uses it as an item description. The
        /// option lists are built before anything can read an index-based property that searches
        /// them.
        /// </summary>
        public FinalReportPresenter([NotNull] FinalReportModel model) : base(model)
        {
            Header = RS.FINAL_REPORT;
            InitializeEnumCollections();
            InitializeDocsAndAmounts();
            CheckInitializeStateAndCounty();
            HasTemplate = true;
            IsIncludeNFIPHeaderSelectionVisible = true;
            InitializeMergeDocuments();
        }

        private void InitializeMergeDocuments()
        {
            // Outside FEMA flood projects the list is one fixed item for the report template. It
            // is not wired to CollectionChanged, so edits to it are never saved.
            if (!IsProjFemaFlood())
            {
		        Documents = new ObservableCollection<MergeDocumentItem>
		        {
			        new MergeDocumentItem(Header, _model.Template, false, MergeDocumentItem.DocType.CLAIM_REPORTS)
		        };
	        }
            else
            {
                // A FEMA flood project keeps merge lists in its settings, keyed by template name.
                // This is why EstData must be a ProjectDoc here.
                var mergeLists = ((ProjectDoc)EstData).Setting.MergeLists;
                DocumentMergeListDoc templateMergeList;
                if (mergeLists.GetByName(_model.Template, out templateMergeList))
                {
                    // Rebuilds the items from the saved string. SaveMergeDocsList is passed in so
                    // each item can trigger a save of the whole list.
                    Documents = MergeDocumentItem.CreateCollectionFromString(templateMergeList.List, SaveMergeDocsList);

				    // Both refreshes run only when a saved list exists. The fallback list below
				    // holds only the report item and has nothing of that kind to refresh.
				    UpdateAttTemDocsIfNecessary();

                    // update the image count - changed images state should change photograph count
                    UpdateImageCountIfNecessary();
                }
                else
                {
                    // No saved list under this template name. The list starts with only the report
                    // itself, described in the translator's culture.
                    Documents = new ObservableCollection<MergeDocumentItem>();
                    var culture = ((Core.Interface.ITables.Translator)EstData.Xm8State.Translator).Culture;
                    Documents.Add(new MergeDocumentItem(Report.GetReportDescription(culture, Header), _model.Template, true, false, false, MergeDocumentItem.DocType.CLAIM_REPORTS));
                }
	        // Subscribing comes after the list is fully built. Filling the list above therefore
	        // raises no save through OnDocumentsChanged.
	        OnChange(() => Documents);
                Documents.CollectionChanged += OnDocumentsChanged;
            }
        }

        /// <summary>
        /// Identifies this presenter as the final-report kind of flood form to the generic base
        /// class.
        /// </summary>
        public override FloodFlag Type
        {
            get { return FloodFlag.FinalRpt; }
        }

        /// <summary>
        /// Serializes the current Documents to a string and stores it under the template name.
        /// Non-FEMA projects keep nothing.
        /// </summary>
        public override void SaveMergeDocsList()
        {
            if (!IsProjFemaFlood())
                return;

	        SaveMergeDocsLists(_model.Template, MergeDocumentItem.CreateStringFromCollection(Documents));
	    }

        public string DateOfFinalReportErrorText
        {
            get { return _dateOfFinalReportErrorText; }
            set
            {
                _dateOfFinalReportErrorText = value;
                OnChange(() => DateOfFinalReportErrorText);
            }
        }

        public bool DateOfFinalReportErrorVisible
        {
            // The stored flag is ANDed with ShowErrors. When errors are hidden this reads false
            // even after UpdateFields has set the flag.
            get { return ShowErrors && _dateOfFinalReportErrorVisible; }
            set
            {
                _dateOfFinalReportErrorVisible = value;
                OnChange(() => DateOfFinalReportErrorVisible);
            }
        }

        /// <summary>
        /// Chooses the FEMA wording of the section header on FEMA flood projects and the general
        /// wording otherwise.
        /// </summary>
        [NotNull]
        public string PremisesHistoryHeader
        {
            get
            {
                if (IsProjFemaFlood())
                    return RS.PREMISES_HISTORY_HEADER_FEMA;
                else
                    return RS.PREMISES_HISTORY_HEADER;
            }
        }

        [NotNull]
        public XWDateTime ReportDate
        {
            // Reading can write to the model. On a first-time report with an empty date, the first
            // read stores today's date, saved as a date only, so the form opens with a value.
            get
            {
                if (_model.FirstTime && _model.FinalReport.ReportDate.IsEmpty)
                    _model.FinalReport.ReportDate = new XWDateTime(DateTime.Today, SaveFormat.Date);
                return _model.FinalReport.ReportDate;
            }
            set
            {
                // The date is stored before CheckReqInput runs, so the rule check sees the new
                // value. The change notice is raised after the check has started.
                _model.FinalReport.ReportDate = value;
                CheckReqInput();
                OnChange(() => ReportDate);
            }
        }

        /// <summary>
        /// The order of entries fixes the int values that the AlterationsType properties read and
        /// write. Reordering them remaps every stored selection.
        /// </summary>
        [NotNull]
        public ObservableCollection<DictionaryEntry> AlterationTypes { get; private set; }

        /// <summary>
        /// The three alteration rows are fixed slots over the Alterations list. A getter returns an
        /// empty date, empty text, 0 or false when its slot is past the end of the list. A setter
        /// appends new AlterationDoc entries until its slot exists before writing.
        /// </summary>
        [NotNull]
        public XWDateTime AlterationsDate1
        {
            get { return _model.FinalReport.Alterations.Count > 0 ? _model.FinalReport.Alterations[0].Date : new XWDateTime(); }
            set
            {
                // For slot 1 a single append is enough to create index 0. Slots 2 and 3 loop
                // because earlier slots may be missing too.
                if (_model.FinalReport.Alterations.Count < 1)
                    _model.FinalReport.Alterations.Add(new AlterationDoc());
                _model.FinalReport.Alterations[0].Date = value;
                OnChange(() => AlterationsDate1);
            }
        }

        [NotNull]
        public string AlterationsDescription1
        {
            get { return _model.FinalReport.Alterations.Count > 0 ? _model.FinalReport.Alterations[0].Description : string.Empty; }
            set
            {
                if (_model.FinalReport.Alterations.Count < 1)
                    _model.FinalReport.Alterations.Add(new AlterationDoc());
                _model.FinalReport.Alterations[0].Description = value;
                OnChange(() => AlterationsDescription1);
            }
        }

        public double AlterationsMarketValue1
        {
            get { return _model.FinalReport.Alterations.Count > 0 ? _model.FinalReport.Alterations[0].MarketValue : 0; }
            set
            {
                if (_model.FinalReport.Alterations.Count < 1)
                    _model.FinalReport.Alterations.Add(new AlterationDoc());
                _model.FinalReport.Alterations[0].MarketValue = value;
                OnChange(() => AlterationsMarketValue1);
            }
        }

        public double AlterationsCost1
        {
            get { return _model.FinalReport.Alterations.Count > 0 ? _model.FinalReport.Alterations[0].Cost : 0; }
            set
            {
                if (_model.FinalReport.Alterations.Count < 1)
                    _model.FinalReport.Alterations.Add(new AlterationDoc());
                _model.FinalReport.Alterations[0].Cost = value;
                OnChange(() => AlterationsCost1);
            }
        }

        public int AlterationsType1
        {
            get
            {
                // Converts the stored enum to a list position. When no entry's key matches,
                // FirstOrDefault yields an empty DictionaryEntry that is not in the collection, so
                // IndexOf returns -1.
                return _model.FinalReport.Alterations.Count > 0
                    ? AlterationTypes.IndexOf(AlterationTypes.FirstOrDefault(x => (AlterationTypeEnum)x.Key == _model.FinalReport.Alterations[0].Type))
                    : AlterationTypes.IndexOf(AlterationTypes.FirstOrDefault(x => (AlterationTypeEnum)x.Key == default(AlterationTypeEnum)));
            }
            set
            {
                if (_model.FinalReport.Alterations.Count < 1)
                    _model.FinalReport.Alterations.Add(new AlterationDoc());
                // value is a position in AlterationTypes, not an enum value. It must be a valid
                // index, or the indexer throws before the slot is written.
                _model.FinalReport.Alterations[0].Type = (AlterationTypeEnum)AlterationTypes[value].Key;
                OnChange(() => AlterationsType1);
            }
        }

        public bool AlterationsIsSubstantial1
        {
            get { return _model.FinalReport.Alterations.Count > 0 && _model.FinalReport.Alterations[0].Substantial; }
            set
            {
                if (_model.FinalReport.Alterations.Count < 1)
                    _model.FinalReport.Alterations.Add(new AlterationDoc());
                _model.FinalReport.Alterations[0].Substantial = value;
                OnChange(() => AlterationsIsSubstantial1);
            }
        }

        [NotNull]
        public XWDateTime AlterationsDate2
        {
            get { return _model.FinalReport.Alterations.Count > 1 ? _model.FinalReport.Alterations[1].Date : new XWDateTime(); }
            set
            {
                // Example: with an empty list, setting AlterationsDate2 appends two default
                // AlterationDoc entries and writes index 1. Slot 1 then holds a blank entry that
                // reads back as empty text, 0 and false.
                while (_model.FinalReport.Alterations.Count < 2)
                    _model.FinalReport.Alterations.Add(new AlterationDoc());
                _model.FinalReport.Alterations[1].Date = value;
                OnChange(() => AlterationsDate2);
            }
        }

        [NotNull]
        public string AlterationsDescription2
        {
            get { return _model.FinalReport.Alterations.Count > 1 ? _model.FinalReport.Alterations[1].Description : string.Empty; }
            set
            {
                while (_model.FinalReport.Alterations.Count < 2)
                    _model.FinalReport.Alterations.Add(new AlterationDoc());
                _model.FinalReport.Alterations[1].Description = value;
                OnChange(() => AlterationsDescription2);
            }
        }

        public double AlterationsMarketValue2
        {
            get { return _model.FinalReport.Alterations.Count > 1 ? _model.FinalReport.Alterations[1].MarketValue : 0; }
            set
            {
                while (_model.FinalReport.Alterations.Count < 2)
                    _model.FinalReport.Alterations.Add(new AlterationDoc());
                _model.FinalReport.Alterations[1].MarketValue = value;
                OnChange(() => AlterationsMarketValue2);
            }
        }

        public double AlterationsCost2
        {
            get { return _model.FinalReport.Alterations.Count > 1 ? _model.FinalReport.Alterations[1].Cost : 0; }
            set
            {
                while (_model.FinalReport.Alterations.Count < 2)
                    _model.FinalReport.Alterations.Add(new AlterationDoc());
                _model.FinalReport.Alterations[1].Cost = value;
                OnChange(() => AlterationsCost2);
            }
        }

        public int AlterationsType2
        {
            get
            {
                return _model.FinalReport.Alterations.Count > 1
                    ? AlterationTypes.IndexOf(AlterationTypes.FirstOrDefault(x => (AlterationTypeEnum)x.Key == _model.FinalReport.Alterations[1].Type))
                    : AlterationTypes.IndexOf(AlterationTypes.FirstOrDefault(x => (AlterationTypeEnum)x.Key == default(AlterationTypeEnum)));
            }
            set
            {
                while (_model.FinalReport.Alterations.Count < 2)
                    _model.FinalReport.Alterations.Add(new AlterationDoc());
                // Same rule as slot 1: the bound int selects the entry whose key is stored. For
                // example, index 1 stores AlterationTypeEnum.Repair with the list as built in
                // InitializeEnumCollections.
                _model.FinalReport.Alterations[1].Type = (AlterationTypeEnum)AlterationTypes[value].Key;
                OnChange(() => AlterationsType2);
            }
        }

        public bool AlterationsIsSubstantial2
        {
            get { return _model.FinalReport.Alterations.Count > 1 && _model.FinalReport.Alterations[1].Substantial; }
            set
            {
                while (_model.FinalReport.Alterations.Count < 2)
                    _model.FinalReport.Alterations.Add(new AlterationDoc());
                _model.FinalReport.Alterations[1].Substantial = value;
                OnChange(() => AlterationsIsSubstantial2);
            }
        }

        [NotNull]
        public XWDateTime AlterationsDate3
        {
            get { return _model.FinalReport.Alterations.Count > 2 ? _model.FinalReport.Alterations[2].Date : new XWDateTime(); }
            set
            {
                while (_model.FinalReport.Alterations.Count < 3)
                    _model.FinalReport.Alterations.Add(new AlterationDoc());
                _model.FinalReport.Alterations[2].Date = value;
                OnChange(() => AlterationsDate3);
            }
        }

        [NotNull]
        public string AlterationsDescription3
        {
            get { return _model.FinalReport.Alterations.Count > 2 ? _model.FinalReport.Alterations[2].Description : string.Empty; }
            set
            {
                while (_model.FinalReport.Alterations.Count < 3)
                    _model.FinalReport.Alterations.Add(new AlterationDoc());
                _model.FinalReport.Alterations[2].Description = value;
                OnChange(() => AlterationsDescription3);
            }
        }

        public double AlterationsMarketValue3
        {
            get { return _model.FinalReport.Alterations.Count > 2 ? _model.FinalReport.Alterations[2].MarketValue : 0; }
            set
            {
                while (_model.FinalReport.Alterations.Count < 3)
                    _model.FinalReport.Alterations.Add(new AlterationDoc());
                _model.FinalReport.Alterations[2].MarketValue = value;
                OnChange(() => AlterationsMarketValue3);
            }
        }

        public double AlterationsCost3
        {
            get { return _model.FinalReport.Alterations.Count > 2 ? _model.FinalReport.Alterations[2].Cost : 0; }
            set
            {
                while (_model.FinalReport.Alterations.Count < 3)
                    _model.FinalReport.Alterations.Add(new AlterationDoc());
                _model.FinalReport.Alterations[2].Cost = value;
                OnChange(() => AlterationsCost3);
            }
        }

        public int AlterationsType3
        {
            get
            {
                return _model.FinalReport.Alterations.Count > 2
                    ? AlterationTypes.IndexOf(AlterationTypes.FirstOrDefault(x => (AlterationTypeEnum)x.Key == _model.FinalReport.Alterations[2].Type))
                    : AlterationTypes.IndexOf(AlterationTypes.FirstOrDefault(x => (AlterationTypeEnum)x.Key == default(AlterationTypeEnum)));
            }
            set
            {
                while (_model.FinalReport.Alterations.Count < 3)
                    _model.FinalReport.Alterations.Add(new AlterationDoc());
                _model.FinalReport.Alterations[2].Type = (AlterationTypeEnum)AlterationTypes[value].Key;
                OnChange(() => AlterationsType3);
            }
        }

        public bool AlterationsIsSubstantial3
        {
            get { return _model.FinalReport.Alterations.Count > 2 && _model.FinalReport.Alterations[2].Substantial; }
            set
            {
                while (_model.FinalReport.Alterations.Count < 3)
                    _model.FinalReport.Alterations.Add(new AlterationDoc());
                _model.FinalReport.Alterations[2].Substantial = value;
                OnChange(() => AlterationsIsSubstantial3);
            }
        }

        [NotNull]
        public ObservableCollection<DictionaryEntry> InsuredOptions { get; private set; }

        /// <summary>
        /// The three prior-loss rows use the same fixed-slot scheme as the alterations: reads past
        /// the end give defaults, and a write appends LossDoc entries until its slot exists.
        /// </summary>
        [NotNull]
        public XWDateTime PriorLossesDate1
        {
            get { return _model.FinalReport.PriorLosses.Count > 0 ? _model.FinalReport.PriorLosses[0].Date : new XWDateTime(); }
            set
            {
                if (_model.FinalReport.PriorLosses.Count < 1)
                    _model.FinalReport.PriorLosses.Add(new LossDoc());
                _model.FinalReport.PriorLosses[0].Date = value;
                OnChange(() => PriorLossesDate1);
            }
        }

        public double PriorLossesAmount1
        {
            get { return _model.FinalReport.PriorLosses.Count > 0 ? _model.FinalReport.PriorLosses[0].Amount : 0; }
            set
            {
                if (_model.FinalReport.PriorLosses.Count < 1)
                    _model.FinalReport.PriorLosses.Add(new LossDoc());
                _model.FinalReport.PriorLosses[0].Amount = value;
                OnChange(() => PriorLossesAmount1);
            }
        }

        public bool PriorLossesRepaired1
        {
            get { return _model.FinalReport.PriorLosses.Count > 0 && _model.FinalReport.PriorLosses[0].Repaired; }
            set
            {
                if (_model.FinalReport.PriorLosses.Count < 1)
                    _model.FinalReport.PriorLosses.Add(new LossDoc());
                _model.FinalReport.PriorLosses[0].Repaired = value;
                OnChange(() => PriorLossesRepaired1);
            }
        }

        public int PriorLossesInsured1
        {
            get
            {
                // Maps the stored InsuredEnum to its position in InsuredOptions. An empty slot
                // reports the position of the enum's default value, or -1 when no entry has that
                // key.
                return _model.FinalReport.PriorLosses.Count > 0
                    ? InsuredOptions.IndexOf(InsuredOptions.FirstOrDefault(x => (InsuredEnum)x.Key == _model.FinalReport.PriorLosses[0].Insured))
                    : InsuredOptions.IndexOf(InsuredOptions.FirstOrDefault(x => (InsuredEnum)x.Key == default(InsuredEnum)));
            }
            set
            {
                if (_model.FinalReport.PriorLosses.Count < 1)
                    _model.FinalReport.PriorLosses.Add(new LossDoc());
                // The bound int is an index into InsuredOptions, and its key is what gets stored
                // on the LossDoc.
                _model.FinalReport.PriorLosses[0].Insured = (InsuredEnum)InsuredOptions[value].Key;
                OnChange(() => PriorLossesInsured1);
            }
        }

        [NotNull]
        public XWDateTime PriorLossesDate2
        {
            get { return _model.FinalReport.PriorLosses.Count > 1 ? _model.FinalReport.PriorLosses[1].Date : new XWDateTime(); }
            set
            {
                // Example: writing PriorLossesDate2 to an empty list adds two LossDoc entries.
                // Slot 1 reads back as an empty date, amount 0 and not repaired.
                while (_model.FinalReport.PriorLosses.Count < 2)
                    _model.FinalReport.PriorLosses.Add(new LossDoc());
                _model.FinalReport.PriorLosses[1].Date = value;
                OnChange(() => PriorLossesDate2);
            }
        }

        public double PriorLossesAmount2
        {
            get { return _model.FinalReport.PriorLosses.Count > 1 ? _model.FinalReport.PriorLosses[1].Amount : 0; }
            set
            {
                while (_model.FinalReport.PriorLosses.Count < 2)
                    _model.FinalReport.PriorLosses.Add(new LossDoc());
                _model.FinalReport.PriorLosses[1].Amount = value;
                OnChange(() => PriorLossesAmount2);
            }
        }

        public bool PriorLossesRepaired2
        {
            get { return _model.FinalReport.PriorLosses.Count > 1 && _model.FinalReport.PriorLosses[1].Repaired; }
            set
            {
                while (_model.FinalReport.PriorLosses.Count < 2)
                    _model.FinalReport.PriorLosses.Add(new LossDoc());
                _model.FinalReport.PriorLosses[1].Repaired = value;
                OnChange(() => PriorLossesRepaired2);
            }
        }

        public int PriorLossesInsured2
        {
            get
            {
                return _model.FinalReport.PriorLosses.Count > 1
                    ? InsuredOptions.IndexOf(InsuredOptions.FirstOrDefault(x => (InsuredEnum)x.Key == _model.FinalReport.PriorLosses[1].Insured))
                    : InsuredOptions.IndexOf(InsuredOptions.FirstOrDefault(x => (InsuredEnum)x.Key == default(InsuredEnum)));
            }
            set
            {
                while (_model.FinalReport.PriorLosses.Count < 2)
                    _model.FinalReport.PriorLosses.Add(new LossDoc());
                _model.FinalReport.PriorLosses[1].Insured = (InsuredEnum)InsuredOptions[value].Key;
                OnChange(() => PriorLossesInsured2);
            }
        }

        [NotNull]
        public XWDateTime PriorLossesDate3
        {
            get { return _model.FinalReport.PriorLosses.Count > 2 ? _model.FinalReport.PriorLosses[2].Date : new XWDateTime(); }
            set
            {
                while (_model.FinalReport.PriorLosses.Count < 3)
                    _model.FinalReport.PriorLosses.Add(new LossDoc());
                _model.FinalReport.PriorLosses[2].Date = value;
                OnChange(() => PriorLossesDate3);
            }
        }

        public double PriorLossesAmount3
        {
            get { return _model.FinalReport.PriorLosses.Count > 2 ? _model.FinalReport.PriorLosses[2].Amount : 0; }
            set
            {
                while (_model.FinalReport.PriorLosses.Count < 3)
                    _model.FinalReport.PriorLosses.Add(new LossDoc());
                _model.FinalReport.PriorLosses[2].Amount = value;
                OnChange(() => PriorLossesAmount3);
            }
        }

        public bool PriorLossesRepaired3
        {
            get { return _model.FinalReport.PriorLosses.Count > 2 && _model.FinalReport.PriorLosses[2].Repaired; }
            set
            {
                while (_model.FinalReport.PriorLosses.Count < 3)
                    _model.FinalReport.PriorLosses.Add(new LossDoc());
                _model.FinalReport.PriorLosses[2].Repaired = value;
                OnChange(() => PriorLossesRepaired3);
            }
        }

        public int PriorLossesInsured3
        {
            get
            {
                return _model.FinalReport.PriorLosses.Count > 2
                    ? InsuredOptions.IndexOf(InsuredOptions.FirstOrDefault(x => (InsuredEnum)x.Key == _model.FinalReport.PriorLosses[2].Insured))
                    : InsuredOptions.IndexOf(InsuredOptions.FirstOrDefault(x => (InsuredEnum)x.Key == default(InsuredEnum)));
            }
            set
            {
                while (_model.FinalReport.PriorLosses.Count < 3)
                    _model.FinalReport.PriorLosses.Add(new LossDoc());
                _model.FinalReport.PriorLosses[2].Insured = (InsuredEnum)InsuredOptions[value].Key;
                OnChange(() => PriorLossesInsured3);
            }
        }

        /// <summary>
        /// On FEMA flood projects the header drops the interests part, which matches
        /// LossPayeeVisible hiding the loss payee there.
        /// </summary>
        [NotNull]
        public string IntExcDmgHeader
        {
            get
            {
                if (IsProjFemaFlood())
                    return RS.EXCLUDED_DAMAGES_HEADER;
                else
                    return RS.INTERESTS_AND_EXCLUDED_DAMAGES_HEADER;
            }
        }

        /// <summary>
        /// Loss payees are shown only on projects that are not FEMA flood.
        /// </summary>
        public bool LossPayeeVisible
        {
            get
            {
                return !IsProjFemaFlood();
            }
        }

        [CanBeNull]
        public string LossPayees
        {
            // Reading adds a blank LossPayeeDoc when the client has none. Only the first payee is
            // shown or edited.
            get
            {
                if (((ProjectDoc) _model.EstData).Client.LossPayees.Count == 0)
                    ((ProjectDoc) _model.EstData).Client.LossPayees.Add(new LossPayeeDoc());
                return ((ProjectDoc)_model.EstData).Client.LossPayees[0].LossPayee;
            }
            // Indexes [0] with no guard, so it relies on a payee already existing, which a prior
            // read of the getter ensures.
            set
            {
                ((ProjectDoc)_model.EstData).Client.LossPayees[0].LossPayee = value;
                OnChange(() => LossPayees);
            }
        }

        /// <summary>
        /// The other-insurance fields below pass straight through to
        /// _model.FinalReport.OtherInsurance, with a change notice on each write and no validation.
        /// </summary>
        [CanBeNull]
        public string OtherInsuranceCompany
        {
            get { return _model.FinalReport.OtherInsurance.Company; }
            set
            {
                _model.FinalReport.OtherInsurance.Company = value;
                OnChange(() => OtherInsuranceCompany);
            }
        }

        [CanBeNull]
        public string OtherInsuranceType
        {
            get { return _model.FinalReport.OtherInsurance.Type; }
            set
            {
                _model.FinalReport.OtherInsurance.Type = value;
                OnChange(() => OtherInsuranceType);
            }
        }

        [CanBeNull]
        public string OtherInsurancePolicyNumber
        {
            get { return _model.FinalReport.OtherInsurance.Policy; }
            set
            {
                _model.FinalReport.OtherInsurance.Policy = value;
                OnChange(() => OtherInsurancePolicyNumber);
            }
        }

        public bool OtherInsuranceCoversFlood
        {
            get { return _model.FinalReport.OtherInsurance.CoversFlood; }
            set
            {
                _model.FinalReport.OtherInsurance.CoversFlood = value;
                OnChange(() => OtherInsuranceCoversFlood);
            }
        }

        [NotNull]
        public string BuildingCoverage { get { return RS.BUILDING_COVERAGE; } }

        /// <summary>
        /// Stored on OtherInsurance.BldgCov, alongside ContentsCoverageAmount on UPPCov. These
        /// describe the other policy and are separate from the coverage documents used in the loss
        /// columns.
        /// </summary>
        public double BuildingCoverageAmount
        {
            get { return _model.FinalReport.OtherInsurance.BldgCov; }
            set
            {
                _model.FinalReport.OtherInsurance.BldgCov = value;
                OnChange(() => BuildingCoverageAmount);
            }
        }

        [NotNull]
        public string ContentsCoverage { get { return RS.CONTENTS_COVERAGE; } }

        public double ContentsCoverageAmount
        {
            get { return _model.FinalReport.OtherInsurance.UPPCov; }
            set
            {
                _model.FinalReport.OtherInsurance.UPPCov = value;
                OnChange(() => ContentsCoverageAmount);
            }
        }

        [NotNull]
        public ObservableCollection<DictionaryEntry> AmountRangeOptions { get; private set; }

        /// <summary>
        /// The four exclusion selectors share AmountRangeOptions. Each stores the enum key of the
        /// chosen index and reads back its position, or -1 when the stored value matches no entry.
        /// </summary>
        public int BuildingPropertyExcluded
        {
            get { return AmountRangeOptions.IndexOf(AmountRangeOptions.FirstOrDefault(x => (AmountRangeEnum)x.Key == _model.FinalReport.Excluded.BuildingValue)); }
            set
            {
                _model.FinalReport.Excluded.BuildingValue = (AmountRangeEnum)AmountRangeOptions[value].Key;
                OnChange(() => BuildingPropertyExcluded);
            }
        }

        public int BuildingDamageExcluded
        {
            get { return AmountRangeOptions.IndexOf(AmountRangeOptions.FirstOrDefault(x => (AmountRangeEnum)x.Key == _model.FinalReport.Excluded.BuildingDamage)); }
            set
            {
                _model.FinalReport.Excluded.BuildingDamage = (AmountRangeEnum)AmountRangeOptions[value].Key;
                OnChange(() => BuildingDamageExcluded);
            }
        }

        public int ContentsPropertyExcluded
        {
            get { return AmountRangeOptions.IndexOf(AmountRangeOptions.FirstOrDefault(x => (AmountRangeEnum)x.Key == _model.FinalReport.Excluded.ContentsValue)); }
            set
            {
                _model.FinalReport.Excluded.ContentsValue = (AmountRangeEnum)AmountRangeOptions[value].Key;
                OnChange(() => ContentsPropertyExcluded);
            }
        }

        public int ContentsDamageExcluded
        {
            get { return AmountRangeOptions.IndexOf(AmountRangeOptions.FirstOrDefault(x => (AmountRangeEnum)x.Key == _model.FinalReport.Excluded.ContentsDamage)); }
            set
            {
                _model.FinalReport.Excluded.ContentsDamage = (AmountRangeEnum)AmountRangeOptions[value].Key;
                OnChange(() => ContentsDamageExcluded);
            }
        }

        /// <summary>
        /// Fixed at 30 for binding as the input limit of the county and state text boxes. Nothing
        /// here cuts longer values.
        /// </summary>
        public int StateCountyTxtMaxLength { get { return 30; } }

        public string CertificationCountyReqErrorText
        {
            get { return _certificationCountyReqErrorText; }
            set
            {
                _certificationCountyReqErrorText = value;
                OnChange(() => CertificationCountyReqErrorText);
            }
        }

        public bool CertificationCountyReqVisible
        {
            get { return _certificationCountyReqVisible; }
            set
            {
                _certificationCountyReqVisible = value;
                OnChange(() => CertificationCountyReqVisible);
            }
        }

        [NotNull]
        public string CountyOf { get { return RS.COUNTY_OF; } }

        /// <summary>
        /// County and State live on the claim's proof of loss rather than the final report.
        /// CheckInitializeStateAndCounty may prefill State on first open.
        /// </summary>
        [CanBeNull]
        public string County
        {
            get { return ((ProjectDoc)_model.EstData).ClaimInfo.ProofOfLoss.County; }
            set
            {
                ((ProjectDoc)_model.EstData).ClaimInfo.ProofOfLoss.County = value;
                OnChange(() => County);
            }
        }

        public string CertificationStateReqErrorText
        {
            get { return _certificationStateReqErrorText; }
            set
            {
                _certificationStateReqErrorText = value;
                OnChange(() => CertificationStateReqErrorText);
            }
        }

        public bool CertificationStateReqVisible
        {
            get { return _certificationStateReqVisible; }
            set
            {
                _certificationStateReqVisible = value;
                OnChange(() => CertificationStateReqVisible);
            }
        }

        [NotNull]
        public string StateOf { get { return RS.STATE_OF; } }

        [CanBeNull]
        public string State
        {
            get { return ((ProjectDoc)_model.EstData).ClaimInfo.ProofOfLoss.State; }
            set
            {
                ((ProjectDoc)_model.EstData).ClaimInfo.ProofOfLoss.State = value;
                OnChange(() => State);
            }
        }

        /// <summary>
        /// RCV for the main building, taken from the structural coverage's loss recap. It reads 0
        /// when the project has no structural coverage.
        /// </summary>
        public double PropValueRCVBuildingMainAssn
        {
            get { return GetValueFromDoc(_structDoc, ValueTypeEnum.RCV); }
        }

        public double PropValueRCVBuildingAppurtenantUnit
        {
            get { return GetValueFromDoc(_otherStructDoc, ValueTypeEnum.RCV); }
        }

        public double PropValueRCVContentsMainAssn
        {
            get { return GetValueFromDoc(_contentsDoc, ValueTypeEnum.RCV); }
        }

        /// <summary>
        /// The contents appurtenant-unit column has no coverage document behind it. Each of its
        /// values is a stored, user-editable number on CntsUnit, and nothing derives it from the
        /// other rows.
        /// </summary>
        public double PropValueRCVContentsAppurtenantUnit
        {
            get { return _model.FinalReport.CntsUnit.RCV; }
            set
            {
                _model.FinalReport.CntsUnit.RCV = value;
                OnChange(() => PropValueRCVContentsAppurtenantUnit);
            }
        }

        public double PropValueACVBuildingMainAssn
        {
            get { return GetValueFromDoc(_structDoc, ValueTypeEnum.ACV); }
        }

        public double PropValueACVBuildingAppurtenantUnit
        {
            get { return GetValueFromDoc(_otherStructDoc, ValueTypeEnum.ACV); }
        }

        public double PropValueACVContentsMainAssn
        {
            get { return GetValueFromDoc(_contentsDoc, ValueTypeEnum.ACV); }
        }

        public double PropValueACVContentsAppurtenantUnit
        {
            get { return _model.FinalReport.CntsUnit.ACV; }
            set
            {
                _model.FinalReport.CntsUnit.ACV = value;
                OnChange(() => PropValueACVContentsAppurtenantUnit);
            }
        }

        /// <summary>
        /// The gross-loss row shows the loss recap's RCL value for each column that has a coverage
        /// document.
        /// </summary>
        public double GrossLossBuildingMainAssn
        {
            get { return GetValueFromDoc(_structDoc, ValueTypeEnum.RCL); }
        }

        public double GrossLossBuildingAppurtenantUnit
        {
            get { return GetValueFromDoc(_otherStructDoc, ValueTypeEnum.RCL); }
        }

        public double GrossLossContentsMainAssn
        {
            get { return GetValueFromDoc(_contentsDoc, ValueTypeEnum.RCL); }
        }

        public double GrossLossContentsAppurtenantUnit
        {
            get { return _model.FinalReport.CntsUnit.GrossLoss; }
            set
            {
                _model.FinalReport.CntsUnit.GrossLoss = value;
                OnChange(() => GrossLossContentsAppurtenantUnit);
            }
        }

        /// <summary>
        /// The covered-damage row shows ACVLoss. GetTotalLoss adds removal to the same ACVLoss
        /// figure.
        /// </summary>
        public double CovDamageBuildingMainAssn
        {
            get { return GetValueFromDoc(_structDoc, ValueTypeEnum.ACVLoss); }
        }

        public double CovDamageBuildingAppurtenantUnit
        {
            get { return GetValueFromDoc(_otherStructDoc, ValueTypeEnum.ACVLoss); }
        }

        public double CovDamageContentsMainAssn
        {
            get { return GetValueFromDoc(_contentsDoc, ValueTypeEnum.ACVLoss); }
        }

        public double CovDamageContentsAppurtenantUnit
        {
            get { return _model.FinalReport.CntsUnit.Damage; }
            set
            {
                _model.FinalReport.CntsUnit.Damage = value;
                OnChange(() => CovDamageContentsAppurtenantUnit);
            }
        }

        /// <summary>
        /// FEMA flood projects bind the removal inputs as read-only.
        /// </summary>
        public bool RemovalProtectionReadOnly
        {
            get { return ((ProjectDoc)_model.EstData).Info.IsFemaFlood; }
        }

        public double RemovalProtectionsBuildingMainAssn
        {
            // The getter refreshes before reading, though the stored BldgMain.Removal is what it
            // returns. RefreshAfterManualEntry reads this property back through the OnChange it
            // raises.
            get
            {
                // Need to refresh to make sure any change made in Estimate is reflected
                UpdateFromEstimate(force: false, updateLossRecap: true);

                return _model.FinalReport.BldgMain.Removal;
            }
            set
            {
                // Order matters here. The value is stored and announced, then
                // RefreshAfterManualEntry forces an accumulation that keeps the loss recap, so
                // totals and payable amounts pick up the new removal.
                _model.FinalReport.BldgMain.Removal = value;
                OnChange(() => RemovalProtectionsBuildingMainAssn);
                RefreshAfterManualEntry(BuildingOrContentsTypeEnum.BuildingMainAssn);
            }
        }

        public double RemovalProtectionsBuildingAppurtenantUnit
        {
            get
            {
                // Need to refresh to make sure any change made in Estimate is reflected
                UpdateFromEstimate(force: false, updateLossRecap: true);

                return _model.FinalReport.BldgUnit.Removal;
            }
            set
            {
                _model.FinalReport.BldgUnit.Removal = value;
                OnChange(() => RemovalProtectionsBuildingAppurtenantUnit);
                RefreshAfterManualEntry(BuildingOrContentsTypeEnum.BuildingAppurtenantUnit);
            }
        }

        public double RemovalProtectionsContentsMainAssn
        {
            get
            {
                // Need to refresh to make sure any change made in Estimate is reflected
                UpdateFromEstimate(force: false, updateLossRecap: true);

                return _model.FinalReport.CntsMain.Removal;
                
            }
            set
            {
                _model.FinalReport.CntsMain.Removal = value;
                OnChange(() => RemovalProtectionsContentsMainAssn);
                RefreshAfterManualEntry(BuildingOrContentsTypeEnum.ContentsMainAssn);
            }
        }

        /// <summary>
        /// Unlike the other three removal amounts, this one neither refreshes on read nor triggers
        /// a recalculation on write.
        /// </summary>
        public double RemovalProtectionsContentsAppurtenantUnit
        {
            get { return _model.FinalReport.CntsUnit.Removal; }
            set
            {
                _model.FinalReport.CntsUnit.Removal = value;
                OnChange(() => RemovalProtectionsContentsAppurtenantUnit);
            }
        }

        /// <summary>
        /// ACVLoss plus the removal amount for the column; see GetTotalLoss.
        /// </summary>
        public double TotalLossBuildingMainAssn
        {
            get
            {
                return GetTotalLoss(_structDoc, BuildingOrContentsTypeEnum.BuildingMainAssn);
            }
        }

        public double TotalLossBuildingAppurtenantUnit
        {
            get
            {
                return GetTotalLoss(_otherStructDoc, BuildingOrContentsTypeEnum.BuildingAppurtenantUnit);
            }
        }

        public double TotalLossContentsMainAssn
        {
            get { return GetTotalLoss(_contentsDoc, BuildingOrContentsTypeEnum.ContentsMainAssn); }
        }

        public double TotalLossContentsAppurtenantUnit
        {
            get { return _model.FinalReport.CntsUnit.TotalLoss; }
            set
            {
                _model.FinalReport.CntsUnit.TotalLoss = value;
                OnChange(() => TotalLossContentsAppurtenantUnit);
            }
        }

        /// <summary>
        /// Salvage and deductible come from the coverage's loss recap, and the deductible row uses
        /// DeductApplied.
        /// </summary>
        public double LessSalvageBuildingMainAssn
        {
            get
            {
                return GetValueFromDoc(_structDoc, ValueTypeEnum.Salvage);
            }
        }

        public double LessSalvageBuildingAppurtenantUnit
        {
            get
            {
                return GetValueFromDoc(_otherStructDoc, ValueTypeEnum.Salvage);
            }
        }

        public double LessSalvageContentsMainAssn
        {
            get { return GetValueFromDoc(_contentsDoc, ValueTypeEnum.Salvage); }
        }

        public double LessSalvageContentsAppurtenantUnit
        {
            get { return _model.FinalReport.CntsUnit.Salvage; }
            set
            {
                _model.FinalReport.CntsUnit.Salvage = value;
                OnChange(() => LessSalvageContentsAppurtenantUnit);
            }
        }

        public double LessDeductibleBuildingMainAssn
        {
            get
            {
                return GetValueFromDoc(_structDoc, ValueTypeEnum.Deductible);
            }
        }

        public double LessDeductibleBuildingAppurtenantUnit
        {
            get
            {
                return GetValueFromDoc(_otherStructDoc, ValueTypeEnum.Deductible);
            }
        }

        public double LessDeductibleContentsMainAssn
        {
            get { return GetValueFromDoc(_contentsDoc, ValueTypeEnum.Deductible); }
        }

        public double LessDeductibleContentsAppurtenantUnit
        {
            get { return _model.FinalReport.CntsUnit.Deductible; }
            set
            {
                _model.FinalReport.CntsUnit.Deductible = value;
                OnChange(() => LessDeductibleContentsAppurtenantUnit);
            }
        }

        /// <summary>
        /// The excess-over-limit values come from FinalReportAmounts after accumulation, not from
        /// the coverage document.
        /// </summary>
        public double ExcessOverLimitBuildingMainAssn
        {
            get
            {
                // Need to refresh to make sure any change made in Estimate is reflected
                UpdateFromEstimate(force: false, updateLossRecap: true);

                return _finalReportAmounts.StructExcess;
            }
        }

        public double ExcessOverLimitBuildingAppurtenantUnit
        {
            get
            {
                // Need to refresh to make sure any change made in Estimate is reflected
                UpdateFromEstimate(force: false, updateLossRecap: true);

                return _finalReportAmounts.OtherStructExcess;
            }
        }

        public double ExcessOverLimitContentsMainAssn
        {
            get
            {
                // Need to refresh to make sure any change made in Estimate is reflected
                UpdateFromEstimate(force: false, updateLossRecap: true);

                return _finalReportAmounts.ContentsExcess;
            }
        }

        public double ExcessOverLimitContentsAppurtenantUnit
        {
            get { return _model.FinalReport.CntsUnit.Excess; }
            set
            {
                _model.FinalReport.CntsUnit.Excess = value;
                OnChange(() => ExcessOverLimitContentsAppurtenantUnit);
            }
        }

        /// <summary>
        /// Total loss less salvage, deductible and excess; see GetClaimPayable for the arithmetic
        /// and the null-coverage case.
        /// </summary>
        public double ClaimPayableBuildingMainAssn
        {
            get
            {
                return GetClaimPayable(_structDoc, BuildingOrContentsTypeEnum.BuildingMainAssn);
            }
        }

        public double ClaimPayableBuildingAppurtenantUnit
        {
            get
            {
                return GetClaimPayable(_otherStructDoc, BuildingOrContentsTypeEnum.BuildingAppurtenantUnit);
            }
        }

        public double ClaimPayableContentsMainAssn
        {
            get { return GetClaimPayable(_contentsDoc, BuildingOrContentsTypeEnum.ContentsMainAssn); }
        }

        public double ClaimPayableContentsAppurtenantUnit
        {
            get { return _model.FinalReport.CntsUnit.ClaimPayable; }
            set
            {
                _model.FinalReport.CntsUnit.ClaimPayable = value;
                OnChange(() => ClaimPayableContentsAppurtenantUnit);
            }
        }

        /// <summary>
        /// Each FromOtherCause setter also announces IsEnabledOtherCauseExplanation, because that
        /// flag depends on the sum of all four amounts.
        /// </summary>
        public double FromOtherCauseBuildingMainAssn
        {
            get { return _model.FinalReport.BldgMain.FromOtherCause; }
            set
            {
                _model.FinalReport.BldgMain.FromOtherCause = value;
                OnChange(() => FromOtherCauseBuildingMainAssn);
                OnChange(() => IsEnabledOtherCauseExplanation);
            }
        }

        public double FromOtherCauseBuildingAppurtenantUnit
        {
            get { return _model.FinalReport.BldgUnit.FromOtherCause; }
            set
            {
                _model.FinalReport.BldgUnit.FromOtherCause = value;
                OnChange(() => FromOtherCauseBuildingAppurtenantUnit);
                OnChange(() => IsEnabledOtherCauseExplanation);
            }
        }

        public double FromOtherCauseContentsMainAssn
        {
            get { return _model.FinalReport.CntsMain.FromOtherCause; }
            set
            {
                _model.FinalReport.CntsMain.FromOtherCause = value;
                OnChange(() => FromOtherCauseContentsMainAssn);
                OnChange(() => IsEnabledOtherCauseExplanation);
            }
        }

        public double FromOtherCauseContentsAppurtenantUnit
        {
            get { return _model.FinalReport.CntsUnit.FromOtherCause; }
            set
            {
                _model.FinalReport.CntsUnit.FromOtherCause = value;
                OnChange(() => FromOtherCauseContentsAppurtenantUnit);
                OnChange(() => IsEnabledOtherCauseExplanation);
            }
        }

        /// <summary>
        /// Reading this can clear OtherCauseExplanation, because HasFromOtherCauseChanged empties
        /// it whenever the four amounts sum to zero or less.
        /// </summary>
        public bool IsEnabledOtherCauseExplanation { get { return HasFromOtherCauseChanged(); } }

        /// <summary>
        /// Free text kept in FinalReport.Cause. It is wiped by HasFromOtherCauseChanged when no
        /// other-cause amount is positive in total.
        /// </summary>
        [NotNull]
        public string OtherCauseExplanation
        {
            get { return _model.FinalReport.Cause; }
            set
            {
                _model.FinalReport.Cause = value;
                OnChange(() => OtherCauseExplanation);
            }
        }

        public string InsuredQualifiesForReqErrorText
        {
            get { return _insuredQualifiesForReqErrorText; }
            set
            {
                _insuredQualifiesForReqErrorText = value;
                OnChange(() => InsuredQualifiesForReqErrorText);
            }
        }

        public bool InsuredQualifiesForReqVisible
        {
            get { return _insuredQualifiesForReqVisible; }
            set
            {
                _insuredQualifiesForReqVisible = value;
                OnChange(() => InsuredQualifiesForReqVisible);
            }
        }

        [NotNull]
        public string QualifiesForRCText { get { return RS.QUALIFIES_FOR_RC_COV; } }

        [NotNull]
        public ObservableCollection<DictionaryEntry> QualifiesForRCOptions { get; private set; }

        /// <summary>
        /// Stores the YesNoNaEnum at the chosen index, then calls CheckReqInput so the related
        /// required-field flag is re-evaluated.
        /// </summary>
        public int QualifiesForRC
        {
            get { return QualifiesForRCOptions.IndexOf(QualifiesForRCOptions.FirstOrDefault(x => (YesNoNaEnum)x.Key == _model.FinalReport.QualifiesForRC)); }
            set
            {
                _model.FinalReport.QualifiesForRC = (YesNoNaEnum)QualifiesForRCOptions[value].Key;
                CheckReqInput();
                OnChange(() => QualifiesForRC);
            }
        }

        public string TooltipText
        {
            get
            {
                return RS.RC_COV_HELP;
            }
        }

        public string DurationBuildingNotHabitableReqErrorText
        {
            get { return _durationBuildingNotHabitableReqErrorText; }
            set
            {
                _durationBuildingNotHabitableReqErrorText = value;
                OnChange(() => DurationBuildingNotHabitableReqErrorText);
            }
        }

        public bool DurationBuildingNotHabitableReqVisible
        {
            get { return _durationBuildingNotHabitableReqVisible; }
            set
            {
                _durationBuildingNotHabitableReqVisible = value;
                OnChange(() => DurationBuildingNotHabitableReqVisible);
            }
        }

        [NotNull]
        public ObservableCollection<DictionaryEntry> DurationOptions { get; private set; }

        /// <summary>
        /// Stores the chosen DurationEnum and re-runs the required-input check, as QualifiesForRC
        /// does.
        /// </summary>
        public int SelectedUninhabitableDuration
        {
            get { return DurationOptions.IndexOf(DurationOptions.FirstOrDefault(x => (DurationEnum)x.Key == _model.FinalReport.Uninhabitable)); }
            set
            {
                _model.FinalReport.Uninhabitable = (DurationEnum)DurationOptions[value].Key;
                CheckReqInput();
                OnChange(() => SelectedUninhabitableDuration);
            }
        }

        public int OtherTxtMaxLength { get { return 30; } }

        /// <summary>
        /// The attachment counts and checkboxes below are stored on FinalReport.Documents as
        /// entered. Nothing here computes them.
        /// </summary>
        public int BuildingWorksheetsCount
        {
            get { return _model.FinalReport.Documents.BuildingWorksheets; }
            set
            {
                _model.FinalReport.Documents.BuildingWorksheets = value;
                OnChange(() => BuildingWorksheetsCount);
            }
        }

        public int ContentsWorksheetsCount
        {
            get { return _model.FinalReport.Documents.ContentsWorksheets; }
            set
            {
                _model.FinalReport.Documents.ContentsWorksheets = value;
                OnChange(() => ContentsWorksheetsCount);
            }
        }

        public int PhotographsCount
        {
            get { return _model.FinalReport.Documents.Photographs; }
            set
            {
                _model.FinalReport.Documents.Photographs = value;
                OnChange(() => PhotographsCount);
            }
        }

        public int NarrativeCount
        {
            get { return _model.FinalReport.Documents.Narratives; }
            set
            {
                _model.FinalReport.Documents.Narratives = value;
                OnChange(() => NarrativeCount);
            }
        }

        public bool IsProofOfLossChecked
        {
            get { return _model.FinalReport.Documents.ProofOfLoss; }
            set
            {
                _model.FinalReport.Documents.ProofOfLoss = value;
                OnChange(() => IsProofOfLossChecked);
            }
        }

        public bool IsRCProofChecked
        {
            get { return _model.FinalReport.Documents.RCProof; }
            set
            {
                _model.FinalReport.Documents.RCProof = value;
                OnChange(() => IsRCProofChecked);
            }
        }

        /// <summary>
        /// Null is read back as an empty string so the [NotNull] contract holds for bindings.
        /// Writes store the value unchanged, null included.
        /// </summary>
        [NotNull]
        public string Other1
        {
            get { return _model.FinalReport.Documents.Other1 ?? string.Empty; }
            set
            {
                _model.FinalReport.Documents.Other1 = value;
                OnChange(() => Other1);
            }
        }

        [NotNull]
        public string Other2
        {
            get { return _model.FinalReport.Documents.Other2 ?? string.Empty; }
            set
            {
                _model.FinalReport.Documents.Other2 = value;
                OnChange(() => Other2);
            }
        }

        /// <summary>
        /// Builds each option list as DictionaryEntry pairs, with the enum as key and display text
        /// from the lookup table of a fresh document. List order defines the indexes every int
        /// selector property uses.
        /// </summary>
        private void InitializeEnumCollections()
        {
            // A new AlterationDoc is created only to reach its type table. The same pattern reads
            // the insured, amount-range, duration and yes/no/NA tables below.
            var tableAlterationTypes = new AlterationDoc().AlterationTypeList;
            AlterationTypes = new ObservableCollection<DictionaryEntry>
            {
                new DictionaryEntry(AlterationTypeEnum.Reconstruction,  tableAlterationTypes.GetDisplayText(AlterationTypeEnum.Reconstruction) ),
                new DictionaryEntry(AlterationTypeEnum.Repair,        tableAlterationTypes.GetDisplayText(AlterationTypeEnum.Repair) ),
                new DictionaryEntry(AlterationTypeEnum.Improvement,   tableAlterationTypes.GetDisplayText(AlterationTypeEnum.Improvement) )
            };

            var tableInsured = new LossDoc().InsuredList;
            InsuredOptions = new ObservableCollection<DictionaryEntry>
            {
                new DictionaryEntry(InsuredEnum.OWNER, tableInsured.GetDisplayText(InsuredEnum.OWNER)),
                new DictionaryEntry(InsuredEnum.RENTER, tableInsured.GetDisplayText(InsuredEnum.RENTER)),
                new DictionaryEntry(InsuredEnum.CONDO_ASSN, tableInsured.GetDisplayText(InsuredEnum.CONDO_ASSN))
            };

            var tableAmountRanges = new ExcludedDoc().AmountRangeList;
            AmountRangeOptions = new ObservableCollection<DictionaryEntry>
            {
                new DictionaryEntry(AmountRangeEnum.NOT_CLEAR,    tableAmountRanges.GetDisplayText(AmountRangeEnum.NOT_CLEAR)),
                new DictionaryEntry(AmountRangeEnum.MIN_COVER,    tableAmountRanges.GetDisplayText(AmountRangeEnum.MIN_COVER)),
                new DictionaryEntry(AmountRangeEnum.LT_250,       tableAmountRanges.GetDisplayText(AmountRangeEnum.LT_250)),
                new DictionaryEntry(AmountRangeEnum.B_250_500,    tableAmountRanges.GetDisplayText(AmountRangeEnum.B_250_500)),
                new DictionaryEntry(AmountRangeEnum.B_500_1000,   tableAmountRanges.GetDisplayText(AmountRangeEnum.B_500_1000)),
                new DictionaryEntry(AmountRangeEnum.GT_1000,      tableAmountRanges.GetDisplayText(AmountRangeEnum.GT_1000))
            };

            var tableDurations = new FinalRptDoc().DurationList;
            DurationOptions = new ObservableCollection<DictionaryEntry>
            {
                new DictionaryEntry(DurationEnum.ZeroToTwoDays, tableDurations.GetDisplayText(DurationEnum.ZeroToTwoDays)),
                new DictionaryEntry(DurationEnum.DAY_3_5, tableDurations.GetDisplayText(DurationEnum.DAY_3_5)),
                new DictionaryEntry(DurationEnum.WEEK_2_3, tableDurations.GetDisplayText(DurationEnum.WEEK_2_3)),
                new DictionaryEntry(DurationEnum.WEEK_4_6, tableDurations.GetDisplayText(DurationEnum.WEEK_4_6)),
                new DictionaryEntry(DurationEnum.GT_6_WEEKS, tableDurations.GetDisplayText(DurationEnum.GT_6_WEEKS))
            };

            var tableYesNoNa = new FinalRptDoc().YesNoNaList;
            QualifiesForRCOptions = new ObservableCollection<DictionaryEntry>
            {
                new DictionaryEntry(YesNoNaEnum.Yes, tableYesNoNa.GetDisplayText(YesNoNaEnum.Yes)),
                new DictionaryEntry(YesNoNaEnum.No, tableYesNoNa.GetDisplayText(YesNoNaEnum.No)),
                new DictionaryEntry(YesNoNaEnum.NA, tableYesNoNa.GetDisplayText(YesNoNaEnum.NA))
            };
        }

        /// <summary>
        /// Runs only when the model is marked FirstTime, so later opens keep whatever State the
        /// user saved.
        /// </summary>
        private void CheckInitializeStateAndCounty()
        {
            if (_model.FirstTime)
            {
                // Prefills when there is no combined proof of loss, or when both County and State
                // are empty. Only State is filled, never County.
                if (!((ProjectDoc)_model.EstData).ClaimInfo.HasCombinedProofOfLoss()
                    || (((ProjectDoc)_model.EstData).ClaimInfo.ProofOfLoss.County.Length == 0
                    && ((ProjectDoc)_model.EstData).ClaimInfo.ProofOfLoss.State.Length == 0))
                {
                    AddressDoc addrDoc;
                    // Get the Property Address from the Original Contract Parties.
                    ((ProjectDoc)_model.EstData).Client.Addresses.Get(RS.XC_CM_PROPERTY, out addrDoc);
                    // Falls back from the property address to the home address when the client has
                    // no property address.
                    if (addrDoc == null)
                        ((ProjectDoc)_model.EstData).Client.Addresses.Get(RS.XC_CM_HOME, out addrDoc);

                    // An address with an empty state leaves the proof-of-loss State as it was.
                    if (addrDoc != null && addrDoc.State.Length > 0)
                        ((ProjectDoc)_model.EstData).ClaimInfo.ProofOfLoss.State = addrDoc.State;
                }
            }
        }

        /// <summary>
        /// Called from the constructor and from ReloadData. Each call re-picks the coverage
        /// documents and replaces _finalReportAmounts, so amounts never carry over between reloads.
        /// </summary>
        private void InitializeDocsAndAmounts()
        {
            var coveragesDoc = ((ProjectDoc)_model.EstData).Adm.CoverageLossInfo.Coverages;
            // Takes the first coverage of each kind. Any of the three can be null, and the value
            // helpers then return 0.
            _structDoc = coveragesDoc.GetFirstStructural();
            _otherStructDoc = coveragesDoc.GetFirstOtherStructures();
            _contentsDoc = coveragesDoc.GetFirstContents();

            // The forced accumulation right after creation means the first reads see current
            // figures regardless of the timestamp.
            _finalReportAmounts = new FinalReportAmounts(_model.EstData);
            UpdateFromEstimate(force: true, updateLossRecap: true);
        }

        /// <summary>
        /// updateLossRecap is passed through to Accumulate. Manual-entry refreshes pass false to
        /// keep user-entered numbers, and reads pass true.
        /// </summary>
        private void UpdateFromEstimate(bool force, bool updateLossRecap)
        {
            // Property reads can happen before InitializeDocsAndAmounts has created the
            // accumulator. Those reads skip the refresh.
            if (_finalReportAmounts == null)
                return;

            // Only allow calculation once a second unless being forced. (Any data that changes later will update on the next button click anyway.)
            if (force || SysMath.DoubleGT((DateTime.Now - (_timeLastAccumulated)).TotalSeconds, 1))
            {
                _finalReportAmounts.Accumulate(updateLossRecap);
            }

            // The timestamp is refreshed on every call, including skipped ones. With reads 0.6
            // seconds apart, each gap is measured from the previous read, so none of them
            // accumulates until a gap passes one second.
            _timeLastAccumulated = DateTime.Now;
        }

        /// <summary>
        /// Forces an accumulation without updating the loss recap, then raises change notices for
        /// every row of the edited column so the view re-reads the dependent totals.
        /// </summary>
        private void RefreshAfterManualEntry(BuildingOrContentsTypeEnum buildingOrContentsType)
        {
            // Refresh to ensure any automatic calculations that rely on user-entered numbers
            // get updated. Don't update from Estimate since we need to maintain the user entry.
            UpdateFromEstimate(force: true, updateLossRecap: false);

            // The contents appurtenant-unit column is not handled here, because its values are
            // stored directly and nothing recomputes them.
            switch (buildingOrContentsType)
            {
                case BuildingOrContentsTypeEnum.BuildingMainAssn:
                    OnChange(() => PropValueRCVBuildingMainAssn);
                    OnChange(() => PropValueACVBuildingMainAssn);
                    OnChange(() => GrossLossBuildingMainAssn);
                    OnChange(() => CovDamageBuildingMainAssn);
                    OnChange(() => RemovalProtectionsBuildingMainAssn);
                    OnChange(() => TotalLossBuildingMainAssn);
                    OnChange(() => LessSalvageBuildingMainAssn);
                    OnChange(() => LessDeductibleBuildingMainAssn);
                    OnChange(() => ExcessOverLimitBuildingMainAssn);
                    OnChange(() => ClaimPayableBuildingMainAssn);
                    OnChange(() => FromOtherCauseBuildingMainAssn);
                    break;
                case BuildingOrContentsTypeEnum.BuildingAppurtenantUnit:
                    OnChange(() => PropValueRCVBuildingAppurtenantUnit);
                    OnChange(() => PropValueACVBuildingAppurtenantUnit);
                    OnChange(() => GrossLossBuildingAppurtenantUnit);
                    OnChange(() => CovDamageBuildingAppurtenantUnit);
                    OnChange(() => RemovalProtectionsBuildingAppurtenantUnit);
                    OnChange(() => TotalLossBuildingAppurtenantUnit);
                    OnChange(() => LessSalvageBuildingAppurtenantUnit);
                    OnChange(() => LessDeductibleBuildingAppurtenantUnit);
                    OnChange(() => ExcessOverLimitBuildingAppurtenantUnit);
                    OnChange(() => ClaimPayableBuildingAppurtenantUnit);
                    OnChange(() => FromOtherCauseBuildingAppurtenantUnit);
                    break;
                case BuildingOrContentsTypeEnum.ContentsMainAssn:
                    OnChange(() => PropValueRCVContentsMainAssn);
                    OnChange(() => PropValueACVContentsMainAssn);
                    OnChange(() => GrossLossContentsMainAssn);
                    OnChange(() => CovDamageContentsMainAssn);
                    OnChange(() => RemovalProtectionsContentsMainAssn);
                    OnChange(() => TotalLossContentsMainAssn);
                    OnChange(() => LessSalvageContentsMainAssn);
                    OnChange(() => LessDeductibleContentsMainAssn);
                    OnChange(() => ExcessOverLimitContentsMainAssn);
                    OnChange(() => ClaimPayableContentsMainAssn);
                    OnChange(() => FromOtherCauseContentsMainAssn);
                    break;
            }
        }

        /// <summary>
        /// Every call runs the throttled refresh first, so each computed column value triggers at
        /// most one accumulation per second of idle time.
        /// </summary>
        private double GetValueFromDoc([CanBeNull] CoverageDoc doc, ValueTypeEnum valueType)
        {
            // Need to refresh to make sure any change made in Estimate is reflected
            UpdateFromEstimate(force: false, updateLossRecap: true);

            // Without a coverage document, or for an unhandled value type, the result is 0.
            if (doc != null)
            {
                var lossRecapData = doc.LossRecapData;

                switch (valueType)
                {
                    case ValueTypeEnum.RCV:
                        return lossRecapData.ValRCV;
                    case ValueTypeEnum.ACV:
                        return lossRecapData.ValACV;
                    case ValueTypeEnum.Salvage:
                        return lossRecapData.Salvage;
                    case ValueTypeEnum.RCL:
                        return lossRecapData.RCL;
                    case ValueTypeEnum.Deductible:
                        return lossRecapData.DeductApplied;
                    case ValueTypeEnum.ACVLoss:
                        return lossRecapData.ACVLoss;
                }
            }

            return 0;
        }

        /// <summary>
        /// Total loss is the coverage's ACVLoss plus the column's removal amount. Example: ACVLoss
        /// 12000 and removal 800 give 12800, and a null document gives just the removal.
        /// </summary>
        private double GetTotalLoss(CoverageDoc doc, BuildingOrContentsTypeEnum buildingOrContentsType)
        {
            // Need to refresh to make sure any change made in Estimate is reflected
            UpdateFromEstimate(force: false, updateLossRecap: true);

            double removal = 0;
            double acvLoss = 0;

            // Reading a removal property runs UpdateFromEstimate again. It is normally skipped
            // because the call above has just stamped the time.
            switch (buildingOrContentsType)
            {
                case BuildingOrContentsTypeEnum.BuildingMainAssn:
                    removal = RemovalProtectionsBuildingMainAssn;
                    break;
                case BuildingOrContentsTypeEnum.BuildingAppurtenantUnit:
                    removal = RemovalProtectionsBuildingAppurtenantUnit;
                    break;
                case BuildingOrContentsTypeEnum.ContentsMainAssn:
                    removal = RemovalProtectionsContentsMainAssn;
                    break;
            }

            if (doc != null)
                acvLoss = doc.LossRecapData.ACVLoss;

            // Removal is added even when doc is null, so a column with no coverage can still show
            // a total equal to its removal amount.
            return acvLoss + removal;
        }

        /// <summary>
        /// Payable is total loss less salvage, deductible and excess over limit. Example: 12800 -
        /// 300 - 1250 - 0 = 11250.
        /// </summary>
        private double GetClaimPayable(CoverageDoc doc, BuildingOrContentsTypeEnum buildingOrContentsType)
        {
            double result = 0;
            double totalLoss = 0;
            double salvage = 0;
            double lessDeductible = 0;
            double overLimit = 0;

            switch (buildingOrContentsType)
            {
                case BuildingOrContentsTypeEnum.BuildingMainAssn:
                    totalLoss = TotalLossBuildingMainAssn;
                    salvage = LessSalvageBuildingMainAssn;
                    lessDeductible = LessDeductibleBuildingMainAssn;
                    overLimit = ExcessOverLimitBuildingMainAssn;
                    break;
                case BuildingOrContentsTypeEnum.BuildingAppurtenantUnit:
                    totalLoss = TotalLossBuildingAppurtenantUnit;
                    salvage = LessSalvageBuildingAppurtenantUnit;
                    lessDeductible = LessDeductibleBuildingAppurtenantUnit;
                    overLimit = ExcessOverLimitBuildingAppurtenantUnit;
                    break;
                case BuildingOrContentsTypeEnum.ContentsMainAssn:
                    totalLoss = TotalLossContentsMainAssn;
                    salvage = LessSalvageContentsMainAssn;
                    lessDeductible = LessDeductibleContentsMainAssn;
                    overLimit = ExcessOverLimitContentsMainAssn;
                    break;
            }

            // All four inputs are read even without a coverage document, but the difference is
            // used only when doc is non-null; otherwise the result stays 0.
            if (doc != null)
            {
                result = totalLoss - salvage - lessDeductible - overLimit;
            }

            // SysMath.AtLeastZero is applied in both branches before the value is returned.
            result = SysMath.AtLeastZero(result);

            return result;
        }

        /// <summary>
        /// The sum of all four other-cause amounts decides the result. Example: 0, 150, 0, 0 gives
        /// true; all zeros give false and clear the explanation.
        /// </summary>
        private bool HasFromOtherCauseChanged()
        {
            // Handle when the user updates to $0 in one of the sections and has
            // another up, so no amount was entered into the explanation.
            bool hasChanged = FromOtherCauseBuildingMainAssn
                              + FromOtherCauseBuildingAppurtenantUnit
                              + FromOtherCauseContentsMainAssn
                              + FromOtherCauseContentsAppurtenantUnit > 0;
            if (!hasChanged)
            {
                // Goes through the property setter, so the emptied text is stored in the report
                // and announced to the view during a getter call.
                OtherCauseExplanation = "";
            }
            return hasChanged;
        }

        /// <summary>
        /// Normalizes null OldItems or NewItems to empty sequences so ResetMDIHandlers always gets
        /// two lists, then saves the merge list only when it returns true.
        /// </summary>
        private void OnDocumentsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            IEnumerable<MergeDocumentItem> oldItems = e.OldItems == null ? new List<MergeDocumentItem>() : e.OldItems.OfType<MergeDocumentItem>();

            IEnumerable<MergeDocumentItem> newItems = e.NewItems == null ? new List<MergeDocumentItem>() : e.NewItems.OfType<MergeDocumentItem>();

            if (ResetMDIHandlers(e.Action, oldItems, newItems, SaveMergeDocsList))
                SaveMergeDocsList();
        }

        /// <summary>
        /// Only FEMA flood projects refresh the descriptions. Every photographs item gets a
        /// description rebuilt from the project's current images.
        /// </summary>
        public override void UpdateImageCountIfNecessary()
        {
            if (!IsProjFemaFlood())
                return;

            // Every photographs item is rewritten, not just the first, so duplicates of that type
            // stay in step.
            foreach (var mdi in Documents.Where(mdi => mdi.DocumentType == MergeDocumentItem.DocType.PHOTOGRAPHS))
                mdi.Description = AddMergeDocumentsModel.GetPhotoDescription(false, ((ProjectDoc) EstData).Images);
        }

        /// <summary>
        /// Duplicates are skipped by type plus an exact, case-sensitive ordinal match on
        /// description. Non-FEMA projects never gain items here.
        /// </summary>
        public void AddItemToMergeList(MergeDocumentItem mdi)
        {
            if (!IsProjFemaFlood())
                return;

            if (Documents.Where(item => item.DocumentType == mdi.DocumentType).Any(item => string.CompareOrdinal(item.Description, mdi.Description) == 0))
                return;

            // The add raises CollectionChanged, which reaches OnDocumentsChanged and may save the
            // list.
            Documents.Add(mdi);
        }

        /// <summary>
        /// Detaches the handler added in InitializeMergeDocuments. In C#, removing a handler that
        /// was never added leaves the event as it was.
        /// </summary>
        public override void Deinitialized()
        {
            Documents.CollectionChanged -= OnDocumentsChanged;
        }

        /// <summary>
        /// Returns whatever the model's Save reports. The presenter keeps no copy of its own to
        /// write.
        /// </summary>
        public bool SaveData()
        {
            return _model.Save();
        }

        /// <summary>
        /// Rebuilds coverage documents and amounts, re-runs the required-input check, and raises a
        /// change notice with an empty property name, which INotifyPropertyChanged treats as a
        /// change to every property.
        /// </summary>
        public bool ReloadData()
        {
            InitializeDocsAndAmounts();
            CheckReqInput();
            OnChange("");

            return true;
        }

        /// <summary>
        /// A refresh is a full reload. It always rebuilds the accumulator rather than reusing the
        /// throttled one.
        /// </summary>
        public override void Refresh()
        {
            ReloadData();
        }

        /// <summary>
        /// Clears the three rule-driven error flags, then asks the caller-supplied checker to
        /// evaluate Rules. Results arrive in UpdateFields. _checkingReqInput blocks re-entry while
        /// a check is outstanding, and UpdateFields resets it. Nothing runs unless ShowErrors
        /// is set.
        /// </summary>
        public void CheckReqInput()
        {
            if (ShowErrors && !_checkingReqInput)
            {
                // The flag is set before the error properties are cleared, so any change notice
                // raised during clearing cannot start a nested check.
                _checkingReqInput = true;

                DurationBuildingNotHabitableReqErrorText = "";
                InsuredQualifiesForReqErrorText = "";
                DateOfFinalReportErrorText = "";
                DurationBuildingNotHabitableReqVisible = false;
                InsuredQualifiesForReqVisible = false;
                DateOfFinalReportErrorVisible = false;

                // With no checker or no Xm8State, the errors stay cleared, no rule is evaluated
                // and _checkingReqInput is cleared.
                if (CheckRequiredInputAsync == null || EstData.Xm8State == null)
                {
                    _checkingReqInput = false;
                    return;
                }

                // The delegate may call UpdateFields later. Until it does, _checkingReqInput stays
                // true and further edits to the date, duration or RC qualification do not start
                // another check.
                CheckRequiredInputAsync(Rules, UpdateFields);
            }
        }

        /// <summary>
        /// Each violation that has a status overwrites the text and visibility of its field. Fields
        /// with no violation keep the cleared values set by CheckReqInput.
        /// </summary>
        private void UpdateFields(List<Violation> violations)
        {
            bool violationFlagChanged = false;

            foreach (var v in violations)
            {
                var status = v.RequiredFieldStatus;
                // A violation with no status is skipped; the remaining violations are still applied.
                if (status == null)
                    continue;

                var inputStatus = status.InputStatus;
                // The description text is resolved against Xm8State, which CheckReqInput required
                // to be non-null before starting.
                var desc = RequiredFieldStatus.GetDesc(status, EstData.Xm8State);

                switch (status.Field)
                {
                    case RequiredField.FLD_DURATION_BLDG_NOT_HABITABLE:
                        DurationBuildingNotHabitableReqErrorText = desc;
                        // A field's flag is shown for every input status except UNSAT, and the
                        // description is stored even when the flag is hidden.
                        DurationBuildingNotHabitableReqVisible = inputStatus != RequiredInputStatus.UNSAT;
                        break;
                    case RequiredField.FLD_INSURED_QUALIFIES_FOR_RCV:
                        InsuredQualifiesForReqErrorText = desc;
                        InsuredQualifiesForReqVisible = inputStatus != RequiredInputStatus.UNSAT;
                        break;
                    case RequiredField.FINAL_RPT_DATE_OF_REPORT:
                        DateOfFinalReportErrorText = desc;
                        DateOfFinalReportErrorVisible = inputStatus != RequiredInputStatus.UNSAT;
                        break;
                }
                // Set for every violation with a status, including fields the switch does not
                // handle. Those still cause the inspection notification below.
                violationFlagChanged = true;
            }

            // An empty list, or one whose violations all lack a status, skips the notification.
            // The flags still stay cleared.
            if (violationFlagChanged)
                ProjMasterInspectDataNew.NotifyInspectionOfViolationChange();

            // Clearing the flag last re-enables CheckReqInput, including when no violations
            // arrived.
            _checkingReqInput = false;
        }
    }
}
