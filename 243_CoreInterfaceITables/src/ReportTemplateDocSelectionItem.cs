/*
 * Report template key extended with a template type, description and permanent flag, plus the
 * report generation type derived from the template type.
 */
namespace Core.Interface.ITables
{
	#region using
	
	using Core.Data;
	using Jalterel.Core.Project;
	
	#endregion
	
	[System.Runtime.Serialization.DataContract]
	[System.Runtime.Serialization.KnownType(typeof(ReportTemplateDocData))]
	public class ReportTemplateDocSelectionItem : ReportTemplateKey, IReportTemplateSelectionItem
	{
		/// <summary>
		/// New items default to Locked with an empty description.
		/// </summary>
		public ReportTemplateDocSelectionItem()
		{
			Type = TemplateTypeEnum.Locked;
			Desc = string.Empty;
		}
		
		[System.Runtime.Serialization.DataMember]
		public TemplateTypeEnum Type { get; set; }
		
		[System.Runtime.Serialization.DataMember]
		public string Desc { get; set; }
		
		[System.Runtime.Serialization.DataMember]
		public bool Permanent { get; set; }
		
		/// <summary>
		/// Computed from Type on each read and left out of serialization.
		/// </summary>
		[System.Runtime.Serialization.IgnoreDataMember]
		public ReportGenerationTypeEnum ReportGeneration
		{
			get { return TemplateType.GetReportGenerationType(this.Type); }
		}
		
		public void LoadFrom(ReportTemplateDocSelectionItem item)
		{
			// The base call handles null itself and copies Instance and Name; this overload hides
			// the base method and then copies the three fields of this level.
			base.LoadFrom(item);
			if (item == null)
			{
				return;
			}
			
			this.Type = item.Type;
			this.Desc = item.Desc;
			this.Permanent = item.Permanent;
		}
	}
}
