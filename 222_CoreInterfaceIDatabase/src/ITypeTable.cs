/*
 * A table that can be given a set of type names.
 */
using System.Collections.Generic;

namespace Core.Interface.IDatabase
{
	public interface ITypeTable : ITable
	{
		bool SetTypes(IEnumerable<string> types);
	}
}
