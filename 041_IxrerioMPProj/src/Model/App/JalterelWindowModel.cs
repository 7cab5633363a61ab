using System;
using Core.Busi;
using Core.Data;
using Core.Data.Res;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;
using Result=Core.MP.Model.Result;
using Security = Ixrerio.Busi.Security;

#pragma warning disable 1591
namespace Ixrerio.MP.Proj.Model.App
{
    /// <summary>
    /// The Model that controls very general aspects of the application.
    /// </summary>
    public partial class JalterelWindowModel : IModel
    {
        /// <summary>
        /// Delegate for handling changes in the Model.
        /// </summary>
        /// <param name="propName">The property affected by the change.</param>
        internal event Action<string> PropertyChanged;

        /// <summary>
        /// If we are loading this app from an external command this is true - otherwise false
        /// </summary>
        internal bool ExternalCommand { get; set; }

        [NotNull]
        readonly JalterelModel _jalterelModel;


        readonly IAppDatabase _appDatabase;
        internal IAppDatabase AppDatabase => _appDatabase;

    /// <summary>
    /// The current user's setting for language and culture.
    /// Note that this changes to the existing culture when current language
    /// and culture settings are in sync again OR if the user cancels out of
    /// the culture change.
    /// </summary>
    private static string _selectingCulture;

        /// <summary>
        /// Records the culture the user picked (before any window model exists, as on the login
        /// page, or the dashboard's user menu before a restart); the same static backing field as SelectingCulture.
        /// </summary>
        public static void SetSelectingCulture([CanBeNull] string culture) {
            _selectingCulture = culture;
        }

        [CanBeNull]
        internal string SelectingCulture {
            get {
                return _selectingCulture;
            }
            set {
                _selectingCulture = value;
            }
        }

    /// <summary>
    /// The UIDoc to be use for UI-related information. Should never be NULL
    /// (It will not exist in the database until the UIDoc gets changed and then saved.)
    /// </summary>
    [NotNull]
    JalterelUIDoc _uiDoc;
    string _userForUIDoc;

    [NotNull]
    internal JalterelUIDoc UIDoc {
      get {
        var tempUser=Xm8State.UserCode;
        if(_userForUIDoc==tempUser) {
          return _uiDoc;
        }
        _userForUIDoc=tempUser;
        _uiDoc=new JalterelUIDoc();
        XactDoc xactDoc;
        if(Xm8State.CoreTables.UserData.Get(tempUser, UserDataType.JalterelUIDoc, out xactDoc)) {
          if(xactDoc!=null) {
            _uiDoc.CloneReferenceFrom(xactDoc);
          }
        } else {
          _uiDoc.SetDefaults(Xm8State.CompanyType);
        }
        return _uiDoc;
      }
    }

        /// <summary>
        /// The IXm8State of the model. Same as the Work object of the Xm8State's AppDatabase.
        /// </summary>
        internal IXm8State Xm8State {
            get {
                if (_appDatabase==null) {
                    return null;
                }
                return _appDatabase.Xm8State;
            }
        }

        /// <summary>
        /// The model for the JalterelControl.
        /// </summary>
        [NotNull]
        internal JalterelModel JalterelModel {
            get {
                return _jalterelModel;
            }
        }

    /// <summary>
    /// Constructor that sets up the model on top of the given AppDatabase.
    /// </summary>
    /// <param name="appDatabase">The AppDatabase being used by the model.</param>
    /// <param name="security">The security object of the application.</param>
    public JalterelWindowModel(IAppDatabase appDatabase, Security security) {
            // PrepForCreation must run before the culture is read below so a pending culture
            // choice takes effect.
            DialogResult=Result.Continue;
            PrepForCreation();
            // The database is assigned before any use of Xm8State, which reads through it.
            _appDatabase=appDatabase;
            Xm8State.CultureCode=Cultures.Current;
            Xm8State.Translator.SetCulture(Cultures.Current);

            if(Xm8State.IsAvailable(AvailableEnum.ClaimDocAssociation)) {
                InternetConnection.Current.StartChecking();
            }
            //Determine which Ixrerio (project/estimate) to open

            ExternalCommand = ProcessCommandLine();

            // Built after command-line processing and after the UI document is loaded for the
            // current user.
            _jalterelModel=new JalterelModel(Xm8State,UIDoc);

            if(Xm8State.IsAvailable(AvailableEnum.ShowExtraSmartLists)) {
#if false // CleanRecycleBinThreadMethod binds nowhere, and the built recycle bin (242's IRecycleBin, 235's RecycleBin) has no cleaning.
                CleanRecycleBin();
#endif
                IDbUtils.RecycleBinError+=RecycleBinErrorIndicator;
            }
        }

        public Result DialogResult { get; internal set; }
        
    /// <summary>
    /// Applies a pending culture once and clears it, so later calls do nothing until a new culture
    /// is selected.
    /// </summary>
    public static void PrepForCreation() {
      if(_selectingCulture != null) {
        Cultures.Current=_selectingCulture;
        _selectingCulture=null;
      }
    }

    internal string Title {
      get {
        bool autoSetValue;
        string address=Core.Interface.ITables.IniFileRecord.GetXactNetAddress(Xm8State.CoreTables, out autoSetValue);
        // An automatically set network address is left out of the title.
        return GetCCTitle(Xm8State.UserCode, autoSetValue ? string.Empty : address);
      }
    }

    private static string GetCCTitle(string user, string xactNetAddress) {
      // Produces "product - [user - address]", "product - [user]", or just the product when the
      // debug setting hides the user.
      var product=ApplicationData.GetProductForDisplay(false).Replace("Multiple Version Install", RS.XM_UI_CC_DUAL_LICENSE);
      if(!DebugMode.HideControlCenterUser) {
        if(!string.IsNullOrEmpty(xactNetAddress)) {
          product+=string.Format(" - [{0}]", (user+" - "+xactNetAddress));
        } else {
          product+=string.Format(" - [{0}]", user);
        }
      }
      return product;
    }

    private static bool ProcessCommandLine() {
            if(XwCommandLine.Parameters.Count==0) {
                return false;
            }
            return ProcessCommandLinePart2();
        }


    /// <summary>
    /// Based on the comamnd string in the currently running assembly, we parse the command out to see
    /// what information we should go ahead and load up.
    /// </summary>

    private static bool ProcessCommandLinePart2() {
      // Only the first estimate, open-project or PL data parameter is stored; the rest are
      // ignored. Values are joined as "command?a&b", with the trailing ampersand trimmed.
      foreach(var item in XwCommandLine.Parameters) {
        switch(item.Key) {
          case ParameterID.EstimateData:
          case ParameterID.OpenProject:
          case ParameterID.PlData:
            var command=XwCommandLine.IDToString(item.Key);
            if(item.Value!=null&&item.Value.Count>0) {
              command+='?';
              foreach(var s in item.Value) {
                command+=s;
                command+='&';
              }
              command=command.Trim(new[] { '&' });
            }
            Registry.SetRegistryValue("", "Command", command);
            return true;
        }
      }
      return false;
    }

    private void RecycleBinErrorIndicator(bool showIndicator) {
    }

#if false // See the constructor: no thread method, and the built recycle bin has no cleaning.
    /// <summary>
    /// Method to start the thread that will clean the recycle bin.
    /// </summary>
    private void CleanRecycleBin() {
      // A background thread, so it never keeps the process alive at shutdown.
      var thread=CoreThread.Create("Fendanex Recycle Bin",CleanRecycleBinThreadMethod);
      thread.IsBackground=true;
      thread.Start();
    }
#endif

    /// <summary>
    /// Method that gets called whenever the model file fires its PropChanged event.
    /// </summary>
    /// <param name="propName">The name of the property if available.</param>
    private void OnChange(string propName) {
      if(PropertyChanged!=null) {
        PropertyChanged(propName);
      }
    }

    private void SetWindowPosition(WindowInfo winInfo) {
    }
    /// <summary>
    /// Resets the positional info regarding the docked windows of the Jalterel Application.
    /// </summary>
    private void ResetWindowPositions() {
        // Clears stored positions and resets the current user's docking, preview and RTT settings
        // to defaults.
        Xm8State.ClearWindowPositions();
        var tempUI=UIDoc;
        tempUI.DashboardDockingState=null;
        tempUI.ProjectsDockingState=null;
        tempUI.ProjectPreviewType=0;
        tempUI.DashboardProjectPreviewType=0;
        tempUI.RTTWidth=0;
        tempUI.HideRTT=false;
        SetWindowPosition(new WindowInfo());
    }

    }
}
#pragma warning restore 1591
