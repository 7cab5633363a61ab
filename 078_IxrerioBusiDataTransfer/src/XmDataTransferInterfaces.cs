using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using Core.Busi.XactNet;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.MVVM;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Data;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi.DataTransfer
{
    /// <summary>
    /// XM project lifecycle functionality supplied by EstimateManager implementation of this interface
    /// </summary>
    public interface IEstimateManager
    {
        /// <summary>
        /// Created by the process controller.
        /// </summary>
        XnetConnectResults XnetConnectResults { get; }

        /// <summary>
        /// Returns true if a project specified by code in the open estimate manager has this library record, false otherwise
        /// </summary>
        bool IsProjectOpen(string profile, string projCode);

        /// <summary>
        /// Reopens a project that is already loaded as estimate data.
        /// </summary>
        void ReopenProject(EstData estData);

        /// <summary>
        /// Opens a project in the estimate manager
        /// </summary>
        /// <param name="profileCode">The project's profile</param>
        /// <param name="projectCode">The project code</param>
        /// <param name="projectType">The project's type</param>
        /// <param name="valuationType">The valuation type</param>
        /// <param name="valuationId">Valuation Id</param>
        /// <param name="user">The user to own the lock request</param>
        /// <param name="forceReadOnly">A value to force read only access</param>
        /// <param name="openModal">If not async then open as modal. Async have no effect</param>
        /// <param name="destination">Destination for opening workflow</param>
        /// <param name="onComplete">Callback to get triggered after all the logic.</param>
        /// <exception cref="ArgumentException">profileCode is null
        /// or
        /// projectCode is null</exception>
        void OpenProjectAsync(string profileCode, string projectCode, ProjectType projectType,
                              ValuationType valuationType, string valuationId,
                              string user, bool forceReadOnly, bool openModal,
                              EWDestination destination, Action<bool, string> onComplete);

        /// <summary>
        /// Adds a project to the estimate manager
        /// </summary>
        /// <param name="profile">Profile of the project</param>
        /// <param name="project">Project code</param>
        /// <param name="valOnly">Not used</param>
        /// <param name="type">The type of project to add</param>
        /// <param name="valuationType">The type of valuation to add</param>
        /// <param name="open"> </param>
        /// <param name="openModal">if opening the project then open as modal flag</param>
        /// <param name="estData">A preloaded estimate object to use when adding rather then loading from disk</param>
        /// <param name="onComplete">Callback. Triggered with projectCode, profileCode, valuationType, recordType and IsSuccess</param>
        /// <exception cref="ArgumentException"></exception>
        void AddProjectAsync(string profile, string project, bool valOnly, ProjectType type,
                             ValuationType valuationType, bool open, bool openModal,
                             EstData estData,
                             Action<string, string, ValuationType, string, bool> onComplete);

        /// <summary>
        /// Delete a project from ixrerio.
        /// </summary>
        /// <param name="profile">The profile portion of the estimate being deleted</param>
        /// <param name="projCode">The estimate number portion of the estimate being deleted</param>
        /// <param name="autoRefresh">A flag which informs the smartlist if it needs to refresh</param>
        /// <param name="onComplete">Callback.</param>
        /// <exception cref="ArgumentException">profile is null or empty
        /// or
        /// projCode is null or empty</exception>
        void DeleteProjectAsync(string profile, string projCode, bool autoRefresh, Action<bool> onComplete);

        /// <summary>
        /// The callback receives a description of each item that was processed.
        /// </summary>
        void DeleteProjectsAsync(ObservableCollection<EstimateSelectionItem>
                                                              items, Action<ObservableCollection<EstimateDescriptionObject>> onComplete);
        
        /// <summary>
        /// Duplicates the project specified by code in the open estimate manager
        /// </summary>
        void DuplicateProjectAsync(string profileCode, string projectCode, Action<bool, string, string, ProjectType, ValuationType> onComplete);

        /// <summary>
        /// Launches a printing project
        /// </summary>
        /// <param name="estData">Open estimate</param>
        /// <returns>Returns whether the method succeeded</returns>
        bool PrintProjectFromEstimate(EstData estData);

        /// <summary>
        /// Launches a printing project
        /// </summary>
        /// <param name="profile">the profile code</param>
        /// <param name="projCode">the estimate code</param>
        /// <returns></returns>
        bool PrintBlankWO(string profile, string projCode);

        /// <summary>
        /// Transfers selected data
        /// </summary>
        /// <param name="selectedRows"> </param>
        /// <returns>Returns true if action succeed. Otherwise - false.</returns>
        bool DataTransfer(List<SmartListRow> selectedRows);

        /// <summary>
        /// Client can attempt to close and return true if its closing is complete. If not the client will eventually
        /// shut itself down.
        /// Every manager is required to implement this method.
        /// </summary>
        /// <returns>True if the client already completed its shutdown process</returns>
        bool Close(bool forceClose);

        /// <summary>
        /// The number of projects open in this estimate manager
        /// </summary>
        int OpenEstimatesCount { get; }

        /// <summary>
        /// Lets the caller check whether closing is allowed before calling Close.
        /// </summary>
        bool IsSafeToClose();

        /// <summary>
        /// Opens a project
        /// </summary>
        /// <param name="projectType"> </param>
        /// <param name="profileCode">Project's profile (must not be null)</param>
        /// <param name="projCode">Project code (must not be null)</param>
        /// <param name="companyType"></param>
        /// <param name="valuationType"></param>
        /// <returns>Returns whether the method succeeded</returns>
        bool OpenNewProject(int projectType, string profileCode, string projCode, string companyType, ValuationType valuationType);

        void UpdateIdleTimeInCC();

        void SetCulture(string culture);

        /// <summary>
        /// Decides whether an assignment needs a checkpoint price list. reqResult says whether to
        /// get it from XactNet or the server, or to cancel.
        /// </summary>
        bool AssignmentRequiresCheckpointPL(EDPL.EDPL edpl, bool checkFldAsgnCkPL, XnetConnectResults xnetConnectResults, object parent,
                                            out CheckPointPLResultEnum reqResult);
    }

    /// <summary>
    /// XM price list lifecycle functionality supplied by PricingManager implementation of this interface
    /// </summary>
    public interface IPriceListManager
    {
        /// <summary>
        /// Raised when the price list view should refresh.
        /// </summary>
        event VoidDelegate RefreshPriceListEvent;

        [CanBeNull]
        IPrintServices PrintServices { get; }

        bool HasActiveTask { get; set; }

        int OpenPriceListsCount { get; }

        DateTime? LastRefreshTime { get; set; }

        /// <summary>
        /// Write to the action log that this component culture has changed.
        /// For troubleshooting.
        /// </summary>
        void SetCulture([NotNull] string culture);

        /// <summary>
        /// Opens a price list for edit
        /// </summary>
        /// <param name="plCode">code of the pricelist</param>
        /// <returns>true if edit succeeded</returns>
        bool OpenWriter([NotNull]string plCode);

        /// <summary>
        /// Create a new price list
        /// </summary>
        /// <returns>true if creation succeeded</returns>
        bool AddPriceList([CanBeNull]out string name);

        /// <summary>
        /// Merges CheckedOut pricelist with FromPriceList and saves it to server.
        /// </summary>
        /// <param name="sourcePlCode">Fromhaspricelist</param>
        /// <param name="sourceProfileCode">Fromhaspriceprofile</param>
        /// <param name="targetPlCode">Tohaspricelist</param>
        /// <param name="targetProfileCode">Tohaspriceprofile</param>
        /// <param name="onComplete">Called after process has finished</param>
        void CompareMergePriceListAsync([CanBeNull]string sourcePlCode, [CanBeNull]string sourceProfileCode,
                    [CanBeNull]string targetPlCode, [CanBeNull]string targetProfileCode,
                    [CanBeNull]Action<bool, string> onComplete);

        /// <summary>
        /// Adds frequently used pricelists to today's list and visits server to get its data.
        /// </summary>
        /// <param name="plCode">code of the pricelist to be added</param>
        /// <param name="onComplete">Callback</param>
        void FrequentlyUsedPriceListAsync([NotNull] string plCode, [CanBeNull] Action onComplete);

        /// <summary>
        /// Factoring a pricelist
        /// </summary>
        bool FactorPriceList([NotNull] PriceList pl, [NotNull] string name, bool item);

        /// <summary>
        /// Opens print project
        /// </summary>
        /// <param name="pl">PriceList to print</param>
        void PrintPriceList([NotNull] PriceList pl);

        /// <summary>
        /// Transfers the selected price list rows and returns true on success.
        /// </summary>
        bool DataTransferPriceList([NotNull] List<ISmartListRow> selectedRows);

        /// <summary>
        /// Client can attempt to close and return true if its closing is complete. If not the client will eventually
        /// shut itself down.
        /// Every manager is required to implement this method.
        /// </summary>
        /// <returns>True if the client already completed its shutdown process</returns>
        bool Close(bool forceClose);

    }

    /// <summary>
    /// A sub-set of the functionality supplied by the XnetActions in Estimating which the Desktop hosts on
    /// its user interface
    ///
    /// Access to this functionality by higher level code is accomplished by invoking methods on
    /// EstimatingProcessController
    /// 
    /// </summary>
    public interface IXnetCommunication
    {
        event Action RefreshLordeVex;
        event Action ResetTheActivateRegisterConnectButtonTextEvent;

        /// <summary>
        /// Attempts to register with XactNet, if already connected this feature does not do anything (registration cannot take place)
        /// basically register is part of the connect routine, but since connect routine was originally only to connect, not to abort due 
        /// to unsuccessful registration / duplicate serial id or office context, this allows the continuation of the connect routine without 
        /// abort.
        /// </summary>
        /// <param name="onComplete">if not null the caller desires continuation of the process</param>
        /// <param name="forceRegistration">By default the user won't be able to re-register if he already connected, but if we want to tell him it didn't work, we still want him to register.</param>
        void DoRegister(Action onComplete = null, bool forceRegistration = false);

        /// <summary>
        /// Attempts to connect to Xactnet for both real-time and batch functions
        /// </summary>
        void DoConnect(RequestForUsersEnum requestForUsers = RequestForUsersEnum.WorkerOrClaim, Action onComplete = null);

        /// <summary>
        /// Starts the field products as-needed xf folder and mailbox provisioning process
        /// </summary>
        void DoActivate();

        /// <summary>
        /// Starts a critical download to the office
        /// </summary>
        void RequestAssignment();

        /// <summary>
        /// Connects to fulfill download requests
        /// </summary>
        void DoXactNetUpdates();

        /// <summary>
        /// Starts a connection to XactNet to download configuration changes, administrative messages,
        /// and messages regarding the failure/success of earlier data transfers
        /// </summary>
        void DoConfiguration();

        /// <summary>
        /// Creates a smart object manager that reports through the given progress and delegates.
        /// </summary>
        SmartObjectManagerBusi GetSmartObjectManager(IDynamicProgress prog, XfrDelegates xfrDelegates);

        /// <summary>
        /// Return my XfrDelegates
        /// </summary>
        XfrDelegates XfrDelegates { get; }

        /// <summary>
        /// Installs all profiles
        /// </summary>
        void InstallNewProfiles();

        /// <summary>
        /// Upgrades to multiple profiles simultaneously feature
        /// </summary>
        void ManageProfileVersions();
        
        /// <summary>
        /// Displays PriceSelectView to request price list
        /// </summary>
        void RequestPL(Action onComplete);

        /// <summary>
        /// Displays PriceSelectView to request price list
        /// </summary>
        void RequestPL(AddressDoc address, Action onComplete);

        /// <summary>
        /// Displays the dialog for transferring various items by connecting
        /// to one or more targets
        /// </summary>
        void DataTransfer(Action onComplete);

        /// <summary>
        /// Displays a data transfer dialog for selecting types to send
        /// </summary>
        /// <param name="viewmodel">ViewModel where data transfer is requested or null</param>
        void DataTransfer(ViewModelBase<ViewModelBaseEventArgs> viewmodel);

        /// <summary>
        /// Displays the dialog for transferring various items by connecting
        /// to one or more targets
        /// </summary>
        void DataTransfer(IXm8State state, 
            Dictionary<XfrDataType, IEnumerable<ISmartListRow>> typeSelection,
            TransferSelectionEnum limitToType, object objTblOverride, bool sendAutomaticallyToOnline
            );

        /// <summary>
        /// Displays dialog with changes that must be merged
        /// </summary>
        void DataTransferBackup(Action onComplete);

        /// <summary>
        /// Displays upload estimates dialog or not depending on flag
        /// </summary>
        /// <param name="isManual">Whether this invocation is from manual source</param>
        /// <param name="profile">Estimate profile</param>
        /// <param name="projCode">Estimate project code</param>
        void UploadEstimates(bool isManual, string profile, string projCode);

        /// <summary>
        /// Opens the feedback flow.
        /// </summary>
        void OnFeedback();

        /// <summary>
        /// Transfers supplied files
        /// </summary>
        void DropDraggedFiles(IEnumerable<string> files, List<XfrDataType> typesToTransfer, bool isRecentProjects);
    }

    /// <summary>
    /// Provides data for data services methods
    /// </summary>
    public interface IDataTransferSelectionRetriever
    {
        /// <summary>
        /// Get filtered rows from cache
        /// </summary>
        /// <typeparam name="T">Row type</typeparam>
        /// <param name="instance">Instance (Profile GDID) for cache MRU list</param>
        /// <param name="xIdNum">The XactNet ID number for associating these selections with a particular indentity (eg jobnumber, person's name, subject, etc)</param>
        /// <param name="type">Type of requested rows for which internal caching system is accounted</param>
        /// <param name="onComplete">Callback after rows are loaded. Parameter is rows or null if the data was not cached</param>
        void GetSmartlistRows<T>(int instance, long xIdNum, XfrDataType type, Action<IEnumerable<T>> onComplete) where T : ISmartListRow;

        /// <summary>
        /// Gets displayable rows for transfer dialog table
        /// </summary>
        /// <param name="instance">Instance (Profile GDID) for cache MRU list</param>
        /// <param name="xIdNum">The XactNet ID number for associating these selections with a particular indentity (eg jobnumber, person's name, subject, etc)</param>
        /// <param name="type">Type of requested rows for which internal caching system is accounted</param>
        /// <param name="param">Contains criteria for filtering, sorting and paging</param>
        /// <param name="filterDoc">Data Filter upon which the selections are being made</param>
        /// <param name="onComplete">Callback after rows are loaded. Parameters are list of filled rows and filtered parameters</param>
        void GetPagedSmartListRow(int instance, long xIdNum, XfrDataType type, [NotNull] PagedQueryParams param,
            ProjFilterDoc filterDoc, [NotNull] Action<ObservableCollection<IPagedSmartListRow>, PagedQueryParams> onComplete);

        /// <summary>
        /// Gets system info tables
        /// </summary>
        /// <param name="instance">Instance (Profile GDID) for cache MRU list.</param>
        /// <param name="xIdNum">The XactNet ID number for associating these selections with a particular indentity (eg jobnumber, person's name, subject, etc)</param>
        /// <param name="onComplete">Callback after system info is loaded. Parameters is XfrItems</param>
        void GetSystemXfrItems(int instance, long xIdNum, Action<XfrItems> onComplete);
    }

    /// <summary>
    /// Downloads administrative project data and opens the results.
    /// </summary>
    public interface IAdminDownloadHandler
    {
        event Action<IXm8State, Action<IEnumerable<KeyValuePair<string, string>>>> ShowProjectSLDialog;
        event Action<string> Warning;

        /// <summary>
        /// projects is keyed by project code; onComplete receives a map of results.
        /// </summary>
        void Download([NotNull]Dictionary<string, ECSProjDetails> projects, [NotNull]Action<Dictionary<string, string>> onComplete, bool openAfter, bool fillEstimate);

        /// <summary>
        /// Returns false when the remote version is unsuitable; info carries the details.
        /// </summary>
        bool ValidateRemoteSeverVersion(out string info);

        void OpenProject([NotNull] string profileCode, [NotNull] string projectCode, ProjectType projectType,
                                ValuationType valuationType, [NotNull] string companyType,
                                [NotNull] ProjectResult result, [NotNull] EstimateRecord estimateRecord,
                                bool isRecentProjects, [NotNull] Action<bool, string, string> onComplete);

        /// <summary>
        /// onComplete receives two lists of claim numbers from the Excel import.
        /// </summary>
        void ImportClaimNumbersFromExcel([NotNull]FileInfo file, [CanBeNull]Action<List<string>, List<string>> onComplete);
    }
}
