// A stand-in for x.exe (the main application), for this project. It shows no window: it appends
// the command line it got to x.log (in the folder named by STUBS_LOG_DIR, else beside itself) and
// exits with 0.
using System;
using System.IO;
using System.Linq;

namespace x
{
	class Program
	{
		static int Main(string[] args)
		{
			string dir = Environment.GetEnvironmentVariable("STUBS_LOG_DIR");
			if (String.IsNullOrEmpty(dir)) dir = AppDomain.CurrentDomain.BaseDirectory;
			File.AppendAllText(Path.Combine(dir, "x.log"), String.Format("[{0}] x {1}{2}",
				Environment.CurrentDirectory, String.Join(" ", args.Select(a => a.Contains(" ") ? "\"" + a + "\"" : a)), Environment.NewLine));
			return 0;
		}
	}
}
