namespace Core.Rpt.Data {
    /// <summary>
    /// Begin is zero and End is one by declaration order, so adding members in between shifts the
    /// stored values.
    /// </summary>
    public enum ControlType {
        Begin,
        End,
        // Named by 050 (Ixrerio.Rpt.DataParse), which no version of the enum held; added at the end, no number moved.
        EnforceSectionTopLine,
        EnforceHeaderFooter,
        KeepToBottomAfter,
        KeepToBottomEnd
    }
}
