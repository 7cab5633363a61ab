using System;

namespace Core.Sys
{
  /// <summary>
  /// Displays the wait indicator (save: usually an hourglass)
  /// </summary>
  public class WaitIndicator : IDisposable
  {
    public interface IWaitIndicator
    {
      void Push();
      void Pop();
    }

    [ThreadStatic]
    public static IWaitIndicator WaitImpl;

    #region IDisposable Members
    ~WaitIndicator()
    {
      // A finalizer runs on another thread, where WaitImpl may differ, yet it still pops.
      Dispose(false);
    }

    public WaitIndicator()
    {
      if (WaitImpl != null)
        WaitImpl.Push();
    }
    private bool _disposed = false;

    /// <summary>
    /// Internal dispose for ITwDisposable and IDisposable implementations.
    /// </summary>
    /// <param name="disposing">True if called by Dispose as opposed to the destructor.</param>
    protected virtual void Dispose(bool disposing)
    {
      if (!_disposed && WaitImpl != null)
      {
        WaitImpl.Pop();
      }
      // Set even when nothing was popped, so a second Dispose never pops twice.
      _disposed = true;
    }

    public void Dispose()
    {
      this.Dispose(true);
      System.GC.SuppressFinalize(this);
    }

    #endregion

  }
}
