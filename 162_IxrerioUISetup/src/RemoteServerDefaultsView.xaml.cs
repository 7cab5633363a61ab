/*
 * Shows the remote server defaults page and binds it to its presenter. Initialize sends the
 * presenter's warnings to a message box. It then shows either a folder editor or a plain text box
 * for the upload path, depending on the presenter's UploadPathIsLocalDirectory flag, and only then
 * calls presenter.Initialized().
 */
using System;
using System.Windows;
using System.Windows.Data;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.Proj.Model.Preferences;
using Ixrerio.MP.Proj.Presenter.Preferences;

namespace Ixrerio.UI.Setup {
   /// <summary>
   /// Interaction logic for RemoteServerDefaultsView.xaml
   /// </summary>
   public partial class RemoteServerDefaultsView : ControlBase, IViewControl<RemoteServerDefaultsPresenter, RemoteServerDefaultsModel> {

      #region Initialization
      public RemoteServerDefaultsView() {
         InitializeComponent();
      }

      public void Initialize(RemoteServerDefaultsPresenter presenter) {
         this.DataContext = presenter;
         // The handler captures this view, so each warning is shown in a message box owned by this
         // control.
         presenter.ShowWarning += new Action<string>(warning => MessageBoxNew.Warning(this, warning));

         // The upload path control is chosen and bound before presenter.Initialized() is called.
         this.ConfigureUploadPathSettings(presenter);
         presenter.Initialized();
      }

      private void ConfigureUploadPathSettings(RemoteServerDefaultsPresenter presenter) {
         if (presenter.UploadPathIsLocalDirectory) {
            _uploadPathTextBox.Visibility = Visibility.Collapsed;
            _uploadPathFolderEditor.Visibility = Visibility.Visible;

            // TwoWay, so a folder picked in the editor is written back to the presenter's
            // LocalDirectory.
            var directoryBinding = new Binding("LocalDirectory") { Source = presenter, Mode = BindingMode.TwoWay };
            _uploadPathFolderEditor.SetBinding(FolderEditorWPF.DirectoryProperty, directoryBinding);
         } else {
            _uploadPathTextBox.Visibility = Visibility.Visible;
            _uploadPathFolderEditor.Visibility = Visibility.Collapsed;

            // OneTime, so the text box shows UploadPath as it was when bound. Later presenter
            // changes do not reach it, and edits in the box are not written back.
            var uploadPathBinding = new Binding("UploadPath") { Source = presenter, Mode = BindingMode.OneTime };
            _uploadPathTextBox.SetBinding(System.Windows.Controls.TextBox.TextProperty, uploadPathBinding);
         }
      }
      #endregion
   }
}
