/*
 * Recycle bin interface: recycle a source file, clean the bin or a given directory, and read its
 * log.
 */
using System.Text;

namespace Core.Interface.IDatabase
{
	public interface IRecycleBin
	{
		string RecycleBinPath { get; }

		void Recycle(string sourceFilename, bool isEstimateTable, string userCode);

		void CleanRecycleBin();

		void CleanRecycleBin(string directory);

		StringBuilder GetLog();
	}
}
