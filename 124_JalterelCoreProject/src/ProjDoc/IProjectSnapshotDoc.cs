/*
 * Describes one saved project snapshot: its ID, name, creation and upload flags, time, change
 * number, and a get-only reference to its file.
 */
using System;
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    public interface IProjectSnapshotDoc
    {
        int ID { get; set; }
        string Name { get; set; }
        bool UserCreated { get; set; }
        bool Uploaded { get; set; }
        DateTime DateTime { get; set; }
        int ChangeNum { get; set; }
        IExtFileReference ProjectFile { get; }
    }
}
