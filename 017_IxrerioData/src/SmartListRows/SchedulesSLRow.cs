using System;
using System.Linq;
using System.Runtime.Serialization;
using Core.Data;
using Core.Sys;

namespace Ixrerio.Data.SmartListRows
{
  /// <summary>
  /// This code for SchedulesSLRow must not be modified.  It is generated from the xml tag of the same name within
  /// the .xml.  When you change the xml, this file will be replaced by the updated 
  /// auto-generated code.
  /// </summary>
  [DataContract]
  public class SchedulesSLRow : SmartListRow
  {
    #region constructor
    
    /// <summary>
    /// Constructor for single values
    /// </summary>
    public SchedulesSLRow([NotNull] string code, [NotNull] string project, [NotNull] string start, [NotNull] string finish)
    {
      // PercentComplete and CriticalPath are not set by the constructor, so they stay null until
      // assigned even though they are marked NotNull.
      _code = code;
      _project = project;
      _start = start;
      _finish = finish;
    }
    #endregion
    
    #region static members
    
    /// <summary/>
    public const string COL_CODE = "Code";
    
    /// <summary/>
    public const string COL_PROJECT = "Project";
    
    /// <summary/>
    public const string COL_START = "Start";
    
    /// <summary/>
    public const string COL_FINISH = "Finish";
    
    /// <summary/>
    public const string COL_PERCENT_COMPLETE = "PercentComplete";
    
    /// <summary/>
    public const string COL_CRITICAL_PATH = "CriticalPath";
    #endregion
    
    #region variables
    
    /// <summary/>
    [NotNull] 
    private string _code;
    
    /// <summary/>
    [NotNull] 
    private string _project;
    
    /// <summary/>
    [NotNull] 
    private string _start;
    
    /// <summary/>
    [NotNull] 
    private string _finish;
    
    /// <summary/>
    [NotNull] 
    private string _percentComplete;
    
    /// <summary/>
    [NotNull] 
    private string _criticalPath;
    #endregion
    
    #region properties
    
    /// <summary/>
    [DataMember]
		[NotNull]
    public string Code
    {
      get { return _code; }
      set
      {
        if (value != _code)
        {
          _code = value;
          OnChange(COL_CODE);
        }
      }
    }
    
    /// <summary/>
    [DataMember]
    [NotNull]
    public string Project
    {
      get { return _project; }
      set
      {
        if (value != _project)
        {
          _project = value;
          OnChange(COL_PROJECT);
        }
      }
    }
    
    /// <summary/>
    [DataMember]
    [NotNull]
    public string Start
    {
      get { return _start; }
      set
      {
        if (value != _start)
        {
          _start = value;
          OnChange(COL_START);
        }
      }
    }
    
    /// <summary/>
    [DataMember]
    [NotNull]
    public string Finish
    {
      get { return _finish; }
      set
      {
        if (value != _finish)
        {
          _finish = value;
          OnChange(COL_FINISH);
        }
      }
    }
    
    /// <summary/>
    [DataMember]
    [NotNull]
    public string PercentComplete
    {
      get { return _percentComplete; }
      set
      {
        // A first assignment over the null starting value always counts as a change.
        if (value != _percentComplete)
        {
          _percentComplete = value;
          OnChange(COL_PERCENT_COMPLETE);
        }
      }
    }
    
    /// <summary/>
    [DataMember]
    [NotNull]
    public string CriticalPath
    {
      get { return _criticalPath; }
      set
      {
        if (value != _criticalPath)
        {
          _criticalPath = value;
          OnChange(COL_CRITICAL_PATH);
        }
      }
    }
    #endregion

    #region column reflection

    /// <summary>
    /// Gets the value of a single column.
    /// </summary>
    /// <param name="columnName">Name of the column.</param>
    /// <returns>Value of the column</returns>
    /// <exception cref="System.ArgumentException">Invalid column name: "+columnName;</exception>
    public override object GetColVal(string columnName)
    {
      // Start, Finish and PercentComplete come back as stored strings, so sorting on these columns
      // is by text; "10" sorts before "9".
      switch (columnName)
      {
        case COL_CODE:
          return Code;
        case COL_PROJECT:
          return Project;
        case COL_START:
          return Start;
        case COL_FINISH:
          return Finish;
        case COL_PERCENT_COMPLETE:
          return PercentComplete;
        case COL_CRITICAL_PATH:
          return CriticalPath;
      }
      throw new ArgumentException("Invalid column name: " + columnName, "columnName");
    }

    /// <summary>
    /// Code alone keys the row; a schedule's project does not take part in row identity.
    /// </summary>
    private static readonly string[] _keyColumns = new string[] { "Code" };

    /// <summary>
    /// Returns an array of column names that make up this row's key.
    /// </summary>
    public override string[] ColumnKeys
    {
      get { return _keyColumns; }
    }

    #endregion // column reflection
  }
}
