namespace Core.UI.Extended
{
    /// <summary>
    /// The RTF editor's buttons that a holder can remove (RtfEditorControl.ButtonsToRemove): one value per toolbar
    /// button, numbered 0..n-1 as the editor indexes its flags by value, and All for every button.
    /// </summary>
    public enum RtfButtonType
    {
        Bold,
        Italic,
        Underline,
        Cut,
        Copy,
        Paste,
        Search,
        InsertToken,
        SpellCheck,
        LoadNoteTemplate,
        SaveNoteTemplate,
        Save,
        SaveAndExit,
        ExportToXMLDocument,
        All
    }
}
