/*
 * File dialog arguments that add a list of FileInfo results, which starts empty rather than null.
 */
using System.Collections.Generic;
using System.IO;

namespace Core.Sys
{
    public class FileDialogArgs : BaseFileDialogArgs
    {
        public List<FileInfo> FileInfos { get; private set; }

        public FileDialogArgs()
        {
            FileInfos = new List<FileInfo>();
        }
    }
}
