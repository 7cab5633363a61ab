using Core.Sys.NoRes;
using Core.Sys.Zip;

namespace Core.Sys.XactDocs
{
    #region usings

    using System;
    using System.Collections.Generic;
    using System.IO;

    #endregion

    /// <summary>
    /// Holds the estimating document and its attachments in one XactZip archive; the document is
    /// stored as XACTDOC.XML, or when double zipped as a wrapped inner archive under XACTDOC.ZIPXML
    /// or XACTDOC.XML.ZIP.
    /// </summary>
    public class XactDocZip
    {
        #region consts

        private const string XACTDOC_ZIPXML = "XACTDOC.ZIPXML";
        private const string XACTDOC_XML = "XACTDOC.XML";
        private const string XACTDOC_XML_ZIP = "XACTDOC.XML.ZIP";

        #endregion

        #region private props

        /// <summary>
        /// Shared by every instance; when it is null, reads and writes fall back to the plain
        /// XACTDOC.XML entry even if DoubleZip is set.
        /// </summary>
        private static readonly IDoubleZipProvider _provider;

        /// <summary>
        ///     use _modifyLock via LockArchive/UnlockArchive Methods to access _zipArchive.  Save/Load exempt.
        /// </summary>
        private XactZip _zipArchive;

        /// <summary>
        /// Every member that touches _zipArchive, except Load and DeleteFile, takes this lock
        /// through LockArchive and UnLockArchive, and always releases it in a finally block.
        /// </summary>
        private readonly object _modifyLock = new object();

        #endregion

        #region c'tor

        /// <summary>
        /// When doubleZip is true, SetXactDocContents wraps the document in an inner archive passed
        /// through the provider before storing it.
        /// </summary>
        public XactDocZip(bool doubleZip)
        {
            DoubleZip = doubleZip;
            _zipArchive = new XactZip();
        }

        static XactDocZip()
        {
            _provider = new DoubleZipProvider();
        }

        #endregion

        #region interface members

        #region public properties

        internal bool DoubleZip { get; set; }

        /// <summary>
        /// True only when the archive holds something other than the document itself; a lone
        /// XACTDOC entry, under any of its three names, does not count as an attachment.
        /// </summary>
        public bool HasAttachments
        {
            get
            {
                LockArchive();
                try
                {
                    var num = _zipArchive.UndeletedCount;
                    if (num == 0)
                    {
                        return false;
                    }
                    /* UndeletedCount == 1 can't have an attachment if it is a ZIPXML, ZIP.XML, or
                     * XML file[which would only be 'part' of the root xact doc*/
                    if (num == 1
                        && (_zipArchive.ContainsFile(XACTDOC_ZIPXML)
                            || _zipArchive.ContainsFile(XACTDOC_XML_ZIP)
                            || _zipArchive.ContainsFile(XACTDOC_XML)))
                    {
                        return false;
                    }
                    // not just XACTDOC.*
                    return true;
                }
                finally
                {
                    UnLockArchive();
                }
            }
        } 

        #endregion

        #region public methods

        /// <summary>
        ///     Gets only XactDoc Content.
        /// </summary>
        /// <returns></returns>
        internal byte[] GetXactDocContents()
        {
            ZipCentralHeader dblZiphdr, xactDocHeader;
            return GetXactDocContents(out xactDocHeader, out dblZiphdr);
        }

        /// <summary>
        ///    Gets only XactDoc Content.
        /// </summary>
        /// <param name="xactDocHeader"></param>
        /// <param name="doubleZipHeader"></param>
        /// <returns></returns>
        internal byte[] GetXactDocContents(out ZipCentralHeader xactDocHeader, out ZipCentralHeader doubleZipHeader)
        {
            xactDocHeader = null;
            doubleZipHeader = null;
            LockArchive();
            try
            {
                // XACTDOC.XML.ZIP wins over XACTDOC.ZIPXML when both are present.
                var XACTDOC_ZIPORXML = XACTDOC_ZIPXML;
                if (_zipArchive.ContainsFile(XACTDOC_XML_ZIP))
                {
                    XACTDOC_ZIPORXML = XACTDOC_XML_ZIP;
                }
                if (_zipArchive.ContainsFile(XACTDOC_ZIPORXML) && _provider != null)
                {
                    // The outer header belongs to the wrapped entry and the inner header to
                    // XACTDOC.XML inside it, so a caller can hand both back to SetXactDocContents
                    // unchanged.
                    doubleZipHeader = _zipArchive.GetOriginalHeaderByName(XACTDOC_ZIPORXML);
                    var zip = new XactZip();
                    string reason;
                    // The load failure reason is dropped; if the inner archive fails to load, the
                    // ReadFile below decides the result.
                    zip.Load(_provider.Undo(_zipArchive.ReadFile(XACTDOC_ZIPORXML)), out reason);
                    xactDocHeader = zip.GetOriginalHeaderByName(XACTDOC_XML);
                    return zip.ReadFile(XACTDOC_XML);
                }
                // Reached when there is no wrapped entry or no provider, so a plain document is
                // read directly.
                if (_zipArchive.ContainsFile(XACTDOC_XML))
                {
                    xactDocHeader = _zipArchive.GetOriginalHeaderByName(XACTDOC_XML);
                    return _zipArchive.ReadFile(XACTDOC_XML);
                }

                return null;
            }
            finally
            {
                UnLockArchive();
            }
        }

        /// <summary>
        ///     Sets only the XactDoc Content, does not alter XactDocZip as a whole.
        /// </summary>
        /// <param name="bArray"></param>
        internal void SetXactDocContents(byte[] bArray)
        {
            SetXactDocContents(bArray, null, null, false);
        }

        /// <summary>
        ///     Sets only the XactDoc Content, does not alter XactDocZip as a whole.
        /// </summary>
        /// <param name="bytes"></param>
        /// <param name="xactDocHeader"></param>
        /// <param name="doubleZipHeader"></param>
        /// <param name="keepOriginalDateTime"></param>
        internal void SetXactDocContents(byte[] bytes, ZipCentralHeader xactDocHeader, ZipCentralHeader doubleZipHeader,bool keepOriginalDateTime)
        {
            LockArchive();
            try
            {
                if (!DoubleZip || _provider == null)
                {
                    // All three document names are removed first, so exactly one document entry
                    // remains, whatever form it was in before.
                    RemoveXactDoc();
                    _zipArchive.AddFile(XACTDOC_XML, bytes, xactDocHeader,keepOriginalDateTime);
                    return;
                }

                var zip = new XactZip();
                zip.AddFile(XACTDOC_XML, bytes, xactDocHeader,keepOriginalDateTime);
                byte[] compressedBytes;

                // The old document is removed only after the inner archive saves, so if that save
                // fails the previous document stays in place.
                if (zip.SaveToByteArray(false, out compressedBytes))
                {
                    RemoveXactDoc();
                    // The wrapped form is always written under XACTDOC.ZIPXML, never
                    // XACTDOC.XML.ZIP.
                    _zipArchive.AddFile(XACTDOC_ZIPXML, _provider.Do(compressedBytes), doubleZipHeader,keepOriginalDateTime);
                }
            }
            finally
            {
                UnLockArchive();
            }
        }

        /// <summary>
        ///     Delete file
        /// </summary>
        public void DeleteFile()
        {
            _zipArchive?.Close(true);
        }

        /// <summary>
        ///     Load zip from either a single xml file, compressed single xml file, or compressed multi-file/binary nesting and
        ///     stores in XactDocZip.
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public bool Load(string fileName)
        {
            if (_zipArchive != null)
            {
                _zipArchive.Close(false);
            }
            else
            {
                _zipArchive = new XactZip();
            }
            string reason;
            // The failure reason is dropped; only the bool reaches the caller.
            return _zipArchive.Load(fileName, out reason);
        }

        /// <summary>
        ///     Loads zip from raw bArray return reason if !ret
        /// </summary>
        /// <param name="bArray"></param>
        /// <param name="reason"></param>
        /// <returns></returns>
        public bool Load(byte[] bArray, [CanBeNull] out string reason)
        {
            if (_zipArchive != null)
            {
                _zipArchive.Close(false);
            }
            else
            {
                _zipArchive = new XactZip();
            }
            return _zipArchive.Load(bArray, out reason);
        }

        /// <summary>
        ///     Gets a file from the zip archive
        /// </summary>
        /// <param name="fileName"> Name of the file</param>
        /// <param name="bArray">Content of file</param>
        /// <returns>bool True if exists; false if not</returns>
        public bool GetAttachment(string fileName, out byte[] bArray)
        {
            LockArchive();
            try
            {
                if (_zipArchive == null || !_zipArchive.ContainsFile(fileName))
                {
                    bArray = null;
                    return false;
                }
                bArray = _zipArchive.ReadFile(fileName);
                return true;
            }
            finally
            {
                UnLockArchive();
            }
        }

        /// <summary>
        ///     Adds a file to the xactzip or overwrites a file in place with the binary content given.
        /// </summary>
        /// <param name="fileName">File name</param>
        /// <param name="bArray">Contents of file</param>
        public void AddAttachment(string fileName, byte[] bArray)
        {
            LockArchive();
            try
            {
                // Attachment names are not checked against the XACTDOC names, so a caller can
                // overwrite or remove the document through these methods.
                _zipArchive.AddFile(fileName, bArray);
            }
            finally
            {
                UnLockArchive();
            }
        }

        /// <summary>
        ///     Adds a file to the xactzip or overwrites a file in place with the binary content given.
        /// </summary>
        /// <param name="fileName">File name</param>
        /// <param name="getBytes">File contents as (deferred/lazy) bytes</param>
        public void AddAttachment(string fileName, Func<byte[]> getBytes)
        {
            LockArchive();

            try
            {
                _zipArchive.AddFile(fileName, getBytes);
            }
            finally
            {
                UnLockArchive();
            }
        }

        /// <summary>
        ///     Removes file from zip
        /// </summary>
        /// <param name="fileName">Name of the file</param>
        public void RemoveAttachment(string fileName)
        {
            LockArchive();
            try
            {
                _zipArchive.RemoveFile(fileName);
            }
            finally
            {
                UnLockArchive();
            }
        }

        /// <summary>
        ///     Saves XactDocZip to a byte array
        /// </summary>
        /// <param name="bArray"></param>
        /// <returns></returns>
        public bool Save(out byte[] bArray)
        {
            LockArchive();
            try
            {
                return _zipArchive.SaveToByteArray(false, out bArray);
            }
            finally
            {
                UnLockArchive();
            }
        }

        /// <summary>
        ///     Saves XactDocZip to a file
        ///     <para>
        ///         By default attachments will not be saved in Save.
        ///     </para>
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public bool Save(string fileName)
        {
            return Save(fileName, false);
        }

        /// <summary>
        ///     Saves to a file, optionally attaching it to the file on disk
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="attachToFile"></param>
        internal bool Save(string fileName, bool attachToFile)
        {
            LockArchive();
            try
            {
                return _zipArchive.SaveToFile(fileName, attachToFile);
            }
            finally
            {
                UnLockArchive();
            }
        }

        /// <summary>
        ///     Copies the file opened up internally to another location on disk 
        ///     and returns a link to the internal ziparchive file that's now been written as a new XactDocZip.
        ///     Done this way in order to have a true copy of the file and ensure the ziparchive's resources are destroyed 
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public XactDocZip SaveCopy(string fileName)
        {
            // A failed save or reload gives null.
            if (!this.Save(fileName))
                return null;
            var newXactDocZip = new XactDocZip(DoubleZip);
            if (!newXactDocZip.Load(fileName))
                return null;
            return newXactDocZip;
        }

        /// <summary>
        ///     Test to see if attachment exists in zipfile
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public bool AttachmentExists(string fileName)
        {
            LockArchive();
            try
            {
                return _zipArchive != null && _zipArchive.ContainsFile(fileName);
            }
            finally
            {
                UnLockArchive();
            }
        }

        /// <summary>
        ///     Makes a copy of the attachments to another XactDocZip
        /// </summary>
        /// <param name="newXactDocZip"></param>
        public void CopyTo(XactDocZip newXactDocZip, XWDateTime notBefore)
        {
            LockArchive();
            try
            {
                // The lock is held only on this instance; the target's archive is written without
                // taking its lock.
                _zipArchive.CopyTo(newXactDocZip._zipArchive, notBefore);
            }
            finally
            {
                UnLockArchive();
            }
        }

        public void CopyTo(XactDocZip newXactDocZip, List<string> files, bool exclude)
        {
            LockArchive();
            try
            {
                _zipArchive.CopyTo(newXactDocZip._zipArchive, files, exclude);
            }
            finally
            {
                UnLockArchive();
            }
        }

        public void RemoveFiles(List<string> filesToRemove)
        {
            LockArchive();
            try
            {
                foreach (var fileToRemove in filesToRemove)
                {
                    _zipArchive.RemoveFile(fileToRemove);
                }
            }
            finally
            {
                UnLockArchive();
            }
        }

        /// <summary>
        ///     Makes a copy an attachment and copies it to a peer XactDocZip
        /// </summary>
        /// <param name="peer"></param>
        /// <param name="fileName"></param>
        /// <param name="newFileName"></param>
        /// <returns></returns>
        public bool CopyAttachment(string fileName, XactDocZip peer, string newFileName)
        {
            LockArchive();
            try
            {
                // A false return means the source name is missing or the copy itself reported
                // failure.
                if (_zipArchive.ContainsFile(fileName))
                {
                    return _zipArchive.CopyTo(peer._zipArchive, fileName, newFileName);
                }
                return false;
            }
            finally
            {
                UnLockArchive();
            }
        }

        /// <summary>
        ///     Makes a copy of the internal zip and return a new XactDocZip object.
        /// </summary>
        [NotNull]
        public XactDocZip MakeCopy()
        {
            LockArchive();
            try
            {
                var newXactDocZip = new XactDocZip(DoubleZip);
                _zipArchive.CopyTo(newXactDocZip._zipArchive);
                return newXactDocZip;
            }
            finally
            {
                UnLockArchive();
            }
        }

        #endregion

        #endregion

        #region private/protected members

        #region private methods

        /// <summary>
        /// Safe to call when some of the names are absent, since RemoveFile is called on each one
        /// without checking whether it exists.
        /// </summary>
        private void RemoveXactDoc()
        {
            _zipArchive.RemoveFile(XACTDOC_XML);
            _zipArchive.RemoveFile(XACTDOC_ZIPXML);
            _zipArchive.RemoveFile(XACTDOC_XML_ZIP);
            /* if exists will be removed, why not older/bogus
             * versions ZIP.XML and XML.ZIP
             */
        }

        /// <summary>
        ///     <see cref="System.Threading.Monitor" />
        /// </summary>
        internal void LockArchive()
        {
            System.Threading.Monitor.Enter(_modifyLock);
        }

        /// <summary>
        ///     <see cref="System.Threading.Monitor" />
        /// </summary>
        internal void UnLockArchive()
        {
            System.Threading.Monitor.Exit(_modifyLock);
        }

        #endregion

        #endregion

    }
}
