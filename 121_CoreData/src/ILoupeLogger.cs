/*
 * Declares logging of leveled messages with a summary and a skip count, and logging of exceptions.
 */
using System;

namespace Core.Data
{
	public interface ILoupeLogger
	{
		void WriteLog(LogLevel level, string message, string summary, int skips);
		void WriteException(Exception exception);
	}
}
