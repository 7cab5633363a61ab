/*
 * Drives the service pack style page and its Express, Advanced and Later buttons. The constructor
 * fills the model's RTF text from a resource built from the application display name and a usage
 * agreement URL, then wraps the three click handlers in RelayCommands for the view to bind. The
 * owner supplies its callbacks through SetButtonEvents. Each click handler invokes its delegate,
 * and does nothing if none is attached.
 */
using System.Windows.Input;
using Ixrerio.MP.DataTransfer.Model;
using Core.Sys;
using Core.Data;
using Core.Data.Res;

namespace Ixrerio.MP.Proj.Presenter.DataTransfer
{
    public class SPStylePresenter : Presenter<SPStyleModel>
    {
        #region Button functions

        [NotNull]
        private ICommand _expressButtonClick;
        [NotNull]
        public ICommand ExpressButtonClick
        {
            get { return _expressButtonClick; }
            private set { _expressButtonClick = value; }
        }
        [NotNull]
        private ICommand _advancedButtonClick;
        [NotNull]
        public ICommand AdvancedButtonClick
        {
            get { return _advancedButtonClick; }
            private set { _advancedButtonClick = value; }
        }
        [NotNull]
        private ICommand _laterButtonClick;
        [NotNull]
        public ICommand LaterButtonClick
        {
            get { return _laterButtonClick; }
            private set { _laterButtonClick = value; }
        }

        /// <summary>
        /// These are multicast delegates and SetButtonEvents adds to them, so calling it twice
        /// makes each click run both sets of callbacks.
        /// </summary>
        public VoidDelegate ExpressButtonEvent;
        public VoidDelegate AdvancedButtonEvent;
        public VoidDelegate LaterButtonEvent;
        #endregion

        [NotNull]
        public string RtfText
        {
            // Falls back to an empty string, so bindings never receive null.
            get { return _model.RtfText ?? ""; }
        }

        public SPStylePresenter([NotNull] SPStyleModel model)
            : base(model)
        {
            _model.RtfText = RS.SERVICE_PACK_SETUP(
                ApplicationData.GetApplicationForDisplay(),
                Urls.GetURL(UrlEnum.FENDANEX_MOBILE_USAGE_AGREEMENT));

            ExpressButtonClick = new RelayCommand(ExpressClick);
            AdvancedButtonClick = new RelayCommand(AdvancedClick);
            LaterButtonClick = new RelayCommand(LaterClick);
        }

        public override void Initialized()
        {
            // An empty property name signals that every bound property changed, which refreshes
            // the whole view.
            OnChange(string.Empty);
        }
        internal void SetButtonEvents([NotNull] VoidDelegate expressClick, [NotNull] VoidDelegate advancedClick, [NotNull] VoidDelegate laterClick)
        {
            ExpressButtonEvent += expressClick;
            AdvancedButtonEvent += advancedClick;
            LaterButtonEvent += laterClick;
        }

        internal void ExpressClick()
        {
            if (ExpressButtonEvent != null)
                ExpressButtonEvent();
        }
        internal void AdvancedClick()
        {
            if (AdvancedButtonEvent != null)
                AdvancedButtonEvent();
        }
        internal void LaterClick()
        {
            if (LaterButtonEvent != null)
                LaterButtonEvent();
        }
    }
}
