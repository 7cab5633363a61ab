/*
 * Read-only contract for a collaboration import built on IModel: the CollabItem list, its
 * CollaborationImportType (AdditionalInfo or Receipts), import data and info, state, and the
 * title, error and report texts. No member has a setter.
 */
using System.Collections.Generic;
using Core.Sys;
using Ixrerio.Busi.Collaboration;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.EWD.Model.XactContents.Collaboration
{
	public interface ICollaborationImportModel : IModel
	{
		IEnumerable<CollabItem> Items { get;}

		CollaborationImportType ImportType { get; }

		ImportData ImportData { get; }
		
		IXm8State Xm8State { get; }
		
		CollabImportInfo ImportInfo { get; }
		
		string DialogTitle { get; }
		
		string InformationTitle { get; }
		
		string ImportErrorString { get; }
		
		string ImportReportString { get; }
		
		bool HasItemsNotImported { get; }
	}
}
