/*
 * Asynchronously syncs one profile for an instance over a list of situation types; the core state
 * is passed as a Lazy, so it is built only when first accessed.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables;

namespace Shared.SyncData
{
  public interface IDomainProfileSync
  {
    Task<ProfileSyncTask.ProfileSyncResult> PerformSyncAsync(System.Lazy<IXm8State> coreState, string profileCode,
      string instance, IReadOnlyList<CloudSyncData.SituationTypes> situations);
  }
}
