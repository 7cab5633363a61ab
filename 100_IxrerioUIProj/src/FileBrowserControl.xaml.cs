/*
 * Lets the user pick an existing file and exposes its path through the FilePath dependency
 * property. The browse click handler opens a lazily created OpenFileDialog. It copies the chosen
 * name into FilePath only when the dialog is confirmed with a non-empty name. Changing
 * UseMaterialDesign runs a static callback that adds a bottom margin to the main grid and applies
 * the MaterialTextBox and MaterialButton styles from the control's resources.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using System.Windows.Markup;


namespace Ixrerio.UI.Proj
{
  public partial class FileBrowserControl : UserControl, IComponentConnector
  {
    #region Properties

    public static DependencyProperty FilePathProperty = DependencyProperty.Register("FilePath", typeof(string), typeof(FileBrowserControl), new UIPropertyMetadata(null));
    public static DependencyProperty UseMaterialDesignProperty = DependencyProperty.Register("UseMaterialDesign", typeof(bool), typeof(FileBrowserControl), new UIPropertyMetadata(StyleChangeHandler));

    private OpenFileDialog _fileDialog = null;

    /// <summary>
    /// Created on first use with CheckFileExists and reused afterwards, so each browse opens the
    /// same dialog instance with its last FileName.
    /// </summary>
    public OpenFileDialog FileDialog => _fileDialog ?? (_fileDialog = new OpenFileDialog() { CheckFileExists = true });

    public string FilePath {
      get { return (string)this.GetValue(FilePathProperty); }
      set { this.SetValue(FilePathProperty, value); }
    }

    public bool UseMaterialDesign {
      get { return (bool)this.GetValue(UseMaterialDesignProperty); }
      set { this.SetValue(UseMaterialDesignProperty, value); }
    }

    #endregion

    #region Initialization

    public FileBrowserControl()
    {
      this.InitializeComponent();
    }

    /// <summary>
    /// Runs on every change of UseMaterialDesign. Each step is null-guarded, so a missing named
    /// element or a resource key not found in the dictionary is skipped instead of throwing.
    /// </summary>
    private static void StyleChangeHandler(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
    {
      var ctrl = dependencyObject as FileBrowserControl;
      var txtBox = ctrl?._filePathBox;
      var btn = ctrl?._browserButton;
      var grid = ctrl?._mainGrid;

      if (grid != null) {
        grid.Margin = new Thickness(0, 0, 0, 10);
      }

      var txtBoxStyle = ctrl?.Resources["MaterialTextBox"] as Style;
      if (txtBox != null && txtBoxStyle != null) {
        txtBox.Style = txtBoxStyle;
      }

      txtBoxStyle = ctrl?.Resources["MaterialButton"] as Style;
      if (btn != null && txtBoxStyle != null) {
        btn.Style = txtBoxStyle;
      }
    }

    #endregion // Initialization

    #region Event handlers

    private void OnFolderClicked(object sender, System.Windows.RoutedEventArgs e)
    {
      // ShowDialog returns a nullable bool. Cancel, or a null result, counts as false and leaves
      // FilePath unchanged.
      if (!FileDialog.ShowDialog().GetValueOrDefault(false))
        return;

      if (string.IsNullOrEmpty(FileDialog.FileName))
        return;

      this.FilePath = FileDialog.FileName;
    }

    #endregion // Event handlers
  } // end class
} // end namespace
