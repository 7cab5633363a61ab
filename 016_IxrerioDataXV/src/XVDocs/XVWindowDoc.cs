/*
 * Describes one window entry as attributes of an XV_WINDOW element. It holds code and description
 * pairs for material, type and size, plus a feature list, feature descriptions and a count.
 * XVWindowsDoc matches entries on Material, Type, Size and Features and sums Count when it tallies
 * windows. Features is the only property that converts its value, packing a string array into one
 * comma-separated attribute.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.XV.XVDocs {

[ClassCertified(NoMonetaryCalculations = true)]
public class XVWindowDoc : XactDoc {

#region Constants

	static readonly XMLTag TAG_NAME						= XMLTagStrings.GetTag("XV_WINDOW");
	static readonly XMLTag ATTR_MATERIAL				= XMLTagStrings.GetTag("material");
	static readonly XMLTag ATTR_MATERIAL_DESC			= XMLTagStrings.GetTag("materialDesc");
	static readonly XMLTag ATTR_TYPE					= XMLTagStrings.GetTag("type");
	static readonly XMLTag ATTR_TYPE_DESC				= XMLTagStrings.GetTag("typeDesc");
	static readonly XMLTag ATTR_SIZE					= XMLTagStrings.GetTag("size");
	static readonly XMLTag ATTR_SIZE_DESC				= XMLTagStrings.GetTag("sizeDesc");
    /// <summary>
    /// The features attribute holds codes joined by commas. featureDescs is a separate plain string
    /// and is never split.
    /// </summary>
    static readonly XMLTag ATTR_FEATURES    = Core.Sys.ScaledXML.XMLTagStrings.GetTag("features");
    static readonly XMLTag ATTR_FEATURE_DESCS = Core.Sys.ScaledXML.XMLTagStrings.GetTag("featureDescs");

    static readonly XMLTag ATTR_COUNT 					= XMLTagStrings.GetTag("count");

#endregion // Constants

#region Constructors, etc.

	public XVWindowDoc()
		: base(TAG_NAME)
	{
	}

	public XVWindowDoc(XVWindowDoc peer)
		: base(peer)
	{
	}

	public XVWindowDoc(XactDoc parent)
		: base(parent, TAG_NAME)
	{
	}

#endregion // Constructors, etc.

#region Overrides of DOMElementNode

	protected override XMLTag EleTag {
		get { return TAG_NAME; }
	}

#endregion // Overrides of DOMElementNode

#region Misc

	public void Assign(XVWindowDoc peer)
	{
		base.Assign(peer);
	}

#endregion // Misc

#region Properties

	public string Material {

		get {
			return ReadString(ATTR_MATERIAL);
		}

		set {
			Write(ATTR_MATERIAL, value);
		}
	}

	public string MaterialDesc {

		get {
			return ReadString(ATTR_MATERIAL_DESC);
		}

		set {
			Write(ATTR_MATERIAL_DESC, value);
		}
	}

	public string Type {

		get {
			return ReadString(ATTR_TYPE);
		}

		set {
			Write(ATTR_TYPE, value);
		}
	}

	public string TypeDesc {

		get {
			return ReadString(ATTR_TYPE_DESC);
		}

		set {
			Write(ATTR_TYPE_DESC, value);
		}
	}

	public string Size {

		get {
			return ReadString(ATTR_SIZE);
		}

		set {
			Write(ATTR_SIZE, value);
		}
	}

	public string SizeDesc {

		get {
			return ReadString(ATTR_SIZE_DESC);
		}

		set {
			Write(ATTR_SIZE_DESC, value);
		}
	}

	public string[] Features {

		get {
			string featureStr = ReadString(ATTR_FEATURES);
			// Splitting undoes the setter's join. A stored "a,b" yields {"a","b"}, while an empty
			// stored string yields one empty element rather than an empty array.
			return featureStr.Split(',');
		}

		set {

			string[] strs = value;
			// Codes must not contain commas. Joining uses no escaping, so a code such as "x,y"
			// comes back as the two codes "x" and "y" on the next read.
			string str = string.Join(",", strs);

			Write(ATTR_FEATURES, str);			
		}
	}

	public string FeatureDescs {

		get {
			return ReadString(ATTR_FEATURE_DESCS);
		}

		set {
			Write(ATTR_FEATURE_DESCS, value);
		}
	}

	/// <summary>
	/// Count is the value that XVWindowsDoc.GetMaterialTypeSizeFeatures adds up for each matching
	/// entry.
	/// </summary>
	public int Count {

		get {
			return ReadInt(ATTR_COUNT);
		}

		set {
			Write(ATTR_COUNT, value);
		}
	}

#endregion // Properties
}

}
