/*
 * Runs a batch regression of roof import: each XML roof file is imported into the sketch document,
 * and the RITestResult it yields is timed and stored per file in a RoofImportResultsDoc. The
 * results are then saved as XML plus two CSV files. A run starts with SetupNewTestAndRun, which
 * stores the workspace, document and timestamp in static fields and shows a progress form; the
 * dialog path or the headless entry points then reuse that state. The static _cancel flag marks
 * both idle and cancelled: it is cleared while a run is active and set again by closing the form.
 * FindVars and its helpers parse name = value text into report values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Forms;
using Core.UI;
using Sketch.UI;
using System.IO;
using Sketch.MP.Settings;
using Sketch.Sys;
using System.Diagnostics;
using System.Net.Mime;
using Sketch.Busi;
using Sketch.Busi.RoofImport;

namespace Sketch.UI
{
    public class RoofImportTests : IDisposable 
    {
        /// <summary>
        /// Called after each file that has a results entry; returning cancel true stops the
        /// remaining files and subdirectories.
        /// </summary>
        public delegate void FileProcessedHandler(string fileName, out bool cancel);
        /// <summary>
        /// True means no run is active or the run was cancelled; SetupNewTestAndRun does nothing
        /// while it is false.
        /// </summary>
        public static bool _cancel = true;
        /// <summary>
        /// Replaced at the start of each run with the results file path followed by ERRLOG.
        /// </summary>
        public static string LogFile = @"C:\ERRLOG";
        static IWin32Window _owner;
        static Workspace _workspace;
        static WrapDocument _wrapdoc;
        public static Form _outputForm;
        static Label _lbl;
        public static int _count = 0;
        /// <summary>
        /// Number of files reported to the progress label since the last setup.
        /// </summary>
        public static int _testCount = 0;
        public string _resultsFileName;
        /// <summary>
        /// Run timestamp used for the headless results file name and the CSV timestamp column; null
        /// until SetupNewTestAndRun runs.
        /// </summary>
        public static string NowDate;

        /// <summary>
        /// Must run before any test so the workspace, document and timestamp are set. With uiMode
        /// false it only prepares state and shows the form, leaving _cancel false. A headless call
        /// can then follow, and further setups are refused until the progress form is closed.
        /// </summary>
        public static void SetupNewTestAndRun(IWin32Window owner, Workspace work, WrapDocument wrap, bool uiMode = true)
        {
            if (_cancel == false)
            {
                // already running. don't allow re-entry. 
                return;
            }

            // Removing the listeners, including the default one, keeps Debug.Assert failures from
            // raising dialogs during the batch.
            System.Diagnostics.Debug.Listeners.Clear();
            _owner = owner;
            _workspace = work;
            _wrapdoc = wrap;
            _cancel = false;
            _testCount = 0; 
            _outputForm = new System.Windows.Forms.Form();
            _lbl = new System.Windows.Forms.Label();
            _outputForm.SuspendLayout();
            // 
            // outputLabel
            // 
            _lbl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            _lbl.Location = new System.Drawing.Point(12, 9);
            _lbl.Name = "_lbl";
            _lbl.Size = new System.Drawing.Size(265, 179);
            _lbl.TabIndex = 1;
            _lbl.Text = "label1";
            // 
            // TestOutputForm
            // 
            _outputForm.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            _outputForm.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            _outputForm.ClientSize = new System.Drawing.Size(298, 211);
            _outputForm.Controls.Add(_lbl);
            _outputForm.Name = "TestOutputForm";
            _outputForm.Text = "TestOutputForm";
            _outputForm.ResumeLayout(false);
            // Closing the window is the way to cancel: the handler sets _cancel, which the next
            // per-file callback reports.
            _outputForm.Closed += new EventHandler(_outputForm_Closed);
            _outputForm.Show(_owner);

            // Four-digit year, month and day, a double underscore, then 24-hour time, all joined
            // by underscores, so names sort by time and contain no characters that are invalid in
            // file names.
            NowDate = DateTime.Now.ToString("yyyy_MM_dd__HH_mm_ss");

            if (uiMode)
                RoofRegressionTest();

        }

        /// <summary>
        /// Clears both fields so later code that checks _outputForm or _lbl skips the progress
        /// display, and unsubscribes so the discarded form is no longer referenced by a handler.
        /// </summary>
        static void _outputForm_Closed(object sender, EventArgs e)
        {
            _cancel = true;
            _outputForm.Closed -= new EventHandler(_outputForm_Closed);
            _lbl = null;
            _outputForm = null;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Disposes the form, if still open, only when called through Dispose(); the label is
        /// disposed on either path. After the form has closed, both static fields are already null
        /// and nothing is done.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_outputForm != null)
                    _outputForm.Dispose();
            }
            if (_lbl != null)
            {
                _lbl.Dispose();
            }
        }



        /// <summary>
        /// Interactive path: asks for an input directory, then for a results XML name that need not
        /// exist yet, and runs every file directly in that directory.
        /// </summary>
        static void RoofRegressionTest()
        {
            string inDir;
            string outDir;
            // Cancelling either dialog returns with _cancel still false, so another setup is
            // refused until the progress form is closed.
            if (GetInAndOutDirs(out inDir, out outDir, true) == false)
                return;// cancel

            OpenFileDialog dlg = new OpenFileDialog();
            dlg.CheckFileExists = false;
            dlg.ValidateNames = true;
            dlg.InitialDirectory = inDir;
            dlg.AddExtension = true;
            dlg.DefaultExt = "xml";
            dlg.Filter = "XML files (*.xml)|*.xml";
            if (dlg.ShowDialog(_owner) != DialogResult.OK)
                return;
            _cancel = false; 
            // Only the top level of the directory is read; subdirectories are not visited on this
            // path.
            RunTestRoofImport(dlg.FileName, inDir);
            // Marks the run finished so a new setup is accepted.
            _cancel = true; 
        }

        /// <summary>
        /// Opens all xml files in the directory and processes them
        /// then writes the results to a new dir under the input (.. /Results/date.xml)
        /// </summary>
        /// <param name="inDir"></param>
        /// <returns>The run output, including any error text</returns>
        public static string RunHeadlessRoofImport(string inDir)
        {
            DirectoryInfo di = new DirectoryInfo(inDir);
            FileInfo[] fileInfo = di.GetFiles();

            // The Results folder is created inside the input directory; it is never scanned,
            // because only top-level files were listed above.
            if (Directory.Exists(inDir + "\\Results") == false)
                Directory.CreateDirectory(inDir + "\\Results");

            // Naming the results after NowDate lets several runs in one directory produce separate
            // files; without a prior setup NowDate is null and the name is just .xml.
            string fileName = inDir + "\\Results\\" + NowDate + ".xml";

            return RunHeadlessRoofImport(fileInfo, fileName); 
        }

        /// <summary>
        /// processes the given files and writes the results to outFile. 
        /// </summary>
        /// <param name="inFiles"></param>
        /// <param name="outFile"></param>
        /// <returns></returns>
        public static string RunHeadlessRoofImport(FileInfo[] inFiles, string outFile)
        {
            return RunTestRoofImport(outFile, inFiles);
        }

        static string RunTestRoofImport(string fileName, string inDir)
        {
            DirectoryInfo di = new DirectoryInfo(inDir);
            FileInfo[] f = di.GetFiles();

            return RunTestRoofImport(fileName, f);
        }

        /// <summary>
        /// Shared by both paths. An existing results file is loaded first, so this run's results
        /// are appended to the entries of earlier runs, matched by file path. Each result is tagged
        /// with a new run GUID. Errors are appended to the returned text rather than thrown.
        /// </summary>
        static string RunTestRoofImport(string fileName, FileInfo[] files)
        {
            // For example, a results path of run.xml gives the log run.xmlERRLOG next to it.
            LogFile = fileName + "ERRLOG";
            string ret = "\n running file list \n";
            try
            {
                RoofImportResultsDoc results = new RoofImportResultsDoc();
                if (File.Exists(fileName))
                {
                    results.Load(fileName, false);
                }
                
                Guid id = Guid.NewGuid();
                // onlyProcessExisting is false, so files not yet in the results get new entries.
                TestRoofImport(_workspace, _wrapdoc, files, results, id, false, FileProcessed);
                // Tests the form but writes the label; both are nulled together when the form
                // closes.
                if (_outputForm != null)
                    _lbl.Text += "\nDone";

                // generate the csv's
                fileName = GetUniqueName(fileName, true);
                // Just before this, GetUniqueName moved the output to a new name if the results
                // file exists, which it does whenever it was loaded above: run.xml becomes
                // run.xml_0, or run.xml_1 if that exists too. Only the XML name is checked; the
                // CSV names are built from it.
                try
                {
                    StringBuilder output = new StringBuilder();
                    // Full CSV with a header line; the second file below holds the same rows
                    // without it.
                    results.ToCSV(output); 
                    File.WriteAllText(fileName + ".csv", output.ToString());
                    
                    output.Clear();
                    results.ToCSVNoHead(output);
                    File.WriteAllText(fileName + "DATABASEIMPORT.csv", output.ToString());
                }
                catch (Exception e) { ret += "Error saving csv. \n" + e.ToString() + "\n"; }

                // write the output xml document
                results.Save(fileName, false);
            }
            catch (Exception e)
            {
                // Failures outside CSV writing, including the XML save, end the run here; the text
                // is shown on the label if the form is still open.
                ret += e.ToString() + "\n";
                if (_lbl != null)
                    _lbl.Text += ret;
            }
            return ret;

        }

        /// <summary>
        /// Copies the global flag into cancel, so a form close made while a file was processing
        /// stops the loop. With the form open it updates the count and path and calls DoEvents,
        /// which repaints the label and lets a pending close be handled. Without the form it
        /// neither counts nor pumps messages.
        /// </summary>
        static void FileProcessed(string fileName, out bool cancel)
        {
            cancel = _cancel;
            if (_outputForm != null)
            {
                ++_testCount;
                _lbl.Text = _testCount.ToString() + "\n" + fileName;
                _outputForm.Invalidate();
                System.Windows.Forms.Application.DoEvents(); 
            }
        }

        /// <summary>
        /// Reuses one folder dialog for both prompts and returns false if either is cancelled. With
        /// inputOnly true, outDir stays null.
        /// </summary>
        static bool GetInAndOutDirs(out string inDir, out string outDir, bool inputOnly)
        {
            inDir = null;
            outDir = null;
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            dlg.ShowNewFolderButton = true;
            dlg.Description = "Choose input directory";
            if (dlg.ShowDialog(_owner) != DialogResult.OK)
                return false;
            inDir = dlg.SelectedPath;
            if (inputOnly == false)
            {
                dlg.Description = "Choose output directory";
                if (dlg.ShowDialog(_owner) != DialogResult.OK)
                    return false;
                outDir = dlg.SelectedPath;
            }
            return true;
        }

        /// <summary>
        /// Requires an existing input file, then asks for an output name. Returns false if either
        /// dialog is cancelled; each output stays null unless its own dialog was confirmed.
        /// </summary>
        static bool GetInAndOutFile(out string inputFile, out string ouputFile)
        {
            inputFile = null;
            ouputFile = null;
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.CheckFileExists = true;
            dlg.ValidateNames = true;
            dlg.DefaultExt = "xml";
            dlg.Filter = "XML files (*.xml)|*.xml";
            dlg.Multiselect = false;
            dlg.Title = "Inpute File";
            if (dlg.ShowDialog(_owner) != DialogResult.OK)
                return false;
            inputFile = dlg.FileName;
            SaveFileDialog sdlg = new SaveFileDialog();
            sdlg.Title = "Output File";
            sdlg.DefaultExt = "xml";
            sdlg.Filter = "XML files (*.xml)|*.xml";
            if (sdlg.ShowDialog(_owner) != DialogResult.OK)
                return false;
            ouputFile = sdlg.FileName;
            return true;
        }

        /// <summary>
        /// Appends _0, _1 and so on to the original name until nothing with that name exists,
        /// checking files or directories according to the flag. A name that is already free is
        /// returned unchanged.
        /// </summary>
        static string GetUniqueName(string name, bool file)
        {
            // uniquify the name
            string baseName = name;
            int count = 0;
            while (file ? File.Exists(name) : Directory.Exists(name))
                name = baseName + "_" + (count++).ToString(); 
            return name; 
        }

        /// <summary>
        /// iterates the files. Any non-xml file is ignored. 
        /// results is the resulting data. 
        /// results may already contain entires from previous runs. 
        /// runID identifies this run and is stored with each result.
        /// onlyProcessExisting will only compare files that already exist in the list. 
        /// it will NOT add new ones (like when comparing different versions)
        /// </summary>
        public static void TestRoofImport(Workspace sketchWksp, WrapDocument sketchDoc, FileInfo[] files, RoofImportResultsDoc results,
            Guid runID, bool onlyProcessExisting, 
            FileProcessedHandler fileProcessed)
        {
            // No file list means no work and no callback.
            if (files == null)
                return;
            RoofImportResultsFileDoc fileResults = null;
            foreach (FileInfo fileInfo in files)
            {
                // Only files with an .xml extension (compared ignoring case) and without XACTDOC
                // in their names (a case-sensitive check) are processed.
                if (fileInfo.Extension.Equals(".xml", StringComparison.CurrentCultureIgnoreCase) &&
                    !fileInfo.Name.Contains("XACTDOC"))
                {
                    string path = fileInfo.FullName;

                    // Entries are keyed by full path, so the same file found again in a later run
                    // reuses its entry.
                    fileResults = results.Files.FindFile(path);
                    // When onlyProcessExisting is true, files without an entry are skipped
                    // entirely, including the callback.
                    if (fileResults == null && onlyProcessExisting == false)
                    {
                        fileResults = new RoofImportResultsFileDoc();
                        fileResults.FileName = path;
                        results.Files.Add(fileResults);
                    }
                    if (fileResults != null)
                    {
                        string version;

                        RITestResult fileResult = ProcessRoofFile(sketchWksp, sketchDoc, path, out version);
                        // A null result, from an unreadable file, a failed import or no
                        // RITestResult output, adds nothing but still triggers the callback below.
                        if (fileResult != null)
                        {
                            // Version is per file and is overwritten by each run.
                            fileResults.Version = version;
                            // Each stored result carries its run time and the run GUID, which tell
                            // apart results from different runs in the same entry.
                            fileResult.DateTimeRan = DateTime.Now;
                            fileResult.RunID = runID.ToString();

                            // firstand foremost. 
                            // don't keep all the roofs. it makes the files HUGE 
                            fileResult.Roofs.Clear();

                            // save the results.
                            fileResults.FileResults.Add(fileResult);
                        }
                        if (fileProcessed != null)
                        {
                            bool cancel;
                            fileProcessed(path, out cancel);
                            // The callback's answer replaces the global flag. This loop and the
                            // directory recursion both stop on it.
                            _cancel = cancel;
                            if (cancel)
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Depth-first walk: the files of this directory first, then each subdirectory recursively.
        /// _cancel is checked before each subdirectory, and the files overload sets it from the
        /// callback. An exception is logged and ends only this directory's call, so the parent
        /// continues with its next subdirectory.
        /// </summary>
        public static void TestRoofImport(Workspace sketchWksp, WrapDocument sketchDoc, string directory, RoofImportResultsDoc results,
            Guid runID, bool onlyProcessExisting, FileProcessedHandler fileProcessed)
        {
            try
            {
                _count = 0;
                DirectoryInfo di = new DirectoryInfo(directory);
                FileInfo[] fileInfo = di.GetFiles();

                TestRoofImport(sketchWksp, sketchDoc, fileInfo, results, runID, 
                    onlyProcessExisting, fileProcessed);

                // recurse. 
                DirectoryInfo[] dirList = di.GetDirectories();
                if (dirList != null)
                {
                    foreach (DirectoryInfo subInfo in dirList)
                    {
                        if (_cancel)
                            break;
                        TestRoofImport(sketchWksp, sketchDoc, subInfo.FullName, results, runID, onlyProcessExisting,
                            fileProcessed);
                    }
                }
            }
            catch (Exception e)
            {
                LogFileAppend(e.ToString());
            }
        }

        /// <summary>
        /// Returns the import's test result, or null. The file name is logged before anything else,
        /// so if a failure follows the log shows which file was being processed.
        /// </summary>
        static RITestResult ProcessRoofFile(Workspace sketchWksp, WrapDocument sketchDoc, string fileName, out string version)
        {
            version = null;
            try
            {
                LogFileAppend(fileName);
                Core.Sys.ScaledXML.Document doc = new Core.Sys.ScaledXML.Document();
                // An unreadable file returns null with version still null.
                if (doc.ReadFromFile(fileName))
                {
                    Core.Sys.ScaledXML.Element ele = Core.Sys.XactDoc.FindXMLChildElement(doc.HeadElement, "VERSION");
                    // Stays Not Found when there is no VERSION child or its targetVersion
                    // attribute is empty.
                    version = "Not Found"; 
                    if (ele != null)
                    {
                        string targetVer = ele.GetStringAttribute(Core.Sys.XMLTagStrings.GetTag("targetVersion"));
                        if (String.IsNullOrEmpty(targetVer) == false)
                            version = targetVer;
                    }

                    // Times only the import call; the milliseconds are stored as ElapsedTime.
                    Stopwatch stopWatch = new Stopwatch();
                    stopWatch.Reset();
                    stopWatch.Start();
                    long roofLevelID;


                    List<string> outputStrings;
                    List<object> outputVars;
                    sketchDoc.ImportRoof(doc,
                        "testLevel",
                        false, // will not clear existing roofs
                        out roofLevelID,
                        out outputStrings, // do not need output strings
                        true, // suppress error dialogs
                        out outputVars);


                    stopWatch.Stop();
                    long ms = stopWatch.ElapsedMilliseconds;

                    // A positive level id means the import produced a level; DeleteLevelNoConfirm
                    // runs only in that case, without prompting, before the next file.
                    if (roofLevelID > 0)
                        sketchWksp.DeleteLevelNoConfirm();

                    if (outputVars != null && outputVars.Count > 0)
                    {
                        // Only the first output value is used. This message box waits for a click
                        // even in headless runs.
                        if (outputVars.Count > 1)
                            System.Windows.Forms.MessageBox.Show("Error - detected more than 1 result from ImportRoof", "Error");
                        // If the first value is not an RITestResult, the method returns null.
                        if (outputVars[0] is RITestResult)
                        {
                            ((RITestResult)outputVars[0]).ElapsedTime = ms;
                            return (RITestResult)outputVars[0];
                        }
                    }


                }
            }
            catch (Exception e)
            {
                LogFileAppend(e.ToString());
            }
            return null;
        }


        /// <summary>
        /// Appends one line per call; any write exception goes to the caller.
        /// </summary>
        static void LogFileAppend(string message)
        {
            File.AppendAllText(LogFile, message + "\n"); 
        }

        /// <summary>
        /// Fills results from name = value text: each of nine labels, when present, sets its value.
        /// The conflict flag is set when one label appears with different values, and it is only
        /// ever set here, never cleared. Returns true if any label was found. Names must match
        /// whole, ignoring case, so Flashing does not pick up Step Flashing. Area, Ridge, Valley,
        /// Hip and Flash come from the base TotalVars.
        /// </summary>
        static bool FindVars(string text, RoofImportResultReportVars results)
        {
            List<string> names;
            List<double> values; 
            FindAllNameValuePairs(text, out names, out values);

            bool found = false;
            bool multi;
            double val;
            

            if (FindVar(names, values, "Total Area", out val, out multi))
            {
                results.Area = val;
                if (multi)
                    results.FoundMultiNonMatchingVars = true; 
                found = true;
            }
            if (FindVar(names, values, "Ridges", out  val, out multi))
            {
                results.Ridge = val;
                if (multi)
                    results.FoundMultiNonMatchingVars = true;
                found = true;
            }
            if (FindVar(names, values, "Valleys", out val, out multi))
            {
                results.Valley = val;
                if (multi)
                    results.FoundMultiNonMatchingVars = true;
                found = true;
            }
            if (FindVar(names, values, "Total Rakes", out val, out multi))
            {
                results.Rake = val;
                if (multi)
                    results.FoundMultiNonMatchingVars = true;
                found = true;
            }
            if (FindVar(names, values, "Hips", out val, out multi))
            {
                results.Hip = val;
                if (multi)
                    results.FoundMultiNonMatchingVars = true;
                found = true;
            }
            if (FindVar(names, values, "Total Eaves", out val, out multi))
            {
                results.Eave = val;
                if (multi)
                    results.FoundMultiNonMatchingVars = true;
                found = true;
            }
            if (FindVar(names, values, "Flashing", out val, out multi))
            {
                results.Flash = val;
                if (multi)
                    results.FoundMultiNonMatchingVars = true;
                found = true;
            }
            if (FindVar(names, values, "Step Flashing", out val, out multi))
            {
                results.StepFlash = val;
                if (multi)
                    results.FoundMultiNonMatchingVars = true;
                found = true;
            }
            if (FindVar(names, values, "Parapets", out val, out multi))
            {
                results.Parapets = val;
                if (multi)
                    results.FoundMultiNonMatchingVars = true;
                found = true;
            }
            return found;
        }

        /// <summary>
        /// Collects every value stored under varName and returns the first. multiNonMatching is
        /// true when any two neighbouring values differ: 10, 10, 12 gives 10 and true, while 10, 10
        /// gives 10 and false. When the name is absent, val is 0 and the result is false.
        /// </summary>
        static bool FindVar(List<string> names, List<double> values, string varName, out double val, out bool multiNonMatching)
        {
            multiNonMatching = false;
            val = 0;
            List<double> vals = new List<double>();
            bool found = false;

            for (int i = 0; i < names.Count; ++i)
            {
                if (names[i].Equals(varName, StringComparison.CurrentCultureIgnoreCase))
                {
                    vals.Add(values[i]);
                    found = true;
                }
            }

            if (found)
            {
                val = vals[0];
                if (vals.Count > 1)
                {
                    for (int i = 1; i < vals.Count; ++i)
                    {
                        if (vals[i - 1] != vals[i])
                        {
                            multiNonMatching = true;
                                break;
                        }
                    }
                }
            }

            return found;
        }

        /// <summary>
        /// Finds each '=' in the text, then reads a name to its left and a number to its right; a
        /// pair is kept only when the number parses.
        /// </summary>
        static void FindAllNameValuePairs(string text, out List<string> names, out List<double> values)
        {
            
            names = new List<string>();
            values = new List<double>();

            // The loop needs i > 0, so an '=' at index 0 ends the scan at once. After each pair,
            // the search resumes one past the current '='.
            for (int i = text.IndexOf('='); i > 0; i = text.IndexOf('=', i + 1))
            {
                int j = 1;
                char ch = text[i - j++];
                bool prevWhite = Char.IsWhiteSpace(ch);
                bool doubleWhite = false;
                string name = "";
                // Walks left from the character before '=', accepting letters, digits, whitespace,
                // '/' and '*', for at most 28 characters. A single whitespace character is kept
                // inside the name; a second one in a row stops the walk. For Total Rakes = 45 the
                // collected name is Total Rakes with spaces around it, which are trimmed below.
                while (j < 30 && (prevWhite || Char.IsNumber(ch) || Char.IsLetterOrDigit(ch) || 
                    ch == '/' || ch == '*'))
                {
                    if (prevWhite)
                    {
                        if (doubleWhite)
                            break;
                    }
                    doubleWhite = prevWhite;
                    name = ch + name;
                    if (i - j < 0)
                        break;
                    ch = text[i - j++];
                    prevWhite = Char.IsWhiteSpace(ch);
                }

                // now pull the value.
                if (i + 1 >= text.Length)
                    break;
                j = 1;
                ch = text[i + j++];
                prevWhite = Char.IsWhiteSpace(ch);
                doubleWhite = false;
                string strVal = "";
                // Reads at most eight characters after '=': whitespace only before the first
                // digit, then digits and commas, with the commas dropped. A '.' or any other
                // character ends the value, so after = 1,250 the collected digits are 1250, and
                // after = 12.5 they are 12.
                while (j < 10 && (prevWhite || Char.IsNumber(ch) || ch == ','))
                {
                    if (ch != ',')
                        strVal += ch;
                    if (i + j >= text.Length)
                        break;
                    ch = text[i + j++];
                    if (prevWhite && !Char.IsWhiteSpace(ch))
                        prevWhite = false; 
                }

                double val = new double();
                if (strVal.Length > 0 && Core.Sys.SysConvert.StringToDouble(strVal, ref val))
                {
                    // Stored names are stripped of surrounding whitespace and asterisks, so
                    // **Ridges** is stored as Ridges.
                    name = name.Trim();
                    name = name.Trim('*'); 
                    name = name.Trim('*');
                    names.Add(name.Trim());
                    values.Add(val);
                }
            }
        }
    }
}
