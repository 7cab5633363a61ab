using Core.UI;
using Ixrerio.MP.Proj.Model.App;
using Ixrerio.MP.Proj.Presenter.App;
using System.Windows;

namespace Ixrerio.UI
{
    /// <summary>
    /// ViewWrapper base class for <see cref="AssociateUserToXidView"/>.
    /// </summary>
    public class AssociateUserToXidViewWrapper : WindowBase<AssociateFendanexIdPresenter, AssociateFendanexIdModel>
    {
        // Blank, needed for ViewWrapper classes
    }

    /// <summary>
    /// An Associate Xid View
    /// </summary>
    public partial class AssociateUserToXidView
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public AssociateUserToXidView()
        {
            InitializeComponent();
            
            // The limit is set in code after InitializeComponent, so it overrides any MaxLength
            // from XAML.
            _fendanexIDTextbox.MaxLength = 80; //Maximum allowable length for Fendanex Id allowed is 80 chars
        }
		
		/// <summary>
		/// The password is read from the PasswordBox and passed as the command parameter, since a
		/// PasswordBox's password cannot be data-bound; the DataContext must be an
		/// AssociateFendanexIdPresenter or the cast throws.
		/// </summary>
		protected void OkClick(object sender, RoutedEventArgs routedEventArgs)
		{
			((AssociateFendanexIdPresenter)DataContext).OkCommand.Execute(_passwordTextbox.Password);
		}
    }
}
