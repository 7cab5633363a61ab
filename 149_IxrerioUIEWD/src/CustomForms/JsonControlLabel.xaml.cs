using System.Windows.Controls;

namespace Ixrerio.UI.EWD.CustomForms
{
  /// <summary>
  /// Interaction logic for JsonControlLabel.xaml
  /// </summary>
  public partial class JsonControlLabel : UserControl
  {
    /// <summary>
    /// Appearance is defined entirely in XAML.
    /// </summary>
    public JsonControlLabel()
    {
      InitializeComponent();
    }
  }
}
