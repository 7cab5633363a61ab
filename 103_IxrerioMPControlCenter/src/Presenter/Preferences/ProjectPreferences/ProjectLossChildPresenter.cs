/*
 * Edits the loss part of project preferences (type of loss, cause, date, other-cause text and
 * catastrophe code), all stored on the shared ProjectPreferencesModel. RefreshTypeOfLossInfoAsync
 * loads loss types from profile data, rebuilds LossTypes and keeps a previously selected code even
 * when the profile data lacks it. It then sorts the list, rebuilds PossibleTypesOfLoss and
 * reselects by code. Picking a new type clears the cause and asks the model to reload causes. A
 * smart list raised through ShowTypeOfLossSmartList feeds its choice back through the same refresh
 * when it closes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.Windows;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ControlCenter.Data.Preferences.ProjectPreferences;
using Ixrerio.MP.ControlCenter.Model.Preferences;
using Ixrerio.MP.Contact.ViewModel;
using Ixrerio.MP.CovLoss.Model;
using Ixrerio.MP.CovLoss.Presenter;
using BuildProductEnum = Core.Data.BuildProductEnum;
using TypeOfLossGroupEnum = Core.Data.TypeOfLossGroupEnum;

namespace Ixrerio.MP.ControlCenter.Presenter.Preferences.ProjectPreferences
{
    public class ProjectLossChildPresenter : ProjectPreferencesChildPresenterBase
    {
        /// <summary>
        /// Maps each type code to its display description, built from LossTypes; it is created
        /// empty on first read, so bindings never see null.
        /// </summary>
        private Dictionary<string, string> _possibleTypesOfLoss;

        /// <summary>
        /// Raised with a configured presenter; this class opens no window itself.
        /// </summary>
        public event Action<TypeOfLossSLPresenter> ShowTypeOfLossSmartList;

        public AddressItem Address => Model.Address;

        public TypeOfLossInfo SelectedTypeOfLoss
        {
            get => Model.SelectedTypeOfLoss;
            set
            {
                Model.SelectedTypeOfLoss = value;

                // The code is pushed, the cause cleared and causes reloaded only when the code
                // actually differs. When SelectedTypeOfLossCode's setter calls back here with the
                // matching item the codes are equal, so the two setters do not loop.
                if (SelectedTypeOfLoss != null &&
                    SelectedTypeOfLossCode != SelectedTypeOfLoss.Code)
                {
                    // set model first
                    SelectedTypeOfLossCode = SelectedTypeOfLoss.Code;

                    // clear cause of loss
                    CauseOfLoss = null;
                    Model.SetLossCausesAsync();
                }

                // A null selection empties the cause list on the UI dispatcher; without a current
                // Application nothing is cleared.
                if (SelectedTypeOfLoss == null)
                {
                    // clear causes
                    Application.Current?.Dispatcher.BeginInvoke(new Action(CausesOfLoss.Clear));
                }

                OnTypeOfLossChanged();
            }
        }

        public string SelectedTypeOfLossCode
        {
            get => Model.SelectedTypeOfLossCode;
            set
            {
                Model.SelectedTypeOfLossCode = value;
                // Looks up the item for this code when nothing is selected or the selected item
                // has a different code. Example: selected "A", value "B" gives the item coded "B",
                // or null if LossTypes has none. A null value with an existing selection leaves
                // the selection in place.
                if (SelectedTypeOfLoss == null || (value != null && SelectedTypeOfLoss.Code != value))
                {
                    SelectedTypeOfLoss = LossTypes.FirstOrDefault(item => item.Code == value);
                }

                OnTypeOfLossChanged();
            }
        }

        public ObservableCollection<TypeOfLossInfo> LossTypes => Model.LossTypes;

        public ObservableCollection<CauseOfLoss> CausesOfLoss
        {
            get => Model.CausesOfLoss;
            set
            {
                Model.CausesOfLoss = value;
                OnChange(nameof(CausesOfLoss));
            }
        }

        public CauseOfLoss CauseOfLoss
        {
            get => Model.CauseOfLoss;
            set
            {
                Model.CauseOfLoss = value;
                OnChange(nameof(CauseOfLoss));
            }
        }

        public Dictionary<string, string> PossibleTypesOfLoss
        {
            get => _possibleTypesOfLoss ?? (_possibleTypesOfLoss = new Dictionary<string, string>());
            set
            {
                _possibleTypesOfLoss = value;
                OnChange(nameof(PossibleTypesOfLoss));
            }
        }

        public DateTime? DateOfLoss
        {
            get
            {
                // An empty stored date maps to null so the binding shows no date; a null input
                // stores null in the model.
                if (Model.DateOfLoss.IsEmpty)
                {
                    return null;
                }

                return Model.DateOfLoss.DateTime;
            }
            set
            {
                Model.DateOfLoss = value.HasValue ? new XWDateTime(value.Value) : null;
                OnChange(nameof(DateOfLoss));
            }
        }

        public string OtherCauseText
        {
            get => Model.OtherCauseText;
            set
            {
                Model.OtherCauseText = value;
                OnChange(nameof(OtherCauseText));
            }
        }

        public string CatastropheCode
        {
            get => Model.CatastropheCode;
            set
            {
                Model.CatastropheCode = value;
                OnChange(nameof(CatastropheCode));
            }
        }

        /// <summary>
        /// The mask length depends on the CatCode feature: two 'T' characters when it is available,
        /// fifteen otherwise.
        /// </summary>
        public string CatCodeMask => Xm8State.IsAvailable(AvailableEnum.CatCode) ?
                                     new string('T', 2) : new string('T', 15);

        public RelayCommand TypeOfLossSlCommand { get; private set; }

        /* constructor */

        public ProjectLossChildPresenter(ProjectPreferencesModel model)
                : base(model)
        {
            SetupCommands();

            // Starts loading LossTypes with no prior selection, so when the load finishes the
            // callback sets SelectedTypeOfLoss to null. Refresh later reloads using the current
            // selection.
            RefreshTypeOfLossInfoAsync(null);
        }

        private void PopulateTypeOfLoss(ObservableCollection<TypeOfLossInfo> typesOfLoss = null)
        {
            // A null input leaves PossibleTypesOfLoss unchanged, and duplicate codes keep the
            // first description. Example: codes A, B, A give {A, B}, where A maps to the first A's
            // DescToDisplay.
            if (typesOfLoss == null)
            {
                return;
            }

            var result = new Dictionary<string, string>();
            foreach (var type in typesOfLoss)
            {
                var code = type.Code;
                if (!result.ContainsKey(code))
                {
                    result.Add(code, type.DescToDisplay);
                }
            }
            PossibleTypesOfLoss = result;
        }

        private void SetupCommands()
        {
            TypeOfLossSlCommand = new RelayCommand(OnOpenTypeOfLossSmartList);
        }

        /* methods */

        public override void Refresh()
        {
            // Reloads the types while keeping the current selection, and reloads causes alongside;
            // only the cause load notifies all bindings when it completes.
            RefreshTypeOfLossInfoAsync(SelectedTypeOfLoss);
            Model.SetLossCausesAsync(() => OnChange(null));
        }

        /// <summary>
        /// With no selection the smart list opens with empty code and description (and no group).
        /// </summary>
        private void OnOpenTypeOfLossSmartList()
        {
            var selectedCode = string.Empty;
            var selectedDesc = string.Empty;
            var selectedGroup = TypeOfLossGroupEnum.Unknown;
            if (SelectedTypeOfLoss != null)
            {
                selectedCode = SelectedTypeOfLoss.Code;
                selectedDesc = SelectedTypeOfLoss.Desc;
                selectedGroup = SelectedTypeOfLoss.Group;
            }

            // The type-of-loss smart list here has no groups; it is opened read-only (display only).
            var presenter = new TypeOfLossSLPresenter(
                new TypeOfLossSLModel(selectedCode, selectedDesc, Xm8State.Xm8Tables.ProfileData, Core.MP.Model.SmartListModel.SLFlags.SL_READ_ONLY, false, Xm8State));
            // The close handler receives the smart-list model and feeds its result into
            // RefreshTypeOfLossInfoAsync.
            presenter.WindowClosedEvent += TolSmartListClosed;
            ShowTypeOfLossSmartList?.Invoke(presenter);
        }

        private void TolSmartListClosed([NotNull] TypeOfLossSLModel tolModel)
        {
            var translator = _model.Xm8State.Translator;
            // An accepted dialog yields a new item built from the chosen code and description. A
            // cancelled one reuses the current selection, so the refresh reselects it, or clears
            // it if it was null.
            TypeOfLossInfo tol = tolModel.DialogAccepted ?
                new TypeOfLossInfo
                {
                    Code = tolModel.SelectedCode,
                    Desc = tolModel.SelectedDesc,
                    CodeToDisplay = translator.TOLCodeToDisplay(tolModel.SelectedCode, tolModel.SelectedDesc),
                    DescToDisplay = translator.TOLDescToDisplay(tolModel.SelectedCode, tolModel.SelectedDesc),
                    // The smart list here keeps no group for the type chosen in it.
                    Group = TypeOfLossGroupEnum.Unknown
                } :
                SelectedTypeOfLoss;

            RefreshTypeOfLossInfoAsync(tol);
        }

        private void OnTypeOfLossChanged()
        {
            // Both names are raised together because each setter changes the value the other one
            // reads.
            OnChange(nameof(SelectedTypeOfLoss));
            OnChange(nameof(SelectedTypeOfLossCode));
        }

        private void RefreshTypeOfLossInfoAsync(TypeOfLossInfo selected, [CanBeNull] Action onComplete = null)
        {
            var selectedCode = string.Empty;
            var selectedDesc = string.Empty;
            var selectedGroup = TypeOfLossGroupEnum.Unknown;
            // The selection's values are copied out first, so they survive LossTypes being cleared
            // inside the callback.
            if (selected != null)
            {
                selectedCode = selected.Code;
                selectedDesc = selected.Desc;
                selectedGroup = selected.Group;
            }

            Xm8State.Xm8Tables.ProfileData.GetSelectionItemsAsync(ProfileDataTypes.TypeOfLoss, recs =>
            {
                LossTypes.Clear();
                var isAlreadyInList = false;
                var translator = _model.Xm8State.Translator;
                foreach (var rec in recs)
                {
                    // Once set, the flag stays true; an empty selected code never counts as found.
                    isAlreadyInList = isAlreadyInList || !string.IsNullOrEmpty(selectedCode) &&
                                                         selectedCode == rec.Code;

                    LossTypes.Add(new TypeOfLossInfo
                    {
                        Code = rec.Code,
                        Desc = rec.Desc,
                        CodeToDisplay = translator.TOLCodeToDisplay(rec.Code, rec.Desc),
                        DescToDisplay = translator.TOLDescToDisplay(rec.Code, rec.Desc),
                        // The selection items here carry no document to read the group from.
                        Group = TypeOfLossGroupEnum.Unknown
                    });
                }

                // add old value that wasn't in the pl
                if (!isAlreadyInList && !string.IsNullOrEmpty(selectedCode))
                {
                    // This extra item keeps the caller's group, unlike items built from profile
                    // records, which always get Unknown.
                    LossTypes.Add(new TypeOfLossInfo
                    {
                        Code = selectedCode,
                        Desc = selectedDesc,
                        CodeToDisplay = translator.TOLCodeToDisplay(selectedCode, selectedDesc),
                        DescToDisplay = translator.TOLDescToDisplay(selectedCode, selectedDesc),
                        Group = selectedGroup
                    });
                }

                // The list is sorted and the map rebuilt before reselecting, so the selection
                // comes from the final list. Assigning SelectedTypeOfLoss runs its setter, which
                // clears the cause and reloads causes only if the code differs from the stored
                // one.
                SortLossTypes();
                PopulateTypeOfLoss(LossTypes);

                // select new value
                SelectedTypeOfLoss = string.IsNullOrEmpty(selectedCode) ?
                    null :
                    LossTypes.FirstOrDefault(lossType => lossType.Code == selectedCode);

                SysAction.RunAction(onComplete);
            });
        }

        private void SortLossTypes()
        {
            var tempList = new List<TypeOfLossInfo>(LossTypes);
            // Restoration builds sort by displayed description and other builds by displayed code,
            // both case-insensitively in the current culture.
            if (BuildType.Product == BuildProductEnum.Restoration)
            {
                tempList.Sort((a, b) => string.Compare(a.DescToDisplay, b.DescToDisplay, StringComparison.CurrentCultureIgnoreCase));
            }
            else
            {
                tempList.Sort((a, b) => string.Compare(a.CodeToDisplay, b.CodeToDisplay, StringComparison.CurrentCultureIgnoreCase));
            }

            // The collection is refilled item by item rather than replaced, so bindings keep the
            // same ObservableCollection instance.
            LossTypes.Clear();
            foreach (var loss in tempList)
            {
                LossTypes.Add(loss);
            }
        }
    }
}
