/*
 * Collections repository that stores nothing: every lookup returns a failed Result and Set
 * discards its arguments.
 */
using Core.Busi.SmartObjects;
using Core.Sys;
using Ixrerio.Rpt.DataParse.JalterelReports.DataAccess.Dynamo;

namespace Ixrerio.Rpt.DataParse.JalterelReports.DataAccess
{
	public class FailedReportsCollectionsRepo : IReportsCollectionsRepo
	{
		public Result<ReportsCollection> GetReportsCollection(string reportCollectionId)
		{
			return Result<ReportsCollection>.Fail();
		}

		public void Set(string collectionId, ReportsCollection reportsCollection)
		{
		}
	}
}
