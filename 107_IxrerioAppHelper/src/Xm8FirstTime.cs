/*
 * Drives the product-specific part of first-run setup and login-time checks. Static helpers run
 * before login: they detect and resume or roll back aborted small updates and service packs,
 * compare program and data versions, and take the shared login locks that DeinitSecurity later
 * releases. The instance overrides plug into the base setup sequence. Each step either registers
 * its label when stepsOnly is true or runs the work between StepBegin and StepComplete. Database
 * wizard passes go in a fixed order (shared, then product tables, local before remote), and a
 * successful local product pass replaces _xm8State, which the later profile, copy and registration
 * steps read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Core.App.Database;
using Core.Busi.XactNet;
using Core.Data;
using Core.Data.Res;
using Core.Db.Database;
using Core.Db.Tables;
using Core.Interface.ITables;
using Core.Sys;
using Core.UI;
using Core.Win32;
using Ixrerio.App.FieldApp;
using Ixrerio.App.Helper;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data;
using Ixrerio.Db.Tables;
using Ixrerio.Interface.ITables;
using Ixrerio.UI.DataTransfer;
using Registry = Core.Sys.Registry;
using Security = Ixrerio.Busi.Security;
using Utils = Core.Busi.Utils;

namespace Ixrerio.App.Helper
{
    public class Xm8FirstTime : FirstTime
    {
        #region Private Data

        /// <summary>
        /// Table managers for the product database, built over core tables that share _sharedDb's
        /// shared tables, so both local wizard passes work against one shared-table object.
        /// </summary>
        private readonly Xm8TableManagers _xm8Db;

        private readonly SharedTableManagers _sharedDb;

        /// <summary>
        /// When false, LoadProfileData does nothing: no version recheck and no inbox processing.
        /// </summary>
        private readonly bool _processSmartObjects;

        /// <summary>
        /// The four wizard flags hold the result of the last create or load pass for each database.
        /// FailureCleanup reads them to decide which partially created database to abort.
        /// </summary>
        private bool _xm8WizardLoad;

        private bool _xm8WizardCreate;

        private bool _sharedWizardLoad;

        private bool _sharedWizardCreate;

        /// <summary>
        /// Set once a historical-version restore has also restored filesystem files, so
        /// WannaTransfer does not run a second backup transfer on top of it.
        /// </summary>
        private bool _dontTransfer;

        #endregion

        #region Ctor and main

        public Xm8FirstTime(IWin32Window owner, DynamicProgressDelegates dynamicProgressDelegates, bool processSmartObjects)
            : base(owner, dynamicProgressDelegates)
        {
            _processSmartObjects = processSmartObjects;
            _sharedWizardLoad = false;
            _sharedWizardCreate = false;
            _sharedDb = new SharedTableManagers(new SharedTables());
            _xm8WizardLoad = false;
            _xm8WizardCreate = false;

            // Built after _sharedDb so the core tables wrap the same shared tables instance
            // instead of a separate copy.
            _xm8Db = new Xm8TableManagers(new CoreTables(_sharedDb.Shared));
        }

        /// <summary>
        /// Returns true only when program and data versions match exactly; every mismatch goes
        /// through TestCodeVersionMismatch, and every path there returns false.
        /// </summary>
        public static bool TestCodeVersion([NotNull] IXm8State xm8State, IWin32Window owner, XfrDelegates xfrDelegates)
        {
            int codeMajor85orHigher;
            int codeMinor;
            int dataMajor85orHigher;
            int dataMinor;

            Utils.GetVersionInfo(xm8State, out codeMajor85orHigher, out codeMinor, out dataMajor85orHigher, out dataMinor, true);
            // A zero stored value means no version has been recorded yet, so the data is stamped
            // with the program's value and treated as matching on that part.
            if (dataMinor == 0)
            {
                Utils.SetVersionControl(xm8State, codeMinor);
                dataMinor = codeMinor;
            }
            if (dataMajor85orHigher == 0)
            {
                Utils.SetVersionControlMajor(xm8State, codeMajor85orHigher);
                dataMajor85orHigher = codeMajor85orHigher;
            }

            var diffMajor = codeMajor85orHigher - dataMajor85orHigher;
            var diffMinor = codeMinor - dataMinor;
            // The major difference decides when it is non-zero; only equal majors fall back to the
            // minor. Example: code 10.1 and data 9.7 give diff 1 (data older); code 9.4 and data
            // 9.6 give diffMajor 0 and diff -2 (data newer).
            var diff = (diffMajor != 0 ? diffMajor : diffMinor);

            if (diff == 0)
            {
                return true;
            }

            return TestCodeVersionMismatch(xm8State, owner, xfrDelegates, dataMajor85orHigher, codeMajor85orHigher, codeMinor, dataMinor, diff);
        }

        /// <summary>
        /// Logs the mismatch and tells the user what to do; it may offer to launch the update, but
        /// always returns false so the caller stops logging in.
        /// </summary>
        private static bool TestCodeVersionMismatch(IXm8State xm8State, IWin32Window owner, XfrDelegates xfrDelegates, int dataMajor, int codeMajor, int codeMinor, int dataMinor, int diff)
        {
            string msg = String.Format("Version mismatch. Program Version = {0}.{1} Data Version = {2}.{3}.", codeMajor, codeMinor, dataMajor, dataMinor);
            Log.WriteLog(LogLevel.Error, msg);

            // During uninstall and under a data path override only a message is shown; no update
            // is offered.
            if (ApplicationData.Uninstalling)
            {
                // A negative diff means the data version is ahead of the program.
                string s = (diff < 0 ? RS.SERVER_HAS_NEWER_VERSION : RS.SERVER_HAS_OLDER_VERSION);
                MessageBoxOld.Info(owner, s);

                return false;
            }

            if (Paths.DataPathOverride.Length > 0)
            {
                string s = (diff < 0 ? RS.SERVER_HAS_NEWER_VERSION_MUST_UPDATE_WORKSTATION : RS.SERVER_HAS_OLDER_VERSION);
                MessageBoxOld.Info(owner, s);

                return false;
            }

            bool spawn = false;

            int newMinor;

            // An update is offered only when inventory reports a program update for the running
            // minor whose version does not go past the data's minor, so the workstation is never
            // moved beyond the data.
            if (xm8State.CoreTables.Inventory.HasProgramUpdate(codeMinor, out newMinor) && newMinor <= dataMinor)
            {
                spawn = true;
            }

            string modifiedBy = null;

            if (spawn)
            {
                // Another user holding the service pack lock blocks the update here; only a
                // warning naming that user is shown.
                if (ServicePackLock.IsLockedBySomeoneElse(out modifiedBy))
                {
                    string s = RS.SP_IN_PROGRESS(modifiedBy, ApplicationData.GetApplicationForDisplay());
                    MessageBoxOld.Warning(owner, s);
                }
                else
                {
                    string s = RS.SERVER_HAS_NEWER_VERSION_MUST_UPDATE_WORKSTATION_DO_NOW;
                    DialogResult result = MessageBoxOld.YesNoQuestion(owner, s);
                    if (result == DialogResult.Yes)
                    {
                        SpawnUpdate(newMinor, xm8State, owner, xfrDelegates);
                        // If the spawned update has begun shutting the application down, stop
                        // without further prompts; either way the result is false.
                        if (CheckForShutdown(xfrDelegates))
                        {
                            return false;
                        }
                    }
                }
            }
            else
            {
                string s = (diff > 0 ? RS.SERVER_HAS_OLDER_VERSION_CONTACT_ADMINISTRATOR : RS.SERVER_HAS_NEWER_VERSION_CONTACT_ADMINISTRATOR);
                MessageBoxOld.Info(owner, s);
            }

            return false;
        }

        /// <summary>
        /// A null delegate set means no shutdown can be pending, so callers without delegates
        /// proceed normally.
        /// </summary>
        private static bool CheckForShutdown(XfrDelegates xfrDelegates)
        {
            if (xfrDelegates == null)
            {
                return false;
            }

            return xfrDelegates.ShuttingDown;
        }

        /// <summary>
        /// Finds leftover folders named SmallUpdate.&lt;number&gt; under the software path and, if
        /// the user agrees, removes each one with its database rows.
        /// </summary>
        private static void CheckForAbortedSmallUpdate(IXm8State xm8State, IWin32Window owner)
        {
            try
            {
                var d = new Dictionary<int, string>();
                var di = new DirectoryInfo(Paths.SoftwareCorePath);
                foreach (DirectoryInfo subDi in di.GetDirectories("SmallUpdate.*"))
                {
                    // Only names that split into exactly two parts with a numeric second part
                    // count. "SmallUpdate.12" yields id 12; "SmallUpdate.12.old" has three parts
                    // and is skipped.
                    string[] ss = subDi.Name.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                    int id;
                    if (ss.Length == 2 && Int32.TryParse(ss[1], out id))
                        d.Add(id, subDi.FullName);
                }

                // Any exception in the scan or removal, including d.Add throwing on a repeated id
                // such as from "SmallUpdate.012" and "SmallUpdate.12", is swallowed by the empty
                // catch, so startup carries on.
                if (d.Count != 0)
                {
                    string s = RS.FAILED_SMALL_UPDATE_DETECTED;
                    if (MessageBoxOld.YesNoQuestion(owner, s, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                    {
                        foreach (var x in d)
                        {
                            RemoveSmallUpdate(x.Key, x.Value, xm8State);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        private static void RemoveSmallUpdate(int id, [NotNull] string directory, [NotNull] IXm8State xm8State)
        {
            ICoreTables coreTables = xm8State.CoreTables;

            // The update row goes first, then the folder, then only the inventory entries that are
            // program rewrite executables whose version equals this id.
            coreTables.ProgramUpdate.Delete(ProgramUpdateTypeEnum.SmallUpdate, id);

            SysFile.SafeDeleteDirectory(directory, true);

            InventoryRecord[] invRecs;
            if (coreTables.Inventory.GetRecords(-1, out invRecs))
            {
                foreach (var inv in invRecs)
                    if (inv.Target == InventoryTargetEnum.Program && inv.Type == SmartObjectTypeEnum.Xm8RewriteExe && inv.Version == id)
                        coreTables.Inventory.Delete(inv.ID);
            }
        }

        /// <summary>
        /// Looks for a small update or service pack that was aborted
        /// </summary>
        /// <param name="launch">should attempt to continue update</param>
        /// <param name="xm8State">the database</param>
        /// <param name="owner">assembly is run from</param>
        /// <param name="xfrDelegates">the delegates</param>
        /// <returns>true - program should terminate</returns>
        private static bool CheckForAbortedUpdates(bool launch, IXm8State xm8State, IWin32Window owner, XfrDelegates xfrDelegates)
        {
            // The small-update check always runs and its outcome never ends the program; only the
            // service pack path can return true.
            CheckForAbortedSmallUpdate(xm8State, owner);

            // While a service pack run is already in progress the stored service pack state
            // belongs to that run, so it is not treated as aborted.
            if (!String.IsNullOrEmpty(ApplicationData.ServicePackingVersion))
            {
                return false;
            }

            return CheckForAbortedServicePack(launch, xm8State, owner, xfrDelegates);
        }

        private static bool CheckForAbortedServicePack(bool launch, [NotNull] IXm8State xm8State, IWin32Window owner, XfrDelegates xfrDelegates)
        {
            ServicePackUpdateInfo info;

            // Without stored update info there is nothing to resume or roll back, so startup
            // continues.
            if (!ApplicationData.GetServicePackUpdateInfo(out info)) //! No service pack update info is stored is the registry
            {
                return false;
            }

            return CheckForAbortedServicePackInfoFound(launch, xm8State, owner, xfrDelegates, info);
        }

        /// <summary>
        /// Returns true to make the caller exit. That happens when the temporary file cannot be
        /// deleted, when an unfinished update is found and launch is false, when the user resumes
        /// without a shutdown following, cancels, or when the inventory slot is missing.
        /// </summary>
        private static bool CheckForAbortedServicePackInfoFound(bool launch, IXm8State xm8State, IWin32Window owner, XfrDelegates xfrDelegates, ServicePackUpdateInfo info)
        {
            bool r = false;

            if (info.FileToDelete.Length > 0 && File.Exists(info.FileToDelete)) //! Partial temporary FRD that must be deleted
            {
                // A locked temporary file means an update process may still be using it, so the
                // program exits rather than continue over it.
                try
                {
                    File.Delete(info.FileToDelete);
                }
                catch
                {
                    MessageBoxOld.WarningNoParent(RS.UPDATE_FILE_IN_USE(info.FileToDelete));
                    return true;
                }
            }

            var srCurrent = Convert.ToInt32(ApplicationData.VersionControl);

            // The update counts as unfinished while the recorded version is below the one the
            // update targets. Example: VersionControl 5 and DesiredVersion 6 means unfinished; 6
            // and 6 means done, and the stored info is cleared.
            if (srCurrent < info.DesiredVersion) //! Update not finished
            {
                r = true;

                if (!launch) //! Just want to know that update is in progress
                {
                    return true;
                }

                var id = -1;
                InventoryRecord invRec;
                // The stored ID is an inventory slot; the update version comes from that slot's
                // record. The -1 default stays when the slot is gone, which leads to the warning
                // branch.
                if (xm8State.CoreTables.Inventory.Get(info.ID, out invRec))
                {
                    id = invRec.Version;
                }
                if (id >= 0)
                {
                    int latest;
                    // If inventory offers an earlier update than the stored one, that earlier one
                    // is launched instead. Example: slot version 8 and latest available 7 means 7
                    // is spawned.
                    if (xm8State.CoreTables.Inventory.HasProgramUpdate(srCurrent, out latest) && latest < id)
                    {
                        id = latest;
                    }

                    string s;
                    DialogResult result;
                    // During a running service pack the default answer is No; otherwise the
                    // default is Yes and Cancel is also offered. Cancel falls through and returns
                    // true without changing anything.
                    if (ServicePackData.IsServicePacking)
                    {
                        s = RS.XACTUTIL_UPDATE_IN_PROGRESS;
                        result = MessageBoxOld.YesNoQuestionNoParent(s, MessageBoxDefaultButton.Button2);
                    }
                    else
                    {
                        s = RS.XACTUTIL_CANCELLED_UPDATE;
                        result = MessageBoxOld.YesNoCancelQuestion(s, MessageBoxDefaultButton.Button1);
                    }

                    if (result == DialogResult.Yes)
                    {
                        // The stored info is cleared before spawning so the relaunched update
                        // starts clean; if no shutdown follows, r is still true and the program
                        // exits.
                        ApplicationData.DeleteServicePackUpdateString();
                        SpawnUpdate(id, xm8State, owner, xfrDelegates);
                        if (CheckForShutdown(xfrDelegates))
                        {
                            return false;
                        }
                    }
                    else if (result == DialogResult.No)
                    {
                        // No rolls back the partial service pack and lets startup continue.
                        RemoveServicePack(xm8State);
                        return false;
                    }
                }
                else
                {
                    MessageBoxOld.WarningNoParent(String.Format("Cancelled update has been detected.\nThe update cannot be re-started becuase it was not found in the INVENTORY table (slot {0}).", info.ID));
                }
            }
            else
            {
                ApplicationData.DeleteServicePackUpdateString();
            }

            return r;
        }

        /// <summary>
        /// Undoes a service pack that did not finish. SmartObjectManagerBusi reports whether it
        /// edited the registry, and only then are the database rows and files it left behind
        /// removed.
        /// </summary>
        private static void RemoveServicePack(IXm8State xm8State)
        {
            bool registryEdited;
            SmartObjectManagerBusi.RemoveServicePack(xm8State, out registryEdited);

            // The run-once value is removed whenever present, so the half-installed update is not
            // relaunched at the next start.
            string xactRunOnce = Registry.GetRegistryValue("", "XcentralRunOnce");
            if (!String.IsNullOrEmpty(xactRunOnce))
            {
                Registry.DeleteRegistryValue("", "XcentralRunOnce");
            }

            if (registryEdited)
            {
                //! We modified the General\ApplicationVersion registry key, but it did not install.  Let's roll it back
                // The pending update is read as SetServicePackUpdateInfo (078) records it: its slot
                // and the file to delete.
                ServicePackUpdateInfo partiallyInstalled;

                ICoreTables coreTables = xm8State.CoreTables;

                // The stored info must still be present here, because
                // DeleteServicePackUpdateString only runs at the end of this method.
                if (ApplicationData.GetServicePackUpdateInfo(out partiallyInstalled))
                {
                    int v = partiallyInstalled.ID;
                    coreTables.ProgramUpdate.Delete(ProgramUpdateTypeEnum.ServicePack, v);
                    coreTables.Inventory.Delete(v);

                    if (File.Exists(partiallyInstalled.FileToDelete))
                    {
                        try { File.Delete(partiallyInstalled.FileToDelete); }
                        catch { }
                    }
                }

                SmartObjectRecord[] recs;
                // Each selected smart object record with a numeric InventoryID property also loses
                // that inventory row; the smart object record itself is deleted whether or not the
                // ID parses.
                if (coreTables.SmartObject.GetRecs(null, new[] { "I" }, null, out recs))
                {
                    foreach (SmartObjectRecord rec in recs)
                    {
                        PropertyList pl = new PropertyList(rec.Properties);
                        string inventoryID = pl.GetValue(PropertyID.InventoryID);
                        int id;
                        if (!String.IsNullOrEmpty(inventoryID) && Int32.TryParse(inventoryID, out id))
                        {
                            coreTables.Inventory.Delete(id);
                        }

                        coreTables.SmartObject.Delete(rec.Stamp);
                    }
                }
            }

            // Stored update info is cleared on every path through this method, so the next start
            // does not report the same aborted update again.
            ApplicationData.DeleteServicePackUpdateString();
        }

        /// <summary>
        /// Runs the smart object update for the given version behind a progress dialog that exists
        /// only when delegates are supplied; the dialog is closed in finally even if the update
        /// throws.
        /// </summary>
        internal static bool SpawnUpdate(int updateVersion, IXm8State xm8State, IWin32Window owner, XfrDelegates xfrDelegates)
        {
            IDynamicProgress dlg = ((xfrDelegates == null) ? null : xfrDelegates.DynamicProgressDelegates.OnOpenDynamicProgress());

            try
            {
                var updater = new SmartObjectManager(xm8State, dlg, owner, xfrDelegates);
                bool success = updater.SpawnUpdate(updateVersion);
                // CleanUp runs only when SpawnUpdate returns normally; an exception skips it and
                // goes straight to the finally block.
                updater.CleanUp();

                if (CheckForShutdown(xfrDelegates))
                {
                    return false;
                }

                // A pending shutdown overrides the update's own result with false.
                return success;
            }
            finally
            {
                if (xfrDelegates != null)
                {
                    xfrDelegates.DynamicProgressDelegates.OnCloseDynamicProgress(dlg);
                }
            }
        }

        /// <summary>
        /// Initializes security for Jalterel.  Returns false to exit the program.
        /// </summary>
        /// <param name="xm8State"></param>
        /// <param name="security"></param>
        /// <param name="owner"></param>
        /// <param name="xfrDelegates">The delegates</param>
        /// <returns></returns>
        public static bool InitSecurity(IXm8State xm8State, out Security security, IWin32Window owner, XfrDelegates xfrDelegates)
        {
            // security stays null on every false return; only a full pass creates it.
            security = null;

            // launch is false while uninstalling, so an unfinished service pack is only detected
            // and reported through the return value, never relaunched.
            bool b = CheckForAbortedUpdates(!ApplicationData.Uninstalling, xm8State, owner, xfrDelegates);
            if (CheckForShutdown(xfrDelegates))
            {
                return false;
            }

            if (b)
            {
                return false;
            }

            // The version test is skipped when the command line asks for no auto-update and when
            // the program itself runs as the small updater.
            if (!XwCommandLine.Contains(ParameterID.NoAutoUpdate) && ApplicationData.Application != ApplicationEnum.SmallUpdate)
            {
                b = TestCodeVersion(xm8State, owner, xfrDelegates);
                if (CheckForShutdown(xfrDelegates))
                {
                    return false;
                }

                if (!b)
                {
                    return false;
                }
            }

            if (!BuildType.IsEldaVio)
            {
                ICoreTables coreTables = xm8State.CoreTables;

                // Lock order matters: first refuse login while the shared STE/LOG delete lock
                // shows an update in progress, then while DBU/USE shows maintenance, and only then
                // take STE/USE, which DeinitSecurity releases.
                if (coreTables.Shared.SharedLocks.IsLocked("STE", "LOG", LockTypeEnum.DeleteLock))
                {
                    MessageBoxOld.InfoNoParent("Unable to login.  Program update in progress.");
                    return false;
                }

                if (coreTables.Locks.IsLocked("DBU", "USE", LockTypeEnum.Normal))
                {
                    MessageBoxOld.InfoNoParent("Unable to login. Database Maintenance in progress.");
                    return false;
                }

                string[] why;
                if (!coreTables.Shared.SharedLocks.Lock("STE", "USE", LockTypeEnum.DeleteLock, null, out why))
                {
                    MessageBoxOld.InfoNoParent("Unable to login. Database Maintenance in progress.");
                    return false;
                }
            }

            security = new Security(xm8State);
            return true;
        }

        /// <summary>
        /// Pairs with InitSecurity: it releases the STE/USE shared lock and this session's core
        /// locks. It is skipped for the EldaVio build and a null state, and it always returns true.
        /// </summary>
        public static bool DeinitSecurity(IXm8State xm8State, ref Security security)
        {
            security = null;

            if (!BuildType.IsEldaVio && xm8State != null)
            {
                xm8State.CoreTables.Shared.SharedLocks.Unlock("STE", "USE");
                xm8State.CoreTables.Locks.ClearMyLocks();
            }

            return true;
        }

        #endregion

        #region Virtual method overrides

        /// <summary>
        /// Adds this product's database step after the base data location step. When it runs, four
        /// wizard passes go in order: shared local, shared remote, product local, product remote.
        /// The first failure skips the rest.
        /// </summary>
        protected override bool DataLocationSetup(bool stepsOnly, out bool restoredDatabase)
        {
            restoredDatabase = false;

            bool ok;
            // ok only receives throwaway out values here and in the wizard calls; only
            // restoredDatabase from the local product pass reaches the caller.
            bool r = base.DataLocationSetup(stepsOnly, out ok);
            if (r)
            {
                if (stepsOnly)
                {
                    AddStep(Ixrerio.Data.Res.RS.SETUP_DATABASE_JALTEREL);
                }
                else
                {
                    StepBegin();

                    r = RunDatabaseWizard(true, false, false, out ok);

                    // Remote passes run only when HaveRemoteServer reports a remote server.
                    if (r && HaveRemoteServer())
                    {
                        r = RunDatabaseWizard(true, false, true, out ok);
                    }

                    if (r)
                    {
                        r = RunDatabaseWizard(false, false, false, out restoredDatabase);
                    }

                    if (r && HaveRemoteServer())
                    {
                        r = RunDatabaseWizard(false, false, true, out ok);
                    }

                    StepComplete(r);
                }
            }

            return r;
        }

        /// <summary>
        /// Same four-pass order as DataLocationSetup, but with load set, so the wizard also loads
        /// records from the local XML data path.
        /// </summary>
        protected override bool LoadInitialRecords(bool stepsOnly)
        {
            bool b = base.LoadInitialRecords(stepsOnly);

            if (b)
            {
                if (stepsOnly)
                {
                    AddStep(Ixrerio.Data.Res.RS.LOAD_DATABASE_JALTEREL);
                }
                else
                {
                    StepBegin();

                    bool tmp;
                    b = RunDatabaseWizard(true, true, false, out tmp);

                    if (b && HaveRemoteServer())
                    {
                        b = RunDatabaseWizard(true, true, true, out tmp);
                    }

                    if (b)
                    {
                        b = RunDatabaseWizard(false, true, false, out tmp);
                    }

                    if (b && HaveRemoteServer())
                    {
                        b = RunDatabaseWizard(false, true, true, out tmp);
                    }

                    // The base XactNet version is written only once; later runs find the entry and
                    // keep the first recorded value.
                    if (b && !_xm8State.CoreTables.GlobalData.Exists(GlobalDataType.BaseXactNetVersion, String.Empty))
                    {
                        _xm8State.CoreTables.GlobalData.Add(GlobalDataType.BaseXactNetVersion, String.Empty, ApplicationData.XactNetVersion, null);
                    }

                    // Profiles need _xm8State, which the successful local product pass has just
                    // replaced.
                    if (b)
                    {
                        b = InitAllProfiles(_xm8State);
                    }

                    StepComplete(b);
                }
            }

            return b;
        }

        /// <summary>
        /// Runs profile loading, copying from a previous install, instance settings, registration
        /// and the base finish in that order. Each later step still runs after an earlier one
        /// fails; any failure makes the result false.
        /// </summary>
        protected override bool PostFinished(bool stepsOnly, XfrDelegates xfrDelegates)
        {
            if (CheckForShutdown(xfrDelegates))
            {
                return false;
            }

            bool b = LoadProfileData(stepsOnly, xfrDelegates);
            if (!CopyFromPreviousInstall(stepsOnly))
            {
                b = false;
            }

            if (!stepsOnly)
            {
                IInstanceData instanceData = _xm8State.CoreTables.InstanceData;

                if (!String.IsNullOrEmpty(FirstTimeIni.AlternateHelpPath))
                {
                    instanceData.AddOrUpdate(null, InstanceDataType.AlternateHelpPath, String.Empty, FirstTimeIni.AlternateHelpPath, null);
                }

                if (!String.IsNullOrEmpty(FirstTimeIni.DefaultXactNetAddress))
                {
                    XactDoc doc;

                    var instanceSettingsDoc = new InstanceSettingsDoc();
                    // The existing settings document is cloned first, so only the default XactNet
                    // address changes and other stored instance settings are kept.
                    if (instanceData.Get(InstanceDataType.InstanceSettings, out doc) && doc != null)
                    {
                        instanceSettingsDoc.CloneReferenceFrom(doc);
                    }
                    instanceSettingsDoc.DefaultXactNetAddress = FirstTimeIni.DefaultXactNetAddress;

                    instanceData.AddOrUpdate(null, InstanceDataType.InstanceSettings, instanceSettingsDoc);
                }
            }

            if (!Register(stepsOnly, xfrDelegates))
            {
                b = false;
            }

            if (!base.PostFinished(stepsOnly, xfrDelegates))
            {
                b = false;
            }

            return b;
        }

        /// <summary>
        /// Only when smart object processing was requested: rechecks code and data versions against
        /// the newly set up database, then accepts inbox smart objects if the versions match.
        /// </summary>
        private bool LoadProfileData(bool stepsOnly, XfrDelegates xfrDelegates)
        {
            bool b = true;

            if (_processSmartObjects)
            {
                if (stepsOnly)
                {
                    AddStep(Ixrerio.Data.Res.RS.LOAD_PROFILE_DATA_JALTEREL);
                }
                else
                {
                    StepBegin();

                    b = TestCodeVersion(_xm8State, Parent, xfrDelegates);
                    if (CheckForShutdown(xfrDelegates))
                    {
                        return false;
                    }

                    if (b)
                    {
                        b = ProcessSmartObjects(xfrDelegates);
                    }

                    StepComplete(b);
                }
            }

            return b;
        }

        /// <summary>
        /// Registration runs only when the first-time ini supplies both an email and a security
        /// code. Its outcome is reported through StepComplete; the method returns true unless a
        /// shutdown was triggered, so a failed registration does not fail PostFinished.
        /// </summary>
        private bool Register(bool stepsOnly, XfrDelegates xfrDelegates)
        {
            if (String.IsNullOrEmpty(FirstTimeIni.RegistrationEmail) || String.IsNullOrEmpty(FirstTimeIni.RegistrationSecurityCode))
            {
                return true;
            }

            if (stepsOnly)
            {
                AddStep(Ixrerio.Data.Res.RS.REGISTER_WITH_XACTNET);
            }
            else
            {
                StepBegin();

                bool b = XactNetUtils.IsRegistered(_xm8State);
                if (!b)
                {
                    // xfrDelegates must be non-null on this path. UseSetup is forced on just for
                    // the register call and restored in finally, even if registration throws.
                    bool save = xfrDelegates.ConnectionResults.UseSetup;
                    xfrDelegates.ConnectionResults.UseSetup = true;
                    try
                    {
                        b = XactNetConnect.DoRegister(Parent, _xm8State, xfrDelegates);
                    }
                    finally
                    {
                        xfrDelegates.ConnectionResults.UseSetup = save;
                    }

                    if (CheckForShutdown(xfrDelegates))
                    {
                        return false;
                    }
                }

                StepComplete(b);
            }

            return true;
        }

        /// <summary>
        /// Only a database this run created and did not also load is aborted. A database that was
        /// loaded is left in place.
        /// </summary>
        protected override void FailureCleanup()
        {
            //! get rid of partial created database -- but only if not loading this database
            if (_sharedDb != null && _sharedWizardCreate && !_sharedWizardLoad)
            {
                _sharedDb.LoadAborted();
            }

            if (_xm8Db != null && _xm8WizardCreate && !_xm8WizardLoad)
            {
                _xm8Db.LoadAborted();
            }
        }

        #endregion

        /// <summary>
        /// Builds the wizard settings for one pass and shows the wizard if needed. The return value
        /// is false only when the pass cannot proceed; the wizard's own OK or not goes into result,
        /// and restoredDatabase is only set for local passes.
        /// </summary>
        private bool RunDatabaseWizard(TableManagerCollection tmc, bool isFirstNetwork, bool shared, bool load, bool remote, out bool restoredDatabase, out bool result)
        {
            restoredDatabase = false;
            result = false;

            string loginID;

            var setup = new DatabaseSetupValues();
            setup.Shared = shared;

            setup.LoadFromFirstTimeIni(shared, remote, out loginID);

            //! When running a historical version, the version folder below the common data path supplies the database restore and the filesystem files
            string adrFolderFilesPath = null;
            string commonDataPath = null;

            if (!remote)
            {
                // For a historical version of the product database, the folder <common
                // data>/<version> supplies the restore source from its database subfolder and the
                // files folder used after a restore.
                if (!shared && (VersionData.IsHistoricalVersion && Paths.GetCommonDataPath(out commonDataPath, out loginID)))
                {
                    string adrVersionRoot = Path.Combine(commonDataPath, VersionData.CurrentVersionActualValue);
                    if (Directory.Exists(adrVersionRoot))
                    {
                        string adrDatabasePath = Path.Combine(adrVersionRoot, "database");

                        if (Directory.Exists(adrDatabasePath))
                        {
                            setup.RestorePath = adrDatabasePath;
                        }

                        adrFolderFilesPath = Path.Combine(adrVersionRoot, "files");
                    }
                }

                // Local passes that found no historical restore folder fall back to the software
                // core path as the restore source.
                if (setup.RestorePath == null)
                {
                    setup.RestorePath = Paths.SoftwareCorePath;
                }
            }

            // The existing-database policy: remote always uses what is there. Shared uses it
            // unless the ini says Delete and there is no previous install; a previous install
            // turns even Delete into Use. The product database keeps the ini value if one is
            // given, otherwise Reset, or Use when a previous install of the same app version
            // exists.
            if (remote)
            {
                setup.IfDatabaseExists = "Use";
            }
            else if (shared)
            {
                bool deleteFromFirstTimeIni = (string.Compare(setup.IfDatabaseExists, "Delete", true) == 0);
                if (!deleteFromFirstTimeIni || (PreviousDataPath.Length > 0))
                {
                    setup.IfDatabaseExists = "Use"; //! Normal backup from previous installation
                }
            }
            else
            {
                if (String.IsNullOrEmpty(setup.IfDatabaseExists))
                {
                    setup.IfDatabaseExists = "Reset";

                    if (PreviousDataPath.Length > 0 && PreviousAppVersion == ApplicationData.CurrentAppVersion)
                    {
                        setup.IfDatabaseExists = "Use"; //! Normal backup from previous installation
                    }
                }
            }

            string commonPath = default;

            // Without a server from the ini, connection details come from the saved settings XML:
            // the data path for shared, the common data path otherwise. If the common path is
            // unavailable, nothing is loaded.
            if (String.IsNullOrEmpty(setup.Server))
            {
                if (shared)
                {
                    commonPath = Paths.GetDataPath();
                }
                else if (!Paths.GetCommonDataPath(out commonPath, out loginID))
                {
                    commonPath = null;
                }

                if (commonPath != null)
                {
                    var settings = new Settings(commonPath, remote);

                    if (settings.LoadFromXml())
                    {
                        setup.Driver = Settings.DriverToText(settings.Driver);
                        setup.Server = settings.Server;
                        setup.User = settings.User;
                        setup.EncryptedPassword = settings.Password;
                    }
                }
            }

            // Setup type: Network is kept when the command line forces a shared database.
            // Otherwise a non-workstation local pass is Typical, and a first workstation pass with
            // no existing data is Workstation.
            DatabaseWizard.SetupTypeEnum sp = DatabaseWizard.SetupTypeEnum.Network;
            if (!XwCommandLine.Contains(ParameterID.ForceSharedDatabase))
            {
                if (!ApplicationData.IsWorkStation && !remote)
                {
                    sp = DatabaseWizard.SetupTypeEnum.Typical;
                }
                else if (isFirstNetwork)
                {
                    sp = DatabaseWizard.SetupTypeEnum.Workstation;
                }
            }

            ExistingDatabaseEnum existing = ExistingDatabaseEnum.Allowed;
            // An existing database may not be chosen when loading, for remote or Network setups,
            // or for shared tables under a historical version; in every other case it stays
            // Allowed.
            if (load || remote || sp == DatabaseWizard.SetupTypeEnum.Network || (shared && VersionData.IsHistoricalVersion))
            {
                existing = ExistingDatabaseEnum.NotAllowed;
            }
            else if (shared && !VersionData.IsHistoricalVersion && PreviousDataPath.Length > 0 && IsExistingDatabaseAllowed())
            {
                existing = ExistingDatabaseEnum.Allowed;
            }

            // Remote passes use fresh table managers, so the _sharedDb and _xm8Db instances used
            // locally and by FailureCleanup are not repointed at the remote server.
            if (remote)
            {
                if (shared)
                {
                    tmc = new SharedTableManagers(new SharedTables());
                }
                else
                {
                    tmc = new Xm8TableManagers(new CoreTables(new SharedTables()));
                }
            }

            using (var wiz = new DatabaseWizard())
            {
                string loadPath = null;
                DatabaseWizard.StepsEnum steps = DatabaseWizard.StepsEnum.CreateOnly;
                string databasePath = null;

                if (load)
                {
                    steps |= DatabaseWizard.StepsEnum.LoadOnly;
                    loadPath = Paths.LocalDataXm8XMLDataPath;
                }

                // Shared tables live under the common data path; if that cannot be resolved the
                // pass fails outright.
                if (shared)
                {
                    if (!Paths.GetCommonDataPath(out databasePath, out loginID))
                    {
                        return false;
                    }
                }
                else
                {
                    databasePath = Paths.DataPath;
                }

                wiz.Initialize(tmc, setup, steps, databasePath, remote, loadPath, loadPath, false, sp, existing, DynamicProgressDelegates);

                result = (wiz.ShowIfNeeded(Parent) == DialogResult.OK);

                if (!remote)
                {
                    restoredDatabase = wiz.RestoredDatabase;

                    // adrFolderFilesPath is set only for the non-shared historical case, which is
                    // why casting tmc to Xm8TableManagers is valid in this branch.
                    if (restoredDatabase)
                    {
                        if (adrFolderFilesPath != null)
                        {
                            _dontTransfer = true;

                            var smObj = ((Xm8TableManagers)tmc).Core.SmartObject;
                            // Smart object records selected by "I" that carry a filesystem path
                            // are deleted before the files are restored from the version's files
                            // folder.
                            var items = smObj.GetSelectionItems("I", null);
                            if (items != null)
                            {
                                foreach (var it in items)
                                {
                                    var pl = new PropertyList(it.Properties);
                                    var id = pl.GetValue(PropertyID.FileSystemPath);
                                    if (!string.IsNullOrEmpty(id))
                                    {
                                        smObj.Delete(it.Stamp);
                                    }
                                }
                            }

                            var dlg = (DynamicProgressDelegates == null ? null : DynamicProgressDelegates.OnOpenDynamicProgress());
                            try
                            {
                                string restoreReason;
                                if (!tmc.RestoreFileSystemFiles(adrFolderFilesPath, dlg, out restoreReason))
                                {
                                    return false;
                                }
                            }
                            finally
                            {
                                if (DynamicProgressDelegates != null)
                                {
                                    DynamicProgressDelegates.OnCloseDynamicProgress(dlg);
                                }
                            }
                        }

                        // Locks stored in a restored database are cleared so stale entries do not
                        // block the new installation; a negative count from DeleteAll is treated
                        // as failure.
                        if (!PostRestoreCleanup(shared, tmc))
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// An existing shared database is accepted only when the previous data path is the common
        /// data path of some installed non-historical version, or the previous install path named
        /// in the first-time ini. PathComparision returns 0 for a match.
        /// </summary>
        private bool IsExistingDatabaseAllowed()
        {
            foreach (var ivi in VersionData.InstalledVersions.Values)
            {
                if (!ivi.IsHistorical)
                {
                    if (Paths.GetConfigurationPaths(ivi.BaseRegistryKey, out _, out _, out string commonDataPath))
                    {
                        if (Paths.PathComparision(commonDataPath, PreviousDataPath) == 0)
                        {
                            return true;
                        }
                    }
                }
            }

            string originalInstall = FirstTimeIni.PreviousInstallDataPath;
            if (!string.IsNullOrEmpty(originalInstall) && Paths.PathComparision(originalInstall, PreviousDataPath) == 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Chooses the table managers for the pass and records the wizard result in the matching
        /// flag. A null manager counts as success with nothing done.
        /// </summary>
        private bool RunDatabaseWizard(bool shared, bool load, bool remote, out bool restoredDatabase)
        {
            restoredDatabase = false;

            TableManagerCollection tmc = (shared ? _sharedDb : (TableManagerCollection)_xm8Db);

            if (tmc == null)
            {
                return true;
            }

            // First network means no data was found and the pass is local; it is what selects the
            // Workstation setup type.
            bool isFirstNetwork = ((!DataFound) && (!remote));

            bool result;
            if (!RunDatabaseWizard(tmc, isFirstNetwork, shared, load, remote, out restoredDatabase, out result))
            {
                return false;
            }

            // Remote passes write the same flags as local ones, so after a remote pass a flag
            // holds the remote result. Example: a local shared create returning OK then a remote
            // create returning Cancel leaves _sharedWizardCreate false.
            if (shared)
            {
                if (load)
                {
                    _sharedWizardLoad = result;
                }
                else
                {
                    _sharedWizardCreate = result;
                }
            }
            else
            {
                if (load)
                {
                    _xm8WizardLoad = result;
                }
                else
                {
                    _xm8WizardCreate = result;
                }

                // Only a successful local product pass rebuilds _xm8State over the newly set up
                // tables.
                if (result && !remote)
                {
                    _xm8State = new Xm8State(_xm8Db.Ixrerio);
                }
            }

            return result;
        }

        private static bool PostRestoreCleanup(bool shared, TableManagerCollection tmc)
        {
            if (shared)
            {
                if (((SharedTableManagers)tmc).Shared.SharedLocks.DeleteAll() < 0)
                {
                    return false;
                }
            }
            else
            {
                if (((Xm8TableManagers)tmc).Core.Locks.DeleteAll() < 0)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Runs once per installation, guarded by the ProfilesInitialized setup ini value. Each
        /// valid profile missing from the profile list gets its base-instance data copied into the
        /// instance and is then added to the list.
        /// </summary>
        private static bool InitAllProfiles(IXm8State xm8State)
        {
            bool result = true;

            IXm8Tables tables = xm8State.Xm8Tables;

            var setupIni = new SetupIni(false);

            if (!setupIni.IsValueYes("ProfilesInitialized"))
            {
                ICoreTables coreTables = tables.Core;

                foreach (JoinedProfileRecord record in coreTables.GetValidProfileRecs(false))
                {
                    ILists lists = coreTables.Lists.ConstructFilteredCopy(ListsType.Profiles);
                    if (!lists.ItemExists(record.Profile.Code))
                    {
                        AddOldStyleConfigIni(record.Profile.Code, coreTables);

                        // After the first failed copy, result stays false. Later profiles are
                        // still copied but not added to the list, and the ini flag stays unset, so
                        // the next run retries every profile still missing from the list.
                        if (!tables.CopyProfile(tables.BaseInstance, tables.Instance, "", record.Profile.Code))
                        {
                            result = false;
                        }

                        if (result)
                        {
                            lists.AddItem(record.Profile.Code);
                        }
                    }
                }

                if (result)
                {
                    setupIni.SetBoolValue("ProfilesInitialized", true);
                }
            }

            return result;
        }

        /// <summary>
        /// The 5M profile requires location=export in config.ini.  Add it if this is the 5M profile.
        /// </summary>
        /// <param name="profileCode"></param>
        /// <param name="coreTables"></param>
        private static void AddOldStyleConfigIni(string profileCode, ICoreTables coreTables)
        {
            if (profileCode != "5M")
            {
                return;
            }

            string path = coreTables.ProfileMethods.GetProfileFolder(profileCode);

            string commonPath = Path.Combine(Paths.DataXM8ProfilesPath, path);
            string iniPath = Path.Combine(commonPath, "config.ini");

            Kernel32.WritePrivateProfileString("location", "EXPORT", commonPath, iniPath);
        }

        /// <summary>
        /// Migration needs a previous data path, a known previous app version and WannaCopyData
        /// agreeing.
        /// </summary>
        private bool WannaMigrate()
        {
            return PreviousDataPath.Length > 0 && (PreviousAppVersion != ApplicationVersionEnum.Unknown) && WannaCopyData();
        }

        /// <summary>
        /// For historical versions, finds the newest backup folder at or below the current version.
        /// If the current version's folder is missing, DecrementActualVersion yields the previous
        /// version and that folder is tried next; the search ends when no earlier version exists.
        /// </summary>
        private bool WannaTransfer(out string path)
        {
            if (_dontTransfer || !VersionData.IsHistoricalVersion)
            {
                path = null;
                return false;
            }

            string adrVersionControlSemantic;
            if (!Paths.GetCommonDataBackupPath(out adrVersionControlSemantic, out _))
            {
                path = null;
                return false;
            }

            string currentVersion = VersionData.CurrentVersionActualValue;
            string previousVersion = null;

            while (true)
            {
                path = Path.Combine(adrVersionControlSemantic, currentVersion);
                if (Directory.Exists(path))
                {
                    return true;
                }

                if (!VersionData.DecrementActualVersion(currentVersion, out previousVersion))
                {
                    return false;
                }

                currentVersion = previousVersion;
            }
        }

        private bool CopyFromPreviousInstall(bool stepsOnly)
        {
            string previousDataPath = PreviousDataPath;

            // The copy is skipped when the stored copied-from path equals the current previous
            // data path, ignoring case, so repeated first-run finishes do not migrate twice.
            if (IsAlreadyCopied())
            {
                return true;
            }

            bool b = true;

            string path;
            bool migrate = WannaMigrate();
            bool transfer = WannaTransfer(out path);

            if (migrate || transfer)
            {
                if (stepsOnly)
                {
                    AddStep(Ixrerio.Data.Res.RS.COPY_DATA_FROM_PREVIOUS_INSTALL);
                }
                else
                {
                    StepBegin();

                    if (migrate)
                    {
                        b = MigratePreviousData(previousDataPath, DynamicProgressDelegates);
                    }

                    if (b)
                    {
                        // When a backup folder was found, the restore result is returned directly
                        // and the copied-from marker is not written; only the migrate-only path
                        // records it.
                        if (!string.IsNullOrEmpty(path))
                        {
                            var engine = new XfrBackupEngine(path, null, _xm8State, null, null, false);
                            return engine.DoBackupRestore(null, null);
                        }

                        SetAlreadyCopied(previousDataPath, true);
                    }

                    StepComplete(b);
                }
            }

            return b;
        }

        /// <summary>
        /// Runs the migration engine over the old data path, overwriting existing items rather than
        /// skipping them, with no success message; the method returns true whatever Run does.
        /// </summary>
        private static bool MigratePreviousData(string previousDataPath, DynamicProgressDelegates dynamicProgressDelegates)
        {
            var param = new MigrateEngineParams(dynamicProgressDelegates)
            {
                SkipExisting = false,
                ShowSuccessMessage = false,
                OldDataPath = previousDataPath
            };

            var me = new MigrateEngine();
            me.Run(param);
            return true;
        }

        private bool ProcessSmartObjects(XfrDelegates xfrDelegates)
        {
            // Smart objects are accepted only when the instance's inbox folder exists; with no
            // inbox the step succeeds.
            string inboxPath = Paths.GetInboxPath(_xm8State.Instance);
            bool b = true;
            if (Directory.Exists(inboxPath))
            {
                b = SmartObjectManager.AcceptSmartObjectsForceUI(_xm8State, _parent, xfrDelegates);

                if (CheckForShutdown(xfrDelegates))
                {
                    return false;
                }
            }

            return b;
        }

        private bool IsAlreadyCopied()
        {
            string lastDataPath;
            if (!GetCopiedFrom(out lastDataPath))
            {
                return false;
            }

            return string.Compare(PreviousDataPath, lastDataPath, true) == 0;
        }

        /// <summary>
        /// Reads the DataCopiedFrom instance entry. A null state, as before any successful local
        /// product pass, counts as nothing copied.
        /// </summary>
        private bool GetCopiedFrom(out string previousDataPath)
        {
            previousDataPath = null;

            if (_xm8State == null)
            {
                return false;
            }

            string data;
            XactDoc doc;
            if (_xm8State.CoreTables.InstanceData.Get(InstanceDataType.DataCopiedFrom, String.Empty, out data, out doc))
            {
                previousDataPath = data;
                return true;
            }

            return false;
        }

        private bool SetAlreadyCopied(string previousDataPath, bool alreadyCopied)
        {
            // Clearing the marker stores an empty string rather than deleting the entry, so
            // IsAlreadyCopied then only matches an empty previous data path.
            string txt = (alreadyCopied ? previousDataPath : "");
            if (_xm8State.CoreTables.InstanceData.AddOrUpdate(null, InstanceDataType.DataCopiedFrom, String.Empty, txt, null))
            {
                return true;
            }

            return false;
        }
    }
}
