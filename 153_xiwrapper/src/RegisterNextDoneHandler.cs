/*
 * Delegate signature for a void callback reporting one boolean result value.
 */
namespace xiwrapper
{
  internal delegate void RegisterNextDoneHandler(bool result);
}
