/*
 * Presents the cause-of-loss choice for a type of loss, keeping a bindable LossCauses list while
 * the selection itself is stored on the model. SetTypeOfLoss records the latest type code, turns
 * AllowChanges off and asks the model for causes asynchronously. The callback drops results for a
 * superseded code, refills the list, restores the previous selection by Desc or falls back to the
 * first entry, then turns AllowChanges back on. Changing the selection toggles the "other" textbox
 * and clears hidden other-cause text, and both the selection and that text raise
 * CauseOfLossChanged. ReloadData loads both from CovLossInfoDoc, and SaveData writes nothing.
 */
using System;
using System.Collections.Generic;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.CovLoss.Model;
using System.Linq;
using System.Collections.ObjectModel;
using Core.Data;

namespace Ixrerio.MP.CovLoss.Presenter
{
    public class CauseOfLossControlPresenter : Presenter<ICauseOfLossModel>, IInspectionPresenter, System.ComponentModel.INotifyPropertyChanged
    {
        #region Object properties
        /// <summary>
        /// Backing delegate for the CauseOfLossChanged event, run from the SelectedCauseOfLoss and
        /// OtherCauseText setters.
        /// </summary>
        private System.Action _causeOfLossChanged;
        private readonly string _otherText;
        private readonly string _unspecifiedText;
        /// <summary>
        /// Code from the latest SetTypeOfLoss call. Async callbacks compare against it to drop
        /// stale results.
        /// </summary>
        private string _mostRecentTypeOfLoss;
        private bool _comboBoxEnabled;
        private bool _isOtherTextVisible;
        private bool _allowChanges;

        #endregion

        #region Public properties

        public CovLossInfoDoc CovLossInfoDoc { get; set;}
        #endregion

        #region Events
        public event System.Action CauseOfLossChanged
        {
            add { _causeOfLossChanged = (System.Action)Delegate.Combine(_causeOfLossChanged, value); }
            remove { _causeOfLossChanged = (System.Action)Delegate.Remove(_causeOfLossChanged, value); }
        }
        #endregion

        #region Methods
        public CauseOfLossControlPresenter([NotNull] ICauseOfLossModel model, CovLossInfoDoc covLossInfoDoc, [CanBeNull] string initialTypeOfLossCode, bool isReadOnly)
            : base(model)
        {
            CovLossInfoDoc = covLossInfoDoc;
            LossCauses = new ObservableCollection<global::Core.Data.CauseOfLoss>();            
            _otherText = RS.OTHER;
            _unspecifiedText = RS.UNSPECIFIED;

            // Loads causes only when an initial code is given, and does not reset the selection,
            // so a cause already on the model is kept once results arrive.
            if (!string.IsNullOrEmpty(initialTypeOfLossCode))
            {
                SetTypeOfLoss(initialTypeOfLossCode, string.Empty, false);
            }
            IsReadOnly = isReadOnly;
        }

        public void SetTypeOfLoss([CanBeNull] string typeOfLossCode, [CanBeNull] string typeOfLossDesc)
        {
            SetTypeOfLoss(typeOfLossCode, typeOfLossDesc, true);
        }
        public void SetTypeOfLoss([CanBeNull] string typeOfLossCode, [CanBeNull] string typeOfLossDesc, bool resetSelection)
        {
            // AllowChanges stays false until a current callback finishes. A stale callback returns
            // early, and the newer call's callback turns it back on.
            AllowChanges = false;
            _mostRecentTypeOfLoss = typeOfLossCode;
            if(resetSelection == true)
            {
                // The placeholder "unspecified" selection is matched by Desc once results arrive.
                // If the list has no such entry, the first entry is chosen.
                SelectedCauseOfLoss = new CauseOfLoss { Desc = _unspecifiedText, DescToDisplay = _unspecifiedText };
            }
            _model.GetLossCausesAsync(typeOfLossCode, typeOfLossDesc, causes =>
            {
                // Example: calling SetTypeOfLoss("A") and then ("B") before A returns means A's
                // callback sees "B" and exits, so only B's causes fill the list.
                if (_mostRecentTypeOfLoss != typeOfLossCode)
                    return;

                var curCause = SelectedCauseOfLoss ?? new CauseOfLoss { Desc = _unspecifiedText, DescToDisplay = _unspecifiedText };

                // Refills the same collection rather than replacing it, so bindings to LossCauses
                // keep working.
                LossCauses.Clear();
                for (int i = 0; i < causes.Count; i++)
                {
                    LossCauses.Add(causes[i]);
                }
                
                // Matches by Desc, not by reference, because the current selection may be a
                // placeholder or an object from an earlier list.
                var matching = LossCauses.FirstOrDefault(loss => loss.Desc == curCause.Desc);
                if (matching == null)
                {
                    SelectedCauseOfLoss = LossCauses.Count > 0 ? LossCauses[0] : null;
                }
                else if (matching.Desc == RS.OTHER)
                {
                    // Saves the other-cause text and writes it back around the assignment, so
                    // typed text survives re-selecting the Other entry.
                    string otherText = _model.OtherCauseText;
                    SelectedCauseOfLoss = matching;
                    _model.OtherCauseText = otherText;
                }
                else
                {
                    SelectedCauseOfLoss = matching;
                }

                // Enabled only for a non-empty type code. The ComboBoxEnabled getter also returns
                // false when the presenter is read-only.
                ComboBoxEnabled = !string.IsNullOrEmpty(typeOfLossCode);
                AllowChanges = true;
            });
        }
        #endregion

        #region Properties
        
        [NotNull]
        public ObservableCollection<CauseOfLoss> LossCauses { get; private set; }

        [CanBeNull]
        public CauseOfLoss SelectedCauseOfLoss
        {
            get { return _model.CauseOfLoss; }
            set
            {
                _model.CauseOfLoss = value;
                OnChange("SelectedCauseOfLoss");
                if (null != value)
                {
                    // The textbox is visible only when the chosen Desc equals the localized Other
                    // text.
                    IsOtherTextboxVisible = (value.Desc == _otherText);
                    OnChange("OtherCauseText");
                }
                else
                {
                    IsOtherTextboxVisible = false;
                }

                // Example: with Other selected and text "x", picking another cause hides the box
                // and clears "x". The event then fires from OtherCauseText and again below.
                if (false == IsOtherTextboxVisible && !string.IsNullOrEmpty(OtherCauseText))
                {
                    OtherCauseText = string.Empty;
                }
                _causeOfLossChanged.RunAction();
            }
        }

        public bool IsReadOnly { get; private set; }
        
        public bool ComboBoxEnabled
        {
            get
            {
                return _comboBoxEnabled && !IsReadOnly;
            }
            private set
            {
                _comboBoxEnabled = value;
                OnChange("ComboBoxEnabled");
            }
        }

        [CanBeNull]
        public string OtherCauseText
        {
            get { return _model.OtherCauseText; }
            set
            {
                _model.OtherCauseText = value;
                OnChange("OtherCauseText");
                _causeOfLossChanged.RunAction();
            }
        }

        public int MaxLenOtherCauseOfLoss
        {
            // Constant 256-character limit exposed for the other-cause field.
            get { return 256; }
        }

        public bool IsOtherTextboxVisible
        {
            get { return _isOtherTextVisible; }
            set
            {
                // Only an actual change raises a notification.
                if (value != _isOtherTextVisible)
                {
                    _isOtherTextVisible = value;
                    OnChange("IsOtherTextboxVisible");
                }
            }
        }
        
        public bool AllowChanges 
        {
            get
            {
                return _allowChanges;
            }
            set
            {
                if(value != _allowChanges)
                {
                    _allowChanges = value;
                    OnChange("AllowChanges");
                }
            }
        }
        #endregion

        #region IPresenter methods
        public override void Initialized()
        {
        }

        #endregion

        #region IInspectionPresenter methods

        public bool ReloadData()
        {
            // Without a document nothing is loaded, and the method still returns true.
            if (null != CovLossInfoDoc)
            {
                ComboBoxEnabled = !string.IsNullOrEmpty(CovLossInfoDoc.TOLCode);

                // When no cause is stored, an empty type code clears the selection. Otherwise the
                // list's unspecified entry is chosen, or null if the list has none.
                if (string.IsNullOrEmpty(CovLossInfoDoc.CauseOfLoss))
                {
                    SelectedCauseOfLoss = string.IsNullOrEmpty(CovLossInfoDoc.TOLCode)
                                              ? null
                                              : LossCauses.FirstOrDefault(col => col.Desc == _unspecifiedText);
                    OtherCauseText = string.Empty;
                    return true;
                }

                var cause = CovLossInfoDoc.CauseOfLoss;
                var otherCause = CovLossInfoDoc.OtherCause;
                SelectedCauseOfLoss = LossCauses.FirstOrDefault(col => col.Desc == cause);
                // Example: if the document stores "Hail" and the list lacks it, an entry with Desc
                // and DescToDisplay "Hail" is appended and selected.
                if (SelectedCauseOfLoss == null)
                {
                    LossCauses.Add(new CauseOfLoss { Desc = cause, DescToDisplay = cause });
                    SelectedCauseOfLoss = LossCauses.FirstOrDefault(col => col.Desc == cause);
                }
                // Other text is loaded only when the selection setter has made the textbox
                // visible.
                OtherCauseText = IsOtherTextboxVisible ? otherCause : string.Empty;
            }
            return true;
        }

        /// <summary>
        /// Returns true without writing anything. The selection and other text already live on the
        /// model through the setters.
        /// </summary>
        public bool SaveData()
        {
            return true;
        }
        #endregion

    }
}
