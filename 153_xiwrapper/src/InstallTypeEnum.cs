/*
 * Enumerates four install types; Both is its own value, not a flag combination.
 */
namespace xiwrapper
{
  internal enum InstallTypeEnum
  {
    Local,
    Network,
    Workstation,
    Both
  }
}
