/*
 * Collects a target directory and two options, then, when the dialog closes with OK, writes each
 * SmartObject whose stamp was passed to Initialize into that directory. Without decryption each
 * object dumps itself. With decryption, the header is dumped and every attached file is decrypted
 * to a file named after the object, using the attachment's extension. Extraction, which forces
 * decryption on, then unpacks those decrypted attachments by their 001 to 006 extensions into the
 * same directory. Initialize must run before the dialog closes with OK, because the dump iterates
 * the stamps it stores.
 */
#region Using directives

using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Core.UI;
using Core.Sys;
using Core.Data.Res;
using Core.Busi.SmartObjects;
using Core.Interface.ITables;

using Ixrerio.UI.Low;
using Ixrerio.UI.VelmeRo;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.Res;
using Ixrerio.UI.Global;

#endregion // Using directives

namespace Ixrerio.UI.VelmeRo
{
   /// <summary>
   /// Dialog that dumps the selected SmartObjects to a directory.
   /// </summary>
   public class DumpSmartObjectsForm : Xm8Form
   {
      /// <summary>
      /// Stamps used as keys into the SmartObject table; set only by Initialize.
      /// </summary>
      private string[] _stamps;

      private TextBox _tbDir;
      private CheckBox _chkDecrypt;
      private CheckBox _chkExtract;
      private Button _btnOK;
      private Button _btnCancel;
      private Label _lblDir;

      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.Container components = null;

      //////////

      public DumpSmartObjectsForm()
      {
         InitializeComponent();

         // Replace the texts with the current language.
         ReplaceLanguage();
      }

      /// <summary>
      /// Stores the stamp array as given; the lookups happen later, on close, so the array's
      /// contents are read at that point.
      /// </summary>
      public void Initialize([NotNull] string[] stamps, [NotNull] IXm8State xm8State)
      {
         // Call the base.
         base.Initialize(xm8State);
         _stamps = stamps;
      }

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
      /// Writes one output file per attachment, e.g. object file name AB.SO with attachment
      /// extension 001 gives dir\AB.001. The content from GetContent(false) is passed through the
      /// decryptor into a newly created file, replacing any existing one.
      /// </summary>
      private void DecryptAttachedFiles([NotNull] string dir, [NotNull] SmartObject smartObj)
      {
         IDecryptor decryptor = EncryptionManager.GetDecryptor();
         foreach (AttachedFile file in smartObj.Files)
         {
            string filename = Path.ChangeExtension(Path.Combine(dir, smartObj.Filename), file.Extension);
            MemoryStream memStream = new MemoryStream(file.GetContent(false));
            FileStream fileStream = new FileStream(filename, FileMode.Create);
            decryptor.Decrypt(memStream, fileStream);
            memStream.Close();
            fileStream.Close();
         }
      }

      /// <summary>
      /// Loads the decrypted .001 file as an XactZip archive and unzips it next to itself; the
      /// first failing step supplies the reason, and Close is reached only on success.
      /// </summary>
      private bool Extract001([NotNull] string filename, [NotNull] out string reason)
      {
         XactZip xactZip = new XactZip();
         if (!xactZip.Load(filename, out reason))
         {
            return false;
         }
         if (!xactZip.Unzip(Path.GetDirectoryName(filename), out reason))
         {
            return false;
         }
         xactZip.Close(false);
         return true;
      }

      /// <summary>
      /// Splits the decrypted .002 file by its text header. Two characters are skipped and one
      /// digit gives the file count (e.g. '3' gives 3). Each entry then has a 12-character name,
      /// trimmed of spaces and NULs, and an 8-character size; 60 more characters are skipped after
      /// the entries. Any exception, including a name rejected by CombineInDirectory, becomes the
      /// reason and false.
      /// </summary>
      private bool Extract002([NotNull] string filename, [NotNull] out string reason)
      {
         try
         {
            char[] line = new char[256];
            StreamReader stream = new StreamReader(filename);
            stream.Read(line, 0, 2);
            stream.Read(line, 0, 1); // Number of files.
            int numFiles = line[0] - '0';
            string[] filenames = new string[numFiles];
            int[] filesizes = new int[numFiles];
            for (int i = 0; i < numFiles; i ++)
            {
               // Header entries are read for at most the first four files; later indexes keep null
               // names and zero sizes.
               if (i > 3)
                  break;
               stream.Read(line, 0, 12);
               filenames[i] = new string(line, 0, 12).Trim(" \0".ToCharArray());
               stream.Read(line, 0, 8);
               int filesize;
               // A size that does not parse stays 0, so that file gets zero characters written
               // below.
               if (Int32.TryParse(new string(line, 0, 8).Trim(), out filesize))
                  filesizes[i] = filesize;
            }
            stream.Read(line, 0, 60);
            string dir = Path.GetDirectoryName(filename);
            string remaining = null;
            string xmlFooter = null;
            for (int i = 0; i < numFiles; i ++)
            {
               // The first three files are copied by exact character count, e.g. a size of 120
               // reads the next 120 characters.
               if (i < 3)
               {
                  char[] contents = new char[filesizes[i]];
                  stream.Read(contents, 0, filesizes[i]);
                  StreamWriter writer = new StreamWriter(CombineInDirectory(dir, filenames[i]));
                  writer.Write(contents);
                  writer.Close();
               }
               else
               {
                  // From the fourth file on, the rest of the stream is read once and each file is
                  // cut from it. The text after the first 82 characters, up to the marker in
                  // xmlFooter, is written, and the remainder restarts at that marker. Without a
                  // marker, everything after 82 characters is written.
                  if (i == 3)
                  {
                     remaining = stream.ReadToEnd();
                     xmlFooter = "\u0001\0";
                  }
                  int footerIndex = remaining.IndexOf(xmlFooter);
                  StreamWriter writer = new StreamWriter(CombineInDirectory(dir, filenames[i]));
                  if (footerIndex == -1)
                  {
                     writer.Write(remaining.Substring(82));
                     remaining = null;
                  }
                  else
                  {
                     writer.Write(remaining.Substring(82, footerIndex - 82));
                     remaining = remaining.Substring(footerIndex);
                  }
                  writer.Close();
               }
            }
            stream.Close();
         }
         catch (Exception ex)
         {
            reason = ex.Message;
            return false;
         }
         reason = null;
         return true;
      }

      /// <summary>
      /// Resolves name under dir and rejects any result outside it. E.g. dir C:\Temp with name
      /// ..\x.txt resolves to C:\x.txt, which does not start with C:\Temp\, so an IOException is
      /// thrown. The trailing separator keeps a sibling such as C:\Temp2 from matching, and case is
      /// ignored.
      /// </summary>
      private static string CombineInDirectory([NotNull] string dir, [NotNull] string name)
      {
         string baseDir = Path.GetFullPath(dir);
         string fullPath = Path.GetFullPath(Path.Combine(baseDir, name));
         string prefix = baseDir.EndsWith(Path.DirectorySeparatorChar.ToString())
            ? baseDir
            : baseDir + Path.DirectorySeparatorChar;
         if (!fullPath.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
         {
            throw new IOException(String.Format("The file name {0} is not valid.", name));
         }
         return fullPath;
      }

      /// <summary>
      /// Copies the decrypted .003 file as AUDIT_DOC.XML beside it; File.Copy without overwrite
      /// fails if that name already exists, and the message becomes the reason.
      /// </summary>
      private bool Extract003([NotNull] string filename, [NotNull] out string reason)
      {
         try
         {
            File.Copy(filename, Path.Combine(Path.GetDirectoryName(filename), "AUDIT_DOC.XML"));
         }
         catch (Exception ex)
         {
            reason = ex.Message;
            return false;
         }
         reason = null;
         return true;
      }

      private bool Extract004([NotNull] string filename, [NotNull] out string reason)
      {
         return UnzipReports(filename, out reason);
      }
      private bool Extract006([NotNull] string filename, [NotNull] out string reason)
      {
         return UnzipReports(filename, out reason);
      }

      /// <summary>
      /// Runs the extractor for each of 001, 002, 003, 004 and 006, in that order, when the object
      /// has an attachment under that key. Each works on the path built the way
      /// DecryptAttachedFiles builds it, and the method stops at the first failure with its reason.
      /// </summary>
      private bool ExtractReports([NotNull] string dir, [NotNull] SmartObject smartObj, [NotNull] out string reason)
      {
         string baseFilename = Path.Combine(dir, smartObj.Filename);
         AttachedFile file = smartObj.Files["001"];
         if (file != null && !Extract001(Path.ChangeExtension(baseFilename, "001"), out reason))
            return false;
         file = smartObj.Files["002"];
         if (file != null && !Extract002(Path.ChangeExtension(baseFilename, "002"), out reason))
            return false;
         file = smartObj.Files["003"];
         if (file != null && !Extract003(Path.ChangeExtension(baseFilename, "003"), out reason))
            return false;
         file = smartObj.Files["004"];
         if (file != null && !Extract004(Path.ChangeExtension(baseFilename, "004"), out reason))
            return false;
         file = smartObj.Files["006"];
         if (file != null && !Extract006(Path.ChangeExtension(baseFilename, "006"), out reason))
            return false;

         reason = null;
         return true;
      }

      /// <summary>
      /// Stamps not found in the table are skipped silently; an extraction failure shows a warning
      /// for that object and the loop goes on with the next stamp.
      /// </summary>
      private void DumpSmartObjects([NotNull] string dir)
      {
         ICoreTables coreTables = Xm8State.CoreTables;
         ISmartObject table = coreTables.SmartObject;
         SmartObjectRecord record = default(SmartObjectRecord);
         foreach (string stamp in _stamps)
         {
            if (table.Get(stamp, out record))
            {
               SmartObject smartObj = new SmartObject(record, coreTables);
               if (_chkDecrypt.Checked)
               {
                  smartObj.DumpHeader(dir, false);
                  DecryptAttachedFiles(dir, smartObj);

                  if (_chkExtract.Checked)
                  {
                     string reason;
                     if (!ExtractReports(dir, smartObj, out reason))
                        MessageBoxOld.Warning(this, reason);
                  }
               }
               else
               {
                  smartObj.Dump(dir, coreTables);
               }
            }
         }
      }

      /// <summary>
      /// Unzips the archive next to itself, as Extract001 does; shared by the 004 and 006
      /// extractors.
      /// </summary>
      private bool UnzipReports([NotNull] string filename, [NotNull] out string reason)
      {
         XactZip xactZip = new XactZip();
         if (!xactZip.Load(filename, out reason))
         {
            return false;
         }
         if (!xactZip.Unzip(Path.GetDirectoryName(filename), out reason))
         {
            return false;
         }
         xactZip.Close(false);
         return true;
      }

      #region Windows Form Designer generated code
      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         this._tbDir = new System.Windows.Forms.TextBox();
         this._chkExtract = new System.Windows.Forms.CheckBox();
         this._chkDecrypt = new System.Windows.Forms.CheckBox();
         this._btnOK = new System.Windows.Forms.Button();
         this._btnCancel = new System.Windows.Forms.Button();
         this._lblDir = new System.Windows.Forms.Label();
         this.SuspendLayout();
         // 
         // _tbDir
         // 
         this._tbDir.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this._tbDir.Location = new System.Drawing.Point(8, 32);
         this._tbDir.MaxLength = 256;
         this._tbDir.Name = "_tbDir";
         this._tbDir.Size = new System.Drawing.Size(272, 20);
         this._tbDir.TabIndex = 1;
         this._tbDir.Text = "";
         // 
         // _chkExtract
         // 
         this._chkExtract.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this._chkExtract.Location = new System.Drawing.Point(8, 88);
         this._chkExtract.Name = "_chkExtract";
         this._chkExtract.Size = new System.Drawing.Size(144, 16);
         this._chkExtract.TabIndex = 3;
         this._chkExtract.Text = "Extract estimate reports";
         this._chkExtract.CheckedChanged += new System.EventHandler(this._chkExtract_CheckedChanged);
         // 
         // _chkDecrypt
         // 
         this._chkDecrypt.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this._chkDecrypt.Location = new System.Drawing.Point(8, 64);
         this._chkDecrypt.Name = "_chkDecrypt";
         this._chkDecrypt.Size = new System.Drawing.Size(136, 16);
         this._chkDecrypt.TabIndex = 2;
         this._chkDecrypt.Text = "Decrypt attached files";
         // 
         // _btnOK
         // 
         this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
         this._btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this._btnOK.Location = new System.Drawing.Point(128, 128);
         this._btnOK.Name = "_btnOK";
         this._btnOK.TabIndex = 4;
         this._btnOK.Text = "OK";
         // 
         // _btnCancel
         // 
         this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
         this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this._btnCancel.Location = new System.Drawing.Point(208, 128);
         this._btnCancel.Name = "_btnCancel";
         this._btnCancel.TabIndex = 5;
         this._btnCancel.Text = "Cancel";
         // 
         // _lblDir
         // 
         this._lblDir.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this._lblDir.Location = new System.Drawing.Point(8, 8);
         this._lblDir.Name = "_lblDir";
         this._lblDir.Size = new System.Drawing.Size(192, 16);
         this._lblDir.TabIndex = 0;
         this._lblDir.Text = "Dump SmartObjects to this directory:";
         // 
         // DumpSmartObjectsForm
         // 
         this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
         this.ClientSize = new System.Drawing.Size(288, 158);
         this.Controls.Add(this._lblDir);
         this.Controls.Add(this._btnCancel);
         this.Controls.Add(this._btnOK);
         this.Controls.Add(this._tbDir);
         this.Controls.Add(this._chkDecrypt);
         this.Controls.Add(this._chkExtract);
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
         this.Name = "DumpSmartObjectsForm";
         this.ShowInTaskbar = false;
         this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
         this.Text = "Dump SmartObjects";
         this.Closing += new System.ComponentModel.CancelEventHandler(this.DumpSmartObjectsForm_Closing);
         this.Load += new System.EventHandler(this.DumpSmartObjectsForm_Load);
         this.Validating += new System.ComponentModel.CancelEventHandler(this.DumpSmartObjectsForm_Validating);
         this.ResumeLayout(false);

      }
      #endregion

      #region Event handling functions
      /// <summary>
      /// Extraction reads decrypted files and runs only inside the decrypt branch, so checking it
      /// forces decryption on and locks that box until extraction is unchecked.
      /// </summary>
      private void _chkExtract_CheckedChanged(object sender, EventArgs e)
      {
         if (_chkExtract.Checked)
         {
            _chkDecrypt.Checked = true;
            _chkDecrypt.Enabled = false;
         }
         else
         {
            _chkDecrypt.Enabled = true;
         }
      }

      /// <summary>
      /// The dump runs while the dialog is closing, only when OK was chosen, using the directory
      /// text at that moment.
      /// </summary>
      private void DumpSmartObjectsForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
      {
         if (DialogResult == DialogResult.OK)
         {
            DumpSmartObjects(_tbDir.Text);
         }
      }

      /// <summary>
      /// Pre-fills the directory with the TEMP environment variable when it is non-empty.
      /// </summary>
      private void DumpSmartObjectsForm_Load(object sender, EventArgs e)
      {
         string tmp = Environment.GetEnvironmentVariable("TEMP");
         if (tmp.Length > 0)
         {
            _tbDir.Text = tmp;
         }
      }

      /// <summary>
      /// Warns and cancels validation when the directory is empty or does not exist.
      /// </summary>
      private void DumpSmartObjectsForm_Validating(object sender, System.ComponentModel.CancelEventArgs e)
      {
         string dir = _tbDir.Text;
         if (dir.Length == 0)
         {
            MessageBoxOld.Warning(this, "Please enter a directory.");
            e.Cancel = true;
         }
         else if (!Directory.Exists(dir))
         {
            string text = String.Format("The directory {0} does not exist.  Please choose an existing directory.", dir);
            MessageBoxOld.Warning(this, text);
            e.Cancel = true;
         }
      }
      #endregion
   }
}
