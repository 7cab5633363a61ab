/*
 * Lists five aggregate function kinds: count, max, min, average and sum.
 */
namespace Core.Db.Database
{
    public enum AggregateFunctionEnum
    {
        Count, Max, Min, Average, Sum
    }
}
