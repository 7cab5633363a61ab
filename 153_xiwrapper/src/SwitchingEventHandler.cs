/*
 * Delegate signature passing a WrapperContent value together with a result string.
 */
namespace xiwrapper
{
  internal delegate void SwitchingEventHandler(WrapperContent content, string result);
}
