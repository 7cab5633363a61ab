/*
 * Replays a recorded UI script from an XML document against the workspace controller and checks
 * the result against the snapshot stored in that same document. Playback either runs synchronously
 * on the UI thread or, in interactive mode, is started from a separate STA thread that marshals it
 * onto the dispatcher and paces each step with a timer-signalled ManualResetEvent. Both paths wrap
 * playback in PlaybackOn/PlaybackOff, read the stored baseline before Play and capture the current
 * state after it, so DisplayResults can compare them and show Passed or Failed. After a run, the
 * captured snapshot can replace the stored one in the script file.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Sketch.Busi;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Sys;
using Sketch.UI.Logic;

namespace Sketch.UI
{
	public partial class ScriptPlaybackDlg : Window
	{
		/// <summary>
		/// Used only by interactive playback: each Elapsed event sets _resetEvent, which releases
		/// one waiting playback step.
		/// </summary>
		private System.Timers.Timer _timer = new System.Timers.Timer();
        /// <summary>
        /// Stays null when the document has no XACTDOC/record element, and both play handlers then
        /// return without doing anything.
        /// </summary>
        private UIRecorder<WorkspaceController> _uiPlayer;
        private IWorkspaceController _wc;
        private Workspace _workspace;
        private SketchXMLDocument _xdoc;
        private string _fileName;
        private SnapShot _endSnapShot;
        private SnapShot _startSnapShot;
        private Thread _playbackThread;
        private ElapsedEventHandler _playbackTick;
        /// <summary>
        /// Created anew for each interactive run and shared between the timer thread, the playback
        /// thread and the UI thread.
        /// </summary>
        private ManualResetEvent _resetEvent;

        /// <summary>
        /// Fills the detail fields from the document's XACTDOC/Details nodes and builds the player
        /// from the XACTDOC/record element; the command count shown is the number of child nodes of
        /// that element.
        /// </summary>
        public ScriptPlaybackDlg(ISketchXMLDocument doc, string fileName, IWorkspaceController wc, Workspace ws)
		{
			this.InitializeComponent();
			filePathTxt.Text = fileName;
			_fileName = fileName;
			dateSavedTxt.Text = System.IO.File.GetLastWriteTime(fileName).ToString();
			_xdoc = doc as SketchXMLDocument;
            var authorNode = doc.SelectSingleNode("XACTDOC/Details/Username");
            if (authorNode != null)
            {
                this.authorTxt.Text = authorNode.Value;
            }
            var jiraNode = doc.SelectSingleNode("XACTDOC/Details/Jira");
            if (jiraNode != null)
            {
                this.jiraTxt.Text = jiraNode.Value;
            }
            SketchXMLElement recordElement = doc.SelectSingleNode("XACTDOC/record") as SketchXMLElement;
			if (recordElement != null)
			{
                var validationDisplayInfos = wc.Doc.GetAllValidationErrorDisplayInfos();
                // The player is built from the controller's host, state variables, current
                // validation error display infos and document preferences before the recorded
                // commands are loaded into it.
                _uiPlayer = new UIRecorder<WorkspaceController>(wc.IHost, wc.StateVars, validationDisplayInfos, wc.DocPrefs);
                _uiPlayer.FromXml(recordElement.InnerNode);
				commandCountTxt.Text = recordElement.ChildNodes.Length.ToString();
			}
			_wc = wc;
			_wc.ReadOnly = false;
			_workspace = ws;
		}

		/// <summary>
		/// Clears the previous run's outcome so a new run starts with an empty result area.
		/// </summary>
		private void ResetResultsUI()
		{
			errorsPanel.IsExpanded = false;
			resultsTextbox.Clear();
			resultTextBlock.Text = "";
		}

		/// <summary>
		/// Runs the whole script on the UI thread, so the window does not repaint until playback
		/// and the comparison finish.
		/// </summary>
		private void PlayFast_Click(object sender, RoutedEventArgs e)
		{
            ResetResultsUI();
			if (_uiPlayer == null)
			{
				return;
			}
			_workspace.PlaybackOn();
            this.PopulateStartSnapShot();
			_uiPlayer.Play(_wc);
			this.PopulateEndSnapShot();
			_workspace.PlaybackOff();
			this.DisplayResults();
		}

		private void PlayInteractive_Click(object sender, RoutedEventArgs eargs)
		{
			ResetResultsUI();
			if (_uiPlayer == null)
			{
				return;
			}
			// Starts unsignalled, so the playback thread blocks until the timer's first tick.
			_resetEvent = new ManualResetEvent(false);
			_timer.Stop();
			_timer.Interval = 1;
			// The timer raises Elapsed on a pool thread, so this handler can set the event while
			// the UI thread is blocked waiting on it.
			_playbackTick = (s, e) => _resetEvent.Set();
			_timer.Elapsed += _playbackTick;
			_playbackThread = new Thread(RunCommands);
			_playbackThread.Name = "Playback Thread";
            // Set before Start, because the apartment state cannot be changed once the thread is
            // running.
            _playbackThread.SetApartmentState(ApartmentState.STA);
			_playbackThread.Start();
			_timer.Start();
		}

		/// <summary>
		/// Waits for the first tick, then runs Play inside Dispatcher.Invoke with a step callback
		/// that blocks until the next tick and then resets the event, so each recorded step waits
		/// for one timer interval.
		/// </summary>
		void RunCommands()
		{
			_resetEvent.WaitOne();
			_workspace.PlaybackOn();
			Dispatcher.Invoke(() =>
			{
			    this.PopulateStartSnapShot();
				_uiPlayer.Play(_wc, () =>
				{
					_resetEvent.WaitOne();
					_resetEvent.Reset();
				});
                this.PopulateEndSnapShot();
                this.Dispatcher.Invoke(this.DisplayResults);
            });
			// Runs on the playback thread once the dispatcher call has returned, so playback mode
			// ends only after the results are shown.
			_workspace.PlaybackOff();
			_timer.Stop();
		}

		/// <summary>
		/// Does nothing unless both snapshots exist; on failure the comparison messages go into the
		/// expanded errors panel, on success that panel is collapsed.
		/// </summary>
		private void DisplayResults()
		{
			if (_endSnapShot == null || _startSnapShot == null)
			{
				return;
			}
			bool compareResults;
			string compareMessages;
			bool numbersWithinTolerance;
			bool otherThreesholdExceeded;
			compareResults = _endSnapShot.Compare(_startSnapShot, out compareMessages, out numbersWithinTolerance, out otherThreesholdExceeded);
			if (compareResults)
			{
				resultTextBlock.Foreground = Brushes.LimeGreen;
				resultTextBlock.Text = "Passed";
                errorsPanel.IsExpanded = false;
            }
			else
			{
				resultTextBlock.Foreground = Brushes.Red;
				resultTextBlock.Text = "Failed";
				resultsTextbox.Text = compareMessages;
				errorsPanel.IsExpanded = true;
			}
		}

		/// <summary>
		/// Parses a fresh copy of the script XML and reads the XACTDOC/SnapShot element as the
		/// expected baseline; the script must contain that element.
		/// </summary>
		private void PopulateStartSnapShot()
		{
			System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
			doc.LoadXml(_xdoc.OuterXml);
			System.Xml.XmlNode snap = doc.SelectSingleNode("/XACTDOC/SnapShot");
			_startSnapShot = SnapShot.ReadXml(snap.OuterXml);
		}

        /// <summary>
        /// Refreshes the surfaces before capturing, so the snapshot reflects the document after the
        /// last played command; it also enables rebaselining.
        /// </summary>
        private void PopulateEndSnapShot()
		{
			WrapDocument wrappedDoc = _wc.WrapDoc;
            wrappedDoc.UpdateSurfaces();
			_endSnapShot = new SnapShot();
			wrappedDoc.TestingSnapShot(_endSnapShot);
            rebaselineButton.IsEnabled = true;
		}

        /// <summary>
        /// Acts only when an interactive run is still in progress: the thread is aborted and joined
        /// before the timer handler is detached.
        /// </summary>
        private void UIScriptRecorderWindow_Closing(object sender, CancelEventArgs e)
        {
            if (_playbackThread == null || !_playbackThread.IsAlive)
            {
                return;
            }
            _playbackThread.Abort();
            _playbackThread.Join();
            _playbackThread = null;
            _timer.Elapsed -= _playbackTick;
            _timer = null;
            _resetEvent = null;
        }

		private void Close_Click(object sender, RoutedEventArgs e)
		{
			this.Close();
		}

		private void SaveErrors_Click(object sender, RoutedEventArgs e)
		{
			var f = new System.Windows.Forms.SaveFileDialog();
			// For a script saved as "login.xml" the suggested name is "login_Errors.txt".
			f.FileName = System.IO.Path.GetFileNameWithoutExtension(_fileName) + "_Errors.txt";
			var r = f.ShowDialog();
			f.Dispose();
			if (r == System.Windows.Forms.DialogResult.OK)
			{
				try
				{
					System.IO.File.WriteAllText(f.FileName, resultsTextbox.Text);
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message, "Save Failed");
				}
			}
		}

		/// <summary>
		/// Rebaselining needs a captured end snapshot, and it asks for confirmation because it
		/// overwrites the script file.
		/// </summary>
		private void Rebaseline_Click(object sender, RoutedEventArgs e)
		{
            if (_endSnapShot == null)
            {
                MessageBox.Show("Cannot rebaseline until the script has been run.", "Error");
                return;
            }
		    if (
		        MessageBox.Show("Are you sure you want to rebaseline? Your existing script will replaced.", "Confirm Rebaseline", MessageBoxButton.YesNo,
		            MessageBoxImage.Question) == MessageBoxResult.Yes)
		    {
		        Rebaseline(_endSnapShot);
		    }
		}

		/// <summary>
		/// Works on a parsed copy of the script, imports the new snapshot element into it (nodes
		/// cannot move between documents directly), swaps it in for the old XACTDOC/SnapShot
		/// element, saves over the script file and closes on success.
		/// </summary>
		private void Rebaseline(SnapShot newSnapShot)
		{
		    try
		    {
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                doc.LoadXml(_xdoc.OuterXml);
                System.Xml.XmlNode oldSnapShot = doc.SelectSingleNode("/XACTDOC/SnapShot");
                System.Xml.XmlElement newE = newSnapShot.ToXml().DocumentElement;
                System.Xml.XmlNode newSnapShotNode = doc.ImportNode(newE, true);
                oldSnapShot.ParentNode.ReplaceChild(newSnapShotNode, oldSnapShot);
                doc.Save(_fileName);
                this.Close();
            }
		    catch (Exception ex)
		    {
		        MessageBox.Show(ex.Message, "Rebaseline Failed");
                // The user is told and the dialog stays open.
		    }
        }
	}
}
