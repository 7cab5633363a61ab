/*
 * Presents the service pack warning page with its warning text, a question, a confirmation
 * checkbox and Yes/No buttons. The constructor creates both button controllers, stores them on the
 * model and appends them to the model's own button list. Checking the box turns on the Yes button.
 * The owner's callbacks, given through SetButtonEvents, run when Yes or No is clicked.
 */
using System.Windows.Controls;
using Ixrerio.MP.DataTransfer.Model;
using Core.MP.ViewModel;
using Core.Sys;
using Core.Sys.ButtonControllers;

namespace Ixrerio.MP.Proj.Presenter.DataTransfer
{
    public class SPWarningPresenter : Presenter<SPWarningModel>
    {
        #region Button functions

        [NotNull]
        private VoidDelegate YesClickEvent { get; set; }
        [NotNull]
        private VoidDelegate NoClickEvent { get; set; }

        #endregion

        #region Properties

        [NotNull]
        public string QuestionText { get { return _model.Question; }
            set { _model.Question = value; OnChange("Question"); } }

        [NotNull]
        public string WarningText
        {
            get { return _model.WarningText ?? ""; }
        }

        [NotNull]
        public ButtonListModel Buttons
        {
            get { return _model.Buttons; }
            set { _model.Buttons = value; OnChange("Buttons"); }
        }

        [CanBeNull]
        public ButtonController YesButton
        {
            get { return _model.YesButton; }
            set { _model.YesButton = value; }
        }
        [CanBeNull]
        public ButtonController NoButton
        {
            get { return _model.NoButton; }
            set { _model.NoButton = value; }
        }

        #endregion

        public bool ChkBoxChecked
        {
            get { return _model.ChkBoxChecked; }
            // YesButton is dereferenced here without a check. The constructor assigns it, so it
            // must not be reset to null afterward.
            set { _model.ChkBoxChecked = value; YesButton.IsEnabled = value; OnChange("ChkBoxChecked"); }
        }

        public SPWarningPresenter([NotNull] SPWarningModel model)
            : base(model)
        {
            YesButton = new ButtonController(true, SysRS.YES, YesClick);
            NoButton = new ButtonController(true, SysRS.NO, NoClick);

            // Buttons comes from the model, so the model must already hold a non-null list. Yes is
            // added before No.
            Buttons.ButtonList.Add(YesButton);
            Buttons.ButtonList.Add(NoButton);
            Buttons.ListOrientation = Orientation.Horizontal;
        }

        public override void Initialized()
        {
            OnChange(string.Empty);
        }
        internal void SetButtonEvents([NotNull] VoidDelegate yesClick, [NotNull] VoidDelegate noClick)
        {
            // These assignments replace the earlier callbacks rather than adding to them, unlike
            // SPStylePresenter.SetButtonEvents.
            YesClickEvent = yesClick;
            NoClickEvent = noClick;
        }

        internal void YesClick()
        {
            if (YesClickEvent != null)
                YesClickEvent();
        }
        internal void NoClick()
        {
            if (NoClickEvent != null)
                NoClickEvent();
        }
    }
}
