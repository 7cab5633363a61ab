/*
 * Enumerates eight content values, numbered from zero in declared order.
 */
namespace xiwrapper
{
  internal enum WrapperContent
  {
    License,
    Type,
    CDKey,
    Versions,
    Advanced,
    Install,
    Configure,
    Finish
  }
}
