/*
 * Pairs an XactDocZip store, built with the doubleZip flag and loaded from bytes or a file when
 * given, with a new empty ExtFilesDoc; _modified starts false.
 */
using Core.Trail;

namespace Core.Sys
{
	internal class XactDocExtFiles
	{
		[NotNull]
		internal XactDocZip			_extStorage;
    [NotNull]
    internal ExtFilesDoc		_extFilesDoc;
		internal bool				_modified;

    internal XactDocExtFiles(bool doubleZip)
    {
      _extStorage = new XactDocZip(doubleZip);
      _extFilesDoc = new ExtFilesDoc();
    }

    internal XactDocExtFiles(byte[] bArray, bool doubleZip)
    {
      _extStorage		= new XactDocZip(doubleZip);
			string	password;
			// The password read from the bytes is not kept.
			_extStorage.Load(bArray, out password);
      _extFilesDoc  = new ExtFilesDoc();
    }

    internal XactDocExtFiles(string fileName, bool doubleZip)
    {
      _extStorage = new XactDocZip(doubleZip);
			_extStorage.Load(fileName);
      _extFilesDoc = new ExtFilesDoc();
    }
	}
}
