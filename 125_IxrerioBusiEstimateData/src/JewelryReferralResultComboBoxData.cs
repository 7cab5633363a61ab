/*
 * Two small data holders: an entry that pairs an integer ID with a path and shows the path as its
 * text through ToString, and event arguments that expose a file name and its bytes read-only after
 * construction.
 */
using System;

namespace Ixrerio.Busi.EstimateData
{
    public class JewelryReferralResultItemComboBoxData
    {
        public JewelryReferralResultItemComboBoxData(int id, string path)
        {
            this.ID = id;
            this.Path = path;
        }

        public int ID { get; set; }
        public string Path { get; set; }

        /// <summary>
        /// A list control that renders items with ToString shows the path as this entry's text.
        /// </summary>
        public override string ToString()
        {
            return this.Path;
        }
    }

    public class FileStrippedEventArgs : EventArgs
    {
        private readonly string _fileName;
        private readonly byte[] _fileBytes;
        public FileStrippedEventArgs(string fileName, byte[] fileBytes)
        {
            _fileName = fileName;
            _fileBytes = fileBytes;
        }

        public string FileName
        {
            get { return _fileName; }
        }

        public byte[] FileBytes
        {
            get { return _fileBytes; }
        }
    }
}
