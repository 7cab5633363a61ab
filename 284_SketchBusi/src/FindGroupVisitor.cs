/*
 * Searches an object tree for a Document or Level whose group ID matches, or a top-level Group
 * under a Level whose parent group and code match, and stores that object's root-first ID path.
 * Read Found and GetObjectPath once the visitor has gone through the tree. A visited Level is
 * handled in full, and the walk goes no deeper below it.
 */
using Sketch.Sys;


namespace Sketch.Busi
{
  public class FindGroupVisitor : Visitor
  {
    private uint _grpID;
    private IDs _objPath;
    private string _code;
    /// <summary>
    /// A group whose ID equals this value is skipped.
    /// </summary>
    private long _ignoreID;
    private bool _findByCode;
    private bool _found;


    /// <summary>
    /// Matching is by code here, so the code must not be null: Equals is called on it.
    /// </summary>
    public FindGroupVisitor(uint parentID, string code, long ignore)
    {
      _grpID = parentID;
      _found = false;
      _findByCode = true;
      _ignoreID = ignore;
      _code = code;
      _objPath = new IDs();
    }

    public bool Found()
    {
      return (_found);
    }

    public IDs GetObjectPath()
    {
      return (_objPath);
    }

    // _objPath takes the IDs of the object's path, root first, as Base.GetPath gives them.
    private void SetObjectPath(Base obj)
    {
      _objPath.Clear();
      SktIDPath path = obj.GetPath();
      for (SktID id = path.GetFirst(); id != SktID.None; id = path.GetNext(id))
      {
        _objPath.Add((long)id);
      }
    }


    public override ResultCodes VisitObject(Base pObject)
    {
      if (pObject.IsA(TypeID.Document))
      {
        Document doc=(Document)pObject;

        if (doc.GrpID == _grpID)
        {
          _found = true;
          SetObjectPath(doc);
          return (ResultCodes.RC_OK);
        }
      }

      else if (pObject.IsA(TypeID.Level))
      {
        Level level=(Level)pObject;
        string s1, s2;

        if (_findByCode)
        {
          s1 = level.Code;
          s2 = _code;

          // A Level matches on its own GrpID plus code, and a match ends this visit before its
          // groups are checked.
          if ((_grpID==level.GrpID) && (s2.Equals(s1)))
          {
            _found = true;
            SetObjectPath(level);
            return (ResultCodes.RC_OK);
          }
        }

        else if (level.GrpID == _grpID)
        {
          _found = true;
          SetObjectPath(level);
          return (ResultCodes.RC_OK);
        }

        BaseIterator iter = null;
        try
        {
          foreach (Group pGroup in level.ChildrenOfType<Group>())
          {
            // Sectors, subgroups and the ignored ID are skipped. A Group matches when its parent
            // group ID, not its own, equals the searched ID and its code matches.
            if (!pGroup.IsA(TypeID.Sector) && !pGroup.IsSubGroup() && (long)pGroup.ID != _ignoreID)
            {
              if (_findByCode)
              {
                s1 = pGroup.Code;
                s2 = _code;

                if ((_grpID == pGroup.GroupParentID) && (s2.Equals(s1)))
                {
                  _found = true;
                  SetObjectPath(pGroup);
                  return (ResultCodes.RC_OK);
                }
              }

              else if (pGroup.GrpID == _grpID)
              {
                _found = true;
                SetObjectPath(pGroup);
                return (ResultCodes.RC_OK);
              }
            }
          }
        }
        finally
        {
          if (iter != null)
          {
            iter.Dispose();
          }
        }

        return (ResultCodes.RC_OK);
      }

      // Non-matching Documents and any other non-Level objects pass the search on to their
      // children.
      if (pObject.HasChildren())
      {
        return (pObject.SendVisitorToAllChildren(this));
      }

      return (ResultCodes.RC_OK);
    }
  }
}
