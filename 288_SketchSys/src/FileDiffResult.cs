/*
 * Records the errors found when one file is compared with another, and reports them to the console
 * or to a TextWriter. It sums the entries' rankings, and copies the compared files and the input
 * they came from into an output folder. The input and output directories are static, so one
 * SetInputDirectory call serves every instance. That call must come before InputFile can resolve
 * or Collect can copy anything. Collect logs each missing file as a new entry, so Count, ToString
 * and Print reflect those entries afterward.
 */
using Sketch.Utils;
using System;
using System.Collections.Generic;
using System.IO;

namespace Sketch.Sys
{
	public class FileDiffResult
	{
		string _baseFile;
		string _otherFile;

		/// <summary>
		/// Shared by all instances and set only through SetInputDirectory; while _inputDirectory is
		/// null, InputFile returns whatever _inputFile already holds.
		/// </summary>
		static DirectoryInfo _inputDirectory;
		static string _outputDirectory;

		/// <summary>
		/// Cache for InputFile; an empty value makes the lookup run again on the next access.
		/// </summary>
		string _inputFile;
		List<ErrorEntry> _errorMessages = new List<ErrorEntry>();
		string _id;

		public FileDiffResult(string file_one, string file_two)
		{
			_baseFile = file_one;
			_otherFile = file_two;
		}
		public FileDiffResult(string id, string file_one, string file_two)
			: this(file_one, file_two)
		{
			_id = id;
		}
		public override string ToString()
		{
			if (Count > 0)
			{
				return string.Format("Errors in {0} vs {1}", _baseFile, _otherFile);
			}
			else
			{
				return string.Format("<FileDiffResult>");
			}
		}
		/// <summary>
		/// Copies the input file into a subfolder of destDir named after the input's parent folder:
		/// an input I:\set1\a.001 with destDir D:\out becomes D:\out\set1\a.001. Returns false when
		/// either path is empty, the subfolder is missing after creation, or the source file does
		/// not exist.
		/// </summary>
		public bool CopyInputFileTo(string destDir)
		{
			string srcFile = InputFile;
			if (string.IsNullOrEmpty(destDir) || string.IsNullOrEmpty(srcFile) )
			{
				return false;
			}
			string fil = Path.GetFileName(srcFile);
			string subDirName = Directory.GetParent(srcFile).Name;
			string destSubdir = Path.Combine(destDir, subDirName);

			Directory.CreateDirectory(destSubdir);
			if (!Directory.Exists(destSubdir))
			{
				return false;
			}
			destSubdir = Path.Combine(destSubdir, fil);
			if( File.Exists( srcFile ) )
			{
				File.Copy(srcFile, destSubdir);
				return true;
			}
			return false;
		}
		/// <summary>
		/// Derives the input path from _baseFile's parent folder name and base name under the input
		/// directory. For base X:\runs\case7\plan.xml and input I:\ it tries I:\case7\plan.001,
		/// then .esx, then .xml, and keeps the first that exists, otherwise an empty string.
		/// </summary>
		string InputFile
		{
			get
			{
				if (string.IsNullOrEmpty(_inputFile) && _inputDirectory != null)
				{
					string spliceBaseDir = Path.GetDirectoryName(_baseFile);
					string baseSubDirName = Path.GetFileName(spliceBaseDir);
					string inputFilenameWithoutExt = Path.GetFileNameWithoutExtension(_baseFile);
					string subDirFile = Path.Combine(_inputDirectory.FullName, baseSubDirName, inputFilenameWithoutExt);
					_inputFile = subDirFile + ".001";
					if (!File.Exists(_inputFile))
					{
						_inputFile = subDirFile + ".esx";
						if (!File.Exists(_inputFile))
						{
							_inputFile = subDirFile + ".xml";
							if (!File.Exists(_inputFile))
							{
								string a = string.Format("The file doesn't exist: {0}", _inputFile);
								_inputFile = "";
							}
						}
					}
				}
				return _inputFile;
			}
		}
		public void SetInputFile(string file)
		{
			_inputFile = file;
		}
		public static void SetInputDirectory(DirectoryInfo input, string output)
		{
			_inputDirectory = input;
			_outputDirectory = output;
		}
		/// <summary>
		/// Restores the caller's console colour before writing the entry lines, which
		/// Utils.WriteConsoleLine colours separately.
		/// </summary>
		public void Print()
		{
			ConsoleColor stashedColor = Console.ForegroundColor;
			Console.ForegroundColor = ConsoleColor.Red;
			Console.Write("Errors in ");
			if (!string.IsNullOrEmpty(_id))
			{
				Console.ForegroundColor = ConsoleColor.Green;
				Console.Write("{0} ", _id);
			}
			Console.ForegroundColor = ConsoleColor.Yellow;
			Console.Write(this._baseFile);
			Console.ForegroundColor = ConsoleColor.DarkGray;
			Console.Write(" vs ");
			Console.ForegroundColor = ConsoleColor.Yellow;
			Console.Write(this._otherFile);
			Console.ForegroundColor = ConsoleColor.DarkGray;
			Console.Write(" originating in {0}\n", InputFile);
			Console.ForegroundColor = stashedColor;
			foreach (ErrorEntry errEntry in this._errorMessages)
			{
				Utils.Utils.WriteConsoleLine(ConsoleColor.DarkGray, string.Format("  {0}", errEntry.Print()));
			}
		}
		/// <summary>
		/// Plain sum of each entry's ranking, giving 0.0 when no errors were logged.
		/// </summary>
		public double ErrorRanking()
		{
			double ranking = 0.0;
			foreach (ErrorEntry errEntry in this._errorMessages)
			{
				ranking += errEntry.ErrorRanking();
			}
			return ranking;
		}
		/// <summary>
		/// Does nothing until an output directory is set. Base and other files go to errors\base
		/// and errors\other, and the input file goes directly into errors, overwriting copies with
		/// the same name.
		/// </summary>
		public void Collect()
		{
			if (string.IsNullOrEmpty(_outputDirectory) )
			{
				return;
			}
			string workDir = Path.Combine(_outputDirectory, "errors");
			string baseSubdir = Path.Combine(workDir, "base");
			string otherSubdir = Path.Combine(workDir, "other");

			Directory.CreateDirectory(baseSubdir);
			Directory.CreateDirectory(otherSubdir);
			if (File.Exists(_baseFile))
			{
				File.Copy(_baseFile, Path.Combine(baseSubdir, Path.GetFileName(_baseFile)), true);
			}
			else
			{
				LogError(string.Format("Baseline file does not exist: {0}", _baseFile));
			}
			if (File.Exists(_otherFile))
			{
				File.Copy(_otherFile, Path.Combine(otherSubdir, Path.GetFileName(_otherFile)), true);
			}
			else
			{
				LogError(string.Format("snapshot file does not exist: {0}", _otherFile));
			}
			if (File.Exists(InputFile))
			{
				File.Copy(InputFile, Path.Combine(workDir, Path.GetFileName(InputFile)), true);
			}
			else
			{
				LogError(string.Format("estimate file does not exist: {0}", InputFile));
			}
		}
		public void LogError(string message, double baseVal, double otherVal)
		{
			_errorMessages.Add(new ErrorEntry(message, baseVal, otherVal));
		}
		public void LogError(string message)
		{
			_errorMessages.Add(new ErrorEntry(message));
		}

		public int Count {get{ return _errorMessages.Count;}}

		/// <summary>
		/// Same layout as the console Print, without colours.
		/// </summary>
		public void Print(TextWriter logfile)
		{
			logfile.Write("Errors in ");
			if (!string.IsNullOrEmpty(_id))
			{
				logfile.Write(string.Format("{0} ", _id));
			}
			logfile.Write(this._baseFile);
			logfile.Write(" vs ");
			logfile.Write(this._otherFile);
			logfile.WriteLine(" originating in: {0}", InputFile);
			foreach (ErrorEntry errEntry in this._errorMessages)
			{
				logfile.WriteLine(string.Format("  {0}", errEntry.Print()));
			}
		}


	}
}
