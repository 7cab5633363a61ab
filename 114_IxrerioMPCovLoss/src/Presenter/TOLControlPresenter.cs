/*
 * Presents a type-of-loss selector. It fills LossTypes from the profile data's type-of-loss items,
 * keeps a leading none entry, and exposes the choice through SelectedTypeOfLoss. The constructor
 * starts an asynchronous refresh and holds _isLoading true until the refresh callback runs. While
 * loading, selection changes raise only OnChange, not TypeOfLossChanged. The smart-list command
 * builds a TypeOfLossSLPresenter, hands it to the view through ShowTypeOfLossSmartList, and
 * refreshes the list again when that window closes. ReloadData pulls the code saved in
 * CovLossInfoDoc back into the selection, adding it to the list when the profile data lacks it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using System.Windows.Threading;
using Core.Data;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.CovLoss.Model;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.MP.CovLoss.Presenter
{
    public class TOLControlPresenter : Presenter<ITypeOfLossControlModel>, IInspectionPresenter
    {
        public event Action<TypeOfLossSLPresenter> ShowTypeOfLossSmartList;
        public event Action<TypeOfLossInfo> TypeOfLossChanged;

        public CovLossInfoDoc CovLossInfoDoc { get; private set; }

        #region Constructor/Loading

        public TOLControlPresenter([NotNull]ITypeOfLossControlModel model, CovLossInfoDoc covLossInfoDoc, [NotNull]IXm8State xm8State, bool isReadOnly)
            : base(model)
        {
            // Set before the refresh starts so AllowChanges stays false and TypeOfLossChanged is
            // held back until the first list load completes.
            _isLoading = true;
            CovLossInfoDoc = covLossInfoDoc;
            // Captures the dispatcher of the constructing thread, which the refresh callback uses
            // to raise the AllowChanges notification on that thread.
            _dispatcher = Dispatcher.CurrentDispatcher;

            RefreshTypeOfLossInfoAysnc(delegate
            {
                _isLoading = false;

                // The profile data callback may arrive on another thread; when CheckAccess is
                // false the AllowChanges notification is queued onto the captured dispatcher with
                // BeginInvoke instead of being raised directly.
                if (_dispatcher != null && !_dispatcher.CheckAccess())
                {
                    _dispatcher.BeginInvoke((System.Windows.Threading.DispatcherOperationCallback)delegate
                    {
                        OnChange(() => AllowChanges);
                        return null;
                    }, null);
                }
                else
                {
                    OnChange(() => AllowChanges);    
                }
            });

            SmartListButtonClick = new RelayCommand(SmartListOptionClicked);
            _state = xm8State;
            IsReadOnly = isReadOnly;
        }

        public override void Initialized()
        {
            
        }

        [NotNull]public ICommand SmartListButtonClick { get; private set; }

        #endregion

        #region UI Data

        [NotNull]
        public ObservableCollection<TypeOfLossInfo> LossTypes { get { return _model.LossTypes; } }

        [CanBeNull]
        public TypeOfLossInfo SelectedTypeOfLoss
        {
            get { return _model.SelectedTypeOfLoss; }
            // The value is written to the model first so OnTypeOfLossChanged reports the new
            // selection.
            set
            {
                _model.SelectedTypeOfLoss = value;
                OnTypeOfLossChanged();
            }
        }

        #endregion

        public bool IsReadOnly {private set; get; }

        /// <summary>
        /// True only once loading has finished and the presenter was not created read-only.
        /// </summary>
        public bool AllowChanges { get { return !(IsReadOnly || _isLoading); } }

        #region Private Methods

        /// <summary>
        /// Opens the smart list seeded with the current code and description, or empty strings when
        /// nothing is selected; read-only mode is passed as SL_READ_ONLY, otherwise no flags are
        /// passed.
        /// </summary>
        private void SmartListOptionClicked()
        {
            var selectedTypeOfLossCode = string.Empty;
            var selectedTypeOfLossDesc = string.Empty;

            if (SelectedTypeOfLoss != null)
            {
                selectedTypeOfLossCode = SelectedTypeOfLoss.Code;
                selectedTypeOfLossDesc = SelectedTypeOfLoss.Desc;
            }

            var slPresenter = new TypeOfLossSLPresenter(new TypeOfLossSLModel(selectedTypeOfLossCode, selectedTypeOfLossDesc, _state.Xm8Tables.ProfileData, IsReadOnly ? SmartListModel.SLFlags.SL_READ_ONLY : 0, true, _state));

            // Subscribed before the view is asked to show the list, so closing it leads to a
            // refresh through TOLSmartListClosed.
            slPresenter.WindowClosedEvent += TOLSmartListClosed;
            ShowTypeOfLossSmartList.RunAction(slPresenter);
        }

        private void RefreshTypeOfLossInfoAysnc([CanBeNull] Action onComplete)
        {
            // Code and description are captured before the async call because the callback clears
            // LossTypes and the current selection would otherwise be lost.
            var selectedCode = SelectedTypeOfLoss == null ? "" : SelectedTypeOfLoss.Code;
            var selectedDesc = SelectedTypeOfLoss == null ? "" : SelectedTypeOfLoss.Desc;

            _model.Xm8State.Xm8Tables.ProfileData.GetSelectionItemsAsync(ProfileDataTypes.TypeOfLoss, delegate(ObservableCollection<ProfileDataSelectionItem> lossItems)
            {
                LossTypes.Clear();
                // LossTypes was just cleared, so this inserts the none entry at index 0.
                AddNoneItem(LossTypes);

                var translator = _model.Xm8State.Translator;
                for (var i = 0; i < lossItems.Count; ++i)
                {
                    var item = lossItems[i];
                    LossTypes.Add(new TypeOfLossInfo
                                      {
                                          Code = item.Code,
                                          Desc = item.Desc,
                                          CodeToDisplay = translator.TOLCodeToDisplay(item.Code, item.Desc),
                                          DescToDisplay = translator.TOLDescToDisplay(item.Code, item.Desc)
                                      });
                }

                // A selected code that the profile data lacks is appended so the selection
                // survives, then the list is sorted by code, ignoring case; the none entry's empty
                // code sorts ahead of the others. Example: with FIRE and WIND loaded and HAIL
                // selected, the list becomes none, FIRE, HAIL, WIND.
                if (!string.IsNullOrEmpty(selectedCode))
                {
                    var loss = LossTypes.FirstOrDefault(lossType => lossType.Code == selectedCode);

                    if (loss == null && !string.IsNullOrEmpty(selectedCode))
                    {
                        LossTypes.Add(new TypeOfLossInfo
                                          {
                                              Code = selectedCode,
                                              Desc = selectedDesc,
                                              CodeToDisplay = translator.TOLCodeToDisplay(selectedCode, selectedDesc),
                                              DescToDisplay = translator.TOLDescToDisplay(selectedCode, selectedDesc)
                                          });

                        var sortedList = new List<TypeOfLossInfo>(LossTypes);
                        //Putting back in TOL code order
                        sortedList.Sort(delegate(TypeOfLossInfo a, TypeOfLossInfo b)
                        { return string.Compare(a.Code, b.Code, StringComparison.CurrentCultureIgnoreCase); });

                        LossTypes.Clear();
                        foreach (var typeOfLossInfo in sortedList)
                            LossTypes.Add(typeOfLossInfo);

                        loss = LossTypes.FirstOrDefault(lossType => lossType.Code == selectedCode);
                    }

                    SelectedTypeOfLoss = loss;
                }
                else
                {
                    // With no prior code, the none entry at index 0 becomes the selection.
                    SelectedTypeOfLoss = LossTypes[0];
                }

                onComplete.RunAction();
            });
        }

        /// <summary>
        /// Inserts the none entry at the front unless the first item already has an empty code, so
        /// repeated calls add only one.
        /// </summary>
        private static void AddNoneItem([NotNull] IList<TypeOfLossInfo> typesOfLoss)
        {
            if (typesOfLoss.Count > 0 && string.IsNullOrEmpty(typesOfLoss[0].Code))
                return;

            typesOfLoss.Insert(0, new TypeOfLossInfo { Code = "", Desc = Data.Res.RS.GLOBAL_NONE, CodeToDisplay = "", DescToDisplay = Data.Res.RS.GLOBAL_NONE });
        }

        /// <summary>
        /// Refreshes first so the list is rebuilt from the profile data after the dialog; when the
        /// dialog was accepted, its chosen code is then looked up, and a code not in the refreshed
        /// list leaves the selection null.
        /// </summary>
        private void TOLSmartListClosed([NotNull] TypeOfLossSLModel tolModel)
        {
            RefreshTypeOfLossInfoAysnc(delegate
            {
                if (tolModel.DialogAccepted)
                {
                    SelectedTypeOfLoss = _model.LossTypes.FirstOrDefault(lossType => tolModel.SelectedCode == lossType.Code);
                }
            });
        }

        private void OnTypeOfLossChanged()
        {
            OnChange(() => SelectedTypeOfLoss);
            // During loading only the property notification is raised, so TypeOfLossChanged
            // listeners hear only later changes.
            if (!_isLoading)
                TypeOfLossChanged.RunAction(_model.SelectedTypeOfLoss);
        }

        #endregion
        
        #region Misc. Supporting Methods

        /// <summary>
        /// Cycles through entries whose code starts with the typed letter, ignoring case. Space
        /// selects the none entry, and any other non-letter does nothing. The search starts after
        /// the current selection, or after index 0 when that selection is not in the list. It wraps
        /// around, skips index 0, and stops at the first match or back at the start, keeping the
        /// selection. Example: with none, FIRE, FLOOD, WIND and FIRE selected, 'f' picks FLOOD; 'f'
        /// again passes WIND and the none entry and returns to FIRE.
        /// </summary>
        public void SelectNextTOL(char startLetter)
        {
            if (!char.IsLetter(startLetter))
            {
                if (startLetter == ' ') SelectedTypeOfLoss = LossTypes[0];
                return;
            }

            startLetter = char.ToLower(startLetter);
            var count = LossTypes.Count;

            var originalI = LossTypes.IndexOf(SelectedTypeOfLoss);
            if (originalI < 0) originalI = 0;
            int i = originalI;

            do
            {
                i = (i + 1) % count;

            } while (i != originalI && (i == 0 || char.ToLower(LossTypes[i].Code[0]) != startLetter));

            SelectedTypeOfLoss = LossTypes[i];
        }

        /// <summary>
        /// Drops the subscribers of both events so the presenter no longer holds references to
        /// them.
        /// </summary>
        public void CleanupPresenter()
        {
            ShowTypeOfLossSmartList = null;
            TypeOfLossChanged = null;
        }

        /// <summary>
        /// Writes nothing and reports success.
        /// </summary>
        public bool SaveData()
        {
            return true;
        }

        /// <summary>
        /// Matches CovLossInfoDoc.TOLCode against the list. An unchanged selection returns at once
        /// without a notification. A listed code is selected through the setter. An unlisted code
        /// is placed straight in the model, bypassing the setter so no change event fires, before
        /// the refresh.
        /// </summary>
        public bool ReloadData()
        {
            if (CovLossInfoDoc != null)
            {
                string tolCode = CovLossInfoDoc.TOLCode;
                if (SelectedTypeOfLoss != null && tolCode == SelectedTypeOfLoss.Code)
                    return true;

                var match = _model.LossTypes.FirstOrDefault(tol => tol.Code == tolCode);
                if (match != null)
                {
                    SelectedTypeOfLoss = match;
                }
                else
                {
                    // The saved code is held as the selection so the refresh keeps it in the list.
                    var translator = _model.Xm8State.Translator;
                    _model.SelectedTypeOfLoss = new TypeOfLossInfo
                                                    {
                                                        Code = tolCode,
                                                        Desc = CovLossInfoDoc.TOLDesc,
                                                        CodeToDisplay = translator.TOLCodeToDisplay(tolCode, CovLossInfoDoc.TOLDesc),
                                                        DescToDisplay = translator.TOLDescToDisplay(tolCode, CovLossInfoDoc.TOLDesc)
                                                    };
                    RefreshTypeOfLossInfoAysnc(null);
                }
            }

            // Passes an empty property name, which under the PropertyChanged convention stands for
            // every property.
            OnChange(string.Empty);
            return true;
        }

        #endregion

        #region Private Members

        /// <summary>
        /// True from construction until the first refresh callback runs.
        /// </summary>
        private bool _isLoading;
        private readonly Dispatcher _dispatcher;
        private readonly IXm8State _state;

        #endregion
    }
}
