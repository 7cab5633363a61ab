/*
 * Records when a snapshot was saved and by which user.
 */
using System;

namespace Jalterel.Core.Project
{
    public interface ISnapShotDoc
    {
        DateTime DateSaved { get; set; }

        string UserName { get; set; }
    }
}
