using System;
using Core.Interface.IDatabase;
using Ixrerio.Rpt.DataParse;
using Ixrerio.Rpt.DataParse.JalterelReports.DataAccess;

namespace Ixrerio.MP.EW
{
	/// <summary>
	///     Encapsulates logic to determine if any (supported) reports are present.
	/// </summary>
	internal class ChecksForReports
	{
		/// <summary>
		/// Factory rather than a stored value, so the repository is not queried until a report
		/// check is actually made.
		/// </summary>
		private Func<Core.Sys.Result<Ixrerio.Rpt.DataParse.JalterelReports.DataAccess.Dynamo.ReportsCollection>> GetReportsCollection { get; }

		/// <summary>
		/// Calls the repository on every read, so the answer reflects the reports collection at the
		/// time of asking; a failed result counts as no reports.
		/// </summary>
		internal bool HaveJalterelReports => this.GetReportsCollection().IsSuccess;

		internal ChecksForReports(IReportsCollectionsRepo reportsCollectionRepo, string profileCode)
		{
			// Ensure consistency (and laziness) of ReportsCollection use.
			this.GetReportsCollection = () => reportsCollectionRepo.GetReportsCollection(profileCode);
		}
	}
}
