using System;
using System.IO;
using System.Text;
using System.Diagnostics;

namespace CustomActionPrereq
{
	class Program
	{
		// The name of the CustomActions executible used by other installers
		private const string CUSTOM_ACTIONS_EXE = "Fendanex.CustomActions.exe";
		
		// The name of this application
		private const string APP_NAME = "CustomActionPrereq";
		
		// The name of the log file
		private const string LOG_FILENAME = "Ixrerio_Install.log";

		#region Properties

			// TempPath = "%Temp%\" (full path to this application's temp folder)
			private static string TempPath
			{
				get { return Path.GetTempPath(); }
			}
		
			// AppPath = full path to the application's exe folder
			private static string AppPath
			{
				get
				{
					// Get the full name of the current executible
					string assemblyName = new Uri(typeof(Program).Assembly.CodeBase).LocalPath;

					// Get the path
					return new FileInfo(assemblyName).DirectoryName;
				}
			}
		
			// Get the log filename
			private static string LogFilename
			{
				get
				{
					// Exception logs go in the TEMP folder
					return Path.Combine(TempPath, LOG_FILENAME);
				}
			}

		#endregion Properties
		
		#region Logging

			// Formats a datetime for the log
			private static string FormattedDateTime(DateTime dt)
			{
				// Example: 5 March 2024 at 09:07:03 formats as 2024-03-05 09:07:03.
				return string.Format("{0:D4}-{1:D2}-{2:D2} {3:D2}:{4:D2}:{5:D2}", dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second);
			}

			// Appends a BEGIN message to the log file
			private static void BeginLog()
			{
				// Append the message (this creates the file if it doesn't exist);
				Log(string.Format("{0}: Begin", APP_NAME));
			}

			// Appends a message to the log file
			private static void Log(string text)
			{
				// Append the message (this creates the file if it doesn't exist);
				File.AppendAllText(LogFilename, string.Format("{0}: {1}\r\n", FormattedDateTime(DateTime.Now), text));
			}

			// Appends a END message to the log file
			private static void EndLog(int exitCode, string reason)
			{
				// Set the text for end
				string text = string.Format("{0}: End (exit code = {1})", APP_NAME, exitCode);
				if (!string.IsNullOrEmpty(reason)) { text += ": " + reason; }

				// Append the message (this creates the file if it doesn't exist);
				Log(text);
			}

		#endregion Logging

		#region Main

			// Main entry point
			private static void Main()
			{
				// Assume success
				int exitCode = 0;
				string reason = null;

				// The outer catch covers failures in logging itself (BeginLog or EndLog), so an
				// exit code is still returned when the log file cannot be written.
				try
				{
					// Inform the user that we are running
					Console.WriteLine("Running install prerequisite, please wait...");
	
					// Log the beginning of the application
					BeginLog();

					try
					{
						// Perform all prerequisite steps
						if (!Run(out exitCode, out reason))
						{
							// If exit code not specified, say something happened
							if (exitCode == 0) { exitCode = -1; }
						}
					}
					catch (Exception exc)
					{
						// Record the exception as the exit code
						reason = exc.Message;
						// An exit code already set by Run is kept; -1 is used only when none was
						// recorded.
						if (exitCode == 0) { exitCode = -1; }
					}
					finally
					{
						// Log the ending of the application
						EndLog(exitCode, reason);
					}
				}
				catch
				{
					// Try to communicate an exit code back if something went really wrong
					if (exitCode == 0) { exitCode = -1; }
				}

				// Exit
				Environment.ExitCode = exitCode;
			}

			// Performs all steps for the prerequisite
			private static bool Run(out int exitCode, out string reason)
			{
				// Gather the parameter list
				string parameter;
				string arguments;
				if (!GatherParameters(out parameter, out arguments, out reason))
				{
					// Try to communicate an exit code back if something went really wrong
					exitCode = -1;
					// Failures before the launch always report -1, with the cause in reason.
					return false;
				}

				// Get the sourcepath
				string dvdPath;
				string sourcePath;
				if (!GetSourcePath(out dvdPath, out sourcePath, out reason))
				{
					// Try to communicate an exit code back if something went really wrong
					exitCode = -1;
					return false;
				}

				// Create temporary path
				string tempPath;
				if (!GetTempPath(out tempPath, out reason))
				{
					// Try to communicate an exit code back if something went really wrong
					exitCode = -1;
					return false;
				}

				// The temp folder is deleted in the finally only after the launched process has
				// exited, since WaitForExit blocks until then.
				try
				{
					// Copy source binary files to temporary path
					if (!CopyFiles(sourcePath, tempPath, out reason))
					{
						// Try to communicate an exit code back if something went really wrong
						exitCode = -1;
						return false;
					}

					// Launch the custom actions
					if (!LaunchApp(parameter, arguments, dvdPath, tempPath, out exitCode, out reason))
					{
						// Try to communicate an exit code back if something went really wrong
						return false;
					}
				}
				finally
				{
					// Remove the temporary path
					Directory.Delete(tempPath, true);
				}

				return true;
			}

			// Gathers all the parameters on the command line into a single string
			private static bool GatherParameters(out string parameter, out string arguments, out string reason)
			{
				// Initialize
				parameter = string.Empty;
				arguments = string.Empty;
				string list = string.Empty;

				// Loop through the message list
				string[] strs = Environment.GetCommandLineArgs();
				// Index 0 is the executable path, so it goes only into the logged list.
				for (int i = 0; i < strs.Length; ++i)
				{
					// The parameter should be the first argument
					if (i == 1) { parameter = strs[i]; }

					// Surround all the other parameters in quotes (to avoid space problems) and add them to the list
					else if (i > 1) { arguments += QuoteArgument(strs[i]) + " "; }

                    // Make a list of all the parameters for logging purposes
                    list += string.Format("'{0}' ", strs[i]);
                }

				// Log the command line parameters
				Log(string.Format ("Command Line: {0}", list)); 
				
				// Verify the parameter wasn't ignored
				if (parameter.Length == 0)
				{
					// We require a parameter for this operation
					reason = "Error: No parameter specified.";
					return false;
				}
				
				// Success
				reason = null;
				return true;
			}

			// Surrounds an argument in quotes, escaping embedded quotes and trailing backslashes
			private static string QuoteArgument(string value)
			{
				var sb = new StringBuilder("\"");
				int backslashes = 0;
				foreach (char ch in value)
				{
					if (ch == '\\') { backslashes++; continue; }
					// A quote needs every preceding backslash doubled plus one more to escape it;
					// backslashes before any other character stay literal. Example: a\"b becomes
					// a\\\"b.
					sb.Append('\\', ch == '"' ? backslashes * 2 + 1 : backslashes);
					backslashes = 0;
					sb.Append(ch);
				}
				// Trailing backslashes are doubled so the closing quote is not escaped. Example:
				// C:\dir\ becomes "C:\dir\\".
				sb.Append('\\', backslashes * 2).Append('"');
				return sb.ToString();
			}

			// Formats the datetime as a sortable type
			private static string DateTimeSortable(DateTime dt)
			{
				// Example: the same moment formats as 20240305090703, which sorts in time order as
				// text.
				return string.Format("{0:D4}{1:D2}{2:D2}{3:D2}{4:D2}{5:D2}", dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second);
			}

			// Gets the temporary path where we will copy the Prerequisite Application and it's DLL's
			private static bool GetTempPath(out string path, out string reason)
			{
				// Build the temp folder name from the global %TEMP% folder + the name of the app + date/time to make it unique
				path = Path.Combine(TempPath, string.Format("Ixrerio_Prereq_{0}", DateTimeSortable(DateTime.Now)));
				
				// Log the path
				Log (string.Format("Temp Path: '{0}'", path));

				// Create temporary folder
				try
				{
					// Delete the directory if it exists
					if (Directory.Exists(path)) { Directory.Delete(path, true); }

					// Create the directory
					Directory.CreateDirectory(path);
				}
				catch (Exception exc)
				{
					// If there was an error, record it and return that we failed
					reason = exc.Message;
					return false;
				}

				// Success
				reason = null;
				return true;
			}

			// Gets the path where the source files can be found in the installation DVD
			private static bool GetSourcePath(out string dvdPath, out string sourcePath, out string reason)
			{
				// Move up 2 folders from the application's exe folder to reach the DVD folder
				var dirInfo = new DirectoryInfo(AppPath);
				// Each step up happens only when a parent exists, so near a drive root the path
				// stops at the root instead of failing.
				if (dirInfo.Parent != null) { dirInfo = dirInfo.Parent; }
				if (dirInfo.Parent != null) { dirInfo = dirInfo.Parent; }

				// Log and return the DVD path
				dvdPath = dirInfo.FullName;
				Log(string.Format ("DVD Path: '{0}'", dvdPath));
			
				// Verify the folder exists
				string path = Path.Combine(dvdPath, "Program Files");
				sourcePath = Path.Combine(path, "Fendanex");
				if (!Directory.Exists(sourcePath))
				{
					// Fail
					reason = string.Format("Directory not found '{0}'", sourcePath);
					return false;
				}

				// Get the list of directories under the Fendanex folder
				string folderName = null;
				// Only the first subfolder not named Common (case-insensitive) is used; the order
				// of GetDirectories decides which one is picked when there are several.
				var directoryInfoList = (new DirectoryInfo(sourcePath)).GetDirectories();
				foreach (var directoryInfo in directoryInfoList)
				{
					// If it's not the common folder, then that's the one we are looking for...except there should only be one
					if (string.Compare(directoryInfo.Name, "Common", true) != 0)
					{
						// Record the folder and break
						folderName = directoryInfo.Name;
						break;
					}
				}
				if (string.IsNullOrEmpty(folderName))
				{
					// Fail
					reason = string.Format("Could not find product folder in '{0}'", dirInfo.FullName);
					return false;
				}
			
				// Verify the folder exists
				sourcePath = Path.Combine(sourcePath, folderName);
				path = Path.Combine(sourcePath, "Core");
				// The Core subfolder is used when present; otherwise the product folder itself is
				// the source.
				if (Directory.Exists(path)) { sourcePath = path; }
					
				// Log
				Log (string.Format ("Source Path: '{0}'", sourcePath));

				// Success
				reason = null;
				return true;
			}

		#endregion Main

		#region Copy

			// Copies files from the source to the temp path
			private static bool CopyFiles(string sourcePath, string targetPath, out string reason)
			{
				// Loop through the simple files that should exist here
				foreach (string sourceName in new string[] {CUSTOM_ACTIONS_EXE, "Fendanex.CustomActions.prm", "Core.Data.Res.dll", "Core.Sys.dll"})
				{
					// Get the source file and confirm it exists
					string sourceFile = Path.Combine(sourcePath, sourceName);
					if (!File.Exists(sourceFile))
					{
						// Fail
						reason = string.Format ("Source File not found '{0}'", sourceFile);
						return false;
					}

					// Copy the file and add it to the list
					if (!CopyFile (sourceFile, sourcePath, targetPath, out reason)) { return false; }
				}

				// Loop through the DLL's that will be in locality folders
				foreach (string searchPattern in new string[] {"Core.Data.Res.resources.dll", "Core.Sys.resources.dll"})
				{
					// Get the source files
					string[] sourceFileList = Directory.GetFiles(sourcePath, searchPattern, SearchOption.AllDirectories);
					foreach (string sourceFile in sourceFileList)
					{
						// Copy the file and add it to the list
						if (!CopyFile (sourceFile, sourcePath, targetPath, out reason)) { return false; }
					}
				}

				// Success
				reason = null;
				return true;
			}

			// Copies a single file
			private static bool CopyFile(string sourceFile, string sourcePath, string targetPath, out string reason)
			{
				// Get the target file
				string targetFile = Path.Combine(targetPath, sourceFile.Substring(sourcePath.Length).Trim(new char[]{'\\', Path.DirectorySeparatorChar})); 

				try
				{
					// Ensure that the target path exists
					string directory = Path.GetDirectoryName(targetFile);
					if (!Directory.Exists(directory)) { Directory.CreateDirectory(directory); }

					// Copy the file
					File.Copy(sourceFile, targetFile, true);
				}
				catch (Exception exc)
				{
					// Setup the exit code, set the reason, and return that we failed
					reason = exc.Message;
					// A failed copy still counts as success when the target file exists
					// afterwards; reason then keeps the exception message even though true is
					// returned.
					return File.Exists(targetFile); // Sometimes there are timing problems copying files; so if the exception occurs but the file exists anyway, it's OK!
				}

				// Success
				reason = null;
				return true;
			}

		#endregion Copy

		#region Invoke

			// Launches the specified application
			private static bool LaunchApp(string parameter, string arguments, string dvdPath, string tempPath, out int exitCode, out string reason)
			{
				// Create the custom actions run process information
				var psi = new ProcessStartInfo();
				psi.FileName = Path.Combine(tempPath, CUSTOM_ACTIONS_EXE);
				// The DVD path is stripped of quotes and a trailing backslash before being quoted;
				// a trailing backslash inside the quotes would escape the closing quote.
				psi.Arguments = string.Format("{0} \"{1}\" {2}", QuoteArgument(parameter), dvdPath.Trim(new char[]{'"'}).TrimEnd(new char[]{'\\'}), arguments);
				// UseShellExecute must be false for CreateNoWindow to take effect.
				psi.UseShellExecute = false;
				psi.CreateNoWindow = true;

				// Log
				Log(string.Format("Launching: {0} {1}", psi.FileName, psi.Arguments));

				// Launch the custom actions process & wait for it to exit
				Process process = Process.Start(psi);
				// Blocks with no timeout; the custom actions exit code becomes this program's exit
				// code.
				process.WaitForExit();
			
				// Return the exit code
				exitCode = process.ExitCode;
				reason = null;
				return true;
			}

		#endregion Invoke
	}
}
