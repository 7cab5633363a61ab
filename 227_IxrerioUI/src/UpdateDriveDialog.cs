/*
 * The dialog that UpdateEngine shows to get the update path. Enter acts as OK, Escape as Cancel,
 * and only the height follows the content.
 */
using Ixrerio.MP.Proj.Model.UI;
using Ixrerio.MP.Proj.Presenter.UI;
using Core.UI;

namespace Ixrerio.UI
{
    /// <summary>
    /// Interaction logic for UpdateDriveDialog.xaml
    /// </summary>
    public class UpdateDriveDialogWrapper : Core.UI.WindowBase<UpdateDrivePresenter, UpdateDriveModel> {}

    public partial class UpdateDriveDialog : UpdateDriveDialogWrapper
    {
        public UpdateDriveDialog()
        {
            InitializeComponent();
            _okBtn.IsDefault = true;
            _cancelBtn.IsCancel = true;
            SizeToContent = System.Windows.SizeToContent.Height;
        }
    }
}
