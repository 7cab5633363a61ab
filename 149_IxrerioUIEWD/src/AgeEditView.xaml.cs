using System;
using System.Windows.Controls;
using System.Windows.Input;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Presenter;

namespace Ixrerio.UI.EWD
{
    /// <summary>
    /// AgeEditView: Ixrerio.MP.EWD.Model.AgeEditModel
    /// </summary>
    public partial class AgeEditView : ControlBase, IViewControl<AgeEditPresenter, AgeEditModel>
    {
        /// <summary>
        /// Raised when Return is pressed; may be left unset.
        /// </summary>
        public Action FinishedEdit;

        public AgeEditView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gives focus to the Time Control
        /// </summary>
        public bool FocusControl()
        {
            // With no selection the first month is used. ContainerFromItem returns null before the
            // containers are generated, and no focus is given then.
            ListBoxItem first = SelectedListBoxItem(_listBoxMonth);

            if (first != null && first.Focus())
            {
                return true;
            }

            return false;
        }

        private ListBoxItem SelectedListBoxItem(ListBox listBox)
        {
            object first = listBox.SelectedItem;

            // Throws when the list is empty.
            if (first == null)
                first = listBox.Items[0];

            var container = (ListBoxItem)listBox.ItemContainerGenerator.ContainerFromItem(first);
            return container;
        }

        #region Implementation of IViewControl<AgeEditPresenter>

        public void Initialize(AgeEditPresenter presenter)
        {
            DataContext = presenter;
        }

        #endregion

        private void ControlBase_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Marks the key handled so Return does not also reach parent handlers before the
                // edit is finished.
                e.Handled = true;
                SysAction.RunAction(FinishedEdit);
            }
        }
    }
}
