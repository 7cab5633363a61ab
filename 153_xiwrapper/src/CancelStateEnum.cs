/*
 * Defines the three values a cancel state can take, in declared order.
 */
namespace xiwrapper
{
  internal enum CancelStateEnum
  {
    Allow,
    Pending,
    Force
  }
}
