/*
 * Registers a one-argument scalar SQLite function named upper that upper-cases text and passes
 * database nulls through unchanged.
 */
using System;
using System.Data.SQLite;


namespace Core.Db.Database
{
	[SQLiteFunction(Name = "upper", Arguments = 1, FuncType = FunctionType.Scalar)]
	public class SQLiteUpperFunction : SQLiteFunction
	{
		public override object Invoke(object[] args)
		{
			// A missing or plain null argument yields null rather than DBNull.
			if ((args.Length == 0) || (args[0] == null)) return null;
			if (args[0] == DBNull.Value) return DBNull.Value;
			return ((string)args[0]).ToUpper();
		}
	}
}
