namespace Ixrerio.MP.CovLoss.Presenter
{
    using System;
    using Core.Sys;
    using Model;
    using Ixrerio.Data.Res;

    /// <summary>
    /// Popup to add an 'Other' sublimit to the sublimits smartlist.
    /// </summary>
    public class OtherSublimitFormPresenter : PresenterDialog<OtherSublimitFormModel>
    {
        /// <summary>
        /// Gets or sets the text of the sublimit being added.
        /// </summary>
        public string SublimitText { get; set; }

        /// <summary>
        /// Gets the maximum length of sublimit names.
        /// </summary>
        public int MaxSublimitLength
        { 
            get
            {
                return _model.MaxSublimitLength;
            }
        }

        /// <summary>
        /// Event to display a message to the user.
        /// </summary>
        public event Action<string> EventShowMessage;

        /// <summary>
        /// Initializes a new instance of the <see cref="OtherSublimitFormPresenter" /> class.
        /// </summary>
        /// <param name="model">The model.</param>
        public OtherSublimitFormPresenter(OtherSublimitFormModel model)
            : base(model)
        {
            SublimitText = string.Empty;
        }

        /// <summary>
        /// Called after the view calls Show.
        /// </summary>
        public override void Initialized()
        {
            // Checks at show time that the view has subscribed to EventShowMessage; ShowMessage
            // calls it without a null check.
            TestEvents();
        }

        /// <summary>
        /// Tests to see if events are wired.
        /// </summary>
        private void TestEvents()
        {
            TestEventList(new object[] { EventShowMessage });
        }

        /// <summary>
        /// Show a message to the user.
        /// </summary>
        /// <param name="msg">The message.</param>
        private void ShowMessage(string msg)
        {
            EventShowMessage(msg);
        }

        /// <summary>
        /// Handler for the OK button click event.
        /// </summary>
        public void OkClick()
        {
            // A name that is empty or made only of whitespace is refused before the model is
            // asked. The text is passed on untrimmed.
            if (SublimitText.Trim().Length == 0)
            {
                ShowMessage(RS.SUBLIMIT_EMPTY_STRING);
                return;
            }

            // Put the new sublimit in the model.
            if (!_model.SetIfValid(SublimitText))
            {
                ShowMessage(RS.SUBLIMIT_ALREADY_EXISTS);
                return;
            }

            CloseWindow();
        }

        /// <summary>
        /// Handler for the Cancel button click event
        /// </summary>
        public void cancelClick()
        {
            CloseWindow();
        }
    }
}
