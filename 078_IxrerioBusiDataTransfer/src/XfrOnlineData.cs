/*
 * Batches files into zip archives of about 20 MiB for transfer. It fills a current archive and
 * spills files that would overflow it into a next one. PopBytes returns the current archive's
 * bytes and promotes the next, and MaxReached tells the caller the pending total has passed the
 * limit.
 */
using Core.Sys;

namespace Ixrerio.Busi.DataTransfer
{
public class XfrOnlineData
    {
    public const long MAX_DATA_TRANSFER_FILE_SIZE = 20 * 1024*1024;

    [NotNull]
    private XactZip _current = new XactZip();
    private long _currentLength;

    [NotNull]
    private XactZip _next = new XactZip();
    private long _nextLength;

    public void AddFile([NotNull] string filename, [NotNull] byte[] bytes)
      {
      // A file larger than the limit still goes into an empty current archive: 25 MiB into 0 bytes
      // is accepted, but 8 MiB onto 15 MiB goes to next.
      bool addToCurrent =
        _currentLength + bytes.Length <= MAX_DATA_TRANSFER_FILE_SIZE ||
        _currentLength == 0;

      if (addToCurrent)
        {
        _current.AddFile(filename, bytes);
        _currentLength = _current.GetTotalLength();
        }
      else
        {
        _next.AddFile(filename, bytes);
        _nextLength = _next.GetTotalLength();
        }
      }

    public void MergeIntoZip([NotNull] XactZip zip)
      {
      _current.CopyTo(zip, null, false);
      _current = new XactZip();
      _currentLength = 0;

      _next.CopyTo(zip, null, false);
      _next = new XactZip();
      _nextLength = 0;
      }

    [CanBeNull]
    public byte[] PopBytes()
      {
      byte[] ba = null;
      // An empty current archive, or a failed save, returns null.
      if (_current.UndeletedCount != 0 && !_current.SaveToByteArray(false, out ba))
        ba = null;

      _current = _next;
      _currentLength = _nextLength;

      _next = new XactZip();
      _nextLength = 0;

      return ba;
      }

    public bool MaxReached()
      {
      return _currentLength + _nextLength > MAX_DATA_TRANSFER_FILE_SIZE;
      }
    }
}
