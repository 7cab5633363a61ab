/*
 * Pairs one selected sketch object with an optional set of sub-selection strings. Two selections
 * are equal when they name the same object ID and have matching sub-selections, and a missing set
 * counts the same as an empty one.
 */
using System;
using System.Collections.Generic;

namespace Sketch.Busi;

[Serializable]
public class Selection
{
    public Base SktObject { get; }

    public Selection(Base obj)
    {
        SktObject = obj;
        
    }

    /// <summary>
    /// Null or empty strings are refused, the set is created on first use, and a duplicate returns
    /// false.
    /// </summary>
    public bool AddSubSelect(string subSelection)
    {
        if (string.IsNullOrEmpty(subSelection))
        {
            return false;
        }

        _subSelect ??= new HashSet<string>();
        return _subSelect.Add(subSelection);
    }

    /// <summary>
    /// Yields nothing when no sub-selection was ever added, and reads the live set, so adding
    /// during enumeration makes the HashSet enumerator throw.
    /// </summary>
    public IEnumerable<string> GetSubSelections()
    {
        if (_subSelect == null)
        {
            yield break;
        }

        foreach (var subSelect in _subSelect)
        {
            yield return subSelect;
        }

    }

    public bool DoesSubSelectContain(string sub)
    {
        return _subSelect != null && _subSelect.Contains(sub);
    }

    public bool RemoveSubSelection(string sub)
    {
        return _subSelect != null && _subSelect.Remove(sub);
    }

    public int SubSelectCount()
    {
        return _subSelect?.Count ?? 0;
    }

    public override bool Equals(object obj)
    {
        return Equals(obj as Selection);
    }

    /// <summary>
    /// Equality needs both objects present and equal IDs: for the same ID, no set and an empty set
    /// are equal, while {"a"} and an empty set are not.
    /// </summary>
    public bool Equals(Selection selection)
    {
        if (selection == null || 
            selection.SktObject == null || 
            SktObject == null)
        {
            return false;
        }

        if (SktObject.ID != selection.SktObject.ID)
        {
            return false;
        }

        bool thisEmptySubSelect = _subSelect is not {Count: > 0};

        bool otherEmptySubSelect = selection._subSelect is not {Count: > 0};

        if (thisEmptySubSelect && otherEmptySubSelect) 
            return true;

        return !thisEmptySubSelect && 
               !otherEmptySubSelect && 
               _subSelect.SetEquals(selection._subSelect);
    }

    public override int GetHashCode()
    {
        return base.GetHashCode();
    }
    
    
    /// <summary>
    /// Stays null until the first successful AddSubSelect.
    /// </summary>
    private HashSet<string>? _subSelect;
}
