using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Core.Sys;
using Core.Sys.MVVM;
using Core.UI;
using Core.UI.Converters;
using Telerik.Windows.Controls;
using Ixrerio.Data.Res;
using Ixrerio.MP.Global.ViewModel;


namespace Ixrerio.UI.Global {
  public partial class OfficeTemplatesView : ControlBase {

    OfficeTemplatesViewModel _viewModel = null;

    public OfficeTemplatesView () {
      InitializeComponent ();

	    _templateList.AddHandler (Control.MouseDoubleClickEvent, new MouseButtonEventHandler (OnDoubleClick));
        DataContextChanged += OfficeTemplatesViewDataContextChanged;
        _templateList.Drop += HandleDropIntoTemplateList;
    }

      private void OnDoubleClick (object sender, MouseButtonEventArgs e) {
      SysAction.RunAction (_viewModel.OpenTemplateHandler);
    }

      void OfficeTemplatesViewDataContextChanged (object sender, DependencyPropertyChangedEventArgs e) {
        // Null when the new DataContext is another type; the double-click handler and the cleanup
        // call below would then throw on a null view model.
        _viewModel = DataContext as OfficeTemplatesViewModel;
        if (_viewModel != null) {
          // The view model gets the grid's live SelectedItems collection rather than a copy, so it
          // sees later selection changes with no further updates.
          _viewModel.SelectedTemplates = _templateList.SelectedItems;
          _viewModel.YesNoQuestion += AskYesNoQuestion;
        }
    }

      /// <summary>
      /// Detaches every handler attached by the constructor and on DataContext change; with no view
      /// model set, the last line throws.
      /// </summary>
      protected void OnClosedCleanUp () {
          _templateList.Drop -= HandleDropIntoTemplateList;
          DataContextChanged -= OfficeTemplatesViewDataContextChanged;
          _viewModel.YesNoQuestion -= AskYesNoQuestion;
      }

      // Files were dragged into the TemplateList. We transform the dropped item into FileInfo[], then we try to use the OpenFileDialogCommandProperty to
      // use the logic we already have to process those files (upload)
      private void HandleDropIntoTemplateList (object sender, DragEventArgs e) {
          // Try if the data is of the type FileInfo[]
          var fileInfoExt = e.Data.GetData (DataFormats.FileDrop) as FileInfo[];
          string[] fileNames;

          // Both shapes are accepted for the FileDrop format: a FileInfo array is used as is, and
          // a string array of paths is turned into one FileInfo per path, in the same order.
          if (fileInfoExt==null) {
              // If no FileInfo was dropped, try getting a string[]
              fileNames = e.Data.GetData (DataFormats.FileDrop) as string[];

              // If no string[] was dropped, get out
              if (fileNames==null)
                return;

              // Normalize it to FileInfo[]
              fileInfoExt = new FileInfo[fileNames.Length];
              for (int i = 0; i < fileNames.Length; i++) {
                  fileInfoExt[i] = new FileInfo (fileNames[i]);
              }
          }

          // Now that the FileInfo[] has been properly loaded, we pass it to the OpenFileDialogCommandProperty
           var importCommand = _uploadButton.GetValue (Core.UI.FileDialogBindings.OpenFileDialogCommandProperty) as RelayCommand<FileInfo[]>;
          // Dropped files go through the same command the upload button is bound to, so drag and
          // drop obeys its CanExecute rules; if the button has no command of that type, the drop
          // is ignored.
          if (importCommand != null && importCommand.CanExecute (fileInfoExt)) {
              importCommand.Execute (fileInfoExt);
          }


      }

    private void UploadSettingsButton_OnDropDownClosed(object sender, RoutedEventArgs e) {
        // Runs when the upload settings drop-down closes, so the view model can act on the profile
        // and location restrictions chosen there.
        this._viewModel.UploadSettingsDropDownClosed();
    }
  }

    /// <summary>
    /// Supplies localized column headers to the XAML, which creates one as a static resource and
    /// binds to these properties.
    /// </summary>
    [SuppressMessage ("ReSharper", "InconsistentNaming")]
    [SuppressMessage ("ReSharper", "UnusedMember.Global"), UsedImplicitly]
    public class OfficeTemplatesViewHelper {
        /// <summary>
        /// Exposition of const TemplateName
        /// </summary>
        public string TemplateNameColumnHeader => RS.PROJMAN_UI_TEMPLATE_NAME;

        /// <summary>
        /// public access to the profile name header
        /// </summary>
        public string ProfileNameColumnHeader => RS.GLOBAL_PROFILE;

    }
}
