// A stand-in for msiexec.exe (the Windows Installer), for this project. It installs nothing: it
// appends the command line it got to msiexec.log (in the folder named by STUBS_LOG_DIR, else beside
// itself) and exits with 0, or with 1635 (the patch package could not be opened) when the /p patch
// file is missing or empty.
using System;
using System.IO;
using System.Linq;

namespace msiexec
{
	class Program
	{
		static int Main(string[] args)
		{
			string dir = Environment.GetEnvironmentVariable("STUBS_LOG_DIR");
			if (String.IsNullOrEmpty(dir)) dir = AppDomain.CurrentDomain.BaseDirectory;
			File.AppendAllText(Path.Combine(dir, "msiexec.log"), String.Format("[{0}] msiexec {1}{2}",
				Environment.CurrentDirectory, String.Join(" ", args.Select(a => a.Contains(" ") ? "\"" + a + "\"" : a)), Environment.NewLine));

			int p = Array.FindIndex(args, a => a.Equals("/p", StringComparison.OrdinalIgnoreCase));
			FileInfo patch = (p >= 0 && p < args.Length - 1) ? new FileInfo(args[p + 1]) : null;
			if (patch == null || !patch.Exists || patch.Length == 0) return 1635;
			return 0;
		}
	}
}
