/*
 * Wraps a ZIP archive that carries one main XML document plus attachment entries, with most
 * archive access serialized through a per-instance monitor lock. The main document is stored in
 * one of two ways. It can be a plain XACTDOC.XML entry. When double zipping is on and a provider
 * exists, it is instead packed into an inner archive, transformed by the shared provider and
 * stored as XACTDOC.ZIPXML. Reading also accepts XACTDOC.XML.ZIP. Attachment, save and copy
 * methods forward to the underlying archive inside LockArchive/UnLockArchive pairs wrapped in
 * try/finally.
 */
using System;
using System.Collections.Generic;
using Fendanex.Services.Xid;

namespace Core.Sys
{
    public class XactDocZip
    {
        /// <summary>
        /// Shared by every instance and created once in the static constructor. Its Do and Undo
        /// calls wrap and unwrap the inner archive bytes.
        /// </summary>
        private static readonly IDoubleZipProvider _provider;
        private XactZip _zipArchive;

        static XactDocZip()
        {
            _provider = new DoubleZipProvider();
        }

        /// <summary>
        /// Monitor lock guarding _zipArchive. Monitor is reentrant, so a method holding it can call
        /// another method that locks again on the same thread.
        /// </summary>
        private readonly object _modifyLock = new object();

        public XactDocZip(bool doubleZip)
        {
            DoubleZip = doubleZip;
            _zipArchive = new XactZip();
        }

        internal bool DoubleZip { get; set; }

        /// <summary>
        /// Counts undeleted entries, and a single entry under one of the three main-document names
        /// means there are no attachments. Example: only XACTDOC.XML gives false. XACTDOC.XML plus
        /// one image gives true, as does any count of two or more.
        /// </summary>
        public bool HasAttachments
        {
            get
            {
                LockArchive();
                try
                {
                    int count = _zipArchive.UndeletedCount;
                    if (count == 0)
                        return false;
                    if (count == 1)
                    {
                        if (_zipArchive.ContainsFile("XACTDOC.ZIPXML") || _zipArchive.ContainsFile("XACTDOC.XML.ZIP") || _zipArchive.ContainsFile("XACTDOC.XML"))
                            return false;
                    }
                    return true;
                } finally { UnLockArchive(); }
            }
        }

        // Returns the xactdoc contents. If the xactdoc was double-zipped
        // then that is unzipped for you.
        internal byte[] GetXactDocContents()
        {
            ZipCentralHeader xactDocHeader, doubleZipHeader;
            return GetXactDocContents(out xactDocHeader, out doubleZipHeader);
            }
        /// <summary>
        /// XACTDOC.XML.ZIP wins over XACTDOC.ZIPXML when both exist. The wrapped entry's header
        /// goes to doubleZipHeader and the inner XACTDOC.XML header goes to xactDocHeader, so
        /// SetXactDocContents can reuse them. The load failure reason is discarded. Returns null
        /// when no main-document entry exists.
        /// </summary>
        internal byte[] GetXactDocContents(out ZipCentralHeader xactDocHeader, out ZipCentralHeader doubleZipHeader)
        {
            xactDocHeader = null;
            doubleZipHeader = null;
            LockArchive();
            try
            {
                string xactDocName = "XACTDOC.ZIPXML";
                if (_zipArchive.ContainsFile("XACTDOC.XML.ZIP"))
                    xactDocName = "XACTDOC.XML.ZIP";
                if (_zipArchive.ContainsFile(xactDocName) && _provider != null)
                {
                    doubleZipHeader = _zipArchive.GetOriginalHeaderByName(xactDocName);
                    var subArchive = new XactZip();
                    string reason;
                    // Undo reverses the provider transform to recover the inner archive bytes
                    // before they are loaded.
                    subArchive.Load(_provider.Undo(_zipArchive.ReadFile(xactDocName)), out reason);
                    xactDocHeader = subArchive.GetOriginalHeaderByName("XACTDOC.XML");
                    return subArchive.ReadFile("XACTDOC.XML");
                    } if (_zipArchive.ContainsFile("XACTDOC.XML"))
                {
                    xactDocHeader = _zipArchive.GetOriginalHeaderByName("XACTDOC.XML");
                    return _zipArchive.ReadFile("XACTDOC.XML");
                }
                return null;
            }
            finally
            {
                UnLockArchive();
            }
        }

        // Sets the xactdoc contents. If the xactdoc is to be doubleZipped,
        // then we zip it for you.
        internal void SetXactDocContents(byte[] bytes, ZipCentralHeader xactDocHeader, ZipCentralHeader doubleZipHeader, bool keepOriginalDateTime)
        {
            // All three main-document names are removed before the add, so only one copy remains.
            // In the wrapped path, removal happens only after the inner archive saves, so a failed
            // save leaves the previous entry in place. The wrapped entry is always written as
            // XACTDOC.ZIPXML.
            LockArchive();
            try
            {
                if (!DoubleZip || _provider == null)
                {
                    RemoveXactDoc();
                    _zipArchive.AddFile("XACTDOC.XML", bytes, xactDocHeader, keepOriginalDateTime);
                } else
                {
                    var subArchive = new XactZip();
                    subArchive.AddFile("XACTDOC.XML", bytes, xactDocHeader, keepOriginalDateTime);
                    byte[] subBytes;
                    if (subArchive.SaveToByteArray(false, out subBytes))
                    {
                        RemoveXactDoc();
                        _zipArchive.AddFile("XACTDOC.ZIPXML", _provider.Do(subBytes), doubleZipHeader, keepOriginalDateTime);
                    }
                }
            }
            finally
            {
                UnLockArchive();
            }
        }

        public void DeleteFile()
        {
            if (_zipArchive != null)
                _zipArchive.Close(true);
        }

        /// <summary>
        /// Closes and reuses the existing archive object, creating one only if none exists. The
        /// failure reason is dropped.
        /// </summary>
        public bool Load(string fileName)
        {
            if (_zipArchive != null)
                _zipArchive.Close(false);
            else _zipArchive = new XactZip();
            string reason;
            return _zipArchive.Load(fileName, out reason);
        }

        public bool Load(byte[] bArray, [CanBeNull] out string reason)
        {
            if (_zipArchive != null)
                _zipArchive.Close(false);
            else
                _zipArchive = new XactZip();
            return _zipArchive.Load(bArray, out reason);
        }

        /// <summary>
        /// Returns false and a null array when the entry is absent.
        /// </summary>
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
            } finally { UnLockArchive(); }
        }

        public void AddAttachment(string fileName, byte[] bArray)
        {
            LockArchive();
            try
            {
                _zipArchive.AddFile(fileName, bArray);
            }
            finally
            {
                UnLockArchive();
            }
        }

        /// <summary>
        /// Passes the byte factory to the archive instead of the bytes themselves.
        /// </summary>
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

        public bool Save(string fileName)
        {
            return Save(fileName, false);
        }

        /// <summary>
        /// attachToFile is passed through to the archive's file save; the public overload passes
        /// false.
        /// </summary>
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
        /// Saves to fileName, then loads a new instance with the same DoubleZip setting from that
        /// file. Returns null if either step fails. This method takes no lock itself, although Save
        /// does.
        /// </summary>
        public XactDocZip SaveCopy(string fileName)
        {
            if (!Save(fileName))
                return null;
            var newDoc = new XactDocZip(DoubleZip);
            if (!newDoc.Load(fileName))
                return null;
            return newDoc;
        }

        public bool AttachmentExists(string fileName)
        {
            LockArchive();
            try
            {
                return _zipArchive != null && _zipArchive.ContainsFile(fileName);
            } finally { UnLockArchive(); }
        }

        /// <summary>
        /// Holds only this instance's lock while writing into the target's archive.
        /// </summary>
        public void CopyTo(XactDocZip newXactDocZip, XWDateTime notBefore)
        {
            LockArchive();
            try
            {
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
                _zipArchive.CopyTo(newXactDocZip._zipArchive, files,exclude);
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
                foreach (var s in filesToRemove)
                {
                    _zipArchive.RemoveFile(s);
                }
            }
            finally
            {
                UnLockArchive();
            }
        }

        /// <summary>
        /// Returns false without copying when fileName is absent; otherwise returns the archive's
        /// result.
        /// </summary>
        public bool CopyAttachment(string fileName, XactDocZip peer, string newFileName)
        {
            LockArchive();
            try
            {
                if (_zipArchive.ContainsFile(fileName))
                {
                    return _zipArchive.CopyTo(peer._zipArchive, fileName, newFileName);
                }
                return false;
            } finally
            {
                UnLockArchive();
            }
        }

        /// <summary>
        /// Copies the whole archive into a new instance with the same DoubleZip setting.
        /// </summary>
        [NotNull]
        public XactDocZip MakeCopy()
        {
            LockArchive();
            try
            {
                var newDoc = new XactDocZip(DoubleZip);
                _zipArchive.CopyTo(newDoc._zipArchive);
                return newDoc;
            } finally
            {
                UnLockArchive();
            }
        }

        /// <summary>
        /// Removes every name the main document may be stored under.
        /// </summary>
        private void RemoveXactDoc()
        {
            _zipArchive.RemoveFile("XACTDOC.XML");
            _zipArchive.RemoveFile("XACTDOC.ZIPXML");
            _zipArchive.RemoveFile("XACTDOC.XML.ZIP");
        }

        /// <summary>
        /// Each call must be matched by UnLockArchive on the same thread, since Monitor.Exit throws
        /// SynchronizationLockException otherwise.
        /// </summary>
        internal void LockArchive()
        {
            System.Threading.Monitor.Enter(_modifyLock);
        }

        internal void UnLockArchive()
        {
            System.Threading.Monitor.Exit(_modifyLock);
        }
    }
}
