/*
 * Dialog for entering a new name, with the name box capped at 20 characters and given keyboard
 * focus once the presenter is attached.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Core.Data;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys;
using Core.UI;
using Telerik.Windows.Controls;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Presenter;

namespace Ixrerio.UI.Global
{
    public class DuplicatePLDlgViewWrapper : WindowBase<DuplicatePLDlgPresenter, DuplicatePLDlgModel>
    {
    }

    public partial class DuplicatePLDlgView : DuplicatePLDlgViewWrapper
    {
        #region Initialization and control of the dialog
        public DuplicatePLDlgView()
        {
            InitializeComponent();
            _txtNewName.MaxLength = 20;
        }

        /// <summary>
        /// The presenter argument is not used here; initialization only moves focus to the name
        /// box.
        /// </summary>
        protected override void OnInitialize(DuplicatePLDlgPresenter presenter)
        {
            FocusName();
        }

        private void FocusName()
        {
            _txtNewName.Focus();
        }
        #endregion Initialization and control of the dialog
    }
}
