/*
 * Gathers file paths through AddFile and, on Save, merges them into the archive at ZipFilePath: an
 * existing archive there is loaded first, each listed file is read and added under its bare file
 * name, and the result is written back. Save reports failure by returning false with a message in
 * its out parameter, so set the path and the file list before calling it.
 */
using System;
using System.Collections.Generic;
using Core.Sys.FileIO;
using Core.Sys.Zip;
using RS = Jalterel.Core.ResourceStrings.General.RS;

namespace Core.Sys
{
	/// <summary>
	/// ZipFile
	/// </summary>
	public class ZipFile
	{
		public const String ZIP_FILE_EXTENSION = ".zip";
		#region Public Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public ZipFile()
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public ZipFile(String zipFile)
		{
			_zipFile = zipFile;
		}
		#endregion
		#region Public Properties
		/// <summary>
		/// ZipFile
		/// </summary>
		public String ZipFilePath
		{
			get { return _zipFile; }
			set { _zipFile = value; }
		}
		#endregion
		#region Public Methods
		/// <summary>
		/// Save
		/// </summary>
		public Boolean Save(out string reason)
		{
			// Open the zip file.
			XactZip zip = new XactZip();
            // With no file at the path yet, Save starts from an empty archive; a failed load
            // returns the reason Load gave.
            if (System.IO.File.Exists(_zipFile) && !zip.Load(_zipFile, out reason))
                return false;
            // Add files to the zip
            foreach (String filePath in _fileList)
            {
                Byte[] file = System.IO.File.ReadAllBytes(filePath);
				String reasonnotvalid;
				// A bad name ends the save before SaveToFile runs, so entries added earlier are
				// not written either.
				if (!SysFile.IsValidZipFileName(filePath, out reasonnotvalid))
				{
					reason = RS.INVALID_ZIP_FILE_NAME(filePath, reasonnotvalid);
					return false;
				}
                zip.AddFile(System.IO.Path.GetFileName(filePath), file);
            }

            // Save the zip file.
            if (!zip.SaveToFile(_zipFile, true))
            {
                reason = RS.GZ_COULD_NOT_SAVE_ZIP_TO_FILE(_zipFile);
                return false;
            }

            reason = null;
            return true;
        }

        public void AddFile(string filePath)
        {
            _fileList.Add(filePath);
        }
        #endregion


        #region Public Fields
        public String _zipFile = String.Empty;
        public List<string> _fileList = new List<string>();
		#endregion
	}
}
