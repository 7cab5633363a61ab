namespace
   Core.Interface.IDatabase
{
/// <summary>
/// The basic interface for a filter with instance and xid on tables where instance XOR
/// xid must be unique (see InstanceOrXidFilter). Its callers need only the instance and
/// xid it carries from IInstanceXidFilter.
/// </summary>
public interface
   IInstanceOrXidFilter
      : IInstanceXidFilter
{
} // IInstanceOrXidFilter
}
