using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Ixrerio.Busi.Search.NexTag
{
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://namespace.nextag.com/business-objects")]
	public class NexTagDetailProductTitle
	{
	    private string nameField;
		
	    private string descriptionField;
		
	    private int sellersFoundField;
		
	    private TagContainer tagsField;
		
	    private string productImageURLField;
	
	    private string manufacturerNameField;
	
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("name")]
		public string Name {
			get {
				return this.nameField;
			}
			set {
				this.nameField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("description")]
		public string Description {
			get {
				return this.descriptionField;
			}
			set {
				this.descriptionField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("sellers-found")]
		public int SellersFound {
			get {
				return this.sellersFoundField;
			}
			set {
				this.sellersFoundField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("tags")]
		public TagContainer tags {
			get {
				return this.tagsField;
			}
			set {
				this.tagsField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("product-image-url")]
		public string ImageURL {
			get {
				return this.productImageURLField;
			}
			set {
				this.productImageURLField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("manufacturer-name")]
		public string ManufacturerName {
			get {
				return this.manufacturerNameField;
			}
			set {
				this.manufacturerNameField = value;
			}
		}
	}
}
