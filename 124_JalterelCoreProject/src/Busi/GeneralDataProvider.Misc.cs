/*
 * Small environment helpers on GeneralDataProvider. They set the calling thread's UI culture,
 * build unique file names in the system temp folder, write whole text files, and send messages or
 * exceptions to the System.Diagnostics trace listeners.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;

namespace Jalterel.Core.Project.Busi
{
    public partial class GeneralDataProvider
    {
        #region miscellaneous
        public void SetCulltureToUiCulture(string uiCulture)
        {
            // Only CurrentUICulture changes, and only on the calling thread. CurrentCulture, which
            // number and date formatting use, stays as it was.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(uiCulture);
        }

        public string GetTempPath()
        {
            return Path.GetTempPath();
        }

        public string GetTempFilename(string prePend, string postPend)
        {
            // GUID format "N" gives 32 hex digits with no dashes, placed between prePend and
            // postPend.
            return Path.Combine(GetTempPath(), prePend + Guid.NewGuid().ToString("N") + postPend);
        }

        public void WriteToFile(string filename, string textToWrite)
        {
            File.WriteAllText(filename, textToWrite);
        }

        public void LogException(Exception exception)
        {
            Trace.WriteLine(exception.ToString());
        }

        public void WriteLog(string message)
        {
            Trace.WriteLine(message);
        }

        public void WriteLog(string message, params object[] parameters)
        {
            Trace.WriteLine(string.Format(message, parameters));
        }
        #endregion
    }
}
