/*
 * Provides the navigation bar for the step-through pages: OK All, OK, Skip and Abort buttons in a
 * horizontal list, plus a progress bar model. The constructor creates the buttons and the progress
 * bar, so every property here that forwards to them works once construction is done. Each button
 * calls a virtual handler, which by default raises the matching event. Subclasses such as
 * PVBaseModel override the handlers to drive navigation themselves, and then the event is raised
 * only if the override calls the base.
 */
using System;
using Core.MP.ViewModel;
using Core.MP.Model.UI;
using Core.Sys.ButtonControllers;
using Core.Data.Res;

namespace Ixrerio.MP.GlobalChanges.Model
{
    public class PVNavigationModel : Core.Sys.IModel
    {
        #region Callbacks

        /// <summary>
        /// Raised only by the default handlers below, and only when a subscriber is attached.
        /// </summary>
        internal event EventHandler OkButtonClick;
        internal event EventHandler SkipButtonClick;
        internal event EventHandler AbortButtonClick;
        internal event EventHandler OkAllButtonClick;

        public ButtonController OkAllButton { get; set; }
        public ButtonController OkButton { get; set; }
        public ButtonController SkipButton { get; set; }
        public ButtonController AbortButton { get; set; }

        #endregion

        #region Model bindings
        internal ButtonListModel ButtonList { get; set; }
        internal XactProgressBarModel XactProgressBarModel { get; set; }

        /// <summary>
        /// Forwards to the progress bar model's Visible property, not to the ProgressBarVisible
        /// flag set in InitProgressBar.
        /// </summary>
        public bool IsProgressBarVisible
        {
            get { return XactProgressBarModel.Visible; }
            set { XactProgressBarModel.Visible = value; }
        }
        /// <summary>
        /// These visibility properties forward to the button controllers and keep no state of their
        /// own.
        /// </summary>
        public bool IsOkAllButtonVisible
        {
            get { return OkAllButton.IsVisible; }
            set { OkAllButton.IsVisible = value; }
        }
        public bool IsOkButtonVisible
        {
            get { return OkButton.IsVisible; }
            set { OkButton.IsVisible = value; }
        }
        public bool IsSkipButtonVisible
        {
            get { return SkipButton.IsVisible; }
            set { SkipButton.IsVisible = value; }
        }
        public bool IsAbortButtonVisible
        {
            get { return AbortButton.IsVisible; }
            set { AbortButton.IsVisible = value; }
        }
        #endregion

        public PVNavigationModel()
        {
            Init();
        }

        private void Init()
        {
            InitButtons();
            InitProgressBar();
        }

        private void InitProgressBar()
        {
            XactProgressBarModel = new XactProgressBarModel { ProgressBarVisible = true };
        }

        private void InitButtons()
        {
            ButtonList = new ButtonListModel { ListOrientation = System.Windows.Controls.Orientation.Horizontal };

            OkAllButton = new ButtonController(true, RS.OK_ALL, OnOKAll);
            OkButton = new ButtonController(true, RS.OK, OnOK);
            SkipButton = new ButtonController(true, RS.SKIP_ITEM, OnSkip);
            // The Abort label comes from the Ixrerio resources, while the other three labels come
            // from the Core resources.
            AbortButton = new ButtonController(true, Ixrerio.Data.Res.RS.ABORT, OnAbort);

            // All four buttons go into the list, even those a subclass later hides.
            ButtonList.ButtonList.Add(OkAllButton);
            ButtonList.ButtonList.Add(OkButton);
            ButtonList.ButtonList.Add(SkipButton);
            ButtonList.ButtonList.Add(AbortButton);
        }

        #region Events

        protected virtual void OnAbort()
        {
            SafeDelegateCall(AbortButtonClick, EventArgs.Empty);
        }

        protected virtual void OnSkip()
        {
            SafeDelegateCall(SkipButtonClick, EventArgs.Empty);
        }

        protected virtual void OnOK()
        {
            SafeDelegateCall(OkButtonClick, EventArgs.Empty);
        }

        protected virtual void OnOKAll()
        {
            SafeDelegateCall(OkAllButtonClick, EventArgs.Empty);
        }

        /// <summary>
        /// Copies the handler into a local before the null check, so an unsubscribe between the
        /// check and the call cannot leave a null delegate to call.
        /// </summary>
        private void SafeDelegateCall(EventHandler handler, EventArgs e)
        {
            EventHandler handler1 = handler;
            if (handler1 != null) handler1(this, e);
        }
        #endregion
    }
}
