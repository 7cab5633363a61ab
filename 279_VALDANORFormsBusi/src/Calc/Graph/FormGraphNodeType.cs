namespace VALDANOR.Forms.Busi.Calc.Graph
{
    /// <summary>
    /// What a calculation graph node stands for.
    /// </summary>
    public enum FormGraphNodeType
    {
        Group,
        Field,
        Option
    }
}
