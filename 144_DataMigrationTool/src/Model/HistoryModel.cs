/*
 * Keeps a pipe-separated history file of migrated rows and mirrors it in the shared Rows
 * collection. The static constructor makes sure the file exists with its key header, then loads
 * every parsed row once. Reading skips ':' header lines, and if any other line fails to parse, the
 * file is rewritten with a fresh header and only the good rows. RowUploaded appends one line to
 * the file, then adds the row to Rows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Core.Sys;
using Core.Sys.Windows;
using DataMigrationTool.Data;
using Ixrerio.MP.ControlCenter.Data;

namespace DataMigrationTool.Model
{
  public class HistoryModel : BaseMigrationModel
  {
    private const char Separator = '|';
    private const string RenameSeparator = " ==>> ";
    private const string IgnoreLine = ":";
    
    /// <summary>
    /// Filled once by the static constructor; RowUploaded then appends to it, on the UI dispatcher
    /// when one exists.
    /// </summary>
    public static BatchObservableCollection<MigrationRow> Rows { get; }

    static HistoryModel()
    {
      if( !File.Exists( MigFile.HistoryFilePath ) )
      {
        // The file must exist before GetRowsFromFile reads it; Close releases the handle that
        // File.Create leaves open.
        File.Create( MigFile.HistoryFilePath ).Close();
        AddKeyToLog();
      }
      Rows = new BatchObservableCollection<MigrationRow>();
      Rows.AddRange(GetRowsFromFile());
    }

    private static IEnumerable<MigrationRow> GetRowsFromFile()
    {
      var lines = File.ReadAllLines( MigFile.HistoryFilePath );
      var nullFileLine = false;
      var rows = new List<MigrationRow>();
      // Header lines start with ':' and are skipped; any other line that does not split into five
      // fields, or whose destination is not a number, comes back null.
      foreach( var row in lines.Where( line => !line.StartsWith( IgnoreLine ) ).Select( StringToMigrationRow ) )
      {
        if( row != null )
        {
          rows.Add( row );
        }
        else
        {
          nullFileLine = true;
        }
      }

      // The header lines were dropped while reading, so AddKeyToLog writes them again before the
      // good rows. This way the bad lines are gone and the key is kept.
      if( nullFileLine )
      {
        File.Delete( MigFile.HistoryFilePath );
        AddKeyToLog();
        File.AppendAllLines( MigFile.HistoryFilePath, rows.Select( MigrationRowToString ) );
      }

      return rows;
    }

    private static String MigrationRowToString( MigrationRow row )
    {
      // A renamed row keeps both parts in the name field, e.g. "Alpha ==>> B7", which
      // StringToMigrationRow splits back apart.
      var name = row.RenamedProjectCode.IsNullOrEmpty() ? row.Name : $"{row.Name}{RenameSeparator}{row.RenamedProjectCode}";
      // An empty claim is written as a space so the field stays present. The trailing newline
      // makes each AppendAllText in RowUploaded add exactly one line.
      return $"{row.Guid}{Separator}{name}{Separator}{ ( row.ClaimNumber.IsNullOrEmpty() ? " " : row.ClaimNumber )}{Separator}{row.ProfileDisplay}{Separator}{row.Destination}{Environment.NewLine}";
    }

    public static void RowUploaded( MigrationRow row )
    {
      // The file is written before Rows changes, so a queued UI update never shows a row that was
      // not saved.
      File.AppendAllText( MigFile.HistoryFilePath, MigrationRowToString( row ) );
      var currentDispatcher = System.Windows.Application.Current?.Dispatcher;
      if( currentDispatcher != null)
      {
        // Rows is bound to the UI, so it is changed through the dispatcher; with no application
        // running, it is updated directly.
        currentDispatcher?.BeginInvoke( new Action( () =>
        {
          Rows.Add( row );
          RefreshUi.RunAction();
        } ) );
      }
      else
      {
        Rows.Add( row );
      }
    }

    private static MigrationRow StringToMigrationRow(string str)
    {
      var split = str.Split(Separator);
      if( split.Length != 5 )
      {
        return null;
      }
      var guid = split[2].IsNullOrEmpty() ? "": split[2];
      var name = split[1];
      string renamedProjectCode = null;
      var nameSplit = name.Split(new[] {RenameSeparator}, StringSplitOptions.RemoveEmptyEntries);
      // Only an exact two-part split counts, so a name with the rename marker twice stays whole.
      if( nameSplit.Length == 2 )
      {
        name = nameSplit[0];
        renamedProjectCode = nameSplit[1];
      }
      // A non-numeric destination field makes the row malformed, so it comes back null.
      int destination;
      if( !int.TryParse( split[4], out destination ) )
      {
        return null;
      }
      var row = new MigrationRow(split[0], name, string.Empty, guid, String.Empty, split[3],""){RenamedProjectCode=renamedProjectCode, Destination = destination};
      return row;
    }

    private static void AddKeyToLog()
    {
      var lines = new List<String>
      {
        $"{IgnoreLine}Destination Key",
        GetKeyLine(MigrationDestination.Migration, "Migrated to Jalterel"),
        GetKeyLine(MigrationDestination.Upload, "Uploaded to the Cloud"),
        GetKeyLine( MigrationDestination.ArchiveProfile, "Archived due to Profile not existing on Instance" ),
        GetKeyLine( MigrationDestination.ArchiveUser, "Archived by User" ),
        GetKeyLine(MigrationDestination.ArchiveError, "Archived due to Upload Error Jalterel"),
        GetKeyLine( MigrationDestination.ArchiveUninstall, "Archived due to Uninstall of Jalterel" ),
        GetKeyLine(MigrationDestination.EstimateNotFound, "Estimate could not be loaded"),
        SpacerLine(),
        $"{IgnoreLine}Guid{Separator}Project Name{Separator}Claim Number{Separator}Profile{Separator}Destination",
        SpacerLine()
      };
      
      File.AppendAllLines( MigFile.HistoryFilePath, lines );
    }

    private static String GetKeyLine(MigrationDestination dest, string key)
    {
      // Writes ":", the numeric enum value, " => ", then the text.
      return $"{IgnoreLine}{(int) dest} => {key}";
    }

    private static String SpacerLine()
    {
      return $"{IgnoreLine}========================================================";
    }
  }
}
