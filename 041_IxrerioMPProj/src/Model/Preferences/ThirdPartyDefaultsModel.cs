/*
 * Backs the third-party defaults page. It edits QuickBooks, MS Project, PSA and sketch export
 * settings in a ThirdPartyDoc and the roof measurement provider in a SystemSettingsDoc, flagging
 * each field as changed when it differs from a document built at construction. Construction starts
 * an asynchronous fetch of roof provider codes, and only its callback finishes setup by creating
 * the QuickBooks company list, the display strings and the third-party items, so those members
 * stay unset until the callback has run. The items list holds only entries whose application or
 * feature is present.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Core.Data;
using static Core.Data.PreferenceChanges;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Proj.Model.Preferences
{
    public class ThirdPartyDefaultsModel : IPreferenceModel
    {
        #region ThirdPartyDefaultsModel

        /// <summary>
        /// The public constructor always passes showAll as false, so each third-party item appears
        /// only when its own check succeeds.
        /// </summary>
        public ThirdPartyDefaultsModel(bool readOnly, bool isSystem,
                                       [NotNull]ThirdPartyDoc thirdPartyDoc, [NotNull]IXm8State xm8State,
                                       [NotNull]SystemSettingsDoc systemSettingsDoc, 
                                       [NotNull]ThirdPartyDefaultChangeFlags changeFlags)
                : this(readOnly, isSystem, false, thirdPartyDoc, xm8State, systemSettingsDoc, changeFlags)
        {
        }

        private ThirdPartyDefaultsModel(bool readOnly, bool isSystem, bool showAll,
                [NotNull]ThirdPartyDoc thirdPartyDoc, [NotNull]IXm8State xm8State,
                [NotNull]SystemSettingsDoc systemSettingsDoc,
                [NotNull]ThirdPartyDefaultChangeFlags changeFlags)
        {
            ReadOnly = readOnly;
            IsSystem = isSystem;
            // Baselines for the change flags, built before any edit. The documents passed in are
            // the live ones, and the setters write to them directly.
            _origDef3rdPrtyData = new ThirdPartyDoc(thirdPartyDoc);
            _def3rdPrtyData = thirdPartyDoc;
            _origSystemSettingsDoc = new SystemSettingsDoc(systemSettingsDoc);
            _systemSettingsDoc = systemSettingsDoc;
            _changeFlags = changeFlags;

            Xm8State = xm8State;
            _showAll = showAll;
            InitializeData();
        }

        #endregion // End of ThirdPartyDefaultsModel.

        #region Fields

        private ThirdPartyDoc _def3rdPrtyData;
        private ThirdPartyDoc _origDef3rdPrtyData;
        private SystemSettingsDoc _systemSettingsDoc;
        private SystemSettingsDoc _origSystemSettingsDoc;
        private ThirdPartyDefaultChangeFlags _changeFlags;

        protected bool _showAll;

        #endregion // End of Fields.

        #region Properties

        internal string StrMsProject { get; private set; }

        internal string StrQuickBooks { get; private set; }

        internal string StrPsaRestorationContractor { get; private set; }

        internal string StrSketchRoofExport { get; private set; }

        internal string StrRoofMeasurementProviderOrder { get; private set; }
        #endregion // End of Properties.

        #region Accessors

        public object ChangeFlags
        {
            get { return _changeFlags; }
        }

        internal bool IsSystem { get; private set; }

        internal bool ReadOnly { get; private set; }

        internal IXm8State Xm8State { get; private set; }

        internal ObservableCollection<string> QBCompanies { get; private set; }

        [NotNull]
        internal IList<string> RoofProviderCodes { get; private set; }

        [CanBeNull]
        internal string SelectedRoofProviderCode
        {
            get {return _systemSettingsDoc.RoofMeasurementProvider;}
            set
            {
                _systemSettingsDoc.RoofMeasurementProvider = value;
                _changeFlags.SelectedRoofProviderCodeChanged = !(value == _origSystemSettingsDoc.RoofMeasurementProvider);
            }
        }

        internal List<string> ThirdPartyItems { get; private set; }

        /// <summary>
        /// Set to the first item when the list is built; nothing here checks that later values are
        /// in ThirdPartyItems.
        /// </summary>
        internal string SelectedThirdPartyItem { get; set; }

        internal string QuickBooksCompany
        {
            get { return _def3rdPrtyData.QBCompany; }
            set
            {
                // An unknown non-empty name triggers one reload of the company list from profile
                // data before the name is tested again.
                if (!string.IsNullOrEmpty(value) && !QBCompanies.Contains(value))
                {
                    RefreshQBCompanies();
                }

                // Null clears the company. Any other value not in the list, an empty string
                // included, is ignored after the reload. Example: if "Acme" is still missing after
                // the reload, QBCompany and its flag stay unchanged.
                if (value == null || QBCompanies.Contains(value))
                {
                    _def3rdPrtyData.QBCompany = value;
                    _changeFlags.QBCompanyChanged = !(_origDef3rdPrtyData.QBCompany == value);
                }
            }
        }

        internal string MSProjectPath
        {
            get { return _def3rdPrtyData.MSPPath; }
            set
            {
                _def3rdPrtyData.MSPPath = value;
                _changeFlags.MSProjectPathChanged = !(value == _origDef3rdPrtyData.MSPPath);
            }
        }

        internal int MSCrewSize
        {
            get { return _def3rdPrtyData.MSCrewSize; }
            set
            {
                _def3rdPrtyData.MSCrewSize = value;
                _changeFlags.MSCrewSizeChanged = !(value == _origDef3rdPrtyData.MSCrewSize);
            }
        }

        internal string PSAExportPath
        {
            get { return _def3rdPrtyData.PSAExportPath; }
            set
            {
                _def3rdPrtyData.PSAExportPath = value;
                _changeFlags.PSAExportPathChanged = !(value == _origDef3rdPrtyData.PSAExportPath);
            }
        }

        internal string SketchExportPath
        {
            get { return _def3rdPrtyData.RIFExportPath; }
            set
            {
                _def3rdPrtyData.RIFExportPath = value;
                _changeFlags.SketchExportPathChanged = !(value == _origDef3rdPrtyData.RIFExportPath);
            }
        }

        #endregion // End of Accessors.

        #region Methods

        private void InitializeData()
        {
            // Starts empty so the list already exists when the callback appends to it.
            RoofProviderCodes = new List<string>(0); 
            Xm8State.GetRoofProviderCodesAsync(false, (listOfCodes, defaultProvider) =>
            {
                foreach (MsrProviderDoc code in listOfCodes)
                {
                    RoofProviderCodes.Add(code.ProviderCode);
                }
                // Runs inside the callback because the roof-order item is added only when codes
                // were returned, so this list must be filled first.
                ContinueInitialization();
            });
        }

        private void ContinueInitialization()
        {
            // Created before PopulateThirdPartyAppDropdown, whose QuickBooks branch refreshes this
            // collection.
            this.QBCompanies = new ObservableCollection<string>();
            // The strings must be set first, since the dropdown entries are these strings.
            InitializeStrings();
            PopulateThirdPartyAppDropdown();
        }

        private void InitializeStrings()
        {
            StrMsProject = Ixrerio.Data.Res.RS.THIRDPARTY_MSPROJECT;
            StrPsaRestorationContractor = Ixrerio.Data.Res.RS.THIRDPARTY_PSA_REST_CONTRACTOR;
            StrQuickBooks = Ixrerio.Data.Res.RS.THIRDPARTY_QUICKBOOKS;
            StrSketchRoofExport = Ixrerio.Data.Res.RS.SKETCH_ROOF_EXPORT;
            StrRoofMeasurementProviderOrder = Ixrerio.Data.Res.RS.ROOF_MEASUREMENT_PROVIDER_ORDER;
        }

        private void PopulateThirdPartyAppDropdown()
        {
            // Items are added in a fixed order: QuickBooks, MS Project, PSA, sketch export, then
            // roof provider order. Each is added only when its check passes, so an empty list
            // leaves SelectedThirdPartyItem unset.
            ThirdPartyItems = new List<string>(4);

            if (DoesAppExist.QuickBooks() || _showAll)
            {
                ThirdPartyItems.Add(StrQuickBooks);
                RefreshQBCompanies();
            }

            if (DoesAppExist.MSProject() || _showAll)
            {
                ThirdPartyItems.Add(StrMsProject);
            }

            if (Xm8State.IsAvailable(AvailableEnum.PSARestorationContractor) || _showAll)
            {
                ThirdPartyItems.Add(StrPsaRestorationContractor);
            }

            if (Xm8State.IsAvailable(AvailableEnum.SketchRoofExport) || _showAll)
            {
                ThirdPartyItems.Add(StrSketchRoofExport);
            }
            
            if (RoofProviderCodes.Count > 0)
            {
                ThirdPartyItems.Add(StrRoofMeasurementProviderOrder);
            }
            
            if (ThirdPartyItems.Count > 0)
            {
                SelectedThirdPartyItem = ThirdPartyItems[0];
            }
        }

        /// <summary>
        /// Rebuilds the names from the QuickBooks setup profile data, and leaves the collection
        /// empty when there is none. Clearing in place keeps the same ObservableCollection, so its
        /// change notifications reach bound views.
        /// </summary>
        internal void RefreshQBCompanies()
        {
            QBCompanies.Clear();
            var qbCompaniesDoc = new QBCompaniesDoc();

            XactDoc workingCopyDoc;
            if (Xm8State.Xm8Tables.ProfileData.Get(ProfileDataTypes.QuickBooksSetup, out workingCopyDoc))
            {
                qbCompaniesDoc.CloneReferenceFrom(workingCopyDoc);
                QBCompanyDoc qbCompanyDoc;
                if (qbCompaniesDoc.GetFirst(out qbCompanyDoc))
                {
                    // GetFirst has already loaded the first company, so the loop adds a name
                    // before calling GetNext, and stops when GetNext returns false.
                    do
                    {
                        QBCompanies.Add(qbCompanyDoc.Name);
                    }
                    while (qbCompaniesDoc.GetNext(ref qbCompanyDoc));
                }
            }
        }

        #endregion // End of Methods.
    }
}
