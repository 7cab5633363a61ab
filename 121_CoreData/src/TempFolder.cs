using System.IO;
using Core.Sys;

namespace Core.Data
{
	/// <summary>
	/// This class simplifies creating temporary directories and accessing their filenames.
	/// </summary>
	public class TempFolder
	{
		private string _path;

		/// <summary>
		/// Read-only property that returns the full path of the temporary folder
		/// that has been managed by this object.
		/// </summary>
		public string Path
		{
			get
			{
				return _path;
			}
		}

		/// <summary>
		/// Constructor that can create a new temp folder.
		/// </summary>
		/// <param name="createNew">true = create a new temporary folder.</param>
		public TempFolder(bool createNew)
		{
			if (createNew)
			{
				// When createNew is false, no folder exists and Path stays null until CreateNew is
				// called.
				CreateNew(false);
			}
		}

		/// <summary>
		/// Constructor that allows a new temp folder to be created inside a parent folder.
		/// </summary>
		/// <param name="parentPath">The path that the new temp folder will get created inside.</param>
		public TempFolder(string parentPath)
		{
			CreateNew(parentPath, false);
		}

		/// <summary>
		/// Destructor that frees the temp folder that has been created (if any).
		/// </summary>
		~TempFolder()
		{
			// The finalizer runs on the finalizer thread at an unknown time, so the folder lasts
			// until this object is collected unless Delete is called sooner.
			Delete();
		}

		/// <summary>
		/// This function copies a file into the temporary folder.
		/// </summary>
		/// <param name="filename">The full path to the file being copied.</param>
		/// <returns>The full path to the copied file.  Null on failure.</returns>
		public string CopyInFile(string filename)
		{
            if (filename == null || !File.Exists(filename))
			{
				return null;
			}

			if (_path == null || !Directory.Exists(_path))
			{
                return null;
			}

			string newFilePath = null;

			string oldFilename = System.IO.Path.GetFileName(filename);
			if (oldFilename != null)
			{
                newFilePath = System.IO.Path.Combine(_path, oldFilename);
                if (newFilePath != null)
				{
					try
					{
						// File.Copy without overwrite fails when a file of the same name is
						// already in the folder; that failure and any other give null.
						File.Copy(filename, newFilePath);
					}
					catch
					{
						newFilePath = null;
					}
				}
			}

			return newFilePath;
		}

		/// <summary>
		/// Creates a temporary folder using the global TempPath as the parent directory.
		/// </summary>
		/// <param name="deleteExisting">true = delete any existing temporary folder first.</param>
		/// <returns>true = Temporary folder created.</returns>
        public bool CreateNew(bool deleteExisting)
		{
            return CreateNew(Paths.TempPath, deleteExisting);
		}

		/// <summary>
		/// Creates a temporary folder using the given path as the parent directory.
		/// </summary>
		/// <param name="parentPath">The full path of the new temp folder's parent.</param>
		/// <param name="deleteExisting">true = delete any existing temporary folder first.</param>
		/// <returns>true = Temporary folder created.</returns>
		public bool CreateNew(string parentPath, bool deleteExisting)
		{
			if (parentPath == null || !Directory.Exists(parentPath))
			{
				return false;
			}

            string newPath = SysFile.GetTempDirectoryName(parentPath);
			if (newPath == null)
			{
				return false;
			}

            // The folder is created first, and the old one is deleted only after the new one
            // exists. A failed create therefore keeps the previous folder in place.
            Directory.CreateDirectory(newPath);
            if (!Directory.Exists(newPath))
			{
				return false;
			}

			// Without deleteExisting, the previous folder is dropped from Path but stays on disk,
			// and the finalizer no longer removes it.
			if (deleteExisting)
			{
				Delete();
			}

			_path = newPath;
            return true;
		}

		/// <summary>
		/// This function recursively issues the Delete command to delete the temporary folder if 
		/// the object has already created one and the folder still exists.
		/// </summary>
		/// <returns>True only if a temporary folder existed before this call and was deleted.</returns>
		public bool Delete()
	    {
            if (_path!= null && Directory.Exists(_path))
            {
                try
                {
                    // The folder is deleted recursively along with all of its contents. If
                    // deletion fails, Path is kept so a later call can try again.
                    Directory.Delete(_path, true);
                }
                catch
                {
                    return false;
                }
                _path = null;
                return true;
            }
            return false;
	    }
	}
}
