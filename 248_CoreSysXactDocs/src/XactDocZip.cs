/*
 * Wraps a XactZip archive that holds one main doc entry plus any number of attachment entries, and
 * takes a monitor on _modifyLock around most operations. When DoubleZip is set the main doc is
 * written as XACTDOC.XML inside an inner zip, whose bytes pass through the provider's Do and are
 * stored as XACTDOC.ZIPXML; otherwise it is written directly as XACTDOC.XML. Reads also accept an
 * entry named XACTDOC.XML.ZIP and reverse the wrapping with Undo. Every other entry counts as an
 * attachment. The Load methods close the existing archive and load into it again.
 */
using Core.Sys.NoRes;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Core.Sys.XactDocs
{
    public enum XactDocErrorType
    {
        None,
        CRCError,
        UnsupportedVersion,
        NotEncrypted,
        InvalidZip,
        InvalidXml,
        ConversionError,
        FileNotFound,
        Exception,
        LoadCancelled,
    };


    public class XactDocZip
    {
        internal bool DoubleZip { get; set; }

        /// <summary>
        /// An empty archive, or one whose single undeleted entry is a main-doc name, has no
        /// attachments. Example: XACTDOC.XML plus one image gives a count of 2, so the result is
        /// true.
        /// </summary>
        public bool HasAttachments
        {
            get
            {
                LockArchive();
                try
                {
                    int count = _zipArchive.UndeletedCount;
                    if(count == 0)
                        return false;
                    if(count == 1)
                    {
                        if (
                            _zipArchive.ContainsFile("XACTDOC.ZIPXML")    ||
                            _zipArchive.ContainsFile("XACTDOC.XML.ZIP")   ||
                            _zipArchive.ContainsFile("XACTDOC.XML")
                             )
                            return false;
                    }

                    return true;
                }
                finally
                {
                    UnLockArchive();
                }
            }
        }

        /// <summary>
        /// Created once by the static constructor and shared by every instance to wrap and unwrap
        /// the main doc.
        /// </summary>
        private static readonly IDoubleZipProvider _provider;

        private XactZip _zipArchive;

        static XactDocZip()
        {
            _provider = new DoubleZipProvider();

        }

        /// <summary>
        /// Monitor is reentrant, so a thread that already holds this lock can call another locking
        /// member. Only this instance's lock is taken, including when copying into another
        /// XactDocZip.
        /// </summary>
        private readonly object _modifyLock = new object();

        public XactDocZip(bool doubleZip)
        {
            DoubleZip = doubleZip;
            _zipArchive = new XactZip();
        }


        /// <summary>
        /// Picks XACTDOC.XML.ZIP over XACTDOC.ZIPXML. When the chosen entry exists, its bytes go
        /// through Undo and are loaded as an inner zip, and that zip's XACTDOC.XML is returned with
        /// both headers and the flag set. Otherwise a plain XACTDOC.XML is returned, or null when
        /// neither form exists.
        /// </summary>
        internal byte[] GetXactDocContents(
            out ZipCentralHeader xactDocHeader,
            out ZipCentralHeader doubleZipHeader,
            out bool wasDocDoubleZipEncrypted
            )
        {
            xactDocHeader = doubleZipHeader = null;

            LockArchive();
            try
            {
                wasDocDoubleZipEncrypted = false;

                string docName ="XACTDOC.ZIPXML";

                if (_zipArchive.ContainsFile("XACTDOC.XML.ZIP"))
                    docName = "XACTDOC.XML.ZIP";


                if (_zipArchive.ContainsFile(docName) && _provider != null)
                {
                    doubleZipHeader = _zipArchive.GetOriginalHeaderByName(docName);
                    var subZip = new XactZip();
                    subZip.Load(_provider.Undo(_zipArchive.ReadFile(docName)), out _);
                    xactDocHeader = subZip.GetOriginalHeaderByName("XACTDOC.XML");
                    wasDocDoubleZipEncrypted = true;
                    return subZip.ReadFile("XACTDOC.XML");

                }
                else if (_zipArchive.ContainsFile("XACTDOC.XML"))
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


        /// <summary>
        /// On the plain path, all three main-doc entries are removed before XACTDOC.XML is written.
        /// On the wrapped path, the old entries are removed only after the inner zip saves
        /// successfully, so a failed save leaves the previous main doc in place. The wrapped result
        /// is always stored as XACTDOC.ZIPXML.
        /// </summary>
        internal void SetXactDocContents(byte[] bytes, ZipCentralHeader xactDocHeader, ZipCentralHeader doubleZipHeader, bool keepOriginalDateTime)
        {
            LockArchive();
            try
            {
                if(!DoubleZip || _provider == null)
                {
                    RemoveXactDoc();
                    _zipArchive.AddFile("XACTDOC.XML", bytes, xactDocHeader, keepOriginalDateTime);
                }
                else
                {
                    var subZip = new XactZip();
                    subZip.AddFile("XACTDOC.XML", bytes, xactDocHeader, keepOriginalDateTime);

                    byte[] newDoc;
                    if(subZip.SaveToByteArray(false, out newDoc))
                    {
                        RemoveXactDoc();

                        _zipArchive.AddFile("XACTDOC.ZIPXML", _provider.Do(newDoc), doubleZipHeader, keepOriginalDateTime);
                    }
                }
            }
            finally
            {
                UnLockArchive();
            }
        }

        /// <summary>
        /// Closes and reuses the current archive when there is one, and creates one only when the
        /// field is null.
        /// </summary>
        public bool Load([NotNull] string fileName)
        {
            if(_zipArchive != null)
                _zipArchive.Close(false);
            else
                _zipArchive = new XactZip();
            return _zipArchive.Load(fileName, out _);
        }

        public bool Load(byte[] bArray, [CanBeNull] out string reason)
        {
            if(_zipArchive != null)
                _zipArchive.Close(false);
            else
                _zipArchive = new XactZip();
            return _zipArchive.Load(bArray, out reason);
        }


        /// <summary>
        /// Accepts any entry name, including the main-doc entries. Gives null and false when the
        /// entry is absent.
        /// </summary>
        public bool GetAttachment([NotNull] string fileName, out byte[] bArray)
        {
            LockArchive();
            try
            {
                if(_zipArchive == null || !_zipArchive.ContainsFile(fileName))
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


        public void AddAttachment([NotNull] string fileName, byte[] bArray)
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

        public void RemoveAttachment([NotNull] string fileName)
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


        public bool AttachmentExists([NotNull] string fileName)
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
                _zipArchive.CopyTo(newXactDocZip._zipArchive, files, exclude);
            }
            finally
            {
                UnLockArchive();
            }
        }

        /// <summary>
        /// Short-circuits to false without copying when the source entry is absent.
        /// </summary>
        public bool CopyAttachment(string fileName, XactDocZip peer, string newFileName)
        {
            LockArchive();
            try
            {
                return _zipArchive.ContainsFile(fileName) && _zipArchive.CopyTo(peer._zipArchive, fileName, newFileName);
            }
            finally
            {
                UnLockArchive();
            }
        }

        /// <summary>
        /// The copy keeps this instance's DoubleZip setting and receives every entry through
        /// XactZip.CopyTo.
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


        /// <summary>
        /// Removing all three names leaves only the representation about to be written. Callers
        /// hold the lock.
        /// </summary>
        private void RemoveXactDoc()
        {
            this._zipArchive.RemoveFile("XACTDOC.XML");
            this._zipArchive.RemoveFile("XACTDOC.ZIPXML");
            this._zipArchive.RemoveFile("XACTDOC.XML.ZIP");
        }


        /// <summary>
        /// Must be paired with UnLockArchive in a finally block on the same thread, because
        /// Monitor.Exit throws when the thread does not hold the lock.
        /// </summary>
        internal void LockArchive()
        {
            Monitor.Enter(_modifyLock);
        }

        internal void UnLockArchive()
        {
            Monitor.Exit(_modifyLock);
        }
    }
}
