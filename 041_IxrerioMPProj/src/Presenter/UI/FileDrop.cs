/*
 * Bundles a list of dropped files with the ID of the filter they were dropped on; it can be built
 * from FileInfo objects or from path strings.
 */
using System.Collections.Generic;
using System.IO;

namespace Ixrerio.MP.Proj.Presenter.UI
{
    public class FileDrop
    {
        #region Fields
        private List<FileInfo> _filesDropped;
        #endregion Fields

        #region Properties
            public List<FileInfo> FilesDropped 
            { 
                // Creates an empty list on first read, so callers never get null, even when the
                // first constructor was given null.
                get 
                {
                    if (_filesDropped == null)
                        _filesDropped = new List<FileInfo>();

                    return _filesDropped; 
                }

                private set
                {
                    _filesDropped = value;
                }
            }

            public string FilterID
            {
                get;
                set;
            }
        #endregion Properties

        public FileDrop(List<FileInfo> filesDropped, string filterID)
        {
            FilesDropped = filesDropped;
            FilterID = filterID;
        }

        /// <summary>
        /// Relies on the lazy getter to create the list before each FileInfo is appended; FileInfo
        /// does not check that a path exists.
        /// </summary>
        public FileDrop(List<string> filesDropped, string filterID)
        {
            foreach (string path in filesDropped)
                FilesDropped.Add(new FileInfo(path));

            FilterID = filterID;
        }

        
    }
}
