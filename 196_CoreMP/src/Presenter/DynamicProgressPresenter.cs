/*
 * Exposes a DynamicProgressModel to a progress dialog's view and passes every property read and
 * write straight to the model. Each name from the model's PropertyChanged is raised again through
 * OnChange, so bindings refresh. The cancel and indicator events use add and remove accessors that
 * subscribe directly on the model. The cancel command only sets the model's Cancelled flag, and
 * Cleanup detaches the presenter from the model's PropertyChanged.
 */
using System;
using Core.MP.Model;
using Core.MP.Presenter.UI;
using Core.Sys;
using System.Windows.Input;
using Core.Data.Res;

namespace Core.MP.Presenter
{
    public class DynamicProgressPresenter : PresenterDialog<DynamicProgressModel>
    {
        public DynamicProgressPresenter(DynamicProgressModel model) : base(model)
        {
            _model.PropertyChanged += _model_PropertyChanged;
            // The command runs Cancel, which sets Cancelled on the model.
            CancelCommand = new RelayCommand(Cancel);
        }

        public override void Initialized()
        {
        }

        private void _model_PropertyChanged(string propertyName)
        {
            OnChange(propertyName);
        }

        public void Cleanup()
        {
            _model.PropertyChanged -= _model_PropertyChanged;
        }

        #region Show and Hide Cancel Button

        private void Cancel()
        {
            _model.Cancelled = true;
        }

        /// <summary>
        /// Handlers are stored on the model, not on the presenter, so they stay attached for as
        /// long as the model holds them.
        /// </summary>
        public event Action OnCancelled
        {
            add { _model.OnCancelled += value; }
            remove { _model.OnCancelled -= value; }
        }

        public event Action<ProgressIndicatorPresenter> AddIndicatorInView
        {
            add { _model.AddIndicatorInView += value; }
            remove { _model.AddIndicatorInView -= value; }
        }

        public event Action<ProgressIndicatorPresenter> RemoveIndicatorInView
        {
            add { _model.RemoveIndicatorInView += value; }
            remove { _model.RemoveIndicatorInView -= value; }
        }

        #endregion

        #region Properties

        #region Cancel Internals

        public bool CancelVisible
        {
            get { return _model.CancelVisible; }
        }

        public string CancelText
        {
            // The label comes from the resource strings, not from the model.
            get { return RS.CANCEL; }
        }

        #endregion

        public int MaxValue
        {
            get { return _model.MaxValue; }
            set { _model.MaxValue = value; }
        }

        public int CurrentValue
        {
            get { return _model.CurrentValue; }
            set { _model.CurrentValue = value; }
        }

        public string Text
        {
            get { return _model.Text; }
            set { _model.Text = value; }
        }

        public ICommand CancelCommand { get; private set; }

        #endregion

        #region Stack Methods

        /// <summary>
        /// Push and Pop forward to the model unchanged, and Pop returns the model's own result.
        /// </summary>
        public void Push(string action, int maximum, AllowCancelEnum allowCancel)
        {
            _model.Push(action, maximum, allowCancel);
        }

        public bool Pop()
        {
            return _model.Pop();
        }

        #endregion

        public int CurrentIndex
        {
            get { return _model.CurrentIndex; }
        }

        #region Updaters

        /// <summary>
        /// Item and Value are write-only here; reading them back goes through the model.
        /// </summary>
        public string Item
        {
            set { _model.Item = value; }
        }

        public int Value
        {
            set { _model.Value = value; }
        }

        #endregion

        public bool Cancelled
        {
            get { return _model.Cancelled; }
        }
    }
}
