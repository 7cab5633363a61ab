/*
 * Sets up a report-template list. Both constructors go through Initialize, and the three-argument
 * constructor passes currentProfile as true. Initialize adds SL_OK_MULTIPLE to the flags and takes
 * the report-template table from the state's core tables. It then sets that table's Profile and
 * Types filters and clears any preselected keys.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.Sys;
using Core.Sys.ButtonControllers;
using InfDateTime = System.DateTime;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.DataTransfer.Model
{
  public class ReportTemplateSLModel : SmartListModel
  {
    #region Data members

    IReportTemplate _templateTbl;

    #endregion Data members

    #region Instance properties, indexers, etc.

    [NotNull]
    internal IReportTemplate TemplateTbl
    {
      get { return _templateTbl; }
      [NotNull]
      set { _templateTbl = value; }
    }

    internal bool IncludeSystemReport { get; private set; }

    internal IXm8State Xm8State { get; set; }

    #endregion Instance properties, indexers, etc.

    #region Construction

    public ReportTemplateSLModel([NotNull]IXm8State xm8State, SmartListModel.SLFlags flags, bool includeSystemReport)
      : this(xm8State, flags, includeSystemReport, true)
    {
    }

    public ReportTemplateSLModel([NotNull]IXm8State xm8State, SmartListModel.SLFlags flags, bool includeSystemReport, bool currentProfile)
      : base(SmartListIDEnum.XM8XfrCachesReportTemplateID)
    {
      Initialize(xm8State, flags, includeSystemReport, currentProfile);
    }
    #endregion Construction

    #region Instance methods

    private void Initialize([NotNull]IXm8State xm8State, SmartListModel.SLFlags flags, bool includeSystemReport, bool currentProfile)
    {
      Xm8State = xm8State;
      Flags = flags | SLFlags.SL_OK_MULTIPLE;

      IncludeSystemReport = includeSystemReport;
      TemplateTbl = xm8State.CoreTables.ReportTemplate;
      // When currentProfile is true, Profile is set to the state's current ProfileCode; when it is
      // false, Profile is null. Types is reset to null in both cases.
      TemplateTbl.Profile = currentProfile ? xm8State.ProfileCode : null;
      TemplateTbl.Types = null;
      // Clearing SelectedKeys means the list starts with no row preselected.
      SelectedKeys.Clear();

      RemoveOptions(new List<ContextMenuController> { CopyMni, CutMni, PasteMni, DuplicateMni });
    }

    #endregion Instance methods
  }
}
