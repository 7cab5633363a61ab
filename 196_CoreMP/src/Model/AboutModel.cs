/*
 * Gathers the text and flags an About dialog shows from the core state, application data and
 * resources, and fixes all of them in the constructor. The product key and serial number are read
 * later by asynchronous helpers, which hand the result to a callback instead of storing it on the
 * model. The Show properties tell a view which optional sections to display, and two of them are
 * true only when their text is not empty.
 */
using System;
using Core.Busi;
using Core.Data;
using Core.Data.Res;
using Core.Interface.ITables;
using Core.Sys;

namespace Core.MP.Model
{
  public class AboutModel : IModel
  {
    private ICoreTables _coreTables;

    public AboutModel([NotNull] ICoreState coreState, [NotNull] string xactNetAddress)
    {
      // Kept so that the asynchronous key and serial lookups can read the tables after
      // construction.
      _coreTables = coreState.CoreTables;
      State = coreState;

      Title = RS.ABOUT_DIALOG_ABOUT + @" " + ApplicationData.GetApplicationForDisplay();

      // Only one application value turns on the licenses and patents section; for every other
      // value the flag stays false.
      if (ApplicationData.Application == ApplicationEnum.CSOpen )
        ShowLicensesAndPatents = true;

      ShowProductKey   = coreState.IsAvailable(AvailableEnum.ProductKeyVisible);
      XactNetAddress   = xactNetAddress;
      CopyrightText    = RS.COPYRIGHT_FOR_ABOUT(BuildNo.ResourceBuildInfo.CopyrightYears);

      FendanexURL      = Urls.GetURL(UrlEnum.Fendanex);

      Version          = ProfileVersionData.GetNewFullVersionText(coreState, true);

      // The dual-license section is shown only for a historical version.
      ShowDualLicense  = VersionData.IsHistoricalVersion;
      SuiteDataPath    = Paths.DataPath;
    }

    internal void GetProductKeyAsync([NotNull] Action<string> onComplete)
    {
      IniFileRecord.GetCDKeyAsync(
      _coreTables,
      key => SysAction.RunAction(onComplete, IniFileRecord.FormatCDKey(key)));
     }

    internal void GetSerialNumberAsync([NotNull] Action<string> onComplete)
    {
      // The callback gets the serial number only when the lookup reports success, and an empty
      // string otherwise; the checksum and validity values are ignored.
      IniFileRecord.GetSerialNumberAsync(
      _coreTables,
      (success, serialNumber, crc, valid) => SysAction.RunAction(onComplete, success ? serialNumber : String.Empty));
    }

    internal ICoreState State { get; set; }

    [CanBeNull]
    internal string CopyrightText { get; private set; }

    [CanBeNull]
    internal string ProductKey { get; set; }

    [CanBeNull]
    internal string SerialNumber { get; set; }

    internal bool ShowDualLicense { get; private set; }

    internal bool ShowLicensesAndPatents { get; private set; }

    internal bool ShowProductKey { get; private set; }

    internal bool ShowSuiteDataPath { get { return !String.IsNullOrEmpty(SuiteDataPath); } }

    internal bool ShowXactNetAddress { get {  return !String.IsNullOrEmpty(XactNetAddress); } }

    [CanBeNull]
    internal string SuiteDataPath { get; private set; }

    [CanBeNull]
    internal string Title { get; private set; }

    [CanBeNull]
    internal string Version { get; private set; }

    [CanBeNull]
    internal string XactNetAddress { get; private set; }

    [CanBeNull]
    internal string FendanexURL { get; private set; }
  }
}
