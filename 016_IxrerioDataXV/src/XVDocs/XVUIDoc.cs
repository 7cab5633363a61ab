/*
 * Persists layout settings as attributes of a UI_LAYOUT element: page numbers, on/off flags for
 * bars and tools, and the writer window's placement. Simple values go straight to attributes. The
 * window placement is turned into a string with WindowInfo's XML conversion on write and parsed
 * back on each read.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Jalterel.Core.Project;

namespace Ixrerio.Data.XV.XVDocs {

[ClassCertified(NoMonetaryCalculations = true)]
public class XVUIDoc : XactDoc {

#region Constants

	static readonly XMLTag TAG_NAME						= XMLTagStrings.GetTag("UI_LAYOUT");
	static readonly XMLTag ATTR_WRITER_WIN				= XMLTagStrings.GetTag("writerWinInfo");
	static readonly XMLTag ATTR_ADM_PAGE				= XMLTagStrings.GetTag("admPage");
	static readonly XMLTag ATTR_PRM_PAGE				= XMLTagStrings.GetTag("prmPage");
	static readonly XMLTag ATTR_TOOL_BAR				= XMLTagStrings.GetTag("toolBar");
	static readonly XMLTag ATTR_STATUS_BAR				= XMLTagStrings.GetTag("statusBar");
	static readonly XMLTag ATTR_PALETTE					= XMLTagStrings.GetTag("palette");
	static readonly XMLTag ATTR_SKETCH_TOOLS			= XMLTagStrings.GetTag("sketchTools");

#endregion // Constants
#region Constructors, etc.

	public XVUIDoc()
		: base(TAG_NAME)
	{
	}

	public XVUIDoc(XVUIDoc peer)
		: base(peer)
	{
	}

	public XVUIDoc(XactDoc parent)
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

	public void Assign(XVUIDoc peer)
	{
		base.Assign(peer);
	}

#endregion // Misc

#region Properties

	/// <summary>
	/// Each get parses the stored string again. Edits to the returned WindowInfo are therefore kept
	/// only if it is assigned back through the setter.
	/// </summary>
	public WindowInfo WriterWinInfo {

		get {
			string winInfoStr = ReadString(ATTR_WRITER_WIN);
			return WindowInfo.FromXMLString(winInfoStr);
		}

		// value must not be null, because ToXMLString is called on it directly.
		set {
			Write(ATTR_WRITER_WIN, value.ToXMLString());
		}
	}

	/// <summary>
	/// AdmPage and ParamPage are stored as plain integers; no range check ties them to existing
	/// pages.
	/// </summary>
	public int AdmPage {

		get {
			return ReadInt(ATTR_ADM_PAGE);
		}

		set {
			Write(ATTR_ADM_PAGE, value);
		}
	}

	public int ParamPage {

		get {
			return ReadInt(ATTR_PRM_PAGE);
		}

		set {
			Write(ATTR_PRM_PAGE, value);
		}
	}

	public bool IsToolBarOn {

		get {
			return ReadBool(ATTR_TOOL_BAR);
		}

		set {
			Write(ATTR_TOOL_BAR, value);
		}
	}

	public bool IsStatusBarOn {

		get {
			return ReadBool(ATTR_STATUS_BAR);
		}

		set {
			Write(ATTR_STATUS_BAR, value);
		}
	}

	public bool IsPaletteOn {

		get {
			return ReadBool(ATTR_PALETTE);
		}

		set {
			Write(ATTR_PALETTE, value);
		}
	}

	public bool IsSketchToolsOn {

		get {
			return ReadBool(ATTR_SKETCH_TOOLS);
		}

		set {
			Write(ATTR_SKETCH_TOOLS, value);
		}
	}

#endregion // Properties
}

}
