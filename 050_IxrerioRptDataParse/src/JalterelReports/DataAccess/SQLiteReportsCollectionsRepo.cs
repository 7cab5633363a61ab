/*
 * Reads and writes reports collections in a SQLite table, storing each one as its JSON string
 * under the collection id.
 */
using Core.Busi.SmartObjects;
using Core.Sys;
using Ixrerio.Db.Windows.Tables;
using Ixrerio.Rpt.DataParse.JalterelReports.DataAccess.Dynamo;
using ReportsCollectionRecord = Ixrerio.Db.Windows.Records.ReportsCollection;

namespace Ixrerio.Rpt.DataParse.JalterelReports.DataAccess
{
	public class SQLiteReportsCollectionsRepo : IReportsCollectionsRepo
	{
		/// <summary>
		/// There are three failure cases. A null id gives Fail() after a null-argument log, and a
		/// missing row gives Fail("not found") after an info log. Unparsable JSON gives the failed
		/// Result from ReportsCollection.FromValueString.
		/// </summary>
		public Result<ReportsCollection> GetReportsCollection(string reportCollectionId)
		{
			if (reportCollectionId == null)
			{
				Logging.LogNullArgument(nameof(GetReportsCollection), nameof(reportCollectionId));
				return Result<ReportsCollection>.Fail();
			}

			var table = new ReportsCollectionTable();

			ReportsCollectionRecord entityReportsCollection;
			if (table.TryGetReportsCollection(reportCollectionId, out entityReportsCollection))
			{
				var result = ReportsCollection.FromValueString(entityReportsCollection.ReportsCollectionValue);
				return result;
			}

			Logging.Log(Shared.Logging.MessageLevel.Info, $"Tried to get a Reports Collection with an id of {reportCollectionId}, but there wasn't one.");

			return Result<ReportsCollection>.Fail("not found");
		}

		/// <summary>
		/// Null arguments are logged and ignored. An existing row with the same id is replaced. A
		/// false return from AddOrUpdate is only logged, so callers get no signal of the failure.
		/// </summary>
		public void Set(string collectionId, ReportsCollection reportsCollection)
		{
			if (collectionId == null)
			{
				Logging.LogNullArgument(nameof(Set), nameof(collectionId));
				return;
			}

			if (reportsCollection == null)
			{
				Logging.LogNullArgument(nameof(Set), nameof(reportsCollection));
				return;
			}

			var reportsCollectionTable = new ReportsCollectionTable();
			if (!reportsCollectionTable.AddOrUpdate(collectionId, reportsCollection.Serialize()))
			{
				Logging.Log(Shared.Logging.MessageLevel.Info, $"Failed trying to set the Reports Collection with Id {collectionId}");
			}
		}
	}
}
