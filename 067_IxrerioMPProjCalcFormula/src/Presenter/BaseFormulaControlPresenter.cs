/*
 * Adapts a BaseFormulaControlModel to IBaseFormula by forwarding checks, saving, the answer and
 * the info text to the model. Construction wires the model's property-change and message events to
 * the presenter. Initialized later hands over the focus callback and hides the info button.
 * Messages raised by the model are relayed to whatever ShowMessage delegate the view has assigned.
 */
using System;
using System.Windows.Media.Imaging;
using Core.Sys;
using Ixrerio.MP.ProjCalcFormula.Model;
using Core.MP.Model;

namespace Ixrerio.MP.ProjCalcFormula.Presenter
{
    /// <summary>Class is generic formula presenter</summary>
    public class BaseFormulaControlPresenter : Presenter<BaseFormulaControlModel>, IBaseFormula
    {
        /// <summary>
        /// These are write-only pass-throughs; the presenter keeps no copy of the value.
        /// </summary>
        public BitmapSource NewImage
        {
            set { _model.NewImage = value; }
        }

        public object Lines
        {
            set { _model.Lines = value; }
        }

        public Action InfoButtonClick;

        public string StatusBar
        {
            get { return _model.StatusBar; }
            set { _model.StatusBar = value; }
        }

        public Action SetFocus;

        /// <summary>
        /// Handlers are added to and removed from the model's own event, so the model invokes them
        /// directly.
        /// </summary>
        public event Action<BitmapSource> ChangeImage
        {
            add { _model.ChangeImage += value; }
            remove { _model.ChangeImage -= value; }
        }

        public ShowMessageDelegate ShowMessage
        {
            get;
            set;
        }

        /// <summary>
        /// Subscribing here means model changes and messages reach the presenter from construction
        /// onward, before Initialized runs.
        /// </summary>
        protected BaseFormulaControlPresenter(BaseFormulaControlModel model)
            : base(model)
        {
            _model.OnPropertyChange += OnChange;
            _model.ShowMessage += ShowMessageHandler;
        }

        /// <summary>
        /// Check for any inputs that have zero value.
        /// </summary>
        public void CheckForZero(Action<bool> HandleZero)
        {
            _model.CheckForZero(HandleZero);
        }

        /// <summary>
        /// Check for any inputs that have validation error.
        /// </summary>
        public void ValidateValues(Action<bool> HandleValidate)
        {
            _model.ValidateValues(HandleValidate);
        }

        /// <summary>
        /// Store all the user settings.
        /// </summary>
        public void SaveOffVars()
        {
            _model.SaveOffVars();
        }

        public string GetInfoTitle()
        {
            return _model.GetInfoTitle();
        }

        public string GetInfoText()
        {
            return _model.GetInfoText();
        }

        public double Answer()
        {
            return _model.Answer();
        }

        public bool InfoButtonVisible
        {
            get { return _model.InfoButtonVisible; }
            set { _model.InfoButtonVisible = value; }
        }

        /// <summary>
        /// Relays to the current ShowMessage. If none is assigned, the message and its close
        /// callback are dropped.
        /// </summary>
        private void ShowMessageHandler(bool YesNoOption, string message, MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            ShowMessageDelegate del;
            if ((del = ShowMessage) != null)
                del(YesNoOption, message, closedEvent);
        }

        /// <summary>
        /// Subscribes the SetFocus delegate as it is at this moment. Delegates are immutable, so
        /// assigning SetFocus afterward does not reach the model, and a null SetFocus adds nothing.
        /// </summary>
        public override void Initialized()
        {
            _model.SetFocus += SetFocus;
            _model.InfoButtonVisible = false;
        }

        public delegate void ShowMessageDelegate(bool YesNoOption, string message, MessageBoxModel.MessageBoxDialogClosed closedEvent);
    }
}
