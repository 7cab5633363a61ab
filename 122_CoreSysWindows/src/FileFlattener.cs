using System;
using System.Collections.Generic;
using System.IO;

namespace Core.Sys.Windows
{
    /// <summary> A file flattener that is used to flatten dropped files and folders into a list of files. </summary>
    public class FileFlattener
    {
        /// <summary> Flatten one level of sub folders to get all files. </summary>
        /// <param name="arrayOfFiles"> The array of files. </param>
        public Array FlattenOneLevel(Array arrayOfFiles)
        {
            var files = new List<string>();
            if (arrayOfFiles != null)
            {

                foreach (string droppedFile in arrayOfFiles)
                {
                    //  if the file is a directory, push all children into the list.
                    if (Directory.Exists(droppedFile))
                    {
                        var subFiles = Directory.GetFiles(droppedFile, "*.*");
                        if (subFiles.Length > 0)
                            files.AddRange(subFiles);

                        continue;
                    }
                    if (File.Exists(droppedFile))
                        files.Add(droppedFile);
                }
            }
            return files.ToArray();
        }
    }
}
