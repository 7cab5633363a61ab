/*
 * Runs a dialog that picks where application data lives: on this machine, in a shared folder, or
 * in both. It then creates or checks the data folders and shared "common" folders for that choice.
 * ShowIfNeeded first tries the choice handed over by setup without showing anything, and opens the
 * dialog only when that attempt fails or setup supplied no local path. The OK button reruns the
 * same DoOK path, which turns the radio buttons into paths (GetDataPath), picks create, validate
 * or skip per path (DetermineActions), acts, and in Both mode writes a desktop shortcut. Folders
 * made along the way go into a static list, so a failed attempt or Cancel can remove them; success
 * clears the list so they stay.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using Core.Data;
using Core.Sys;
using Core.Data.Res;

namespace Core.UI
{
	//--------------------------------------------------------------------------------------------
	/// <summary>*****NEEDS TO BE REVIEWED****</summary>
	public class NetworkTypicalForm : FormBase
	{
		/// <summary>
		/// Returns a suggested common path for a given data path; CreateCommonPath calls it for
		/// shared data paths when setup gave no common path.
		/// </summary>
		public delegate string CommonPathDefaultDelegate(string dataPath);

		/// <summary>
		/// Static, so every instance of the form shares it. Holds only folders that CreateIfNeeded
		/// actually made. DeleteCreatedDirectories removes them, and DoOK empties the list on
		/// success so those folders survive.
		/// </summary>
		private static List<string> _createdDirectories = new List<string>();
		private string _dataPath = string.Empty;
		/// <summary>
		/// Relative to a data or common folder; HasConfigFile treats a folder as belonging to an
		/// install only when this file is there.
		/// </summary>
		private const string _config = @"core\config.xml";
		private string _localDataPath;			// can be empty if neither data path is local
		private string _bothDataPath;			// only filled in if _radioButtonBoth.Checked at OK
		/// <summary>
		/// Common path passed in by setup. In the non-typical branch of CreateCommonPath it comes
		/// before any default; in the typical branch it is a fallback after other installed
		/// versions.
		/// </summary>
		private string _commonPath;
		private CommonPathDefaultDelegate _commonPathDefaultFunction;
		/// <summary>
		/// Error from the silent attempt in ShowIfNeeded, shown by Application_Idle_Error once the
		/// dialog is up.
		/// </summary>
		private string _delayedError;
		/// <summary>
		/// The four actions are set by DetermineActions and read by DoOK in the order typical data,
		/// typical common, network data, network common.
		/// </summary>
		private PathAction _typicalData;
		private PathAction _typicalCommon;
		private PathAction _networkData;
		private PathAction _networkCommon;

		//--------------------------------------------------------------------------------------------
		public NetworkTypicalForm()
		{
			InitializeComponent();
			this.ReplaceLanguage();	// do this last - will go through all children so it includes us
		}

		//--------------------------------------------------------------------------------------------
		public void Initialize()
		{
			// DefaultLocalDataPath deletes an existing folder at the default location before
			// returning it, so this call changes the disk. FormattedPath then gives the path one
			// trailing backslash.
			_localDataPath = FormattedPath(DefaultLocalDataPath());
		}

		//--------------------------------------------------------------------------------------------
		public DialogResult ShowIfNeeded(Form owner, NetworkTypicalFormValues setupValues,
			ApplicationData.BoolEnum previousInstallIsNetwork)
		{
			if (setupValues != null)
			{
				// Stored before the LocalDataPath test so a later OK press can still use them when
				// the silent attempt is skipped.
				_commonPath = setupValues.CommonPath;
				_commonPathDefaultFunction = setupValues.CommonPathDefaultFunction;
				// Silent configuration is tried only when setup supplied a local data path;
				// otherwise the dialog just opens with its current settings.
				if (!string.IsNullOrEmpty(setupValues.LocalDataPath))
				{
					_localDataPath = FormattedPath(setupValues.LocalDataPath);

					// A missing data path means local data, which the comparison in the Network
					// branch below then selects.
					if (string.IsNullOrEmpty(setupValues.DataPath))
						setupValues.DataPath = setupValues.LocalDataPath;

					string optionalPath = setupValues.OptionalNetworkPath;
					if (string.IsNullOrEmpty(optionalPath))
						optionalPath = GetPreviousOptionalPath();
					// Both is chosen when setup named an optional shared path, or when a
					// workstation shortcut from an earlier install on the desktop yields one.
					bool bothState = !string.IsNullOrEmpty(optionalPath);

					// All three are cleared first; setting Checked raises CheckedChanged, which
					// enables or disables the path box and Browse button to match.
					_radioButtonLocal.Checked = false;
					_radioButtonNetwork.Checked = false;
					_radioButtonBoth.Checked = false;
					if (bothState)
					{
						_radioButtonBoth.Checked  = true;
						_textBoxPath.Text = optionalPath;
					}
					else if (setupValues.DataPath != setupValues.LocalDataPath)
					{
						_radioButtonNetwork.Checked = true;
						_textBoxPath.Text = setupValues.DataPath;
					}
					else
						_radioButtonLocal.Checked  = true;

					// Applied before DoOK so the silent attempt uses the type an earlier install
					// fixed. With No, any Both or Network choice made above is replaced by Local.
					if (previousInstallIsNetwork != ApplicationData.BoolEnum.None)
						RestrictToNetworkType(previousInstallIsNetwork == ApplicationData.BoolEnum.Yes);

					// Success returns OK without ever showing the dialog; callers then read the
					// chosen paths through DataPath and LocalDataPath.
					if (DoOK(out _delayedError))
						return DialogResult.OK;

					// Do our dialog after the dispose of setup.exe
					Application.Idle += new EventHandler(Application_Idle_Error);
				}
			}

			// Once an earlier install has fixed the type, only that type can be picked. After a
			// failed silent attempt this repeats the restriction already made above.
			if (previousInstallIsNetwork != ApplicationData.BoolEnum.None)
				RestrictToNetworkType(previousInstallIsNetwork == ApplicationData.BoolEnum.Yes);

			// Modal; OkBtn_Click sets OK only after DoOK succeeds, while the Cancel button gives
			// Cancel.
			return ShowDialog(owner);
		}

		#region Windows Form Designer generated code

		#region private void InitializeComponent()
		/// <summary>
		/// Local starts checked and the path box and Browse start disabled, which matches what
		/// EnableBasedOnSelection sets for Local.
		/// </summary>
		private void InitializeComponent()
		{
			this._radioButtonLocal = new System.Windows.Forms.RadioButton();
			this._radioButtonNetwork = new System.Windows.Forms.RadioButton();
			this._radioButtonBoth = new System.Windows.Forms.RadioButton();
			this._buttonOK = new System.Windows.Forms.Button();
			this._buttonCancel = new System.Windows.Forms.Button();
			this._labelPath = new System.Windows.Forms.Label();
			this._browseDialogPath = new System.Windows.Forms.FolderBrowserDialog();
			this._textBoxPath = new System.Windows.Forms.TextBox();
			this._buttonBrowse = new System.Windows.Forms.Button();
			this._labelLocal = new System.Windows.Forms.Label();
			this._labelNetwork = new System.Windows.Forms.Label();
			this._labelBoth = new System.Windows.Forms.Label();
			this._groupBox = new System.Windows.Forms.GroupBox();
			this._groupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// _radioButtonLocal
			// 
			this._radioButtonLocal.Checked = true;
			this._radioButtonLocal.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._radioButtonLocal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._radioButtonLocal.Location = new System.Drawing.Point(10, 15);
			this._radioButtonLocal.Name = "_radioButtonLocal";
			this._radioButtonLocal.Size = new System.Drawing.Size(420, 24);
			this._radioButtonLocal.TabIndex = 0;
			this._radioButtonLocal.TabStop = true;
			this._radioButtonLocal.Text = "&Local Data";
			this._radioButtonLocal.CheckedChanged += new System.EventHandler(this._radioButtonLocal_CheckedChanged);
			// 
			// _radioButtonNetwork
			// 
			this._radioButtonNetwork.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._radioButtonNetwork.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._radioButtonNetwork.Location = new System.Drawing.Point(10, 65);
			this._radioButtonNetwork.Name = "_radioButtonNetwork";
			this._radioButtonNetwork.Size = new System.Drawing.Size(420, 24);
			this._radioButtonNetwork.TabIndex = 2;
			this._radioButtonNetwork.Text = "&Network Data";
			this._radioButtonNetwork.CheckedChanged += new System.EventHandler(this._radioButtonNetwork_CheckedChanged);
			// 
			// _radioButtonBoth
			// 
			this._radioButtonBoth.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._radioButtonBoth.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._radioButtonBoth.Location = new System.Drawing.Point(10, 120);
			this._radioButtonBoth.Name = "_radioButtonBoth";
			this._radioButtonBoth.Size = new System.Drawing.Size(420, 24);
			this._radioButtonBoth.TabIndex = 4;
			this._radioButtonBoth.Text = "&Both Local and Network Data";
			this._radioButtonBoth.CheckedChanged += new System.EventHandler(this._radioButtonBoth_CheckedChanged);
			// 
			// _buttonOK
			// 
			this._buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._buttonOK.Location = new System.Drawing.Point(290, 251);
			this._buttonOK.Name = "_buttonOK";
			this._buttonOK.TabIndex = 1;
			this._buttonOK.Text = "OK";
			this._buttonOK.Size = new System.Drawing.Size(75, 23);
			this._buttonOK.Click += new System.EventHandler(this.OkBtn_Click);
			// 
			// _buttonCancel
			// 
			this._buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._buttonCancel.Location = new System.Drawing.Point(375, 251);
			this._buttonCancel.Name = "_buttonCancel";
			this._buttonCancel.TabIndex = 2;
			this._buttonCancel.Text = "Cancel";
			this._buttonCancel.Size = new System.Drawing.Size(75, 23);
			this._buttonCancel.Click += new System.EventHandler(this.CancelBtn_Click);
			// 
			// _labelPath
			// 
			this._labelPath.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._labelPath.Location = new System.Drawing.Point(15, 198);
			this._labelPath.Name = "_labelPath";
			this._labelPath.TabIndex = 6;
			this._labelPath.Text = "Network Data &Path:";
			this._labelPath.Size = new System.Drawing.Size(110, 20);
			this._labelPath.TextAlign = ContentAlignment.MiddleRight;
			// 
			// _textBoxPath
			// 
			this._textBoxPath.Enabled = false;
			this._textBoxPath.Location = new System.Drawing.Point(130, 196);
			this._textBoxPath.MaxLength = 150;
			this._textBoxPath.Name = "_textBoxPath";
			this._textBoxPath.TabIndex = 7;
			this._textBoxPath.Size = new System.Drawing.Size(220, 20);
			// 
			// _buttonBrowse
			// 
			this._buttonBrowse.Enabled = false;
			this._buttonBrowse.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._buttonBrowse.Location = new System.Drawing.Point(355, 196);
			this._buttonBrowse.Name = "_buttonBrowse";
			this._buttonBrowse.TabIndex = 8;
			this._buttonBrowse.Text = "Bro&wse";
			this._buttonBrowse.Size = new System.Drawing.Size(75, 23);
			this._buttonBrowse.Click += new System.EventHandler(this._buttonBrowse_Click);
			// 
			// _labelLocal
			// 
			this._labelLocal.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._labelLocal.Location = new System.Drawing.Point(30, 40);
			this._labelLocal.Name = "_labelLocal";
			this._labelLocal.TabIndex = 1;
			this._labelLocal.Text = "Data resides on this machine and will only be accessible to this user.";
			this._labelLocal.Size = new System.Drawing.Size(400, 25);
			// 
			// _labelNetwork
			// 
			this._labelNetwork.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._labelNetwork.Location = new System.Drawing.Point(30, 90);
			this._labelNetwork.Name = "_labelNetwork";
			this._labelNetwork.TabIndex = 3;
			this._labelNetwork.Text = "Data resides in a shared location and will be accessible to multiple users.";
			this._labelNetwork.Size = new System.Drawing.Size(400, 30);
			// 
			// _labelBoth
			// 
			this._labelBoth.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._labelBoth.Location = new System.Drawing.Point(30, 145);
			this._labelBoth.Name = "_labelBoth";
			this._labelBoth.TabIndex = 5;
			this._labelBoth.Text = "Data resides on this machine and in a shared location.  (A special shortcut will be provided on the Desktop to access the Network version.)";
			this._labelBoth.Size = new System.Drawing.Size(400, 47);
			// 
			// _groupBox
			// 
			this._groupBox.Controls.Add(this._radioButtonNetwork);
			this._groupBox.Controls.Add(this._radioButtonLocal);
			this._groupBox.Controls.Add(this._labelBoth);
			this._groupBox.Controls.Add(this._labelNetwork);
			this._groupBox.Controls.Add(this._labelLocal);
			this._groupBox.Controls.Add(this._radioButtonBoth);
			this._groupBox.Controls.Add(this._buttonBrowse);
			this._groupBox.Controls.Add(this._labelPath);
			this._groupBox.Controls.Add(this._textBoxPath);
			this._groupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._groupBox.Location = new System.Drawing.Point(10, 10);
			this._groupBox.Name = "_groupBox";
			this._groupBox.Size = new System.Drawing.Size(440, 231);
			this._groupBox.TabIndex = 0;
			this._groupBox.TabStop = false;
			// 
			// NetworkTypicalForm
			// 
			this.AcceptButton = this._buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this._buttonCancel;
			this.ClientSize = new System.Drawing.Size(464, 285);
			this.Controls.Add(this._groupBox);
			this.Controls.Add(this._buttonCancel);
			this.Controls.Add(this._buttonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NetworkTypicalForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Data Configuration";
			this._groupBox.ResumeLayout(false);
			this._groupBox.PerformLayout();
			this.ResumeLayout(false);
		}
		private System.Windows.Forms.RadioButton _radioButtonLocal;
		private System.Windows.Forms.RadioButton _radioButtonNetwork;
		private System.Windows.Forms.RadioButton _radioButtonBoth;
		private System.Windows.Forms.Button _buttonOK;
		private System.Windows.Forms.Button _buttonCancel;
		private System.Windows.Forms.Label _labelPath;
		private System.Windows.Forms.TextBox _textBoxPath;
		private System.Windows.Forms.Button _buttonBrowse;
		private System.Windows.Forms.Label _labelLocal;
		private System.Windows.Forms.Label _labelNetwork;
		private System.Windows.Forms.Label _labelBoth;
		private System.Windows.Forms.GroupBox _groupBox;
		#endregion

		private FolderBrowserDialog _browseDialogPath;

		#endregion

		//--------------------------------------------------------------------------------------------
		public string DataPath
		{
			// In Local and Both modes this is the local path; in Network mode it is the shared
			// path. GetDataPath sets it.
			get { return _dataPath; }
		}

		//--------------------------------------------------------------------------------------------
		public string LocalDataPath
		{
			get	{ return _localDataPath; }
		}

		//--------------------------------------------------------------------------------------------
		public bool IsNetwork
		{
			// Only the Network button counts, so Both mode returns false here.
			get { return _radioButtonNetwork.Checked; }
		}

		//--------------------------------------------------------------------------------------------
		private void RestrictToNetworkType(bool network)
		{
			// With true, Network is the only enabled button and is checked. With false, Network is
			// disabled, Local is checked, and Both stays selectable but unchecked.
			_radioButtonNetwork.Checked = network;
			_radioButtonNetwork.Enabled = network;
			_labelNetwork.Enabled = network;

			_radioButtonLocal.Checked = !network;
			_radioButtonLocal.Enabled = !network;
			_labelLocal.Enabled = !network;

			_radioButtonBoth.Checked = false;
			_radioButtonBoth.Enabled = !network;
			_labelBoth.Enabled = !network;
		}

		//--------------------------------------------------------------------------------------------
		private static string FormattedPath(string value)
		{
			// Example: "C:/Data/X/" becomes "C:\Data\X\" after the replace, "C:\Data\X" after
			// stripping, and "C:\Data\X\" at the end. Null or empty input gives an empty string,
			// not a lone backslash.
			if (string.IsNullOrEmpty(value))
				return string.Empty;
			return StrippedPath(value.Replace('/', '\\')) + "\\";
		}

		//--------------------------------------------------------------------------------------------
		private static string StrippedPath(string path)
		{
			if (path == null)
				return string.Empty;
			// Removes every trailing backslash, so several trailing separators collapse to none,
			// and a drive root such as "C:\" becomes "C:".
			return path.TrimEnd('\\');
		}

		//--------------------------------------------------------------------------------------------
		private static string DefaultLocalDataPath()
		{
			// Machine-wide application data folder, the same for all users of the machine.
			string common = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);	// NOTE: not ApplicationData
			string ixrerio = Path.Combine(common, Paths.VersionDirName);
			string product = Path.Combine(ixrerio, Paths.ProductDirName);
			try
			{
				// An existing folder at the default location is deleted with its contents. Its
				// recorded common folder is deleted too, but only when VersionData lists no other
				// version in the suite.
				if (Directory.Exists(product))
				{
					string reason;
					string configCommonPath;
					if ((VersionData.AllOtherVersionsInSuite.Length == 0)
						&& (Paths.GetCommonPath(product, out configCommonPath, out reason))
						&& configCommonPath != null && Directory.Exists(configCommonPath))
					{
						Directory.Delete(configCommonPath, true);
					}
					Directory.Delete(product, true);
				}
			}
			catch (Exception)
			{
				// ignore if cannot blow away the default local data path...
				//	e.g. could be a symbolic link to a shared location...
			}

			// The path is returned whether the deletion failed or the folder never existed;
			// CreateDataPath makes it later.
			return product;
		}

		//--------------------------------------------------------------------------------------------
		private void SetFocusToPath(DialogResult result, MessageDialog dialog)
		{
			// Callback for the error box; it returns focus to the path box whatever the box
			// returned.
			_textBoxPath.Focus();
		}

		//--------------------------------------------------------------------------------------------
		private static bool GetDesktopDirectory(out string dir, out string reason)
		{
			// Reads the "Common Desktop" value under the current user's Shell Folders key. Only
			// when that lookup gives null does it fall back to the user's own desktop folder.
			dir = Registry.GetValue(RegistryRootEnum.CurrentUser,
				@"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders",
				"Common Desktop");
			if (dir != null)
			{
				reason = null;
				return true;
			}
			try
			{
				dir = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
				reason = null;
				return true;
			}
			catch (Exception ex)
			{
				// reason is set only here, and dir is then still null from the registry lookup.
				reason = ex.Message;
			}
			return false;
		}

		//--------------------------------------------------------------------------------------------
		private static string[] PreviousVersionRegistryKeys
		{
			get
			{
				List<string> searchList = new List<string>();
				// Exactly one key is returned, chosen by the build product;
				// GetPreviousOptionalPath reads the Software value under it.
				switch (BuildType.Product)
				{
					case BuildProductEnum.RMD:
						searchList.Add(@"Software\Fendanex\XactRemodel27");
						break;

					case BuildProductEnum.IXRERIO_UK:
						searchList.Add(@"Software\Fendanex\JalterelUK27");
						break;

					default:
						searchList.Add(@"Software\Fendanex\Jalterel27");
						break;
				}
				return searchList.ToArray();
			}
		}

		//--------------------------------------------------------------------------------------------
		[NotNull]
		private static string GetVersionSpecificDataSubfolder(BuildProductEnum product)
		{
			// Example: major 27, non-RMD, not historical gives "Jalterel27". If historical with
			// minor 5, it gives "Jalterel27.5".
			string VersionSpecificDataSubfolder = product == BuildProductEnum.RMD ?
				"Remodeler" : "Jalterel";
			VersionSpecificDataSubfolder += BuildNo.MAJOR_VERSION;
			if (VersionData.IsHistoricalVersion)
				VersionSpecificDataSubfolder += "." + BuildNo.MINOR_VERSION;
			return VersionSpecificDataSubfolder;
		}

		//--------------------------------------------------------------------------------------------
		[CanBeNull]
		private static string GetPreviousOptionalPath()
		{
			// we're assuming the previous installation included setup, so the shortcut
			// was hand-crafted properly with the data path, as well as other properties

			try
			{
				// COM shell object, used here only to open existing .lnk files and read their
				// target and arguments.
				IWshRuntimeLibrary.WshShell shell = new IWshRuntimeLibrary.WshShellClass();

				string dir, reason;
				// With no desktop folder there is no shortcut to find, so there is no previous
				// optional path.
				if (GetDesktopDirectory(out dir, out reason) == false)	// this is the Common folder
					return "";											//    there is no other "Public" folder!

				foreach (string keyName in PreviousVersionRegistryKeys)
				{
					string previousSoftware = Registry.GetValue(RegistryRootEnum.LocalMachine, keyName, "Software");
					if (!string.IsNullOrEmpty(previousSoftware))
					{
						// A matching shortcut targets x.exe in the core folder under the previous
						// install's Software directory; CreateShortcutWsh uses the same exe name
						// for the current install.
						string exeFile = Path.Combine(Path.Combine(previousSoftware, "core"), "x.exe");

						if (!string.IsNullOrEmpty(dir) && Directory.Exists(dir))
						{
							DirectoryInfo dirInfo = new DirectoryInfo(dir);

							// note recurse sub-directories
							foreach (FileInfo file in dirInfo.GetFiles("*" + _workstationLinkEnding,
								SearchOption.AllDirectories))
							{
								IWshRuntimeLibrary.IWshShortcut shortcut =
									(IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(file.FullName);
								if (shortcut.TargetPath.StartsWith(exeFile,
									StringComparison.CurrentCultureIgnoreCase))
								{
									string dataPath = GetDataPathFromArguments(shortcut.Arguments);
									if (!string.IsNullOrEmpty(dataPath))
									{
										// The old data folder is replaced by a sibling named for
										// this version. For example, "\\srv\share\Old" gives
										// "\\srv\share" combined with the folder from
										// GetVersionSpecificDataSubfolder.
										string parent = Directory.GetParent(dataPath).FullName;
										return Path.Combine(parent, GetVersionSpecificDataSubfolder(BuildType.Product));
									}
								}
							}
						}
					}
				}

				return "";
			}
			catch (Exception)
			{
				// Any failure, such as the COM object or an unreadable shortcut, just means no
				// previous path.
				return "";
			}
		}

		//--------------------------------------------------------------------------------------------
		private static string GetDataPathFromArguments(string args)
		{
			if (string.IsNullOrEmpty(args))
				return "";
			// IndexOf returns -1 when "/p " is missing, so index becomes 1 and the range test
			// fails. Otherwise index points at the space after "/p".
			int index = args.IndexOf("/p ", StringComparison.Ordinal) + 2;
			if (index >= 2 && index < args.Length - 1)
			{
				// Example: for /p "C:\Data\X", index is 2 and args[3] is a quote. Splitting the
				// rest on quotes gives a blank, C:\Data\X and a blank, so element 1 is returned.
				// For /p C:\Data, args[3] is C, and splitting " C:\Data" on spaces gives an empty
				// string and then C:\Data.
				char quote = (args[index + 1] == '"') ? '"' : ' ';				// " is kind of a cop-out...
				string[] strings = args.Substring(index).Split(quote);
				// if there was no space/quote at the end of the directory name
				if (strings.Length > 1)
					return strings[1];
			}
			return "";
		}

		//--------------------------------------------------------------------------------------------
		private const string _workstationLinkEnding = " Workstation.lnk";
		//--------------------------------------------------------------------------------------------
		public static bool GetOptionalShortcutFilename(out string filename, out string reason)
		{
			// Stays null unless the desktop folder is found; on false, reason comes from
			// GetDesktopDirectory.
			filename = null;

			string dir;
			if (GetDesktopDirectory(out dir, out reason) == false)
				return false;
			// The display product name plus " Workstation.lnk", the same ending that
			// GetPreviousOptionalPath searches for.
			filename = Path.Combine(dir,
				ApplicationData.GetProductForDisplay(true) + _workstationLinkEnding);
			return true;
		}

		//--------------------------------------------------------------------------------------------
		private bool CreateOptionalShortcut(out string reason)
		{
			string filename;
			if (GetOptionalShortcutFilename(out filename, out reason) == false)
				return false;

			// DoOK calls this only in Both mode, after every folder has been prepared.
			return CreateShortcutWsh(filename, out reason);
		}

		//--------------------------------------------------------------------------------------------
		private bool CreateShortcutWsh(string filename, out string reason)
		{
			reason = null;
			try
			{
				IWshRuntimeLibrary.WshShell shell = new IWshRuntimeLibrary.WshShellClass();

				IWshRuntimeLibrary.IWshShortcut shortcut =
					(IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(filename);
				string executableDir = Path.GetDirectoryName(Application.ExecutablePath);
				// The target is x.exe beside the running program, and the icon is taken from that
				// same file.
				shortcut.TargetPath = Path.Combine(executableDir, "x.exe");
				// Writes /p "path" with no trailing backslash, the form GetDataPathFromArguments
				// reads back. StrippedPath turns a null _bothDataPath into an empty string.
				shortcut.Arguments = "/p \"" + StrippedPath(_bothDataPath) + "\"";
				shortcut.IconLocation = Path.Combine(executableDir, "x.exe") + ", 0";
				shortcut.WorkingDirectory = executableDir;
				shortcut.Description = Paths.ProductDirName + " Optional Network Data Path";
				shortcut.Save();
			}
			catch (Exception e)
			{
				// Failures from the COM object or Save come back as the message text with false.
				reason = e.Message;
				return false;
			}
			return true;
		}

		//--------------------------------------------------------------------------------------------
		public static bool DeleteOptionalShortcut(out string reason)
		{
			string path;
			if (GetOptionalShortcutFilename(out path, out reason) == false)
				return false;

			try
			{
				// A shortcut that is already gone counts as success.
				if (File.Exists(path))
					File.Delete(path);
			}
			catch (Exception e)
			{
				reason = e.Message;
				return false;
			}
			return true;
		}

		//--------------------------------------------------------------------------------------------
		private void EnableBasedOnSelection()
		{
			// Network and Both both need the path entry. If no button is checked, as happens
			// briefly while ShowIfNeeded clears them, nothing changes.
			if (_radioButtonLocal.Checked)
			{
				_buttonBrowse.Enabled = false;
				_textBoxPath.Enabled = false;
			}
			else if (_radioButtonNetwork.Checked)
			{
				_buttonBrowse.Enabled = true;
				_textBoxPath.Enabled = true;
			}
			else if (_radioButtonBoth.Checked)
			{
				_buttonBrowse.Enabled = true;
				_textBoxPath.Enabled = true;
			}
		}

		//--------------------------------------------------------------------------------------------
		/// <summary>Get and validate data path</summary>
		/// <param name="reason">Failure reason if any</param>
		/// <returns>true on success; false on failure</returns>
		private bool DoOK(out string reason)
		{
			// Fails before touching the disk when the typed shared path fails
			// Paths.SimpleNetworkPathValidation.
			if (!GetDataPath(out reason))
				return false;

			DetermineActions();

			// Removes folders left by an earlier failed attempt, so a retry with a different path
			// does not leave them behind.
			DeleteCreatedDirectories();

			string bothPath;

			// check local data path only if we are configuring it
			switch (_typicalData)
			{
				case PathAction.Create:
					if (!CreateDataPath(_dataPath, out reason))
						return false;
					break;

				case PathAction.Validate:
					if (!ValidateDataPath(_dataPath, false, out reason))
						return false;
					break;
			}

			// check local common path only if we are configuring it
			switch (_typicalCommon)
			{
				case PathAction.Create:
					// isTypical is true here in every case, because DetermineActions sets
					// _typicalCommon to Create only in Local or Both mode.
					if (!CreateCommonPath(_dataPath, _radioButtonLocal.Checked || _radioButtonBoth.Checked,
						_commonPath, _commonPathDefaultFunction, out reason))
					{
						return false;
					}
					break;

				case PathAction.Validate:
					if (!ValidateCommonPath(_dataPath, true, false, out reason))
						return false;
					break;
			}

			// In Both mode the network steps work on the typed shared path. In Network mode
			// _dataPath already is that path. In Local mode both network actions are Skip.
			bothPath = _radioButtonBoth.Checked ? _bothDataPath : _dataPath;

			// check network data path only if we are configuring it
			switch (_networkData)
			{
				case PathAction.Create:
					if (!CreateDataPath(bothPath, out reason))
						return false;
					break;

				case PathAction.Validate:
					// The flag selects the "install network first" wording in HasConfigFile, since
					// Both mode only validates and never creates shared data.
					if (!ValidateDataPath(bothPath, _radioButtonBoth.Checked, out reason))
						return false;
					break;
			}

			// check network common path only if we are configuring it
			switch (_networkCommon)
			{
				case PathAction.Create:
					// A shared common folder is never borrowed from other versions;
					// CreateCommonPath's non-typical branch takes it from setup, the default
					// delegate or the user.
					if (!CreateCommonPath(bothPath, false,
						_commonPath, _commonPathDefaultFunction, out reason))
					{
						return false;
					}
					break;

				case PathAction.Validate:
					if (!ValidateCommonPath(bothPath, false, _radioButtonBoth.Checked, out reason))
						return false;
					break;
			}

			// note that the local data path will always be configured if there is one
			//	even if we are putting everything on the network (doesn't hurt anything
			//		because even though it isn't used the word will get out - e.g. a large pictures issue)
			if (_localDataPath != _dataPath)
				if (!CreateDataPath(_localDataPath, out reason))
					return false;

			// The shortcut is written last, so it only points at a shared path that has passed
			// validation.
			if (_radioButtonBoth.Checked)
				if (!CreateOptionalShortcut(out reason))
					return false;

			// we succeeded, so don't dump all the created directories!
			_createdDirectories.Clear();

			return true;
		}

		//--------------------------------------------------------------------------------------------
		public static void DeleteCreatedDirectories()
		{
			try
			{
				// Folders are removed with all their contents. A failure stops the loop and skips
				// the Clear, so a later call retries; folders already gone fail the Exists test.
				foreach (string dir in _createdDirectories)
				{
					if (Directory.Exists(dir))
						Directory.Delete(dir, true);
				}
				_createdDirectories.Clear();
			}
			catch (Exception)
			{
				// ignore - this is just for our best attempt to clean up
			}
		}

		//--------------------------------------------------------------------------------------------
		private static bool CreateIfNeeded(string path, out string reason)
		{
			reason = null;
			try
			{
				// An existing folder is neither changed nor recorded, so cleanup never deletes
				// something that was there before.
				if (!Directory.Exists(path))
				{
					Directory.CreateDirectory(path);
					_createdDirectories.Add(path);
				}
				return true;
			}
			catch (Exception e)
			{
				reason = e.Message;
			}
			return false;
		}

		//--------------------------------------------------------------------------------------------
		private static bool IsEmpty(string path, bool skipBackup)
		{
			// Example: a tree holding only empty folders counts as empty. With skipBackup, a
			// folder named backup in any letter case is ignored at any depth, even if it holds
			// files.
			foreach (string dir in Directory.GetDirectories(path))
			{
				if (skipBackup)
				{
					DirectoryInfo dirInfo = new DirectoryInfo(dir);
					if (string.Compare(dirInfo.Name, "backup", true) == 0)
						continue;
				}
				if (IsEmpty(dir, skipBackup) == false)
					return false;
			}
			if (Directory.GetFiles(path).Length > 0)
				return false;
			return true;
		}

		//--------------------------------------------------------------------------------------------
		private static bool NotExistsOrEmpty(string path, bool skipBackup)
		{
			// A missing folder counts as free to use.
			if (!Directory.Exists(path))
				return true;
			return IsEmpty(path, skipBackup);
		}

		//--------------------------------------------------------------------------------------------
		private void DetermineActions()
		{
			// Every action starts at Skip, so a mode leaves alone any path it does not set.
			_typicalData = _typicalCommon = _networkData = _networkCommon = PathAction.Skip;

			// Local and Both always create the local data folder. The local common folder is
			// created only when no other version of the suite is installed; otherwise it must come
			// from an existing one and is only validated.
			if (_radioButtonLocal.Checked || _radioButtonBoth.Checked)
			{
				_typicalData = PathAction.Create;
				_typicalCommon = PathAction.Validate;

				if (VersionData.AllOtherVersionsInSuite.Length == 0)
					_typicalCommon = PathAction.Create;
			}

			// Network mode creates a missing or empty shared folder and otherwise requires an
			// existing install there. The common action copies the data one.
			if (_radioButtonNetwork.Checked)
			{
				_networkData = PathAction.Validate;
				if (NotExistsOrEmpty(_dataPath, false))
					_networkData = PathAction.Create;
				_networkCommon = _networkData;
			}
			else if (_radioButtonBoth.Checked)
			{
				// Both mode never creates shared folders; they must already hold an install.
				_networkData = PathAction.Validate;
				_networkCommon = PathAction.Validate;
			}
		}

		//--------------------------------------------------------------------------------------------
		/// <param name="reason">Failure reason if any</param>
		/// <returns>true on success; false on failure</returns>
		private bool GetDataPath(out string reason)
		{
			reason = null;
			if (_radioButtonLocal.Checked)
			{
				// Local and Both both use the local path as _dataPath; only Both puts the typed
				// path in _bothDataPath.
				_dataPath = _localDataPath;
				_bothDataPath = null;
			}
			else
			{
				// The typed path gets the same separators and single trailing backslash as the
				// local one.
				string dataPath = FormattedPath(_textBoxPath.Text);
				if (!Paths.SimpleNetworkPathValidation(dataPath, out reason))
					return false;

				if (_radioButtonBoth.Checked)
				{
					_dataPath = _localDataPath;
					_bothDataPath = dataPath;
				}
				else
				{
					_dataPath = dataPath;
					_bothDataPath = null;
				}
			}
			return true;
		}

		//--------------------------------------------------------------------------------------------
		private static bool HasConfigFile(string path, bool isCommonDataPath, bool isOptionalDataPath,
			out string reason)
		{
			reason = null;
			// A missing folder fails with its own message before the config file is looked for.
			if (!Directory.Exists(path))
			{
				reason = RS.DIRECTORY_DOES_NOT_EXIST_SPECIFY_ONE_WITH_CURRENTLY_CONFIGURED_DATA(path);
				return false;
			}
			string config = Path.Combine(path, _config);
			if (!File.Exists(config))
			{
				// The four messages differ by folder kind (common or data) and by whether the
				// folder is the optional shared one of Both mode.
				if (isOptionalDataPath)
				{
					reason = isCommonDataPath
						? RS.DATA_FOUND_IN_PATH_IS_NOT_FROM_CURRENT_MULTI_VERSION_INSTALL_INSTALL_MULTI_VERSION_FIRST(path)
						: RS.DATA_FOUND_IN_PATH_IS_NOT_FROM_CURRENT_NETWORK_INSTALL_INSTALL_NETWORK_FIRST(path);
				}
				else
				{
					reason = isCommonDataPath
						? RS.DATA_FOUND_IN_PATH_IS_NOT_FROM_CURRENT_MULTI_VERSION_INSTALL_FOR_MULTI_VERSION_INSTALL(path)
						: RS.DATA_FOUND_IN_PATH_IS_NOT_FROM_CURRENT_NETWORK_INSTALL_FOR_NETWORK_INSTALL(path);
				}
				return false;
			}
			return true;
		}

		//--------------------------------------------------------------------------------------------
		/// <summary>Recursively checks up the directory structure for an installation</summary>
		private static bool IsSubDirectoryOfAnotherInstall(string path)
		{
			// The walk starts at the path itself, so a folder that directly holds both subfolders
			// also counts. A folder that cannot be read ends the walk, and the path then counts as
			// not inside an install.
			DirectoryInfo dirInfo = new DirectoryInfo(path);
			try
			{
				while (dirInfo != null)
				{
					// A folder that holds both IXRERIO and CORE subfolders is treated as an install
					// root. The walk goes up from the path itself to the drive root.
					if (dirInfo.GetDirectories("IXRERIO").Length > 0
						&& dirInfo.GetDirectories("CORE").Length > 0)
						return true;
					// Stops at the drive root, after that root has itself been checked.
					if (dirInfo.FullName == dirInfo.Root.FullName)
						break;
					dirInfo = dirInfo.Parent;
				}
			}
			catch (UnauthorizedAccessException)
			{
			}
			return false;
		}

		//--------------------------------------------------------------------------------------------
		private static bool IsSelectedCommonPathValid(string path, out string reason)
		{
			// A common folder is usable when it is missing, empty apart from backup folders, or
			// already holds core\config.xml.
			if (!NotExistsOrEmpty(path, true)
				&& (HasConfigFile(path, true, false, out reason) == false))
			{
				return false;
			}
			reason = null;
			return true;
		}

		//--------------------------------------------------------------------------------------------
		private static bool VerifyCommonPath(ref string path, out string reason)
		{
			reason = null;
			// On cancel, path keeps its old value and the result is false with reason null.
			using (FolderSelector selector = new FolderSelector())
			{
				selector.Initialize(RS.VERIFY_COMMON_DATA_PATH, path);
				if (selector.ShowDialog() != DialogResult.OK)
					return false;
				path = selector.Folder;
			}
			return true;
		}

		//--------------------------------------------------------------------------------------------
		private static bool GetDefaultCommonPath(string dataPath, out string path, out string reason)
		{
			reason = null;
			DirectoryInfo dataDirInfo = new DirectoryInfo(dataPath);
			// Example: for data folder D:\Share\Data this tries D:\Share\Common, then Common.1,
			// Common.2 and so on, until one is missing or empty apart from backup folders. It
			// always returns true.
			path = Path.Combine(dataDirInfo.Parent.FullName, "Common");
			for (int i = 1; !NotExistsOrEmpty(path, true); i++)
				path = Path.Combine(dataDirInfo.Parent.FullName, "Common." + i);
			return true;
		}

		//--------------------------------------------------------------------------------------------
		/// <summary>Create an XM8System directory, and make sure the core and ixrerio
		///		directories exist inside it.</summary>
		private bool CreateDataPath(string dataPath, out string reason)
		{
			// Only a missing or empty folder can receive new data; which message is used depends
			// on whether Both is selected.
			if (!NotExistsOrEmpty(dataPath, false))
			{
				reason = _radioButtonBoth.Checked
					? RS.DATA_FOUND_IN_PATH_IS_NOT_FROM_CURRENT_NETWORK_INSTALL_INSTALL_NETWORK_FIRST(dataPath)
					: RS.DATA_FOUND_IN_PATH_IS_NOT_FROM_CURRENT_NETWORK_INSTALL_FOR_NETWORK_INSTALL(dataPath);
				return false;
			}

			if (!CreateIfNeeded(dataPath, out reason))
				return false;

			// Checked before the core and ixrerio subfolders are made; on a case-insensitive file
			// system those two would make the new folder match an install itself.
			if (IsSubDirectoryOfAnotherInstall(dataPath))
			{
				reason = RS.DATA_PATH_CANNOT_BE_SUBDIR_OF_ANOTHER_INSTALL(dataPath);
				return false;
			}

			if (!CreateIfNeeded(Path.Combine(dataPath, "core"), out reason))
				return false;

			if (!CreateIfNeeded(Path.Combine(dataPath, "ixrerio"), out reason))
				return false;

			if (!CreateIfNeeded(Path.Combine(dataPath, "xcentral"), out reason))
				return false;

			return true;
		}

		//--------------------------------------------------------------------------------------------
		public static string GetTypicalCommonPath(out string reason)
		{
			reason = null;
			string path = null;
			// The first other version whose recorded common path can be read wins. reason holds
			// the message from the latest version that failed, or a "no other version" message
			// when there are none.
			InstalledVersionInfo[] versions = VersionData.AllOtherVersionsInSuite;
			if (versions.Length > 0)
			{
				string corePath = null, xm8DataUnifiedPath = null, dataPath = null;
				foreach (InstalledVersionInfo info in versions)
				{
					if (Paths.GetConfigurationPaths(info.BaseRegistryKey,
						out corePath, out xm8DataUnifiedPath, out dataPath))
					{
						string commonPath;
						string error;
						if (!Paths.GetCommonPath(dataPath, out commonPath, out error))
						{
							reason = RS.VERSION_DETECTED_IN_REGISTRY_HAS_ERROR(info.Key, error);
						}
						else if (string.IsNullOrEmpty(commonPath))
						{
							reason = RS.VERSION_DETECTED_IN_REGISTRY_HAS_ERROR(
								info.Key, RS.COULD_NOT_DETERMINE_SHARED_DATA_PATH_FROM_DATA_PATH(dataPath));
						}
						else
						{
							path = commonPath;
							break;
						}
					}
					else
					{
						reason = RS.VERSION_DETECTED_IN_REGISTRY_HAS_ERROR(info.Key,
							RS.COULD_NOT_DETERMINE_PATHS_FROM_REGISTRY(info.BaseRegistryKey));
					}
				}
			}
			else
			{
				reason = RS.NO_OTHER_VERSION_DETECTED_IN_REGISTRY;
			}
			return path;
		}

		//--------------------------------------------------------------------------------------------
		public static bool CreateCommonPath(string dataPath, bool isTypical,
			string setupValue,
			CommonPathDefaultDelegate commonPathDefaultFunction, out string reason)
		{
			string path;
			// A data path that already records a common path keeps it; only the folders below are
			// then made.
			if (!Paths.GetCommonPath(dataPath, out path, out reason))
				path = null;
			if (string.IsNullOrEmpty(path))
			{
				// there cannot be one if this is a local data path configuration
				if (isTypical)
				{
					path = GetTypicalCommonPath(out reason);
					if (string.IsNullOrEmpty(path) && !string.IsNullOrEmpty(setupValue))
					{
						// HACK if none of the currently detected common paths was satisfactory
						//	and setup was supplied a value, then use the setup value
						//	it likely came from a Setup.ini file, where local included a shared
						//	common path originally (12J and earlier) so we are duplicating that
						//	XM app behavior
						path = setupValue;
					}
					// When path is set, no default is looked up; otherwise the next free Common
					// folder beside the data folder is used.
					if (!string.IsNullOrEmpty(path) || GetDefaultCommonPath(dataPath, out path, out reason))
					{
						// use what we determined...
					}
					else
						return false;
				}
				else
				{
					// we always ask for this path - whether it is default, supplied by setup, or nothing
					for (; ; )
					{
						// The loop body runs once. The setup value comes first, then the delegate.
						// If neither gives a path, the default is offered in a folder selector,
						// and cancelling returns false.
						if (!string.IsNullOrEmpty(setupValue))			// setup specified one...
							path = setupValue;
						else if (commonPathDefaultFunction != null)		// or we have a query function...
							path = commonPathDefaultFunction(dataPath);

						if (!string.IsNullOrEmpty(path))				// use what we determined...
							break;

						if (!GetDefaultCommonPath(dataPath, out path, out reason))
							return false;

						if (VerifyCommonPath(ref path, out reason))		// or ask the user...
							break;
						return false;
					}
				}

				// whatever we decided to use must at least be valid...
				while (!IsSelectedCommonPathValid(path, out reason))
				{
					// Each rejected folder is reported and the user picks another; cancelling ends
					// with false.
					if (!String.IsNullOrEmpty(reason))
						MessageBoxOld.SeriousErrorNoParent(reason);
					if (!VerifyCommonPath(ref path, out reason))
						return false;
				}

				// The choice is saved against the data path, so later GetCommonPath calls return
				// it.
				if (!Paths.SetCommonPath(dataPath, path))
				{
					reason = RS.COULD_NOT_WRITE_SHARED_DATA_PATH(dataPath);
					return false;
				}
			}
	
			// Runs both for paths found already recorded and for newly chosen ones.
			if (!CreateIfNeeded(path, out reason))
				return false;

			if (IsSubDirectoryOfAnotherInstall(path))
			{
				reason = RS.SHARED_DATA_PATH_CANNOT_BE_SUBDIR_OF_ANOTHER_INSTALL(path);
				return false;
			}

			if (!CreateIfNeeded(Path.Combine(path, "core"), out reason))
				return false;

			return true;
		}

		//--------------------------------------------------------------------------------------------
		/// <param name="reason">Failure reason if any</param>
		/// <returns>true on success; false on failure</returns>
		private static bool ValidateDataPath(string dataPath, bool isOptionalDataPath, out string reason)
		{
			// Only the presence of core\config.xml is checked.
			if (HasConfigFile(dataPath, false, isOptionalDataPath, out reason) == false)
				return false;

			return true;
		}

		//--------------------------------------------------------------------------------------------
		private static bool ValidateCommonPath(string dataPath, bool isTypical, bool isOptionalDataPath,
			out string reason)
		{
			string path;
			// In typical mode, a data path with no recorded common path gets one from another
			// installed version, which is then saved; for a shared data path this fails.
			if (!Paths.GetCommonPath(dataPath, out path, out reason) || path == null)
			{
				if (isTypical)
				{
					path = GetTypicalCommonPath(out reason);
					if (path != null)
					{
						if (!Paths.SetCommonPath(dataPath, path))
						{
							reason = RS.COULD_NOT_WRITE_SHARED_DATA_PATH(dataPath);
							return false;
						}
					}
					else
						return false;
				}
				else
				{
					reason = RS.COULD_NOT_DETERMINE_SHARED_DATA_PATH_FROM_DATA_PATH(dataPath);
					return false;
				}
			}

			// The common path must already hold an install's config file; isTypical plays no part
			// in this check.
			if (HasConfigFile(path, true, isOptionalDataPath, out reason) == false)
				return false;

			return true;
		}

		//--------------------------------------------------------------------------------------------
		private void _buttonBrowse_Click(object sender, EventArgs e)
		{
			// Opens the browser at the typed path, if there is one.
			if (_textBoxPath.Text.Length > 0)
				_browseDialogPath.SelectedPath = _textBoxPath.Text;
			_browseDialogPath.Description = RS.CUI_SEL_DATA_DIR;
			if (DialogResult.OK == _browseDialogPath.ShowDialog())
				_textBoxPath.Text = _browseDialogPath.SelectedPath;
		}

		//--------------------------------------------------------------------------------------------
		private void _radioButtonLocal_CheckedChanged(object sender, EventArgs e)
		{
			EnableBasedOnSelection();
		}

		//--------------------------------------------------------------------------------------------
		private void _radioButtonNetwork_CheckedChanged(object sender, EventArgs e)
		{
			EnableBasedOnSelection();
		}

		//--------------------------------------------------------------------------------------------
		private void _radioButtonBoth_CheckedChanged(object sender, EventArgs e)
		{
			EnableBasedOnSelection();
		}

		//--------------------------------------------------------------------------------------------
		private void OkBtn_Click(object sender, EventArgs e)
		{
			string reason;
			// On failure the dialog stays open. An empty reason, as when a folder selector is
			// cancelled, shows no message.
			if (!DoOK(out reason))
			{
				if (!string.IsNullOrEmpty(reason))
				{
					MessageBox.SeriousError(this, reason, new MessageBoxClosed(this.SetFocusToPath));
				}
				_textBoxPath.Focus();	// last resort
				return;
			}

			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		//--------------------------------------------------------------------------------------------
		private void CancelBtn_Click(object sender, EventArgs e)
		{
			// Removes folders created by a failed OK press before the dialog closes.
			DeleteCreatedDirectories();
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		//--------------------------------------------------------------------------------------------
		private void Application_Idle_Error(object sender, EventArgs e)
		{
			// Unsubscribed first so the message appears only once; it fires when the modal loop
			// started by ShowDialog goes idle.
			Application.Idle -= new EventHandler(Application_Idle_Error);
			if (!string.IsNullOrEmpty(_delayedError))
			{
				MessageBox.SeriousError(this, _delayedError, new MessageBoxClosed(this.SetFocusToPath));
			}
		}

		//--------------------------------------------------------------------------------------------
		internal enum PathAction
		{
			/// <summary>
			/// Skip leaves a path alone, Create makes its folders, and Validate requires an
			/// existing install there.
			/// </summary>
			Skip,
			Create,
			Validate
		}
	}
}
