/*
 * Base key for report templates, identified by instance number and name; the KnownType list lets
 * data-contract serialization accept the derived template types wherever this type is declared.
 */
namespace Core.Interface.ITables
{
	#region using
	
	using Jalterel.Core.Collections;
	using Core.Sys.NoRes;
	
	#endregion
	
	[System.Runtime.Serialization.DataContract]
	[System.Runtime.Serialization.KnownType(typeof(ReportTemplateSelectionItem))]
	[System.Runtime.Serialization.KnownType(typeof(ReportTemplatePlusDocData))]
	[System.Runtime.Serialization.KnownType(typeof(ReportTemplateDocSelectionItem))]
	[System.Runtime.Serialization.KnownType(typeof(ReportTemplateDocData))]
	public class ReportTemplateKey
	{
		public ReportTemplateKey()
		{
		}
		
		[System.Runtime.Serialization.DataMember]
		public virtual string Name { get; set; } = string.Empty;
		
		[System.Runtime.Serialization.DataMember]
		public int Instance { get; set; }
		
		public override string ToString()
		{
			// Instance, a bar, then Name: instance 3 with name Claims gives 3|Claims.
			return string.Format("{0}|{1}", Instance, Name);
		}

		/// <summary>
		/// Null is ignored; Name goes through the virtual setter, so derived types that sync a
		/// document name also sync it here.
		/// </summary>
		protected void LoadFrom(ReportTemplateKey item)
		{
			if (item == null)
			{
				return;
			}

			this.Instance = item.Instance;
			this.Name = item.Name;
		}
	}
}
