using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Core.Sys;
using Core.UI;
using Ixrerio.Data.Contact;
using Ixrerio.Data.Res;
using Ixrerio.MP.Contact.Model;
using Ixrerio.MP.Contact.Presenter;

namespace Ixrerio.UI.Contact
{
    /// <summary>
    /// Interaction logic for PhoneControlView.xaml
    /// </summary>
    public partial class PhoneControlView : IViewControl<PhoneControlPresenter, PhoneControlModel>
    {
        private PhoneControlPresenter _presenter;


        /// <summary>
        /// Text shown for the custom-type choice in the type list.
        /// </summary>
        public string CustomString { get { return RS.CONTACT_CUSTOM_SELECTION; } }

        public PhoneControlView()
        {
            InitializeComponent();
        } // PhoneControlView


        /// <summary>Initializes this MVP instance. Sets up the model, view, and Presenter in the correct order.</summary>
        public void Initialize(PhoneControlPresenter presenter)
        {
            // A null presenter is accepted here, but the two-argument Initialize then calls
            // SetFlags, which dereferences it.
            _presenter = presenter;
            DataContext = _presenter;
            
            if (_presenter != null)
            {
                _presenter.ViewShowAddEdit += ShowAddEdit;
                // Events are hooked before Initialized so an add-edit request raised during
                // initialization is not lost.
                _presenter.Initialized();
            } //if
        } //Initialize


        /// <summary>Initializes the specified presenter flags.</summary>
        public void Initialize(PhoneControlPresenter presenter, ContactFlags flags)
        {
            Initialize(presenter);
            SetFlags(flags);
        } // Initialize


        /// <summary>set focus to text field</summary>
        public bool Focus()
        {
            _phoneNumber.Focus();

            return true;
        }


        /// <summary> Clean up code for PhoneControlView  </summary>
        public override void CleanUpControl()
        {
            // these are required because there are some unkown references to these inside the datatemplate structure
            BindingOperations.ClearAllBindings(this);
            BindingOperations.ClearAllBindings(_inputType);

            if (_sameAsLink != null)
            {
                _sameAsLink.LinkClicked -= SameAsLinkClicked;
                _sameAsLink.CleanUpControl();
            }
            if (_phoneNumber != null)
            {
                _phoneNumber.CleanUpControl();
            }
            if (_inputExtension != null)
            {
                _inputExtension.CleanUpControl();
            }
            if (_lblNumber != null)
            {
                _lblNumber.CleanUpControl();
            }

            // Nulled after cleanup so a second call skips the child cleanups through the null
            // checks above.
            _sameAsLink = null;
            _phoneNumber = null;
            _inputExtension = null;
            _presenter = null;

            base.CleanUpControl();
            // Must run after base cleanup; it still dereferences _inputType, which is not nulled
            // above.
            ClearDependencyProperties();
        }

        /// <summary> need to cleanup dependency properties  </summary>
        private void ClearDependencyProperties()
        {
            ClearValue(MarginProperty);
            ClearValue(HorizontalAlignmentProperty);
            ClearValue(VerticalAlignmentProperty);
            ClearValue(TabIndexProperty);
            ClearValue(WidthProperty);

            _inputType.ClearValue(ComboBox.TemplateProperty);

            DataContext = null;
            // Dropping Resources and DataContext releases the presenter and any resources still
            // referenced from the templates.
            Resources = null;
        }

        ///<summary> Open controlled edit dialog to add custom phone type</summary>
        private void ShowAddEdit(AddTypePresenter presenterArg, string title)
        {
            var addTypeView = new AddTypeView();
            addTypeView.Title = title;
            addTypeView.SetOwner(this);

            // The read-only flag is applied before the presenter is attached so the dialog opens
            // in the right mode.
            addTypeView.Initialize(_presenter.ReadOnly);
            addTypeView.Initialize(presenterArg);
            addTypeView.ShowDialog();
        }

        /// <summary>Sets the flags.</summary>
        private void SetFlags(ContactFlags value)
        {
            // default primary when no more phone types available
            _presenter.DefPrimary = FlagFunctions.IsFlagOn(value, ContactFlags.DEF_PRIMARY);
            // read only phone number
            _presenter.ReadOnly = FlagFunctions.IsFlagOn(value, ContactFlags.READ_ONLY);
            // address assignment 
            _presenter.Assignment = FlagFunctions.IsFlagOn(value, ContactFlags.ASSIGNMENT);
        }

        private void SameAsLinkClicked(object sender, RoutedEventArgs e)
        {
            string selectedTypeName;

            // only one phone in system 
            if (!_presenter.OneOtherPhone(out selectedTypeName))
            {
                var showSameAsSl = new ContactSmartListView();
                showSameAsSl.SetOwner(this);
                //need to listen for validation of the 'contact same as' type.
                showSameAsSl.EventSmartlistClosed += ContactSmartlistClosed;
                // An empty filter string is passed to getSLPresenter.
                showSameAsSl.Initialize(_presenter.getSLPresenter(""));
                showSameAsSl.ShowDialog();
                //again- remove the subscription to this.
                showSameAsSl.EventSmartlistClosed = null;
            } //if
            else
            {
                // First argument false: no list selection was made, the one other phone was picked
                // automatically.
                _presenter.HandleSameAsClickReturn(false, selectedTypeName);
                _phoneNumber.Focus();
            }
        }

        private void ContactSmartlistClosed(bool dialogResult, int selectedRowCount, string typeName)
        {
            if (dialogResult)
            {
                // set return flag via SelectedType.
                if (_presenter.HandleSameAsClickReturn(true, typeName))
                {
                    _phoneNumber.Focus();
                }
                else
                {
                    // prompt the user to select another smartlist item
                    // IMPORTANT: make sure this stays in ContactSmartlistClosed so the prompt doesn't come too early.
                    SendWarning(RS.CONTACT_SEL_1_ROW, null);
                }
            }
            // Runs whether the dialog was accepted or cancelled; this calls the class's own Focus,
            // which focuses the number field.
            Focus();
        }

        private void LostControlFocus(object sender, RoutedEventArgs e)
        {
            if (_presenter != null)
            {
                _presenter.LostFocus(sender, e);
            }
        }


        private void _inputType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A negative index means nothing is selected, e.g. after the item list is replaced;
            // fall back to the first phone type so the field is never left without a type.
            if (_inputType.SelectedIndex < 0 && _presenter != null && _presenter.PhoneItems != null && _presenter.PhoneItems.Count > 0)
            {
                _inputType.SelectedItem = _presenter.PhoneItems[0];
            }
        }
    } //PhoneControlView
} //namespace
