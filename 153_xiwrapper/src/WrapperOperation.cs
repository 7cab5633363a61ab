/*
 * Enumerates four operation kinds, implicitly numbered zero to three in declared order.
 */
namespace xiwrapper
{
  internal enum WrapperOperation
  {
    Registration,
    Msi,
    Configuration,
    Finish
  }
}
