/*
 * Stores precompiled templates in a SQLite table keyed by templateId, with the whole template
 * serialized to JSON as the value. Reads look up each requested id, skip ids with no row and parse
 * the rest back. The result can therefore be shorter than the request. AddStarterTemplates seeds
 * the store with collections and templates built from embedded resources, and it hands the
 * collection writes to SQLiteReportsCollectionsRepo.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Sys;
using Newtonsoft.Json;
using Ixrerio.Db.Windows.Tables;
using Ixrerio.Rpt.DataParse.JalterelReports.DataAccess.Dynamo;
using Ixrerio.Rpt.DataParse.JalterelReports.DataAccess.StarterData;
using TemplateRecord = Ixrerio.Db.Windows.Records.PrecompiledHandlebarsTemplate;

namespace Ixrerio.Rpt.DataParse.JalterelReports.DataAccess
{
	public class SQLiteCompiledTemplatesRepo : IHandlebarsCompiledTemplatesRepo
	{
		public PrecompiledHandlebarsTemplate[] GetCompiledTemplates(string[] compiledTemplateIds)
		{
			// A null id array is logged and answered with an empty array rather than an exception.
			if (compiledTemplateIds == null)
			{
				Logging.LogNullArgument(nameof(GetCompiledTemplates), nameof(compiledTemplateIds));
				return new PrecompiledHandlebarsTemplate[0];
			}

			Logging.Log(Shared.Logging.MessageLevel.Info, $"Trying to get Handlebars templates with these Ids: {string.Join(", ", compiledTemplateIds)}.");

			var templatesTable = new PrecompiledHandlebarsTemplateTable();

			var entityTemplates = new List<TemplateRecord>();

			foreach (var compiledTemplateId in compiledTemplateIds)
			{
				TemplateRecord entityTemplate;

				// Ids with no stored row are skipped without a log entry.
				if (templatesTable.TryGetReportsCollection(compiledTemplateId, out entityTemplate))
				{
					entityTemplates.Add(entityTemplate);
				}
			}

			return entityTemplates
				.Select(entityTemplate =>
				{
					// Each stored value goes back through FromValueString, which logs unparsable
					// JSON and returns a failed Result. GetSuccessValues then reduces the Results
					// to the template values.
					return PrecompiledHandlebarsTemplate.FromValueString(entityTemplate.HandlebarsTemplateValue);
				})
				.GetSuccessValues()
				.ToArray();
		}

		/// <summary>
		/// Writes the three embedded collections under their own collectionId values and the four
		/// built-in templates under their templateIds. Both stores use AddOrUpdate, so running this
		/// again overwrites the same keys.
		/// </summary>
		public void AddStarterTemplates()
		{
			var carrierCollection = StarterTemplates.DeserializeResource<ReportsCollection>("Ixrerio.Rpt.DataParse.JalterelReports.DataAccess.StarterData.CarrierCollection.json");
			var insuranceCollection = StarterTemplates.DeserializeResource<ReportsCollection>("Ixrerio.Rpt.DataParse.JalterelReports.DataAccess.StarterData.InsuranceCollection.json");
			var insuranceAuCollection = StarterTemplates.DeserializeResource<ReportsCollection>("Ixrerio.Rpt.DataParse.JalterelReports.DataAccess.StarterData.InsuranceAUCollection.json");
			var estimateOverview = StarterTemplates.CreateEstimateOverview();
			var summaryTotals = StarterTemplates.CreateSummaryTotals();
			var sketchTemplate = StarterTemplates.CreatbrimeRel();
			var sketchImagesTemplate = StarterTemplates.CreateEstimateImages();

			var collectionsRepo = new SQLiteReportsCollectionsRepo();
			collectionsRepo.Set(carrierCollection.collectionId, carrierCollection);
			collectionsRepo.Set(insuranceCollection.collectionId, insuranceCollection);
			collectionsRepo.Set(insuranceAuCollection.collectionId, insuranceAuCollection);

			var templatesRepo = new SQLiteCompiledTemplatesRepo();
			templatesRepo.AddTemplates(new[] {estimateOverview, summaryTotals, sketchTemplate, sketchImagesTemplate});
		}

		public void AddTemplates(PrecompiledHandlebarsTemplate[] reportTemplates)
		{
			if (reportTemplates == null)
			{
				Logging.LogNullArgument(nameof(AddTemplates), nameof(reportTemplates));
				return;
			}

			// Templates are serialized before the try block, so only the table writes below are
			// guarded.
			var entityTemplates = reportTemplates
				.Select(template =>
				{
					return new TemplateRecord()
					{
						HandlebarsTemplateKey = template.templateId,
						HandlebarsTemplateValue = template.Serialize()
					};
				})
				.ToArray();

			// An exception stops the loop and is logged. Records written before it stay stored,
			// and the rest are not written.
			try
			{
				var table = new PrecompiledHandlebarsTemplateTable();
				foreach (var entityTemplate in entityTemplates)
				{
					table.AddOrUpdate(entityTemplate.HandlebarsTemplateKey, entityTemplate.HandlebarsTemplateValue);	
				}
			}
			catch (System.Exception e)
			{
				Logging.LogException(e);
			}
		}
	}
}
