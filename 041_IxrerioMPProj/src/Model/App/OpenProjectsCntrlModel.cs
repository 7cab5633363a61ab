/*
 * Backs the open-projects control: estimate searches, lookups of a single estimate record,
 * temporary project names, the profile and company lists, and the buttons the control shows. Most
 * work is asynchronous and reports through callbacks. The state given to the constructor is the
 * shared source for tables, profiles and feature checks. A search result is used only if its
 * search string still equals MostRecentQuery, which the caller must set before starting a query.
 * CleanUpModel releases the button controllers.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Core.Interface.ITables;
using Core.MP.ViewModel;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data;

#pragma warning disable 1591
namespace Ixrerio.MP.Proj.Model.App {
public class OpenProjectsCntrlModel: IModel {
    readonly ObservableCollection<ContextMenuController> _projectTypes = new ObservableCollection<ContextMenuController>();

  /****************************************************************
   * Properties and Methods used to manage project lists.
   ****************************************************************/

    public OpenProjectsCntrlModel(IXm8State state) {
        // Starting with an empty string lets GetEstimateRecord call Trim before the user has typed
        // anything.
        MaskedText=string.Empty;
        AdminDownloadButtonList=new ButtonListModel();

        Xm8State=state;
        Project=string.Empty;
        Result=ProjectResult.Undefined;
    }


    /// <summary>
    /// Each controller is cleaned only if it is set; RetrieveFromServerButton in particular may be
    /// null.
    /// </summary>
    public void CleanUpModel() {
        if(AdminDownloadButtonList!=null) {
            AdminDownloadButtonList.CleanUp();
        }
        if(AddNewProjectButton!=null) {
            AddNewProjectButton.CleanUp();
        }
        if(AdminDownloadButton!=null) {
            AdminDownloadButton.CleanUp();
        }
        if(AddlAdminDownloadButton!=null) {
            AddlAdminDownloadButton.CleanUp();
        }
        if(MultiAdminDownloadButton!=null) {
            MultiAdminDownloadButton.CleanUp();
        }

        if(OpenExistingButton!=null) {
            OpenExistingButton.CleanUp();
        }

        if(RetrieveFromServerButton!=null) {
            RetrieveFromServerButton.CleanUp();
        }
    }

    internal string MostRecentQuery { get; set; }

    /// <summary>
    /// The estimate table's Filter and PartialName are cleared for the query and put back in the
    /// callback. FirstRow is forced to at least 1, so a start of 0 or -5 becomes 1.
    /// </summary>
    internal void DoEstimateQuery(string partialEstimateName, int start, int maxresults,
        Action<List<ProjInfo>> onOpenProjectComplete,
        Action<IEnumerable<EstimateSelectionItem>, PagedQueryParams> onRecentProjectsListComplete) {
        var est=Xm8State.Xm8Tables.Estimate;
        bool oldFilter=est.Filter;
        string oldPartialName=est.PartialName;
        est.Filter=false;
        est.PartialName=string.Empty;
        var estParams=new EstimatePagedQueryParams { FirstRow=(start<1)?1:start, MaxRows=maxresults, OrderBy=EstimateOrderByEnum.ProjectName, SearchString=partialEstimateName };
        string[] profiles=Xm8State.CoreTables.GetValidProfiles();
        est.GetFilterSelectionItemsAsync(estParams, (items,returnedQueryParams) => {

            // A reply to an older query is dropped when a newer search string has replaced it.
            if(returnedQueryParams.SearchString!=MostRecentQuery
                /* Search string has changed.  Don't update */ ) {
                return;
            }
            List<ProjInfo> projInfo=new List<ProjInfo>();

            // An item is kept only if its trimmed name is not empty, its profile is one of the
            // valid profiles, and the trimmed name contains the search text. string.Contains is
            // case-sensitive, so the name " 12A " matches "12" but the name "abc" does not match
            // "ABC".
            Func<Tuple<EstimateSelectionItem, string>, bool> predicate=a =>
                   (!string.IsNullOrEmpty(a.Item2))
                && (profiles.Contains(a.Item1.Profile))
                && (a.Item2.Contains(partialEstimateName));

            foreach(var i in items
                                .Select(estimate => new Tuple<EstimateSelectionItem, string>(estimate, estimate.Name.Trim()))
                                .Where(predicate)
                                .Select(a => a.Item1)) {
                projInfo.Add(new ProjInfo(i.Name, i.Profile, i.ProjectType, i.ValuationType, i.ValuationId));
            }
            // The filtered list goes to the open-project callback, while the recent-projects
            // callback gets every returned item, unfiltered, with the paging parameters.
            SysAction.RunAction(onOpenProjectComplete, projInfo);
            SysAction.RunAction(onRecentProjectsListComplete, items, returnedQueryParams);
            est.Filter=oldFilter;
            est.PartialName=oldPartialName;
            return;
        });
    }


    internal void GetEstimateRecord([CanBeNull] string profile, [NotNull] System.Action<bool,EstimateRecord> onComplete) {
        Xm8State.Xm8Tables.Estimate.GetAsync(MaskedText.Trim(),profile,onComplete);
    }

    /// <summary>
    /// Picks the company whose description sorts first by string.Compare; for "Beta" and "Alpha" it
    /// returns Alpha's code. On equal descriptions the earlier item is kept. With null or empty
    /// items the callback gets null.
    /// </summary>
    internal void GetFirstAlphabeticalCompany([NotNull] Action<string> onComplete) {
        string firstCode=null;
        string firstDesc=null;
        Xm8State.CoreTables.ProfileLists.GetSelectionItemsAsync(Xm8State.ProfileCode, ProfileListType.ProfileCompany, true, items => {
            if(items!=null) {
                foreach(var item in items) {
                    string compCode=item.Code;
                    string compDesc=item.Desc;
                    if((firstDesc==null)||(string.Compare(firstDesc, compDesc)>0)) {
                        firstDesc=compDesc;
                        firstCode=compCode;
                    }
                }
            }
            onComplete?.Invoke(firstCode);
        });
    }

    /// <summary>
    /// Pulls the next temporary estimate name.
    /// </summary>
    /// <param name="profileCode">XM profile code.</param>
    /// <param name="onComplete">Callback function that returns the next temporary estimate name.</param>
    internal void GetTempProjectNameAsync(string profileCode, [NotNull] Action<string> onComplete) {
        // When the feature is unavailable the callback still runs, with an empty string.
        if(Xm8State.IsAvailable(AvailableEnum.AutoGenProjectNumNoException)) {
            Xm8State.Xm8Tables.Estimate.GenerateNextTemporaryNameAsync(profileCode,onComplete);
        } else {
            onComplete?.Invoke(string.Empty);
        }
    }

    /// <summary>
    /// Returns profiles ordered by display name. A null set of profile codes gives an empty list.
    /// The query is deferred, so profile names are looked up only when the result is enumerated.
    /// </summary>
    internal IEnumerable<ProfileItem> PopulateProfiles() {
        var profileMethods=Xm8State.CoreTables.ProfileMethods;
        string[] profileCodes=Xm8State.CoreTables.GetValidProfiles();
        if(profileCodes==null) {
            return new List<ProfileItem>();
        }
        var profileslist=(from code in profileCodes
                          select new{code,profile=(new ProfileItem(profileMethods.GetProfileName(code),code))}).OrderBy(a=>(a.profile!=null)?a.profile.DisplayName:string.Empty).Select(a=>a.profile);
        return profileslist;
    }

    /// <summary>
    /// Any save error comes back as a string in the callback.
    /// </summary>
    internal void SaveXm8State([NotNull] Action<string> onComplete) {
        ((IBaseState)Xm8State).Save(out string error);
        onComplete?.Invoke(error);
    }


  /// <summary>
  /// Object with all data and methods used to manage the AdminDownload button list.
  /// </summary>
  [NotNull]
  internal ButtonListModel AdminDownloadButtonList { get; private set; }


  [NotNull]
  internal ButtonController AddNewProjectButton { get; set; }
  [NotNull]
  internal ButtonController AdminDownloadButton { get; set; }
  [NotNull]
  internal ButtonController AddlAdminDownloadButton { get; set; }
  [NotNull]
  internal ButtonController MultiAdminDownloadButton { get; set; }
  [NotNull]
  internal ButtonController OpenExistingButton { get; set; }
  [CanBeNull]
  internal ButtonController RetrieveFromServerButton { get; set; }

  [NotNull]
  internal string CompType {
    // Without the SmartProfile feature this reads as empty, though the setter always writes to the
    // last-used profile.
    [NotNull] get {
      var result=string.Empty;
      if(Xm8State.IsAvailable(AvailableEnum.SmartProfile)) {
        result=Xm8State.ProfileLastUsed.ProfileCompany;
      }
      return result;
    }
    [NotNull] set { Xm8State.ProfileLastUsed.ProfileCompany=value; }
  }


  internal bool IsEstimateBusy { get; set; }

  public bool IsProfileVisible { get; set; }

  internal bool IsProfileBusy { get; set; }

  [NotNull]
  internal string MaskedText { get; set; }

  [NotNull]
  internal string Project { get; set; }

  [NotNull]
  internal string ProjectMask { get; set; }

  [NotNull]
  internal ObservableCollection<ContextMenuController> ProjectTypes { get { return _projectTypes; } }

  [NotNull]
  internal ProjectResult Result { get; set;}

  internal ProfileItem SelectedProfile { get; set; }

  [NotNull]
  internal string SelectedProjectType { get; set; }

  [NotNull]
  internal IXm8State Xm8State { get; private set; }

  /// <summary>
  /// Read from the singleton on every access rather than held by this model.
  /// </summary>
  internal IAdminDownloadHandler AdminDownloadHandler {
    get { return ControlCenterSingleton.Instance.AdminDownloadHandler; }
  }
}
} // end of namespace
#pragma warning restore 1591
