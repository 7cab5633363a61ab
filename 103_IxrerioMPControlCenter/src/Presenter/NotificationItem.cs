using System;
using System.Windows.Input;
using Jalterel.Core.Calculations;
using Core.Data;
using Core.Interface.ITables;
using Core.Interface.IDatabase;
using Core.MP;
using Core.Sys.Windows;
using Core.UI;
using Shared.IoC;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.MP.ControlCenter.Data;
using Ixrerio.MP.ControlCenter.Model;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.Notifications;
using Ixrerio.Data.NetworkingModels;

namespace Ixrerio.MP.ControlCenter.Presenter
{
  /// <summary>
  /// View model for one notification entry in the slide-in or history list, with commands, progress
  /// and the key that identifies it.
  /// </summary>
  public class NotificationItem : NotifyingData
  {
    private static int _nextAutomationId;

    private double _progress;
    private bool _isInProgress;
    private bool _isIndeterminate;
    private NotificationStatus _state;

    /// <summary>
    /// A method used to retrieve the rejection data if the rejection message
    /// has been received from the notification service.  If this is
    /// the case we have to call the service to retrieve the rejection data
    /// as reasons and reviewers may have been added after this notification
    /// item has been created.
    /// </summary>
    public Func<RejectAssignmentResult> GetRejectionData { get; set; }

    /// <summary>
    /// Each read returns a new id, for example "_notification1" and then "_notification2"; checked
    /// makes an int overflow throw instead of wrapping.
    /// </summary>
    private static string NextAutomationId => $"_notification{_nextAutomationId = checked(_nextAutomationId +1)}";

    public string AutomationID { get; set; }

    /// <summary>
    /// Indicates where this item in the history comes from. If local is true
    /// that means this item comes from the local database. If false it is
    /// notification item that is owned by the spike manager.
    /// </summary>
    public bool Local { get; set; }

    /// <summary>
    /// This holds the database key that both identifies this unique
    /// notification in the history table and links the notification
    /// database row to any child tables.
    /// </summary>
    public string ID { get; set; }

    public bool HasMultipleNotificationActions => NotificationActions.Length > 1;

    /// <summary>
    /// Indicates whether the notification's associated processing is in progress.
    /// </summary>
    public bool IsInProgress
    {
      get => _isInProgress;
      set
      {
        if (_isInProgress == value)
          return;

        _isInProgress = value;
        OnChange(nameof(IsInProgress));
      }
    }

    /// <summary>
    /// Indicates whether the notifications progress is to be shown 
    /// using the indeterminate progress control greyed out animation.
    /// </summary>
    public bool IsIndeterminate
    {
      get => _isIndeterminate;
      set
      {
        if (_isIndeterminate == value)
          return;

        _isIndeterminate = value;
        OnChange(nameof(IsIndeterminate));
      }
    }

    /// <summary>
    /// Progress of an action that is taking place in order to execute the notification.
    /// </summary>
    public double Progress
    {
      get => _progress;
      set
      {
        // Progress only moves forward; the one exception is a value equal to zero, which resets
        // it, so going from 0.4 to 0.2 is ignored but going to 0 is applied.
        if (value > _progress || Jalterel.Core.Calculations.SysMath.CompareDoubles(value, 0) == 0)
        {
          _progress = value;
          OnChange(nameof(Progress));
        }
      }
    }

    /// <summary>
    /// Object containing command, text and visibility binding for each action in the notification item. 
    /// </summary>
    public NotificationAction[] NotificationActions { get; private set; }

    public void ClearNotificationActions()
    {
      NotificationActions = new NotificationAction[0];
    }

    /// <summary>
    /// The full path of the icon associated with the type of notification.
    /// </summary>
    public string Icon
    {
      get
      {
        if (RepresentsMultipleNotifications)
          return NotificationData.GetIconForMultipleNotification(NumOfNotificationsToRepresent);
        if (IsFromDataMigrationTool)
          return NotificationData.GetIconForMigrationNotification();
        // A multi-notification icon takes priority over the migration icon, and both take priority
        // over the type icon.
        return NotificationData.GetIconFromNotificationType(Type);
      }
    }

    public bool RepresentsMultipleNotifications => NumOfNotificationsToRepresent > 1;
    public NotificationType Type => MessageDetails.NotificationType;
    public bool IsUpdateItem => Type == NotificationType.ProgramUpdate;

    /// <summary>
    /// Whether a user can dismiss a notification. History notifications do not have a dismiss button, and updates
    /// must be installed before closing.
    /// </summary>
    public bool CanUserDismiss => !IsHistoryItem && !IsUpdateItem;

    public string Title => MessageDetails.Title;
    public string ProjectGuid { get; set; }
    public string Message => MessageDetails.Summary;
    public IMessage MessageDetails { get; set; }

    private DateTime _dateTime;

    public DateTime DateTime
    {
      get => _dateTime;
      set
      {
        // IsToday depends on DateTime, so it is raised as well.
        _dateTime = value;
        OnChange(nameof(DateTime));
        OnChange(nameof(IsToday));
      }
    }

    public bool IsToday => DateTime.Today.Date == DateTime.Date;

    public string Grouping
    {
      get
      {
        if (IsToday)
          return Shared.Res.RS.TODAY;
        // One day before today's date gives yesterday; anything older is grouped by month name and
        // day, for example "March 5".
        if (DateTime.Today.Date.Subtract(TimeSpan.FromDays(1)) == DateTime.Date)
          return Shared.Res.RS.YESTERDAY;
        return $"{DateTime:MMMM} {DateTime.Date.Day}";
      }
    }

    public NotificationStatus State
    {
      get => _state;
      set
      {
        // HasState depends on State, so it is raised with it.
        _state = value;
        OnChange(nameof(State));
        OnChange(nameof(HasState));
      }
    }

    public bool HasState => State != NotificationStatus.Pending;

    public bool IsFromDataMigrationTool => MessageDetails?.From == "Data Migration Tool";

    public bool ShouldShowInHistory
    {
      get
      {
        // Migration tool messages appear in history only when they report completion; every other
        // message does.
        if (IsFromDataMigrationTool)
          return MessageDetails?.Summary == RS.DATA_MIGRATION_IS_COMPLETE;
        return true;
      }
    }

    public bool IsHistoryItem { get; set; }

    public bool IsSlideInItem { get; set; }    

    public Action CloseSlideIn { get; set; }

    public ICommand DismissedCommand { get; set; }
    public ICommand MainCommand { get; set; }
    public ICommand InstallCommand { get; }

    /// <summary>
    /// Uses the default dismiss and main actions, no extra actions, a Pending state, and is not a
    /// history item.
    /// </summary>
    public NotificationItem(bool local, string id, IMessage imessage, DateTime dateTime) : this(local, id, imessage, dateTime, DefaultDismissAction, DefaultMainAction, new NotificationAction[0], NotificationStatus.Pending, false) {}

    public int NumOfNotificationsToRepresent { get; set; } = 1;

    /// <summary>
    /// Initializes a new instance of a NotificationItem, requiring all fields to be specified. 
    /// </summary>
    /// <param name="local">False if this item is a Spike Manager notification, True if it is an Xm notification.</param>
    public NotificationItem(bool local, string id, IMessage imessage, DateTime dateTime, Action<NotificationItem> dismissAction, Action<NotificationItem> mainAction, NotificationAction[] notificationActions, NotificationStatus state = NotificationStatus.Pending, bool isHistoryItem = false)
    {
      Local = local;
      ID = id;
      IsHistoryItem = isHistoryItem;
      MessageDetails = imessage;
      DateTime = dateTime;
      // State and DateTime are assigned through their setters, so change notifications also fire
      // while the item is being built.
      State = state;

      if(imessage is ProjectMessage projectMessage)
        ProjectGuid = projectMessage.ProjectId;
      DismissedCommand = new RelayCommand<NotificationItem>(dismissAction);
      // Launches the patcher only for program updates and only while no sync is in progress; in
      // every other case it does nothing.
      InstallCommand = new RelayCommand<NotificationItem>(unused =>
      {
        if (Type == NotificationType.ProgramUpdate && !MainJalterelWindowPresenter.SyncInProgress())
          PatcherMessage.Instance.ShutDownAndLaunchPatcher(new System.IO.FileInfo(XWApplications.UpdateFileDirectory), true);
      });

      // Program updates ignore the mainAction and notificationActions that were passed in and take
      // their actions from the factory.
      if (Type == NotificationType.ProgramUpdate)
      {
        IActionsFactory actionsFactory = IoCContainer.Instance.Resolve<NotificationPresenterConverter>().NotificationActionsFactory;
        MainCommand = new RelayCommand<NotificationItem>(actionsFactory.MakeMainActionForProgramUpdate());
        NotificationActions = actionsFactory.MakeNotificationActionsForProgramUpdate(InstallCommand.Execute);
      }
      else
      {
        MainCommand = new RelayCommand<NotificationItem>(mainAction);
        NotificationActions = notificationActions;
      }
      AutomationID = NextAutomationId;
    }

    /// <summary>
    /// Initializes a copy of an existing NotificationItem.
    /// </summary>
    public NotificationItem(NotificationItem item)
    {
      Local = item.Local;
      ID = item.ID;
      IsHistoryItem = item.IsHistoryItem;
      MessageDetails = item.MessageDetails;
      DateTime = item.DateTime;
      State = item.State;
      ProjectGuid = item.ProjectGuid;
      DismissedCommand = item.DismissedCommand;
      MainCommand = item.MainCommand;
      InstallCommand = item.InstallCommand;
      AutomationID = NextAutomationId;
      NumOfNotificationsToRepresent = item.NumOfNotificationsToRepresent;
      NotificationActions = item.NotificationActions;
    }

    public static NotificationItem NewMultiNotification(int count, Action showHistory, DateTime time)
    {
      var instance = new InstanceMessage { Summary = $"{count} {RS.NEW_NOTIFICATIONS}" };
      // A random ID serves as the key, so two multi-notifications can collide in KeysMatch;
      // dismissing the item invokes showHistory instead of setting the Dismissed state.
      return new NotificationItem(true, "" + new Random().Next(), instance, time,
        _ => showHistory?.Invoke(), DefaultMainAction, new NotificationAction[0], NotificationStatus.Pending, false)
      { NumOfNotificationsToRepresent = count };
    }

    /// <summary>
    /// Basic notification actions set the State property to the appropriate values.
    /// </summary>
    public static void DefaultDismissAction(NotificationItem item)
    {
      item.State = NotificationStatus.Dismissed;
    }

    public static void DefaultMainAction(NotificationItem item)
    {
      item.State = NotificationStatus.Actioned;
      item.CloseSlideIn?.Invoke();
    }

    /// <summary>
    /// Two items are treated as the same notification when both Local and ID match, since local and
    /// remote IDs may overlap.
    /// </summary>
    public bool KeysMatch(NotificationItem item)
    {
      return item.Local == Local && item.ID == ID;
    }

    public bool KeysMatch(NotificationKey key)
    {
      return key.Local == Local && key.ID == ID;
    }

    public NotificationKey ToNotificationKey()
    {
      return new NotificationKey
      {
        Local = Local,
        ID = ID
      };
    }

    public void RefreshActionVisibilities()
    {
      foreach (var action in NotificationActions)
      {
        action.RefreshVisibility();
      }
    }
  }
}
