using System.Collections.Generic;
using System.IO;

namespace Core.Sys.Windows
{
	/// <summary> A file dialog arguments that allow file infos. </summary>
    public class FileDialogArgs : BaseFileDialogArgs
    {
        public List<FileInfo> FileInfos
		{
			get;
			private set;
		}

		///-------------------------------------------------------------------------------------------------
		/// <summary>	Constructor. </summary>
		///-------------------------------------------------------------------------------------------------
		public FileDialogArgs()
		{
			FileInfos = new List<FileInfo>();
		}
    }
}
