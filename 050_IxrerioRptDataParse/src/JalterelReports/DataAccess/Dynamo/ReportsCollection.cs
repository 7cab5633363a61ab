/*
 * A named list of report entries stored as JSON and parsed back with default Newtonsoft settings.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Sys;
using Newtonsoft.Json;

namespace Ixrerio.Rpt.DataParse.JalterelReports.DataAccess.Dynamo
{
	public class ReportsCollection
	{
		public string collectionId { get; set; }
		public List<ReportIdentifiers> reports{ get; set; }

		/// <summary>
		/// Parse failures are logged with the input string and returned as a failed Result.
		/// </summary>
		public static Result<ReportsCollection> FromValueString(string reportsCollection)
		{
			try
			{
				var collection = JsonConvert.DeserializeObject<ReportsCollection>(reportsCollection);
				return collection.ToResult();
			}
			catch (System.Exception e)
			{
				Logging.Log(Shared.Logging.MessageLevel.Info, $"Tried to parse a ReportsCollection, but failed. This was the string:{System.Environment.NewLine}{reportsCollection}");
				Logging.LogException(e);
				return Result<ReportsCollection>.Fail();
			}
		}

		/// <summary>
		/// Yields one id per entry, in list order, keeping duplicates and nulls.
		/// </summary>
		public string[] GetTemplateIds()
		{
			return reports
				.Select(identifiers => identifiers.compiledTemplateId)
				.ToArray();
		}

		public string Serialize()
		{
			var text = JsonConvert.SerializeObject(this);

			return text;
		}
	}
}
