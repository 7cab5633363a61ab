using Core.Sys;

/// <summary>
/// A language-replacement document that holds child controls: a dialog (LangReplDialogDoc) or a
/// control (LangReplControlDoc). LanguageReplacer fills and reads both through it.
/// </summary>
public interface ILangReplControlsDoc
{
	string Name { get; set; }
	string Orig { get; set; }
	string Text { get; set; }
	bool IsTextSameAsEnglish { get; }
	LangReplControlsDoc Controls { get; }
}
