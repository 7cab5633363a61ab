using System.Linq;
using Core.Sys;

namespace Core.Data.ContentsMobile
{
    /// <summary>
    /// Base for attached files such as photos and voice memos. Each subclass sets _fileType in its
    /// constructors, and that value chooses the external file kind.
    /// </summary>
    [ClassCertified (NoMonetaryCalculations=true)]
    public abstract class FileDoc : XactDocContained
    {
        private static readonly XMLTag ATTR_FILE_NAME       = XMLTagStrings.GetTag("fileName");
        private static readonly XMLTag ATTR_DATA            = XMLTagStrings.GetExternalFileTag("data");

        private static readonly XMLTag DESCRIPTION = XMLTagStrings.GetTag("description");

        /// <summary>
        /// Set by every subclass constructor after the base constructor runs. SetDataFile and
        /// GetDataFile pass it on.
        /// </summary>
        protected ExtFileType _fileType;

        protected FileDoc(XMLTag tag)
            :base(tag)
        {
        }

        protected FileDoc([NotNull] FileDoc peerDoc)
            :base(peerDoc)
        {
        }

        /// <summary>
        /// The name of the file that the image originated from.  Set SetFile in order
        /// for this property to be set.
        /// </summary>
        public string FileName
        {
            get { return ReadString(ATTR_FILE_NAME); }
        }

        public byte[] Data
        {
            get { return ReadByteArray(ATTR_DATA, null); }
        }

        public string Description
        {
            get { return ReadString(DESCRIPTION); }
            set { Write(DESCRIPTION, value); }
        }

        public void SetDataFile(string fileName)
        {
            SetXssFile(ATTR_DATA, fileName, "", _fileType);
        }

        public string GetDataFile(bool create)
        {
            return GetXssFile(ATTR_DATA, "", create, _fileType, null, false);
        }

        /// <summary>
        /// Sets the byte data and original file name of this image.
        /// </summary>
        /// <param name="fileName">Fully qualified name of the image's file.</param>
        public void SetFile(string fileName, byte[] data)
        {
            Write(ATTR_FILE_NAME, fileName);
            // Null data clears the data attribute. Otherwise the bytes are stored as an attachment
            // whose extension comes from fileName, so "photo.jpg" gives "jpg".
            if (data == null)
            {
                Write(ATTR_DATA, (byte[]) null, null, false);
            }
            else
            {
                WriteAttachment(ATTR_DATA, data, SysFile.GetFileExtWithOutLeadingPeriod(fileName));
            }
        }
    }
}
