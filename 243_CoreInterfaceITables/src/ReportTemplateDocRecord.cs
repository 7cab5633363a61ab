/*
 * Report template entry holding a loaded report document, filled from ReportTemplateDocData by
 * unzipping its bytes, parsing the XML entry and converting it with GetDocFromXmlString.
 */
namespace Core.Interface.ITables
{
	#region using
	
	using Jalterel.Core.Project.Report;
	using Core.Sys.NoRes;
	using Core.Data.Res;
	using Core.Sys.Zip;
	using System.Xml;
	using System.IO;
	using Jalterel.Core.Project;
	using Jalterel.Core.Project.Extensions;
	
	#endregion
	
	public class ReportTemplateDocRecord : ReportTemplateDocSelectionItem, IReportTemplateDocRec
	{
		/// <summary>
		/// Name of the zip entry that holds the document XML.
		/// </summary>
		public static string DOC_INTERNAL_FILENAME = "rpttmpdocs.doc.xml";
		
		public ReportTemplateDocRecord()
			: base()
		{
		}
		
		public IReportDoc Doc { get; set; }
		
		public override string Name
		{
			get {
				return base.Name;
			}
			set {
				base.Name = value;
				
				// Keeps the attached document's name in step with the record's name.
				if (this.Doc != null)
				{
					this.Doc.Name = value;
				}
			}
		}
		
		public bool DocFromBytes(byte[] bytes, out IReportDoc doc, out string reason)
		{
			// Null bytes count as success with no document; every failure returns false with
			// reason set and doc null, and exceptions are turned into their message.
			doc = null;
			
			if (bytes == null)
			{
				reason = null;
				
				return true;
			}
			
			try
			{
				// read the doc
				XactZip zipTool = new XactZip();
				
				if (!zipTool.Load(bytes, out reason))
				{
					return false;
				}
				
				if (!zipTool.ContainsFile(DOC_INTERNAL_FILENAME))
				{
					reason = RS.FILE_NOT_FOUND_IN_ZIP(DOC_INTERNAL_FILENAME);
					
					return false;
				}
				
				bytes = zipTool.ReadFile(DOC_INTERNAL_FILENAME);
				if (bytes == null)
				{
					reason = RS.COULD_NOT_LOAD_XML_FROM_FILE(DOC_INTERNAL_FILENAME);
					
					return false;
				}
				
				XmlDocument xmlDoc = new XmlDocument();
				// With no resolver, loading does not fetch external DTDs or entities.
				xmlDoc.XmlResolver = null;
				var stream = new MemoryStream(bytes);
				
				xmlDoc.Load(stream);
				
				// A null result from the conversion is reported as a load failure.
				doc = this.GetDocFromXmlString(xmlDoc.OuterXml);
				
				if (doc == null)
				{
					reason = RS.COULD_NOT_LOAD_XML_FROM_FILE(DOC_INTERNAL_FILENAME);
					
					return false;
				}
			}
			catch (System.Exception ex)
			{
				reason = ex.Message;
				
				return false;
			}
			
			reason = null;
			
			return true;
		}
		
		public bool FromData(ReportTemplateDocData data, out string reason)
		{
			IReportDoc doc = null;
			
			// Type is set before parsing; on failure the method returns with Doc and the other
			// fields unchanged. Without bytes, Doc becomes null.
			if (data.DocBytes != null)
			{
				this.Type = data.Type;
				
				if (!this.DocFromBytes(data.DocBytes, out doc, out reason))
				{
					return false;
				}
			}
			// Doc is assigned before LoadFrom so that the Name setter, reached through LoadFrom,
			// also writes the data's name into the new document.
			this.Doc = doc;
			this.LoadFrom(data);
			
			reason = null;
			
			return true;
		}
	}
}
