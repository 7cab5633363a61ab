/*
 * Four date granularities, from full date and time down to year only.
 */
namespace Ixdalor.Helpers.States
{
    public enum DateValueType
    {
        DateTime,
        Date,
        MonthYear,
        Year,
    }
}
