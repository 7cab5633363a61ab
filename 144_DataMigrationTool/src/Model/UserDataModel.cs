using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Core.Data;
using Core.Db.Tables;
using Core.Interface.ITables;
using Core.Sys;
using DataMigrationTool.Data;
using Jalterel.Core.Collections;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Interface.ITables;

namespace DataMigrationTool.Model
{
  /// <summary>
  /// Copies user setup from the 28 database into 29 and splits each user's documents from the
  /// shared backup.
  /// </summary>
  public class UserDataModel
  {
    public static void BackupUserData(IXm8State xm8State28, IXm8State xm8State29, Action migrationComplete)
    {
      // Runs on a worker thread; every database step takes MigLock.DbAccessLock, because DbConnect
      // switches one shared data path between 28 and 29.
      System.Threading.Tasks.Task.Run( () =>
      {
        if( !App.WasJalterel28Installed )
        {
          return;
        }
        if(App.HasUserDataFinished)
        {
          return;
        }
        // A half-finished earlier backup is removed so the shared backup starts from an empty
        // folder.
        if(Directory.Exists(MigFile.UserDataFolderPath))
        {
          SysFile.SafeDeleteDirectory(MigFile.UserDataFolderPath, true);
        }
        List<UserRecord> users = new List<UserRecord>();
        Dictionary<string, int> userRecs;
        lock(MigLock.DbAccessLock)
        { 
          DbConnect.SetDataPathTo28();
          xm8State28.CoreTables.User.GetRecs( out List<UserRecord> xmuser );
          // Built-in SUPER and DEFAULT accounts get no per-user copies.
          users = xmuser.Where( item => item.Code != "SUPER" && item.Code != "DEFAULT" ).ToList();
        }
        // checked throws OverflowException if an Xid exceeds int range instead of wrapping;
        // duplicate user codes throw too.
        userRecs = users.ToDictionary(user => user.Code, user => checked((int)user.Xid));

        // The shared backup must exist first, because each per-user pass below compares against
        // it.
        MigrateUserData("", String.Empty);
#if false // Copies into another version of the 29 store (tables' GetDataItems/AddOrUpdate by key, DocData(xid), TypeColumn, XfrBackupEngine.GetProfiles), which no part holds.
        MigrateUserPriceLists( xm8State28.Xm8Tables.PriceList, xm8State29.Xm8Tables.PriceList );
        var backupEngine28 = Build28XfrBackupEngine( MigFile.UserDataFolderPath );
        var profiles = backupEngine28.GetProfiles();
        MigrateUserPreferences( xm8State28, xm8State29, profiles, userRecs );
        MigrateCompanyHeaders(xm8State28, xm8State29, users);
        MigrateClaimReps(xm8State28, xm8State29, users);
        MigrateCompanies(xm8State28, xm8State29, users);
        MigrateStatements(xm8State28, xm8State29, users);
#endif

        foreach( var user in users )
        {
          // Only the part of XidLogin before '@' tags moved file names, e.g. "jsmith@host" gives
          // "jsmith".
          var index = user.XidLogin.IndexOf('@');
          var xidLoginUser = index != -1 ? user.XidLogin.Substring( 0, index ) : user.XidLogin;
          MigrateUserData( user.Code, xidLoginUser ); // move non-shared documents to user directories
        }
        // The finished marker is written only when every step above returned, so a failed run
        // starts over next time.
        File.WriteAllText( MigFile.UserDataBackupFinishedPath, "" );
        migrationComplete.RunAction();
      } ).ContinueWith( task =>
      {
        Log.WriteLog( LogLevel.Error, task.Exception?.GetBaseException().Message );
        migrationComplete.RunAction();
      }, System.Threading.Tasks.TaskContinuationOptions.OnlyOnFaulted );

    }

#if false // Copies into another version of the 29 store (tables' GetDataItems/AddOrUpdate by key, DocData(xid), TypeColumn, XfrBackupEngine.GetProfiles), which no part holds.
    /// <summary>
    /// A 28 statement is copied when no 29 statement has the same Name and Xid; one with Xid 0 is
    /// copied once per user with that user's Xid, e.g. 3 users give 3 rows.
    /// </summary>
    private static void MigrateStatements(IXm8State xm8State28, IXm8State xm8State29, List<UserRecord> users)
    {
      var filter = new ModelOpeningStatementFilter();
      var statements28 = ReadFrom28( () => xm8State28.Xm8Tables.ModelOpeningStatement.GetDataItems(filter) );
      var statements29 = ReadFrom29( () => xm8State29.Xm8Tables.ModelOpeningStatement.GetDataItems(filter) );
      var addStatements = new List<ModelOpeningStatementData>();
      foreach( var statement28 in statements28 )
      {
        var found = false;
        foreach( var statement29 in statements29 )
        {
          if( statement28.Name == statement29.Name && statement28.Xid == statement29.Xid )
          {
            found = true;
            break;
          }
        }
        if( !found )
        {
          if( statement28.Xid == 0 )
          {
            foreach( var user in users )
            {
              var addStatement = new ModelOpeningStatementData( statement28 );
              addStatement.Xid = user.Xid;
              addStatements.Add( addStatement );
            }
          }
          else
          {
            addStatements.Add( statement28 );
          }
        }
      }

      // Rows are added after the comparison loop, so additions never affect matching in this run.
      foreach( var statement in addStatements )
      {
        WriteTo29( () => xm8State29.Xm8Tables.ModelOpeningStatement.Add( statement ) );
      }
    }

    /// <summary>
    /// Same copy rule as opening statements, matched on Code, Type and Xid.
    /// </summary>
    private static void MigrateCompanies(IXm8State xm8State28, IXm8State xm8State29, List<UserRecord> users)
    {
      var filter = new CompanyFilter();
      var data28 = ReadFrom28( () => xm8State28.Xm8Tables.Company.GetDataItems( filter ) );
      var data29 = ReadFrom29( () => xm8State29.Xm8Tables.Company.GetDataItems( filter ) );
      var addData = new List<CompanyDocData>();
      foreach( var item28 in data28 )
      {
        var found = false;
        foreach( var item29 in data29 )
        {
          if( item29.Code == item28.Code && item29.Type == item28.Type && item28.Xid == item29.Xid )
          {
            found = true;
            break;
          }
        }
        if( !found )
        {
          if( item28.Xid == 0 )
          {
            foreach( var user in users )
            {
              var addItem = new CompanyDocData(item28);
              addItem.Xid = user.Xid;
              addData.Add( addItem );
            }
          }
          else
          {
            addData.Add( item28 );
          }
        }
      }

      foreach( var item in addData )
      {
        WriteTo29( () => xm8State29.Xm8Tables.Company.Add( item ) );
      }
    }

    /// <summary>
    /// Same copy rule, matched on Code, Type and Xid.
    /// </summary>
    private static void MigrateClaimReps(IXm8State xm8State28, IXm8State xm8State29, List<UserRecord> users)
    {
      var filter = new ContactFilter();
      var data28 = ReadFrom28( () => xm8State28.Xm8Tables.Contact.GetDataItems( filter ) );
      var data29 = ReadFrom29( () => xm8State29.Xm8Tables.Contact.GetDataItems( filter ) );
      var addData = new List<ContactDocData>();
      foreach( var item28 in data28 )
      {
        var found = false;
        foreach( var item29 in data29 )
        {
          if( item29.Code == item28.Code && item29.Type == item28.Type && item28.Xid == item29.Xid )
          {
            found = true;
            break;
          }
        }
        if( !found )
        {
          if( item28.Xid == 0 )
          {
            foreach( var user in users )
            {
              var addItem = new ContactDocData( item28 );
              addItem.Xid = user.Xid;
              addData.Add( addItem );
            }
          }
          else
          {
            addData.Add( item28 );
          }
        }
      }
      foreach( var item in addData )
      {
        WriteTo29( () => xm8State29.Xm8Tables.Contact.Add( item ) );
      }
    }

    /// <summary>
    /// Same copy rule, matched on Code and Xid only.
    /// </summary>
    private static void MigrateCompanyHeaders(IXm8State xm8State28, IXm8State xm8State29, List<UserRecord> users)
    {
      var filter = new CompanyHeaderFilter();
      var headerData28 = ReadFrom28( () => xm8State28.Xm8Tables.CompanyHeader.GetDataItems( filter ) );
      var headerData29 = ReadFrom29( () => xm8State29.Xm8Tables.CompanyHeader.GetDataItems( filter ) );
      var addHeaders = new List<CompanyHeaderDocData>();
      foreach( var header28 in headerData28 )
      {  
        var found = false;
        foreach( var header29 in headerData29 )
        {
          if( header29.Code == header28.Code && header28.Xid == header29.Xid )
          {
            found = true;
            break;
          }
        }
        if( !found )
        {
          if( header28.Xid == 0 )
          {
            foreach( var user in users )
            {
              var addHeader = new CompanyHeaderDocData( header28 );
              addHeader.Xid = user.Xid;
              addHeaders.Add( addHeader );
            }
          }
          else
          {
            addHeaders.Add( header28 );
          }
        }
      }

      foreach( var header in addHeaders )
      {
        WriteTo29( () => xm8State29.Xm8Tables.CompanyHeader.Add( header ) );
      }
    }
#endif

    private static T ReadFrom28<T>(Func<T> read)
    {
      lock(MigLock.DbAccessLock)
      {
        DbConnect.SetDataPathTo28();
        return read();
      }
    }

    private static T ReadFrom29<T>(Func<T> read)
    {
      lock(MigLock.DbAccessLock)
      {
        DbConnect.SetDataPathTo29();
        return read();
      }
    }

    private static void WriteTo29(Action write)
    {
      lock(MigLock.DbAccessLock)
      {
        DbConnect.SetDataPathTo29();
        write();
      }
    }

    private static XfrBackupEngine Build28XfrBackupEngine(string backupPath)
    {
      // Each table access runs under the database lock with the path set to 28; errors are logged
      // and the backup goes on.
      // 078's engine takes no table-access wrapper (another version ran each table access through one, under the
      // database lock on the 28 path, logging errors); MigrateUserData runs the whole backup that way instead.
      return new XfrBackupEngine(backupPath, null, MainModel.Instance.Xm8State28, null, null, true);
    }


    /// <summary>
    /// An empty userCode backs up shared data into the root folder; a user code backs up into a
    /// subfolder and then sorts its files against the shared copy.
    /// </summary>
    private static void MigrateUserData(string userCode, string xidLoginUser)
    {
      var userDataPath = MigFile.UserDataFolderPath;
      if( !String.IsNullOrEmpty( userCode ) )
      {
        MainModel.Instance.Xm8State28.SetUserAndProfile(userCode, "", out String message );
        userDataPath = Path.Combine(MigFile.UserDataFolderPath, userCode);
      }

      var backupEngine28 = Build28XfrBackupEngine(userDataPath);
      lock(MigLock.DbAccessLock)
      {
        try
        {
          DbConnect.SetDataPathTo28();
          backupEngine28.DoBackupSend( null );
        }
        catch(Exception e)
        {
          Log.WriteLog( LogLevel.Error, e.Message );
        }
      }

      if( !String.IsNullOrEmpty( userCode ) ) // move documents from backup to user directory
      {
        ComparePersonalAndSharedUserData( MigFile.UserDataFolderPath, userDataPath, xidLoginUser );
      }
    }

    /// <summary>
    /// A personal file with a same-name shared copy is deleted; otherwise it is moved into the
    /// shared folder tagged with the login, e.g. "a.xml" becomes "a{jsmith}.xml".
    /// </summary>
    private static void ComparePersonalAndSharedUserData(string sharedDataPath, string personalDataPath, string xidLoginUser)
    {
      try
      {
        var subDirectories = Directory.GetDirectories(personalDataPath);
        if( subDirectories != null )
        {
          foreach( var subDammit in subDirectories )
          { // recursive for subdirectories
            var di = new DirectoryInfo(subDammit);
            var diName = di.Name ?? String.Empty;
            ComparePersonalAndSharedUserData(Path.Combine(sharedDataPath, diName), subDammit, xidLoginUser);
          }
        }
        foreach( var file in Directory.GetFiles( personalDataPath ) )
        {
          if(File.Exists(Path.Combine(sharedDataPath, Path.GetFileName(file))))
          {
            SysFile.SafeDeleteFile( file );
          }
          else
          {
            var filename = Path.GetFileName( file );
            var splitIndex = filename.IndexOf( '.' );
            // Files with no '.' in the name stay where they are, which keeps their folder from
            // being deleted below.
            if(splitIndex != -1)
            {
              var newFilename = $"{filename.Substring(0,splitIndex)}{{{xidLoginUser}}}{filename.Substring(splitIndex)}";
              SysFile.SafeMoveFile(file, Path.Combine(sharedDataPath, newFilename));
            }
          }
        }
        // The personal folder is removed only once it holds no files or subfolders.
        if( Directory.GetFiles(personalDataPath)?.Length == 0 )
        {
          if( Directory.GetDirectories( personalDataPath )?.Length == 0 )
          {
            SysFile.SafeDeleteDirectory( personalDataPath, true );
          }
        }
      }
      catch(Exception e)
      {
        Log.WriteLog( LogLevel.Error, e.Message );
      }
    }


#if false // Copies into another version of the 29 store (tables' GetDataItems/AddOrUpdate by key, DocData(xid), TypeColumn, XfrBackupEngine.GetProfiles), which no part holds.
    private static void MigrateUserPreferences(IXm8State xm8State28, IXm8State xm8State29, SysSortedList<string, string> profiles, Dictionary<string, int> userRecs)
    {
      MigrateProfilelessUserPreferences( xm8State28, xm8State29, userRecs );
      foreach( var profileRow in profiles )
      {
        MigrateUserPreferences( xm8State28, xm8State29, profileRow.Key, userRecs );
      }
    }

    /// <summary>
    /// 28 values are read and 29 written under separate lock holds, with the data path switched in
    /// between; any failure skips this profile silently.
    /// </summary>
    private static void MigrateUserPreferences(IXm8State xm8State28, IXm8State xm8State29, string profileCode, Dictionary<string, int> userRecs)
    {
      try
      {
        ProfileUserPreferences profileUserPreferences;
        lock(MigLock.DbAccessLock)
        {
          DbConnect.SetDataPathTo28();
          profileUserPreferences = new ProfileUserPreferences( xm8State28, xm8State29, profileCode );
          profileUserPreferences.Set28Values();
        }
        lock(MigLock.DbAccessLock)
        {
          DbConnect.SetDataPathTo29();
          profileUserPreferences.SetIn29(App.InstanceId, userRecs );
        }
      }
      catch
      {
        // ignored
      }
    }

    /// <summary>
    /// Failures are swallowed so price lists never stop the remaining steps.
    /// </summary>
    private static void MigrateUserPriceLists( IPriceList priceLists28, IPriceList priceLists29)
    {
      try
      {
        PriceListUserData priceListUserData;
        lock(MigLock.DbAccessLock)
        {
          DbConnect.SetDataPathTo28();
          priceListUserData = new PriceListUserData( priceLists28, priceLists29);
          priceListUserData.Set28Values();
        }
        lock(MigLock.DbAccessLock)
        {
          DbConnect.SetDataPathTo29();
          priceListUserData.SetIn29();
        }
      }
      catch
      {
        // ignored
      }
    }

    /// <summary>
    /// Runs before the per-profile passes; failures are ignored.
    /// </summary>
    private static void MigrateProfilelessUserPreferences( IXm8State xm8State28, IXm8State xm8State29, Dictionary<string, int> userRecs )
    {
      try
      {
        ProfilelessUserPreferences profilelessUserPreferences;
        lock(MigLock.DbAccessLock)
        {
          DbConnect.SetDataPathTo28();
          profilelessUserPreferences = ProfilelessUserPreferences.GetFrom28((GlobalData)xm8State28.CoreTables.GlobalData, (UserData)xm8State28.CoreTables.UserData, (InstanceData)xm8State28.CoreTables.InstanceData);
        }
        lock(MigLock.DbAccessLock)
        {
          DbConnect.SetDataPathTo29();
          ProfilelessUserPreferences.SetIn29( App.InstanceId, profilelessUserPreferences, xm8State29.CoreTables.GlobalData, xm8State29.CoreTables.UserData, xm8State29.CoreTables.InstanceData, userRecs);
        }
      }
      catch
      {
        // ignored
      }
    }
#endif
  }
}
