// Stand-in, written for this project: the serialization attribute that marks the properties
// SerializeHelper saves and restores, with the members SerializeHelper reads. Not the vendor's code.
using System;

namespace DevExpress.Utils.Serializing {
	public enum XtraSerializationVisibility { Hidden, Visible, Content, Collection, SimpleCollection, NameCollection }

	[AttributeUsage(AttributeTargets.Property)]
	public class XtraSerializableProperty : Attribute {
		XtraSerializationVisibility visibility = XtraSerializationVisibility.Visible;
		public XtraSerializableProperty() { }
		public XtraSerializableProperty(XtraSerializationVisibility visibility) { this.visibility = visibility; }
		public XtraSerializationVisibility Visibility { get { return visibility; } set { visibility = value; } }
		public int Order { get; set; }
		public bool ClearCollection { get; set; }
		public bool UseCreateItem { get; set; }
		public bool UseFindItem { get; set; }
		public bool Serialize { get { return Visibility != XtraSerializationVisibility.Hidden; } }
		public bool SerializeCollection {
			get {
				return Visibility == XtraSerializationVisibility.Collection || Visibility == XtraSerializationVisibility.SimpleCollection ||
					Visibility == XtraSerializationVisibility.NameCollection;
			}
		}
	}
}
