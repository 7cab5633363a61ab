/*
 * Builds the window from XAML, then maps the keyboard onto its two dialog buttons.
 */
using System.Windows;
using System.Windows.Controls;
using Ixrerio.MP.Proj.Presenter;

namespace Ixrerio.UI.Proj
{
    /// <summary>
    /// Interaction logic for PolicyTypeView.xaml
    /// </summary>
    public partial class PolicyTypeView : PolicyTypeViewWrapper
    {
        public PolicyTypeView()
        {
            InitializeComponent();

            // Enter now clicks OK and Esc clicks Cancel.
            _okBtn.IsDefault = true;
            _cancelBtn.IsCancel = true;
        }
    }
}
