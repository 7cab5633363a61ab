/*
 * Declares a hub that carries the current Instance and BaseInstance and exposes the shared table
 * objects and configuration sources as read-only properties. It also offers copy construction,
 * per-instance delete and copy, a list of all tables, and resolution of a stored version string.
 */
using System;
using Core.Interface.IDatabase;
using Core.Sys;

namespace Core.Interface.ITables
{
    [VersionInfo("01.02.00")]
    public interface ISharedTables
    {
        Int32 Instance { get; set; }
        Int32 BaseInstance { get; set; }
        ITableManagerCollection TableManagerCollection { get; }
        IConfig Config { get; }
        IIniFile IniFile { get; }
        IInstalledProfile InstalledProfile { get; }
        IProfileVersions ProfileVersions { get; }
        ISharedInstanceData SharedInstanceData { get; }
        ISharedLocks SharedLocks { get; }
        ISharedProfile SharedProfile { get; }

        ISharedTables ConstructICopy();

        Boolean DeleteInstanceRecords(Int32 instance);
        Boolean CopyInstance(Int32 fromInstance, Int32 toInstance);
        ITable[] GetAllTables();
        String GetActualVersion(String storedVersion, out Boolean isHistorical);
    }
}
