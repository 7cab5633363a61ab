/*
 * Copies data from a previous database into the new tables, one profile pass at a time.
 * MigrateEither switches to the SUPER user and the profile, builds the list of selected tables
 * (per group or as one flat list) and hands it to MigrateTables, which reports progress through
 * the MigrateParams step calls and runs MigrateOne for each table. MigrateOne can clear the target
 * table first, then dispatches on the table enum to a per-table migrator. Each migrator shown here
 * reads rows from the old table, skips keys as configured, loads each row's blob into a document,
 * writes it to the new table and reports the row through FinishOne. After its tables, a profile
 * pass also brings in matching backed-up assignment files through a data transfer and stamps the
 * profile's live version record with the current stored version.
 */
using System;
using System.IO;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using Core.Busi;
using Core.Busi.XactNet;
using Core.Data;
using Core.Data.Res;
using Core.Db.Database;
using Core.Db.Tables;
using Core.Interface.ITables;
using Core.Interface.IDatabase;
using Core.Sys;

using Ixrerio.Db.Tables;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data;
using Ixrerio.Data.Contact;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;


namespace Ixrerio.App.FieldApp
{
    public partial class MigrateEngine: IDisposable
	{
        #region Forms

        /// <summary>
        /// Reads the whole file as text and looks for "PROFILE " followed by the profile's name in
        /// upper case. The name is passed through Regex.Escape so its characters match literally,
        /// and the (?!\w) lookahead stops a longer word from matching. For example, the name "Home"
        /// matches "PROFILE HOME." but not "PROFILE HOMEOWNER". The match is case-sensitive against
        /// the file text. Any exception, whether from opening the file or from the name lookup,
        /// makes the result false.
        /// </summary>
        private bool IsAssignmentForProfile( [ NotNull ] string assignFileName, string profileCode )
        {
            bool rc;
            try
            {
                // The using block disposes the reader even when ReadToEnd throws, so the file
                // handle is not left open.
                using (StreamReader sr = File.OpenText( assignFileName ))
                {
                    Match match = Regex.Match(sr.ReadToEnd(), string.Format("PROFILE {0}(?!\\w)", Regex.Escape( Xm8State.CoreTables.ProfileMethods.GetProfileName(profileCode).ToUpper() ) ) );
                    rc = match.Success;
                }
            } 
            catch
            {
                // A file that cannot be read or checked is treated as not belonging to the
                // profile, so the caller does not copy it.
                rc = false;
            }
            return rc;
        }

        /// <summary>
        /// Builds a backup engine over the given folder with the silent flag and runs its restore
        /// with null arguments. Its boolean result is returned unchanged.
        /// </summary>
        private static bool DoTransferIn( string path, bool silent, IXm8State xm8State )
        {
            XfrBackupEngine xfrEngine = new XfrBackupEngine(path, null, xm8State, null, null, silent);
            return (xfrEngine.DoBackupRestore(null, null));
        }

        /// <summary>
        /// Returns true when there is no backup path or when no removed assignments are found for
        /// the profile, so in those cases it has no effect. Otherwise it copies that profile's .XGX
        /// files into a temporary folder, transfers them in, and returns false if the transfer
        /// fails or throws. Each failure is logged.
        /// </summary>
        private bool CheckProfileForRemovedAssignments( string profCode )
        {
            bool rc = true;
            string bupPath = GetBackupPath();
            if (bupPath != null && DoRemovedAssignmentsExistInLocation( bupPath, profCode ) )
            {
                try
                {
                    // The temporary folder sits under the backup path. Any earlier copy is removed
                    // recursively first, so files left behind by a previous call are not
                    // transferred again and File.Copy does not hit existing names.
                    string tempPath = System.IO.Path.Combine(bupPath, "TempTransfer");
                    if (Directory.Exists(tempPath)) Directory.Delete(tempPath, true);
                    DirectoryInfo tempDir = Directory.CreateDirectory(tempPath);
                    // Only top-level *.XGX files in the backup path are considered, and each one
                    // is kept only if its text names this profile.
                    foreach (var s in System.IO.Directory.GetFiles(bupPath, "*.XGX"))
                    {
                        if (s != null && IsAssignmentForProfile(s, profCode))
                            System.IO.File.Copy(s, System.IO.Path.Combine(tempPath, System.IO.Path.GetFileName(s)));
                    }
                    // The whole temporary folder is transferred in a single call, using the
                    // engine's Silent setting.
                    if ( ! DoTransferIn( tempPath, _params.Silent, Xm8State ) )
                    {
                        rc = false;
                        Log( string.Format( "Data transfer of backed up assignments failed" ) );
                    }
                    // The temporary folder is removed only on this path. If an exception is thrown
                    // above, the folder stays until the next call deletes it at the start.
                    tempDir.Delete( true );
                }
                catch( Exception ex )
                {
                    // Exceptions from the folder work, the copy or the transfer all end up here.
                    // The profile pass is then counted as one more failure by the caller.
                    rc = false;
                    Log( string.Format( "Exception in migration of backed up assignments: {0}", ex.Message ) );
                }
            }
            return rc;
        }

        /// <summary>
        /// Runs one migration pass. A non-null profileCode migrates that profile; null runs the
        /// pass with profile "00" and an empty price-list profile. Returns true only when no table
        /// failed and the assignment transfer, if it ran, succeeded. If the user and profile cannot
        /// be set, it returns false before any tables run and without LogProfileEnd.
        /// </summary>
        private bool MigrateEither(
                    [ NotNull ] PreviousDatabase oldTables,
                    string profileCode,
                    string translatedProfileName,    //The version to show the user.
                    [ NotNull ] MigrateParams migrateParams )
        {
            // The start time is captured once and passed to the begin log entry for this profile.
            DateTime startDateTime = DateTime.Now;

            LogProfileBegin( profileCode, translatedProfileName, startDateTime );

            int numFailed = 0;

            string reason;
            if ( profileCode != null )
            {
                // The user and profile are switched in the shared state before counting and
                // migrating, so the target tables act on this profile.
                if (!Xm8State.SetUserAndProfile("SUPER", profileCode, out reason))
                {
                    Log( "Could not set user and profile." + FormatReason( reason ) );
                    return false;
                }

				oldTables.ProfileCode = profileCode;

            }
            else
            {
                // With no profile, the old tables use "00" and the old price lists get an empty
                // profile code.
                oldTables.ProfileCode = "00";
                oldTables.Pricelists.ProfileCode = "";
            }

            //Set <Special> users...
            SetSpecialUsers();
            

            // The group filter is set from whether a profile is being migrated. This happens ahead
            // of GetCounts and the table lists below that read InFilterAndSelected.
            _params.Groups.SetFilter( profileCode != null );

            GetCounts( oldTables );

            // IsGroupEmpty and GetTableDesc are passed as callbacks so MigrateParams can size and
            // label its steps from the same rules used here.
            migrateParams.StepSetSteps( _params,
                                        IsGroupEmpty, 
                                        GetTableDesc );

            // In grouped mode, progress is reported per group, and only groups that IsGroupEmpty
            // reports as non-empty are counted and run.
            if ( _params.UseGroups )
            {
                List< MigrationGroup > nonEmpties = new List< MigrationGroup >();

                foreach ( MigrationGroup g in _params.Groups )
                {
                    int numToMigrate;
                    // The count returned through numToMigrate is not used here; only the emptiness
                    // result decides inclusion.
                    if ( ! IsGroupEmpty( g, out numToMigrate ) )
                    {
                        nonEmpties.Add( g );
                    }
                }

                migrateParams.StepBeginGroups( Ixrerio.Data.Res.RS.MIGRATING_GROUPS,
                                               nonEmpties.Count );

                for ( int groupIndex = 0;
                      groupIndex < nonEmpties.Count;
                      groupIndex++ )
                {
                    // groupIndex runs over the non-empty list only, so the 1-based index passed to
                    // StepEndGroup matches the count given to StepBeginGroups.
                    MigrationGroup tableGroup = nonEmpties[ groupIndex ];

                    migrateParams.StepBeginGroup( tableGroup.Name );

                    List< MigrationTable > tables = new List<MigrationTable>();

                    foreach ( MigrationTable t in tableGroup.Tables )
                    {
                        // A table runs when it is in the filter and selected and its Count is zero
                        // or more. A zero count still runs; a negative count is left out.
                        if ( t.InFilterAndSelected &&
                             t.Count >= 0 )
                        {
                            tables.Add( t );
                        }
                    }

                    int numFailedT;

                    // MigrateTables returns false exactly when numFailedT is above zero. Adding
                    // only on false therefore adds every non-zero failure count.
                    if ( ! MigrateTables( migrateParams, 
                                          tables, 
                                          out numFailedT ) )
					{
                        numFailed += numFailedT;
					}

                    // The group is reported as succeeded when none of its tables failed.
                    migrateParams.StepEndGroup( groupIndex + 1,
                                                numFailedT == 0 );

                }

                migrateParams.StepEndGroups();
            }
            else
            {
                // Without groups, every qualifying table from all groups goes into one list, and
                // progress is reported only at table level.
                List< MigrationTable > tables = new List<MigrationTable>();

                foreach ( MigrationGroup g in _params.Groups )
                {
                    foreach ( MigrationTable t in g.Tables )
                    {
                        if ( t.InFilterAndSelected &&
                             t.Count >= 0 )
                        {
                            tables.Add( t );
                        }
                    }
                }

                int numFailedT;

                if ( ! MigrateTables( migrateParams,
                                      tables, 
                                      out numFailedT ) )
                {
                    numFailed += numFailedT;
                }
            }

            // Check for presence of removed assignment documents, save to temp directory, and data transfer them in after transfer of this profile is done...

            if ( profileCode != null && Xm8State.IsAvailable(AvailableEnum.DataTransfer) )
                if (!CheckProfileForRemovedAssignments( profileCode ) )
                    numFailed++;

            // When the shared profile records can be read, the record whose Code equals
            // profileCode is looked up by ID in the live profile versions doc and stamped with the
            // current stored version. With a null profileCode, only a record whose Code is null
            // would match. If no record matches, the doc is not written back.
            SharedRecs profiles;
            ISharedTables sharedTables = Xm8State.CoreTables.Shared;
            if ( sharedTables.SharedProfile.GetRecs( out profiles ) )
            {
                bool foundIt;
                ISharedInstanceData sharedInstanceData;
                LiveProfileVersionsDoc doc;

                foundIt = false;
                sharedInstanceData = sharedTables.SharedInstanceData;
                doc = CoreState.GetLiveProfileVersionsDoc( sharedInstanceData );
                foreach ( SharedProfileRecord p in profiles.Values )
                {
                    if ( p.Code == profileCode )
                    {
                        foundIt = true;
                        // GetProfileDoc can return null. foundIt is still set in that case, so the
                        // unchanged doc is still written back below.
                        LiveProfileDoc lpd = doc.GetProfileDoc( p.ID );
                        if ( lpd != null )
                        {
                            lpd.SetTransferredStoredVersion(
                                                        VersionData.CurrentVersionStoredValue,
                                                        true );
                        }
                    }
                }

                if ( foundIt )
                {
                    // The doc is written back once, after all matching records have been stamped,
                    // rather than once per record.
                    CoreState.UpdateLiveProfileVersionsDoc( doc,
                                                            sharedInstanceData );
                }
            }
                 
            // The end log entry gets the total failure count. That total includes one extra
            // failure when the assignment transfer failed.
            LogProfileEnd( profileCode, translatedProfileName, numFailed );

            return ( numFailed == 0 );
        }

        /// <summary>
        /// Runs each table in the list through MigrateOne and counts the tables that fail. An empty
        /// list still produces the begin and end table steps and returns true.
        /// </summary>
        private bool MigrateTables(
                         [ NotNull ] MigrateParams migrateParams,
                         [ NotNull ] List< MigrationTable > tables,
                         out int numFailed )
        {
            numFailed = 0;

            migrateParams.StepBeginTables( Ixrerio.Data.Res.RS.MIGRATING_TABLES, tables.Count );

            for ( int tableIndex = 0;
                  tableIndex < tables.Count;
                  tableIndex++ )
            {
                MigrationTable table = tables[ tableIndex ];

                // The table's Count is passed with its name so MigrateParams can size progress for
                // this table.
                migrateParams.StepBeginTable( table.Name, table.Count );

                bool success = MigrateOne( table, migrateParams );
                if ( ! success )
                {
                    numFailed++;
                }

                // The step index is 1-based. For example, after the third table of five,
                // StepEndTable receives 3.
                migrateParams.StepEndTable( tableIndex + 1, success );
            }

            migrateParams.StepEndTables();

            return ( numFailed == 0 );
        }

        /// <summary>
        /// Migrates one table. If Delete is set, it first clears the target table when allowed,
        /// then calls the matching migrator. A success is recorded in _migratedTables. StartOne and
        /// EndOne bracket the work whatever the result.
        /// </summary>
        private bool MigrateOne(
                        [ NotNull ] MigrationTable table,
                        [ NotNull ] MigrateParams migrateParams )
        {
            // Lets the Windows Forms message queue run before each table, so the UI can repaint
            // during a long migration. Event handlers may run here as well.
            Application.DoEvents();

            bool rc = false;

            // The stats object created here is filled by the migrator through FinishOne and closed
            // by EndOne below.
            MigrateStats stats = StartOne( GetTableDesc( table ),
                                           table.Count );

            if ( _params.Delete )
            {
                // Clearing happens only when a target table is returned for this enum value;
                // otherwise the table is migrated without being cleared.
                ITable targetTable = GetTargetTable( table.Value,
                                                     migrateParams.NewTables,
                                                     true );
                if ( targetTable != null )
                {
                    bool doIt = true;

                    bool baseProfileTable = targetTable is IBaseProfileTable;

                    //BaseProfileTables (i.e., instancedata and userprofiledata)
                    //may need to be cleared every copy, since a given profile's projects
                    //may be copied to the new database only if the profile is
                    //already there.
                    if ( ! baseProfileTable &&
                         _clearedTables.Contains( table.Value ) )
                    {
                        doIt = false;
                    }

                    if ( doIt )
                    {
                        // DeleteAll runs before the migrator, so with Delete set, the existing-key
                        // checks inside the migrators see an empty table on first clearing.
                        targetTable.DeleteAll();

                        _clearedTables.Add( table.Value );
                    }
                }
            }

            // Enum values with no case here leave rc false, so such a table counts as failed and
            // is not recorded as migrated.
            switch ( table.Value )
            {
                case MigrateTableEnum.ArchivedEstimates:
                    rc = MigrateArchivedEstimates( migrateParams,
                                                   stats );
                    break;

                case MigrateTableEnum.ArchivedPriceLists:
                    rc = MigrateArchivedPriceLists( migrateParams,
                                                    stats );
                    break;

                case MigrateTableEnum.Companies:
                    rc = MigrateCompanies( migrateParams,
                                           stats );
                    break;

                case MigrateTableEnum.CompanyHeaders:
                    rc = MigrateCompanyHeaders( migrateParams,
                                                stats );
                    break;

                case MigrateTableEnum.Contacts:
                    rc = MigrateContacts( migrateParams,
                                          stats );
                    break;

                case MigrateTableEnum.Estimates:
                    rc = MigrateEstimates( migrateParams,
                                           stats );
                    break;

                case MigrateTableEnum.GlobalData:
                    rc = MigrateGlobalData( migrateParams,
                                            stats );
                    break;

                case MigrateTableEnum.GroupCodes:
                    rc = MigrateGroupCodes( migrateParams,
                                            stats );
                    break;

                case MigrateTableEnum.InstanceData:
                    rc = MigrateInstanceData( migrateParams, stats );
                    break;

                case MigrateTableEnum.InventoryItems:
                    rc = MigrateInventoryItems( migrateParams, stats );
                    break;

                case MigrateTableEnum.Lists:
                    rc = MigrateLists( migrateParams, stats );
                    break;

                case MigrateTableEnum.Macros:
                    rc = MigrateMacros( migrateParams, stats );
                    break;

                case MigrateTableEnum.Manufacturers:
                    rc = MigrateManufacturers( migrateParams,
                                                 stats );
                    break;

                case MigrateTableEnum.Messages:
                    rc = MigrateMessages( migrateParams,
                                                 stats );
                    break;

                case MigrateTableEnum.MessageTemplates:
                    rc = MigrateMessageTemplates( migrateParams,
                                                 stats );
                    break;
    
                case MigrateTableEnum.MOSs:
                    rc = MigrateMOSs( migrateParams,
                                      stats );
                    break;

                case MigrateTableEnum.NarrativeSections:
                    rc = MigrateNarrativeSections( migrateParams,
                                                   stats );
                    break;

                case MigrateTableEnum.NetAddressGroups:
                    rc = MigrateNetAddressGroups( migrateParams,
                                                  stats );
                    break;

                case MigrateTableEnum.PCAs:
                    rc = MigratePCAs( migrateParams,
                                      stats );
                    break;

                case MigrateTableEnum.PolicyForms:
                    rc = MigratePolicyForms( migrateParams,
                                             stats );
                    break;

                case MigrateTableEnum.PriceListFilters:
                    rc = MigratePriceListFilters( migrateParams,
                                                  stats );
                    break;

                case MigrateTableEnum.PriceLists:
                    rc = MigratePriceLists( migrateParams,
                                            stats );
                    break;

                case MigrateTableEnum.ProcessActivities:
                    rc = MigrateProcessActivities( migrateParams,
                                                   stats );
                    break;

                case MigrateTableEnum.Processes:
                    rc = MigrateProcesses( migrateParams,
                                           stats );
                    break;

                case MigrateTableEnum.ProfileData:
                    rc = MigrateProfileData( migrateParams,
                                            stats );
                    break;

                case MigrateTableEnum.ProfileLists:
                    rc = MigrateProfileLists( migrateParams,
                                              stats );
                    break;

                case MigrateTableEnum.Regions:
                    rc = MigrateRegions( migrateParams,
                                         stats );
                    break;

                case MigrateTableEnum.Reminders:
                    rc = MigrateReminders( migrateParams,
                                           stats );
                    break;

                case MigrateTableEnum.Reports:
                    rc = MigrateReports( migrateParams,
                                         stats );
                    break;

                case MigrateTableEnum.Roles:
                    rc = MigrateRoles( migrateParams,
                                       stats );
                    break;

                case MigrateTableEnum.SecurityMaster:
                    rc = MigrateSecurityMaster( migrateParams,
                                                stats );
                    break;

                case MigrateTableEnum.SketchTemplates:
                    rc = MigratbrimeRelTemplates( migrateParams,
                                               stats );
                    break;

                case MigrateTableEnum.SmartObjects:
                    rc = MigrateSmartObjects( migrateParams, stats );
                    break;

                case MigrateTableEnum.SystemSettings:
                    rc = MigrateSystemSettings( migrateParams,
                                                stats );
                    break;

                case MigrateTableEnum.UserData:
                    rc = MigrateUserData( migrateParams,
                                          stats );
                    break;

                case MigrateTableEnum.UserProfileData:
                    rc = MigrateUserProfileData( migrateParams,
                                                 stats );
                    break;

                case MigrateTableEnum.UserRoles:
                    rc = MigrateUserRoles( migrateParams,
                                           stats );
                    break;

                case MigrateTableEnum.Users:
                    rc = MigrateUsers( migrateParams,
                                       stats );
                    break;
            }

            // Only tables that migrated with no failed rows are recorded, and each one is recorded
            // once however many profile passes run it.
            if ( rc )
            {
                _migratedTables.AddIfNotExists( table.Value );
            }

            // EndOne runs for failed tables too, so the stats started above are always closed.
            EndOne( stats );

            return rc;
        }

        /// <summary>
        /// Copies archived estimates whose keys fall within the configured slice. The target's
        /// current names for its profile are read once into keylist. For each old key, the full row
        /// is fetched by name, its "doc" blob is loaded into an EstData, and the estimate is
        /// updated if the name already exists or added otherwise. Returns true when no row failed.
        /// </summary>
        private bool MigrateArchivedEstimates(
                            [ NotNull ] MigrateParams migrateParams,
                            [ NotNull ] MigrateStats stats )
        {
            ArchivedEstimatesPrevious archivedEstimatesOld = migrateParams.OldTables.ArchivedEstimates;
            if ( archivedEstimatesOld == null ) // ( Primary copy / restore )
            {
                return true;
            }
            IArchivedEstimate archivedEstimatesNew = migrateParams.NewTables.ArchivedEstimate;

            DataRowCollection rows;

            // Start and Stop from _archivedEstimatesSliceInfo bound which keys are read. If
            // GetKeys fails, no rows are processed and the result depends only on the stats so
            // far.
            if ( archivedEstimatesOld.GetKeys(
                                _archivedEstimatesSliceInfo.Start,
                                _archivedEstimatesSliceInfo.Stop,
                                out rows ) )
            {
                KeyList keylist = new KeyList();

                // Existing names come from the target's own profile. keylist serves both the
                // SkipExisting check and the choice between update and add.
                List< ArchivedEstimateSelectionItem > items = archivedEstimatesNew.GetSelectionItems(
                               archivedEstimatesNew.Profile, null );

                if ( items != null )
                {
                    foreach ( ArchivedEstimateSelectionItem item in items )
                    {
                        keylist.Add( item.Name );
                    }
                }

                // The row count is read once into rn before the loop.
                for ( int i = 0, rn = rows.Count; i < rn; i++ )
                {
                    bool ok = false;
                    bool skipped = false;
                    string reason = string.Empty;

                    DataRow row = rows[ i ];

                    if ( row != null )
                    {
                        // The key is trimmed, so padded names from the old table compare equal to
                        // the same name without padding.
                        string id = IDbUtils.ColumnAsString(
                                                    row, 
                                                    "name" ).Trim();

                        try
                        {
                            if ( _params.SkipExisting )
                            {
                                skipped = keylist.Contains( id );
                            }

                            if ( ! skipped )
                            {
                                // The key row supplies only the name. The blob is read from a
                                // separate GetRow call, and a null result is recorded as a failure
                                // with a reason.
                                row = archivedEstimatesOld.GetRow( id );

                                if ( row == null )
                                {
                                    reason = @"archived_estimates row could not be retrieved";
                                }
                                else
                                {
                                    byte[] ba = IDbUtils.ColumnAsBlob(
                                                    row,
                                                    "doc" );

                                    // A missing or empty blob fails the row, and the reason says
                                    // which of the two it was.
                                    if ( ba == null || ( ba.Length == 0 ) )
                                    {
                                        reason = string.Format(
                              "archived_estimates.doc is {0}",
                              ( ba == null ? "null" : "0 bytes long" ) );
                                    }
                                    else
                                    {
                                        EstData estData =
                                                 new EstData(
                                                     migrateParams.NewXm8State );

                                        ok = LoadEstimateData( estData,
                                                               ba,
                                                               null,
                                                               out string reason1 );

                                        if ( ! ok )
                                        {
                                            reason = "LoadEstimateDoc failed."
                                                    + FormatReason( reason1 );
                                        }
                                        else
                                        {
                                            // The project code is overwritten with the old key, so
                                            // the stored estimate carries the same name it was
                                            // found under.
                                            estData.Info.ProjCode = id;

                                            try
                                            {
                                                // keylist holds the names present before the loop
                                                // and is not extended with ids added during it. An
                                                // existing name is therefore updated rather than
                                                // added again.
                                                if ( keylist.Contains( id ) )
                                                {
                                                    ok = archivedEstimatesNew.UpdateDoc(
                                                                    estData.Xm8State.ProfileCode,
                                                                    id,
                                                                    estData );

                                                    if ( ! ok )
                                                    {
                                                        reason = "UpdateDoc returned false";
                                                    }
                                                }
                                                else
                                                {
                                                    ok = archivedEstimatesNew.Add(
                                                                             estData );
                                                    if ( ! ok )
                                                    {
                                                        reason = "Add returned false";
                                                    }
                                                }
                                            }
                                            catch ( Exception ex )
                                            {
                                                reason = ex.Message;
                                                ok = false;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch ( Exception ex )
                        {
                            reason = ex.Message;

                            ok = false;
                        }

                        // Every non-null row is reported once, whether it was migrated, skipped or
                        // failed. Null rows are not reported at all.
                        FinishOne( id,
                                   ok,
                                   skipped,
                                   stats,
                                   reason,
                                   migrateParams );
                    }
                }
            }

            // FinishOne receives stats for each row; the table succeeds when its Failed count is
            // zero.
            return stats.Failed == 0;
        }

        //-------------------------------------------------------------------
        private bool MigrateArchivedPriceLists(
                           [ NotNull ] MigrateParams migrateParams,
                           [ NotNull ] MigrateStats stats )
        {
            // Copies every archived price list; unlike estimates, it uses no key slice and no
            // profile filter when reading target names. Rows are keyed by "pl_name", loaded into a
            // PLDoc, added, and if Add returns false, updated by name instead.
            ArchivedPricelistsPrevious archivedPricelistsOld = migrateParams.OldTables.ArchivedPricelists;
            if ( archivedPricelistsOld == null ) // ( Primary copy / restore )
            {
                return true;
            }
            IArchivedPriceList archivedPricelistsNew = migrateParams.NewTables.ArchivedPriceList;

            DataRowCollection rows;

            if ( archivedPricelistsOld.GetKeys( out rows ) )
            {
                KeyList keylist = new KeyList();

                // Passing null for both arguments lists the target's archived price lists without
                // narrowing. The result is used only for the SkipExisting check.
                List< ArchivedPriceListSelectionItem > items = archivedPricelistsNew.GetSelectionItems( null, null );

                if ( items != null )
                {
                    foreach ( ArchivedPriceListSelectionItem item in items )
                    {
                        keylist.Add( item.Name );
                    }
                }

                for ( int i = 0, rn = rows.Count; i < rn; i++ )
                {
                    bool ok = false;
                    string reason = string.Empty;

                    DataRow row = rows[ i ];

                    if ( row != null )
                    {
                        string id = IDbUtils.ColumnAsString(
                                                    row,
                                "pl_name" ).Trim();

                        bool skipped = false;

                        try
                        {
                            if ( _params.SkipExisting )
                            {
                                skipped = keylist.Contains( id );
                            }

                            if ( ! skipped )
                            {
                                row = archivedPricelistsOld.GetRow( id );

                                if ( row == null )
                                {
                                    reason = @"archived_pricelists row could not be retrieved";
                                }
                                else
                                {
                                    byte[] ba = IDbUtils.ColumnAsBlob(
                                                    row,
                                                    "doc" );

                                    if ( ba == null || ( ba.Length == 0 ) )
                                    {
                                        reason = string.Format(
                              "archived_pricelists.doc is {0}",
                              ( ba == null ? "null" : "0 bytes long" ) );
                                    }
                                    else
                                    {
                                        PLDoc plDoc = new PLDoc();

                                        ok = plDoc.Load( ba,
                                                         true );

                                        if ( ! ok )
                                        {
                                            // The document's own error text becomes the failure
                                            // reason when its blob cannot be loaded.
                                            reason = plDoc.LastErrorMsg;
                                        }

                                        if ( ok )
                                        {
                                            // A price list without profile state is given a
                                            // profile here. It gets the new state's profile when
                                            // profile-scoped archived price lists are available,
                                            // and an empty code otherwise.
                                            if ( ! plDoc.PLInfo.HasProfileState )
                                            {
                                                if ( migrateParams.NewXm8State.IsAvailable(
                                                                    AvailableEnum.ProfileStateArchivedPriceLists ) )
                                                {
                                                    plDoc.PLInfo.ProfileCode =
                                                        migrateParams.NewXm8State.ProfileCode;
                                                }
                                                else
                                                {
                                                    plDoc.PLInfo.ProfileCode = "";
                                                }
                                            }

                                            // Add is tried first; a false result falls back to
                                            // UpdateDoc with the old key. Without SkipExisting, an
                                            // existing price list of the same name is therefore
                                            // overwritten.
                                            ok = archivedPricelistsNew.Add(
                                                                plDoc );

                                            if ( ! ok )
                                            {
                                                ok = archivedPricelistsNew.UpdateDoc(
                                                                                  id,
                                                                                  plDoc );
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch ( Exception ex )
                        {
                            reason = ex.Message;
                            ok = false;
                        }

                        FinishOne( id,
                                   ok,
                                   skipped,
                                   stats,
                                   reason,
                                   migrateParams );
                    }
                }
            }

            return ( stats.Failed == 0 );
        }


        //-------------------------------------------------------------------

        private bool MigrateCompanies(
                            [ NotNull ] MigrateParams migrateParams,
                            [ NotNull ] MigrateStats stats )
        {
            // Copies companies keyed by type plus quick code. existingKeys holds two-part keys
            // already in the target, and addedKeys holds keys written during this call. A repeated
            // type and quick code in the old rows is therefore skipped after its first success,
            // even without SkipExisting.
            CompaniesPrevious companiesOld = ( CompaniesPrevious )
                         GetSimpleTable( MigrateTableEnum.Companies,
                                         migrateParams.OldTables );

            if ( companiesOld == null ) // ( Primary copy / restore )
            {
                return true;
            }

            ICompany companiesNew = ( ICompany )
                        GetTargetTable( MigrateTableEnum.Companies,
                                        migrateParams.NewTables,
                                        false );

            // The 2 asks for two-part keys, matching the type and quick code pairs checked below.
            ExistingKeys existingKeys = GetExistingKeys( companiesNew, 2 );

            ExistingKeys addedKeys = new ExistingKeys();

            DataRowCollection rows;

            if ( companiesOld.GetDataRows( out rows ) )
            {
                for ( int i = 0; i < rows.Count; i++ )
                {
                    bool ok = false;
                    bool skipped = false;
                    string reason = string.Empty;

                    DataRow row = rows[ i ];

                    if ( row != null )
                    {
                        string tpCode = IDbUtils.ColumnAsString( row, @"type" ).Trim();

                        // Type is set on the target table object for each row, ahead of the
                        // AddIfNotExist, UpdateDoc and Delete calls that follow for that row.
                        companiesNew.Type = tpCode;

                        string qckCode = IDbUtils.ColumnAsString( row, @"quickcode" ).Trim();

                        try
                        {
                            if ( _params.SkipExisting )
                            {
                                skipped = existingKeys.Contains( tpCode, qckCode );
                            }

                            if ( ! skipped )
                            {
                                // This check runs whatever SkipExisting is set to, so duplicates
                                // within the old data are written only once.
                                skipped = addedKeys.Contains( tpCode, qckCode );
                            }

                            if ( ! skipped )
                            {
                                byte[] ba = IDbUtils.ColumnAsBlob( row, @"doc" );

                                CompanyDoc doc = new CompanyDoc();

                                ok = doc.Load( ba, true );

                                if ( ! ok )
                                {
                                    reason = doc.LastErrorMsg;
                                }

                                if ( ok )
                                {
                                    // The add and update use the QuickCode loaded from the
                                    // document, while the skip checks used the row's quickcode
                                    // column.
                                    ok = companiesNew.AddIfNotExist( doc.QuickCode );

                                    if ( ok )
                                    {
                                        ok = companiesNew.UpdateDoc( doc.QuickCode,
                                                                     doc );
                                        if ( ! ok )
                                        {
                                            // The test uses the row's type and quick code as they
                                            // were before this call began, so an entry that
                                            // existed beforehand stays even if its update failed.
                                            if ( ! existingKeys.Contains( tpCode, qckCode ) )   // don't delete unless we added it
                                            {
                                                companiesNew.Delete( doc.QuickCode );
                                            }
                                        }
                                    }

                                    if ( ok )
                                    {
                                        // A key is recorded only after both the add and the update
                                        // succeed, so a failed row does not block a later row with
                                        // the same key.
                                        addedKeys.Add( TwoPartKey( tpCode, doc.QuickCode ) );
                                    }
                                }
                            }

                        }
                        catch ( Exception ex )
                        {
                            reason = ex.Message;
                            ok = false;
                        }

                        // The row is reported under its column values joined by TwoPartKey, not
                        // under the document's quick code.
                        FinishOne( TwoPartKey( tpCode, qckCode ),
                                   ok,
                                   skipped,
                                   stats,
                                   reason,
                                   migrateParams );

                    }
                }
            }

            return stats.Failed == 0;
        }

        //-------------------------------------------------------------------

        private bool MigrateCompanyHeaders(
                              [ NotNull ] MigrateParams migrateParams,
                              [ NotNull ] MigrateStats stats )
        {
            // Copies company headers keyed by code, with the profile taken from each row. An
            // existing header is updated and a new one is added. When the target header has
            // UpdateImageOnly set, the existing image is carried into the migrated header before
            // the update.
            CompanyHeadersPrevious companyHeaderOld = ( CompanyHeadersPrevious )
                  GetSimpleTable( MigrateTableEnum.CompanyHeaders,
                                  migrateParams.OldTables );

            if ( companyHeaderOld == null ) // ( Primary copy / restore )
            {
                return true;
            }

            ICompanyHeader companyHeaderNew = ( ICompanyHeader )
             GetTargetTable( MigrateTableEnum.CompanyHeaders,
                             migrateParams.NewTables,
                             false );

            // The 1 asks for single-part keys, matching the header code checks below.
            ExistingKeys existingKeys = GetExistingKeys( companyHeaderNew, 1 );

            DataRowCollection rows;

            if ( companyHeaderOld.GetDataRows( out rows ) )
            {
                for ( int i = 0; i < rows.Count; i++ )
                {
                    bool ok = false;
                    bool skipped = false;
                    string reason = string.Empty;

                    DataRow row = rows[ i ];

                    if ( row != null )
                    {
                        string hdrCode = IDbUtils.ColumnAsString( row, "code" ).Trim();

                        string profileCode = IDbUtils.ColumnAsString( row, "profile" ).Trim();

                        try
                        {
                            // For profile "68", headers coded TRAV_FL and TRAV_NJ are always
                            // skipped, before and regardless of SkipExisting. Headers of any other
                            // profile and code go on to the normal checks.
                            switch( profileCode )
                            {
                              case "68":
                                {
                                  if ( hdrCode == "TRAV_FL" || hdrCode == "TRAV_NJ" )
                                      skipped = true;
                                  break;
                                }
                            }

                            if ( _params.SkipExisting && !skipped )
                            {
                                skipped = existingKeys.Contains( hdrCode );
                            }

                            if ( ! skipped )
                            {
                                // Header content is read from the "data" column, not "doc" as in
                                // the other tables.
                                byte[] ba = IDbUtils.ColumnAsBlob( row, "data" );

                                CompanyHeaderDoc hdrDoc = new CompanyHeaderDoc();

                                ok = hdrDoc.Load( ba, true );

                                if ( ! ok )
                                {
                                    reason = hdrDoc.LastErrorMsg;
                                }

                                if ( ok )
                                {
                                    // The update-or-add choice uses the code loaded from the
                                    // document, while the skip check used the row's code column.
                                    if ( existingKeys.Contains( hdrDoc.Code ) )
                                    {
                                        CompanyHeaderDoc doc = null;

                                        // The && stops the UpdateImageOnly check when Get fails,
                                        // so a null doc is never read.
                                        if ( companyHeaderNew.Get( profileCode,
                                                                  hdrDoc.Code,
                                                                  out doc ) &&
                                             doc.UpdateImageOnly )
                                        {
                                            hdrDoc.Image = doc.Image;
                                        }

                                        ok = companyHeaderNew.Update( profileCode,
                                                                      hdrDoc.Code,
                                                                      hdrDoc );
                                    }
                                    else
                                    {
                                        // The new header is added under the profile code read from
                                        // the old row.
                                        ok = companyHeaderNew.Add( profileCode,
                                                                   hdrDoc );
                                    }
                                }
                            }
                        }
                        catch ( Exception ex )
                        {
                            reason = ex.Message;
                            ok = false;
                        }

                        // Rows are reported under the row's header code, whether migrated, skipped
                        // or failed.
                        FinishOne( hdrCode,
                                   ok,
                                   skipped,
                                   stats,
                                   reason,
                                   migrateParams );
                    }
                }
            }

            return stats.Failed == 0;
        }

        //-------------------------------------------------------------------

        private bool MigrateContacts(
                        [ NotNull ] MigrateParams migrateParams,
                        [ NotNull ] MigrateStats stats )
        {
            // Copies contacts keyed by type plus quick code, with the same existing-key, added-key
            // and rollback rules as companies. The type string is turned into a ContactTypeEnum
            // and passed to each call instead of being set on the table.
            ContactsPrevious contactsOld = ( ContactsPrevious )
                      GetSimpleTable( MigrateTableEnum.Contacts,
                                      migrateParams.OldTables );

            if ( contactsOld == null ) // ( Primary copy / restore )
            {
                return true;
            }

            IContact contactsNew = ( IContact )
                     GetTargetTable( MigrateTableEnum.Contacts,
                                     migrateParams.NewTables,
                                     false );

            // Two-part keys are read so the type and quick code pairs below can be matched.
            ExistingKeys existingKeys = GetExistingKeys( contactsNew, 2 );

            ExistingKeys addedKeys = new ExistingKeys();

            DataRowCollection rows;

            if ( contactsOld.GetDataRows( out rows ) )
            {
                for ( int i = 0; i < rows.Count; i++ )
                {
                    bool ok = false;
                    bool skipped = false;
                    string reason = string.Empty;

                    DataRow row = rows[ i ];

                    if ( row != null )
                    {
                        string tpCode = IDbUtils.ColumnAsString( row, "type" ).Trim();

                        string qckCode = IDbUtils.ColumnAsString( row, "quickcode" ).Trim();

                        try
                        {
                            if ( _params.SkipExisting )
                            {
                                skipped = existingKeys.Contains( tpCode, qckCode );
                            }

                            if ( ! skipped )
                            {
                                skipped = addedKeys.Contains( tpCode, qckCode );
                            }

                            if ( ! skipped )
                            {
                                byte[] ba = IDbUtils.ColumnAsBlob( row, @"doc" );

                                ContactDoc doc = new ContactDoc();

                                ok = doc.Load( ba, true );

                                if ( ! ok )
                                {
                                    reason = doc.LastErrorMsg;
                                }

                                if ( ok )
                                {
                                    // The enum is derived from the row's trimmed type column and
                                    // is used for the add, the update and any delete.
                                    ContactTypeEnum cte = ContactType.StringToType( tpCode );

                                    ok = contactsNew.AddIfNotExist( cte,
                                                                    doc.QuickCode );
                                    if ( ok )
                                    {
                                        ok = contactsNew.UpdateDoc( cte,
                                                                    doc.QuickCode,
                                                                    doc );
                                        if ( ! ok )
                                        {
                                            // The row's original codes decide whether the contact
                                            // existed before this call; only an entry this call
                                            // may have created is removed after a failed update.
                                            if ( ! existingKeys.Contains( tpCode, qckCode ) )  // not delete unless we added it.
                                            {
                                                contactsNew.Delete( cte,
                                                                    doc.QuickCode );
                                            }
                                        }
                                    }

                                    if ( ok )
                                    {
                                        // The key uses the document's quick code, while the skip
                                        // checks above used the row's column value.
                                        addedKeys.Add( TwoPartKey( tpCode, doc.QuickCode ) );
                                    }
                                }
                            }
                        }
                        catch ( Exception ex )
                        {
                            reason = ex.Message;
                            ok = false;
                        }

                        // Contacts are reported under the row's type and quick code joined by
                        // TwoPartKey, giving the same label format as companies.
                        FinishOne( TwoPartKey( tpCode, qckCode ),
                                   ok,
                                   skipped,
                                   stats,
                                   reason,
                                   migrateParams );
                    }
                }
            }

            return stats.Failed == 0;
        }
        #endregion

    }
}
