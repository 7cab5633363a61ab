/*
 * Writes a progress log file for a reader to follow, one line of pipe-separated fields per call,
 * each naming an action such as adding a step, setting an item, progress or state, or finishing.
 * Create starts the file afresh with a Session line stamped with the current time, later calls
 * append to it, and Delete removes it. Step-level records are prefixed with an Update Step entry
 * for every step in their path, so each line carries the full path it applies to. SetState also
 * records the step path currently in progress in CurrentPath.
 */
using Core.Sys;
using System;
using System.IO;
using System.Reflection;
using System.Text;

namespace Core.Data
{
    public class DynamicProgressData
    {
        private const string SESSION = "Session";
        private const string ACTION_ADD_STEP = "Add Step";
        private const string ACTION_UPDATE_STEP = "Update Step";
        private const string ACTION_SET_LOCATION = "Set Location";
        private const string ACTION_SET_SIZE = "Set Size";
        private const string ACTION_SET_TITLE = "Set Title";
        private const string ACTION_SET_INFO = "Set Info";
        private const string ACTION_SET_PROGRESS = "Set Progress";
        private const string ACTION_SET_ITEM = "Set Item";
        private const string ACTION_SET_STATE = "Set State";
        private const string ACTION_SET_LOG_FILE = "Set Log File";
        private const string ACTION_FINISHED = "Finished";

        private const string STATE_IN_PROGRESS = "In Progress";
        private const string STATE_SUCEEDED = "Succeeded";
        private const string STATE_FAILED = "Failed";

        private const string SEPARATOR = "|";

        private readonly String Filename;

        public DynamicProgressData(String filename)
        {
            String dir = null;

            // try to obtain an fendanex approved data directory
            try
            {
                dir = Paths.GetLocalDataPath();
            }
            catch { };

            // if we didn't get back an appropriate data directory.
            if (String.IsNullOrEmpty(dir))
            {
                // make sure that we can at least put it in the current directory
                dir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            }

            // The given name is joined to the chosen folder. Under Path.Combine rules, an absolute
            // filename replaces the folder.
            this.Filename = Path.Combine(dir, filename);
        }

        public virtual DynamicProgressPath CurrentPath { get; set; }

        private void AddLine(String line)
        {
            if (String.IsNullOrEmpty(Filename))
                return;

            // On IOException, such as a sharing conflict, the write is retried until a minute has
            // passed, with each attempt following the last at once. Any other exception type
            // propagates to the caller.
            DateTime giveUpTime = DateTime.Now.AddMinutes(1);
            bool retry = true;

            while (retry && DateTime.Now.CompareTo(giveUpTime) <= 0)
            {
                retry = false;
                try
                {
                    File.AppendAllText(Filename, line + "\r\n");
                }
                catch (IOException)
                {
                    retry = true;
                }
            }
        }

        private static String FormatLine(params String[] p)
        {
            return String.Join(SEPARATOR, p);
        }

        /// <summary>
        /// Builds the path prefix. For steps A then B it yields "Update Step|A|Update Step|B|", and
        /// the caller appends its record after it, giving for example "Update Step|A|Update
        /// Step|B|Set Item|text". A null path gives no prefix.
        /// </summary>
        private static string UpdateStep(DynamicProgressPath path)
        {
            if (path == null)
                return String.Empty;            

            StringBuilder line = new StringBuilder();
            foreach (DynamicProgressStep step in path)
            {
                line.AppendFormat("{0}{1}{2}{3}", ACTION_UPDATE_STEP, SEPARATOR, step.Name, SEPARATOR);
            }
            return line.ToString();
        }

        public void Create()
        {
            try
            {
                // WriteAllText overwrites any earlier file, so Create must come before the
                // appending calls, or their lines are lost.
                File.WriteAllText(Filename, FormatLine(SESSION, SysFormat.DateTimeSortable(DateTime.Now)) + "\r\n");
            }
            catch
            {
                // ignore error. Could be a security issue
            }
        }

        public void Delete()
        {
            try
            {
                File.Delete(Filename);
            }
            catch
            {
                // ignore error. Could be a security issue
            }
        }
        #region Window Layout

        /// <summary>
        /// Writes two records. For 10, 20, 300, 200 they are "Set Location|10,20" and "Set
        /// Size|300,200".
        /// </summary>
        public void SetSizeAndPosition(Int32 left, Int32 top, Int32 width, Int32 height)
        {
            AddLine(FormatLine(ACTION_SET_LOCATION, left + "," + top));
            AddLine(FormatLine(ACTION_SET_SIZE, width + "," + height));
        }

        public void SetTitle(String title)
        {
            AddLine(FormatLine(ACTION_SET_TITLE, title));
        }

        public void SetInfo(String info)
        {
            AddLine(FormatLine(ACTION_SET_INFO, info));
        }

        #endregion

        #region Nodes

        public void AddStep(DynamicProgressPath parent, String step, String displayText)
        {
            // The parent's path prefix comes first, then the new step's name and display text.
            AddLine(UpdateStep(parent) + FormatLine(ACTION_ADD_STEP, step, displayText));
        }

        public virtual void SetItem(DynamicProgressPath path, String item)
        {
            AddLine(UpdateStep(path) + FormatLine(ACTION_SET_ITEM, item));
        }

        public void SetProgress(DynamicProgressPath path, Int32 percent)
        {
            AddLine(UpdateStep(path) + FormatLine(ACTION_SET_PROGRESS, percent.ToString()));
        }

        public void SetState(DynamicProgressPath path, DynamicProgressStateEnum state)
        {
            AddLine(UpdateStep(path) + FormatLine(ACTION_SET_STATE, StateToText(state)));
            // InProgress makes this path the CurrentPath that progress levels pushed later pick
            // up. Failed also appends a failed Finished record, so a failed step marks the run
            // finished as failed. Succeeded writes only the state record.
            switch (state)
            {
                case DynamicProgressStateEnum.InProgress:
                    CurrentPath = path;
                    break;

                case DynamicProgressStateEnum.Failed:
                    SetFinished(false, GetFinishedDisplayText(false));
                    break;
            }
        }

        public void SetState(DynamicProgressPath path, DynamicProgressStateEnum state, String logFilename)
        {
            // The log file record is written before the state, so it comes ahead of the Failed and
            // Finished lines. It is skipped for other states and for a null name.
            if (state == DynamicProgressStateEnum.Failed && logFilename != null)
                SetLogFile(path, logFilename);
            SetState(path, state);
        }

        public void SetLogFile(DynamicProgressPath path, String filename)
        {
            AddLine(UpdateStep(path) + FormatLine(ACTION_SET_LOG_FILE, filename, Res.RS.VIEW_LOG));
        }

        public virtual void SetFinished(Boolean succeeded, String displayText)
        {
            // Finished records carry no path prefix.
            AddLine(FormatLine(ACTION_FINISHED, succeeded ? STATE_SUCEEDED : STATE_FAILED, displayText));
        }

        public void SetFinished(Boolean succeeded)
        {
            SetFinished(succeeded, GetFinishedDisplayText(succeeded));
        }

        private static String GetFinishedDisplayText(Boolean succeeded)
        {
            String status = Res.RS.DYNAMIC_PROGRESS_STATUS;
            String desc = succeeded ? Res.RS.DYNAMIC_PROGRESS_STATUS_SUCCEEDED : Res.RS.DYNAMIC_PROGRESS_STATUS_FAILED;
            // Combines the localized status label with the succeeded or failed text through
            // SysString.ColonConCat.
            return SysString.ColonConCat(status, desc);
        }

        /// <summary>
        /// An unlisted state gives an empty field.
        /// </summary>
        private static String StateToText(DynamicProgressStateEnum state)
        {
            switch (state)
            {
                case DynamicProgressStateEnum.Failed:
                    return STATE_FAILED;
                case DynamicProgressStateEnum.InProgress:
                    return STATE_IN_PROGRESS;
                case DynamicProgressStateEnum.Succeeded:
                    return STATE_SUCEEDED;
                default:
                    return String.Empty;
            }
        }

        #endregion
    }
}
