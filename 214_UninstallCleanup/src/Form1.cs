using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace UninstallCleanup
{
	public class Form1 : System.Windows.Forms.Form
	{
		private System.ComponentModel.Container components;

		public Form1()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			//
			// Form1
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Name = "Form1";
			this.Text = "Form1";
		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		/// 
		[STAThread]
		static void Main(string[] args) 
		{
			// Every exception ends up here and is discarded, so a failure anywhere only stops the
			// remaining steps and the helper still exits quietly.
			try
			{
				if(args.Length > 0)
				{
					// First parm must always be folder
					// 3 parms means some registry key removal
					if(args.Length >= 3)
					{
						// Last parm may be subkey within "Versions" key
						string versionSubKey = "";

						// Handle this arg if it's there
						if(args.Length >= 4)
							versionSubKey = args[3];

						// Args are expected 3 or 4 in number
						// Easilly remove HKCU key and subkey
						CleanRegistry(Microsoft.Win32.Registry.CurrentUser, args[1], args[2], versionSubKey); 
						// Both hives are always tried; a key missing from one hive leaves rootKey
						// null there and that call does nothing.
						CleanRegistry(Microsoft.Win32.Registry.LocalMachine, args[1], args[2], versionSubKey);
					}

					// Get path from args
					string sParms = args[0];

					// Remove any trailing "\"s from path
					string currentPath = sParms.TrimEnd(new Char[]{'\\'});

					// Delete the install folder itself
					if(Directory.Exists(currentPath))
					{
						DeleteFolder(new DirectoryInfo(currentPath));
					}

					// Look one level back in directory tree
					DirectoryInfo di = new DirectoryInfo(currentPath).Parent;

					// Delete Fendanex directory if it is empty, too
					if(di.Name.ToLower() == "fendanex")
					{
						// The parent is removed only if the product folder was its last entry; a
						// file or folder left behind keeps it.
						if(di.GetDirectories().Length == 0 && di.GetFiles().Length == 0)
						{
							di.Delete();
						}
					}
				}
			}
			catch(System.Exception ex)
			{
				string temp = ex.Message;
			}
		}

		/// <summary>
		/// Errors are caught one step at a time, so a failed subkey delete still lets the version
		/// value and empty-parent checks run. msg only gathers text and is never shown.
		/// </summary>
		private static void CleanRegistry(Microsoft.Win32.RegistryKey installHive, string location, string subkey, string versionSubKey)
		{
			string msg = string.Empty;
			Microsoft.Win32.RegistryKey rootKey = null;

			// Open HKCU or HKLM registry
			try
			{
				msg += string.Format("Pre {0}.OpenSubKey({1})\n", installHive.ToString(), location);
				// Opened writable because the subkey, the Versions value and the emptiness check
				// all go through this handle.
				rootKey = installHive.OpenSubKey(location, true);
			}
			catch(Exception ex)
			{
				msg += string.Format("{0}\n", ex.Message);
			}

			// Truncate keys as necessary
			bool delRoot = false;
			if(rootKey != null)
			{
				try
				{
					msg += string.Format("Pre {0}.DeleteSubKeyTree({1})\n", (rootKey == null) ? "<null>" : rootKey.ToString(), subkey);
					rootKey.DeleteSubKeyTree(subkey);
				}
				catch(Exception ex)
				{
					msg += string.Format("{0}\n", ex.Message);
				}

				// Handle Versions truncation if necessary
				if(versionSubKey != "")
				{
					Microsoft.Win32.RegistryKey subRootKey = null;
					try
					{
						msg += string.Format("Pre {0}.OpenSubKey({1})\n", rootKey.ToString(), "Versions");
						subRootKey = rootKey.OpenSubKey("Versions", true);
					}
					catch(Exception ex)
					{
						msg += string.Format("{0}\n", ex.Message);
					}

					// Delete version value, such as A9U00DSN0I2A4N40
					if(subRootKey != null)
					{
						try
						{
							msg += string.Format("Pre {0}.DeleteValue({1})\n", (subRootKey == null) ? "<null>" : subRootKey.ToString(), versionSubKey);
							// Passing false means a missing value is not an error.
							subRootKey.DeleteValue(versionSubKey, false);
						}
						catch(Exception ex)
						{
							msg += string.Format("{0}\n", ex.Message);
						}

						// Close modified key
						subRootKey.Close();
					}
				}

				// Def remove top key if empty
				delRoot = (rootKey.SubKeyCount == 0 && rootKey.ValueCount == 0);

				// Close modified keyw
				rootKey.Close();
			}

			// Should we remove Root key, too?
			if(delRoot)
			{
				try
				{
					msg += string.Format("Pre {0}.DeleteSubKey({1})\n", installHive.ToString(), location);
					// Fails if another subkey appeared after the count above; the catch absorbs
					// that.
					installHive.DeleteSubKey(location);
				}
				catch(Exception ex)
				{
					msg += string.Format("{0}\n", ex.Message);
				}
			}
		}

		/// <summary>
		/// Files that cannot be deleted are skipped, and any folder still holding one, plus each of
		/// its ancestors, stays on disk.
		/// </summary>
		private static void DeleteFolder(DirectoryInfo thisDir)
		{
			// Recursively delete subfolders first
			foreach(DirectoryInfo subFolder in thisDir.GetDirectories())
			{
				DeleteFolder(subFolder);
			}

			// Delete files in this folder
			foreach(FileInfo fi in thisDir.GetFiles())
			{
				try
				{
					fi.Delete();
				}
				catch(System.Exception ex)
				{
					string temp = ex.Message;
				}
			}

			// Delete this empty folder
			if(thisDir.GetFiles().Length == 0 && thisDir.GetDirectories().Length == 0)
			{
				// Checked again because a file whose delete failed would make Delete throw on a
				// non-empty folder.
				thisDir.Delete();
			}
		}
	}
}
