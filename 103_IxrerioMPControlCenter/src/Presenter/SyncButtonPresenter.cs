/*
 * Tracks which sync sources are running in a static set and mirrors that in a shared
 * SyncButtonState that drives the sync button. The lazily created singleton subscribes to internet
 * connection events and sets an initial state from the current connection. Sources join with
 * StartSyncing and leave with StopSyncing or SetTableSyncResult. AbortSyncing clears every source
 * and marks the state Aborted, and both stop paths then leave the state alone.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Core.Busi;
using Core.Sys.Windows;
using Shared;
using Shared.IoC;
using Shared.Logging;
using Shared.Messages;
using TinyMessenger;
using Ixrerio.MP.Proj.Queue;

namespace Ixrerio.MP.ControlCenter.Presenter
{
  public class SyncButtonPresenter : PresenterBase, IDisposable
  {
    /// <summary>
    /// Static, so its contents outlive ResetSingleton, which only drops the instance reference.
    /// </summary>
    private static readonly HashSet<SyncSource> SourcesCurrentlySyncing = new HashSet<SyncSource>();
    private static SyncButtonPresenter _syncButtonPresenterInstance;
    private static SyncButtonState _syncState = new SyncButtonState();

    private Action _finishSyncAction;

    private SyncButtonPresenter()
    {
      InternetConnection.Current.ConnectionEstablished += ConnectionEstablished;
      InternetConnection.Current.ConnectionLost += ConnectionLost;

      // The events only report later changes, so the current connection is applied once here.
      if (InternetConnection.Current.HasPreferredConnection)
        ConnectionEstablished();
      else
        ConnectionLost();
    }

    public static SyncButtonPresenter Instance => _syncButtonPresenterInstance ?? (_syncButtonPresenterInstance = new SyncButtonPresenter());

    public SyncButtonState SyncState
    {
      get
      {
        return _syncState;
      }

      private set
      {
        _syncState = value;
        OnChange(() => SyncState);
      }
    }

    public Action FinishSyncAction { get => _finishSyncAction; set => _finishSyncAction = value; }

    private void ConnectionEstablished()
    {
      SyncState.State = SyncButtonStateEnum.Success;
    }

    private void ConnectionLost()
    {
      SyncState.State = SyncButtonStateEnum.NoConnection;
    }

    public void SetTableSyncResult(bool syncFailed)
    {
      // After an abort the set is already empty and the state must stay Aborted, so a late table
      // result is ignored.
      if (SyncState.State == SyncButtonStateEnum.Aborted)
        //we aborted, don't touch syncstate or sources being synced
        return;

      SyncState.StopSyncing(syncFailed);

      SourcesCurrentlySyncing.Remove(SyncSource.TableSync);

      // Only this path runs FinishSyncAction, and only when no source is left. If another source
      // is still syncing, removing TableSync leaves a count of 1, so nothing runs.
      if (SourcesCurrentlySyncing.Count < 1)
        _finishSyncAction?.Invoke();
    }

    public void StartSyncing(SyncSource syncSource, bool silentSync = false)
    {
      SyncState.StartSyncing(silentSync);

      // Each source is counted once, but SyncState.StartSyncing runs on every call.
      if (!SourcesCurrentlySyncing.Contains(syncSource))
        SourcesCurrentlySyncing.Add(syncSource);
    }

    public bool IsSyncing(SyncSource syncSource)
    {
      return SourcesCurrentlySyncing.Contains(syncSource);
    }

    public bool IsSyncing()
    {
      return SourcesCurrentlySyncing.Count > 0;
    }

    public void StopSyncing(SyncSource syncSource)
    {
      SourcesCurrentlySyncing.Remove(syncSource);

      // The button returns to idle only when the last source leaves, and not while the dashboard
      // is pausing or after an abort.
      if (SourcesCurrentlySyncing.Count == 0 && !DashboardPresenter.Pausing && SyncState.State != SyncButtonStateEnum.Aborted)
        SyncState.StopSyncing(false);
    }

    /// <summary>
    /// Aborts syncing. Publishes a stop message and stops the estimate queue and the global sync queue
    /// if they still have unpaused items.
    /// </summary>
    public async Task AbortSyncing(SyncSource syncSource)
    {
      IoCContainer.Instance.Resolve<ITinyMessengerHub>().Publish(new StopProcessMessage(this, string.Empty));

      if (EstimateQueue.Instance.HasUnpausedItems)
        await EstimateQueue.Instance.StopQueue();

      if (GlobalSyncQueue.Instance.HasUnpausedItems)
        await GlobalSyncQueue.Instance.StopQueue();

      // Cleared only after both queues have been awaited.
      SourcesCurrentlySyncing.Clear();
      SyncState.State = SyncButtonStateEnum.Aborted;
    }

    public void RefreshSyncState()
    {
      OnChange(() => SyncState);
    }

    public static void ResetSingleton()
    {
      _syncButtonPresenterInstance = null;
    }

    public void Dispose()
    {
      // Detaches the same handlers the constructor attached.
      InternetConnection.Current.ConnectionEstablished -= ConnectionEstablished;
      InternetConnection.Current.ConnectionLost -= ConnectionLost;

      _finishSyncAction = null;
    }
  }
}
