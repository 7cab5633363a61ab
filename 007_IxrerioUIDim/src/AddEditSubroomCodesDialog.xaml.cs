/*
 * Code-behind for the add/edit subroom codes dialog, which loads its XAML and then sizes itself to
 * fit its content.
 */
using System.Windows;

namespace Ixrerio.UI.Dim {
  /// <summary>
  /// Interaction logic for AddEditSubroomCodesDialog.xaml
  /// </summary>
  public partial class AddEditSubroomCodesDialog : AddEditSubroomCodesDialogWrapper {
    public AddEditSubroomCodesDialog() {
      InitializeComponent();

      SizeToContent = SizeToContent.WidthAndHeight;
    }
  }
}
