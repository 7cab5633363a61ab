/*
 * Delegate signature for a void callback that receives an error message string.
 */
namespace xiwrapper
{
  internal delegate void ErrorEventHandler(string errString);
}
