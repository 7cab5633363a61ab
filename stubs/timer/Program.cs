// A stand-in for timer.exe (the scheduler), for this project. It schedules nothing and
// stops nothing: it appends the command line it got (/kill, or the start arguments) to timer.log
// (in the folder named by STUBS_LOG_DIR, else beside itself) and exits with 0.
using System;
using System.IO;
using System.Linq;

namespace timer
{
	class Program
	{
		static int Main(string[] args)
		{
			string dir = Environment.GetEnvironmentVariable("STUBS_LOG_DIR");
			if (String.IsNullOrEmpty(dir)) dir = AppDomain.CurrentDomain.BaseDirectory;
			File.AppendAllText(Path.Combine(dir, "timer.log"), String.Format("[{0}] timer {1}{2}",
				Environment.CurrentDirectory, String.Join(" ", args.Select(a => a.Contains(" ") ? "\"" + a + "\"" : a)), Environment.NewLine));
			return 0;
		}
	}
}
