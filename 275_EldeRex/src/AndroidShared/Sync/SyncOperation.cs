/*
 * Lists the kinds of sync operation, with Unknown first so that it is the default zero value.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Ixrerio.Interface.ITables;

namespace EldeRex.AndroidShared.Sync
{
    public enum SyncOperation { Unknown, Global, Profile, SyncAll, SyncAllChanges, SyncProfiles };
}
