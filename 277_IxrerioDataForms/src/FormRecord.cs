/*
 * Extends a form selection item with template version data and settings, both marked as data
 * members, to implement IFormRecord.
 */
using System.Runtime.Serialization;
using Claims.Services.FormBuilder.Data;
using Jalterel.Core.Project.ProjDoc;

namespace Ixrerio.Data.Forms
{
	public class FormRecord : FormSelectionItem, IFormRecord
	{
		#region DataMembers for WCF serialization
		//Data members specific to the IFormRecord inteface
		[DataMember]
		public FormTemplateVersionDTO TemplateDTO { get; set; }

		[DataMember]
		public IFormSettings Settings { get; set; }
		#endregion
	}
}
