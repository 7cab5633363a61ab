/*
 * Declares the contract for managing estimate projects identified by profile and project code:
 * opening, adding, deleting, duplicating, printing, transferring and closing them, plus culture
 * and caching state. Operations come in three styles: Task-returning methods, void methods that
 * report through an Action callback, and synchronous methods returning bool or a result object.
 */
using System;
using System.Threading.Tasks;
using Core.Data;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Interface.ITables;
using System.Windows;
using System.Collections.ObjectModel;
using Jalterel.Core.Project;
using Ixrerio.Busi.Transfer;

namespace Ixrerio.Busi.Windows
{
    public interface IEstimateManager
    {
        bool IsProjectOpen(string profile, string projCode);
        Task<string> OpenProjectAsync(string profileCode, string projectCode, ProjectType projectType, string user, bool openModal = false, EWDestination destination = default(EWDestination), bool fromProjectMerge = false);
        /// <summary>
        /// Reports its outcome only through onComplete, which receives two strings, a
        /// ValuationType, a string and a bool; actualParent defaults to null.
        /// </summary>
        void AddProjectAsync(string profile, string project, bool valOnly, ProjectType type, ValuationType valuationType, bool open, bool openModal, EstData estData, Action<string, string, ValuationType, string, bool> onComplete, UIElement actualParent = null);
        DeleteProjectResult DeleteProject(string profile, string projCode, bool autoRefresh, bool forceDelete = true);
        void DeleteProjectsAsync(ObservableCollection<EstimateSelectionItem> items, Action<ObservableCollection<EstimateDescriptionObject>> onComplete);
        void DuplicateProjectAsync(string profileCode, string projectCode, Action<bool, string, string, ProjectType, ValuationType> onComplete, string notes = null);
        bool PrintProjectFromEstimate(EstData estData);
        bool PrintBlankWO(string profile, string projCode);
        bool DataTransfer(System.Collections.Generic.List<SmartListRow> selectedRows);
        XnetConnectResults XnetConnectResults { get; }
        void SetCulture(string culture);
        bool Close(bool forceClose);
        bool Close(bool forceClose, bool forceSave);
        bool CloseProject(string profile, string projCode, bool closeDialogs = false);
        int OpenEstimatesCount { get; }
        bool IsSafeToClose();
        bool IsTaskActive(out string nonActivePiece);
        Task<bool> OpenNewProjectAsync(int projectType, string profileCode, string projCode, string companyType, ValuationType valuationType);

        /// <summary>
        /// Attachment caching is exposed as start and end signals plus a query; the signatures
        /// carry no token, so nothing here links an end to its start.
        /// </summary>
        bool IsEstimateCachingInProgress();
        void SignalStartEstimateAttachmentCaching();
        void SignalEndEstimateAttachmentCaching();

    }
}
