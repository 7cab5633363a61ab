/*
 * Keeps an ordered list of Selection entries, with an enumerator that skips entries whose object
 * is disconnected. Add, Clear and Remove save a copy of the list before changing it, and
 * IsNewSelection compares the current entries against that copy. Methods that go through the
 * enumerator (ObjectType, IsA, GetObjectIDs, IsNewSelection's Any) ignore disconnected objects,
 * while those that walk the list directly (Contains(Selection), Multiple, OnlyOneSelected,
 * MoveSelection, Remove, Invalid) count them.
 */
using Sketch.CoreEnumerations;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Sketch.Busi;

public class SelectionsEnumerator : IEnumerator<Selection>
 {
    /// <summary>
    /// Copies the list, so later changes to the Selections do not affect an enumeration already
    /// under way.
    /// </summary>
    public SelectionsEnumerator(List<Selection> sels)
    {
        _sels.AddRange(sels);
    }
    /// <summary>
    /// Steps past every entry whose object is disconnected and returns false once the end is
    /// reached.
    /// </summary>
    public bool MoveNext()
    {
        do
        {
            _currentIdx++;
            if (_currentIdx == _sels.Count)
            {
                return false;
            }
        } while (_sels[_currentIdx].SktObject.Disconnected);

        return _currentIdx < _sels.Count;
    }

    public void Reset()
    {
        _currentIdx = -1;
    }

    Selection IEnumerator<Selection>.Current => _sels[_currentIdx];

    /// <summary>
    /// The untyped Current throws before the first MoveNext and past the end, unlike the typed
    /// Current above, which indexes directly.
    /// </summary>
    public object Current =>
        _currentIdx is > -1 and < int.MaxValue && (_currentIdx < _sels.Count) ?
            _sels[_currentIdx] : 
            throw new IndexOutOfRangeException();
    
    public void Dispose() 
    {
    }

    private readonly List<Selection> _sels = new();
    private int _currentIdx = -1;
}

[Serializable]
public class Selections : IEnumerable<Selection>
{
    public Selections()
    {
        _sels = new List<Selection>();
    }

    public Selections(IEnumerable<Selection> sels) : this()
    {
        foreach (var sel in sels)
        {
            _sels.Add(sel);
        }
        
    }

    #region Overrides

    public IEnumerator<Selection> GetEnumerator()
    {
        return new SelectionsEnumerator(_sels);

    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return new SelectionsEnumerator(_sels);
        
        
    }

        #endregion Overrides

        #region Methods

    /// <summary>
    /// The prior copy is taken only when the list already has entries, so adding to an empty list
    /// keeps the previous copy.
    /// </summary>
    public void Add(Selection sel)
    {
        if (_sels.Count != 0)
        {
            _priorSels = new List<Selection>(_sels);
        }

        _sels.Add(sel);
    }

    public void Clear()
    {
        if (_sels.Count != 0)
        {
            _priorSels = new List<Selection>(_sels);
            _sels.Clear();
        }

    }

    /// <summary>
    /// Uses Selection.Equals, so the object ID and the sub-selections must both match, and
    /// disconnected entries are included.
    /// </summary>
    public bool Contains(Selection sel)
    {
        return _sels.Contains(sel);

    }

    public bool Contains(Base obj)
    {
        return GetById(obj.ID) != null;
    }

    /// <summary>
    /// Only the first entry with the ID is checked; it yields null when that object is
    /// disconnected.
    /// </summary>
    public Selection GetById(SktID id)
    {
        foreach (var sel in _sels)
        {
            if (sel.SktObject.ID == id)
            {
                return !sel.SktObject.Disconnected ? sel : null;
            }
        }
        return null;

    }

    /// <summary>
    /// Appends without saving a prior copy, so IsNewSelection compares against the state before the
    /// last Add, Clear or Remove.
    /// </summary>
    public void AddRange(Selections sels)
    {
        _sels.AddRange(sels._sels);
    }

    /// <summary>
    /// Moves the first entry with the ID to the end, or to the front when toLast is false, without
    /// touching the prior copy.
    /// </summary>
    public void MoveSelection(SktID id, bool toLast = true)
    {
        for (int idx = 0; idx < _sels.Count; idx++)
        {
            var sel = _sels[idx];
            if (sel.SktObject.ID == id)
            {
                _sels.RemoveAt(idx);
                if (toLast)
                {
                    _sels.Add(sel);
                }
                else
                {
                    _sels.Insert(0,sel);
                }
                break;

            }
        }
    }

    /// <summary>
    /// The prior copy is taken even when the ID is absent, and only the first matching entry is
    /// removed.
    /// </summary>
    public void Remove(SktID id)
    {
        if (_sels.Count != 0)
        {
            _priorSels = new List<Selection>(_sels);
        }

        for (var idx = 0; idx < _sels.Count; idx++)
        {
            if (_sels[idx].SktObject.ID == id)
            {
                _sels.RemoveAt(idx);
                break;
            }
        }
    }
    
    /// <summary>
    /// Counts raw entries, including disconnected ones, and stops at the second.
    /// </summary>
    public bool Multiple()
    {
        var count = 0;
        foreach (var s in _sels)
        {
            count++;
            if (count > 1)
            {
                return true;
            }
        }
        return false;

    }

    /// <summary>
    /// True for exactly one raw entry; disconnected entries count.
    /// </summary>
    public bool OnlyOneSelected()
    {
        var count = 0;
        foreach (var s in _sels)
        {
            count++;
            if (count > 1)
            {
                return false;
            }
        }

        return count == 1;
    }


    /// <summary>
    /// Type of the first connected selection, or TypeID.None when there is none.
    /// </summary>
    public TypeID ObjectType
    {
        get
        {
            var s = this.FirstOrDefault();
            return s?.SktObject.SketchType ?? TypeID.None;
        }
    }

    public bool IsA(TypeID type)
    {
        return IsA(type, false);

    }

    /// <summary>
    /// Checks only connected entries, and an empty or fully disconnected selection yields true.
    /// </summary>
    public bool IsA(TypeID type, bool checkInheritance)
    {
        return this.All(s => s.SktObject.IsA(type, checkInheritance));

    }

    /// <summary>
    /// Only connected objects are listed.
    /// </summary>
    public Sys.SktIDs GetObjectIDs()
    {
        Sys.SktIDs ids = new Sys.SktIDs(Array.Empty<SktID>());
        foreach (var s in this)
        {
            ids.Add(s.SktObject.ID);
        }

        return ids;
    }

    public void Add(Base obj)
    {
        var sel = new Selection(obj);
        Add(sel);
    }

    /// <summary>
    /// True when no prior copy exists or the raw counts differ; otherwise true when any connected
    /// entry is missing from the prior copy by Selection.Equals. For example, prior [A] and current
    /// [A, B] gives true from the count alone.
    /// </summary>
    public bool IsNewSelection()
    {

        if (_priorSels == null || _priorSels.Count != _sels.Count)
        {
            return true;
        }

        return this.Any(sel => !_priorSels.Contains(sel));

    }

    /// <summary>
    /// True as soon as any entry's object is disconnected.
    /// </summary>
    public bool Invalid()
    {
        for (int idx = 0; idx < _sels.Count; idx++)
        {
            if (_sels[idx].SktObject.Disconnected)
            {
                return true;
            }
        }

        return false;
    }
    #endregion Methods

    #region Data

    private List<Selection> _priorSels;
    private readonly List<Selection> _sels;

    #endregion Data
}
