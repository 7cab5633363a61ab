using Sketch.Busi;
using Sketch.Sys;
using Sketch.CoreEnumerations;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sketch.UI.Logic {
  /// <summary>
  /// Keeps an ordered list of edit handles with no duplicates. Add skips a handle that is already
  /// in the list.
  /// </summary>
  public class EHContainer {
    //the whole reason for the class.
    private List<EditHandle> _handles;

    /// <summary>
    /// Empty constructor, initializes the list
    /// </summary>
    public EHContainer() {
      _handles = new List<EditHandle>();
    }

    /// <summary>
    /// Count of EditHandles.
    /// </summary>
    public int Count {
      get { return _handles.Count; }
    }

    /// <summary>
    /// Find index EditHandle
    /// </summary>
    /// <param name="i"></param>
    /// <returns></returns>
    public EditHandle this[int i] {
      get { return _handles[i]; }
    }

    /// <summary>
    /// Find the edithandle of the object. This assumes there is only one.
    /// </summary>
    /// <param name="pObject"></param>
    /// <returns></returns>
    public EditHandle Find(Base pObject) {
      EditHandle retEditHandle = null;
      foreach(var this_eh in _handles) {
        // Objects are compared by reference, and only the first match is returned. Null means the
        // object has no handle.
        if(this_eh.ObjPtr == pObject) {
          retEditHandle = this_eh;
          break;
        }
      }
      return retEditHandle;
    }

    /// <summary>
    /// Delete all edihandles except the given object to leave alone.
    /// </summary>
    /// <param name="edHandle"></param>
    public void DeleteAllExcept(EditHandle edHandle) {
      // Keeping a handle works by clearing the list and adding it back, so that handle becomes the
      // only entry.
      _handles.Clear();
      if(edHandle != null)
        _handles.Add(edHandle);
    }

    /// <summary>
    /// Delete any handle whose Object ID is not in the list.
    /// </summary>
    /// <param name="idCntr"></param>
    public void DeleteAllExcept(SktIDs idCntr) {
      List<EditHandle> hs = new List<EditHandle>();
      for(int i = 0; i < _handles.Count; i++) {
        EditHandle h = _handles[i];
        // Handles with no object are always dropped. The surviving handles keep their relative
        // order.
        if(h.ObjPtr == null)
          continue;
        if(idCntr.Contains(h.ObjPtr.ID))
          hs.Add(h);
      }
      this._handles.Clear();
      this._handles.AddRange(hs);
    }

    /// <summary>
    /// Clear everything.
    /// </summary>
    public void Clear() {
      _handles.Clear();
    }

    /// <summary>
    /// Add hte edit handle to the list.
    /// </summary>
    /// <param name="edHandle"></param>
    public void Add(EditHandle edHandle) {
      if(!_handles.Contains(edHandle))
        _handles.Add(edHandle);
    }

    public void RemoveAt(int i) {
      // Out-of-range indexes are ignored instead of throwing.
      if(i < 0 || i >= _handles.Count || _handles.Count == 0)
        return;
      _handles.RemoveAt(i);
    }

    /// <summary>
    /// Return the list of handles for further iterations.
    /// </summary>
    /// <returns></returns>
    public IEnumerable<EditHandle> GetEditHandles() {
      // This returns the live list. Changing the container while a caller iterates it will break
      // that enumeration.
      return _handles;
    }
  }
}
