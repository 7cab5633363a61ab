using System;
using System.Windows.Controls;
using Core.UI;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.MP.EWD.Model;

namespace Ixrerio.UI.EWD {
    public class GroupingFilterOptionsViewWrapper :
        WindowBase<GroupingFilterOptionsPresenter, GroupingFilterOptionsModel> {
    }

    /// <summary>
    /// Interaction logic for GroupingFilterOptions.xaml
    /// </summary>
    public partial class GroupingFilterOptionsView {

        #region Construction

        public GroupingFilterOptionsView() {
            InitializeComponent();
        }

        #endregion

        #region Event Handlers

        private void Window_Closed(object sender, EventArgs e) {

            // make sure that the presenter knows what is going on with the dialog (if cancel was clicked manually Result will not be set!
            if ((null != _presenter) && (_presenter.DialogResult == null)) {
                _presenter.Cancel();
            }
        }

        #endregion
    }
}
