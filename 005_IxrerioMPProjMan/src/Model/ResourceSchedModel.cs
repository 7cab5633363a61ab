/*
 * Shows one schedulable resource's schedule tasks as a sortable, filterable list. The
 * ResourceSchedModel constructor sets up panels and buttons, defines six string columns, keeps the
 * tasks that pass a finish-date cutoff and wraps each one in a ResourceSchedRow. It then sets the
 * print title from the resource's tag, refreshes the list and selects the first row.
 * ResourceSchedRow holds its values as preformatted strings and returns them by column name
 * through GetColVal. GetColVal uses the same name constants as the column definitions, so the two
 * must stay in step.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Core.Data;
using Core.MP.Model;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Busi.ProjMan;
using Ixrerio.Data;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.ProjMan.Model
{
  /// <summary>
  ///  This class is a SmartListModel
  /// </summary>
  public class ResourceSchedModel : SmartListModel
  {
    /// <summary>
    ///  Constructor
    /// </summary>
    /// <param name="schedResDoc">The ResourcesDoc for which the data is to be shown</param>
    /// <param name="schedDaysDoc"> The number of days prior to the current date, whose schedules are to be shown </param>
    public ResourceSchedModel([NotNull] SchedulableResourceDoc schedResDoc, [NotNull] SchedulableDaysDoc schedDaysDoc)
    {
      //Set the buttons and options
      SetButtonsAndOptions();
      
      //Populate the column list
      ColumnsList.AddRange(CreateColumnList());
      
      //Populate the rows
      var rowList = new List<SmartListRow>();
      
      // Rows are built only when a resource document is given; otherwise the list starts empty.
      if (schedResDoc != null)
      {
        // The cutoff is now minus NumPriorDays whole days. For example, with NumPriorDays 7 and
        // now on the 10th at noon, the cutoff is the 3rd at noon.
        var ts = new TimeSpan(schedDaysDoc.NumPriorDays, 0, 0, 0);
        var xmlDate = new XWDateTime(DateTime.Now, SaveFormat.DateTime);
        var currentDate = xmlDate.Subtract(ts);
        
        foreach (ScheduleTask schedTask in schedResDoc.ScheduleTasks)
        {
          // A NumPriorDays of 0 turns the filter off, so every task is shown. Otherwise a task is
          // kept only if its FinishDate is on or after the cutoff, which drops tasks that finished
          // earlier.
          if (schedDaysDoc.NumPriorDays == 0 || schedTask.FinishDate >= currentDate)
          {
            // Each value becomes display text here: dates as short date strings, and delay and
            // work hours through ScheduleMisc. A null schedule or task name becomes an empty
            // string, which keeps the row's NotNull fields filled.
            rowList.Add(new ResourceSchedRow(schedTask.ScheduleName ?? String.Empty, schedTask.Name ?? String.Empty,schedTask.StartDate.ToShortDateString() ?? String.Empty,
              ScheduleMisc.TimeSpanToString(schedTask.Delay) ?? String.Empty, schedTask.FinishDate.ToShortDateString() ?? String.Empty,ScheduleMisc.WorkHoursDoubleToString(schedTask.WorkHours) ?? String.Empty));
          }
        }
      }

      //title
      string resName = String.Empty;
      // The resource name for the title comes from the tag value's text and stays empty when the
      // tag holds no value.
      if (schedResDoc.TagInfo.Tag.GetValue() != null)
      {
        resName = schedResDoc.TagInfo.Tag.GetValue() == null ? String.Empty : schedResDoc.TagInfo.Tag.GetValue().ToString();
      }

      // resName fills the title format's placeholder, formatted with the invariant culture.
      SmartListPrintTitle = String.Format(CultureInfo.InvariantCulture, RC.GetStr("RESOURCE_LIST_PRINT_TITLE"), resName);
      // The rows are handed to the list before CurrentItem is set. CurrentItem becomes the first
      // row, or null when no task passed the filter.
      RefreshList(rowList);
      CurrentItem = rowList.FirstOrDefault();
    }

    /// <summary>
    ///   Create the column list
    /// </summary>
    /// <returns>the list of columns</returns>
    [NotNull]
    private static List<SmartListColumn> CreateColumnList()
    {
      // Every column is string typed, because the rows hold preformatted text; sorting therefore
      // compares text, not dates or numbers. The first argument of each column must match a
      // constant that GetColVal handles.
      var colList = new List<SmartListColumn>
      {
          new SmartListColumn(ResourceSchedRow.COL_SCHEDULE, RS.GLOBAL_SCHEDULE, typeof(string), isSortable: true, isGroupable: false,
                            isFilterable: true, isResizable: true, isVisible: true, isReadOnly: false),
        new SmartListColumn(ResourceSchedRow.COL_NAME, RS.TASK_NAME, typeof(string), isSortable: true, isGroupable: false,
                            isFilterable: true, isResizable: true, isVisible: true, isReadOnly: false),
        new SmartListColumn(ResourceSchedRow.COL_START, RS.GLOBAL_START, typeof(string), isSortable: true, isGroupable: false,
                            isFilterable: true, isResizable: true, isVisible: true, isReadOnly: false),
        new SmartListColumn(ResourceSchedRow.COL_DELAY, RS.GLOBAL_DELAY, typeof(string), isSortable: true, isGroupable: false,
                            isFilterable: true, isResizable: true, isVisible: true, isReadOnly: false),
        new SmartListColumn(ResourceSchedRow.COL_FINISH, RS.GLOBAL_FINISH, typeof(string), isSortable: true, isGroupable: false,
                            isFilterable: true, isResizable: true, isVisible: true, isReadOnly: false),
        new SmartListColumn(ResourceSchedRow.COL_WORK_HOURS, RS.WORK_HOURS, typeof(string), isSortable: true, isGroupable: false,
                            isFilterable: true, isResizable: true, isVisible: true, isReadOnly: false)
      };
      return colList;
    }

    /// <summary>
    ///   Set  the buttons and options
    /// </summary>
    private void SetButtonsAndOptions()
    {
      // The group panel is hidden, matching the columns being marked not groupable.
      ShowButtonsPanel = true;
      ShowGroupPanel = false;
      ShowSearchPanel = true;
      ShowRowIndicator = true;
      ShowComboBox = false;

      // This removes the OK, open, add, edit, delete and cancel buttons, so the panel shows none
      // of them.
      RemoveButtons(new List<ButtonController>
      {
        OkButton,
        OpenButton,
        AddButton,
        EditButton,
        DeleteButton,
        CancelButton
      });

      // Duplicate, cut, copy and paste are removed from the row context menu.
      RemoveOptions(new List<ContextMenuController> { DuplicateMni, CutMni, CopyMni, PasteMni });
    }
  }

  public class ResourceSchedRow : SmartListRow
  {
    /// <summary>
    /// These names are shared by the column definitions, the OnChange notifications and GetColVal.
    /// Changing one means changing it in all three places.
    /// </summary>
    internal const string COL_SCHEDULE = "Schedule";
    internal const string COL_NAME = "TaskName";
    internal const string COL_START = "StartDate";
    internal const string COL_DELAY = "Delay";
    internal const string COL_FINISH = "FinishedDate";
    internal const string COL_WORK_HOURS = "WorkHours";

    [NotNull]
    private string _schedule;

    [NotNull]
    private string _taskName;

    [NotNull]
    private string _startDate;

    [NotNull]
    private string _delay;

    [NotNull]
    private string _finishDate;

    [NotNull]
    private string _workHours;

    /// <summary>
    /// Values are stored as given and no OnChange is raised, since the row is not yet in a list.
    /// </summary>
    public ResourceSchedRow([NotNull] string schedule, [NotNull] string taskName, [NotNull] string startDate, [NotNull] string delay, [NotNull] string finishDate, [NotNull] string workHours)
    {
      _schedule = schedule;
      _taskName = taskName;
      _startDate = startDate;
      _delay = delay;
      _finishDate = finishDate;
      _workHours = workHours;
    }

    /// <summary>
    ///  The schedule name
    /// </summary>
    [NotNull]
    public string Schedule
    {
      get => _schedule;
      set
      {
        // OnChange is raised only when the value actually differs, so assigning the same text
        // again does nothing.
        if (value != _schedule)
        {
          _schedule = value;
          OnChange(COL_SCHEDULE);
        }
      }
    }

    /// <summary>
    ///  The TaskName
    /// </summary>
    [NotNull]
    public string TaskName
    {
      get => _taskName;
      set
      {
        if (value != _taskName)
        {
          _taskName = value;
          OnChange(COL_NAME);
        }
      }
    }

    /// <summary>
    ///  The StartDate of the schedule
    /// </summary>
    [NotNull]
    public string StartDate
    {
      get => _startDate;
      set
      {
        if (value != _startDate)
        {
          _startDate = value;
          OnChange(COL_START);
        }
      }
    }

    /// <summary>
    ///  The Delay of the schedule
    /// </summary>
    [NotNull]
    public string Delay
    {
      get => _delay;
      set
      {
        if (value != _delay)
        {
          _delay = value;
          OnChange(COL_DELAY);
        }
      }
    }

    /// <summary>
    ///  The FinishedDate of the schedule
    /// </summary>
    [NotNull]
    public string FinishedDate
    {
      get => _finishDate;
      set
      {
        _finishDate = value;
        OnChange(COL_FINISH);
      }
    }

    /// <summary>
    ///  The WorkHours of the schedule
    /// </summary>
    [NotNull]
    public string WorkHours
    {
      get => _workHours;
      set
      {
        if (value != _workHours)
        {
          _workHours = value;
          OnChange(COL_WORK_HOURS);
        }
      }
    }

    /// <summary>
    /// Returns the backing string for the column name. Any name not among the six constants throws
    /// an ArgumentException that names the parameter.
    /// </summary>
    public override object GetColVal(string columnName)
    {
      switch (columnName)
      {
        case COL_SCHEDULE:
          return _schedule;
        case COL_NAME:
          return _taskName;
        case COL_START:
          return _startDate;
        case COL_DELAY:
          return _delay;
        case COL_FINISH:
          return _finishDate;
        case COL_WORK_HOURS:
          return _workHours;
        default:
          throw new ArgumentException(String.Format("Invalid column name: {0}", columnName), "columnName");
      }
    }

    /// <summary>
    ///  Return the key properties for this row
    /// </summary>
    public override string[] ColumnKeys
    {
      get { return _keyColumns; }
    }

    /// <summary>
    /// Only the schedule column is reported as the row key, so rows from the same schedule have
    /// equal key values.
    /// </summary>
    private static readonly string[] _keyColumns = new string[] {COL_SCHEDULE};
  }
}
