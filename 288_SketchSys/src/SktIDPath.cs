/*
 * Keeps an ordered sequence of SktID values and walks it from the first entry by looking up the
 * position of each current value. An empty path, or a value that is missing or last, yields
 * (SktID)0.
 */
using System;
using System.Collections.Generic;
using Sketch.CoreEnumerations;

namespace Sketch.Sys {
[Serializable]
public class SktIDPath
{
    private List<SktID> _ids = new List<SktID>();
    public void Add(SktID id)
    {
        _ids.Add(id);
    }
    public SktID GetFirst()
    {
        if (!IsEmpty())
        {
            return _ids[0];
        }

        return (SktID)0;
    }
    /// <summary>
    /// IndexOf finds the first occurrence, so with repeated ids the walk continues after the
    /// earliest copy.
    /// </summary>
    public SktID GetNext(SktID current)
    {
        int currentIndex = _ids.IndexOf(current);
        if (currentIndex < _ids.Count - 1 && currentIndex >= 0)
        {
            return _ids[currentIndex + 1];
        }

        return (SktID)0;
    }
    public bool IsEmpty()
    {
        return _ids.Count == 0;
    }
}
}
