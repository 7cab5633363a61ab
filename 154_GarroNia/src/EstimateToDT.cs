/*
 * Copies estimate archives from an estimates folder into a destination folder as .ESX files, then
 * records the results in the session log and the tool's output. SetDefaults fills the source and
 * destination text boxes when the form is built, and the Browse buttons let the user change them.
 * The Convert button picks a layout. If the source holds estimates.*.doc.zip files directly, the
 * string overload of MoveEstimates copies them; otherwise each subdirectory goes to one of the two
 * MoveEstimates overloads. Both overloads share _logInfo and the moved, warnings and errors
 * counters passed by ref, and the click handler reports those totals at the end.
 */
namespace GarroNia {
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;

    /// <summary>
    /// Uses the connection only for its HasReg flag and install Location, and the SupportTools
    /// instance only to receive the final log text.
    /// </summary>
    public class EstimateToDT : SupportForm {
        private readonly DBConnection _connection;
        private readonly SupportTools _supportTools;
        /// <summary>
        /// Gathers log text for the life of the form and is never cleared. Each Convert click
        /// therefore appends to what earlier clicks wrote and reports the whole text again.
        /// </summary>
        private readonly StringBuilder _logInfo;

        private Button _fromBtn;
        private Button _toBtn;
        private Button _moveBtn;
        private Button _closeBtn;
        private FolderBrowserDialog _folderBrowser;
        private TextBox _fromTbx;
        private Label _statusLbl;
        private GroupBox _locationGrp;
        private Label _destLbl;
        private Label _estLbl;
        private Label _opLbl;
        private TextBox _toTbx;

        /// <summary>
        /// The setter ignores null or empty values, so the text box keeps its current path. The
        /// getter returns whatever the box holds, without checking it.
        /// </summary>
        public string EstimatesPath {
            get {
                return this._fromTbx.Text;
            }

            set {
                if (!string.IsNullOrEmpty(value))
                    this._fromTbx.Text = value;
            }
        }

        /// <summary>
        /// Follows the same rule as EstimatesPath, applied to the destination text box.
        /// </summary>
        public string DataTransferPath {
            get {
                return this._toTbx.Text;
            }

            set {
                if (!string.IsNullOrEmpty(value))
                    this._toTbx.Text = value;
            }
        }

        /// <summary>
        /// Maps profile codes to display names for destination folder names and is read by
        /// CreateDirNameFromProfCode. The collection initializer calls Add, so a repeated key would
        /// throw when the form is constructed. Lookups use the default comparer and are
        /// case-sensitive, so "2t" gets no name.
        /// </summary>
        private readonly Dictionary<string, string> _profileCodesAndNames = new Dictionary<string, string>
                                         {
                                             {"2T", "Customer 01"},
                                             {"5L", "Carrier"},
                                             {"5N", "Customer 02"},
                                             {"5O", "Customer 03"},
                                             {"5P", "Customer 04"},
                                             {"5R", "Customer 05"},
                                             {"8D", "Contractor"},
                                             {"8E", "Customer 06"},
                                             {"8F", "Customer 07"},
                                             {"8G", "Customer 08"},
                                             {"0A", "Fendanex Testing"},
                                             {"66", "Customer 09"},
                                             {"67", "Customer 10"},
                                             {"68", "Customer 11"},
                                             {"5M", "Customer 12"},
                                             {"6B", "Customer 13"},
                                             {"6C", "Customer 14"},
                                             {"6E", "Customer 15"},
                                             {"6F", "Customer 16"},
                                             {"71", "Customer 17"},
                                             {"72", "Customer 18"},
                                             {"73", "Customer 19"},
                                             {"75", "Customer 20"},
                                             {"76", "Customer 21"},
                                             {"77", "Customer 22"},
                                             {"8H", "Customer 23"},
                                             {"8I", "Customer 24"},
                                             {"78", "(I)Customer 25"},
                                             {"70", "Remodelers"},
                                             {"8K", "Customer 26"},
                                             {"8L", "Customer 27"},
                                             {"8M", "Customer 28"},
                                             {"8N", "Customer 29"},
                                             {"8O", "Customer 30"},
                                             {"8P", "Customer 31"},
                                             {"8Q", "Customer 32"},
                                             {"8R", "Customer 33"},
                                             {"8S", "Customer 34"},
                                             {"8T", "Customer 35"},
                                             {"8U", "Customer 36"},
                                             {"2865", "XactContents"},
                                             {"2866", "XactStructural"},
                                             {"8W", "Customer 37"},
                                             {"8X", "Customer 38"},
                                             {"91", "Customer 39"},
                                             {"92", "Customer 40"},
                                             {"XVRES", "Residential Valuation"},
                                             {"XVCOM", "Commercial Valuation"},
                                             {"93", "Customer 41"},
                                             {"94", "Customer 42"},
                                             {"95", "Customer 43"},
                                             {"96", "Customer 44"},
                                             {"97", "Customer 45"},
                                             {"98", "Customer 46"},
                                             {"FR-CA", "French-Canadian"},
                                             {"24", "Jalterel 24"},
                                             {"24RM", "XactRemodel 24"},
                                             {"25INT", "Jalterel 24i"},
                                             {"25", "Jalterel 25"},
                                             {"XVAGR", "Agricultural Valuation"},
                                             {"XVCND", "Condo Unit Valuation"},
                                             {"XVMFH", "Manufactured Home Valuation"},
                                             {"9B", "FACT"},
                                             {"MAINT", "Jalterel Maintenance"},
                                             {"CITRIX", "Citrix"},
                                             {"9C", "TDMM"},
                                             {"9D", "Customer 47"},
                                             {"9E", "Customer 48"},
                                             {"ES-MX", "Spanish-Mexico"},
                                             {"9F", "Customer 49"},
                                             {"9G", "Customer 50"},
                                             {"9H", "Customer 51"},
                                             {"9I", "Customer 52"},
                                             {"9J", "Customer 53"},
                                             {"9K", "Customer 54"},
                                             {"9L", "Customer 55"},
                                             {"9M", "Customer 56"},
                                             {"9N", "Customer 57"},
                                             {"9O", "Customer 58"},
                                             {"90", "Customer 59"},
                                             {"9P", "Flooring"},
                                             {"9Q", "Textile Restoration"},
                                             {"9R", "Assignments"},
                                             {"9S", "Customer 60"},
                                             {"9T", "Customer 61"},
                                             {"9U", "Customer 62"},
                                             {"9V", "Customer 63"},
                                             {"9W", "Customer 64"},
                                             {"25RM", "XactRemodel 25"},
                                             {"JVINT", "JobView Integration"},
                                             {"ON", "Online Contents"},
                                             {"26", "Jalterel 26"},
                                             {"9X", "Customer 65"},
                                             {"63", "Customer 66"},
                                             {"9Y", "Customer 67"},
                                             {"TANDM", "Time and Materials"},
                                             {"PSAEXP", "PSA Export"},
                                             {"27", "Jalterel 27"}
                                         };

        /// <summary>
        /// InitializeComponent must run first because SetDefaults writes into the text boxes it
        /// creates.
        /// </summary>
        public EstimateToDT(DBConnection connection, SupportTools supportTools) {
            this.InitializeComponent();

            this._connection = connection;
            this._supportTools = supportTools;
            this._logInfo = new StringBuilder();

            this.SetDefaults();
        }

        /// <summary>
        /// The source box is filled only when the connection reports HasReg. Otherwise, or if any
        /// step inside the try throws, it stays empty. The destination box always gets a default
        /// under the temp folder.
        /// </summary>
        private void SetDefaults() {
            if (this._connection.HasReg) {
                try {
                    // Most installations have their estimates in the \ixrerio\data\estimates folder
                    var estPath = Path.Combine(this._connection.Location, @"ixrerio\data\estimates");

                    // Citrix environments will have their estimates in a <username-guid> folder in the data directory.
                    if (Directory.Exists(estPath)) {
                        // When the estimates folder has exactly one subdirectory, that
                        // subdirectory becomes the source. With zero subdirectories, or two or
                        // more, the estimates folder itself is kept.
                        var dirInfo = new DirectoryInfo(estPath);
                        var dirs = dirInfo.GetDirectories("*");
                        if (dirs.Length == 1)
                            estPath = dirs[0].FullName;
                    }

                    this._fromTbx.Text = estPath;
                } catch {
                    // no-op
                }
            }

            // For example "%TEMP%\GarroNia\estimates". MoveEstimates creates it if missing.
            var dataTransferPath = Path.Combine(Path.GetTempPath(), @"GarroNia\estimates");

            this._toTbx.Text = dataTransferPath;
        }

        /// <summary>
        /// Opens the shared folder browser at the current source path and writes back the choice
        /// only on OK, so cancelling leaves the box unchanged. _toBtn_Click reuses the same dialog
        /// and sets SelectedPath itself before showing it.
        /// </summary>
        private void _fromBtn_Click(object sender, EventArgs e) {
            this._folderBrowser.SelectedPath = this._fromTbx.Text;
            if (this._folderBrowser.ShowDialog() == DialogResult.OK) {
                this._fromTbx.Text = this._folderBrowser.SelectedPath;
            }
        }

        private void _toBtn_Click(object sender, EventArgs e) {
            this._folderBrowser.SelectedPath = this._toTbx.Text;
            if (this._folderBrowser.ShowDialog() == DialogResult.OK) {
                this._toTbx.Text = this._folderBrowser.SelectedPath;
            }
        }

        /// <summary>
        /// Checks only the source folder up front; MoveEstimates creates the destination as needed.
        /// </summary>
        private void _moveBtn_Click(object sender, EventArgs e) {
            var estPath = this._fromTbx.Text;
            if (!Directory.Exists(estPath)) {
                MessageBox.Show("Estimate location does not exist");
                return;
            }

            this.Cursor = Cursors.WaitCursor;
            this._statusLbl.Text = "";
            this._logInfo.Append("\r\nMoving Estimate files...\r\n");
            this._opLbl.Text = "Moving Estimate files...";

            // The counters start at zero on each click and are passed by ref, so recursive
            // MoveEstimates calls add to the same totals.
            int moved = 0, warnings = 0, errors = 0;

            // In the flat layout the archives sit directly in the source folder, and one call
            // handles them all. Any exception counts as a single error and ends the remaining
            // files of that call.
            if (Directory.GetFiles(estPath, "estimates.*.doc.zip").Length > 0) {
                try {
                    this.MoveEstimates(estPath, this._toTbx.Text, ref moved, ref warnings, ref errors);
                } catch (Exception ex) {
                    errors++;
                    this._logInfo.Append(string.Format("Exception: {0}", ex.Message));
                }
            } else {
                // each subdir should be a profile code named directory, i.e.: "=7E"
                foreach (var dir in Directory.GetDirectories(estPath)) {
                    // Each subdirectory has its own try, so a failing directory adds one error and
                    // the loop goes on. The '=' test looks at the full path, not just the last
                    // name, so a '=' higher up in the source path sends every subdirectory to the
                    // DirectoryInfo overload.
                    try {
                        if (!dir.Contains("=")) {
                            this.MoveEstimates(dir, this._toTbx.Text, ref moved, ref warnings, ref errors);
                        } else {
                            var dirInfo = new DirectoryInfo(dir);
                            this.MoveEstimates(dirInfo, this._toTbx.Text, ref moved, ref warnings, ref errors);
                        }
                    } catch (Exception ex) {
                        errors++;
                        this._logInfo.Append(string.Format("Exception: {0}", ex.Message));
                    }
                }
            }
            // The totals are appended once per click. Then the whole accumulated log goes both to
            // the session log and to the tool output.
            this._logInfo.AppendFormat("{0} Estimates moved, {1} Warnings, {2} Errors\r\n", moved, warnings, errors);
            var logInfo = this._logInfo.ToString();

            SessionLog.AddSessionAction("Estimate To DataTransfer", logInfo);
            this._supportTools.WriteOutput(logInfo);
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Replace characters that aren't valid in Windows file names, with a leading tilde
        /// </summary>
        /// <param name="code">estimate code to map.</param>
        /// <returns>Filename safe code value.</returns>
        private static string XfrCodeToFilename(string code) {
            // Uppercases the code, then escapes with a tilde. A tilde becomes two tildes, a mapped
            // character becomes a tilde plus its replacement, and anything else is copied.
            // Example: "a.b~c" becomes "A.B~C" and then "A~DB~~C". The initial capacity is only a
            // size hint; escapes grow the builder.
            var builder = new StringBuilder(code.Length);
            var upperCode = code.ToUpper();
            for (var idx = 0; idx < upperCode.Length; idx++) {
                var ch = upperCode[idx];
                var newCh = CodeCharToFilename(ch);
                if (newCh == '~') {
                    builder.AppendFormat("{0}{1}", '~', '~');
                } else if (newCh != ch) {
                    builder.AppendFormat("{0}{1}", '~', newCh);
                } else {
                    builder.Append(ch);
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// Maps invalid Windows filename characters to printable characters that are not already invalid.
        /// </summary>
        /// <param name="codeChar">invalid filename character.</param>
        /// <returns>safe replacement.</returns>
        private static char CodeCharToFilename(char codeChar) {
            // Characters that map to themselves ('!', '+', '-', '=' and every unlisted character,
            // '~' included) are copied without an escape, except '~', which XfrCodeToFilename
            // doubles. The replacement letters are all distinct, so each "~X" pair stands for
            // exactly one original character.
            switch (codeChar) {
                case ' ':
                    return 'S';
                case '!':
                    return '!';
                case '"':
                    return 'U';
                case '*':
                    return 'A';
                case '+':
                case '-':
                    return codeChar;
                case ',':
                    return 'O';
                case '.':
                    return 'D';
                case '/':
                    return 'F';
                case ':':
                    return 'C';
                case ';':
                    return 'E';
                case '<':
                    return 'L';
                case '=':
                    return codeChar;
                case '>':
                    return 'G';
                case '?':
                    return 'Q';
                case '\\':
                    return 'B';
                case '|':
                    return 'P';
                default:
                    return codeChar;
            }
        }

        /// <summary>
        /// Builds the controls and wires the Browse and Convert click handlers. Convert carries
        /// DialogResult.OK and Close carries Cancel, so when the form is shown modally, a Convert
        /// click also closes it after its handler returns.
        /// </summary>
        private void InitializeComponent() {
            this._locationGrp = new GroupBox();
            this._toBtn = new Button();
            this._toTbx = new TextBox();
            this._destLbl = new Label();
            this._estLbl = new Label();
            this._fromBtn = new Button();
            this._fromTbx = new TextBox();
            this._folderBrowser = new FolderBrowserDialog();
            this._opLbl = new Label();
            this._moveBtn = new Button();
            this._closeBtn = new Button();
            this._statusLbl = new Label();
            this._locationGrp.SuspendLayout();

            this.SuspendLayout();
            this._locationGrp.Controls.Add(this._toBtn);
            this._locationGrp.Controls.Add(this._toTbx);
            this._locationGrp.Controls.Add(this._destLbl);
            this._locationGrp.Controls.Add(this._estLbl);
            this._locationGrp.Controls.Add(this._fromBtn);
            this._locationGrp.Controls.Add(this._fromTbx);
            this._locationGrp.Location = new Point(8, 16);
            this._locationGrp.Name = "_locationGrp";
            this._locationGrp.Size = new Size(384, 144);
            this._locationGrp.TabIndex = 0;
            this._locationGrp.TabStop = false;
            this._locationGrp.Text = "Location Information";
            this._toBtn.Location = new Point(304, 102);
            this._toBtn.Name = "_toBtn";
            this._toBtn.Size = new Size(64, 24);
            this._toBtn.TabIndex = 12;
            this._toBtn.Text = "Browse...";
            this._toBtn.Click += new EventHandler(this._toBtn_Click);
            this._toTbx.Location = new Point(8, 104);
            this._toTbx.Name = "_toTbx";
            this._toTbx.Size = new Size(280, 20);
            this._toTbx.TabIndex = 10;
            this._toTbx.Text = "";
            this._destLbl.Location = new Point(8, 88);
            this._destLbl.Name = "_destLbl";
            this._destLbl.Size = new Size(280, 16);
            this._destLbl.TabIndex = 8;
            this._destLbl.Text = "Destination Folder";
            this._estLbl.Location = new Point(8, 24);
            this._estLbl.Name = "_estLbl";
            this._estLbl.Size = new Size(304, 16);
            this._estLbl.TabIndex = 2;
            this._estLbl.Text = "Estimate Files";
            this._fromBtn.Location = new Point(304, 38);
            this._fromBtn.Name = "_fromBtn";
            this._fromBtn.Size = new Size(64, 24);
            this._fromBtn.TabIndex = 6;
            this._fromBtn.Text = "Browse...";
            this._fromBtn.Click += new EventHandler(this._fromBtn_Click);
            this._fromTbx.Location = new Point(8, 40);
            this._fromTbx.Name = "_fromTbx";
            this._fromTbx.Size = new Size(280, 20);
            this._fromTbx.TabIndex = 4;
            this._fromTbx.Text = "";
            this._opLbl.Location = new Point(8, 168);
            this._opLbl.Name = "_opLbl";
            this._opLbl.Size = new Size(384, 16);
            this._opLbl.TabIndex = 2;
            this._moveBtn.DialogResult = DialogResult.OK;
            this._moveBtn.Location = new Point(16, 232);
            this._moveBtn.Name = "_moveBtn";
            this._moveBtn.Size = new Size(120, 24);
            this._moveBtn.TabIndex = 6;
            this._moveBtn.Text = "Convert Estimates";
            this._moveBtn.Click += new EventHandler(this._moveBtn_Click);
            this._closeBtn.DialogResult = DialogResult.Cancel;
            this._closeBtn.Location = new Point(152, 232);
            this._closeBtn.Name = "_closeBtn";
            this._closeBtn.Size = new Size(80, 24);
            this._closeBtn.TabIndex = 8;
            this._closeBtn.Text = "Close";
            this._statusLbl.Location = new Point(8, 184);
            this._statusLbl.Name = "_statusLbl";
            this._statusLbl.Size = new Size(384, 32);
            this._statusLbl.TabIndex = 4;
            this.AutoScaleBaseSize = new Size(5, 13);
            this.ClientSize = new Size(408, 262);
            this.Controls.Add(this._statusLbl);
            this.Controls.Add(this._closeBtn);
            this.Controls.Add(this._moveBtn);
            this.Controls.Add(this._opLbl);
            this.Controls.Add(this._locationGrp);
            this.Name = "EstimateToDT";
            this.Text = "Ixrerio Estimate Conversion Utility";
            this._locationGrp.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Build the output of the profile code based on the donated value.
        /// 
        /// Example: known code "2T" => "[2T] profile name", unknown code (with valid format) "7E" => "[7E]"
        /// </summary>
        /// <param name="profCode">PC value to translate into a string.</param>
        /// <returns>Profile name or [profile code] outputted</returns>
        private string CreateDirNameFromProfCode(string profCode) {
            // Uses the code as given, with no file-name escaping, before MoveEstimates joins it to
            // the destination path.
            string profileName;
            return this._profileCodesAndNames.TryGetValue(profCode, out profileName) ?
                string.Format("[{0}] {1}", profCode, profileName)
                : string.Format("[{0}]", profCode);
        }

        /// <summary>
        /// Handles a profile-code directory. It creates one destination subfolder named from the
        /// code after '=', copies each child's doc.zip as an .ESX file named from that child's
        /// code, and recurses into children that lack doc.zip. Example: "=2T" splits into "" and
        /// "2T", giving the folder "[2T] Customer 01". A name with no '=', or with two or more, is
        /// used whole.
        /// </summary>
        private void MoveEstimates(DirectoryInfo dir, string destPath, ref int moved, ref int warnings, ref int errors) {
            var estimates = dir.Name.Split(new[] {'='});
            var parents = estimates.Length == 2 ? estimates[1] : dir.Name;
            destPath = Path.Combine(destPath, this.CreateDirNameFromProfCode(parents));

            // An existing destination folder counts as one error and skips the whole directory, so
            // a rerun into the same destination leaves that folder's contents alone.
            if (!Directory.Exists(destPath)) {
                Directory.CreateDirectory(destPath);
                this._logInfo.AppendFormat("Created directory {0}\r\n", destPath);
            } else {
                this._logInfo.AppendFormat("Error:  destination folder \"{0}\" already exists.\r\n", destPath);
                errors++;

                return;
            }

            // A directory with no subdirectories is a warning, not an error, and its newly created
            // destination folder is left in place.
            if (dir.GetDirectories().Length == 0) {
                this._logInfo.AppendFormat("Warning:  no projects found in {0}\r\n", dir.FullName);
                warnings++;
                return;
            }

            // A child without doc.zip recurses with this folder's destPath, so nested code
            // directories produce nested destination folders, each with the same exists check and
            // warning rule.
            foreach (var d in dir.GetDirectories()) {
                var docPath = d.FullName + @"\doc.zip";
                if (!File.Exists(docPath)) {
                    this.MoveEstimates(d, destPath, ref moved, ref warnings, ref errors);
                } else {
                    var docFile = new FileInfo(docPath);

                    // Update forces an immediate repaint, so the label shows the current file
                    // while this loop runs on the UI thread.
                    this._statusLbl.Text = docFile.FullName;
                    this.Update();

                    // output file name will be the estimate code following the '=' in the directory name
                    if (docFile.Directory != null) {
                        // The folder holding doc.zip must have '=' in its name, because index 1 is
                        // the text after the first '='. Example: "=x.1" gives "X~D1.ESX". Without
                        // '=', index 1 throws, and _moveBtn_Click counts one error for the whole
                        // top-level directory. CopyTo does not overwrite, so an existing target
                        // file also throws.
                        var fileName = Path.Combine(destPath, XfrCodeToFilename(docFile.Directory.Name.Split(new []{'='})[1]) + ".ESX");
                        docFile.CopyTo(fileName);
                        this._logInfo.AppendFormat("File moved: {0} --> {1}\r\n", docFile.FullName, fileName);
                    }

                    moved++;
                }
            }
        }

        /// <summary>
        /// Handles the flat layout: files named estimates.&lt;code&gt;.doc.zip in srcPath are
        /// copied straight into destPath. Unlike the DirectoryInfo overload, an existing
        /// destination folder is accepted, and name clashes are checked file by file.
        /// </summary>
        private void MoveEstimates(string srcPath, string destPath, ref int moved, ref int warnings, ref int errors) {
            if (!Directory.Exists(destPath)) {
                Directory.CreateDirectory(destPath);
                this._logInfo.AppendFormat("Created directory {0}\r\n", destPath);
            }

            var estimates = Directory.GetFiles(srcPath, "estimates.*.doc.zip");
            // Finding no matching files counts as one warning, and the destination folder created
            // above is kept.
            if (estimates.Length == 0) {
                this._logInfo.AppendFormat("Warning:  no projects found in {0}\r\n", srcPath);
                warnings++;
                return;
            }

            foreach (var estimate in estimates) {
                // Strips ".doc.zip" and the 10-character "estimates." prefix, then joins the
                // dot-separated parts in reverse. The last part is followed by a space, middle
                // parts by "~S", and the first part by nothing. Example: "estimates.A.B.C.doc.zip"
                // gives "A.B.C" and then "C B~SA.ESX". Two parts "X.Y" give "Y X.ESX", and a
                // single "X" gives "X .ESX".
                var estCode = Path.GetFileName(estimate).Replace(".doc.zip", string.Empty).Remove(0, 10);
                var fileName = string.Empty;
                var parts = estCode.Split('.');
                for (var idx = parts.Length - 1; idx >= 0; idx--) {
                    fileName +=  parts[idx] + (idx == parts.Length - 1 ? " " : idx == 0 ? "" : "~S");
                }
                fileName += ".ESX";
                var destination = Path.Combine(destPath, fileName);
                // An existing file counts as an error and is skipped, so earlier output is not
                // overwritten and the loop moves on to the next file.
                if (File.Exists(destination)) {
                    this._logInfo.AppendFormat("Error:  destination file \"{0}\" already exists.\r\n", destination);
                    errors++;
                } else {
                    this._statusLbl.Text = destination;
                    this.Update();
                    File.Copy(estimate, destination);
                    this._logInfo.AppendFormat("File moved: {0} --> {1}\r\n", estimate, destination);
                    moved++;
                }
            }
        }
    }
}
