/*
 * Presents the add/edit type-of-loss dialog by passing its text, check box and enable properties
 * straight through to TypeOfLossFormModel. The focus events forward to the model's own events, so
 * view handlers are attached to the model itself. Initialized links the model's property changes
 * to OnChange and its close request to CloseWindow, and copies ShowWarningMessage into the model.
 * CleanUpMemory undoes each of these links.
 */
using System;
using Core.MP.ViewModel;
using Core.Sys;
using Ixrerio.MP.CovLoss.Model;

namespace Ixrerio.MP.CovLoss.Presenter
{
    public class TypeOfLossFormPresenter : PresenterDialog<TypeOfLossFormModel>
    {
        /// <summary>
        /// Adding or removing a handler here adds or removes it on the model's event; the presenter
        /// keeps no handler list of its own.
        /// </summary>
        public event VoidDelegate TbTypeFocus
        {
            add { _model.TbTypeFocus += value; }
            remove {_model.TbTypeFocus -= value; }
        }

        public event VoidDelegate TbDescFocus
        {
            add { _model.TbDescFocus += value; }
            remove { _model.TbDescFocus -= value; }
        }

        /// <summary>
        /// Read once, in Initialized, and copied to the model; it must be assigned before
        /// Initialized runs, since later assignments do not reach the model.
        /// </summary>
        public  Action<string>   ShowWarningMessage;

        public TypeOfLossFormPresenter([NotNull] TypeOfLossFormModel model)
            : base(model)
        {
            
        }

        public override void Initialized()
        {
            _model.OnPropertyChanged += OnChange;
            _model.CloseEvent += CloseWindow;
            _model.ShowWarningMessage = ShowWarningMessage;
        }

        public override void CleanUpMemory()
        {
            if (_model != null)
            {
                // Mirrors Initialized: the same handlers are detached and the model's warning
                // delegate is cleared before the base cleanup.
                _model.OnPropertyChanged -= OnChange;
                _model.CloseEvent -= CloseWindow;
                _model.ShowWarningMessage = null;
            }

            base.CleanUpMemory();
        }

        #region Properties

        public ButtonListModel ButtonList { get { return _model.ButtonList; } }

        public string WindowTitle
        {
            get { return _model.WindowTitle; }
            set { _model.WindowTitle = value; }
        }

        public string TbTypeText
        {
            get { return _model.TbTypeText; }
            set { _model.TbTypeText = value; }
        }

        public string TbDescText
        {
            get { return _model.TbDescText; }
            set { _model.TbDescText = value; }
        }

        public bool CbSaveToEstOnlyChecked
        {
            get { return _model.CbSaveToEstOnlyChecked; }
            set { _model.CbSaveToEstOnlyChecked = value; }
        }

        public bool CbSaveToEstOnlyVisible
        {
            get { return _model.CbSaveToEstOnlyVisible; }
            set { _model.CbSaveToEstOnlyVisible = value; }
        }

        public string LblTypeText
        {
            get { return _model.LblTypeText; }
            set { _model.LblTypeText = value; }
        }

        public bool TbTypeEnabled
        {
            get { return _model.TbTypeEnabled; }
            set { _model.TbTypeEnabled = value; }
        }

        public bool TbDescEnabled
        {
            get { return _model.TbDescEnabled; }
            set { _model.TbDescEnabled = value; }
        }

        #endregion
    }
}
