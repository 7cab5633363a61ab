/*
 * Copies one existing source file into the destination folder under a given name, and the base
 * class adds a suffix if that name is already taken.
 */
using System;
using System.IO;
using Core.Sys;

namespace DataMigrationTool.Data
{
    public class XssBackupAction : AbstractBackupAction
    {
        private string SourceFile { get; }
        private string FileName { get; }

        public XssBackupAction(string sourceFile, string destinationDir, string fileName) : base(destinationDir)
        {
            if (fileName.IsNullOrEmpty())
            {
                throw new ArgumentException(string.Format("{0} cannot be empty.", nameof(fileName)));
            }
            // The base constructor has already run by this point, so the destination folder may
            // have been created even when this check throws.
            if (!File.Exists(sourceFile))
            {
                throw new ArgumentException(string.Format("{0} must exist.", nameof(sourceFile)));
            }
            SourceFile = sourceFile;
            FileName = fileName;
        }

        public override void PerformSafeCopy()
        {
            // The source may still have disappeared by the time this runs; the copy then fails and
            // the error is only logged.
            SafeCopyFile(SourceFile, Path.Combine(DestinationDir, FileName));
        }
    }
}
