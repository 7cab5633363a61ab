/*
 * Report template selection item that also carries a ReportTemplateDocData, with both serialized
 * together.
 */
namespace Core.Interface.ITables
{
	#region using
	
	using Core.Data;
	using Jalterel.Core.Project.Report;
	using System.Runtime.Serialization;
	
	#endregion
	
	[System.Runtime.Serialization.DataContract]
	public class ReportTemplatePlusDocData : ReportTemplateSelectionItem
	{
		public ReportTemplatePlusDocData()
		{
		}
		
		private ReportTemplateDocData _docData;
		
		[System.Runtime.Serialization.DataMember]
		public override string Name
		{
			get
			{
				return base.Name;
			}
			set
			{
				// The name is copied into the attached doc data only when Name is set; assigning
				// DocData afterwards leaves that object's own name unchanged.
				base.Name = value;
				
				if (_docData != null)
				{
					_docData.Name = value;
				}
			}
		}
		
		[System.Runtime.Serialization.DataMember]
		public ReportTemplateDocData DocData
		{
			get { return _docData; }
			set { _docData = value; }
		}
	}
}
