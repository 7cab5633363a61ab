/*
 * Delegate signature taking a Windows Forms ErrorProvider and the Control it targets.
 */
namespace xiwrapper
{
  using System.Windows.Forms;

  internal delegate void ClearErrorHandler(ErrorProvider provider, Control control);
}
