// A stand-in for Fendanex.CustomActions.exe (the installers' custom actions program), for this project.
// It does no install work: it records the arguments it got, one a line, in
// Fendanex.CustomActions.args.txt in the current folder, and exits with the number of arguments,
// so a caller can see both what it passed and that the exit code came back.
using System.IO;

namespace Fendanex.CustomActions
{
	class Program
	{
		static int Main(string[] args)
		{
			File.WriteAllLines("Fendanex.CustomActions.args.txt", args);
			return args.Length;
		}
	}
}
