/*
 * Routes callbacks from the database layer into the user interface. HookupDelegates stores the
 * shutdown state and installs ShowDatabaseError as the database error handler. It installs
 * ExecutingSQL only when the debug SQL display time is positive, and ExecutingSQL then shows each
 * statement in a status strip. HookupDelegates must run before errors arrive, or the shutdown
 * checks see a null state. UnhookDelegates clears both hooks.
 */
namespace Core.App.Database {
  using System;
  using System.Drawing;
  using System.Windows.Forms;

  using Core.Data;
  using Core.Db.Database;
  using Core.UI;

  public class Delegates {
    /// <summary>
    /// Seconds each statement stays visible; zero or less means the SQL hook is never installed.
    /// </summary>
    static private double _showSQL = 0.0; // how long to show the different SQL statements executed

    public static void HookupDelegates(ShutdownInfo shutdownInfo) {
      _shutdownInfo = shutdownInfo;
      XDbException.ShowDatabaseError = new Action<string, bool>(ShowDatabaseError);
      _showSQL = DebugMode.ShowSQL;
      if(_showSQL > 0) {
        ServerCommunicate.ExecutingSQLFunction = new ServerCommunicate.ExecutingSQL(ExecutingSQL);
      }
    }

    public static void UnhookDelegates() {
      XDbException.ShowDatabaseError = null;
      ServerCommunicate.ExecutingSQLFunction = null;
    }

    static public void ShowDatabaseError(string msg, bool shutDown) {
      // Errors raised while the application is already shutting down are dropped, so no dialog
      // appears during teardown.
      if(_shutdownInfo != null && _shutdownInfo.ShuttingDown) {
        return;
      }
      MessageBoxOld.SeriousErrorNoParent(msg);
      if(shutDown) {
        // The shutdown state is marked before Environment.Exit ends the process: a failed exit, no
        // restart, message already shown.
        if(_shutdownInfo != null) {
          _shutdownInfo.SetShutdown(ShutdownReason.Failed_NoDatabase);
          _shutdownInfo.Restart = false;
          _shutdownInfo.MessageShown = true;
        }
        Environment.Exit(-1);
      }
    }

    static StatusWindow _statusWindow;

    public static void ExecutingSQL(string statement) {
      // The window is created once, on first use, and placed as a full-width strip along the
      // bottom of the primary screen's working area.
      if(_statusWindow == null) {
        _statusWindow = new StatusWindow();
        _statusWindow.StartPosition = FormStartPosition.Manual;
        _statusWindow.Top = Screen.PrimaryScreen.WorkingArea.Bottom - _statusWindow.Height;
        _statusWindow.Left = 0;
        _statusWindow.Width = Screen.PrimaryScreen.WorkingArea.Width;
        _statusWindow.Label.TextAlign = ContentAlignment.MiddleLeft;
      }

      // just show the select columns
      string statement2 = statement;
      // Example: "select a, b from t" gives index 0, and the text becomes "select ... from t";
      // index + 7 keeps "select ". The search is case-sensitive, so "SELECT" text is shown whole.
      int index = statement.IndexOf("select ");
      if(index >= 0) {
        int index2 = statement.IndexOf(" from ", index);
        if(index2 >= 0) {
          statement2 = statement.Substring(0, index + 7) + "..." + statement.Substring(index2);
        }
      }
      _statusWindow.Show();
      _statusWindow.StatusText = statement2;
      // Blocks the calling thread for each statement; 0.5 seconds becomes 500 ms.
      System.Threading.Thread.Sleep((int)(_showSQL * 1000));
      _statusWindow.Hide();
    }

    static ShutdownInfo _shutdownInfo;
  }

}
