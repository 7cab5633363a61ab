using System;
using System.IO;

namespace Core.Sys
{
	public class TestState
	{
		private static bool? _isUnitTest = null;

		private static string _executingFile;

		public static bool IsUnitTest
		{
			get
			{
				if (!_isUnitTest.HasValue)
				{
					_isUnitTest = false;

					if (GetExecutingFile(out var file, out _))
					{
						// Even though there is an NCrunch project type and
						// NUnit launcher type, NCrunch doesn't set them except
						// that running nunit.smng on the solution sets up both.
						var filename = Path.GetFileName(file);
						if (filename.ToLower().StartsWith("nunit") ||
							filename.ToLower().StartsWith("partcover") ||
							filename.ToLower().StartsWith("jetbrains") ||
							filename.ToLower().StartsWith("ncrunch"))
						{
							_isUnitTest = true;
						}
					}
				}

				return _isUnitTest.Value;
			}
		}

		private static bool GetExecutingFile(out string file, out string reason)
		{
			if (_executingFile == null)
			{
				// First, try Environment.GetCommandLineArgs since it points clearly
				// to the input file rather than a wrapper utility. 
				var argv = Environment.GetCommandLineArgs();
				if (argv.Length != 0)
				{
					_executingFile = argv[0];
				}

				if (string.IsNullOrEmpty(_executingFile))
				{
					var location = System.Reflection.Assembly.GetExecutingAssembly().Location;
					if (location == null)
					{
						file = null;
						reason = "Could not determine executing assembly";
						return false;
					}

					_executingFile = location;
				}

				_executingFile = Path.GetFullPath(_executingFile);
			}

			file = _executingFile;
			reason = null;
			return true;
		}
	}
}
