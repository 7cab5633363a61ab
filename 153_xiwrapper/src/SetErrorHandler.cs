/*
 * Delegate signature taking an ErrorProvider, target control, error text and a control to focus.
 */
namespace xiwrapper
{
  using System.Windows.Forms;

  internal delegate void SetErrorHandler(ErrorProvider provider, Control control, string error, Control focusControl);
}
