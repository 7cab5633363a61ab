/*
 * Row model for an attached-document list. Each settable property stores its value and reports the
 * change through OnChange. Setting FileSize also recomputes FileSizeFormatted, so the two stay in
 * step. GetColVal serves the three file columns by name, and ColumnKeys names file name and size
 * as the key.
 */
using System;
using Core.Data;
using Core.Sys;
using Jalterel.Core.Project;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.SmartListRows
{
    public class AttachedDocumentRow : SmartListRow
    {
        public const string PROPERTY_NAME_FILE_NAME = "FileName";
        public const string PROPERTY_NAME_FILE_SIZE = "FileSize";
        public const string PROPERTY_NAME_FILE_SIZE_FORMATTED = "FileSizeFormatted";

        private string _fileName;
        public string FileName
        {
            get { return _fileName; }
            set
            {
                _fileName = value;
                OnChange(() => FileName);
            }
        }

        private long _fileSize;
        public long FileSize
        {
            get { return _fileSize; }
            set
            {
                _fileSize = value;
                OnChange(() => FileSize);
                // Rounds up to whole kilobytes and formats with group separators in the current
                // culture. Example: 1500 bytes gives 1.46, which becomes "2"; 1,048,576 bytes
                // gives "1,024" in en-US.
                var kB = Math.Ceiling(value / 1024.0).ToString("N0") ?? string.Empty;
                FileSizeFormatted = RS.KILOBYTE_ABBREV(kB);
            }

        }

        private string _fileSizeFormatted;
        public string FileSizeFormatted
        {
            get { return _fileSizeFormatted; }
            // Private, so only the FileSize setter writes it and it cannot drift from the byte
            // count.
            private set
            {
                _fileSizeFormatted = value;
                OnChange(() => FileSizeFormatted);
            }
        }

        /// <summary>
        /// Plain auto-property: unlike the other properties, it reports no change.
        /// </summary>
        public int ID { get; set; }

        private MemorializedTypeEnum _memorializedType;
	    public MemorializedTypeEnum MemorializedType
	    {
		    get { return _memorializedType; }
		    set
		    {
                _memorializedType = value;
                OnChange(()=>MemorializedType);
            }
	    }

        private bool _archived;
        public bool Archived
        {
            get { return _archived; }
            set
            {
                _archived = value;
                OnChange(()=>Archived);
            }
        }

        /// <summary>
        /// The key is file name plus size; the formatted size, ID and the flags are not part of it.
        /// </summary>
        private readonly string[] _keyColumns = { PROPERTY_NAME_FILE_NAME, PROPERTY_NAME_FILE_SIZE };
       
        public AttachedDocumentRow(string fileName, long fileSize, MemorializedTypeEnum memorializedType, bool archived)
        {
            FileName = fileName;
            // Goes through the FileSize setter, which fills FileSizeFormatted and reports both
            // changes.
            FileSize = fileSize;
            MemorializedType = memorializedType;
            Archived = archived;
        }

        /// <summary>
        /// Serves only the three file columns; MemorializedType, Archived or ID throw
        /// ArgumentException.
        /// </summary>
        public override object GetColVal(string columnName)
        {
            switch (columnName)
            {
                case PROPERTY_NAME_FILE_NAME: return FileName;
                case PROPERTY_NAME_FILE_SIZE : return FileSize;
                case PROPERTY_NAME_FILE_SIZE_FORMATTED: return FileSizeFormatted;
                default: throw new ArgumentException(string.Format("Invalid column name: {0}", columnName), "columnName");
            }
        }

        public override string[] ColumnKeys
        {
            get { return _keyColumns; }
        }
    }
}
