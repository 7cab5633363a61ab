namespace Core.Rpt.Data {
    /// <summary>
    /// Begin is zero and End is one by declaration order, so adding members in between shifts the
    /// stored values.
    /// </summary>
    public enum ControlType {
        Begin,
        End,
    }
}
