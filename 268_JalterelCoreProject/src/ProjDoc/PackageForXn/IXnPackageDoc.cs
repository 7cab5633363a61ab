/*
 * Records one settable completion date for an Xn package.
 */
using System;

namespace Jalterel.Core.Project.ProjDoc.PackageForXn
{
    public interface IXnPackageDoc
    {
        DateTime DateCompleted { get; set; }
    }
}
