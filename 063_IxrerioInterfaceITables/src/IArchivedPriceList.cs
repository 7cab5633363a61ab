using System.Collections.Generic;
using Core.Interface.ITables;
using Ixrerio.Data.PLDoc;

namespace Ixrerio.Interface.ITables
{
  /// <summary>This table houses 'archived' versions of Price List objects. No profile or company context. Presently this is only used by the mobile appliation.</summary>
  public interface IArchivedPriceList : IXm8InstanceTable
  {
    /// <summary>Lock this table so others can not Delete() or Update them.</summary>
    bool Lock(string name, LockTypeEnum lockType, string owner, out string[] lockedBy);

    /// <summary>Lock indication of this instance.</summary>
    bool IsLocked(string name, LockTypeEnum minLockType);
	    
    /// <summary>Compliment of Lock.</summary>
    bool Unlock(string name);

    /// <summary>Return true if the specified Price List is in the table.</summary>
    bool Exists(string name);

    /// <summary>Add doc to the database.</summary>
    bool Add(PLDoc doc);

    /// <summary>Delete the Price List from the database.</summary>
    bool Delete(string name);

    /// <summary>Return false if not found. Note name is actually check against the fiull path names of the PLs stored, but the name is relative to the Price List Repository.</summary>
    bool SelectDoc(string name, out PLDoc doc, out string reason);

    /// <summary>Update the data values of a Price List in the table.</summary>
    bool UpdateDoc(string name, PLDoc doc);

    /// <summary>Get the selection items given the list of profiles. 'profiles' may be null which indicates no profiles should be searched, just the PLRepositoryPath for the current profile.</summary>
    List<ArchivedPriceListSelectionItem> GetSelectionItems(List<string> profiles, string name);
  }
}
