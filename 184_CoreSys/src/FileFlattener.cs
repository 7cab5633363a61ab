using System;
using System.Collections.Generic;
using System.IO;

namespace Core.Sys
{
    public class FileFlattener
    {
        /// <summary>
        /// Expands a list of paths by one level. A directory adds its top-level files, a file is
        /// kept, and anything else is dropped. Every element must be a string or the cast throws. A
        /// null array gives an empty one.
        /// </summary>
        public Array FlattenOneLevel(Array arrayOfFiles)
        {
            List<string> allFiles = new List<string>();
            // For each path in the dragged and dropped list
            if (arrayOfFiles != null)
            {
                foreach (string currentPath in arrayOfFiles)
                {
                    // Is this path a directory?
                    if (Directory.Exists(currentPath))
                    {
                        // If it is, grab the all the files (without going into sub-directories)
                        string[] pathsForCurrentDir = Directory.GetFiles(currentPath, "*.*");
                        if (pathsForCurrentDir.Length > 0)
                        {
                            // and copy those paths into this list.
                            allFiles.AddRange(pathsForCurrentDir);
                        }
                    }
                    // Is this path a file?
                    else if (File.Exists(currentPath))
                    {
                        // If it is, add the file to this list
                        allFiles.Add(currentPath);
                    }
                }
            }
            return allFiles.ToArray();
        }
    }
}
