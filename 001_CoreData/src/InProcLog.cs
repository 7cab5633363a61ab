/*
 * Wraps at most one InProcLogger at a time. Open replaces any current logger with a new one that
 * writes messages without formatting, WriteLog forwards each message with the OS user, and Close
 * releases the logger.
 */
namespace Core.Data
{
    using System;

    public class InProcLog
    {
        InProcLogger _logger;

        ~InProcLog()
        {
            // Passing false means the finalizer never calls Close, so the wrapped logger is closed
            // here only through Close or a later Open.
            Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {
            if(disposing)
                Close();
        }

        public void Open(string filename, string additionalFolder, string additionalPath, TimeSpan maxAge)
        {
            if(_logger != null)
                Close();
            _logger = new InProcLogger(filename, additionalFolder, additionalPath, maxAge){AllowFormatting = false};
        }
        public void WriteLog(LogLevel level, string msg)
        {
            // Messages written before Open or after Close are dropped. Passing null parameters
            // keeps the message from being treated as a format string.
            if(_logger != null)
                _logger.WriteLog(level, ApplicationData.OSUser, msg, null);
        }

        public void Close()
        {
            if(_logger == null)
                return;
            _logger.Close();
            _logger = null;
        }
    }
}
