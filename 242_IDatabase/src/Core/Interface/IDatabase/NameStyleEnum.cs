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
        Full,
        // Named by 078 (Ixrerio.Busi.DataTransfer), which no version of the enum held; added at the end, no number moved.
        Long = 7,
        Query = 8,
        Short = 9,
        Token = 10
    }
}
