/*
 * Renders report HTML by running a stored precompiled Handlebars template inside the Jint
 * JavaScript engine. For each request it fetches the template by id and falls back to the embedded
 * not-found template. It then starts a fresh engine that runs the Handlebars runtime followed by
 * the template script, and builds a context from the request and the estimate data. It calls the
 * main template and an optional header template. Any exception along the way is logged and
 * replaced by a fixed failure ReportHtml.
 */
using System;
using System.Linq;
using System.Globalization;
using System.IO;
using System.Reflection;
using Core.Sys;
using Jint;
using Jint.Native;
using Jint.Runtime.Interop;
using Newtonsoft.Json;
using Shared.Logging;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Rpt.DataParse.JalterelReports.DataAccess.Dynamo;
using Ixrerio.Rpt.DataParse.JalterelReports.Pdf;
using Ixrerio.Rpt.DataParse.JalterelReports.ViewModels;

namespace Ixrerio.Rpt.DataParse.JalterelReports.HtmlTemplates
{
	public class JintHtmlService : IMakeReportHtml
	{
		private readonly HandlebarsContextFactory _contextFactory;
		private readonly DataAccess.IHandlebarsCompiledTemplatesRepo _templateRepo;

		public ReportHtml MakeReportHtml(PdfRequest pdfRequest, EstData someEstData)
		{
			// Returned for null inputs and on any exception: the body is this message text, the
			// header is empty and the resources root is null.
			var defaultReportHtml = new ReportHtml("failed to generate the report html", "", null);

			if (pdfRequest == null)
			{
				Logging.LogNullArgument(nameof(MakeReportHtml), nameof(pdfRequest));
				return defaultReportHtml;
			}

			if (someEstData == null)
			{
				Logging.LogNullArgument(nameof(MakeReportHtml), nameof(someEstData));
				return defaultReportHtml;
			}

			try
			{
				var handlebarsTemplate = GetHandlebarsTemplate(pdfRequest.CompiledTemplateId);
				var engine = MakeJavascriptEngine(handlebarsTemplate);
				var context = _contextFactory.MakeHandlebarsContext(CultureInfo.CurrentCulture, pdfRequest, someEstData);

				var mainContent = MakeMainContent(engine, handlebarsTemplate, context);
				var headerContent = MakeHeaderContent(engine, handlebarsTemplate, context);

				return new ReportHtml(mainContent, headerContent, context.ResourcesRoot);
			}
			catch (System.Exception e)
			{
				Logging.LogException(e);
				return defaultReportHtml;
			}
		}

		private string MakeMainContent(Engine engine, PrecompiledHandlebarsTemplate handlebarsTemplate, FirstHandlebarsContext handlebarsContext)
		{
			// For rootTemplateName "estimateOverview" this evaluates
			// Handlebars.templates.estimateOverview and calls the returned function with the
			// context as its argument.
			var use = $"Handlebars.templates.{handlebarsTemplate.rootTemplateName}";
			var jsValue = engine.Execute(use).GetCompletionValue();
			var mainContent = engine.Invoke(jsValue, handlebarsContext);
			return mainContent.AsString();
		}

		private string MakeHeaderContent(Engine engine, PrecompiledHandlebarsTemplate handlebarsTemplate, FirstHandlebarsContext handlebarsContext)
		{
			var headerContent = "";
			// Bracket syntax is needed because the key contains a dot, as in
			// "estimateOverview.header". When the script defines no such template, the value is
			// undefined and the header stays empty.
			var use = $"Handlebars.templates[\"{handlebarsTemplate.rootTemplateName}.header\"]";
			var jsValue = engine.Execute(use).GetCompletionValue();
			if (!jsValue.IsUndefined())
			{
				headerContent = engine.Invoke(jsValue, handlebarsContext).AsString();
			}
			return headerContent;
		}

		private PrecompiledHandlebarsTemplate GetHandlebarsTemplate(string templateId)
		{
			// Only the first returned template is used; an empty result yields TemplateNotFound.
			return _templateRepo
				.GetCompiledTemplates(new[] { templateId })
				.DefaultIfEmpty(PrecompiledHandlebarsTemplate.TemplateNotFound)
				.First();
		}
		
		public JintHtmlService(DataAccess.IHandlebarsCompiledTemplatesRepo handlebarsTemplateRepo)
		{
			_contextFactory = new HandlebarsContextFactory();
			_templateRepo = handlebarsTemplateRepo;
		}

		private Engine MakeJavascriptEngine(PrecompiledHandlebarsTemplate handlebarsTemplate)
		{
			var engine = new Engine();

			string plainTextTemplate = handlebarsTemplate.GetPlainTextTemplate();

			// The runtime must run first, because the precompiled script refers to the Handlebars
			// global that the runtime defines.
			engine.Execute(GetHandlebars());
			engine.Execute(plainTextTemplate);

			return engine;			
		}


		private string GetHandlebars()
		{
			var assembly = Assembly.GetExecutingAssembly();
			using (var stream = assembly.GetManifestResourceStream("Ixrerio.Rpt.DataParse.JalterelReports.HtmlTemplates.handlebars.runtime.min.js"))
			using (var reader = new StreamReader(stream))
			{
				return reader.ReadToEnd();
			}
		}
	}
}
