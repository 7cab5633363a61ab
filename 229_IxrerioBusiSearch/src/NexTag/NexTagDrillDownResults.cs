using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Ixrerio.Busi.Search.NexTag
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(TypeName="product-results", Namespace="http://namespace.nextag.com/business-objects")]
	[System.Xml.Serialization.XmlRootAttribute("product-results", Namespace="http://namespace.nextag.com/business-objects", IsNullable=false)]
	[DebuggerStepThrough()]
	[DesignerCategory("code")]
	public class NexTagDrillDownResults
	{
	    private NexTagDetailProductTitle productTitleField;
		
		/// <remarks/>
		[XmlElement("product-title")]
		public NexTagDetailProductTitle ProductTitle {
			get {
				return productTitleField;
			}
			set {
				productTitleField = value;
			}
		}
	}
}
