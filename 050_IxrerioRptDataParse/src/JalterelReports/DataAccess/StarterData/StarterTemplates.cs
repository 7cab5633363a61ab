/*
 * Builds the seed data for the template store from resources embedded in the assembly.
 * DeserializeResource turns a JSON resource into an object such as a ReportsCollection. Each of
 * the four Create methods reads one precompiled .js script into bytes and wraps it in a
 * PrecompiledHandlebarsTemplate with English-only metadata.
 * SQLiteCompiledTemplatesRepo.AddStarterTemplates calls all of them and stores the results.
 */
using System.IO;
using System.Reflection;
using Ixrerio.Rpt.DataParse.JalterelReports.DataAccess.Dynamo;
using Ixrerio.Rpt.DataParse.JalterelReports.ViewModels;
using Newtonsoft.Json;

namespace Ixrerio.Rpt.DataParse.JalterelReports.DataAccess.StarterData
{
	public class StarterTemplates
	{
		/// <summary>
		/// The name must match the manifest resource name exactly, namespace and folder included.
		/// An unknown name gives a null stream, and the StreamReader constructor then throws.
		/// </summary>
		public static T DeserializeResource<T>(string resourceName)
		{
			var assembly = Assembly.GetExecutingAssembly();
			using (var stream = assembly.GetManifestResourceStream(resourceName))
			using (var reader = new StreamReader(stream))
			{
				var template = JsonConvert.DeserializeObject<T>(reader.ReadToEnd());
				return template;
			}
		}

		public static PrecompiledHandlebarsTemplate CreateEstimateOverview()
		{
			byte[] buffer;

			var assembly = Assembly.GetExecutingAssembly();
			// Copying through a MemoryStream gives the script's raw bytes, which
			// GetPlainTextTemplate later decodes as UTF-8.
			using (Stream stream = assembly.GetManifestResourceStream("Ixrerio.Rpt.DataParse.JalterelReports.DataAccess.StarterData.estimateOverview.js"))
			using (var memoryStream = new MemoryStream())
			{
				stream.CopyTo(memoryStream);
				buffer = memoryStream.ToArray();
			}

			// rootTemplateName must equal the key the script registers under Handlebars.templates,
			// because JintHtmlService looks the template up by that name. templateId becomes the
			// storage key, and handlebarsContextType holds the simple class name
			// "FirstHandlebarsContext". reportOptions stays null here, so serialization leaves it
			// out.
			var template = new PrecompiledHandlebarsTemplate()
			{
				precompiledTemplate = buffer,
				handlebarsContextType = typeof(FirstHandlebarsContext).Name,
				reportMetaData = new ReportMetaData()
				{
					reportName = new ReportNames()
					{
						enUS = "Estimate Overview"
					}
				},
				rootTemplateName = "estimateOverview",
				templateId = "Estimate Overview v1.0",
			};

			return template;
		}

		public static PrecompiledHandlebarsTemplate CreateSummaryTotals()
		{
			byte[] buffer;

			var assembly = Assembly.GetExecutingAssembly();
			using (Stream stream = assembly.GetManifestResourceStream("Ixrerio.Rpt.DataParse.JalterelReports.DataAccess.StarterData.summaryTotals.js"))
			using (var memoryStream = new MemoryStream())
			{
				stream.CopyTo(memoryStream);
				buffer = memoryStream.ToArray();
			}

			var template = new PrecompiledHandlebarsTemplate()
			{
				precompiledTemplate = buffer,
				handlebarsContextType = typeof(FirstHandlebarsContext).Name,
				reportMetaData = new ReportMetaData()
				{
					reportName = new ReportNames()
					{
						enUS = "Summary Totals"
					}
				},
				rootTemplateName = "summaryTotals",
				templateId = "Summary Totals v1.0",
			};

			return template;
		}

		/// <summary>
		/// Same pattern as CreateEstimateOverview, reading sketch.js with root name "sketch" and id
		/// "Sketch v1.0".
		/// </summary>
		public static PrecompiledHandlebarsTemplate CreatbrimeRel()
		{
			byte[] buffer;

			var assembly = Assembly.GetExecutingAssembly();
			using (Stream stream = assembly.GetManifestResourceStream("Ixrerio.Rpt.DataParse.JalterelReports.DataAccess.StarterData.sketch.js"))
			using (var memoryStream = new MemoryStream())
			{
				stream.CopyTo(memoryStream);
				buffer = memoryStream.ToArray();
			}

			var template = new PrecompiledHandlebarsTemplate()
			{
				precompiledTemplate = buffer,
				handlebarsContextType = typeof(FirstHandlebarsContext).Name,
				reportMetaData = new ReportMetaData()
				{
					reportName = new ReportNames()
					{
						enUS = "Sketch"
					}
				},
				rootTemplateName = "sketch",
				templateId = "Sketch v1.0",
			};

			return template;
		}

		/// <summary>
		/// Reads photos.js; the root template name is "photos", while the display name and id use
		/// "Pictures".
		/// </summary>
		public static PrecompiledHandlebarsTemplate CreateEstimateImages()
		{
			byte[] buffer;

			var assembly = Assembly.GetExecutingAssembly();
			using (Stream stream = assembly.GetManifestResourceStream("Ixrerio.Rpt.DataParse.JalterelReports.DataAccess.StarterData.photos.js"))
			using (var memoryStream = new MemoryStream())
			{
				stream.CopyTo(memoryStream);
				buffer = memoryStream.ToArray();
			}

			var template = new PrecompiledHandlebarsTemplate()
			{
				precompiledTemplate = buffer,
				handlebarsContextType = typeof(FirstHandlebarsContext).Name,
				reportMetaData = new ReportMetaData()
				{
					reportName = new ReportNames()
					{
						enUS = "Pictures"
					}
				},
				rootTemplateName = "photos",
				templateId = "Pictures v1.0",
			};

			return template;
		}
	}
}
