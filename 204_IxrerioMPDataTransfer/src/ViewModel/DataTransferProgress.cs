/*
 * Serves as a process-wide progress sink for data transfer whose real work is the log file. Open
 * records the user and direction and starts the log with a banner. WriteLog appends text, opening
 * the log if needed. Close writes an end banner, disposes the tracker and drops the instance, so
 * the next use starts with cleared fields. Of the progress interface members, only Item and Value
 * hold state.
 */
using System.IO;
using System.Text;
using Ixrerio.Busi.DataTransfer;
using Core.Data;
using Core.Sys.Windows.MVVM;
using Core.Sys;
using Core.Sys.NoRes;
using Ixrerio.Data;

namespace Ixrerio.MP.DataTransfer.ViewModel
{
    public class DataTransferProgress : IDynamicProgress
    {
        private string _userId;
        private bool _isImport;

        /// <summary>
        /// Banner label for the current direction. A fresh instance reports export, because
        /// _isImport defaults to false.
        /// </summary>
        private string DefaultOperationText
        {
            get { return Instance._isImport ? Ixrerio.Data.Res.RS.IMPORT : Ixrerio.Data.Res.RS.EXPORT; }
        }

        #region logging stuff
        /// <summary>
        /// Shared tracker, which is null whenever no log is open.
        /// </summary>
        private static XfrTracker _logger;
        #endregion logging stuff

        #region Instance
        static DataTransferProgress _instance;
        public static DataTransferProgress Instance
        {
            // Created on demand. Close resets it to null, so the next access gets a new instance.
            get { return _instance ?? (_instance = new DataTransferProgress()); }
        }
        private DataTransferProgress()
        {
        }
        #endregion Instance

        public static void Open(bool isImport, string userId, string path)
        {
            Instance._userId = userId;
            Instance._isImport = isImport;
            // Runs after the fields are set, so the start banner includes the user and the
            // direction.
            OpenLog();
        }

        public static void Close()
        {
            // CloseLog reads Instance for the banner label, so it must run before _instance is
            // reset. Otherwise a fresh instance would be created and report export.
            Instance.Item = null;
            CloseLog();
            _instance = null;
        }

        #region IDynamicProgress

        public void Push(string action, int maximum, AllowCancelEnum allowCancel)
        {
        }

        public bool Pop()
        {
            return true;
        }
        public int CurrentIndex { get; }

        public bool Cancelled { get; }

        public string Item { get; set; }

        public int Value { get; set; }

        #endregion IDynamicProgress

        /// <summary>
        /// Writes nothing if a log is already open, so calling Open twice adds no second banner.
        /// The file is DataTransfer.log under Paths.DataCorePath.
        /// </summary>
        private static void OpenLog(string operationTxt = null)
        {
            if (_logger == null)
            {
                _logger = new XfrTracker();
                string strLogFile = Path.Combine(Paths.DataCorePath, "DataTransfer.log");
                _logger.OpenLog(strLogFile);

                var sb = new StringBuilder();
                sb.AppendFormat("========================================\r\n");
                sb.AppendFormat("Started {0}: {1} by {2}\r\n",
                    operationTxt ?? Instance.DefaultOperationText,
                    System.DateTime.Now,
                    Instance._userId);
                sb.AppendFormat("========================================\r\n");
                _logger.WriteLog(sb.ToString());
            }
        }
        protected internal static void CloseLog(string operationTxt = null)
        {

            if (_logger != null)
            {
                var sb = new StringBuilder();
                sb.AppendFormat("========================================\r\n");
                sb.AppendFormat("Ended {0}: {1}\r\n",
                    operationTxt ?? Instance.DefaultOperationText,
                    System.DateTime.Now);
                sb.AppendFormat("========================================\r\n");
                _logger.WriteLog(sb.ToString());
                _logger.Dispose();
                _logger = null;
            }
        }

        /// <summary>
        /// Opens the log lazily. If called before Open, the banner uses the defaults: export and a
        /// null user.
        /// </summary>
        public static void WriteLog([NotNull] string text)
        {
            if (_logger == null)
                OpenLog();

            _logger.WriteLog(text);

        }
    }
}
