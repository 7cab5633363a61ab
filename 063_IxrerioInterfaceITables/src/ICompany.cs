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
  /// <summary>Ixrerio and Mobile have their own versions of Company. Right now the mobile version isn't profile specific and doesn't have
  /// LockKeeper since only Contacts work that way and not Companies. In the future we may want to add that ability and move this interface to
  /// Core.Interface.ICompany.</summary>
  public interface ICompany : IXm8InstanceTable 
  { 
    /// <summary>(Property) Differnt Companies have different types with different Company Code blocks. IXRERIO requires a type of ContactCompanyDoc.IXRERIO (see remarks).
    /// For other types see ContactCompanyDoc {Mobile, Outlook, External}. For opening up the code minimally the rest of the Database
    /// only works with the company types specified. Of note if the type is not in the ContactCompanyDoc enum, or says other code blocks
    /// cannot be used, those companies should never be added to the database - that's the responsibility of the caller.</summary>
    string Type { get; set; }

		/// <summary>Lock a company so other IXRERIO clients can't Delete() or Update()  the company. If the company doesn't exist it is added as the requested ContactCompanyDoc.Type.</summary>
		bool Lock(string code, LockTypeEnum lockType, string owner, out string[] lockedBy);

		/// <summary>Lock indication of this instance.</summary>
		bool IsLocked(string code, LockTypeEnum minLockType);

    /// <summary>Compliment of Lock.</summary>
    bool Unlock(string code);

  	/// <summary>This constructor is to be used when the user intends to make changes to the underlying database. The returned instance will filter
    /// out Companies of all types except that specified (@see Type above). Of note, upon complete 'work' done on the returned instance
    /// calling Save() ensures all RecentCompanies are updated correctly.</summary>
    ICompany ConstructFilteredCopy(string type);

    /// <summary>Test for a company matching the code that also matches the .Type property for this instance of Company.</summary>
    bool Exists(string code);
    
    /// <summary>Adds a new Company or merges the company with data that exists in the database.</summary>
    /// <returns>Returns false with a debug assert (with more detailed message) or with reason for failure, else true and adds new data or updates existing company with values of sum.</returns>
    bool AddIfNotExist(string code);

    /// <summary>Deletes the Company designated by the code specified that matched the current Type.</summary>
    bool Delete(string code);

	  /// <summary>Wrapper for UpdateDoc(code, etc.) that sets guts of data and defaults defaultPerson to doc.ClaimRep.XactNetAddress and calls UpdateDoc(string, CompanyDoc).</summary>
	  bool UpdateDoc(string code, CompanyDocData data);

		/// <summary>Update the contents of the specified company to that of the specified doc.</summary>
		bool UpdateDoc(string code, CompanyDoc doc);

		/// <summary>The view is a struct that has a doc and also version and other version independent data. Of note T must match the Company.Type or an error results.</summary>
		bool SelectDoc<T>(string code, ref T doc) where T : CompanyDoc, new();

    /// <summary>Identical to SelectDoc, but returns CompanyHeaderDocData which decouples version and other version independent data.</summary>
    bool Get(string code, out CompanyRecord record);

    /// <summary>Generate a unique code (i.e. one that is not in the database).</summary>
    /// <remarks>Note 'reseed' comment for typecodes COM and APP in the method body.</remarks>
    string GenerateCode(int length, string name);
    
    /// <summary>The selection items are all Companies matching the current Type.</summary>
    List<CompanySelectionItem> GetSelectionItems();

    /// <summary>The selection items all begin with the current query text prefixed with the current Type.</summary>
    List<CompanySelectionItem> GetSearchSelectionItems(string query);

    /// <summary>This method is the same as its call (no queryParams) except paging is used to restrict results.</summary>
    List<CompanySelectionItem> GetSelectionItems(CompanyPagedQueryParams queryParams);

    /// <summary>This method is the same as its call (no queryParams) except paging is used to restrict results.</summary>
    List<CompanySelectionItem> GetSearchSelectionItems(string query, CompanyPagedQueryParams queryParams);
	    
    /// <summary>Returns all docs that match the company type specified by T. Mostly a migration helper method to convert all contactXmlData in the database
    /// to their newer representations. "all" is invoked after the client migrates so all files are in their current format.</summary>
    bool AllKeys<T>(List<T> docs, string companyType) where T : CompanyDoc, new();

    /// <summary>Async version of GetSelectionItems.</summary>
    /// <param name="type">The values can be the XmlElementNames of any {C}DataDoc subclass, such as ContactCompanyDataDoc, CatProgramDataDoc.. NOTE 'T'.'type' is actually not used. This is because of the change 
    /// made where filtering is by .XactNetAddress. Before the change, you only need to search company types matching type, now there are filters for the various types.</param>
    /// <param name="onComplete">Is callback when complete. data is null for failure.</param>
    void GetSelectionItemsAsync(string type, Action<ObservableCollection<CompanySelectionItem>> onComplete);

    /// <summary>Async version of GenerateCode.</summary>
    /// <param name="length">The length of the code to generate.</param>
    /// <param name="name">A prefix chars of the name are used to make the generated code more memorable. i.e. JONE01 might be a GenerateCode(6, "Joe, Jr.").</param>
    /// <param name="type">The XmlElementName of a {C}DataDoc type. See remarks on GetSelectionItemsAsync regarding filtering (you can't anymore, a .Type filter has no use).</param>
    /// <param name="onComplete">Is callback when complete. data is null for failure.</param>
    void GenerateCodeAsync(int length, string name, string type, Action<string> onComplete);

    /// <summary>Async version of Get(); used to retrieve 'detail' about the company in you want to accommodate version differences.</summary>
    void GetAsync(string type, string code, Action<CompanyRecord> onComplete);

    /// <summary>Async version of Add/UpdateIfValid().</summary>
    void AddOrUpdateIfValidAsync(string type, bool isEditing, string code, CompanyDocData data, Action<string> onComplete);

    /// <summary>Async version of Delete().</summary>
    void DeleteAsync(string code, Action<bool> onComplete);

		/// <summary>Async version of Delete but takes a list of codes to be deleted.</summary>
		void DeleteListAsync(string type, List<string> codes, Action<ObservableCollection<string>> onComplete);

    /// <summary>Async version of SelectDoc().</summary>
    void SelectDocAsync(string type, string code, Action<byte[]> onComplete);

    /// <summary>
    /// This is the async form of Exists. The type argument names the company type used for the
    /// test.
    /// </summary>
    void ExistsAsync(string type, string code, Action<bool> onComplete);

    /// <summary>This method is the same as its call (no queryParams) except paging is used to restrict results and other async callback arg is used.</summary>
    void GetPagedSelectionItemsAsync(string type, CompanyPagedQueryParams queryParams, [NotNull] Action<ObservableCollection<CompanySelectionItem>, CompanyPagedQueryParams> onComplete);
	}
}
