/*
 * Builds the path of the queue database file in the device data directory, and creates the
 * library's QueueInitializer singleton on first access, wired to that file, estimate operations
 * and the internet connection.
 */
using System.IO;
using Core.Busi;
using Shared;
using Shared.Data;
using Shared.IoC;
using Shared.SyncQueue;
using Shared.Xm8Operations;
using Ixrerio.MP.Global.Model;
using Xm8Operations;

namespace Ixrerio.MP.Proj.Queue
{
  public class DesktopSyncQueueInitializer
  {
    public static string QueueFile => Path.Combine(DeviceSettings.Instance.DataDir, "queues.sqlite");

    public static QueueInitializer QueueInitializer
    {
      get
      {
        // Refers to the QueueInitializer type's static Instance, not this property, so the getter
        // does not recurse.
        if (QueueInitializer.Instance == null)
          QueueInitializer.CreateQueueInitializer(QueueFile, new Xm8EstimateOperations(GlobalXm8StateWrapper.Xm8State), (INetworkState)InternetConnection.Current);

        return QueueInitializer.Instance;
      }
    }
  }
}
