/*
 * Time units are Days or Months, with Unknown as the default.
 */
namespace Jalterel.Core.Project
{
    public enum FiledUnitsEnum
    {
        Unknown,
        Days,
        Months,
    }
}
