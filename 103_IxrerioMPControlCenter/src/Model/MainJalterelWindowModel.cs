namespace Ixrerio.MP.ControlCenter.Model;

using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.Windows;
using Core.Sys.XactDocs;
using Jalterel.Core.Project;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Proj.Model.App;
using ApplicationData = Core.Data.ApplicationData;
using NotNullAttribute = Core.Sys.NoRes.NotNullAttribute;
using CanBeNullAttribute = Core.Sys.NoRes.CanBeNullAttribute;
using AvailableEnum = Core.Interface.ITables.AvailableEnum;
using XactDoc = Core.Sys.XactDoc;

public partial class MainJalterelWindowModel : IModel
{
    private readonly JalterelModel _jalterelModel;
    private JalterelUIDoc _uiDoc;

    public MainJalterelWindowModel(IAppDatabase appDatabase)
    {
        // This must run before the culture is read below, because it may replace Cultures.Current
        // with a culture chosen before the window was rebuilt.
        PrepForCreation();

        AppDatabase = appDatabase;

        Xm8State.CultureCode = Cultures.Current;
        Xm8State.Translator.SetCulture(Cultures.Current, null);

        // This is true only when a recognised startup parameter was written to the registry for
        // the running instance to pick up.
        ExternalCommand = ProcessCommandLine();

        // Reading UiDoc here loads the stored UI document, so AppDatabase must already be set for
        // Xm8State to resolve.
        _jalterelModel = new JalterelModel(Xm8State, UiDoc);

#if false // CleanRecycleBinThreadMethod binds nowhere, and the built recycle bin (242's IRecycleBin, 235's RecycleBin) has no cleaning (as 041's JalterelWindowModel).
        if (Xm8State.IsAvailable(AvailableEnum.ProjectRecycleBin))
        {
            CleanRecycleBin();
        }
#endif
    }

    internal bool ExternalCommand { get; set; }

    public bool PerformBackgroundSync { get; set; }

    internal IAppDatabase AppDatabase { get; }

    [CanBeNull]
    private static string SelectingCulture { get; set; }

    [NotNull]
    public JalterelUIDoc UiDoc 
    {
        get
        {
            if (_uiDoc is not null)
            {
                return _uiDoc;
            }

            _uiDoc = new JalterelUIDoc();

            // Defaults are applied only when no stored UI record is found; a found record is
            // cloned in by reference.
            if (Xm8State.CoreTables.UserData.Get(Xm8State.UserCode, UserDataType.JalterelUIDoc, out XactDoc uiDoc))
            {
                if (uiDoc is not null)
                {
                    _uiDoc.CloneReferenceFrom(uiDoc);
                }
            }
            else
            {
                _uiDoc.SetDefaults(Xm8State.CompanyType);
            }

            return _uiDoc;
        }
    }
    internal IXm8State Xm8State => AppDatabase?.Xm8State;

    internal JalterelModel JalterelModel => _jalterelModel;

#if false // No caller reads it, and no version of JalterelModel holds SwitchAndSyncInstanceUponRetry.
    public int SwitchAndSyncInstanceUponRetry => JalterelModel.SwitchAndSyncInstanceUponRetry;
#endif

    public Result DialogResult { get; internal set; } = Result.Cancel;

    internal string Title
    {
        get
        {
            // For a local address the address part is left out of the title.
            var userName = IniFileRecord.GetXactNetAddress(Xm8State.CoreTables, out var local);
            return GetCcTitle(Xm8State.UserCode, local ? string.Empty : userName);
        }
    }
    
    public static void PrepForCreation()
    {
        // The pending culture is applied once and then cleared, so later creations keep the
        // current culture.
        if (SelectingCulture != null)
        {
            Cultures.Current = SelectingCulture;

            SelectingCulture = null;
        }
    }

    private static string GetCcTitle(string user, string xactNetAddress)
    {
        var title = ApplicationData.GetProductForDisplay(false);

        // For example, user "U1" and address "A" give "<product> - [U1] - A"; with no address,
        // "<product> - [U1]".
        if (!DebugMode.HideControlCenterUser)
        {
            if (!string.IsNullOrEmpty(xactNetAddress))
            {
                title = $"{title} - [{user}] - {xactNetAddress}";
            }
            else
            {
                title = $"{title} - [{user}]";
            }
        }

        return title;
    }

    private static bool ProcessCommandLine()
    {
        if (XwCommandLine.Parameters.Count == 0)
        {
            return false;
        }
        return ProcessCommandLinePart2();
    }

    private static bool ProcessCommandLinePart2()
    {
        // Only the first Estimate, PriceList or AttachToFileRepo parameter is forwarded; the
        // method returns as soon as one is stored.
        foreach (var pair in XwCommandLine.Parameters)
        {
            var id = pair.Key;
            if (id == ParameterID.EstimateData || id == ParameterID.PlData || id == ParameterID.AttachToFileRepo)
            {
                var value = XwCommandLine.IDToString(pair.Key);

                if (pair.Value != null)
                {
                    if (pair.Value.Count > 0)
                    {
                        // Values are joined query-style, so values "a" and "b" give "<id>?a&b"
                        // once the trailing separator is trimmed.
                        value += "?";

                        foreach (var str in pair.Value)
                        {
                            value += str;

                            value += "&";
                        }

                        value = value.Trim('&');
                    }
                }

                Registry.SetRegistryValue("", "Command", value);

                return true;
            }
        }

        return false;
    }

#if false // see the constructor
    private void CleanRecycleBin()
    {
        var thread = CoreThread.Create("Fendanex Recycle Bin", CleanRecycleBinThreadMethod);

        // As a background thread, the cleanup does not keep the process alive at exit.
        thread.IsBackground = true;

        thread.Start();
    }
#endif
}
