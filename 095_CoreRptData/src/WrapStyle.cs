namespace Core.Rpt.Data {

    /// <summary>
    /// This enum indicates how text should be truncated to fit in a token area
    /// </summary>
    public enum WrapStyle {
        /// <summary>
        /// Wrap token but preserve fixed size of token - so no wrapping occurs on the page.
        /// </summary>
        NoWrapping,
        /// <summary>
        /// Wrap token, and chop any unprintable text so size doesn't change.
        /// </summary>
        Chop,
        /// <summary>
        /// Wrap token - size should change on page.
        /// </summary>
        Wrap,
        // Named by 050 (Ixrerio.Rpt.DataParse), which no version of the enum held; added at the end, no number moved.
        ToFit,
        Row,
        Dynamic
    }

}
