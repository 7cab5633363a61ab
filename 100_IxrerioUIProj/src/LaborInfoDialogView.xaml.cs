using Ixrerio.MP.Proj.Presenter;
namespace Ixrerio.UI.Proj
{
    /// <summary>
    /// A View for Laborinformation dialog
    /// </summary>
    public class LaborInfoDialogViewWrapper : Core.UI.WindowBase<LaborInfoDialogPresenter,     
                                                                Ixrerio.MP.Proj.Model.LaborInfoDialogModel>
    {

    }

    /// <summary>
    /// Interaction logic for LaborInformationDialogView.xaml
    /// </summary>
    public partial class LaborInfoDialogView : LaborInfoDialogViewWrapper
    {
        #region Construction
        /// <summary>
        /// Fields and the close button are wired by the base window through its presenter and
        /// model; this class only loads the layout.
        /// </summary>
        public LaborInfoDialogView()
        {
            this.InitializeComponent();
        }
        #endregion
    }
}
