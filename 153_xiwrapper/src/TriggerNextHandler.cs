/*
 * Delegate signature for a parameterless void callback with no return value.
 */
namespace xiwrapper
{
  internal delegate void TriggerNextHandler();
}
