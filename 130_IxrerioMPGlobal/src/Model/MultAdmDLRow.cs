/*
 * One row of the multi-claim download list, holding the claim number, project type and download
 * status as strings. Each setter raises a change notice named by its column constant, and only
 * when the value differs. GetColVal answers those same constants.
 */
using System;
using Core.Data;
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.Global.Model {
public class MultAdmDLRow : SmartListRow {
    public const string CLAIM_NUM_COL   = "ClaimNum";
    public const string PROJECT_TYPE_COL   = "ProjectType";
    public const string DL_STATUS_COL = "DownloadStatus";

    [NotNull] private string _claimNum; 
    [NotNull] private string _projectType;
    [NotNull] private string _dlStatus;

    public MultAdmDLRow([NotNull]string claimNumber, [NotNull]string projectType,[NotNull]string dlStatus) {
        _claimNum = claimNumber;
        _projectType = projectType;
        _dlStatus = dlStatus;
    }

    [NotNull] public string ClaimNum {
        get { return _claimNum; }
        set {
            // Strings compare by value here, so assigning an equal string raises no notice.
            if(value != _claimNum) {
                _claimNum = value;
                OnChange(CLAIM_NUM_COL);
            }
        }
    }

    [NotNull] public string ProjectType {
        get { return _projectType; }
        set {
            if(value != _projectType) {
                _projectType = value;
                OnChange(PROJECT_TYPE_COL);
            }
        }
    }

    [NotNull] public string DownloadStatus {
        get { return _dlStatus; }
        set {
            if(value != _dlStatus) {
                _dlStatus = value;
                OnChange( DL_STATUS_COL);
            }
        }
    }


    /// <summary>
    /// Reads the fields directly rather than going through the properties. An unknown name throws
    /// an ArgumentException naming columnName.
    /// </summary>
    public override object GetColVal(string columnName) {
        switch(columnName) {
            case CLAIM_NUM_COL: return _claimNum;
            case PROJECT_TYPE_COL: return _projectType;
            case DL_STATUS_COL: return _dlStatus;

            // This should NEVER happen since i have created all of the columns above
            // and read only access is only used in the smartlist
            default: 
                throw new ArgumentException(string.Format("Invalid column name: {0}", columnName), "columnName");
        }
    } // GetColVal

    /// <summary>
    /// The claim number is the only key column, which matches its use as the dictionary key in the
    /// list model.
    /// </summary>
    public override string[] ColumnKeys {get { return _keyColumns; }}

    private static readonly string[] _keyColumns = new []{CLAIM_NUM_COL, };
} // MultAdmDLRow
} // ns
