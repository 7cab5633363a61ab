/*
 * Writes one log file per logger instance, saves exception reports as separate .err files, can
 * forward both to a LoupeLogger, and prunes old log files on close. The constructor fixes the file
 * name (base name plus a GUID) and the starting level. WriteLog passes each message through
 * Format, which drops it below the current level and otherwise adds a level label, indentation
 * and, when it changes, a user/time header. The file is opened on first write under a lock shared
 * by all instances and flushed after each line. Close, also run at process exit, closes the file
 * and deletes matching old logs unless ExternalCleanup is set.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Core.Sys;
namespace Core.Data
{
	internal sealed class InProcLogger : IDisposable
	{
		/// <summary>
		/// Static, so writes from every logger instance in the process go through the same lock,
		/// even when they target different files.
		/// </summary>
		private static readonly object _lockObj = new object();

		public bool AllowFormatting = true;

		/// <summary>
		/// Last header line written; Format leaves the header out when the new one is identical,
		/// meaning the same user and the same formatted time.
		/// </summary>
		private string _header;

		private readonly string _errPath;

		private int _level;

		private readonly int _constructedLogLevel;

		/// <summary>
		/// Log folder plus additionalFolder but without additionalPath; RemoveOldLogs starts here
		/// and recurses, so files under additionalPath are still pruned.
		/// </summary>
		private readonly string _path;

		private readonly string _logName;

		private readonly string _logExtension;

		private readonly string _fileName;

		private readonly TimeSpan _maxAge;

		/// <summary>
		/// Opened on first WriteLog and set back to null by Close and Dispose, so a later write
		/// reopens the file in append mode.
		/// </summary>
		private StreamWriter _sw;

		private static bool? _externalCleanup;

		public bool LogToLoupe { get; set; }

		public ILoupeLogger LoupeLogger { get; set; }

		private string BaseFilename
		{
			get
			{
				return this._logName + this._logExtension;
			}
		}
		public string Filename
		{
			get
			{
				return this._fileName;
			}
		}
		/// <summary>
		/// While true, RemoveOldLogs deletes nothing. The first read without an earlier set looks
		/// for an external.cleanup file in the app log folder and caches the answer; the setter
		/// overrides it.
		/// </summary>
		public static bool ExternalCleanup
		{
			get
			{
				bool? externalCleanup = InProcLogger._externalCleanup;
				if (!externalCleanup.HasValue)
				{
					InProcLogger._externalCleanup = new bool?(File.Exists(Path.Combine(DebugMode.AppLogPath, "external.cleanup")));
				}
				return InProcLogger._externalCleanup.Value;
			}
			set
			{
				InProcLogger._externalCleanup = new bool?(value);
			}
		}
		/// <summary>
		/// Example: logName "app" with additionalFolder "sub" and additionalPath "x" gives
		/// extension ".log" and the file AppLogPath\sub\x\app_&lt;32 hex digits&gt;.log. Nothing is
		/// created on disk until the first WriteLog.
		/// </summary>
		public InProcLogger(string logName, string additionalFolder, string additionalPath, TimeSpan maxAge)
		{
			this._logName = Path.GetFileNameWithoutExtension(logName);
			this._logExtension = Path.GetExtension(logName);
			bool noExtension = string.IsNullOrEmpty(this._logExtension);
			if (noExtension)
			{
				this._logExtension = ".log";
			}
			string appLogPath = DebugMode.AppLogPath;
			string defaultLogPath = InProcLogger.DefaultLogPath();
			// Error reports go under the system temp folder while the app log path is still the
			// default, and under the app log path once it differs.
			bool logPathChanged = appLogPath != defaultLogPath;
			string directoryName = Paths.SystemTempPath;
			if (logPathChanged)
			{
				directoryName = appLogPath;
			}
			this._errPath = Path.Combine(directoryName, "IXRERIO_QA");
			this._level = this._constructedLogLevel = DebugMode.AppLogLevel;
			this._path = DebugMode.AppLogPath;
			bool hasAdditionalFolder = !string.IsNullOrEmpty(additionalFolder);
			if (hasAdditionalFolder)
			{
				this._path = Path.Combine(this._path, additionalFolder);
			}
			string text = this._path;
			bool hasAdditionalPath = !string.IsNullOrEmpty(additionalPath);
			if (hasAdditionalPath)
			{
				text = Path.Combine(text, additionalPath);
			}
			this._fileName = InProcLogger.GetLogFileName(text, this.BaseFilename);
			this._maxAge = maxAge;
			// Closes the file and prunes old logs at process exit even if Close is never called;
			// the handler keeps this instance reachable until then.
			AppDomain.CurrentDomain.ProcessExit += delegate(object o, EventArgs e)
			{
				this.Close();
			};
		}
		public void Close()
		{
			bool flag = this._sw != null;
			if (flag)
			{
				try
				{
					this._sw.Close();
					this._sw = null;
					InProcLogger.RemoveOldLogs(this._path, this.BaseFilename, this._maxAge);
				}
				catch (Exception ex)
				{
					Exception ex2 = ex;
					Type type = ex2.GetType();
				}
			}
		}
		/// <summary>
		/// Returns the user-facing text (a generic message plus the exception), or null for two
		/// known messages, which skip every kind of report. The .err text also carries the time,
		/// the version and the inner exceptions. If formatting the exception throws, both texts
		/// fall back to its Message.
		/// </summary>
		public string LogException([CanBeNull] Exception e)
		{
			string text = "An unexpected error has occurred.";
			string str = "Unhandled exception";
			bool hasException = e != null;
			if (hasException)
			{
				string message = e.Message;
				try
				{
					text = string.Format("{0}\nError:  {1}", text, e);
					str = string.Format("{0}\n{1}\n\n{2}:\n{3}\n", new object[]
					{
						DateTime.Now,
						ApplicationData.Version,
						str,
						e
					});
				}
				catch
				{
					text = string.Format("{0}\nError:  {1}", text, message);
					str = string.Format("{0}\n{1}\n\n{2}:\n{3}\n", new object[]
					{
						DateTime.Now,
						ApplicationData.Version,
						str,
						message
					});
				}
				Exception innerException;
				// Stops at the first inner exception whose Message is null or whose formatting
				// throws.
				for (Exception exception = e.InnerException; exception != null && exception.Message != null; exception = innerException)
				{
					try
					{
						str = string.Format("{0}\n\nInner Exception: {1}", str, exception);
					}
					catch
					{
						break;
					}
					innerException = exception.InnerException;
				}
			}
			// The test runs on text, which includes the exception's string form, so a match
			// anywhere in the message or stack trace suppresses reporting.
			bool isIgnoredError = text.IndexOf("An unexpected internal failure occured in the FileSystem component") >= 0 || text.IndexOf("RemoveZipHandler") >= 0;
			string result;
			if (isIgnoredError)
			{
				result = null;
			}
			else
			{
				try
				{
					bool errDirMissing = !Directory.Exists(this._errPath);
					if (errDirMissing)
					{
						Directory.CreateDirectory(this._errPath);
					}
					string reportPath = Path.Combine(this._errPath, Guid.NewGuid().ToString());
					reportPath = Path.ChangeExtension(reportPath, ".err");
					File.WriteAllText(reportPath, str);
				}
				catch
				{
				}
				if (this.LogToLoupe)
				{
					this.LoupeLogger.WriteException(e);
				}
				// The agent is started only when qualityagent.exe is in the application base
				// directory, with ApplicationData.Application as its argument; start failures are
				// ignored.
				bool runQaAgent = QaAgent.IsEnabled || DebugMode.AllowQAAgentToRun;
				if (runQaAgent)
				{
					string qaAgentPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "qualityagent.exe");
					bool qaAgentExists = File.Exists(qaAgentPath);
					if (qaAgentExists)
					{
						try
						{
							ProcessStartInfo processStartInfo = new ProcessStartInfo(qaAgentPath, ApplicationData.Application.ToString());
							Process.Start(processStartInfo);
						}
						catch
						{
						}
					}
				}
				result = text;
			}
			return result;
		}
		internal static string GetLogFileName([NotNull] string path, [NotNull] string baseFilename)
		{
			string arg = Guid.NewGuid().ToString().Replace("-", "");
			return InProcLogger.IncrementFilenameIfNeeded(Path.Combine(path, string.Format("{0}_{1}{2}", Path.GetFileNameWithoutExtension(baseFilename), arg, Path.GetExtension(baseFilename))));
		}
		[NotNull]
		private static string IncrementFilenameIfNeeded([NotNull] string baseFilename)
		{
			bool flag = !File.Exists(baseFilename);
			string result;
			if (flag)
			{
				result = baseFilename;
			}
			else
			{
				string text = Path.GetExtension(baseFilename) ?? string.Empty;
				string arg = baseFilename.Substring(0, baseFilename.Length - text.Length);
				int num = 1;
				string path;
				do
				{
					path = string.Format("{0}_{1}{2}", arg, num, text);
					num++;
				}
				while (File.Exists(path));
				result = path;
			}
			return result;
		}
		internal static void RemoveOldLogs([NotNull] string path, [NotNull] string baseFilename, TimeSpan maxAge)
		{
			bool externalCleanup = InProcLogger.ExternalCleanup;
			if (!externalCleanup)
			{
				DateTime dateTime = DateTime.Now.Subtract(maxAge);
				string extension = Path.GetExtension(baseFilename);
				// A maxAge of 7 days deletes files last written more than 7 days ago. The pattern,
				// e.g. "app*.log", matches this name's files from every instance and any other
				// file with that prefix and extension. Failed deletes are skipped.
				foreach (string current in SysFile.EnumerateFiles(path, string.Format("{0}*{1}", Path.GetFileNameWithoutExtension(baseFilename), extension)))
				{
					FileInfo fileInfo = new FileInfo(current);
					bool isOld = fileInfo.LastWriteTime < dateTime;
					if (isOld)
					{
						try
						{
							File.Delete(fileInfo.FullName);
						}
						catch
						{
						}
					}
				}
				// Recurses into every subdirectory and then removes it if it is empty, whether or
				// not it ever held logs; the starting folder itself is not removed here.
				foreach (string current2 in SysFile.EnumerateDirectories(path))
				{
					InProcLogger.RemoveOldLogs(current2, baseFilename, maxAge);
					bool isEmptyDir = SysFile.EnumerateFiles(current2).Count<string>() == 0 && SysFile.EnumerateDirectories(current2).Count<string>() == 0;
					if (isEmptyDir)
					{
						try
						{
							Directory.Delete(current2);
						}
						catch
						{
						}
					}
				}
			}
		}
		/// <summary>
		/// Messages below the given level are dropped from now on.
		/// </summary>
		public void SetLogLevel(LogLevel level)
		{
			this._level = (int)level;
		}

		/// <summary>
		/// Goes back to the level the logger was created with (the application's log level).
		/// </summary>
		public void RevertLogLevelToConstructed()
		{
			this._level = this._constructedLogLevel;
		}
		/// <summary>
		/// Returns null below the threshold, which WriteLog reads as "skip the file". With a null
		/// prms, msg is used as is. Example: level L, user "bob", msg "done" gives the header "bob
		/// @ &lt;time&gt;" only if it changed, then an indented "L: done". A msg of "a\nb" puts
		/// "L:" on its own line with the indented lines below.
		/// </summary>
		private string Format(LogLevel level, string userID, string msg, params object[] prms)
		{
			object result;
			bool belowLevel = (int)level < this._level;
			if (belowLevel)
			{
				result = null;
			}
			else
			{
				string text = (prms == null) ? msg : string.Format(msg, prms);
				bool noFormatting = !this.AllowFormatting;
				if (noFormatting)
				{
					result = text;
				}
				else
				{
					string header = string.Format("{0} @ {1}\r\n", userID, DateTime.Now);
					bool sameHeader = header == this._header;
					if (sameHeader)
					{
						header = string.Empty;
					}
					else
					{
						this._header = header;
					}
					// Turns each bare LF into CRLF, then collapses the doubled CR that existing
					// CRLF pairs pick up, so every break ends as a single CRLF.
					text = text.Replace("\n", "\r\n").Replace("\r\r\n", "\r\n");
					bool isMultiLine = text.Contains("\r\n");
					if (isMultiLine)
					{
						text = string.Format("\r\n{0}", SysString.Indent(text, 1));
					}
					else
					{
						text = string.Format(" {0}", text);
					}
					text = string.Format("{0}:{1}", level, text);
					text = SysString.Indent(text, 1);
					result = string.Format("{0}{1}", header, text);
				}
			}
			return (string)result;
		}
		public static string DefaultLogPath()
		{
			return Paths.LogPath;
		}
		/// <summary>
		/// Acts only when the file exists. Close runs first to release the handle and also prunes
		/// old logs; the next WriteLog creates the file again.
		/// </summary>
		public void Clear()
		{
			bool flag = File.Exists(this._fileName);
			if (flag)
			{
				try
				{
					this.Close();
					File.Delete(this._fileName);
				}
				catch
				{
				}
			}
		}
		public void WriteLog(LogLevel level, string userid, string msg, params object[] prms)
		{
			string text = this.Format(level, userid, msg, prms);
			if (this.LogToLoupe)
			{
				// The Loupe logger gets every message, whatever the log file's level; the summary keeps 49 characters
				// plus "..." when the message is longer than 50.
				string summary = msg.Length > 50 ? msg.Substring(0, 49) + "..." : msg;
				this.LoupeLogger.WriteLog(level, text ?? msg, summary, 3);
			}
			bool hasText = text != null;
			if (hasText)
			{
				object lockObj = InProcLogger._lockObj;
				lock (lockObj)
				{
					bool noWriter = this._sw == null;
					// If the folder or file cannot be opened, this message is lost and the next
					// call tries again.
					if (noWriter)
					{
						try
						{
							SysFile.CreateDirectoryIfNotExist(Path.GetDirectoryName(this._fileName), false);
							this._sw = new StreamWriter(this._fileName, true);
						}
						catch
						{
							return;
						}
					}
					this._sw.WriteLine(text);
					this._sw.Flush();
				}
			}
		}
		/// <summary>
		/// Releases the file without pruning old logs, unlike Close; the process-exit hook stays
		/// attached and a later WriteLog reopens the file.
		/// </summary>
		public void Dispose()
		{
			bool flag = this._sw != null;
			if (flag)
			{
				this._sw.Dispose();
				this._sw = null;
			}
		}
	}
}
