/*
 * Tracks service-pack patching progress as a two-level tree: one top-level step for each version
 * between the current and the target version, each with a "Program" and a "Data" sub-step.
 * Initialize stores the target, calls Create and then adds the steps. Callers then drive sub-steps
 * through the SetSub methods, which all address a step by the same two-step path built in GetStep.
 * A static set of frozen path keys makes SetItem ignore sub-steps whose state was set with a
 * filename. A failed sub-step or a finish clears the stored service-pack state.
 */
namespace Core.Data
{
  using System.Collections.Generic;
  using Res;
  using Sys;

  public class PatcherUIData : DynamicProgressData
  {
    private const string SUB_STEP_PROGRAM = "Program";
    private const string SUB_STEP_DATA = "Data";

    public PatcherUIData()
      : base("PatcherUI.dat")
    {

    }

    #region Base Overrides

    /// <summary>
    /// The path is built from the version and sub-step saved in ApplicationData. When the base path
    /// has at least two steps, its second step replaces the computed sub-step, so only the version
    /// comes from ApplicationData.
    /// </summary>
    public override DynamicProgressPath CurrentPath
    {
      get
      {
        DynamicProgressPath path = new DynamicProgressPath
        {
          new DynamicProgressStep(ApplicationData.ServicePackingVersion, ApplicationData.ServicePackingVersion),
          new DynamicProgressStep(SubStepToText(ApplicationData.ServicePackingSubStep), ApplicationData.ServicePackingSubStep)
        };
        DynamicProgressPath basePath = base.CurrentPath;
        if (basePath != null && basePath.Count > 1)
          path[1] = basePath[1];
        return path;
      }

    }

    #endregion

    /// <summary>
    /// The target is stored in the registry and the lock file is set before Create runs and before
    /// the version steps are added.
    /// </summary>
    public void Initialize(string targetVersion, VersionDataDoc doc)
    {
      ServicePackData.SetTargetVersion(targetVersion);

      Create();
      SetTargetVersion(targetVersion, doc);
    }

    private void SetTargetVersion(string targetVersion, VersionDataDoc doc)
    {
      // _frozen is static and shared by every instance, so keys frozen in an earlier run would
      // otherwise keep blocking SetItem here.
      _frozen.Clear();
      SetTitle(RS.SERVICE_PACK_TITLE(ApplicationData.GetApplicationForDisplay()));
      SetInfo(RS.SERVICE_PACK_INFO(ApplicationData.GetApplicationForDisplay()));

      AddAllVersions(targetVersion, doc);
    }

    /// <summary>
    /// Keys of sub-step paths whose state was set with a filename; SetItem skips these.
    /// </summary>
    private static readonly SysDictionary<string> _frozen = new SysDictionary<string>();

    /// <summary>
    /// Lists every version after the current one up to the target. Example: current number 5 and
    /// target number 8 give 6, 7 and 8. The app name comes from the current version, because the
    /// second split overwrites it. An unsplittable or non-numeric value gives an empty list, and so
    /// does a target at or below the current version.
    /// </summary>
    private static List<string> GetAllVersions(string targetVersion)
    {
      var list = new List<string>();

      string appName, version;
      bool isAddIn;
      if (!VersionData.SplitVersionStoredValue(targetVersion, out appName, out version, out isAddIn))
        return list;

      int n;
      if (!int.TryParse(version, out n))
        return list;

      if (!VersionData.SplitVersionStoredValue(VersionData.CurrentVersionActualValue, out appName, out version, out isAddIn))
        return list;

      int c;
      if (!int.TryParse(version, out c))
        return list;

      for (int i = c + 1; i <= n; i++)
      {
        list.Add(VersionData.FormatVersionActualValue(appName, i.ToString()));
      }

      return list;
    }

    private void AddAllVersions(string targetVersion, VersionDataDoc doc)
    {
      foreach (string v in GetAllVersions(targetVersion))
        AddVersion(v, doc);
    }

    private void AddVersion(string version, VersionDataDoc doc)
    {
      DynamicProgressStep step = new DynamicProgressStep(version, version);
      // A null parent path makes this a top-level step, keyed by the raw stored version and
      // labelled with its display form.
      AddStep(null, step.Name, RS.SERVICE_PACK_X(VersionData.ActualVersionToDisplay(version, doc)));

      // The version step alone is the parent path under which both sub-steps are added.
      DynamicProgressPath path = new DynamicProgressPath { step };
      AddStep(path, SUB_STEP_PROGRAM, RS.SERVICE_PACK_PROGRAM);
      AddStep(path, SUB_STEP_DATA, RS.SERVICE_PACK_DATA);
    }

    /// <summary>
    /// Any enum value other than Program and Data maps to an empty name.
    /// </summary>
    private static string SubStepToText(PatcherUISubStepEnum subStep)
    {
      switch (subStep)
      {
        case PatcherUISubStepEnum.Program: return SUB_STEP_PROGRAM;
        case PatcherUISubStepEnum.Data: return SUB_STEP_DATA;
      }
      return string.Empty;
    }

    private static DynamicProgressPath GetStep(string step, PatcherUISubStepEnum subStep)
    {
      // Same shape as the paths in AddVersion and CurrentPath: the version step, then the sub-step
      // carrying the enum value.
      return new DynamicProgressPath
             {
               new DynamicProgressStep(step, step),
               new DynamicProgressStep(SubStepToText(subStep), subStep)
             };
    }

    public void SetSubItem(string step, PatcherUISubStepEnum subStep, string item)
    {
      SetItem(GetStep(step, subStep), item);
    }

    public void SetSubProgress(string step, PatcherUISubStepEnum subStep, int percent)
    {
      SetProgress(GetStep(step, subStep), percent);
    }

    public void SetSubState(string step, PatcherUISubStepEnum subStep, DynamicProgressStateEnum state)
    {
      SetState(GetStep(step, subStep), state);
    }

    public void SetSubState(string step, PatcherUISubStepEnum subStep, DynamicProgressStateEnum state, string filename)
    {
      DynamicProgressPath path = GetStep(step, subStep);
      SetState(path, state, filename);

      // Once a filename is given, later SetItem calls for this sub-step are ignored.
      if (!string.IsNullOrEmpty(filename))
        _frozen.AddIfNotExists(path.Key);

      switch (state)
      {
        // Saving the running version and sub-step lets CurrentPath report where patching is.
        case DynamicProgressStateEnum.InProgress:
          ApplicationData.ServicePackingVersion = step;
          ApplicationData.ServicePackingSubStep = subStep;
          break;

        // Silent stays on only if the command line asks for it, and SetFinished(false) ends the
        // run as failed.
        case DynamicProgressStateEnum.Failed:
          ApplicationData.ServicePackingVersion = null;
          if (ApplicationData.Silent)
            ApplicationData.Silent = XwCommandLine.Contains(ParameterID.Silent);
          SetFinished(false);
          break;
      }
    }

    public override void SetItem(DynamicProgressPath path, string item)
    {
      if (_frozen.Contains(path.Key))
        return;

      base.SetItem(path, item);
    }

    /// <summary>
    /// After the base finish runs, the registry values and the lock file are removed.
    /// </summary>
    public override void SetFinished(bool succeeded, string displayText)
    {
      base.SetFinished(succeeded, displayText);

      ServicePackData.Clear();
    }
  }
}
