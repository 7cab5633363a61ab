/*
 * Drives a dialog that duplicates an existing price list under a new name. Initialization loads
 * the source price-list document asynchronously by code and wraps it in a PriceList. It seeds the
 * new name from the source name, then fetches profile names and the source's profile name in
 * further asynchronous calls. The user picks a copy scope of everything, chosen categories or
 * chosen items. The ListItems getter rebuilds a checklist for that scope, and each row reports its
 * check changes back so SelectedCatCodes or SelectedItemCodes stay in step. Save validates the
 * name through the model, starts the model's asynchronous duplicate and closes the dialog only
 * when OnComplete reports success.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Core.Data;
using Core.MP;
using Core.Sys;
using Ixrerio.Busi.PL;
using Ixrerio.Data;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Global.Presenter
{
    public class DuplicatePLDlgPresenter : PresenterDialog<Model.DuplicatePLDlgModel>
    {


        #region Ctor
        [NotNull]
        public ICommand SaveCommand { get; private set; }
        [NotNull]
        public ICommand CloseCommand { get; private set; }
        [NotNull]
        public ICommand ItemSelectionChanged { get; private set; }
        [NotNull]
        public ICommand SelectAllBtnClicked { get; private set; }
        [NotNull]
        public ICommand SelectNoneBtnClicked { get; private set; }
        /// <summary>
        /// Backing field for IsBusy; unlike the other bound values it lives in the presenter, not
        /// in the model.
        /// </summary>
        private bool _isBusy;

        /// <summary>
        /// Each command wraps one of the action methods below; the view binds to these commands
        /// rather than calling the methods.
        /// </summary>
        public DuplicatePLDlgPresenter([NotNull] Model.DuplicatePLDlgModel model)
            : base(model)
        {
            SaveCommand = new RelayCommand(SaveCommandAction);
            CloseCommand = new RelayCommand(CloseCommandAction);
            ItemSelectionChanged = new RelayCommand(ItemSelectionChangedAction);

            SelectAllBtnClicked = new RelayCommand(SelectAllBtnAction);
            SelectNoneBtnClicked = new RelayCommand(SelectNoneBtnAction);
        }
        #endregion Ctor

        #region Initialization
        /// <summary>
        /// Starts loading with the price-list code and state the model already carries; nothing
        /// happens when no model is attached.
        /// </summary>
        public override void Initialized()
        {
            if (_model != null)
            {
                Initialize(_model.ExistingPriceListCode, _model.State);
            }
        }

        /// <summary>
        /// The state is stored first, so State is set even when loading is skipped. When the state
        /// or its price-list table is missing, the method returns without loading and leaves IsBusy
        /// untouched. Otherwise it loads asynchronously and hands the document to
        /// ContinueInitialization.
        /// </summary>
        public void Initialize([NotNull] string pricelistCode, [NotNull] IXm8State state)
        {
            State = state;
            var tbl = State != null ? State.Xm8Tables : null;
            if (State == null || tbl == null || tbl.PriceList == null)
            {
                return;
            }

            // IsBusy stays true until ContinueInitialization clears it after the document has been
            // wrapped.
            IsBusy = true;
            State.Xm8Tables.PriceList.SelectDocAsync(pricelistCode, ContinueInitialization);
        }

        public void ContinueInitialization([NotNull] PLDoc priceListDoc, [CanBeNull] string error)
        {
            // A load error is shown as a warning and the dialog closes at once, so none of the
            // setup below runs.
            if (!string.IsNullOrEmpty(error))
            {
                SendWarning(error);
                CloseWindow();
                return;
            }

            if (_model == null || State == null || State.CoreTables == null || State.CoreTables.Profile == null)
            {
                return;
            }

            // The wrapped list is stored in the model; ExistingPL and the ListItems getter read it
            // back from there.
            var pl = new PriceList(priceListDoc);
            _model.ExistingPl = pl;

            if (ExistingPL == null || ExistingPL.PLDoc == null || ExistingPL.PLDoc.PLInfo == null)
            {
                return;
            }

            // The new name starts as the source name; the NewPLName setter also recomputes
            // OkEnabled, so a source named "Standard" enables OK at once while an empty source
            // name leaves it disabled.
            NewPLName = ExistingPL.PLDoc.PLInfo.Name;

            // Fresh empty selection lists replace any earlier ones; the per-row check callback and
            // ItemSelectionChangedAction fill them later.
            SelectedItemCodes = new List<string>();
            SelectedCatCodes = new List<string>();

            AvailableProfiles = new List<string>();

            // Busy is cleared before the profile lookups start, so the indicator does not wait for
            // profile names.
            IsBusy = false;

            // The fetched names replace the empty list; SpecificProfileName is filled only when at
            // least one profile name comes back.
            State.GetDuplicatePLProfileNamesAsync(records =>
                                                  {
                                                      AvailableProfiles = records.ToList();
                                                      OnChange("AvailableProfiles");
                                                      if (AvailableProfiles.Count > 0)
                                                      {
                                                          var profileCode = ExistingPL.PLDoc.PLInfo.ProfileCode;
                                                          // A source without a profile shows the fixed
                                                          // no-profile text; otherwise the profile name is
                                                          // looked up asynchronously and translated before
                                                          // display.
                                                          if (!PriceListSelectionItem.IsNoProfile(profileCode))
                                                          {
                                                              State.CoreTables.Profile.LookupNameAsync(profileCode,
                                                                                                       profileName =>
                                                                                                       {
                                                                                                           SpecificProfileName =
                                                                                                               Language.
                                                                                                                   GetTranslatedProfileName
                                                                                                                   (
                                                                                                                   profileName);
                                                                                                       });
                                                          }
                                                          else
                                                          {
                                                              SpecificProfileName = RS.NO_SPECIFIC_PROFILE;
                                                          }
                                                      }
                                                  });
        }
        #endregion Initialization

        #region DataBinding

        /// <summary>
        /// This and the following bound properties read and write the model directly; setters that
        /// call OnChange also refresh the view, while ExistingPL and State do not.
        /// </summary>
        [CanBeNull]
        public PriceList ExistingPL
        {
            get { return _model.ExistingPl; }
            set { _model.ExistingPl = value; }
        }

        [NotNull]
        public IXm8State State
        {
            get { return _model.State; }
            set { _model.State = value; }
        }

        public bool OkEnabled
        {
            get { return _model.OkEnabled; }
            set
            {
                _model.OkEnabled = value;
                OnChange("OkEnabled");
            }
        }

        public bool SelectEnabled
        {
            get { return _model.SelectEnabled; }
            set
            {
                _model.SelectEnabled = value;
                OnChange("SelectEnabled");
            }
        }

        /// <summary>
        /// Every edit recomputes OkEnabled, so OK is enabled exactly when the name has at least one
        /// character; the value must not be null because its Length is read.
        /// </summary>
        [NotNull]
        public string NewPLName
        {
            get { return _model.NewPlName; }
            set
            {
                _model.NewPlName = value;
                OkEnabled = value.Length >= 1;
                OnChange("NewPLName");
            }
        }

        [NotNull]
        public string SpecificProfileName
        {
            get { return _model.SpecificProfileName; }
            set
            {
                _model.SpecificProfileName = value;
                OnChange("SpecificProfileName");
            }
        }

        [NotNull]
        public List<string> AvailableProfiles
        {
            get { return _model.AvailableProfiles; }
            set
            {
                _model.AvailableProfiles = value;
                OnChange("AvailableProfiles");
            }
        }

        /// <summary>
        /// Changing the scope clears both selection lists, since codes chosen under the old scope
        /// do not apply. Raising ListItems makes the view re-read that getter, which rebuilds the
        /// checklist with every row unchecked.
        /// </summary>
        public PLItemsToCopyEnum ItemsToCopy
        {
            get { return _model.ItemsToCopy; }
            set
            {
                _model.ItemsToCopy = value;
                if (SelectedItemCodes != null)
                {
                    SelectedItemCodes.Clear();
                }
                if (SelectedCatCodes != null)
                {
                    SelectedCatCodes.Clear();
                }
                OnChange("ListItems");
            }
        }

        /// <summary>
        /// Resource captions for the three copy scopes; ItemsToCopyString maps the enum to and from
        /// these exact strings, so the scope picker can bind by text.
        /// </summary>
        readonly string ITEMS_ALL = RS.PL_UI_EXT_ALL;
        readonly string ITEMS_CATEGORIES = RS.PL_UI_EXT_SEL_CAT;
        readonly string ITEMS_ITEMS = RS.PL_UI_EXT_SEL_ITEMS;
        [NotNull]
        public string ItemsToCopyString
        {
            get
            {
                switch (ItemsToCopy)
                {
                    case PLItemsToCopyEnum.Categories:
                        return ITEMS_CATEGORIES;
                    case PLItemsToCopyEnum.Items:
                        return ITEMS_ITEMS;
                    case PLItemsToCopyEnum.All:
                    default:
                        return ITEMS_ALL;
                }
            }
            // The chosen text is compared with the captions; any other text, including null,
            // selects All.
            set
            {
                if (value == ITEMS_CATEGORIES)
                {
                    ItemsToCopy = PLItemsToCopyEnum.Categories;
                }
                else if (value == ITEMS_ITEMS)
                {
                    ItemsToCopy = PLItemsToCopyEnum.Items;
                }
                else
                {
                    ItemsToCopy = PLItemsToCopyEnum.All;
                }
            }
        }

        [NotNull]
        public List<string> SelectedItemCodes
        {
            get { return _model.SelectedItemCodes; }
            set { _model.SelectedItemCodes = value; }
        }

        [NotNull]
        public List<string> SelectedCatCodes
        {
            get { return _model.SelectedCatCodes; }
            set { _model.SelectedCatCodes = value; }
        }

        public bool RemoveCategories
        {
            get { return _model.RemoveCategories; }
            set
            {
                _model.RemoveCategories = value;
                OnChange("RemoveCategories");
            }
        }

        public bool RemoveComponents
        {
            get { return _model.RemoveComponents; }
            set
            {
                _model.RemoveComponents = value;
                OnChange("RemoveComponents");
            }
        }

        public bool RemoveSupportingEvents
        {
            get { return _model.RemoveSupportingEvents; }
            set
            {
                _model.RemoveSupportingEvents = value;
                OnChange("RemoveSupportingEvents");
            }
        }


        /// <summary>
        /// The checklist last built by ListItems; the selection handlers and select-all/none act on
        /// this instance, so they only see rows the view was last given.
        /// </summary>
        ObservableCollection<CheckListItem> _currentList = new ObservableCollection<CheckListItem>();

        /// <summary>
        /// The list is rebuilt on every read, so each read creates new unchecked rows and drops
        /// earlier check states.
        /// </summary>
        [NotNull]
        public ObservableCollection<CheckListItem> ListItems
        {
            get
            {
                switch (ItemsToCopy)
                {
                    case PLItemsToCopyEnum.Categories:
                        // Rows follow the order of the model's AllCategories, and a row is added
                        // only for codes found in the category cache; a code matching several
                        // cache entries adds one row per match.
                        var categoryList = _model.ExistingPl.GetCategoriesCache(State);
                        _currentList = new ObservableCollection<CheckListItem>();
                        foreach (var categoryCode in _model.AllCategories)
                        {
                            foreach (CategoryInfo category in categoryList)
                            {
                                if (category.Code == categoryCode)
                                {
                                    // The row text joins the display code and description, e.g.
                                    // "A1" and "Walls" give "A1 - Walls".
                                    var name = string.Format("{0} - {1}", category.DisplayCode, category.DisplayDesc);
                                    // Each row starts unchecked, and toggling it calls
                                    // CheckListItemChanged, which keeps SelectedCatCodes in step.
                                    _currentList.Add(new CheckListItem(categoryCode, name, false, CheckListItemChanged));
                                }
                            }
                        }
                        SelectEnabled = true;
                        break;
                    case PLItemsToCopyEnum.Items:
                        var priceList = _model.ExistingPl;
                        var translator = State.Translator;
                        _currentList = new ObservableCollection<CheckListItem>();
                        // Item codes that the price list cannot resolve are skipped, so the list
                        // can be shorter than AllItemCodes.
                        foreach (var itemCode in _model.AllItemCodes)
                        {
                            var item = priceList.GetItem(itemCode);
                            if (item != null)
                            {
                                var itemCodeDisplay = translator.ItemCodeToDisplay(itemCode);
                                var itemDescDisplay = translator.ItemDescToDisplay(item.Category, item.Selector,
                                                                                   item.Description);
                                var name = string.Format("{0} - {1}", itemCodeDisplay, itemDescDisplay);
                                _currentList.Add(new CheckListItem(itemCode, name, false, CheckListItemChanged));
                            }
                        }
                        SelectEnabled = true;
                        break;
                    case PLItemsToCopyEnum.All:
                    default:
                        // In All mode there is no checklist and the select buttons are disabled;
                        // with _currentList null, the selection actions and select-all/none do
                        // nothing.
                        _currentList = null;
                        SelectEnabled = false;
                        break;
                }
                return _currentList;
            }
        }

        /// <summary>
        /// The order here is the order in which the scopes are offered in the picker.
        /// </summary>
        [NotNull]
        public List<string> PLItemsToCopyEnumToString
        {
            get
            {
                return new List<string> { ITEMS_ALL, ITEMS_CATEGORIES, ITEMS_ITEMS };
            }
        }

        /// <summary>Used for indeterminate progress bar</summary>
        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                OnChange(() => IsBusy);
            }
        }

        #endregion DataBinding

        #region Actions
        /// <summary>
        /// A name that fails validation stops the save with a warning. A name the model reports as
        /// having an abbreviated city only raises an informational warning, and the save goes on.
        /// IsBusy stays on until OnComplete runs.
        /// </summary>
        public void SaveCommandAction()
        {
            if (_model == null) { return; }

            if (!_model.ValidatePLName())
            {
                SendWarning(RS.INVALID_PL_NAME);
                return;
            }

            if (_model.HasAbbrevCity())
            {
                SendWarning(RS.PL_DUP_NAME_INFO);
            }

            IsBusy = true;
            _model.DuplicatePL(OnComplete);
        }

        /// <summary>
        /// Any failure drops the model's NewPlDoc and keeps the dialog open so the user can change
        /// the name and retry; only success closes the window.
        /// </summary>
        public void OnComplete(DBOperationStatus status)
        {
            IsBusy = false;
            switch (status)
            {
                case DBOperationStatus.Success:
                    CloseCommandAction();
                    break;
                case DBOperationStatus.DuplicateKey:
                    _model.NewPlDoc = null;
                    SendWarning(RS.GLOBAL_DUPLICATES_NOT_ALLOWED);
                    break;
                case DBOperationStatus.Error:
                default:
                    _model.NewPlDoc = null;
                    SendWarning(RS.PL_UNABLE_TO_COPY);
                    break;
            }
        }

        /// <summary>
        /// The selection is rebuilt from scratch by scanning the current checklist, so it does not
        /// depend on earlier incremental updates; in All mode both lists end up empty.
        /// </summary>
        public void ItemSelectionChangedAction()
        {
            if (SelectedItemCodes == null || SelectedCatCodes == null || _currentList == null)
            {
                return;
            }

            SelectedItemCodes.Clear();
            SelectedCatCodes.Clear();

            switch (ItemsToCopy)
            {
                case PLItemsToCopyEnum.Items:
                    foreach (var checkListItem in _currentList)
                    {
                        if (checkListItem != null && checkListItem.Checked)
                        {
                            SelectedItemCodes.Add(checkListItem.Code);
                        }
                    }
                    break;
                case PLItemsToCopyEnum.Categories:
                    foreach (var checkListItem in _currentList)
                    {
                        if (checkListItem != null && checkListItem.Checked)
                        {
                            SelectedCatCodes.Add(checkListItem.Code);
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        public void SelectAllBtnAction()
        {
            SetAllCheckedToValue(true);
        }

        public void SelectNoneBtnAction()
        {
            SetAllCheckedToValue(false);
        }

        /// <summary>
        /// A row's callback fires only when its value actually changes, so each changed row updates
        /// the selection lists through CheckListItemChanged.
        /// </summary>
        public void SetAllCheckedToValue(bool isChecked)
        {
            if (_currentList != null)
            {
                foreach (var checkListItem in _currentList)
                {
                    if (checkListItem != null)
                    {
                        checkListItem.Checked = isChecked;
                    }
                }
            }
        }

        public void CloseCommandAction()
        {
            CloseWindow();
        }

        /// <summary>
        /// This is the incremental counterpart of ItemSelectionChangedAction: it adds the row's
        /// code when checked, skipping codes already present, and removes it when unchecked. In All
        /// mode it does nothing.
        /// </summary>
        private void CheckListItemChanged(object sender, EventArgs e)
        {
            var checkItem = sender as CheckListItem;
            if(checkItem != null)
            {
                switch (ItemsToCopy)
                {
                    case PLItemsToCopyEnum.Items:
                        if(checkItem.Checked)
                        {
                            if(!SelectedItemCodes.Contains(checkItem.Code))
                            {
                                SelectedItemCodes.Add(checkItem.Code);
                            }
                        }
                        else
                        {
                            SelectedItemCodes.Remove(checkItem.Code);
                        }
                        break;
                    case PLItemsToCopyEnum.Categories:
                        if(checkItem.Checked)
                        {
                            if(!SelectedCatCodes.Contains(checkItem.Code))
                            {
                                SelectedCatCodes.Add(checkItem.Code);
                            }
                        }
                        else
                        {
                            SelectedCatCodes.Remove(checkItem.Code);
                        }
                        break;
                    default:
                        break;
                }
            }
        }
        #endregion Actions



        /// <summary>
        /// A checklist row that notifies the view when Checked changes and also calls the owner's
        /// callback, which is supplied at construction.
        /// </summary>
        public class CheckListItem : INotifyPropertyChanged
        {
            #region Fields
            public string Name { get; set; }
            public readonly string Code;


            /// <summary>
            /// Writing this field directly skips both the notification and the callback that the
            /// Checked setter raises.
            /// </summary>
            public bool _checked;

            private EventHandler _checkChangedHandler;

            #endregion Fields
            #region Ctor
            public CheckListItem(string code, string display, bool isChecked, EventHandler checkChanged)
            {
                Code = code;
                Name = display;
                // Checked is assigned before the handler is stored, so the initial value never
                // invokes the callback.
                Checked = isChecked;
                _checkChangedHandler = checkChanged;
            }
            #endregion Ctor
            #region Data Binding
            public bool Checked
            {
                get { return _checked; }
                set
                {
                    // Only a real change notifies, so assigning the current value again raises
                    // nothing.
                    if (value != _checked)
                    {
                        // The field is updated before the handler runs, so the handler reads the
                        // new Checked value.
                        var handler = _checkChangedHandler;
                        _checked = value;
                        OnChange("Checked");

                        if (handler != null)
                        {
                            handler(this, EventArgs.Empty);
                        }
                    }
                }
            }
            #endregion Databinding
            #region INotifyPropertyChanged Implementation

            public event PropertyChangedEventHandler PropertyChanged;

            public void OnChange(string name)
            {
                var ev = PropertyChanged;
                if (ev != null)
                {
                    ev(this, new PropertyChangedEventArgs(name));
                }
            }
            #endregion
        }
    }
}
