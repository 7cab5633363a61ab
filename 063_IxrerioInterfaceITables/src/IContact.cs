using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Data.Contact;

namespace Ixrerio.Interface.ITables
{
  /// <summary>Ixrerio and Mobile have their own versions of Contact. Right now the mobile version isn't profile specific and doesn't have
  /// LockKeeper since only Contacts work that way and not Companies. In the future we may want to add that ability and move this interface to
  /// Core.Interface.IContact.</summary>
  public interface IContact : IXm8InstanceTable
	{
    /// <summary>Lock this table so others can not Delete() or Update() contacts or Companies. Of note you can only lock Contacts
    /// within the context of a Company. If the company doesn't exist it is added as a ContactCompanyDoc of the specified type.</summary>
    bool Lock(ContactTypeEnum type, [NotNull]string code, LockTypeEnum lockType, [CanBeNull]string owner, [CanBeNull]out string[] lockedBy);

		/// <summary>Lock indication of this instance of the 'type' provided.</summary>
		bool IsLocked(ContactTypeEnum type, [NotNull]string code, LockTypeEnum minLockType);

    /// <summary>Compliment of Lock.</summary>
    bool Unlock(ContactTypeEnum type, [NotNull]string code);

    /// <summary>Test for a contact matching the code that also matches the the ContactTypeEnum, when a code is supplied.
    /// If the code is null, simply test for the existence of ANY data of the ContactTypeEnum.</summary>
    bool Exists(ContactTypeEnum type, [CanBeNull]string code);
    
    /// <summary>Attemps to add a new Contact. Uses the Type indicated by type, and the full text name value in 'code'.</summary>
    /// <returns>Returns false with a debug assert (with more detailed message) or with reason for failure, else true and adds new data or updates existing contact with values of sum.</returns>
    bool AddIfNotExist(ContactTypeEnum type, [NotNull]string code);

    /// <summary>Delete one contact of a given Type. If code is null, all contacts of the specified type are deleted.</summary>
    bool Delete(ContactTypeEnum type, [CanBeNull]string code);

	  /// <summary>Delete a list of contacts with a single SQL statement.</summary>
	  bool Delete(List<ContactKeyItem> keys);

	  /// <summary>Wrapper for UpdateDoc(type, code, etc.) that sets guts of data and calls UpdateDoc(type, string, ContactDoc).</summary>
	  bool UpdateDoc(ContactTypeEnum type, [NotNull]string code, [NotNull]ContactDocData data);

		/// <summary>Update the contents of the specified contact to that of the specified doc. The XactNetAddress is used in
		/// the WHERE clause. The Type is extracted from the 'code' supplied.</summary>
		bool UpdateDoc(ContactTypeEnum type, [NotNull]string code, [NotNull]ContactDoc doc);

		/// <summary>The output doc is newed if it is null. You'd pass in de-serialized data if you've already cached the xml
		/// that wa retrieved and passed into your own contact wrapper doc. The out DOC is one version lower than
		/// the current version, although th new doc's own version text properties will hold the correct data.</summary>
		bool SelectDoc(ContactTypeEnum type, [NotNull]string code, out ContactDoc doc);

    /// <summary>Identical to SelectDoc, but returns ContactDocData which decouples version and other version independent data.
    /// NOTE: The record.Doc is an object of the type depicted by the PropSection property.</summary>
    bool Get(ContactTypeEnum type, [NotNull]string code, out ContactRecord record);

	  /// <summary>Generate a unique contact code (i.e. one that is not in the database).</summary>
		string GenerateCode(ContactTypeEnum type, [NotNull]string name, int length);

    /// <summary>The selection items are all Contact matching the ones in the types collection.
    /// Returns ALL data in the database for the 'type' indicated. Callers should cache this unless
    /// they are deleting/updating someone.</summary>
    List<ContactSelectionItem> GetSelectionItems([CanBeNull]ContactTypeEnum[] types);

    /// <summary>The selection items all begin with the current query text.</summary>
    List<ContactSelectionItem> GetSearchSelectionItems([CanBeNull]ContactTypeEnum[] types, string query);

		/// <summary>This method is the same as its existing call except paging is used to restrict results.</summary>
		List<ContactSelectionItem> GetSelectionItems([CanBeNull]ContactTypeEnum[] types, ContactPagedQueryParams queryParams);

		/// <summary>This method is the same as its existing call except paging is used to restrict results.</summary>
		List<ContactSelectionItem> GetSearchSelectionItems([CanBeNull]ContactTypeEnum[] types, string query, ContactPagedQueryParams queryParams);
		
    /// <summary>Migration helper method for MIL to convert all Contact.xml datato their newest format. This is the only Contact method not async that
    /// returns ALL data as a list.</summary>
    bool AllDocs([CanBeNull]ContactTypeEnum[] types, List<ContactDoc> docs);

    /// <summary>Async unconstrained select for the objects view base selection items.</summary>
    void GetSelectionItemsAsync(ContactTypeEnum[] types, [NotNull]Action<ObservableCollection<ContactSelectionItem>> onComplete);

    /// <summary>Async version of Get().</summary>
    void GetAsync(ContactTypeEnum type, [NotNull]string code, [NotNull]Action<ContactRecord> onComplete);

    /// <summary>Async version of DeleteList.</summary>
    void DeleteListAsync([NotNull]List<ContactKeyItem> keys, [NotNull]Action<ObservableCollection<string>> onComplete);

    /// <summary>Async version of Add/UpdateIfValid.</summary>
    void AddOrUpdateIfValidAsync(ContactTypeEnum type, bool isEditing, [NotNull]string code, ContactDocData data, [NotNull]Action<string> onComplete);

		/// <summary>Async version of GenerateCode.</summary>
		void GenerateCodeAsync(ContactTypeEnum type, [CanBeNull]string name, int length, [NotNull]Action<string> onComplete);

    /// <summary>Async version of SelectDoc(). Get/Select biffer here in that Get() returns ALL data on the object (to cope with differing versions) and Select(),
    /// the raw xml should only be used presdantically because of the "current app only version" issue we have with behind cendaes clients. See contact code for more comments if need be.</summary>
    void SelectDocAsync(ContactTypeEnum type, [NotNull]string code, [NotNull]Action<byte[]> onComplete);

	  /// <summary>
	  /// This is the async form of Exists. A null code tests whether any contact of the given type
	  /// exists, instead of testing one particular contact.
	  /// </summary>
	  void ExistsAsync(ContactTypeEnum type, [CanBeNull]string code, [NotNull]Action<bool> onComplete);

		/// <summary>This method is the same as its existing call except paging is used to restrict results and a callback is used.</summary>
		void GetPagedSelectionItemsAsync(ContactTypeEnum[] types, ContactPagedQueryParams queryParams, [NotNull]Action<ObservableCollection<ContactSelectionItem>, ContactPagedQueryParams> onComplete);
	}
}
