/*
 * Prompts for one line of text. OK stores the text in Input only if its length is at most
 * MaxLength (default 100), and both buttons close the window, so cancelled or overlong text leaves
 * Input unchanged.
 */
using System.Windows;
using System.Windows.Controls;
using Core.UI;

namespace Sketch.UI
{
  /// <summary>
  /// Interaction logic for InputBox.xaml
  /// </summary>
  public partial class InputBox : UIWindowBase
  {
    #region Constructos

    public InputBox()
    {
      InitializeComponent();
      _txtInput.Focus();
    }

    #endregion
    #region Events

    private void _btnOk_Click(object sender, RoutedEventArgs e)
    {
      if( _txtInput.Text.Length <= MaxLength)
      {
        Input = _txtInput.Text;
      }
      Close();
    }

    private void _btnCancel_Click(object sender, RoutedEventArgs e)
    {
      Close();
    }
    #endregion
    #region Properites

    public string Input { get; set; }

    public int MaxLength { get; set; } = 100;

    #endregion
  }
}
