using System;

namespace Core.Interface.ITables
{
    /// <summary>
    /// Marks a table interface with the version of the table layout it was written for, e.g.
    /// [VersionInfo("10.00.00")].
    /// </summary>
    [AttributeUsage(AttributeTargets.Interface | AttributeTargets.Class, Inherited = false)]
    public sealed class VersionInfoAttribute : Attribute
    {
        public VersionInfoAttribute(string version)
        {
            Version = version;
        }

        public string Version { get; }
    }
}
