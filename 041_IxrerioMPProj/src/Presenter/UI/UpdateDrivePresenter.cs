/*
 * Drives a dialog for choosing the folder that updates are read from: it proposes a default from
 * the attached drives, lets the user edit the path, and on OK normalises the path, checks that it
 * exists and hands it to the model.
 */
using System.Windows.Input;
using Core.Sys;
using Ixrerio.Data.Res;
using Ixrerio.MP.Proj.Model.UI;
using System.IO;

namespace Ixrerio.MP.Proj.Presenter.UI
{
    public class UpdateDrivePresenter : PresenterDialog<UpdateDriveModel>
    {
        private string _updatePath;

        public UpdateDrivePresenter(UpdateDriveModel model) : base(model)
        {
            CancelCommand = new RelayCommand(CloseWindow);
            OkCommand = new RelayCommand(OkCommandHandler);

            // Must follow the command setup, because the UpdatePath setter changes
            // OkCommand.IsEnabled.
            SetupDefaultDrive();
        }

        private void SetupDefaultDrive()
        {
            DirectoryInfo cdRoot = null;
            DriveInfo[] drives = DriveInfo.GetDrives();

            foreach (DriveInfo driveInfo in drives)
            {
                // A ready CD-ROM wins over any removable drive, even one found earlier, and ends
                // the scan; on that drive an "updates" folder, matched without regard to case, is
                // preferred over the root.
                if (DriveType.CDRom == driveInfo.DriveType && driveInfo.IsReady)
                {
                    cdRoot = driveInfo.RootDirectory;

                    DirectoryInfo[] dirInfoOfRoot = cdRoot.GetDirectories();

                    foreach (DirectoryInfo dir in dirInfoOfRoot)
                    {
                        if (dir.Name.ToLower() == "updates")
                        {
                            cdRoot = dir;
                            break;
                        }
                    }

                    break;
                }
                else if (DriveType.Removable == driveInfo.DriveType && cdRoot == null)
                    cdRoot = driveInfo.RootDirectory;
            }

            UpdatePath = cdRoot != null ? cdRoot.FullName : string.Empty;
        }

        public override void Initialized()
        {
        }

        #region Commands

        public ICommand CancelCommand { get; private set; }

        public RelayCommand OkCommand { get; private set; }
        #endregion Commands

        #region UI Binding
        public string UpdatePath
        {
            get
            {
                return _updatePath;
            }

            set
            {
                _updatePath = value;
                OnChange(() => UpdatePath);
                // OK stays disabled while the path is empty or whitespace.
                OkCommand.IsEnabled = !string.IsNullOrWhiteSpace(value);
            }
        }
        #endregion UI Binding

        private void OkCommandHandler()
        {
            // Trailing backslashes are dropped and a bare drive letter gets a colon, e.g. "E\"
            // becomes "E" and then "E:", while "E:\" becomes "E:".
            string modifiedUpdatePath = UpdatePath.TrimEnd('\\');
            if (modifiedUpdatePath.Length == 1)
            {
                modifiedUpdatePath += ":";
            }

            UpdatePath = modifiedUpdatePath;

            // A missing directory shows a warning and keeps the dialog open, with the normalised
            // path shown.
            if (!Directory.Exists(modifiedUpdatePath))
            {
                this.SendWarning(RS.COULD_NOT_FIND_DIRECTORY(modifiedUpdatePath));
                return;
            }

            // The model gets the path and the acceptance only after the directory check passes.
            _model.UpdatePath = modifiedUpdatePath;
            _model.DialogAccepted = true;

            CloseWindow();
        }
    }
}
