/*
 * Provides the element and attribute names of a vendor exchange format as static readonly strings.
 */
namespace Sketch.Busi
{
	public class VendorExchangeSchema
	{
		public static readonly string TAG_FILES = "SKETCH_FILES";
		public static readonly string TAG_SKETCH_DOC = "SKETCHDOCUMENT";
		public static readonly string TAG_GENERAL_INFO = "GeneralInfo";
		public static readonly string ATTR_VENDOR_NAME = "vendorName";
	}
}
