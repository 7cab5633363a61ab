/*
 * Bundles the zip storage that holds external files with the document listing them, plus a
 * modified flag. The storage is loaded from bytes or a file when one is given, while the listing
 * starts as a new ExtFilesDoc.
 */
using System.Collections.Generic;
using Core.Sys.NoRes;
using Core.Sys.Zip;

namespace Core.Sys.XactDocs
{
    internal class XactDocExtFiles
    {
        [NotNull] internal XactDocZip _extStorage;
        [NotNull] internal ExtFilesDoc _extFilesDoc;
        internal bool _modified;

        internal XactDocExtFiles(bool doubleZip)
        {
            _extStorage = new XactDocZip(doubleZip);
            _extFilesDoc = new ExtFilesDoc();
        }
        
        internal XactDocExtFiles(byte[] bArray, bool doubleZip)
        {
            _extStorage = new XactDocZip(doubleZip);
            string errText;
            _extStorage.Load(bArray, out errText);
            _extFilesDoc = new ExtFilesDoc();
        }

        internal XactDocExtFiles(string fileName, bool doubleZip)
        {
            _extStorage = new XactDocZip(doubleZip);
            _extStorage.Load(fileName);
            _extFilesDoc = new ExtFilesDoc();
        }

        /// <summary>
        /// Enumerates the listing document's entries, not the zip contents.
        /// </summary>
        internal IEnumerable<ExtFileDoc> ExtFileDocs => _extFilesDoc.ExtFileDocs;
    }
}
