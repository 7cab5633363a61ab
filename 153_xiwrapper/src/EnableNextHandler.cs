/*
 * Delegate signature for a void callback that receives one boolean flag.
 */
namespace xiwrapper
{
  internal delegate void EnableNextHandler(bool enabled);
}
