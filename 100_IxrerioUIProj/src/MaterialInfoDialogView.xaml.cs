using Ixrerio.MP.Proj.Presenter;
namespace Ixrerio.UI.Proj 
{
    /// <summary>
    /// A View for Material Information dialog
    /// </summary>
    public class MaterialInfoDialogViewWrapper : Core.UI.WindowBase<MaterialInfoDialogPresenter,
                                                                Ixrerio.MP.Proj.Model.MaterialInfoDialogModel>
    {

    }

    /// <summary>
    /// Interaction logic for MaterialInformationDialogView.xaml
    /// </summary>
    public partial class MaterialInfoDialogView : MaterialInfoDialogViewWrapper
    {
        #region Construction
        /// <summary>
        /// Values and the close action come from the presenter and model given to the base window;
        /// nothing is set here.
        /// </summary>
        public MaterialInfoDialogView()
        {
            InitializeComponent();
        }
        #endregion
    }
}
