/*
 * Lets the user pick a claim rep, a reference and a contractor for the project. Each value is
 * stored on the shared model and offered through a dictionary of possible values. Each field has a
 * method that builds and initializes an AdministrativeSmartlistModel, and Populate turns such a
 * model's rows into a TypeName-to-Name map. Construction and Refresh fill all three maps. Each
 * Show command opens a contact smart list through OpenContactSl; when the dialog closes, the
 * handler repopulates the map, applies or checks the value, then raises CloseContactSl. Each field
 * is shown or hidden by one Xm8State feature, and the card hides only when all three are
 * unavailable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Project;
using Ixrerio.MP.Contact.Model;
using Ixrerio.MP.Contact.Presenter;
using Ixrerio.MP.EWD.ViewModel.XactContents.Collaboration;
using Ixrerio.MP.ControlCenter.Data.Preferences.ProjectPreferences;
using Ixrerio.MP.ControlCenter.Model.Preferences;
using Core.MP.Model;
using Core.Sys.NoRes;
using Core.Sys.Windows;
using Ixrerio.Data.SmartListRows;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.ControlCenter.Presenter.Preferences.ProjectPreferences
{
    public class ProjectPersonnelChildPresenter : ProjectPreferencesChildPresenterBase
    {
        /// <summary>
        /// Each map is keyed by TypeName and holds the Name of the first matching row; until
        /// populated, reading it gives an empty dictionary.
        /// </summary>
        private Dictionary<string, string> _possibleClaimReps;
        private Dictionary<string, string> _possibleReferences;
        private Dictionary<string, string> _possibleContractors;

        /// <summary>
        /// Raised with a ContactSmartListPresenter to display; CloseContactSl follows once that
        /// presenter's close handler has finished.
        /// </summary>
        public event Action<object> OpenContactSl;

        public event Action CloseContactSl;

        public RelayCommand ShowClaimRepCommand { get; private set; }

        public RelayCommand ShowReferenceCommand { get; private set; }

        /// <summary>
        /// The commands are created in SetupCommands after PopulatePossibleData, so they are still
        /// null while the maps first fill.
        /// </summary>
        public RelayCommand ShowContractorCommand { get; private set; }


        // Card Visibility
        public bool IsPersonnelCardVisible => ClaimRepVisible || ReferenceVisible || ContractorVisible;

        // Claim Rep Property
        public bool ClaimRepVisible => Xm8State.IsAvailable(AvailableEnum.ClaimNumber);

        public string ClaimRep
        {
            get => Model.ClaimRep;
            set
            {
                Model.ClaimRep = value;
                OnChange(nameof(ClaimRep));
            }
        }

        public Dictionary<string, string> PossibleClaimReps
        {
            get => _possibleClaimReps ?? (_possibleClaimReps = new Dictionary<string, string>());
            set
            {
                _possibleClaimReps = value;
                OnChange(nameof(PossibleClaimReps));
            }
        }

        // Reference Property
        public bool ReferenceVisible => Xm8State.IsAvailable(AvailableEnum.Reference);

        public string Reference
        {
            get => Model.Reference;
            set
            {
                Model.Reference = value;
                OnChange(nameof(Reference));
            }
        }

        public Dictionary<string, string> PossibleReferences
        {
            get => _possibleReferences ?? (_possibleReferences = new Dictionary<string, string>());
            set
            {
                _possibleReferences = value;
                OnChange(nameof(PossibleReferences));
            }
        }

        // Contractor Property
        public bool ContractorVisible => Xm8State.IsAvailable(AvailableEnum.BidRequestNumber);

        public string Contractor
        {
            get => Model.Contractor;
            set
            {
                Model.Contractor = value;
                OnChange(nameof(Contractor));
            }
        }

        public Dictionary<string, string> PossibleContractors
        {
            get => _possibleContractors ?? (_possibleContractors = new Dictionary<string, string>());
            set
            {
                _possibleContractors = value;
                OnChange(nameof(PossibleContractors));
            }
        }

        /* constructor */

        public ProjectPersonnelChildPresenter(ProjectPreferencesModel model)
                : base(model)
        {
            PopulatePossibleData();
            SetupCommands();
        }

        /// <summary>
        /// When a model is passed in, meaning the one a dialog just edited, it is reused; otherwise
        /// getModel builds a fresh one. Only TypeListRow rows count. Example: rows (A,"x"), (A,"y")
        /// and (B,"z") give {A:"x", B:"z"}.
        /// </summary>
        private static void Populate([NotNull] Func<ContactSmartListModel> getModel, [NotNull] Action<Dictionary<string, string>> setter, ContactSmartListModel model = null)
        {
            var model2 = model ?? getModel();
            // No version of CollaborationViewModel removes the duplicate rows (RemoveDuplicateSmartListItemsFromModel),
            // so the first row of each TypeName is kept here.
            setter(model2.ListData.OfType<TypeListRow>().GroupBy(tlr => tlr.TypeName).ToDictionary( g => g.Key, g => g.First().Name ));
        }

        private void SetupCommands()
        {
            ShowClaimRepCommand = new RelayCommand(OnShowClaimRep);
            ShowContractorCommand = new RelayCommand(OnShowContractor);
            ShowReferenceCommand = new RelayCommand(OnShowReference);
        }

        private void PopulatePossibleData()
        {
            // Each call builds and initializes a new smart-list model, so construction and Refresh
            // each build three models.
            Populate(GetClaimRepSmartListModel, items => PossibleClaimReps = items);
            Populate(GetReferenceModel, items => PossibleReferences = items);
            Populate(GetContractorModel, items => PossibleContractors = items);
        }

        /* ClaimRep */

        private ContactSmartListModel GetClaimRepSmartListModel()
        {
            // One feature switches the claim rep list to the administrative list ID and contact
            // type; the current ClaimRep is handed to Initialize along with it.
            var useAdminNote = _model.Xm8State.IsAvailable(AvailableEnum.CurrentClaimNumberToAnotherField);
            var contactType = useAdminNote ? ContactTypeEnum.Administrative : ContactTypeEnum.ClaimRep;

            var model =
                new AdministrativeSmartlistModel(
                    useAdminNote ?
                        SmartListModel.SmartListIDEnum.Administrative :
                        SmartListModel.SmartListIDEnum.XM8ClaimRepSmartListID)
                {
                    CheckForContactNotFound = true
                };

            model.Initialize(contactType, Xm8State, Xm8State.Translator, new[] { ClaimRep }, flags: SmartListModel.SLFlags.SL_NONE);
            return model;
        }

        private void OnShowClaimRep()
        {
            var model = GetClaimRepSmartListModel();

            var presenter = new ContactSmartListPresenter(model);
            // The dialog's own model is passed to Populate, so the map reflects that model's data
            // instead of a freshly built one.
            presenter.EventCloseForm += accept =>
            {
                // Repopulated every time: the smart list model here does not tell whether its data changed.
                Populate(GetClaimRepSmartListModel, items => PossibleClaimReps = items, model);

                if (accept)
                {
                    // SelectedType is stored on accept without being checked against the map.
                    ClaimRep = presenter.SelectedType;
                }
                else
                {
                    // On cancel the value survives only if it is non-empty and still a key of the
                    // refreshed map. Example: ClaimRep "X" with a refreshed map lacking "X"
                    // becomes "".
                    ClaimRep = !string.IsNullOrEmpty(ClaimRep) && PossibleClaimReps.ContainsKey(ClaimRep) ? ClaimRep : "";
                }

                // Closing is signalled only after the map and the value are updated.
                CloseContactSl?.Invoke();
            };

            OpenContactSl?.Invoke(presenter);
        }

        /* Reference */

        private AdministrativeSmartlistModel GetReferenceModel()
        {
            // Reference uses the administrative list when its designated-note feature is available
            // and its own list otherwise. It is initialized from the company table rather than a
            // contact type.
            var model =
                new AdministrativeSmartlistModel(_model.Xm8State.IsAvailable(AvailableEnum.UseDesignatedNoteForReferenceField) ?
                SmartListModel.SmartListIDEnum.Administrative : SmartListModel.SmartListIDEnum.XM8ReferenceSmartListID)
                {
                    CheckForContactNotFound = true
                };

            var company = Xm8State.Xm8Tables.Company;
            model.Initialize(company, Xm8State, Xm8State.Translator, new[] { Reference }, flags: SmartListModel.SLFlags.SL_NONE);
            return model;
        }

        private void OnShowReference()
        {
            var model = GetReferenceModel();
            var presenter = new ContactSmartListPresenter(model);
            presenter.EventCloseForm += accept =>
            {
                // Repopulated every time: the smart list model here does not tell whether its data changed.
                Populate(GetReferenceModel, items => PossibleReferences = items, model);

                if (accept)
                {
                    Reference = presenter.SelectedType;
                }
                else
                {
                    // Same cancel rule as ClaimRep: the value is kept only while it is still a key
                    // in PossibleReferences.
                    Reference = !string.IsNullOrEmpty(Reference) && PossibleReferences.ContainsKey(Reference) ? Reference : "";
                }

                CloseContactSl?.Invoke();
            };

            OpenContactSl?.Invoke(presenter);
        }

        /* Contractor */

        private ContactSmartListModel GetContractorModel()
        {
            // Contractor always uses its own list ID, with no feature switch.
            var model =
                new AdministrativeSmartlistModel(SmartListModel.SmartListIDEnum.XM8ContractorSmartListID)
                {
                    CheckForContactNotFound = true
                };

            var company = Xm8State.Xm8Tables.Company;
            model.Initialize(company, Xm8State, Xm8State.Translator, new[] { Contractor }, flags: SmartListModel.SLFlags.SL_NONE);
            return model;
        }

        private void OnShowContractor()
        {
            var model = GetContractorModel();
            var presenter = new ContactSmartListPresenter(model);
            presenter.EventCloseForm += accept =>
            {
                // Repopulated every time: the smart list model here does not tell whether its data changed.
                Populate(GetContractorModel, items => PossibleContractors = items, model);

                if (accept)
                {
                    Contractor = presenter.SelectedType;
                }
                else
                {
                    // Same cancel rule: an empty contractor, or one that is not a key in
                    // PossibleContractors, becomes "".
                    Contractor = !string.IsNullOrEmpty(Contractor) && PossibleContractors.ContainsKey(Contractor) ? Contractor : "";
                }

                CloseContactSl?.Invoke();
            };

            OpenContactSl?.Invoke(presenter);
        }

        public override void Refresh()
        {
            // Rebuilds the three maps, which notifies their bindings, but raises no change for the
            // selected values themselves.
            PopulatePossibleData();
        }
    }
}
