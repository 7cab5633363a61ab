/*
 * Passes the view's DataContext on to the paged contact list: each DataContextChanged copies the
 * new value to _contactManagerPagedSL, so both stay bound to one object.
 */
using System.Windows;
using Core.UI;
using Ixrerio.UI.Contact;

namespace Ixrerio.App.Helper
{
    public partial class ContactManagerView
    {
        public ContactManagerView()
        {
            InitializeComponent();

            DataContextChanged += ContactManagerViewDataContextChanged;
        }

        private void ContactManagerViewDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            _contactManagerPagedSL.DataContext = DataContext;
        }
    }
}
