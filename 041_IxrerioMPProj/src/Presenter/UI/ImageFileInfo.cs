/*
 * Pairs a file with the ID of the folder it belongs to; FullName and Name read through to the
 * wrapped FileInfo.
 */
using System.IO;

namespace Ixrerio.MP.Proj.Presenter.UI
{
    public class ImageFileInfo
    {
        #region Fields
        FileInfo _fileInfo;
        string _folderID;
        #endregion Fields

        #region Properties
            /// <summary>
            /// Reads _fileInfo on every access, so a null FileInfo makes these getters throw.
            /// </summary>
            public string FullName { get { return _fileInfo.FullName; } }
            public string Name { get { return _fileInfo.Name; } }
            public string FolderID { get { return _folderID; }  private set { _folderID = value; } }
            public FileInfo FileInfo { get { return _fileInfo; } private set { _fileInfo = value; } }
        #endregion Properties

        #region Constructor and Destructor
            public ImageFileInfo(FileInfo fileInfo, string folderID)
            {
                FileInfo = fileInfo;
                FolderID = folderID;
            }
        #endregion Constructor and Destructor
    }
}
