namespace Core.UI.Extended
{
    /// <summary>
    /// Raised with no arguments when a selection changes (GridCompletionComboBox.SelectionChanged); written for this
    /// project: its one user names it and no part declares it.
    /// </summary>
    public delegate void SelectionEvent();
}
