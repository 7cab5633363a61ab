/*
 * Shows install progress by polling a growing log or data file on a timer and turning new lines
 * into status text, alongside a progress bar and clickable log links. Initialize sets the file,
 * mode and timeout and starts the timer. On each tick the whole file is reread, FileChanged
 * decides whether any lines lie past _lastLine, and UpdateFromFile then takes one of two paths.
 * For an MSI log it shows the latest meaningful status line; for a data file it feeds each new
 * line to UpdateFromLine. Data-file lines build a table of step names and report completion
 * through DataFileFinishedFunction, which also fires when no new lines arrive within the timeout.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace xiwrapper
{
  internal partial class ProgressControl : UserControl
  {
    #region Delegates
    internal delegate void DataFileFinishedHandler(bool result, string text, string logFile);
    internal delegate void Log(string message);
    #endregion ~ Delegates

    #region Variables

    /// <summary>
    /// The first line seen in the file, used to tell that the same file is still being read.
    /// </summary>
    private string _firstLine;
    private int _lastLine;
    /// <summary>
    /// Double.MaxValue disables the inactivity timeout.
    /// </summary>
    private double _timeoutMinutes = Double.MaxValue;
    private string _file;
    /// <summary>
    /// True for an MSI log, which yields status text only; false for a pipe-separated data file.
    /// </summary>
    private bool _msiLog;
    /// <summary>
    /// Set by a Set Log File line and passed on with the finish or timeout report.
    /// </summary>
    private string _lastLogFile;
    /// <summary>
    /// Maps a key of step ids, each followed by '|', to that step's display text, with nested step
    /// names joined by ": ".
    /// </summary>
    private readonly Dictionary<string, string> _steps = new Dictionary<string, string>();
    /// <summary>
    /// Reset by Initialize and whenever new lines arrive; TestForTimeout measures from this time.
    /// </summary>
    private DateTime _lastActivity;
    #endregion ~ Variables

    #region Public Methods
    internal ProgressControl()
    {
      InitializeComponent();
    }
    #endregion ~ Public Methods

    #region Properties
    internal DataFileFinishedHandler DataFileFinishedFunction { get; set; }

    /// <summary>
    /// Static, so one logging target serves every ProgressControl.
    /// </summary>
    internal static InstallWrapper.LogHandler LogFunction { get; set; }
    #endregion ~ Properties

    #region Public Methods
    internal void Initialize(string file, bool msiLog, string step, string status, string note)
    {
      Initialize(file, Double.MaxValue, msiLog, step, status, note);
    }
    /// <summary>
    /// Resets all read state, so the control can be reused for another file. With a null file the
    /// timer stays stopped and only the labels change.
    /// </summary>
    internal void Initialize(string file, double timeoutMinutes, bool msiLog, 
      string step, string status, string note)
    {
      InstallWrapper.SetControlColors(this);
      _timer.Stop();
      _file = file;
      _timeoutMinutes = timeoutMinutes;
      _msiLog = msiLog;
      _firstLine = null;
      _lastLine = 0;
      _lastLogFile = null;
      _steps.Clear();
      _labelStep.Text = step;
      _labelStatus.Text = status;
      if (string.IsNullOrEmpty(note))
      {
        _labelNote.Hide();
      }
      else
      {
        _labelNote.Show();
        _labelNote.Text = note;
      }
      if (_file != null)
      {
        _timer.Start();
      }
      _lastActivity = DateTime.Now;
    }

    private static void OnLog(string text)
    {
      if (LogFunction != null)
      {
        LogFunction(text);
      }
    }

    internal void ShowProgress(bool show)
    {
      if (show)
      {
        _progressBar.Show();
      }
      else
      {
        _progressBar.Hide();
      }
    }

    internal void InitializeProgress(int max)
    {
      _progressBar.Minimum = 0;
      _progressBar.Value = 0;
      _progressBar.Maximum = max;
    }

    /// <summary>
    /// Stops at Maximum, so extra calls leave the bar full.
    /// </summary>
    internal void IncrementProgress()
    {
      if (_progressBar.Value < _progressBar.Maximum)
      {
        _progressBar.Increment(1);
      }
    }
    #endregion ~ Public Methods

    #region Private Methods
    /// <summary>
    /// Adds a link, labelled with text, that opens file when clicked. It is placed 4 pixels below
    /// the lowest control already in the panel, and the panel scrolls as the list grows.
    /// </summary>
    internal void AddLog(string text, string file)
    {
      LinkLabel linkLabel = new LinkLabel();
      linkLabel.LinkClicked += link_LinkClicked;
      linkLabel.Tag = file;
      linkLabel.AutoSize = true;
      linkLabel.Text = text;
      int top = 0;
      foreach (Control control in _panelLogs.Controls)
      {
        if (control.Bottom > top)
        {
          top = control.Bottom;
        }
      }
      linkLabel.Location = new Point(0, top + 4);
      _panelLogs.Controls.Add(linkLabel);
    }

    private string[] ReadAllLines(out string reason)
    {
      reason = null;
      try
      {
        if (_msiLog)
        {
          // FileShare.Write lets the installer keep writing the log while it is read. Splitting on
          // both CR and LF with RemoveEmptyEntries drops the empty lines.
          using (FileStream stream = File.Open(_file,
            FileMode.Open, FileAccess.Read, FileShare.Write))
          using (StreamReader reader = new StreamReader(stream))
          {
            string fileText = reader.ReadToEnd();
            return fileText.Split(
              new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
          }
        }
        return File.ReadAllLines(_file);
      }
      catch (Exception ex)
      {
        Program.LogException(ex);
        reason = ex.Message;
      }
      // Any failure yields an empty array, which FileChanged reports as zero lines.
      return new string[0];
    }

    /// <summary>
    /// Accepts a line only when it contains ": " and the text after it ends with a period. Example:
    /// "Info 1: Copying files." gives "Copying files", while a line without a final period is
    /// rejected.
    /// </summary>
    private static bool IsMeaningfulMsiLogLine(string line, out string formatted)
    {
      int index = line.IndexOf(": ");
      if (index < 0)
      {
        // Not a status line
        formatted = null;
        return false;
      }
      formatted = line.Substring(index + 1).Trim();
      if (!formatted.EndsWith("."))
      {
        return false;
      }
      formatted = formatted.TrimEnd(new char[] { '.' });
      return true;
    }

    /// <summary>
    /// True only when the file reads as non-empty, still starts with the recorded first line, and
    /// its last index is beyond _lastLine; each failing case is logged through OnLog. newLastLine
    /// is the index of the last line, so 6 lines give 5.
    /// </summary>
    private bool FileChanged(out string[] lines, out int newLastLine)
    {
      newLastLine = 0;
      string reason;
      lines = ReadAllLines(out reason);
      if (lines.Length == 0)
      {
        string logText = string.Format(
          "[{0}] {1}: 0 lines", DateTime.Now, _file);
        if (!string.IsNullOrEmpty(reason))
        {
          logText += string.Format(".  Reason '{0}'", reason);
        }
        OnLog(logText);
        return false;
      }

      // If a new log file is being written to, this.file points to a 
      // leftover file with entries that have already been written.
      // This section makes sure we aren't already past the end
      // of the file.
      if (_firstLine == null)
      {
        _firstLine = lines[0];
      }
      else if (lines[0] != _firstLine)
      {
        OnLog(string.Format("[{0}] {1}: First line {2} != {3}",
          DateTime.Now, _file, lines[0], _firstLine));
        return false;
      }
      newLastLine = (lines.Length - 1);
      if (newLastLine <= _lastLine)
      {
        OnLog(string.Format("[{0}] {1}: Last line {2} <= {3}", DateTime.Now, _file,
          newLastLine, _lastLine));
        return false;
      }
      return true;
    }

    private void UpdateFromFile()
    {
      try
      {
        int newLastLine;
        string[] lines;
        if (!FileChanged(out lines, out newLastLine))
        {
          // The timeout is checked only on ticks that bring nothing new.
          TestForTimeout();
          return;
        }
        _lastActivity = DateTime.Now;
        if (_msiLog)
        {
          string formatted = null;
          // Walks back from the newest line to the first unread one and shows only the latest
          // meaningful status. If none is found, formatted ends up null, so the
          // label keeps its old text.
          for (int i = newLastLine; i > _lastLine; i--)
          {
            if (IsMeaningfulMsiLogLine(lines[i], out formatted))
            {
              break;
            }
            formatted = null;
          }
          if (!string.IsNullOrEmpty(formatted))
          {
            _labelStatus.Text = string.Format("{0}  {1}",
              XiWrapper.Res.RC.GetStr("THIS_MAY_TAKE_A_COUPLE_OF_MINUTES"),
              formatted);
            _labelStatus.Update();
          }
          // All new lines count as read, even when none of them was meaningful.
          _lastLine = newLastLine;
        }
        else
        {
          // In a data file every new line is processed in order, and _lastLine advances before each
          // one is handled, so a line that throws is not retried and the next tick resumes after it.
          for (int i = _lastLine + 1; i <= newLastLine; i++)
          {
            _lastLine = i;
            UpdateFromLine(lines[i]);
          }
        }
      }
      catch
      {
        // Errors are swallowed so that the timer keeps polling; the loop note above explains how
        // _lastLine moves past a failing line.
        return;
      }
    }

    /// <summary>
    /// Example: with a timeout of 5 and last activity 5.5 minutes ago, failure is reported with
    /// "5.5" in the NO_ACTIVITY text. _lastActivity is not reset here, so later quiet ticks report
    /// again.
    /// </summary>
    private void TestForTimeout()
    {
      if (_timeoutMinutes == Double.MaxValue)
      {
        return;
      }
      TimeSpan timeSpan = DateTime.Now.Subtract(_lastActivity);
      if (timeSpan.TotalMinutes > _timeoutMinutes)
      {
        OnDataFileFinished(false, string.Format(XiWrapper.Res.RC.GetStr("NO_ACTIVITY"),
          string.Format("{0:0.0}", timeSpan.TotalMinutes)), _lastLogFile);
      }
    }

    /// <summary>
    /// Parses one pipe-separated data line. Leading "Update Step|id" pairs build a key that selects
    /// an existing step, and the next field is the command. Example: "Add Step|A|Copying" stores
    /// key "A|" as "Copying". Then "Update Step|A|Add Step|B|Files" stores "A|B|" as "Copying:
    /// Files", and "Update Step|A|Update Step|B|Set Item|x.dll" shows "Copying: Files: x.dll".
    /// </summary>
    private void UpdateFromLine(string line)
    {
      string[] dataArr = line.Split(new char[] { '|' });
      if (dataArr.Length < 1)
      {
        return;
      }

      int iIndex = 0;
      string stepsKey = string.Empty;
      // A line that ends inside this prefix is ignored.
      while (dataArr[iIndex] == "Update Step")
      {
        iIndex++;
        if (iIndex >= dataArr.Length)
        {
          return;
        }
        stepsKey += string.Format("{0}|", dataArr[iIndex]);
        iIndex++;
        if (iIndex >= dataArr.Length)
        {
          return;
        }
      }

      string stepText;
      // An unknown key yields empty text rather than an error.
      if (!_steps.TryGetValue(stepsKey, out stepText))
      {
        stepText = string.Empty;
      }

      switch (dataArr[iIndex])
      {
        case "Add Step":
          {
            if (dataArr.Length < iIndex + 3)
            {
              return;
            }
            stepsKey += string.Format("{0}|", dataArr[iIndex + 1]);
            if (stepText.Length > 0)
            {
              stepText = string.Concat(stepText, ": ");
            }
            // Dictionary.Add throws on a repeated key; the exception ends this update in
            // UpdateFromFile's catch.
            _steps.Add(stepsKey, stepText + dataArr[(iIndex + 2)]);
            return;
          }

        case "Set State":
          {
            if (dataArr.Length < iIndex + 2)
            {
              return;
            }
            // Only the In Progress state changes the label; every other state is ignored.
            if (dataArr[iIndex + 1] == "In Progress")
            {
              _labelStatus.Text = stepText;
              _labelStatus.Update();
            }
            return;
          }
        case "Set Item":
          {
            if (dataArr.Length < iIndex + 2)
            {
              return;
            }
            if (stepText.Length > 0)
            {
              stepText += ": ";
            }
            _labelStatus.Text = stepText + dataArr[(iIndex + 1)];
            _labelStatus.Update();
            return;
          }
        case "Set Log File":
          {
            if (dataArr.Length < iIndex + 2)
            {
              return;
            }
            _lastLogFile = dataArr[(iIndex + 1)];
            return;
          }
        case "Finished":
          {
            if (dataArr.Length < iIndex + 3)
            {
              return;
            }
            // Success requires the exact text Succeeded; anything else counts as failure.
            OnDataFileFinished(dataArr[iIndex + 1] == "Succeeded", dataArr[iIndex + 2], _lastLogFile);
            _labelStatus.Text = string.Empty;
            _labelStatus.Update();
            return;
          }

      }
    }

    private void OnDataFileFinished(bool result, string text, string logFile)
    {
      if (DataFileFinishedFunction != null)
      {
        DataFileFinishedFunction(result, text, logFile);
      }
    }

    private void _timer_Tick(object sender, EventArgs e)
    {
      // Stopping first makes the next 500 ms interval count from the end of this update, and
      // finally restarts polling even after an exception.
      _timer.Stop();
      try
      {
        if (_file != null)
        {
          UpdateFromFile();
        }
      }
      finally
      {
        _timer.Start();
      }
    }

    /// <summary>
    /// Opens the file stored in the link's Tag in Notepad, quoting the path so spaces survive. A
    /// missing file or a failed start is shown in a message box.
    /// </summary>
    private static void link_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      LinkLabel link = sender as LinkLabel;
      if (link == null)
      {
        return;
      }
      string file = link.Tag as string;
      if (!File.Exists(file))
      {
        MessageBox.Show(string.Format(XiWrapper.Res.RC.GetStr("FILE_NOT_FOUND"), file));
        return;
      }
      try
      {
        Process process = new Process();
        process.StartInfo = new ProcessStartInfo
        {
          FileName = "notepad.exe",
          Arguments = "\"" + file + "\""
        };
        process.Start();
      }
      catch (Exception ex)
      {
        Program.LogException(ex);
        MessageBox.Show(ex.Message);
      }
    }
    #endregion ~ Private Methods
  }
}
