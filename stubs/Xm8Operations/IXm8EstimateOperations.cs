// Stand-in for IXm8EstimateOperations of the Xm8Operations library (not in the tree, served by no registry): the
// estimate operations a sync-queue task builder is handed (Shared.SyncQueue.Interfaces' IEstimateQueueTaskBuilder)
// and CustomForms.Shared's AddFormsModel asks for the program state and the forms it may add.
// Members are added as their callers name them.
using System.Collections.Generic;
using Core.Sys;
using Jalterel.Core.Project;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables;

namespace Xm8Operations
{
    /// <summary>The estimate operations handed to the sync queue's task builders and tasks.</summary>
    public interface IXm8EstimateOperations
    {
        /// <summary>The program state (tables, user, profile) the operations work in.</summary>
        IXm8State Xm8State { get; }

        /// <summary>The custom forms the current profile, company type, region and instance may add on the platform.</summary>
        List<CustomFormSelectionItem> GetCustomFormSelectionItems(Platform platform);

        // What Shared.SyncQueue's estimate queue and tasks (181) call, in the forms Shared's Xm8EstimateOperations has.

        /// <summary>The profile and project code of the project with this GUID.</summary>
        void GetProfileAndProjectCodes(string projectGUID, out string profileCode, out string projectCode);

        /// <summary>The key of the project with this profile and project code.</summary>
        EstimatePrimaryKey GetEstKey(string profileCode, string projectCode);

        /// <summary>The key of the project with this GUID.</summary>
        EstimatePrimaryKey GetEstKey(string projectGUID);

        /// <summary>The estimate's extended record (with its notes); false when the project is not stored (Shared.Project's
        /// DBProjectNotesGetter).</summary>
        bool GetEstimateRecordEx(EstimatePrimaryKey estKey, out EstimateRecordEx recordEx);

        /// <summary>True when the project is gone or no longer this user's to send (lock broken, closed, reassigned).</summary>
        bool HasOwnershipChanged(EstimatePrimaryKey estKey);

        /// <summary>Marks the project's lock as broken.</summary>
        void SetBrokenLockProjectStatus(EstimatePrimaryKey estKey);

        /// <summary>Marks the project closed.</summary>
        void SetClosedProjectStatus(EstimatePrimaryKey estKey);

        /// <summary>Removes the project from the local database.</summary>
        bool DeleteEstimateFromDB(EstimatePrimaryKey estKey);

        /// <summary>Loads the project's document; null with the reason when it cannot.</summary>
        EstData LoadEstDataFromTable(EstimatePrimaryKey estKey, out string reason);

        /// <summary>The project's stored document bytes.</summary>
        byte[] LoadEstBytesFromTable(EstimatePrimaryKey estKey);

        /// <summary>Records who has the project checked out and when it was last synced.</summary>
        void UpdateEstimateRecord(EstimatePrimaryKey estKey, string checkedOutBy = null, XWDateTime lastDateTimeSynced = null);

        /// <summary>Stores the project document the server sent.</summary>
        void SyncProjectDoc(byte[] projectEstData, EstimatePrimaryKey estKey);

        /// <summary>Saves the project document.</summary>
        bool SaveEstimate(EstData estData);

        /// <summary>True when the server refused the project because its write lock failed.</summary>
        bool IsResponseWriteLockFailure(ProjectResponse response);

        // What Shared's ScopeTypeModel and ProjectDuplicator (281) call, in the forms Shared's Xm8EstimateOperations has.

        /// <summary>The scope type translation dictionaries (the global profile data's TrnPCodeTranslations).</summary>
        Dictionary<string, Dictionary<string, string>> GetScopeTypeItems();

        /// <summary>True when the profile holds a project with this code.</summary>
        bool ProjectExists(string profileCode, string projectCode);

        /// <summary>The project code mask of the profile.</summary>
        string GetMaskForProfile(string profile);

        // What Shared.Project's models call, in the forms Shared's Xm8EstimateOperations has.

        /// <summary>True when the feature is available to the program.</summary>
        bool IsAvailable(Jalterel.Core.Project.AvailableEnum available);

        /// <summary>The program's translator.</summary>
        Core.Interface.ITables.Translator Translator { get; }

        /// <summary>The dates the estimate's date page offers, for an assignment or not.</summary>
        List<Ixrerio.Busi.DateIdent> GetAvailableDateIdents(bool isAssignment);

        /// <summary>The estimate's contact slots the personnel page lists (Shared's Xm8EstimateOperations has it).</summary>
        List<Ixrerio.Busi.ContactIdent> GetContactIdentities(EstData estData);

        // The report text page's tables and model statements (Shared's Xm8EstimateOperations has them).

        /// <summary>The text of the profile's model opening statement of that name (empty when there is none).</summary>
        string GetModelOpeningStatementText(string profileCode, string name);

        /// <summary>The model opening statement table.</summary>
        IModelOpeningStatement GetModelStatements();

        /// <summary>The company header table.</summary>
        ICompanyHeader GetCompanyHeader();

        /// <summary>The calculation in the translator's display form (as it was when there is no translator).</summary>
        string CalcToDisplay(string calc);

        /// <summary>Makes the profile current (remembering the one it replaces); false when the state refuses it.</summary>
        bool ChangeProfile(string profileCode);

        // A new estimate (ProjectModel.CreateEstimate; Shared's Xm8EstimateOperations has them).

        /// <summary>A new unique project code for the profile (dated, with the state's next free name).</summary>
        string GenerateProjectCode(string profileCode);

        /// <summary>A new estimate of that code in the profile.</summary>
        EstData CreateNewEstimate(string profileCode, string projectCode);

        /// <summary>Fills the new estimate's defaults (price list, grouping) from the profile.</summary>
        void FillEstimateDefaults(EstData estData);

        /// <summary>Makes the profile current before the last ChangeProfile current again.</summary>
        bool RevertProfile();

        /// <summary>The program's XactNet address.</summary>
        string GetXactnetAddress();

        /// <summary>True when the current profile has forms (its own or the form templates') to add on the platform.</summary>
        bool HasForms(Platform platform);
    }
}
