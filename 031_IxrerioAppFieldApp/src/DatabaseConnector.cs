/*
 * Connects one new AppDatabase to the remote and then the local database, both without a parent
 * window, and exposes its local state and remote state delegate. Only the local connect result is
 * returned.
 */
using System.Windows.Forms;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Interface.ITables;

namespace Ixrerio.App.FieldApp
{
  public class DatabaseConnector
  {
    private AppDatabase _appDatabase;

    public IXm8State Xm8State
    {
      get { return _appDatabase.Xm8State; }
    }

    public RemoteXm8StateHandler RemoteXm8StateFunction
    {
      get { return _appDatabase.RemoteXm8StateFunction; }
    }

    public bool Connect(DynamicProgressDelegates dynamicProgressDelegates)
    {
      _appDatabase = new AppDatabase();
      string dummy;
      _appDatabase.Connect(true, (IWin32Window) null, dynamicProgressDelegates, out dummy);
      return _appDatabase.Connect(false, (IWin32Window) null, dynamicProgressDelegates, out dummy);
    }
  }
}
