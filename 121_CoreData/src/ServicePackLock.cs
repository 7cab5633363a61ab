/*
 * A lock across computers, kept as one file per computer, named after that computer with the .spl
 * extension, in a shared inbox folder. Set writes a timestamp, UpdateIfExists appends another one
 * as a heartbeat, and Clear deletes the file. IsLockedBySomeoneElse looks for other computers'
 * lock files and deletes any not written to in the last six minutes. Each method returns false on
 * an exception instead of throwing.
 */
namespace Core.Data
{
  using System;
  using System.IO;
  using Sys;

  public static class ServicePackLock
  {
    private const string SERVICE_PACK_LOCK_EXT = ".spl";

    private static string LockPath { get { return Paths.GetInboxPath(0, true); } }

    private static string Filename { get { return Path.Combine(LockPath, ApplicationData.ComputerName + SERVICE_PACK_LOCK_EXT); } }

    public static bool Set()
    {
      try
      {
        File.WriteAllText(Filename, string.Format("{0}\r\n", DateTime.Now));
        return true;
      }
      catch
      {
        return false;
      }
    }

    /// <summary>
    /// Appending moves the last-write time forward, which keeps the lock inside the six-minute
    /// window. The result is true when no file exists.
    /// </summary>
    public static bool UpdateIfExists()
    {
      try
      {
        if (File.Exists(Filename))
          File.AppendAllText(Filename, string.Format("{0}\r\n", DateTime.Now));
        return true;
      }
      catch
      {
        return false;
      }
    }

    public static bool Clear()
    {
      try
      {
        if (File.Exists(Filename))
          File.Delete(Filename);
        return true;
      }
      catch
      {
        return false;
      }
    }

    public static bool IsLockedBySomeoneElse(out string lockedBy)
    {
      lockedBy = null;

      try
      {
        string pattern = "*" + SERVICE_PACK_LOCK_EXT;
        string[] filenames = Directory.GetFiles(LockPath, pattern);
        // Example: at 10:00 a file last written at 9:53 is deleted as stale, while one written at
        // 9:55 means the lock is held.
        DateTime expired = DateTime.Now.Subtract(new TimeSpan(0, 6, 0));
        foreach (string filename in filenames)
        {
          // lockedBy is set for every file examined, so after a false result it can hold this
          // computer's name or the name of a deleted stale lock.
          lockedBy = Path.GetFileNameWithoutExtension(filename);
          // Computer names are compared ignoring case, so this computer's own lock never counts.
          if (string.Compare(lockedBy, ApplicationData.ComputerName, StringComparison.CurrentCultureIgnoreCase) != 0)
          {
            FileInfo info = new FileInfo(filename);
            if (info.LastWriteTime < expired)
              info.Delete(); // delete an expired or left over lock
            else
              return true;
          }
        }

        return false;
      }
      catch
      {
        return false;
      }
    }
  }
}
