/*
 * Decides whether a new instance may be created from an existing 28 setup. It answers false when
 * an instance has already been created, when 28 was not installed, or when the two addresses read
 * from the 28 state are equal. Otherwise it asks the instance model about the keycode read from
 * that state. Any exception along the way also yields false.
 */
using System;
using System.Threading.Tasks;
using Shared.Models;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Proj.Data;
using Ixrerio.MP.Proj.Presenter.Login;

namespace Ixrerio.MP.Proj.Model
{
    public class CreateInstanceModel
    {
        public static bool Check28InstalledAndKeycodeAllowsInstanceCreation(IXm8State xm8State28, DeviceSettings deviceSettings,
            InstanceModel instanceModel)
        {
            try
            {
                if (deviceSettings.HasCreatedInstance)
                {
                    return false;
                }

                if (!MigrationNoticePresenter.Was28Installed)
                {
                    return false;
                }

                if (DbAccess28.Get28TempXnAddress(xm8State28) == DbAccess28.Get28XnAddress(xm8State28))
                {
                    return false;
                }

                // The async check runs on the thread pool, and the first Result blocks until the
                // inner task is returned. The second Result blocks until the check itself
                // completes. A failure there arrives as an exception caught below.
                return Task.Factory.StartNew(async () =>
                {
                    return await instanceModel.InstanceCreationAllowed(DbAccess28.Get28Keycode(xm8State28));
                }).Result.Result;
            }
            catch (Exception )
            {
                return false;
            }
        }
    }
}
