/*
 * Writes log text to a file, to a screen callback, or both, as set by a list of LogOption entries
 * that each pair an output target with a mode. On each Log call, LogClass walks those options,
 * skips Debug ones and hands Release ones to the private Log overload. That overload remembers
 * which targets it has already written, so each target is used once per call. Open must run before
 * file output does anything: it needs an existing log directory and creates the file stream that
 * Close, Delete and Dispose later release. The screen callback is static, so one setting applies
 * to every instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Core.Sys;

namespace Core.Data
{
    public class LogOption
    {
        public enum ModeEnum
        {
            Debug, Release
        }
        public enum OutputEnum
        {
            File, Screen
        }

        private readonly ModeEnum _mode;
        public ModeEnum Mode { get { return _mode; } }
        private readonly OutputEnum _output;
        public OutputEnum Output { get { return _output; } }
        public LogOption(OutputEnum output, ModeEnum mode)
        {
            _output = output;
            _mode = mode;
        }
    }
    public class LogClass : IDisposable
    {
        public delegate void DisplayLogMessage(String message);
        /// <summary>
        /// Shared by all LogClass instances; when it is unset, Screen output shows nothing yet is
        /// still reported as successful.
        /// </summary>
        private static DisplayLogMessage _displayLogMessage;
        public static DisplayLogMessage DisplayLogMessageFunction
        {
            set { _displayLogMessage = value; }
        }

        private String _path;
        private String _filename;
        private FileStream _stream;
        /// <summary>
        /// Appended after every file entry, so each written entry ends as one CRLF-terminated UTF-8
        /// line.
        /// </summary>
        private readonly Byte[] _newline = Encoding.UTF8.GetBytes("\r\n");
        private readonly LogOption[] _options;
        public LogClass(LogOption[] options)
        {
            _options = options;
        }
        /// <summary>
        /// The finalizer passes false, so it does not close the stream; only Dispose or an explicit
        /// Close does.
        /// </summary>
        ~LogClass()
        {
            Dispose(false);
        }
        public void Dispose()
        {
            Dispose(true);
        }
        protected virtual void Dispose(Boolean disposing)
        {
            if (disposing)
                Close();
        }
        public Boolean IsOpen { get { return _stream != null; } }

        public Boolean Open(String logName)
        {
            // Throws rather than returning false when Paths.LogPath does not exist, so this method
            // either returns true or throws.
            _path = Paths.LogPath;
            if (!Directory.Exists(_path))
                ThrowCouldNotOpenLogFileInDir(_path, logName);
            // Old files for this log name are pruned with a seven-day span before the new file
            // name is chosen.
            InProcLogger.RemoveOldLogs(_path, logName, new TimeSpan(7, 0, 0, 0));
            _filename = InProcLogger.GetLogFileName(_path, logName);
            // FileMode.Create truncates a file that already exists under the generated name;
            // FileShare.ReadWrite lets other readers open the log while it is being written.
            _stream = new FileStream(_filename, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
            return true;
        }

        private static void ThrowCouldNotOpenLogFileInDir(String path, String filename)
        {
            StringBuilder exceptionMessage = new StringBuilder(64);
            exceptionMessage.Append(Res.RS.COULD_NOT_OPEN_LOG_FILE_IN_DIRECTORY_REASON(filename, path, Res.RS.DIRECTORY_DOESNT_EXIST));
            throw new Exception(exceptionMessage.ToString());

        }

        public Boolean Close()
        {
            if (_stream != null)
                _stream.Close();
            return true;
        }
        /// <summary>
        /// Closes first so the file is no longer held open when deletion is attempted; if Open
        /// never set a file name, nothing is deleted.
        /// </summary>
        internal void Delete()
        {
            Close();
            if (_filename != null)
                SysFile.SafeDeleteFile(_filename);
        }

        /// <summary>
        /// Returns the result of the last Release option processed, not a combination of them all.
        /// Example: options Release/File, Release/Screen, Release/File write the file once and show
        /// the text once, and the third option finds File already in the list and returns true.
        /// With no stream open, a File option returns false, but a later Screen option still makes
        /// the call return true.
        /// </summary>
        public Boolean Log(String text)
        {
            int count = _options.Length;
            // Shared across the loop so the private overload can skip targets already written
            // during this call.
            var outputTo = new List<LogOption.OutputEnum>();
            var ret = false;
            for (int index = 0; index < count; ++index)
            {
                LogOption.ModeEnum mode = _options[index].Mode;
                switch (mode)
                {
                // Debug options produce no output at all.
                case LogOption.ModeEnum.Debug:
                    break;
                case LogOption.ModeEnum.Release:
                    ret = Log(text, _options[index].Output, outputTo);
                    break;
                // Reached only with a ModeEnum value outside the declared members, such as a cast
                // integer.
                default:
                    ThrowUnknownLogOptionModeNumValue();
                    break;
                }

            }
            return ret;
        }

        private static void ThrowUnknownLogOptionModeNumValue()
        {
            throw new Exception(Res.RS.UNKNOWN_LOGOPTION_MODEENUM_VALUE);
        }

        /// <summary>
        /// Returns true at once, without writing, when this target was already written in the
        /// current call. A target is added to outputTo only after a successful write, so a failed
        /// File write does not stop a later File option from trying again.
        /// </summary>
        private Boolean Log(String text, LogOption.OutputEnum output, IList<LogOption.OutputEnum> outputTo)
        {
            int count = outputTo.Count;
            for (int index = 0; index < count; ++index)
            {
                if (outputTo[index] == output)
                    return true;
            }

            var ret = false;
            Byte[] data;
            switch (output)
            {
            case LogOption.OutputEnum.File:
                data = Encoding.UTF8.GetBytes(text);
                if (_stream != null)
                {
                    _stream.Write(data, 0, data.Length);
                    _stream.Write(_newline, 0, _newline.Length);
                    // Flushing after every entry pushes each line to the file before the method
                    // returns, at the cost of one flush per call.
                    _stream.Flush();
                    ret = true;
                }
                break;
            case LogOption.OutputEnum.Screen:
                if (_displayLogMessage != null)
                    _displayLogMessage(text); 
                ret = true;
                break;
            default:
                ThrowUnknownLogOptionOutputEnumValue();
                break;
            }

            if (ret) outputTo.Add(output);

            return ret;
        }

        private static void ThrowUnknownLogOptionOutputEnumValue()
        {
            throw new Exception(Res.RS.UNKNOWN_LOGOPTION_OUTPUTENUM_VALUE);
        }
    }
}
