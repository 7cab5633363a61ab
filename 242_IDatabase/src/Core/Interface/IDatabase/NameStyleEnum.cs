namespace Core.Interface.IDatabase
{
    /// <summary>
    /// Ways a name can be styled; each member names the context the styled form is meant for.
    /// </summary>
    public enum NameStyleEnum
    {
        CodeConstant,
        Database,
        Display,
        DataSet,
        Comparison,
        Filename,
        // Named by Core.Busi.SmartObjects (151), 078 and 055, which no version of the enum held; added at the end.
        Full
    }
}
