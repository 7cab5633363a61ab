/*
 * Immutable event payload for a file upload, holding the file name and profile passed to the
 * constructor and exposing them through getter-only properties.
 */
using System;

namespace Core.Busi.VelmeRo
{
    public class FileUploadEventArgs : EventArgs
    {
        private readonly string _fileName;
        private readonly string _profile;

        public FileUploadEventArgs(string fileName, string profile)
        {
            _fileName = fileName;
            _profile = profile;
        }

        public string FileName { get { return _fileName; } }
        public string Profile { get { return _profile; } }
    }
}
