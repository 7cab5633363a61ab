/*
 * Contract for reading a reports collection by id as a Result, and for writing one under an id.
 */
using Core.Sys;
using Ixrerio.Rpt.DataParse.JalterelReports.DataAccess.Dynamo;

namespace Ixrerio.Rpt.DataParse.JalterelReports.DataAccess
{
	public interface IReportsCollectionsRepo
	{
		Result<ReportsCollection> GetReportsCollection(string reportCollectionId);
		void Set(string collectionId, ReportsCollection reportsCollection);
	}
}
