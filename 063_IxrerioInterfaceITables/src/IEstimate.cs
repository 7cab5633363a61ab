/*
 * Declares the contract for a profile-scoped table of estimates, combining IProfileTable and
 * IUserCode. Most members are keyed by a profile plus an estimate name or code, and several have a
 * twin keyed by project ID, named with ByProjectTask. Synchronous members report success as a bool
 * and pass data back through out parameters. Each Async member returns void and delivers its
 * result to an onComplete callback. Filtering appears both as settable instance properties
 * (FilterDoc, Filter) and as ConstructFilteredCopy, which returns an IEstimate for a given filter
 * document.
 */
using System;
using System.Collections.Generic;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Interface.ITables
{
    public interface IEstimate:IProfileTable , IUserCode
    {
        string PartialName { get; set; }
        bool HideValuations { get; set; }
        /// <summary>
        /// Filter document held on the instance; it sits beside the Filter flag and the
        /// ActivateFilterIfNecessary and ResetFilter members below.
        /// </summary>
        ProjFilterDoc FilterDoc { get; set; }
        bool Filter { get; set; }
        /// <summary>
        /// Takes a filter document and returns an IEstimate, so the result can be queried through
        /// every member of this same interface.
        /// </summary>
        IEstimate ConstructFilteredCopy(ProjFilterDoc projFilterDoc);
        /// <summary>
        /// The bool reports whether the lock was granted, and the lockedBy out array is the channel
        /// for naming current holders.
        /// </summary>
        bool Lock(string profile, string name, LockTypeEnum lockType, string owner, out string[] lockedBy);
        /// <summary>
        /// Takes a minimum lock type instead of an exact one, unlike Lock, which takes the type to
        /// request.
        /// </summary>
        bool IsLocked(string profile, string name, LockTypeEnum minLockType);
        /// <summary>
        /// Same lock check keyed by project ID rather than estimate name.
        /// </summary>
        bool IsLockedByProjectTask(string profile, string projectID, LockTypeEnum minLockType);
        bool Unlock(string profile, string name);

        void ActivateFilterIfNecessary();
        void ResetFilter();
        /// <summary>
        /// Takes a greaterThanName bound and returns a single code string, so a caller can pass a
        /// previous result back in to move forward.
        /// </summary>
        string GetFirstCode(string profile, string greaterThanName);

        /// <summary>
        /// The atMost argument bounds the count the caller asks for; CountAsync takes the same
        /// three arguments and hands the int to its callback.
        /// </summary>
        int Count(string profile, string user, int atMost);
        bool AnyExist(string profile);
        bool Exists(string profile, string code);
		/// <summary>
		/// Unlike most members here it takes no profile or code, so any key must come from the
		/// document, the state object or the implementation.
		/// </summary>
		bool Add(IXm8State xm8State, ProjectDoc doc);
	    /// <summary>
	    /// The out alreadyExists flag is reported alongside the bool result, so a caller can see
	    /// whether the record was already there.
	    /// </summary>
	    bool AddIfNotExist(string profile, string code, out bool alreadyExists);
		bool AddIfNotExist(string profile, string name, string user, out bool alreadyExists);
	    bool Delete(string profile, string code);
	    bool DeleteByProjectTask(string profile, string projectID);

        bool UpdateDoc(IXm8State xm8State, string profile, string code, ProjectDoc doc);
		bool UpdateDocByProjectTask(IXm8State xm8State, string profile, string projectID, ProjectDoc doc);
		/// <summary>
		/// Needs both the ProjectDoc and the extended record, plus the state object, in addition to
		/// the profile and name key.
		/// </summary>
		bool UpdateRecordEx(IXm8State xm8State, ProjectDoc doc, string profile, string name, EstimateRecordEx record);
        bool UpdateRec(string profile, string name, EstimateRecord rec);

		/// <summary>
		/// doc is an input, not an out parameter, so the caller creates the ProjectDoc before the
		/// call; failIfNull and the out reason shape how a missing document is reported.
		/// </summary>
		bool SelectDoc(string profile, string code, ProjectDoc doc, bool failIfNull, out string reason);
		
		/// <summary>
		/// zippedFiles may be null, and both outputs are marked as possibly null, so callers check
		/// the bool before using bytes or reason.
		/// </summary>
		bool SelectDocBytes([NotNull] string profile, [NotNull] string name, [CanBeNull] List<string> zippedFiles, [CanBeNull] out byte[] bytes, [CanBeNull] out string reason);
		bool SelectDocByProjectTask(string profile, string projectID, ProjectDoc doc, bool failIfNull, out string reason);
	    bool SelectOtherDoc(string profile, string code, out ProjectOtherDoc doc);
	    bool UpdateOtherDoc(string profile, string code, ProjectOtherDoc doc);
		bool Get(string profile, string code, out EstimateRecord record);
	    bool GetByProjectTask(string profile, string projectID, out EstimateRecord record);
	    bool GetRecords(string profile, out EstimateRecord[] records);
        bool FilteredGet(string profile, string code, out EstimateRecord record);
		bool GetRecordEx(IXm8State state, ProjectDoc doc, string profile, string name, out EstimateRecordEx record);
		/// <summary>
		/// Looked up by two Xn identifiers and a project type rather than by profile; isQR is a
		/// nullable bool, so null is a third value besides true and false.
		/// </summary>
		bool GetByXn(string xnID, string xnID2, ProjectType type, bool? isQR, out EstimateRecord record);
	    /// <summary>
	    /// Returns three related names through separate out strings from one profile and name.
	    /// </summary>
	    bool GetAssociatedEstimates(string profile, string name, out string estimate, out string valuation, out string xactInfo);

	    bool GetEstimateForValuation(string profile, string valuationName, out EstimateRecord record);
        bool GetEstimateForXactInfo(String profile, String xactInfoName, out EstimateRecord record);

        List<EstimateSelectionItem> GetSelectionItems(string profile, string name);
		List<EstimateSelectionItem> GetSelectionItems(string profile, string name, EstimatePagedQueryParams queryParams);
	    /// <summary>
	    /// Three overloads follow: no arguments, paging parameters that may be null, and paging
	    /// parameters plus a TimeZoneInfo.
	    /// </summary>
	    List<EstimateSelectionItem> GetFilteredSelectionItems();
	    List<EstimateSelectionItem> GetFilteredSelectionItems([CanBeNull]EstimatePagedQueryParams searchParams);
		List<EstimateSelectionItem> GetFilteredSelectionItems(EstimatePagedQueryParams queryParams, TimeZoneInfo tzi);
        List<EstimateSelectionItem> GetUnfilteredSelectionItems(EstimatePagedQueryParams queryParams);
		/// <summary>
		/// Lists selection items for the supplied keys and user rather than for a profile;
		/// searchParams may be null.
		/// </summary>
		List<EstimateSelectionItem> GetRecentProjectsSelectionItems(IEnumerable<EstimateKeyItem> keys, string user, [CanBeNull] EstimatePagedQueryParams searchParams);
        List<EstimateUserSelectionItem> GetEstimateUserSelectionItems(bool allUsers);

        /// <summary>
        /// The archive table is passed in by the caller, and RestoreEstimate below takes the same
        /// table plus a newName for the restored estimate.
        /// </summary>
        bool ArchiveEstimate(string profile, string name, IArchivedEstimate archiveTbl, ProjectDoc estData,out string reason);
		bool RestoreEstimate(IXm8State xm8State, string profile, string name, string newName, IArchivedEstimate archiveTbl, ProjectDoc estData, out string reason);

		/// <summary>
		/// Unlike most members the out parameter comes first and the profile second.
		/// </summary>
		bool AllKeys(out List<EstimateKeyItem> keys, string profile);
		bool GenerateNextTemporaryName(string profile, out string estCode);

		List<EstimateAttachedDocumentSelectionItem> GetAttachedDocumentsSelectionItems(string profile, string estimateName);
		AttachedDocument GetAttachedDocument(string profile, string estimateName, string fileName);
		void AddAttachedDocuments(IXm8State xm8State, string profile, string estimateName, AttachedDocuments attachedDocuments);
		/// <summary>
		/// Overload that also reports the added documents as selection items through an out list.
		/// </summary>
		void AddAttachedDocuments(IXm8State xm8State, string profile, string estimateName, AttachedDocuments attachedDocuments, out List<EstimateAttachedDocumentSelectionItem> addedDocuments);
		void DeleteAttachedDocuments(IXm8State xm8State, string profile, string estimateName, ICollection<string> fileNames);

		/// <summary>
		/// XactNet attachments are addressed by integer ids, while the attached documents above are
		/// addressed by file name.
		/// </summary>
		List<EstimateXactNetAttachmentDocumentSelectionItem> GetXactNetAttachmentDocumentsSelectionItems(string profile, string estimateName);
		AttachmentDoc GetXactNetAttachmentDocument(string profile, string estimateName, int id);
		void DeleteXactNetAttachmentDocuments(IXm8State xm8State, string profile, string estimateName, ICollection<int> ids);
        
		/// <summary>
		/// estimates may be null, but the completion callback must not be.
		/// </summary>
		void CheckForExistingItemsAsync(string profile, [CanBeNull] IEnumerable<string> estimates, [NotNull] Action<IEnumerable<string>> OnCheckExistingItemsComplete);
		void AddAsync(IXm8State xm8State, ProjectDoc doc, Action<bool> onComplete);
		void GetRecordExAsync(IXm8State state, ProjectDoc doc, string profile, string name, Action<EstimateRecordEx> onComplete);
		void UpdateRecordExAsync(IXm8State xm8State, ProjectDoc doc, string profile, string name, EstimateRecordEx record, Action<bool> onComplete);
		void UpdateDocAsync(IXm8State state, string profile, string name, ProjectDoc doc, Action<bool> onComplete);
        void UpdateRecordAsync(string profile, string name, EstimateRecord record, Action<bool> onComplete);

	    /// <summary>
	    /// Argument order is name then profileCode, the reverse of the synchronous SelectDoc, which
	    /// takes the profile first.
	    /// </summary>
	    void SelectDocAsync(string name, string profileCode, bool failOnNull, Action<bool, ProjectDoc> onComplete);
		void GetAllActivitiesForEstimatesAsync(bool failOnNull, Action<System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.ClaimDoc.ActivityDoc>> onComplete);
	    /// <summary>
	    /// Takes a userCode for checkout, and its callback receives a string and the document
	    /// instead of a bool.
	    /// </summary>
	    void SelectDocWithCheckoutAsync(string name, string profileCode, string userCode, bool failOnNull, Action<string, ProjectDoc> onComplete);
		/// <summary>
		/// Overload where the caller supplies the ProjectDoc, and the callback receives a success
		/// flag, the document and a string.
		/// </summary>
		void SelectDocAsync(string name, ProjectDoc doc, string profileCode, bool failOnNull, Action<bool, ProjectDoc, string> onComplete);
        void SelectEstimateDocAsync(EstimateDoc estimateDoc, string name, string profileCode, bool failOnNull, Action<bool, EstimateDoc, string> onComplete);
	    void SelectDocBytesAsync([NotNull] string profile, [NotNull] string name, [CanBeNull] List<string> zippedFiles, [NotNull] Action<bool, byte[], string> onComplete);
	    void GetFilterSelectionItemsAsync([CanBeNull]EstimatePagedQueryParams searchParams, [NotNull] Action<IEnumerable<EstimateSelectionItem>, EstimatePagedQueryParams> onComplete);
		void GetFilterSelectionItemsAsync([NotNull] Action<IEnumerable<EstimateSelectionItem>> onComplete);
		void GetSelectionItemsAsync(string profile, string name, Action<IEnumerable<EstimateSelectionItem>> onComplete);
		void GetRecentProjectsSelectionItemsAsync(IEnumerable<EstimateKeyItem> keys, string user, [CanBeNull] EstimatePagedQueryParams searchParams, Action<IEnumerable<EstimateSelectionItem>> onComplete);
		void GenerateNextTemporaryNameAsync(string profileCode, Action<string> onComplete);
		/// <summary>
		/// Takes the code first, a useFilter flag, then profileCode; FilteredGetAsync below keeps
		/// the profile-first order.
		/// </summary>
		void ExistsAsync(string code, bool useFilter, string profileCode, Action<bool> onComplete);
		void GetAsync(string code, string profileCode, Action<bool, EstimateRecord> onComplete);
	    void GetRecordsAsync(string profileCode, Action<EstimateRecord[]> onComplete);
		void FilteredGetAsync(string profile, string projCode, Action<bool, EstimateRecord> onComplete);

		/// <summary>
		/// Takes a collection of estimates and hands a collection of the same element type back to
		/// the callback.
		/// </summary>
		void DeleteMultipleAsync(System.Collections.ObjectModel.ObservableCollection<EstimateDescriptionObject> estimates, Action<System.Collections.ObjectModel.ObservableCollection<EstimateDescriptionObject>> onComplete);
		void DeleteAsync(string profile, string code, Action<bool> onComplete);
		void CountAsync(string profile, string user, int atMost, Action<int> onComplete);

		void GetAttachedDocumentsSelectionItemsAsync(string profile, string estimateName, Action<System.Collections.ObjectModel.ObservableCollection<EstimateAttachedDocumentSelectionItem>> onComplete);
		void GetAttachedDocumentAsync(string profile, string estimateName, string fileName, Action<AttachedDocument> onComplete);
		void GetAttachedDocumentsAsync(string profile, string estimateName, IEnumerable<string> fileNames, Action<AttachedDocuments> onComplete);
		void AddAttachedDocumentsAsync(IXm8State xm8State, string profile, string estimateName, AttachedDocuments attachedDocuments, Action<System.Collections.ObjectModel.ObservableCollection<EstimateAttachedDocumentSelectionItem>> onComplete);
		/// <summary>
		/// The callback takes no arguments, so completion carries no success flag;
		/// DeleteXactNetAttachmentDocumentsAsync behaves the same way.
		/// </summary>
		void DeleteAttachedDocumentsAsync(IXm8State xm8State, string profile, string estimateName, ICollection<string> fileNames, Action onComplete);

		void GetXactNetAttachmentDocumentsSelectionItemsAsync(string profile, string estimateName, Action<System.Collections.ObjectModel.ObservableCollection<EstimateXactNetAttachmentDocumentSelectionItem>> onComplete);
		void GetXactNetAttachmentDocumentAsync(string profile, string estimateName, int id, Action<AttachmentDoc> onComplete);
		void DeleteXactNetAttachmentDocumentsAsync(IXm8State xm8State, string profile, string estimateName, ICollection<int> ids, Action onComplete);

		void IsLockedAsync(string profile, string name, LockTypeEnum minLockType, Action<bool> onComplete);
		/// <summary>
		/// The callback receives the granted flag and a string array, mirroring the bool result and
		/// lockedBy out parameter of Lock.
		/// </summary>
		void LockAsync(string profile, string name, LockTypeEnum lockType, string owner, Action<bool, string[]> onComplete);
		void UnlockAsync(string profile, string name, Action<bool> onComplete);

        void GetEstimateUserSelectionItemsAsync(bool allUsers, Action<System.Collections.ObjectModel.ObservableCollection<EstimateUserSelectionItem>> onGetItemsComplete);
    }
}
