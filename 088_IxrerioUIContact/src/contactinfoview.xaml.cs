using System;
using System.ComponentModel;
using System.Windows;
using Core.MP.Model;
using Ixrerio.MP.Contact.Presenter;
using Core.UI;
using Ixrerio.MP.Contact.Model;

namespace Ixrerio.UI.Contact
{
    public partial class ContactInfoView : ContactInfoViewWrapper
    {
        public ContactInfoView()
        {
            InitializeComponent();
        }

        protected override void OnInitialize( ContactInfoPresenter presenter )
        {
            // The final argument is passed to the name control only; the details control takes
            // just the flags.
            _contactNameControl.Initialize( presenter.ContactNamePres, presenter.Flags, true );
            _contactDetailsControl.Initialize( presenter.ContactDetailsPres, presenter.Flags );
        }

        public void SetFocus()
        {
            _contactNameControl.SetFocus();
        }

        private void OkClick( object sender, RoutedEventArgs e )
        {
            _presenter.OkClick();
        }

        private void CancelClick( object sender, RoutedEventArgs e )
        {
            _presenter.CancelClick();
        }

        private void DeleteClick( object sender, EventArgs e )
        {
            _presenter.DeleteClick();
        }

        protected override void OnClosing( CancelEventArgs e )
        {
            // These extra lines of code are needed to make sure that the value from the SmartEditorNew
            // and the SmartComboBox are updated.  Otherwise, the dataContext could have NULL values
            // where the input field is not empty.
            _contactNameControl.SetFocus();
            // Moving focus from the editors onto the details control makes pending edits commit
            // before the base close logic reads the data.
            _contactDetailsControl.Focus();
            base.OnClosing( e );
        }
    }
}
