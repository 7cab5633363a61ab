/*
 * Exposes third-party integration settings (QuickBooks company, MS Project path and crew size,
 * export paths, roof measurement provider) for the preferences screen, read from and written
 * straight into the shared ThirdParty and SystemSettings documents on Xm8State. Each setter raises
 * a ChangeFlags entry by comparing the live value with snapshot copies taken at construction and
 * on every Refresh. Refresh starts an asynchronous fetch of roof provider codes; its callback runs
 * on the application dispatcher, refills the code list, then rebuilds the third-party dropdown and
 * the QuickBooks company list. PerformSave does nothing, so edits exist only in the shared
 * documents.
 */
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.XactDocs;
using System.Collections.ObjectModel;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ControlCenter.Data.Preferences;
using Ixrerio.MP.Low.Menu;
using Jalterel.Core.Project;

namespace Ixrerio.MP.ControlCenter.Model.Preferences {

    public class ThirdPartyPreferencesModel : PreferencesModelBase<ThirdPartyPreferencesChanged> {

        #region Data Backed Properties

        public ThirdPartyDoc ThirdParty { get { return Xm8State.ThirdParty; } }
        public SystemSettingsDoc SystemSettings { get { return Xm8State.SystemSettings; } }

        /// <summary>
        /// A non-empty name not yet listed first reloads QbCompanies from profile data; afterwards
        /// only null or a listed name is stored. For example, setting a name that is still absent
        /// after the reload leaves QBCompany and its flag untouched, and an empty string is ignored
        /// unless a company with that name is listed.
        /// </summary>
        public string QuickBooksCompany {
            get { return ThirdParty.QBCompany; }
            set {
                if (!string.IsNullOrEmpty(value) && !QbCompanies.Contains(value)) RefreshQbCompanies();
                if (value == null || QbCompanies.Contains(value)) {
                    ThirdParty.QBCompany = value;
                    // Comparing against the snapshot, not the previous value, means setting the
                    // original name back clears the flag.
                    ChangeFlags.QuickBooksCompanyChanged = _originalThirdPartyDoc.QBCompany != ThirdParty.QBCompany;
                }
            }
        }

        public string MSProjectPath {
            get { return ThirdParty.MSPPath; }
            set {
                // The ordinal check skips no-op assignments; the flag is true only while the path
                // differs from the snapshot.
                if (string.CompareOrdinal(ThirdParty.MSPPath, value) != 0) {
                    ThirdParty.MSPPath = value;
                    ChangeFlags.MSProjectPathChanged = _originalThirdPartyDoc.MSPPath != ThirdParty.MSPPath;
                }
            }
        }

        public int MSCrewSize {
            get { return ThirdParty.MSCrewSize; }
            set {
                if (ThirdParty.MSCrewSize != value) {
                    ThirdParty.MSCrewSize = value;
                    ChangeFlags.MSCrewSizeChanged = _originalThirdPartyDoc.MSCrewSize != ThirdParty.MSCrewSize;
                }
            }
        }

        public string PSAExportPath {
            get { return ThirdParty.PSAExportPath; }
            set {
                if (string.CompareOrdinal(ThirdParty.PSAExportPath, value) != 0) {
                    ThirdParty.PSAExportPath = value;
                    ChangeFlags.PSAExportPathChanged = _originalThirdPartyDoc.PSAExportPath != ThirdParty.PSAExportPath;
                }
            }
        }

        public string SketchExportPath {
            // The sketch export path is stored in the document's RIFExportPath field.
            get { return ThirdParty.RIFExportPath; }
            set {
                if (string.CompareOrdinal(ThirdParty.RIFExportPath, value) != 0) {
                    ThirdParty.RIFExportPath = value;
                    ChangeFlags.SketchExportPathChanged = _originalThirdPartyDoc.RIFExportPath != ThirdParty.RIFExportPath;
                }
            }
        }


        public string SelectedRoofProviderCode {
            get {
                // Reading has a side effect: when the stored provider is an empty string and codes
                // are loaded, the first code is assigned through the setter, which can raise the
                // change flag. As filled by PopulateProviderCodes, that first code is
                // RS.USE_DEFAULT. A null provider is not replaced.
                if (SystemSettings.RoofMeasurementProvider == "" && RoofProviderCodes != null && RoofProviderCodes.Count > 0)
                    SelectedRoofProviderCode = RoofProviderCodes[0];
                return SystemSettings.RoofMeasurementProvider;
            }
            set {
                if (string.CompareOrdinal(SystemSettings.RoofMeasurementProvider, value) != 0) {
                    SystemSettings.RoofMeasurementProvider = value;
                    ChangeFlags.SelectedRoofProviderCodeChanged = _originalSystemSettingsDoc.RoofMeasurementProvider != SystemSettings.RoofMeasurementProvider;
                }
            }
        }

        #endregion


        #region Presenter Only Properties

        /// <summary>
        /// Created lazily and then only cleared and refilled, so these collections are never null
        /// and keep the same instance.
        /// </summary>
        public ObservableCollection<string> ThirdPartyItems { get { return _thirdPartyItems ?? (_thirdPartyItems = new ObservableCollection<string>()); } }
        public ObservableCollection<string> RoofProviderCodes { get { return _roofProviderCodes ?? (_roofProviderCodes = new ObservableCollection<string>()); } }

        private string _selectedThirdPartyItem;
        public string SelectedThirdPartyItem {
            get { return _selectedThirdPartyItem; }
            set {
                if (_selectedThirdPartyItem != value) {
                    _selectedThirdPartyItem = value;
                    // Notification is raised only when the selection actually changes.
                    OnChange(@"SelectedThirdPartyItem");
                }

            }
        }

        public ObservableCollection<string> QbCompanies { get { return _qbCompanies ?? (_qbCompanies = new ObservableCollection<string>()); } }

        #endregion


        #region Private Members and Constructor

        private ObservableCollection<string> _thirdPartyItems;
        private ObservableCollection<string> _roofProviderCodes;
        private ObservableCollection<string> _qbCompanies;
        private readonly bool _showAll;
        /// <summary>
        /// Copies made with the document copy constructors; they are the baseline every change flag
        /// compares against.
        /// </summary>
        private ThirdPartyDoc _originalThirdPartyDoc;
        private SystemSettingsDoc _originalSystemSettingsDoc;

        /// <summary>
        /// The dropdown is built before any provider codes exist, so the roof provider item appears
        /// only after a Refresh callback, unless showAll forces every item in.
        /// </summary>
        public ThirdPartyPreferencesModel(MenuItem menuItem, bool showAll = false) : base(menuItem) {
            _showAll = showAll;
            _originalThirdPartyDoc = new ThirdPartyDoc(ThirdParty);
            _originalSystemSettingsDoc = new SystemSettingsDoc(SystemSettings);

            PopulateThirdPartyAppDropdown();
        }

        protected override void PerformSave() { }

        public override void Refresh() {
            PopulateProviderCodes();
            // Retaking the snapshots makes the current values the new baseline, so earlier edits
            // no longer count as changes.
            _originalThirdPartyDoc = new ThirdPartyDoc(ThirdParty);
            _originalSystemSettingsDoc = new SystemSettingsDoc(SystemSettings);
        }

        /// <summary>
        /// Rebuilding the dropdown resets the selection to its first item.
        /// </summary>
        private void FinishPopulatingLists() {
            PopulateThirdPartyAppDropdown();
            RefreshQbCompanies(); 
        }

        private void PopulateProviderCodes() {
            Xm8State.GetRoofProviderCodesAsync(false, (listOfCodes, defaultProvider) => {
                // The collections are changed on the application dispatcher, since the fetch
                // callback may arrive on another thread.
                System.Windows.Application.Current.Dispatcher.BeginInvoke(new System.Action(() => {
                    RoofProviderCodes.Clear();
                    // The default entry is added only when at least one provider exists, so an
                    // empty result leaves the list empty and keeps the roof provider item out of
                    // the dropdown.
                    if (listOfCodes.Count > 0)
                        RoofProviderCodes.Add(RS.USE_DEFAULT);

                    foreach (MsrProviderDoc msrProviderDoc in listOfCodes)
                        RoofProviderCodes.Add(msrProviderDoc.ProviderCode);
                    FinishPopulatingLists();
                }));
            });
        }


        private void PopulateThirdPartyAppDropdown() {
            ThirdPartyItems.Clear();
            // Clearing the selection first ensures a change notification fires when the first item
            // is selected again.
            SelectedThirdPartyItem = null;

            if (DoesAppExist.QuickBooks() || _showAll) {
                ThirdPartyItems.Add(RS.THIRDPARTY_PSA_REST_CONTRACTOR);
                RefreshQbCompanies();
            }

            if (DoesAppExist.MSProject() || _showAll)
                ThirdPartyItems.Add(RS.THIRDPARTY_MSPROJECT);

            if (Xm8State.IsAvailable(AvailableEnum.ExportQuickBooks) || _showAll)
                ThirdPartyItems.Add(RS.THIRDPARTY_QUICKBOOKS);

            if (Xm8State.IsAvailable(AvailableEnum.ExportSketchMeasurement) || _showAll)
                ThirdPartyItems.Add(RS.SKETCH_ROOF_EXPORT);

            if (RoofProviderCodes.Count > 0 || _showAll)
                ThirdPartyItems.Add(RS.ROOF_MEASUREMENT_PROVIDER_ORDER);

            // With no items the selection stays null.
            if (ThirdPartyItems.Count > 0)
                SelectedThirdPartyItem = ThirdPartyItems[0];
        }

        public void RefreshQbCompanies() {
            // Clearing first means a missing QuickBooks setup record leaves the list empty.
            QbCompanies.Clear();

            QBCompaniesDoc qbCompaniesDoc = new QBCompaniesDoc();
            XactDoc doc;

            if (Xm8State.Xm8Tables.ProfileData.Get(ProfileDataTypes.QuickBooksSetup, out doc)) {
                qbCompaniesDoc.CloneReferenceFrom(doc);

                QBCompanyDoc qbCompanyDoc;
                // GetFirst yields the first company, which is added before GetNext advances; the
                // loop stops when GetNext returns false.
                if (qbCompaniesDoc.GetFirst(out qbCompanyDoc)) {
                    do {
                        QbCompanies.Add(qbCompanyDoc.Name);
                    } while (qbCompaniesDoc.GetNext(ref qbCompanyDoc));
                }
            }
        }

        #endregion
    }
}
