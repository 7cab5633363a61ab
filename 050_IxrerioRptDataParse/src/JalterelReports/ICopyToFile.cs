/*
 * Contract for writing the contents of a stream to a file at a path.
 */
using System.IO;

namespace Ixrerio.Rpt.DataParse.JalterelReports
{
	public interface ICopyToFile
	{
		void CopyToFile(string path, Stream source);
	}
}
