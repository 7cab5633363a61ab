/*
 * Names the count, max, min, average and sum aggregates with fixed numeric values.
 */
namespace Core.Db.Database {

public enum AggregateFunctionEnum {
	Count = 0,
	Max = 1,
	Min = 2,
	Average = 3,
	Sum = 4,
}
}
