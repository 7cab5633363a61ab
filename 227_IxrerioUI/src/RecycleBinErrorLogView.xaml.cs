/*
 * Code-behind for a dialog that shows recycle-bin error text held by a presenter: the text is
 * copied into the text box when the window loads and again after the empty button hands control to
 * the presenter, and the close button ends the dialog.
 */
using System.Windows;
using System.Windows.Controls;
using Core.UI;
using Ixrerio.MP.Proj.Model.UI;
using Ixrerio.MP.Proj.Presenter.UI;

namespace Ixrerio.UI
{
    // Wrapper class
    public class RecycleBinErrorLogViewWrapper : WindowBase<RecycleBinErrorLogPresenter, RecycleBinErrorLogModel>
    {
    }

    /// <summary>
    /// Interaction logic for RecycleBinErrorLogView.xaml
    /// </summary>
    public partial class RecycleBinErrorLogView : RecycleBinErrorLogViewWrapper
    {
        public RecycleBinErrorLogView()
        {
            InitializeComponent();

            // Set the window size to the content size
            SizeToContent = SizeToContent.WidthAndHeight;
        }

        protected override void OnInitialize(RecycleBinErrorLogPresenter presenter)
        {
            InitEvents();

            base.OnInitialize(presenter);
        }

        private static void InitEvents()
        {
        }

        private void _emptyBtn_Click(object sender, RoutedEventArgs e)
        {
            _presenter.EmptyButtonClicked();
            // The error text is copied again so the box reflects whatever the presenter's empty
            // action changed.
            tbxRecycleBinErrorText.Text = _presenter.ErrorText;
        }

        private void _closeBtn_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult to true makes a ShowDialog call on this window return true.
            DialogResult = true;
            Close();
        }

        private void WindowBase_Loaded(object sender, RoutedEventArgs e)
        {
            tbxRecycleBinErrorText.Text = _presenter.ErrorText;
        }
    }
}
