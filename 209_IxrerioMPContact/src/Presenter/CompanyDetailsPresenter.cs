using Ixrerio.MP.Contact.Model;

namespace Ixrerio.MP.Contact.Presenter
{
    /// <summary>
    /// Presenter for the company details panel; warnings and property changes are relayed from the
    /// model once Initialized is called.
    /// </summary>
    public class CompanyDetailsPresenter : Core.Sys.Presenter<CompanyDetailsModel>
    {
        /// <summary>
        /// Event handler for displaying a warning message
        /// </summary>
        /// <param name="message">Warning message to display</param>
        public delegate void DelegateShowWarning(string message);
        public DelegateShowWarning ShowWarningPopUp{ get; set; }

        public event System.Action<ContactSmartListPresenter
            > ShowContactSmartList;

        public CompanyDetailsPresenter(CompanyDetailsModel model) : base(model)
        {
            
        }

        /// <summary>
        /// Subscriptions made here must be undone by CleanupControl, otherwise the model keeps this
        /// presenter alive after the window closes.
        /// </summary>
        public override void Initialized()
        {
            // Hook up warnings belonging to this presenter
            _model.ShowWarning += ShowWarning;

            // Hook up events belonging to this presenter
            _model.PropertyChanged += OnChange;

            // Test properties that are invoked on the child control developer's behalf
            TestEventList(
                ShowContactSmartList
                );
        }

        public Interface.ITables.IXm8State Xm8State
        {
            get { return _model.Xm8State; }
        }

        public Data.Contact.CompanyDoc Company
        {
            get { return _model.Company; }
        }

        #region Properties

        /// <summary>
        /// Hide various controls so that this control was used as the parent to a Smart List row
        /// </summary>
        public bool HideXnet
        {
            get { return _model.HideXnet; }
            set { _model.HideXnet = value; }
        }

        /// <summary>
        /// Determine if the controls on this page are editable
        /// </summary>
        public bool ReadOnly
        {
            get { return _model.ReadOnly; }
            set { _model.ReadOnly = value; }
        }

        /// <summary>
        /// Fixed limit of 4000 characters for quick notes, not taken from the model.
        /// </summary>
        public int QuickNotesMaxLength
        {
            get { return 4000;}
        }

        public int PrimaryContactMaxLength
        {
            get { return _model.PrimaryContactMaxLength; }
            set { _model.PrimaryContactMaxLength = value; }
        }

        public string PrimaryContactText
        {
            get { return _model.PrimaryContactText; }
            set { _model.PrimaryContactText = value; }
        }

        public string PositionText
        {
            get { return _model.PositionText; }
            set { _model.PositionText = value; }
        }

        public string QuickNotesText
        {
            get { return _model.QuickNotesText; }
            set { _model.QuickNotesText = value; }
        }

        public int XactNetMaxLength
        {
            get { return _model.XactNetMaxLength; }
            set { _model.XactNetMaxLength = value; }
        }

        public string XactNetText
        {
            get { return _model.XactNetText; }
            set { _model.XactNetText = value; }
        }

        public System.Windows.Visibility XactNetVisibility
        {
            get { return _model.XactNetVisibility; }
            set { _model.XactNetVisibility = value; }
        }          
        #endregion

        #region Methods

        /// <summary>
        /// Event handler for displaying a warning message
        /// </summary>
        /// <param name="message">Warning message to display</param>
        public void ShowWarning(string message)
        {
            if (ShowWarningPopUp != null)
                ShowWarningPopUp(message);
        }

        /// <summary>
        /// Call when the containing window is closed
        /// </summary>
        public void CleanupControl()
        {
            // Removes exactly the handlers added in Initialized; calling it without a prior
            // Initialized is harmless because removing an absent handler does nothing.
            _model.ShowWarning -= ShowWarning;
            _model.PropertyChanged -= OnChange;
        }
        #endregion
    }
}
