/*
 * Windows Forms helpers: modal pickers for a single file or folder that report cancellation
 * through their bool result, and a lookup of the Program Files folder with fallbacks.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Windows.Forms.VisualStyles;

namespace GarroNia
 {
  public static class Misc
   {
    public const string COMPANY_KEY = "Software\\Fendanex\\";

    /// <summary>
    /// Shows an open-file dialog filtered to one extension; ext ".xml" gives the filter "*.xml
    /// files|*.xml". Returns true with the chosen path on OK, otherwise false with an empty string.
    /// </summary>
    public static bool GetFileName( IWin32Window parent, string startDir, string desc, string ext, out string filename ) {
     // An empty start folder falls back to a GarroNia folder under the temp variable; that folder
     // may not exist yet.
     if( string.IsNullOrEmpty( startDir ) ) { startDir = System.IO.Path.Combine( Environment.GetEnvironmentVariable( "temp" ), "GarroNia" ); }
     OpenFileDialog dlg = new OpenFileDialog();
     dlg.Filter = "*" + ext + " files|*" + ext;
     dlg.DefaultExt = ext;
     dlg.InitialDirectory = startDir;
     dlg.Title = desc;
     dlg.Multiselect = false;

     DialogResult dr = dlg.ShowDialog( parent );
     if( dr == DialogResult.OK ) {
      filename = dlg.FileName;
      return true;
     }
     else {
      filename = string.Empty;
      return false;
     }
    }

    /// <summary>
    /// Same contract as GetFileName, for a folder. An empty start falls back to the process's
    /// current directory, and the dialog's new-folder button is hidden.
    /// </summary>
    public static bool GetDirName( IWin32Window parent, string startDir, string desc, out string dirName ) {
     if( string.IsNullOrEmpty( startDir ) ) { startDir = Environment.CurrentDirectory; }
     FolderBrowserDialog folderDlg = new FolderBrowserDialog();
     folderDlg.ShowNewFolderButton = false;
     folderDlg.SelectedPath = startDir;
     folderDlg.Description = desc;

     DialogResult dr = folderDlg.ShowDialog( parent );
     if( dr == DialogResult.OK ) {
      dirName = folderDlg.SelectedPath;
      return true;
     }
     else {
      dirName = string.Empty;
      return false;
     }
    }

    /// <summary>
    /// Prefers the ProgramFiles(x86) variable, then ProgramFiles, then the first existing Program
    /// Files folder on drive C, D or E. As a last resort it returns the C path even if that folder
    /// does not exist.
    /// </summary>
    public static string GetProgramFilesPath() {
     string retPath = Environment.GetEnvironmentVariable( "ProgramFiles(x86)" );
     if( string.IsNullOrEmpty( retPath ) ) {
      retPath = Environment.GetEnvironmentVariable( "ProgramFiles" );
      if( string.IsNullOrEmpty( retPath ) ) {
       if( System.IO.Directory.Exists( @"C:\Program Files" ) ) {
        retPath = @"C:\Program Files";
       }
       else if( System.IO.Directory.Exists( @"D:\Program Files" ) ) {
        retPath = @"D:\Program Files";
       }
       else if( System.IO.Directory.Exists( @"E:\Program Files" ) ) {
        retPath = @"E:\Program Files";
       }
       else {
        retPath = @"C:\Program Files";
       }
      }
     }
     return retPath;
    }
   }

 }
