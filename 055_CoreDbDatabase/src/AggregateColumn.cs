/*
 * Describes one output column of a grouped SELECT: a column index, an aggregate function and an
 * alias derived from both when the object is built.
 */
using Core.Sys;

namespace Core.Db.Database {
	public class AggregateColumn {
		public readonly int Column;
		public readonly AggregateFunctionEnum Function;
		[NotNull] public readonly string Alias;

		public AggregateColumn(int column, AggregateFunctionEnum function) {
			Column = column;
			Function = function;
			// The alias is fixed at construction from Column and Function. For example, column 3
			// with Sum gives "C3_SUM", and a Function value not listed in FunctionString gives
			// "C3_".
			Alias = AliasString();
		}

		[CanBeNull]
		private string FunctionString() {
			switch(Function) {
			case AggregateFunctionEnum.Average:
				return "AVG";
			case AggregateFunctionEnum.Count:
				return "COUNT";
			case AggregateFunctionEnum.Max:
				return "MAX";
			case AggregateFunctionEnum.Min:
				return "MIN";
			case AggregateFunctionEnum.Sum:
				return "SUM";
			default:
				return null;
			}
		}

		[NotNull]
		private string AliasString() {
			var aggregateFunction = FunctionString();
			return $"C{Column}_{aggregateFunction ?? ""}";
		}

		// as for SELECT
		[NotNull]
		public string ToString([NotNull] string columnName) {
			var aggregateFunction = FunctionString();
			if(aggregateFunction == null) {
				return $"{columnName} as {Alias}";
			}
			return $"{aggregateFunction}({columnName}) as {Alias}";
		}
	}
}
