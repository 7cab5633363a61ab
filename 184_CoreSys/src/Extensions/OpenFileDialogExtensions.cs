/*
 * Turns the dialog's selected file names into FileInfo objects, skipping nulls; the sequence is
 * lazy and is rebuilt on each enumeration.
 */
using Microsoft.Win32;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Core.Sys.Extensions
{
    public static class OpenFileDialogExtensions
    {
        public static IEnumerable<FileInfo> GetFileInfos(this OpenFileDialog dlg)
        {
            return dlg.FileNames.Where(fileName => fileName != null)
                .Select(fileName => new FileInfo(fileName));
        }
    }
}
