namespace Core.Interface.ITables
{
    /// <summary>
    /// Which identifier a filter matches on. Either is the default (0).
    /// </summary>
    public enum InstanceOrXidEnum
    {
        Either = 0,
        Instance = 1,
        Xid = 2
    }
}
