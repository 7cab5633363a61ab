/*
 * Serializable bundle of a file name, a header byte array and a list of attachment files, with
 * lists of file extensions and formats.
 */
using System;
using System.Collections.Generic;

namespace Ixrerio.Data.NetworkingModels
{
    [Serializable]
    public class CloudSyncSmartObject
    {
        public List<byte[]> AttachFiles { get; set; }

        public string FileName { get; set; }

        public List<string> FilesExtension { get; set; }

        public List<string> FilesFormat { get; set; }

        public byte[] Header { get; set; }
    }
}
