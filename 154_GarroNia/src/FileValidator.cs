using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace GarroNia
{
  /// <summary>
  /// A form to validate this version of XACT against another version or an expected file list.
  /// </summary>
  public class FileValidator : Form
  {
    /// <summary>
    /// The settings the user has selected.
    /// </summary>
    private FVOpts _options;

    /// <summary>
    /// Any comparison errors.
    /// </summary>
    private string _err;

    /// <summary>
    /// The comparison results.
    /// </summary>
    private string _results;

    /// <summary>
    /// Initializes a new instance of the <see cref="FileValidator"/> class.
    /// </summary>
    public FileValidator()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Sets the initial options.
    /// </summary>
    /// <param name="options">The options.</param>
    public void Init(FVOpts options)
    {
      // A null argument starts the form with default options, so _options is never null after
      // Init.
      _options = options ?? new FVOpts();
      SetOptions();
    }

    /// <summary>
    /// Copies the options from the form controls to the options variable.
    /// </summary>
    private void GetOptions()
    {
      _options.Baseline = _createBaseline.Checked;
      _options.BaseFolder = _baseDir.Text;
      _options.BaseFile = _baseFile.Text;
      _options.Files = _files.Text;
      _options.Compare = _compare.Checked;
      _options.UseFile = _compFile.Checked;
      _options.CompFile = _testDir.Text;
      _options.BaseFile2 = _baseFile2.Text;
    }

    /// <summary>
    /// Copies the options from the options variable to the form controls.
    /// </summary>
    private void SetOptions()
    {
      _createBaseline.Checked = _options.Baseline;
      _baseDir.Text = _options.BaseFolder;
      _baseFile.Text = _options.BaseFile;
      _files.Text = _options.Files;
      _compare.Checked = _options.Compare;
      _compFile.Checked = _options.UseFile;
      // The radio buttons are exclusive, so the folder option is set explicitly to the opposite of
      // UseFile.
      _compFolder.Checked = !_options.UseFile;
      _testDir.Text = _options.CompFile;
      _baseFile2.Text = _options.BaseFile2;
    }

    /// <summary>
    /// if the baseline and comparison files are the same,
    /// we disable the form fiels and set it to the other one.
    /// </summary>
    private void CheckBase2()
    {
      if (_createBaseline.Checked && _compare.Checked)
      {
        // When both actions run, Go compares against the baseline it just created and never reads
        // BaseFile2. The field is mirrored here so that CanGo's folder check on BaseFile2 passes
        // and the report header names the file that was written.
        _baseFile2.Text = _baseFile.Text;
        // The mirrored field is locked so it cannot drift from _baseFile while both actions are
        // selected. The browse handler and CanGo re-sync it when _baseFile changes.
        _baseFile2.ReadOnly = true;
        _baseFile2Browse.Enabled = false;
      }
      else
      {
        _baseFile2.ReadOnly = false;
        _baseFile2Browse.Enabled = true;
      }
    }

    /// <summary>
    /// Clears all eror fields.
    /// </summary>
    private void ClearErrors()
    {
      _errors.Clear();
      _err = string.Empty;
    }

    /// <summary>
    /// Sets the error message for a particular control.  The error indicator color is set, and the error is
    /// also added to the overall error message for the comparison that is displayed at the end.
    /// </summary>
    /// <param name="ctl">The control.</param>
    /// <param name="msg">The error message.</param>
    private void SetError(Control ctl, string msg)
    {
      _errors.SetError(ctl, msg);
      _err += (msg + "\r\n");
    }

    /// <summary>
    /// Checks that everying looks good to perform the action
    /// </summary>
    /// <returns>True if it's okay to proceed.</returns>
    private bool CanGo()
    {
      bool go = true;
      // The controls are copied into _options before validation, so every check below and Go
      // itself see what is currently on screen.
      CheckBase2();
      GetOptions();

      // nothing selected
      if (!_options.Baseline && !_options.Compare)
      {
        // This returns early because no other check applies. The checks below do not return early;
        // they collect every error so all bad fields are marked at once.
        SetError(_goBtn, "Nothing to do");
        return false;
      }

      // if baseline, then we need a folder to comware, and an output file
      if (_options.Baseline)
      {
        if (!Directory.Exists(_options.BaseFolder))
        {
          SetError(_baseDir, "Folder doesn't exist");
          go = false;
        }

        try
        {
          // GetDirectoryName throws on invalid path characters, which the catch turns into the
          // same error. A bare filename with no folder gives an empty directory, which
          // Directory.Exists rejects.
          string path = Path.GetDirectoryName(_options.BaseFile);
          if (!Directory.Exists(path))
          {
            SetError(_baseFile, "Folder doesn't exist or filename invalid");
            go = false;
          }
        }
        catch
        {
          SetError(_baseFile, "Folder doesn't exist or filename invalid");
          go = false;
        }
      }

      // if compare, make sure the file/folder exist -- and the output file if we create it
      if (_options.Compare)
      {
        // CompFile holds either a folder or a baseline file, depending on UseFile, so only one of
        // these two checks applies.
        if (!_options.UseFile && !Directory.Exists(_options.CompFile))
        {
          SetError(_testDir, "Folder doesn't exist");
          go = false;
        }

        if (_options.UseFile && !File.Exists(_options.CompFile))
        {
          SetError(_testDir, "File not found");
          go = false;
        }

        try
        {
          // BaseFile2 is checked only for its folder, not that the file exists. A missing file is
          // caught later, when loading returns null.
          string path = Path.GetDirectoryName(_options.BaseFile2);
          if (!Directory.Exists(path))
          {
            SetError(_baseFile2, "Folder doesn't exist or filename invalid");
            go = false;
          }
        }
        catch
        {
          SetError(_baseFile2, "Folder doesn't exist or filename invalid");
          go = false;
        }
      }

      return go;
    }

    /// <summary>
    /// Gets the results of the comparison, after the menu form has closed.
    /// </summary>
    /// <returns>The comparison results.</returns>
    public string GetResults()
    {
      // Before Go has run, _results is null, so an empty string is returned instead.
      return _results ?? string.Empty;
    }

    /// <summary>
    /// Gos this instance.
    /// </summary>
    private void Go(out string results)
    {
      Cursor = Cursors.WaitCursor;
      results = string.Empty;

      ClearErrors();

      // ClearErrors must run before CanGo so that errors from an earlier run are not repeated in
      // _err.
      bool go = CanGo();
      if (go)
      {
        ValidatorFile baseline;
        if (_options.Baseline)
        {
          // create the baseline
          baseline = CreateFile(_options.BaseFolder, _options.BaseFile, _options.Files);
          if (baseline == null)
          {
            SetError(_baseFile, "Unable to create baseline file");
            go = false;
          }
        }
        else
        {
          // load up the baseline file
          baseline = CreateFile(_options.BaseFile2);
          if (baseline == null)
          {
            SetError(_baseFile2, "Unable to load baseline file");
            go = false;
          }
          else
          {
            // A loaded baseline dictates the file patterns, so a folder scanned for comparison
            // uses the same patterns the baseline was built with. Without this, the _files text
            // would be used and could produce false Added or Removed entries.
            _options.Files = baseline.ComparisonInfo.FileTypes;
          }
        }

        // now, if we need to compare it to something, either a fils/folder or the last baseline we created
        if (go && _options.Compare)
        {
          ValidatorFile testFile;
          if (_options.UseFile)
          {
            // load the file
            testFile = CreateFile(_options.CompFile);
            if (testFile == null)
            {
              SetError(_testDir, "Unable to load test file");
              go = false;
            }
          }
          else
          {
            // create another baseline of the folder
            string tempFile = Path.Combine(Path.GetTempPath(), "FVTest.xml");
            // The temporary file FVTest.xml in the user's temp folder is overwritten on every
            // folder comparison.
            testFile = CreateFile(_options.CompFile, tempFile, _options.Files);
            if (testFile == null)
            {
              SetError(_testDir, string.Format("Unable to create test file {0} {1} {2}", tempFile, _options.CompFile, _options.Files));
              go = false;
            }
          }

          // have the files, now we need to compare them
          if (go)
          {
            results = this.CompareFiles(baseline, testFile);
          }
        }
      }

      // we'll add any errors
      if (_err.Length > 0)
      {
        // Errors are appended even when a comparison ran, so the results can hold both differences
        // and problems.
        results += "\r\n\r\nErrors:\r\n" + _err;
      }
      // Setting the cursor to null restores the form's default cursor.
      Cursor = null;
    }

    /// <summary>
    /// Compares two sets of xml files.
    /// </summary>
    /// <param name="baseline">The baseline.</param>
    /// <param name="testFile">The file to compare against.</param>
    /// <returns>A message containing the results.</returns>
    private string CompareFiles(ValidatorFile baseline, ValidatorFile testFile)
    {
      List<string> added = new List<string>();
      List<string> removed = new List<string>();
      List<string> changed = new List<string>();
      // Keys use the default string comparer, which is case-sensitive. "App.dll" and "app.dll"
      // count as two different files, so one shows as removed and the other as added.
      SortedList<string, VFileInfo> toCheck = new SortedList<string, VFileInfo>(baseline.Files.Length);
      SortedList<string, VFileInfo> toRemove = new SortedList<string, VFileInfo>(testFile.Files.Length);

      // first, convert the two lists to simple sorted lists for simple comparison
      int i;
      for (i = 0; i < baseline.Files.Length; i++)
      {
        // The indexer replaces an existing key, so a file listed twice by overlapping patterns
        // such as "*.dll,*.*" is kept only once.
        toCheck[baseline.Files[i].Name] = baseline.Files[i];
      }

      for (i = 0; i < testFile.Files.Length; i++)
      {
        toRemove[testFile.Files[i].Name] = testFile.Files[i];
      }

      foreach (KeyValuePair<string, VFileInfo> check in toCheck)
      {
        if (toRemove.ContainsKey(check.Key))
        {
          // the file still exists, compare the crc
          if (check.Value.CRC != toRemove[check.Key].CRC)
          {
            changed.Add(check.Value + "  ==>  " + toRemove[check.Key]);
          }

          // remove it, to show that the check went well
          toRemove.Remove(check.Key);
        }
        else
        {
          // removed, but didn't exist in the test file
          removed.Add(check.Value.ToString());
        }
      }

      // add anything new
      foreach (KeyValuePair<string, VFileInfo> _new in toRemove)
      {
        added.Add(_new.Value.ToString());
      }

      // build the text, and we're done
      string msg = string.Format("Baseline:  {0}\r\nFolder:  {1}\r\nFiles:  {2}\r\nDate:  {3}\r\nComputer:  {4}\r\nUser:  {5}\r\n\r\n",
         _options.BaseFile2, baseline.ComparisonInfo.Folder, baseline.ComparisonInfo.FileTypes, baseline.ComparisonInfo.Date, baseline.ComparisonInfo.MachineName, baseline.ComparisonInfo.UserName);
      // When a folder was scanned there is no saved file to name, so the header shows "NA" instead
      // of the temporary path.
      msg +=
         string.Format("Compared To:  {0}\r\nFolder:  {1}\r\nFiles:  {2}\r\nDate:  {3}\r\nComputer:  {4}\r\nUser:  {5}\r\n\r\n",
                        _options.UseFile ? _options.CompFile : "NA", testFile.ComparisonInfo.Folder, testFile.ComparisonInfo.FileTypes, testFile.ComparisonInfo.Date, testFile.ComparisonInfo.MachineName, testFile.ComparisonInfo.UserName);

      bool nochange = true;
      if (added.Count > 0)
      {
        msg += "Added:\r\n" + string.Join("\r\n", added.ToArray()) + "\r\n\r\n";
        nochange = false;
      }

      if (removed.Count > 0)
      {
        msg += "Removed:\r\n" + string.Join("\r\n", removed.ToArray()) + "\r\n\r\n";
        nochange = false;
      }

      if (changed.Count > 0)
      {
        msg += "Changed:\r\n" + string.Join("\r\n", changed.ToArray()) + "\r\n\r\n";
        nochange = false;
      }

      // The message is added only when all three lists are empty.
      if (nochange)
      {
        msg += "No differences found.";
      }

      return msg;
    }

    /// <summary>
    /// Creates a file.
    /// </summary>
    /// <param name="filename">The filename.</param>
    /// <returns>The file information, or null if an error.</returns>
    private static ValidatorFile CreateFile(string filename)
    {
      ValidatorFile file = null;
      try
      {
        XmlSerializer xs = new XmlSerializer(typeof(ValidatorFile));
        // Any failure, such as a missing file, bad XML or the wrong root element, returns null
        // with no detail. Callers must check for null and report the error themselves.
        using (StreamReader reader = new StreamReader(filename, System.Text.Encoding.UTF8))
        {
          file = (ValidatorFile)xs.Deserialize(reader);
        }
      }
      catch
      {
      }

      return file;
    }

    /// <summary>
    /// Creates a file.
    /// </summary>
    /// <param name="folder">The folder.</param>
    /// <param name="filename">The filename.</param>
    /// <param name="pattern">The comma delimited list of file patterns; null for *.</param>
    /// <returns>The file information.</returns>
    private static ValidatorFile CreateFile(string folder, string filename, string pattern)
    {
      ValidatorFile file = new ValidatorFile();
      try
      {
        file.ComparisonInfo = new CompInfo
                              {
                                 Date = DateTime.Now,
                                 FileTypes = pattern,
                                 Folder = folder,
                                 UserName = SystemInformation.UserName,
                                 MachineName = SystemInformation.ComputerName
                              };

        // Patterns may be separated by spaces, commas or semicolons, and empty pieces are dropped.
        // For example, "*.dll, *.exe" gives { "*.dll", "*.exe" }. A null or empty pattern means
        // every file.
        string[] types = !string.IsNullOrEmpty(pattern) ? pattern.Split(new[] { ' ', ',', ';' }, StringSplitOptions.RemoveEmptyEntries) : new[] { "*" };
        // Input made only of separators, such as " ,;", splits into nothing, so it also falls back
        // to every file.
        if (types.Length == 0)
        {
          types = new[] { "*" };
        }

        int count = types.Length;

        List<VFileInfo> crcs = new List<VFileInfo>();
        List<string> err = new List<string>();
        for (int i = 0; i < count; i++)
        {
          // Only the top folder is scanned; subfolders are not included. A missing folder or an
          // invalid pattern throws here, and the outer catch then makes the whole method return
          // null.
          string[] files = Directory.GetFiles(folder, types[i]);
          foreach (string f in files)
          {
            try
            {
              FileInfo fi = new FileInfo(f);
              // If the CRC cannot be read, the file is left out of the list and the failure is
              // recorded in Errors, so one locked file does not stop the scan.
              VFileInfo vfi = new VFileInfo { Name = fi.Name, CRC = CRCClass.GetCRC(fi.FullName) };
              try
              {
                // If the date or size cannot be read, the entry is still kept and those values
                // stay at their defaults.
                vfi.Modified = fi.LastWriteTime;
                vfi.Size = fi.Length;
              }
              catch
              {
              }

              crcs.Add(vfi);
            }
            catch (Exception x)
            {
              err.Add(f + ":  " + x);
            }
          }
        }

        file.Files = crcs.ToArray();
        file.Errors = err.ToArray();

        XmlSerializer xs = new XmlSerializer(typeof(ValidatorFile));
        // Writing with append set to false replaces any existing file. The serialized file also
        // holds the per-file errors collected above.
        using (StreamWriter writer = new StreamWriter(filename, false, System.Text.Encoding.UTF8))
        {
          xs.Serialize(writer, file);
        }
      }
      catch
      {
        file = null;
      }

      return file;
    }

    /// <summary>
    /// Handles the Click event of the exitToolStripMenuItem control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    private void exitToolStripMenuItem_Click(object sender, EventArgs e)
    {
      Close();
    }

    /// <summary>
    /// Handles the Click event of the _closeBtn control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    private void _closeBtn_Click(object sender, EventArgs e)
    {
      Close();
    }

    /// <summary>
    /// Handles the CheckedChanged event of the _createBaseline control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    private void _createBaseline_CheckedChanged(object sender, EventArgs e)
    {
      _baselineParams.Enabled = _createBaseline.Checked;
      // Either checkbox changing can switch the mirroring on or off, so both handlers call
      // CheckBase2.
      CheckBase2();
    }

    /// <summary>
    /// Handles the CheckedChanged event of the _validate control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    private void _validate_CheckedChanged(object sender, EventArgs e)
    {
      _validateParams.Enabled = _compare.Checked;
      CheckBase2();
    }

    /// <summary>
    /// Handles the Click event of the _baseDirBrowse control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    private void _baseDirBrowse_Click(object sender, EventArgs e)
    {
      _folderBrowser.SelectedPath = (_baseDir.Text.Length > 0) ? _baseDir.Text : Environment.CurrentDirectory;
      if (_folderBrowser.ShowDialog(this) == DialogResult.OK)
      {
        _baseDir.Text = _folderBrowser.SelectedPath;
      }
    }

    /// <summary>
    /// Handles the Click event of the _baseFileBrowse control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    private void _baseFileBrowse_Click(object sender, EventArgs e)
    {
      if (_baseFile.Text.Length == 0)
      {
        _saveDlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
        _saveDlg.FileName = "FVBaseline.xml";
      }
      else
      {
        try
        {
          string path = _baseFile.Text;
          // An invalid path in the text box makes these calls throw, so the catch falls back to
          // the desktop default.
          _saveDlg.InitialDirectory = Path.GetDirectoryName(path);
          _saveDlg.FileName = Path.GetFileName(path);
        }
        catch
        {
          _saveDlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
          _saveDlg.FileName = "FVBaseline.xml";
        }
      }

      if (_saveDlg.ShowDialog(this) == DialogResult.OK)
      {
        _baseFile.Text = _saveDlg.FileName;
        CheckBase2();
      }
    }

    /// <summary>
    /// Handles the Click event of the _testDirBrowse control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    private void _testDirBrowse_Click(object sender, EventArgs e)
    {
      // note that I'm using the open dialog, because I don't need to create the file, just the folder.
      // it's faster this way
      if (_compFile.Checked)
      {
        if (_testDir.Text.Length > 0)
        {
          // Setting FileName to a full path makes the dialog open in that file's folder, so
          // InitialDirectory is set only when the field is empty.
          _openDlg.FileName = _testDir.Text;
        }
        else
        {
          _openDlg.InitialDirectory = Environment.CurrentDirectory;
        }

        if (_openDlg.ShowDialog(this) == DialogResult.OK)
        {
          _testDir.Text = _openDlg.FileName;
        }
      }
      else
      {
        _folderBrowser.SelectedPath = (_testDir.Text.Length > 0) ? _testDir.Text : Environment.CurrentDirectory;
        if (_folderBrowser.ShowDialog(this) == DialogResult.OK)
        {
          _testDir.Text = _folderBrowser.SelectedPath;
        }
      }
    }

    /// <summary>
    /// Handles the Click event of the _baseFile2Browse control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    private void _baseFile2Browse_Click(object sender, EventArgs e)
    {
      if (_baseFile2.Text.Length > 0)
      {
        _openDlg.FileName = _baseFile2.Text;
      }
      else
      {
        _openDlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
      }

      if (_openDlg.ShowDialog(this) == DialogResult.OK)
      {
        _baseFile2.Text = _openDlg.FileName;
      }
    }

    /// <summary>
    /// Handles the events from the comparison type radio buttons.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    private void Comp_CheckChanged(object sender, EventArgs e)
    {
      // One text box serves both modes, so its label follows the selected radio button.
      _compFileFolderLbl.Text = _compFolder.Checked ? "Folder:" : "Filename:";
    }
    
    /// <summary>
    /// Handles the Click event of the _goBtn control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    private void _goBtn_Click(object sender, EventArgs e)
    {
      // The dialog always closes after Go, even if it failed. The caller reads the outcome,
      // including any errors, through GetResults.
      this.Go(out _results);
      this.Close();
    }
    #region Windows Form Designer generated code

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }

      base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileValidator));
      this._folderBrowser = new System.Windows.Forms.FolderBrowserDialog();
      this._createBaseline = new System.Windows.Forms.CheckBox();
      this._baselineParams = new System.Windows.Forms.GroupBox();
      this._filesLbl = new System.Windows.Forms.Label();
      this._files = new System.Windows.Forms.TextBox();
      this._baseFileBrowse = new System.Windows.Forms.Button();
      this._baseFileLbl = new System.Windows.Forms.Label();
      this._baseFile = new System.Windows.Forms.TextBox();
      this._baseDirBrowse = new System.Windows.Forms.Button();
      this._baseDirLbl = new System.Windows.Forms.Label();
      this._baseDir = new System.Windows.Forms.TextBox();
      this._mainMenu = new System.Windows.Forms.MenuStrip();
      this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this._saveDlg = new System.Windows.Forms.SaveFileDialog();
      this._goBtn = new System.Windows.Forms.Button();
      this._closeBtn = new System.Windows.Forms.Button();
      this._validateParams = new System.Windows.Forms.GroupBox();
      this._compFile = new System.Windows.Forms.RadioButton();
      this._compFolder = new System.Windows.Forms.RadioButton();
      this._baseFile2Browse = new System.Windows.Forms.Button();
      this._baseFile2Lbl = new System.Windows.Forms.Label();
      this._baseFile2 = new System.Windows.Forms.TextBox();
      this._testDirBrowse = new System.Windows.Forms.Button();
      this._compFileFolderLbl = new System.Windows.Forms.Label();
      this._testDir = new System.Windows.Forms.TextBox();
      this._compare = new System.Windows.Forms.CheckBox();
      this._errors = new System.Windows.Forms.ErrorProvider(this.components);
      this._openDlg = new System.Windows.Forms.OpenFileDialog();
      this._baselineParams.SuspendLayout();
      this._mainMenu.SuspendLayout();
      this._validateParams.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this._errors)).BeginInit();
      this.SuspendLayout();
      // 
      // _createBaseline
      // 
      this._createBaseline.AutoSize = true;
      this._createBaseline.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._createBaseline.Location = new System.Drawing.Point(12, 27);
      this._createBaseline.Name = "_createBaseline";
      this._createBaseline.Size = new System.Drawing.Size(106, 18);
      this._createBaseline.TabIndex = 0;
      this._createBaseline.Text = "Create Baseline";
      this._createBaseline.UseVisualStyleBackColor = true;
      this._createBaseline.CheckedChanged += new System.EventHandler(this._createBaseline_CheckedChanged);
      // 
      // _baselineParams
      // 
      this._baselineParams.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this._baselineParams.Controls.Add(this._filesLbl);
      this._baselineParams.Controls.Add(this._files);
      this._baselineParams.Controls.Add(this._baseFileBrowse);
      this._baselineParams.Controls.Add(this._baseFileLbl);
      this._baselineParams.Controls.Add(this._baseFile);
      this._baselineParams.Controls.Add(this._baseDirBrowse);
      this._baselineParams.Controls.Add(this._baseDirLbl);
      this._baselineParams.Controls.Add(this._baseDir);
      this._baselineParams.Enabled = false;
      this._baselineParams.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._baselineParams.Location = new System.Drawing.Point(31, 50);
      this._baselineParams.Name = "_baselineParams";
      this._baselineParams.Size = new System.Drawing.Size(449, 100);
      this._baselineParams.TabIndex = 1;
      this._baselineParams.TabStop = false;
      this._baselineParams.Text = "Baseline Parameters";
      // 
      // _filesLbl
      // 
      this._filesLbl.AutoSize = true;
      this._filesLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._filesLbl.Location = new System.Drawing.Point(6, 74);
      this._filesLbl.Name = "_filesLbl";
      this._filesLbl.Size = new System.Drawing.Size(31, 13);
      this._filesLbl.TabIndex = 7;
      this._filesLbl.Text = "Files:";
      // 
      // _files
      // 
      this._files.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this._errors.SetIconAlignment(this._files, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
      this._files.Location = new System.Drawing.Point(62, 70);
      this._files.Name = "_files";
      this._files.Size = new System.Drawing.Size(170, 20);
      this._files.TabIndex = 6;
      // 
      // _baseFileBrowse
      // 
      this._baseFileBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this._baseFileBrowse.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._baseFileBrowse.Location = new System.Drawing.Point(368, 45);
      this._baseFileBrowse.Name = "_baseFileBrowse";
      this._baseFileBrowse.Size = new System.Drawing.Size(75, 23);
      this._baseFileBrowse.TabIndex = 5;
      this._baseFileBrowse.Text = "Browse";
      this._baseFileBrowse.UseVisualStyleBackColor = true;
      this._baseFileBrowse.Click += new System.EventHandler(this._baseFileBrowse_Click);
      // 
      // _baseFileLbl
      // 
      this._baseFileLbl.AutoSize = true;
      this._baseFileLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._baseFileLbl.Location = new System.Drawing.Point(6, 50);
      this._baseFileLbl.Name = "_baseFileLbl";
      this._baseFileLbl.Size = new System.Drawing.Size(50, 13);
      this._baseFileLbl.TabIndex = 4;
      this._baseFileLbl.Text = "Save As:";
      // 
      // _baseFile
      // 
      this._baseFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this._errors.SetIconAlignment(this._baseFile, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
      this._baseFile.Location = new System.Drawing.Point(62, 46);
      this._baseFile.Name = "_baseFile";
      this._baseFile.Size = new System.Drawing.Size(300, 20);
      this._baseFile.TabIndex = 3;
      // 
      // _baseDirBrowse
      // 
      this._baseDirBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this._baseDirBrowse.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._baseDirBrowse.Location = new System.Drawing.Point(368, 20);
      this._baseDirBrowse.Name = "_baseDirBrowse";
      this._baseDirBrowse.Size = new System.Drawing.Size(75, 23);
      this._baseDirBrowse.TabIndex = 2;
      this._baseDirBrowse.Text = "Browse";
      this._baseDirBrowse.UseVisualStyleBackColor = true;
      this._baseDirBrowse.Click += new System.EventHandler(this._baseDirBrowse_Click);
      // 
      // _baseDirLbl
      // 
      this._baseDirLbl.AutoSize = true;
      this._baseDirLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._baseDirLbl.Location = new System.Drawing.Point(6, 25);
      this._baseDirLbl.Name = "_baseDirLbl";
      this._baseDirLbl.Size = new System.Drawing.Size(39, 13);
      this._baseDirLbl.TabIndex = 1;
      this._baseDirLbl.Text = "Folder:";
      // 
      // _baseDir
      // 
      this._baseDir.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this._errors.SetIconAlignment(this._baseDir, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
      this._baseDir.Location = new System.Drawing.Point(62, 21);
      this._baseDir.Name = "_baseDir";
      this._baseDir.Size = new System.Drawing.Size(300, 20);
      this._baseDir.TabIndex = 0;
      // 
      // _mainMenu
      // 
      this._mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem});
      this._mainMenu.Location = new System.Drawing.Point(0, 0);
      this._mainMenu.Name = "_mainMenu";
      this._mainMenu.Size = new System.Drawing.Size(492, 24);
      this._mainMenu.TabIndex = 2;
      this._mainMenu.Text = "menuStrip1";
      // 
      // fileToolStripMenuItem
      // 
      this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exitToolStripMenuItem});
      this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
      this.fileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
      this.fileToolStripMenuItem.Text = "&File";
      // 
      // exitToolStripMenuItem
      // 
      this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
      this.exitToolStripMenuItem.Size = new System.Drawing.Size(103, 22);
      this.exitToolStripMenuItem.Text = "E&xit";
      this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
      // 
      // _saveDlg
      // 
      this._saveDlg.DefaultExt = "xml";
      this._saveDlg.FileName = "FVBaseline.xml";
      this._saveDlg.Filter = "XML Files|*.xml";
      this._saveDlg.Title = "Baseline File";
      // 
      // _goBtn
      // 
      this._goBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this._goBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._goBtn.Location = new System.Drawing.Point(308, 311);
      this._goBtn.Name = "_goBtn";
      this._goBtn.Size = new System.Drawing.Size(75, 23);
      this._goBtn.TabIndex = 3;
      this._goBtn.Text = "Go";
      this._goBtn.UseVisualStyleBackColor = true;
      this._goBtn.Click += new System.EventHandler(this._goBtn_Click);
      // 
      // _closeBtn
      // 
      this._closeBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this._closeBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this._closeBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._closeBtn.Location = new System.Drawing.Point(399, 311);
      this._closeBtn.Name = "_closeBtn";
      this._closeBtn.Size = new System.Drawing.Size(75, 23);
      this._closeBtn.TabIndex = 4;
      this._closeBtn.Text = "Close";
      this._closeBtn.UseVisualStyleBackColor = true;
      this._closeBtn.Click += new System.EventHandler(this._closeBtn_Click);
      // 
      // _validateParams
      // 
      this._validateParams.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this._validateParams.Controls.Add(this._compFile);
      this._validateParams.Controls.Add(this._compFolder);
      this._validateParams.Controls.Add(this._baseFile2Browse);
      this._validateParams.Controls.Add(this._baseFile2Lbl);
      this._validateParams.Controls.Add(this._baseFile2);
      this._validateParams.Controls.Add(this._testDirBrowse);
      this._validateParams.Controls.Add(this._compFileFolderLbl);
      this._validateParams.Controls.Add(this._testDir);
      this._validateParams.Enabled = false;
      this._validateParams.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._validateParams.Location = new System.Drawing.Point(31, 189);
      this._validateParams.Name = "_validateParams";
      this._validateParams.Size = new System.Drawing.Size(449, 99);
      this._validateParams.TabIndex = 6;
      this._validateParams.TabStop = false;
      this._validateParams.Text = "Comparison Parameters";
      // 
      // _compFile
      // 
      this._compFile.AutoSize = true;
      this._compFile.Location = new System.Drawing.Point(156, 20);
      this._compFile.Name = "_compFile";
      this._compFile.Size = new System.Drawing.Size(107, 17);
      this._compFile.TabIndex = 9;
      this._compFile.Text = "Compare to a File";
      this._compFile.UseVisualStyleBackColor = true;
      this._compFile.CheckedChanged += new System.EventHandler(this.Comp_CheckChanged);
      // 
      // _compFolder
      // 
      this._compFolder.AutoSize = true;
      this._compFolder.Checked = true;
      this._compFolder.Location = new System.Drawing.Point(12, 20);
      this._compFolder.Name = "_compFolder";
      this._compFolder.Size = new System.Drawing.Size(120, 17);
      this._compFolder.TabIndex = 8;
      this._compFolder.TabStop = true;
      this._compFolder.Text = "Compare to a Folder";
      this._compFolder.UseVisualStyleBackColor = true;
      // 
      // _baseFile2Browse
      // 
      this._baseFile2Browse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this._baseFile2Browse.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._baseFile2Browse.Location = new System.Drawing.Point(368, 69);
      this._baseFile2Browse.Name = "_baseFile2Browse";
      this._baseFile2Browse.Size = new System.Drawing.Size(75, 23);
      this._baseFile2Browse.TabIndex = 5;
      this._baseFile2Browse.Text = "Browse";
      this._baseFile2Browse.UseVisualStyleBackColor = true;
      this._baseFile2Browse.Click += new System.EventHandler(this._baseFile2Browse_Click);
      // 
      // _baseFile2Lbl
      // 
      this._baseFile2Lbl.AutoSize = true;
      this._baseFile2Lbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._baseFile2Lbl.Location = new System.Drawing.Point(6, 74);
      this._baseFile2Lbl.Name = "_baseFile2Lbl";
      this._baseFile2Lbl.Size = new System.Drawing.Size(50, 13);
      this._baseFile2Lbl.TabIndex = 4;
      this._baseFile2Lbl.Text = "Baseline:";
      // 
      // _baseFile2
      // 
      this._baseFile2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this._errors.SetIconAlignment(this._baseFile2, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
      this._baseFile2.Location = new System.Drawing.Point(62, 70);
      this._baseFile2.Name = "_baseFile2";
      this._baseFile2.Size = new System.Drawing.Size(300, 20);
      this._baseFile2.TabIndex = 3;
      // 
      // _testDirBrowse
      // 
      this._testDirBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this._testDirBrowse.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._testDirBrowse.Location = new System.Drawing.Point(368, 44);
      this._testDirBrowse.Name = "_testDirBrowse";
      this._testDirBrowse.Size = new System.Drawing.Size(75, 23);
      this._testDirBrowse.TabIndex = 2;
      this._testDirBrowse.Text = "Browse";
      this._testDirBrowse.UseVisualStyleBackColor = true;
      this._testDirBrowse.Click += new System.EventHandler(this._testDirBrowse_Click);
      // 
      // _compFileFolderLbl
      // 
      this._compFileFolderLbl.AutoSize = true;
      this._compFileFolderLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._compFileFolderLbl.Location = new System.Drawing.Point(6, 49);
      this._compFileFolderLbl.Name = "_compFileFolderLbl";
      this._compFileFolderLbl.Size = new System.Drawing.Size(39, 13);
      this._compFileFolderLbl.TabIndex = 1;
      this._compFileFolderLbl.Text = "Folder:";
      // 
      // _testDir
      // 
      this._testDir.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this._errors.SetIconAlignment(this._testDir, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
      this._testDir.Location = new System.Drawing.Point(62, 45);
      this._testDir.Name = "_testDir";
      this._testDir.Size = new System.Drawing.Size(300, 20);
      this._testDir.TabIndex = 0;
      // 
      // _compare
      // 
      this._compare.AutoSize = true;
      this._compare.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._compare.Location = new System.Drawing.Point(12, 166);
      this._compare.Name = "_compare";
      this._compare.Size = new System.Drawing.Size(74, 18);
      this._compare.TabIndex = 5;
      this._compare.Text = "Compare";
      this._compare.UseVisualStyleBackColor = true;
      this._compare.CheckedChanged += new System.EventHandler(this._validate_CheckedChanged);
      // 
      // _errors
      // 
      this._errors.ContainerControl = this;
      // 
      // _openDlg
      // 
      this._openDlg.FileName = "FVBaseline.xml";
      this._openDlg.Filter = "XML Files|*.xml";
      // 
      // FileValidator
      // 
      this.AcceptButton = this._goBtn;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this._closeBtn;
      this.ClientSize = new System.Drawing.Size(492, 346);
      this.Controls.Add(this._validateParams);
      this.Controls.Add(this._compare);
      this.Controls.Add(this._closeBtn);
      this.Controls.Add(this._goBtn);
      this.Controls.Add(this._baselineParams);
      this.Controls.Add(this._createBaseline);
      this.Controls.Add(this._mainMenu);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MainMenuStrip = this._mainMenu;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(380, 380);
      this.Name = "MainFrm";
      this.Text = "File Validator";
      this._baselineParams.ResumeLayout(false);
      this._baselineParams.PerformLayout();
      this._mainMenu.ResumeLayout(false);
      this._mainMenu.PerformLayout();
      this._validateParams.ResumeLayout(false);
      this._validateParams.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this._errors)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.FolderBrowserDialog _folderBrowser;
    private System.Windows.Forms.CheckBox _createBaseline;
    private System.Windows.Forms.GroupBox _baselineParams;
    private System.Windows.Forms.MenuStrip _mainMenu;
    private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
    private System.Windows.Forms.Label _baseDirLbl;
    private System.Windows.Forms.TextBox _baseDir;
    private System.Windows.Forms.Button _baseFileBrowse;
    private System.Windows.Forms.Label _baseFileLbl;
    private System.Windows.Forms.TextBox _baseFile;
    private System.Windows.Forms.Button _baseDirBrowse;
    private System.Windows.Forms.Label _filesLbl;
    private System.Windows.Forms.TextBox _files;
    private System.Windows.Forms.SaveFileDialog _saveDlg;
    private System.Windows.Forms.Button _goBtn;
    private System.Windows.Forms.Button _closeBtn;
    private System.Windows.Forms.GroupBox _validateParams;
    private System.Windows.Forms.Button _baseFile2Browse;
    private System.Windows.Forms.Label _baseFile2Lbl;
    private System.Windows.Forms.TextBox _baseFile2;
    private System.Windows.Forms.Button _testDirBrowse;
    private System.Windows.Forms.Label _compFileFolderLbl;
    private System.Windows.Forms.TextBox _testDir;
    private System.Windows.Forms.CheckBox _compare;
    private System.Windows.Forms.RadioButton _compFile;
    private System.Windows.Forms.RadioButton _compFolder;
    private System.Windows.Forms.ErrorProvider _errors;
    private System.Windows.Forms.OpenFileDialog _openDlg;
    #endregion
  }
}
