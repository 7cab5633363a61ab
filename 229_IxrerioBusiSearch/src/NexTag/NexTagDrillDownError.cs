using Core.Sys;
using Ixrerio.Busi.Search.Interfaces;

namespace Ixrerio.Busi.Search.NexTag
{
	/// <summary>
	/// Error data returned when there is an error
	/// with drill down
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	[System.Xml.Serialization.XmlRootAttribute("error", Namespace="", IsNullable=false)]
	public class NexTagDrillDownError : IDrillDownError
	{
	    private string codeField;
		
	    private string messageField;
	
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("code")]
		public string Code {
			get {
				return this.codeField;
			}
			set {
				this.codeField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("message")]
		public string Message {
			get {
				return this.messageField;
			}
			set {
				this.messageField = value;
			}
		}

		public override string ToString()
		{
			return string.Format("Message: {0}", messageField);
		}
	}
}
