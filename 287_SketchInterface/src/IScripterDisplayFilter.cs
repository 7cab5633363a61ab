/*
 * Groups display questions under a filter that reports whether it can collapse and whether it is
 * collapsed.
 */
using Core.Sys;
using System.Collections.Generic;

namespace Sketch.Interface
{
    public interface IScripterDisplayFilter : IScripterDisplayObject
    {
        // can't be null.
        [ItemNotNull]
        List<IScripterDisplayQuestion> Questions { get; }

        bool CanCollapse { get; }

        bool IsCollapsed { get; }
    }
}
