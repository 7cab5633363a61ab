/*
 * A contact-details control that binds to a ContactDetailsPresenter and applies the contact flags
 * to it. It then hands the presenter callbacks, so the presenter can drive the view by control
 * name: warnings, read-only, enabled and visible state, focus, and a modal smart-list dialog.
 * Initialize must run before CleanUpControl, which detaches those callbacks.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Ixrerio.Data.Contact;
using Ixrerio.MP.Contact.Model;
using Ixrerio.MP.Contact.Presenter;
using Core.UI;
using Core.Sys;
using Core.MP.Model;

namespace Ixrerio.UI.Contact
{
    public partial class ContactDetailsView : ControlBase, IViewControl<ContactDetailsPresenter, ContactDetailsModel>
    {
        #region Properties

        private const Visibility SHOW = Visibility.Visible;
        private const Visibility HIDE = Visibility.Collapsed;

        private ContactDetailsPresenter _presenter;

        public ContactFlags Flags
        {
            get { return _flags; }
            // Before Initialize there is no presenter, so the value is only stored; Initialize
            // later reassigns it so the presenter receives it.
            set
            {
                _flags = value;
                if ( null != _presenter )
                {
                    // The XactNet address fields are hidden when the contact is already on the
                    // Ixrerio network.
                    _presenter.HideXNet = FlagFunctions.IsFlagOn( value,
                                                                  ContactFlags
                                                                  .HIDE_XNET );
                     // The READ_ONLY flag is forwarded as a whole-form read-only switch.
                     _presenter.SetReadOnly( FlagFunctions.IsFlagOn( value,
                                                                     ContactFlags
                                                                     .READ_ONLY ) );
                }
            }
        }

        private ContactFlags _flags;

        /// <summary>
        /// Becomes true only after the presenter is bound, flagged and initialised.
        /// </summary>
        public bool PresenterInitialized { get; private set; }

        #endregion

        public ContactDetailsView()
        {
            InitializeComponent();
            _inputXactNetAddress.MaxLength = 31;
            _inputPosition.MaxLength = 25;
        }

        public void Initialize( ContactDetailsPresenter presenter )
        {
            // Reuses any flags set earlier through Flags, or the default value if none were set.
            Initialize( presenter, _flags );
        }

        public void Initialize( ContactDetailsPresenter presenter, ContactFlags flags )
        {
            _presenter = presenter;
            DataContext = _presenter;
            // Assigned only after _presenter is set, so the setter forwards HideXNet and read-only
            // to the presenter.
            Flags = flags;
            InitPresenter();
            PresenterInitialized = true;
        }

        public override void CleanUpControl()
        {
            _presenter.ViewMessageBoxNew = null;
            _presenter.ViewMakeVisible = null;
            _presenter.ViewSetFocusedControl = null;
            _presenter.ShowCompanyFromPresenterSL -= ShowSLFromPresenter;
            _presenter.CleanUpMemory();
            base.CleanUpControl();
        }

        private void InitPresenter()
        {
            _presenter.Initialized();
            // The presenter gets these control names so it can later target them through
            // MakeVisible and SetFocusedControl.
            _presenter.XactNetAddressName = _inputXactNetAddress.Name;
            _presenter.XactNetAddressLabelName = _labelXactNetAddress.Name;
            _presenter.CompanyName = _inputCompany.Name;
            _presenter.ViewMessageBoxNew += EventMessageBoxNew;
            _presenter.ViewMakeVisible += MakeVisible;
            _presenter.ViewSetFocusedControl += SetFocusedControl;
            _presenter.ShowCompanyFromPresenterSL += ShowSLFromPresenter;
            // Runs last, after the handlers are attached, so callbacks raised while the form
            // initialises reach this view.
            _presenter.ModelInitForm();
        }

        private void EventMessageBoxNew(string message, MessageBoxModel.MessageBoxDialogClosed closeEvent)
        {
            MessageBoxNew.Warning(this, message, closeEvent);
        }

        /// <summary>
        /// A null argument leaves that property unchanged; controlName must name a Control inside
        /// _card.
        /// </summary>
        private void MakeVisible(string controlName,
                                 bool? readOnly,
                                 bool? enable,
                                 bool? visible)
        {
            if ( null != controlName )
            {
                var control = (Control)_card.FindName( controlName );

                if ( null != readOnly )
                {
                    // TextBoxes become read-only, while a SmartEditorNew is disabled instead;
                    // other control types ignore readOnly.
                    if ( control is TextBox )
                    {
                        ( (TextBox)control ).IsReadOnly = readOnly.GetValueOrDefault( false );
                    }
                    else if ( control is SmartEditorNew )
                    {
                        control.IsEnabled = !( readOnly ?? false );
                    }
                }
                // Applied after readOnly, so it wins when both are given: readOnly true and enable
                // true leaves a SmartEditorNew enabled.
                if ( null != enable )
                {
                    control.IsEnabled = enable ?? false;
                }
                if ( null != visible )
                {
                    // False collapses the control, so it also gives up its layout space.
                    control.Visibility = ( visible ?? false
                                               ? Visibility.Visible
                                               : Visibility.Collapsed );
                }
            }
        }

        private void ShowSLFromPresenter( ContactSmartListPresenter obj )
        {
            var win = new ContactSmartListView();
            win.Initialize( obj );
            
            // ShowDialog blocks until the smart-list window is closed.
            win.ShowDialog();
        }

        private void SetFocusedControl( string controlName)
        {
            var control = (Control)_card.FindName( controlName );
            control.Focus();
        }
    }
}
