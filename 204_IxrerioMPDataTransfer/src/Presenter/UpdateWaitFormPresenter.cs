/*
 * Keeps a wait dialog open while other users hold active locks. A dispatcher timer keeps
 * rebuilding ListOfUsers from Security.UpdateActiveLocks, and once the list is empty it closes the
 * dialog with DialogResult true. Users with no logins, or whose only login is application 1 on
 * this computer, are left off the list, and each remaining entry reads as a name or user ID
 * followed by "on" and the computer. CleanUpMemory stops the timer and drops it, and the tick
 * handler checks for that before restarting.
 */
using System;
using System.Collections.Generic;
using System.Windows.Threading;
using Core.Sys;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.DataTransfer.Model;
using Core.Busi;
using Core.Data;
using Core.Interface.ITables;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data;

namespace Ixrerio.MP.DataTransfer.Presenter
{
  public class UpdateWaitFormPresenter : PresenterDialog<UpdateWaitFormModel>
  {
    [NotNull]
    public ICoreState CoreState
    {
      get {return _model.CoreState;}
    }
    [NotNull]
    public List<string> ListOfUsers
    {
      get {return _model.ListOfUsers;}
    }
    
    public DispatcherTimer TimerRefresh;
    public UpdateWaitFormPresenter([NotNull] UpdateWaitFormModel model) : base(model)
    {
      // TimeSpan(long) counts 100-nanosecond ticks, so the interval is 50 microseconds. IsEnabled
      // = true starts the timer at once.
      TimerRefresh = new DispatcherTimer {IsEnabled = true, Interval = new TimeSpan(500)};
      TimerRefresh.Tick += TimerRefresh_Tick;
    }
    public override void Initialized()
    {
    }
    public override void CleanUpMemory()
    {
      TimerRefresh.Stop();
      TimerRefresh.Tick -= TimerRefresh_Tick;
      TimerRefresh = null;
      base.CleanUpMemory();
    }
    /// <summary>
    /// Returns true when there are no entries, or exactly one entry with Application 1 on
    /// ApplicationData.ComputerName. A failed lookup, two or more entries, or one entry on another
    /// computer returns false, which puts the user on the list.
    /// </summary>
    private bool IsUserOnlyLoggedIntoJalterelOnThisMachine([NotNull] string user)
    {
      List<SharedLocksSelectionItem> userItems;
      if (CoreState.CoreTables.Shared.SharedLocks.GetProductsAndMachinesUserLoggedInto(user, out userItems))
      {
        switch (userItems.Count)
        {
          case 0:
            return true;
          case 1:
            int app = userItems[0].Application;
            string comp = userItems[0].Computer;
            if (app == 1 && comp == ApplicationData.ComputerName)
              return true;
            break;
        }
      }
      return false;
    }
    public void UpdateList()
    {
      ListOfUsers.Clear();

      CurUsersDoc users;
      string activeMsg;
      Security.UpdateActiveLocks(out users, out activeMsg);

      CurUserDoc user;
      if (users.GetFirst(out user))
      {
        do
        {
          //Find user name:  Try to find a 'user object' in the profile.  If not available, use the userId.
          if (!IsUserOnlyLoggedIntoJalterelOnThisMachine(user.UserID))
          {
            string userName = String.Empty;
            UserRecord userRecord;
            // If the user record is missing, userName stays empty and the entry falls back to the
            // user ID. A record with no Name uses its Code instead.
            if (CoreState.CoreTables.User.Get(user.UserID, out userRecord))
              userName = userRecord.Name ?? userRecord.Code;

            string userDesc = String.Format("{0} on {1}", ((userName.Length == 0) ? user.UserID : userName), user.ComputerName);
            ListOfUsers.Add(userDesc);
          }
        }
        while (users.GetNext(ref user));
      }
      OnChange("ListOfUsers");
    }
    /// <summary>
    /// Rebuilds the list as a side effect, so each call queries the locks again.
    /// </summary>
    public bool ListIsEmpty()
    {
      UpdateList();
      return ListOfUsers.Count == 0;
    }
    internal void TimerRefresh_Tick([CanBeNull] object sender, [CanBeNull] EventArgs e)
    {
      // Stopped while checking so that ticks do not pile up; finally restarts it unless the
      // window is being closed, including after an error.
      TimerRefresh.Stop();
      bool closing = false;
      try
      {
        if (ListIsEmpty())
        {
          closing = true;
          DialogResult = true;
          CloseWindow();
        }
      }
      finally
      {
        if (!closing && TimerRefresh != null)
          TimerRefresh.Start();
      }
    }
  }
}
