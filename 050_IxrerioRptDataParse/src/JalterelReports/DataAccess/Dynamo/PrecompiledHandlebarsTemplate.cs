/*
 * Carries one precompiled Handlebars template and converts it to and from the JSON string that the
 * repositories store. The template holds its script bytes plus names and metadata. Serialize and
 * FromValueString share settings that leave out null properties. Newtonsoft writes
 * precompiledTemplate as a base64 string, so a round trip restores the same bytes.
 */
using System.IO;
using System.Reflection;
using System.Text;
using Core.Sys;
using Newtonsoft.Json;

namespace Ixrerio.Rpt.DataParse.JalterelReports.DataAccess.Dynamo
{
	public class PrecompiledHandlebarsTemplate
	{
		private static readonly JsonSerializerSettings _serializerSettings = new JsonSerializerSettings()
		{
			NullValueHandling = NullValueHandling.Ignore
		};

		public string templateId { get; set; }
		public string rootTemplateName { get; set; }
		public string handlebarsContextType { get; set; }
		public byte[] precompiledTemplate { get; set; }
		public ReportMetaData reportMetaData { get; set; }

		/// <summary>
		/// Decodes the stored bytes as UTF-8 to give the script text that the Jint engine executes.
		/// </summary>
		public string GetPlainTextTemplate()
		{
			return Encoding.UTF8.GetString(precompiledTemplate);
		}

		/// <summary>
		/// Bad JSON is logged together with the full input string and turned into a failed Result
		/// instead of an exception.
		/// </summary>
		public static Result<PrecompiledHandlebarsTemplate> FromValueString(string entityTemplate)
		{
			try
			{
				var template = JsonConvert.DeserializeObject<PrecompiledHandlebarsTemplate>(entityTemplate, _serializerSettings);
				return template.ToResult();
			}
			catch (System.Exception e)
			{
				Logging.Log(Shared.Logging.MessageLevel.Info, $"Tried to parse a Handlebars template and failed. This was the string:{System.Environment.NewLine}{entityTemplate}");
				Logging.LogException(e);
				return Result<PrecompiledHandlebarsTemplate>.Fail();
			}
		}

		/// <summary>
		/// Each read loads the embedded script again and builds a fresh instance with the fixed id
		/// "404".
		/// </summary>
		public static PrecompiledHandlebarsTemplate TemplateNotFound
		{
			get
			{
				var assembly = Assembly.GetExecutingAssembly();
				using (Stream stream = assembly.GetManifestResourceStream("Ixrerio.Rpt.DataParse.JalterelReports.HtmlTemplates.templateNotFound.js"))
				using (var memoryStream = new MemoryStream())
				{
					stream.CopyTo(memoryStream);
					var buffer = memoryStream.ToArray();

					var template = new PrecompiledHandlebarsTemplate()
					{
						templateId = "404",
						rootTemplateName = "TemplateNotFound",
						precompiledTemplate = buffer,
						reportMetaData = ReportMetaData.ForNotFound
					};

					return template;
				}
			}
		}

		public string Serialize()
		{
			var text = JsonConvert.SerializeObject(this, _serializerSettings);

			return text;
		}
	}
}
