/*
 * Holds one recycle bin entry for the smart list: the date, project name and profile name shown to
 * the user, and the file path and profile code used to restore or delete it. Values are read by
 * column name through GetColVal, whose names are the same constants as in the key column list.
 */
using System;
using Core.Busi;
using Core.Data;
using Core.Sys;
using Core.MP.Model.UI;
using Ixrerio.Interface.ITables;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.MP.Global;
using Ixrerio.MP.Low;
using Ixrerio.Busi;

namespace Ixrerio.MP.Proj.Model {
   public class RecycleBinSLRow : SmartListRow {
      internal const string DATE_COL = "Date";
      internal const string PROJECT_COL = "Project";
      internal const string PROFILE_COL = "Profile";
      internal const string FILENAME_COL = "FileName";
      internal const string PROFILECODE_COL = "ProfileCode";
      /// <summary>
      /// This order defines the positions in a row's key: project is 1, file name 3 and profile
      /// code 4, which are the positions the model reads on restore.
      /// </summary>
      private static readonly String[] _keyColumns = new[] { DATE_COL, PROJECT_COL, PROFILE_COL, FILENAME_COL, PROFILECODE_COL };

      XWDateTime _date;
      string _project;
      string _profile;
      string _filename;
      string _profileCode;

      public RecycleBinSLRow( XWDateTime date, string project, string profile, string filename, string profilecode ) {
         _date = date;
         _project = project;
         _profile = profile;
         _filename = filename;
         _profileCode = profilecode;
      }

      /// <summary>
      /// Builds a row with the minimum date and empty strings for every text field.
      /// </summary>
      public static RecycleBinSLRow CreateEmptyInstance() {
         return new RecycleBinSLRow( XWDateTime.MinValue, "", "", "", "" );
      }

      public XWDateTime Date {
         get {
            return _date;
         }
         set {
            // Setting the current value again raises no change notification; only a different
            // value calls OnChange, with the column name.
            if ( value != _date ) {
               this._date = value;
               OnChange( DATE_COL );
            }
         }
      }

      public string Project {
         get {
            return _project;
         }
         set {
            if ( value != _project ) {
               this._project = value;
               OnChange( PROJECT_COL );
            }
         }
      }

      public string Profile {
         get {
            return _profile;
         }
         set {
            if ( value != _profile ) {
               this._profile = value;
               OnChange( PROFILE_COL );
            }
         }
      }

      public string FileName {
         get {
            return _filename;
         }
         set {
            if ( value != _filename ) {
               this._filename = value;
               OnChange( FILENAME_COL );
            }
         }
      }

      public string ProfileCode {
         get {
            return _profileCode;
         }
         set {
            if ( value != _profileCode ) {
               this._profileCode = value;
               OnChange( PROFILECODE_COL );
            }
         }
      }

      /// <summary>
      /// Maps each column-name constant to its field and throws ArgumentException for any other
      /// name, including names that differ only in case.
      /// </summary>
      public override object GetColVal( string columnName ) {
         switch ( columnName ) {
            case DATE_COL:
               return _date;
            case PROJECT_COL:
               return _project;
            case PROFILE_COL:
               return _profile;
            case FILENAME_COL:
               return _filename;
            case PROFILECODE_COL:
               return _profileCode;
            default:
               throw new ArgumentException( String.Format( "Invalid column name: {0}", columnName ), "columnName" );
         }
      }

      /// <summary>
      /// Returns the same static array to every row, so a change to one element affects all rows.
      /// </summary>
      public override string[] ColumnKeys {
         get {
            return _keyColumns;
         }
      }

      public static string[] KeyColumns;
   }
}
