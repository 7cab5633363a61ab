namespace Core.Rpt.Print
{
	public class DataCleanerProgressBar : DataCleaner
	{
		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="xmlFile">the XML file name we want to process</param>
		/// <param name="cultureCode">culture code</param>
		public DataCleanerProgressBar(string xmlFile, string cultureCode): base (cultureCode)
		{
			RunDataCleanerFromFile( xmlFile);
		}

		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="repDocExt"></param>
		/// <param name="initHandler"></param>
		/// <param name="stepHandler"></param>
		/// <param name="cultureCode"></param>
		public DataCleanerProgressBar(Core.Rpt.Data.ReportDocExt repDocExt, Core.Rpt.Data.PrintProgressInit initHandler, 
			Core.Rpt.Data.PrintProgressHandler stepHandler, string cultureCode) : base (cultureCode)
		{
			// Handlers are attached before loading so progress events raised while the document is
			// read reach them.
			if (initHandler != null)
				ReportSection.ProgressInit += initHandler;
			if (stepHandler != null)
				ReportSection.ProgressStep += stepHandler;
			 RunDataCleanerFromDoc(repDocExt);
		}

	}
}
