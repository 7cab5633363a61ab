/*
 * Exposes a scripted display's filter list; the attribute marks its entries as not null.
 */
using Core.Sys;
using System.Collections.Generic;

namespace Sketch.Interface
{
    public interface IScripterDisplay
    {
        // can't be null.
        [ItemNotNull]
        List<IScripterDisplayFilter> Filters { get; }
    }
}
