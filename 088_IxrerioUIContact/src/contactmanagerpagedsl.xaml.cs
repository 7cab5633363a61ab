/*
 * A control hosting a company and a contact smart list. Whenever its DataContext changes to a
 * ContactManagerPagedSlViewModel, it binds each list to the matching sub-view-model. Before that,
 * it cleans up both sub-view-models of the previous view model.
 */
using System.Windows;
using System.Windows.Controls;
using Core.UI;
using Ixrerio.MP.Contact.ViewModel;

namespace Ixrerio.UI.Contact
{
    public partial class ContactManagerPagedSl : ControlBase
    {
        public ContactManagerPagedSl()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChangedMethod;
        }

        public void CleanupControl()
        {
        }

        void OnDataContextChangedMethod( object sender, DependencyPropertyChangedEventArgs e )
        {
            
            // The as casts give null for other types or a cleared context, so cleanup or rebinding
            // is then skipped.
            var vmOld = e.OldValue as ContactManagerPagedSlViewModel;

            if ( null != vmOld )
            {
                vmOld.CompanySl.CleanUpViewModel();
                vmOld.ContactSl.CleanUpViewModel();
            }

            var vmNew = e.NewValue as ContactManagerPagedSlViewModel;

            if ( null != vmNew )
            {
                _companySmartlist.DataContext = vmNew.CompanySl;
                _contactSmartlist.DataContext = vmNew.ContactSl;

            }
        }
    }
}
