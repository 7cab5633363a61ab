/*
 * Bundles an archive for external file contents with an ExtFilesDoc index of those files and a
 * modified flag. The constructors build the archive empty, from bytes or from a file, and every
 * one starts with an empty index.
 */
using Core.Sys.NoRes;
using System.Collections.Generic;

namespace Core.Sys.XactDocs
{
    internal class XactDocExtFiles
    {
        [NotNull]
        internal XactDocZip _extStorage;

        [NotNull]
        internal ExtFilesDoc _extFilesDoc;

        internal bool _modified;


        internal XactDocExtFiles(bool doubleZip)
        {
            _extStorage = new XactDocZip(doubleZip);
            _extFilesDoc = new ExtFilesDoc();
        }


        internal XactDocExtFiles(byte[] bArray, bool doubleZip)
        {
            _extStorage = new XactDocZip(doubleZip);
            // The load result and its reason are discarded, so a failed load leaves the archive in
            // whatever state the load left it.
            _extStorage.Load(bArray, out _);
            _extFilesDoc = new ExtFilesDoc();
        }


        internal XactDocExtFiles(string fileName, bool doubleZip)
        {
            _extStorage = new XactDocZip(doubleZip);
            _extStorage.Load(fileName);
            _extFilesDoc = new ExtFilesDoc();
        }
        internal IEnumerable<ExtFileDoc> ExtFileDocs => _extFilesDoc.ExtFileDocs;
    }
}
