// Written from callers: the tree holds no declaration of these Ixrerio table kinds. Ixrerio.Db.Tables'
// Xm8Table, Xm8InstanceTable, Xm8BaseInstanceTable and Xm8BaseInstanceWithOverrideTable implement them beside
// Core.Db.Database's Table, InstanceTable, BaseInstanceTable and BaseInstanceWithOverrideTable, and this
// part's table interfaces derive from them; callers name no member of their own.
using Core.Interface.IDatabase;

namespace Ixrerio.Interface.ITables
{
    /// <summary>An Ixrerio data table.</summary>
    public interface IXm8Table : ITable
    {
    }

    /// <summary>An Ixrerio data table whose rows belong to an instance.</summary>
    public interface IXm8InstanceTable : IXm8Table, IInstanceTable
    {
    }

    /// <summary>An Ixrerio data table of base (shipped) instance rows.</summary>
    public interface IXm8BaseInstanceTable : IXm8Table, IBaseInstanceTable
    {
    }

    /// <summary>An Ixrerio base-instance table whose rows an instance may override.</summary>
    public interface IXm8BaseInstanceWithOverrideTable : IXm8BaseInstanceTable, IBaseInstanceWithOverrideTable
    {
    }

    /// <summary>A table that the profile sync brings down from the server.</summary>
    public interface ISyncTable : ITable
    {
    }
}
