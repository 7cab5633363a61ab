/*
 * Backs the dialog that edits salvage retention defaults: a lump sum or a coverage to use, plus
 * totals. Each editable property writes through to the model and raises a change notice for the
 * view. OK saves and closes, but asks a yes/no question first when a lump sum is set and the model
 * says the user must confirm. A read-only state relabels Cancel as Close and disables OK.
 */
using System;
using System.Collections.Generic;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.Model.ParameterInfo;

namespace Ixrerio.MP.EWD.Presenter.ParameterInfo
{
    public class SalvageRetentionDefaultsPresenter : PresenterDialog<SalvageRetentionDefaultsModel>
    {
        private string _title;
        private bool _isReadOnly;
        private string _cancelContent;

        public SalvageRetentionDefaultsPresenter(SalvageRetentionDefaultsModel model)
            : base(model)
        {
            OkCommand = new RelayCommand(OnOkay);
            CancelCommand = new RelayCommand(OnCancel);

            Title = RS.SALVAGE_RETENTION_TITLE;
        }

        public override void Initialized()
        {
            // Sets the first Cancel label. The IsReadOnly setter only runs on a real change, so
            // without this the default, non-read-only state would leave CancelContent null.
            CancelContent = IsReadOnly ? RS.CLOSE : RS.CANCEL;
        }

        public RelayCommandBase OkCommand { get; private set; }

        public RelayCommandBase CancelCommand { get; private set; }

        private void OnOkay()
        {
            // Both conditions must hold before the question is asked. Otherwise the model is saved
            // and the window closes at once.
            if (LumpSum && _model.CheckWithUserBeforeContinue())
            {
                //message
                string message = RS.EWD2_CLEAR_LIN_SALVAGE;

                // The callback saves and closes only when the user answers yes.
                AskYesNoQuestion(message, answeredYes =>
                    {
                        // A "no" answer leaves the dialog open with nothing saved.
                        if (answeredYes)
                        {
                            _model.Save();
                            CloseWindow();
                        }
                    });
            }
            else
            {
                _model.Save();
                CloseWindow();
            }
        }

        private void OnCancel()
        {
            CloseWindow();
        }

        #region Properties

        //own properties

        public string SalvageRetentionTotal
        {
            get { return _model.SalvageRetentionTotal; }
        }

        public Double SalvageLumpSum
        {
            get { return _model.SalvageLumpSum; }
            set
            {
                _model.SalvageLumpSum = value;
                OnChange(() => SalvageLumpSum);
            }
        }

        public bool LumpSum
        {
            get { return _model.LumpSum; }
            set
            {
                _model.LumpSum = value;
                OnChange(() => LumpSum);
            }
        }
        
        public List<CoverageDataRow> Coverages
        {
            get { return _model.Coverages; }
        }

        public CoverageDataRow CoverageToUse
        {
            get { return _model.CoverageToUse; }
            set
            {
                _model.CoverageToUse = value;
                OnChange(() => CoverageToUse);
            }
        }

        public string CoverageDisplayMember
        {
            // A fixed member name that the coverage list binds against.
            get { return "Name"; }
        }

        public string CurrentTotal
        {
            get { return _model.CurrentTotal; }
            set
            {
                _model.CurrentTotal = value;
                OnChange(() => CurrentTotal);
            }
        }

        public bool CoveragesVIsible
        {
            // True only when the model supplies a coverage list; a null list hides it.
            get { return Coverages != null; }
        }

        public string Title
        {
            get { return _title; }
            private set { _title = value; }
        }

        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            internal set
            {
                // Only a real change updates the label and raises notices. OkEnabled is derived
                // from this flag, so its notice must be raised here too.
                if (value != _isReadOnly)
                {
                    _isReadOnly = value;
                    CancelContent = value == true ? RS.CLOSE : RS.CANCEL;
                    OnChange(() => IsReadOnly);
                    OnChange(() => OkEnabled);
                }
            }
        }

        public bool OkEnabled
        {
            get { return !IsReadOnly; }
        }

        [NotNull]
        public string CancelContent
        {
            get { return _cancelContent; }
            set
            {
                _cancelContent = value;
                OnChange(() => CancelContent);
            }
        }


        #endregion
    }
}
