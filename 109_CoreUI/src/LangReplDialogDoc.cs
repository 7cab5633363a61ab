/*
 * One DIALOG element: the shared name, orig and text attributes, a block-translation flag, and a
 * lazily wrapped CONTROLS child.
 */
using Core.Sys;

public class LangReplDialogDoc : LangReplSharedDoc, ILangReplControlsDoc
{
	private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("DIALOG");
	private static readonly XMLTag ATTR_BLOCK_TRANSLATION = XMLTagStrings.GetTag("blockTranslation");
 
	public LangReplDialogDoc()
		: base(TAG_ID)
	{ }

	public LangReplDialogDoc([NotNullAttribute] LangReplDialogDoc peer)
		: base(peer)
	{ }

	public LangReplDialogDoc([NotNullAttribute] XactDoc parent)
		: base(parent, TAG_ID)
	{ }

	public void Assign([NotNullAttribute] LangReplDialogDoc peer)
	{
		base.Assign(peer);
	}

	protected override void DestroySubElements()
	{
		// Drops the cached wrapper so the next Controls read builds a new one against the current
		// element.
		this._controls = null;
	}

	protected override XMLTag EleTag
	{
		get { return TAG_ID; }
	}

	private LangReplControlsDoc _controls;
	public LangReplControlsDoc Controls
	{
		get
		{
			if (this._controls == null) this._controls = new LangReplControlsDoc(this);
			return _controls;
		}
		// Copies the given controls into the existing child through Assign rather than swapping
		// the reference.
		set { this.Controls.Assign(value); }
	}

	/// <summary>
	/// Counts existing CONTROLS children by tag without going through the Controls property.
	/// </summary>
	public bool HasControls { get { return base.GetChildCountCheckTag(LangReplControlsDoc.TAG_ID) > 0; } }

	public bool BlockTranslation { get { return base.ReadBool(ATTR_BLOCK_TRANSLATION); } set { base.Write(ATTR_BLOCK_TRANSLATION, value); } }

}
