/*
 * Root LANG_REPL_UI element holding a dialogs child and a menus child; each is wrapped lazily on
 * first read, and DestroySubElements resets both so the next read wraps the current children.
 */
using Core.Sys;
using Core.UI;

public class LanguageReplaceUIDoc : XactDoc
{
	private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("LANG_REPL_UI");
 
	public LanguageReplaceUIDoc()
		: base(TAG_ID)
	{ }

	public LanguageReplaceUIDoc(LanguageReplaceUIDoc peer)
		: base(peer)
	{ }

	public LanguageReplaceUIDoc(XactDoc parent)
		: base(parent, TAG_ID)
	{ }

	public void Assign(LanguageReplaceUIDoc peer)
	{
		base.Assign(peer);
	}

	protected override void DestroySubElements()
	{
		this._dialogs = null;
		this._menus = null;
	}

	protected override XMLTag EleTag
	{
		get { return TAG_ID; }
	}

	private LangReplDialogsDoc _dialogs;
	/// <summary>
	/// The setter copies into the existing child with Assign rather than replacing the wrapper.
	/// </summary>
	public LangReplDialogsDoc Dialogs { get { if (this._dialogs == null) this._dialogs = new LangReplDialogsDoc(this); return _dialogs; } set { this.Dialogs.Assign(value); } }

	private LangReplMenusDoc _menus;
	public LangReplMenusDoc Menus { get { if (this._menus == null) this._menus = new LangReplMenusDoc(this); return _menus; } set { this.Menus.Assign(value); } }
}
