/*
 * Window that lists tags in a smart list and hosts an add/edit area for a single tag, driven by a
 * TagSmartListPresenter. On initialization it measures its own controls and gives the presenter
 * the heights of the add/edit area, with and without the pick-list rows. It then subscribes to
 * presenter events for warnings, closing and add/edit visibility, and hands the presenter's
 * smart-list presenter to the embedded list. Button clicks go back to the presenter, and closing
 * detaches the event handlers.
 */
using System.Windows;
using Core.UI;
using Ixrerio.MP.Global.Presenter;

namespace Ixrerio.UI.Global
{
    public partial class TagListView
    {
        public TagListView()
        {
            InitializeComponent();
            // The window grows or shrinks to fit its content, so the heights passed to the
            // presenter shape the final window size.
            SizeToContent = SizeToContent.WidthAndHeight;
        }

        /// <summary>
        /// The later steps read the _presenter field rather than the parameter, so they rely on it
        /// being set by the base call.
        /// </summary>
        protected override void OnInitialize(TagSmartListPresenter presenter)
        {
            base.OnInitialize(presenter);
            ConfigureHeights();
            WireEvents(presenter);
            ConfigureSubViews();
        }

        /// <summary>
        /// Each row's height is its Height plus top and bottom margins, and the button panel counts
        /// as a fixed 100. For example, three rows of 25 with 5 above and below give 35 each, so
        /// AddEditHeight is 105 + 100 = 205. A 20-high pick-list label with 5 + 5 margins and a
        /// 20-high hint then give AddEditHeightPickList = 255.
        /// </summary>
        private void ConfigureHeights()
        {
            _presenter.SmartListHeight = 375;
            double tagIsSystemHeight = _tagIsSystem.Height + _tagIsSystem.Margin.Bottom + _tagIsSystem.Margin.Top;
            double tagNameHeight = _tagName.Height + _tagName.Margin.Bottom + _tagName.Margin.Top;
            double tagTypeHeight = _tagType.Height + _tagType.Margin.Bottom + _tagType.Margin.Top;
            double btnStackPanelHeight = 100 + _btnStackPanel.Margin.Bottom + _btnStackPanel.Margin.Top;
            _presenter.AddEditHeight = tagIsSystemHeight + tagTypeHeight + tagNameHeight + btnStackPanelHeight;
            _presenter.AddEditHeightPickList = _presenter.AddEditHeight
                                                 + _pickListLabel.Height + _pickListLabel.Margin.Top + _pickListLabel.Margin.Bottom
                                                 + _pickListInputHintLabel.Height;
        }

        private void ConfigureSubViews()
        {
            _smartList.DataContext = _presenter.SlPresenter;
            _smartList.Initialize(_presenter.SlPresenter);
        }

        private void WireEvents(TagSmartListPresenter presenter)
        {
            presenter.ShowWarning += ShowWarning;
            presenter.EventCloseWindow += CloseWindow;
            presenter.AddEditVisibleChanged += OnAddEditVisibleChanged;
        }

        private void ShowWarning(string warning)
        {
            MessageBoxNew.Warning(this, warning, null);
        }

        private void CloseWindow()
        {
            Close();
        }

        /// <summary>
        /// Removing the handlers stops the presenter from calling into a closed window; the null
        /// check covers a window closed before it was initialized.
        /// </summary>
        protected override void OnClosedCleanUp()
        {
            if (_presenter != null)
            {
                _presenter.ShowWarning -= ShowWarning;
                _presenter.EventCloseWindow -= CloseWindow;
                _presenter.AddEditVisibleChanged -= OnAddEditVisibleChanged;
            }

            base.OnClosedCleanUp();
        }

        private void _addEditOkButton_Click(object sender, RoutedEventArgs e)
        {
            _presenter.AddEditOkPressed();
        }

        private void _addEditCancelButton_Click(object sender, RoutedEventArgs e)
        {
            _presenter.AddEditCancelPressed();
        }

        /// <summary>
        /// Focus moves to the tag name box only when the add/edit area is being shown, not when it
        /// is hidden.
        /// </summary>
        private void OnAddEditVisibleChanged()
        {
            if (_presenter.AddEditVisible)
                _tagName.Focus();
        }
    }
}
