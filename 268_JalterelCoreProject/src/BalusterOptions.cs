/*
 * Names three ways a baluster quantity can be given: percent, count, or per tread.
 */
namespace Jalterel.Core.Project
{
    public enum BalusterOptions
    {
        Percent,
        Count,
        PerTread
    }
}
