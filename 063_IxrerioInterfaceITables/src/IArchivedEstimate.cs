using System.Collections.Generic;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Interface.ITables
{
  /// <summary>This table houses 'archived' versions of Estimates or Ins (to become 'projects'). Presently this is only used by the mobile appliation.</summary>
  public interface IArchivedEstimate : IProfileTable
  {
		/// <summary>Lock this table so others can not Delete() or Update them.</summary>
		bool Lock(string profileCode, string name, LockTypeEnum lockType, string owner, out string[] lockedBy);

		/// <summary>Lock indication of this instance.</summary>
		bool IsLocked(string profileCode, string name, LockTypeEnum minLockType);

		/// <summary>Compliment of Lock.</summary>
		bool Unlock(string profileCode, string name);

		/// <summary>The prefix of archived project names.</summary>
	  string PartialName { get; set; }

		/// <summary>Return true if the specified Estimate or Ins (project) is in the table.</summary>
		bool Exists(string profileCode, string name);

    /// <summary>Add doc to the database.</summary>
    bool Add(ProjectDoc doc);

    /// <summary>Delete the Estimate/IN from the database.</summary>
    bool Delete(string profileCode, string code);

		/// <summary>Return false if not found.</summary>
		bool SelectDoc(string profileCode, string code, ProjectDoc doc, bool failIfNull, out string reason);

		/// <summary>Update the data values of an Estimate or Ins (project) in the table.</summary>
		bool UpdateDoc(string profileCode, string code, ProjectDoc doc);

		/// <summary>Gets selection items containing summary properties for the XML data each of which was modified after
		/// the specified date and time. Results should be ordered by profile, modified, name.</summary>
		List<ArchivedEstimateSelectionItem> GetSelectionItems(string profileCode, XWDateTime modifiedBefore);

		/// <summary>Gets selection items for the specified profile and name.</summary>
		List<ArchivedEstimateSelectionItem> GetSelectionItems(string profileCode, string name);
	}
}
