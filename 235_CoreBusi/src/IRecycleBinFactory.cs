/*
 * Declares a factory that builds a database recycle bin from the core tables.
 */
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using IDatabase = Core.Interface.IDatabase;

namespace Core.Busi
{
	public interface IRecycleBinFactory
	{
		IDatabase.IRecycleBin CreateRecycleBin(ICoreTables coreTables);
	}
}
