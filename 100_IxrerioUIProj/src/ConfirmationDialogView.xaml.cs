/*
 * Records the user's answer on the presenter and closes. YES and NO each set Response before
 * Close, so the caller can read it afterwards; closing the window any other way leaves Response
 * unchanged.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.Proj.Model;

using Ixrerio.Data.Res;
using Core.UI;

namespace Ixrerio.UI.Proj
{
    /// <summary>
    /// Interaction logic for ConfirmationDialogView.xaml
    /// </summary>
    public partial class ConfirmationDialogView : ConfirmationDialogViewWrapper
    {
        #region Constructors
        public ConfirmationDialogView()
        {
            InitializeComponent();

            // The window keeps its set size instead of sizing to its content.
            SizeToContent = SizeToContent.Manual;
        }
        #endregion

        #region Private Methods & Event Handlers
        private void YesClicked(object sender, RoutedEventArgs e)
        {
            _presenter.Response = Response.YES;
            Close();
        }

        private void NoClicked(object sender, RoutedEventArgs e)
        {
            _presenter.Response = Response.NO;
            Close();
        } 
        #endregion
    }
}
