using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data;

namespace Ixrerio.Interface.ITables
{
  /// <summary>This interface manages Company Header information stored at the Global level of the IXRERIO software.</summary>
  public interface ICompanyHeader : IProfileTable
  {
		/// <summary>Lock a company header so other IXRERIO clients can't Delete() or Update() the company header.</summary>
		bool Lock(string profile, string code, LockTypeEnum lockType, string owner, out string[] lockedBy);

		/// <summary>Lock indication of this instance.</summary>
		bool IsLocked(string profile, string code, LockTypeEnum minLockType);

		/// <summary>Compliment of Lock.</summary>
		bool Unlock(string profile, string code);

    /// <summary>Test for a company header matching both profile and the code of the header.</summary>
    bool Exists(string profile, string code);

    /// <summary>Gets a specific Company Header.</summary>
    bool Get(string profile, string code, out CompanyHeaderDoc doc);

    /// <summary>Adds a new company header or updates an existing one.</summary>
    bool Add(string profile, CompanyHeaderDocData data);

    /// <summary>Adds a new company header. The profile and code are used to generate the .Oid property of the doc. Existing data, if any, is deleted first and doc added.
		/// Note ICompanyHeader does not generate codes for new Company Headers. This is done by the LocalCompanyHeaderRepositoryContainer which is aware of preference settings to
		/// affect code generation.</summary>
    bool Add(string profile, CompanyHeaderDoc doc);

    /// <summary>Duplicates the specified Company Header (if any) and returns a Company Header selection item of the new data.</summary>
    CompanyHeaderSelectionItem Duplicate(string profile, string code);

    /// <summary>Updates an existing company header. If the code specified is different than that in the doc, then existing data, if any, is deleted first and doc added.
    /// The fact that the operation occurs 'in one go' is a bonus of this method. One call proxies over multiple calls under the covers.</summary>
    bool Update(string profile, string code, CompanyHeaderDocData data);

    /// <summary>Updates an existing Company Header. If the code specified is different than that in the doc, then existing data, if any, is deleted first and doc added.</summary>
    bool Update(string profile, string code, CompanyHeaderDoc doc);

    /// <summary>Deletes the specified Company Header.</summary>
    bool Delete(string profile, string code);

    /// <summary>Returns a collection of CompanyHeader selection items.
    /// The returned value is ordered by code.</summary>
    /// <param name="profiles">The profiles list to search for selection items, null means all profiles.</param>
    /// <param name="nullForAllProfilesMeansOnlyValidProfiles">If profiles == null use all valid profiles (PIVs in RegProfileList of the current Profile), not just those valid profiles for the user.</param>
    List<CompanyHeaderSelectionItem> GetSelectionItems(List<string> profiles, bool nullForAllProfilesMeansOnlyValidProfiles);

    /// <summary>Returns a collection of CompanyHeader selection items with only summary information.
    /// The returned value begins with the supplied query, where the query is associated with the name of each CompanyHeader.</summary>
    /// <param name="profiles">The profiles list to search for selection items, null means all profiles.</param>
    /// <param name="query">The query to filter the selection items results by.</param>
    List<CompanyHeaderSelectionItem> GetSearchSelectionItems(List<string> profiles, string query);

    /// <summary>Returns a collection of CompanyHeader selection items.
    /// The returned value is ordered by the supplied value.</summary>
    /// <param name="profiles">The profiles to search for the selection items.</param>
    /// <param name="queryParams">Additional parameters controlling paged queries.</param>
    /// <param name="nullForAllProfilesMeansOnlyValidProfiles">If profiles == null use all valid profiles (PIVs in RegProfileList of the current Profile), not just those valid profiles for the user.</param>
    List<CompanyHeaderSelectionItem> GetSelectionItems(List<string> profiles, bool nullForAllProfilesMeansOnlyValidProfiles, CompanyHeaderPagedQueryParams queryParams);

    /// <summary>Returns a collection of CompanyHeader selection items with only summary information.
    /// The returned value begins with the supplied query, where the query is associated with the name of each CompanyHeader.</summary>
    /// <param name="profiles">The profiles to search for the selection items, profiles == null returned no results.</param>
    /// <param name="queryParams">Additional parameters controlling paged queries.</param>
    List<CompanyHeaderSelectionItem> GetSearchSelectionItems(List<string> profiles, CompanyHeaderPagedQueryParams queryParams);

    /// <summary>Gets all keys from the database and populates the method's parameter with those values.</summary>
    bool AllKeys(out List<CompanyHeaderKey> keys, List<string> profiles);

    /// <summary>Returns a collection of CompanyHeader selection items with only summary information.
    /// The returned value begins with the supplied query, where the query is associated with the name of each CompanyHeader.</summary>
    /// <param name="profiles">The profiles to search for the selection items, profiles == null returned no results.</param>
    /// <param name="queryParams">Additional parameters controlling paged queries.</param>
    /// <param name="onComplete">Callback with results.</param>
    void GetSearchSelectionItemsAsync(List<string> profiles, CompanyHeaderPagedQueryParams queryParams, Action<ObservableCollection<CompanyHeaderSelectionItem>, CompanyHeaderPagedQueryParams> onComplete);

    /// <summary>Asynchronous version of GetSelectionItems().</summary>
    void GetSelectionItemsAsync(List<string> profiles, bool nullForAllProfilesMeansOnlyValidProfiles, Action<ObservableCollection<CompanyHeaderSelectionItem>> onComplete);

    /// <summary>Asynchronous version of GetSelectionItems().</summary>
    void GetSelectionItemsAsync(List<string> profiles, bool nullForAllProfilesMeansOnlyValidProfiles, CompanyHeaderPagedQueryParams queryParams, Action<ObservableCollection<CompanyHeaderSelectionItem>, CompanyHeaderPagedQueryParams> onComplete);

    /// <summary>Asynchronous version of Get().</summary>
    void GetAsync(string profile, string code, Action<byte[]> onComplete);

    /// <summary>Asynchronous version of the AddUpdate() method.</summary>
    void AddUpdateAsync(string profile, string code, CompanyHeaderDocData data, Action<bool> onComplete);

    /// <summary>Asynchronous version of the Delete() method.</summary>
    void DeleteAsync(string profile, string code, Action<bool> onComplete);

    /// <summary>Asynchronous version of the DeleteList() method.</summary>
    void DeleteListAsync(List<CompanyHeaderKey> codes, Action<List<CompanyHeaderKey>> onComplete);

    /// <summary>Asynchronous version of the Duplicate() method.</summary>
    void DuplicateAsync(string profile, string code, Action<CompanyHeaderSelectionItem> onComplete);

    /// <summary>Asynchronous version of the Exists() method.</summary>
    void ExistsAsync(string profile, string code, Action<bool> onComplete);
  }
}
