/*
 * Report template selection fields plus the zipped document bytes;
 * ReportTemplateDocRecord.FromData unpacks these bytes into a loaded document.
 */
namespace Core.Interface.ITables
{
	#region using
	
	using Jalterel.Core.Project.Report;
	using Core.Sys.NoRes;
	using Core.Data.Res;
	using Core.Sys.Zip;
	using Jalterel.Core.Project;
	
	#endregion
	
	[System.Runtime.Serialization.DataContract]
	public class ReportTemplateDocData : ReportTemplateDocSelectionItem
	{
		public ReportTemplateDocData()
			: base()
		{
		}
		
		[System.Runtime.Serialization.DataMember]
		public byte[] DocBytes { get; set; }
	}
}
