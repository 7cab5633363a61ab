#region

using System;
using Core.Data;
using Core.Sys;
using Ixrerio.Busi.ProjMan;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;

#endregion

namespace Ixrerio.MP.ProjMan.Model
{
  /// <summary>
  ///  This class is a ResourcesBase
  /// </summary>
  public class AddEditResourceModel : ResourcesBaseModel
  {
    #region Properties

    private SchedulableResourcesDoc _schedulableResources;

    /// <summary>
    ///  The SchedulableResources
    /// </summary>
    [NotNull]
    public SchedulableResourcesDoc SchedulableResources
    {
      get => _schedulableResources;
      set => _schedulableResources = value;
    }

    private string _windowTitle;

    private Mode _viewMode;
    private bool _dialogResult;

    [NotNull]
    public Mode ViewMode
    {
      get => _viewMode;
      set => _viewMode = value;
    }

    [NotNull]
    public string EmployeeEmail
    {
      get => SchedResDoc.Email;
      set => SchedResDoc.Email = value;
    }

    [NotNull]
    public int CrewSize
    {
      get => SchedResDoc.CrewSize;
      set => SchedResDoc.CrewSize = value;
    }

    /// <summary>
    ///  The dialog result -
    ///  true for OK, false for  Cancel
    /// </summary>
    [NotNull]
    public bool DialogResult
    {
      get => _dialogResult;
      set => _dialogResult = value;
    }

    /// <summary>
    ///  The title to be shown in the window header
    /// </summary>
    [NotNull]
    public string WindowTitle
    {
      get
      {
        if (String.IsNullOrEmpty(_windowTitle))
        {
          _windowTitle = String.Empty;
        }

        return _windowTitle;
      }
      set => _windowTitle = value;
    }

    #endregion
    #region Constructor

    /// <param name="xm8State">An IXm8State</param>
    /// <param name="schedulableResources">The SchedulableResourcesDoc for which to show the properties</param>
    /// <param name="schedulableResource">The SchedulableResourceDoc</param>
    /// <param name="scheduleableDaysDoc"> The number of prior days </param>
    public AddEditResourceModel([NotNull] IXm8State xm8State, [NotNull] SchedulableResourcesDoc schedulableResources, [NotNull] SchedulableResourceDoc schedulableResource,
      [NotNull] SchedulableDaysDoc scheduleableDaysDoc, bool readOnly, Mode mode)
    {
      if (schedulableResource == null)
      {
        schedulableResource = new SchedulableResourceDoc();
      }

      Xm8State = xm8State;
      SchedulableResources = schedulableResources;
      SchedResDoc = schedulableResource;
      ScheduleDaysDoc = scheduleableDaysDoc;
      ReadOnly = readOnly;
      ViewMode = mode;
    }
    #endregion
  }
}
