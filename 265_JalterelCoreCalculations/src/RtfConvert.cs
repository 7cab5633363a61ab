namespace Jalterel.Core.Calculations
{
	/// <summary>
	/// Contains helpers for text coming from the text editors.
	/// </summary>
	public static class RtfConvert
	{
		/// <summary>
		/// Returns the text from the text editors, or an empty string when it is null.
		/// </summary>
		/// <param name="editorText">The text and HTML from the text editors.</param>
		/// <returns>The editor text, never null.</returns>
		public static string MleAndHtmlToRtf(string editorText)
		{
            // Null input becomes an empty string; any other text is returned unchanged.
            editorText = editorText ?? string.Empty;
            return editorText;
		}
	}
}
