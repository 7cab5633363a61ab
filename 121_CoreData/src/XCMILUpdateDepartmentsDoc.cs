/*
 * Holds the department entries of one country's update run and drives the run. PrepareForDownload
 * and PrepareForImport number the chosen departments through UpdateOrder, with hierarchy entries
 * at 0 and selected ones from 1 upward, and put them in the queue. GetActiveDepartment returns the
 * entry at order 0. MoveToNextDepartment advances that entry and its successor and shifts every
 * order down by one; when no queued successor is left, the run is marked Complete. Synchronize
 * merges an incoming department list into this one. GetOrderedDepartments changes the sort field
 * that CompareTo reads, so Add resets it before inserting.
 */
using System;
using System.Collections.Generic;
using Core.Sys;

namespace Core.Data
  {
  //-------------------------------------------------------------------------
  //-------------------------------------------------------------------------
  // Class Structure  
  //-------------------------------------------------------------------------
  //-------------------------------------------------------------------------

  public class XCMILUpdateDepartmentsDoc : XCMILExtendedContainer<XCMILUpdateDepartmentDoc>
  {
    //---------------------------------------------------------------------------
    //  "XCMIL_UPDATE_DEPARTMENTS"
    //---------------------------------------------------------------------------
    private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("XCMIL_UPDATE_DEPARTMENTS");


    //---------------------------------------------------------------------------
    // Constructors
    //---------------------------------------------------------------------------

    public XCMILUpdateDepartmentsDoc(): this(TAG_ID)
    {
    }
    /// <summary>
    /// The multi-country container calls this with an empty instance ID when it has to create a
    /// country's list.
    /// </summary>
    public XCMILUpdateDepartmentsDoc(CountryType country, string instanceID) : this(TAG_ID)
    {
    Country    = country;
    InstanceID = instanceID;
    }
    public XCMILUpdateDepartmentsDoc(XCMILUpdateDepartmentsDoc peer) : base(peer)
    {} //copy ctor

    private XCMILUpdateDepartmentsDoc(XMLTag xmlTag) : base(xmlTag)
    {
    } 

    //---------------------------------------------------------------------------
    // XactDocContainer override
    //---------------------------------------------------------------------------
    protected override XMLTag EleTag { get { return (TAG_ID); } }

    //---------------------------------------------------------------------------
    // Assign 
    //---------------------------------------------------------------------------
    public void Assign(XCMILUpdateDepartmentsDoc peer)
    {
      // The cast selects the base Assign overload instead of recursing into this one.
      Assign((XactDocContainer<XCMILUpdateDepartmentDoc>)peer);
    }

    /// <summary>
    /// Resets the sort field first, because GetOrderedDepartments may have left it on another key
    /// and the CompareTo calls below read it. The entry is then placed before the first entry that
    /// compares greater, and an entry that compares equal is replaced in place.
    /// </summary>
    public void Add(XCMILUpdateDepartmentDoc itemDoc)
    {
      // Set the update order
      XCMILDepartmentDoc.SetDefaultSort();
      // The new entry's UpdateOrder becomes the current count, so it is 3 when three entries
      // already exist.
      itemDoc.UpdateOrder = Count;

      var tempDoc = new XCMILUpdateDepartmentDoc();
      if (GetFirstChild(tempDoc))
      {
        do
          {
          var compValue = tempDoc.CompareTo(itemDoc);
          if (compValue == 0)
          {
            AddChildBefore(tempDoc, itemDoc);
            RemoveChild(tempDoc);
            return;
          }
          if (compValue > 0)
          {
            AddChildBefore(tempDoc, itemDoc);
            return;
          }
        } while (GetNextChild(tempDoc, tempDoc));
      }

      // Added to the end if we wouldn't have been caught in the process above
      AppendChild(itemDoc);
    }

    //---------------------------------------------------------------------------
    // UpdateCount
    //---------------------------------------------------------------------------
    public int UpdateCount
      {
      get
        {
        var retVal = 0;
          foreach (XCMILUpdateDepartmentDoc doc in this)
          {
          // Counts the entries that have entered the cycle, whether queued, running or complete.
          if (doc.State != XCMILUpdateDepartmentDoc.DepartmentUpdateState.Uninitialized )
              retVal++;
          }
        return (retVal);
        }
      }

    //---------------------------------------------------------------------------
    // RemoveNonDepartments
    //---------------------------------------------------------------------------
    public void RemoveNonDepartments()
      {
      // Removes the entries flagged IsHierarchy and keeps the rest. The loop walks backwards so a
      // removal does not shift the indices still to visit.
      for (var walkthrough = Count - 1; walkthrough >= 0; walkthrough--)
        {
        var doc = this[walkthrough];
        if (doc.IsHierarchy)
          Remove(doc);
        }
      }

    //---------------------------------------------------------------------------
    // GetOrderedDepartments
    //---------------------------------------------------------------------------
    public List<XCMILUpdateDepartmentDoc> GetOrderedDepartments(XCMILDepartmentDoc.SortableFields orderBy)
      {
      // Returns a new list, so sorting it leaves the container order alone. For Name, the entries
      // come back in stored order without sorting. Any other key becomes the sort field, is used
      // by List.Sort through CompareTo, and stays set afterwards. By UpdateOrder, orders 2, -1 and
      // 0 come back as -1, 0, 2.
      var retval = new List<XCMILUpdateDepartmentDoc>();
        foreach (XCMILUpdateDepartmentDoc doc in this)
        {
        retval.Add(doc);
        }

      if (orderBy != XCMILDepartmentDoc.SortableFields.Name)
        {
        XCMILDepartmentDoc.SetSortField(orderBy);

        retval.Sort();
        }

      return (retval);
      }

    //---------------------------------------------------------------------------
    // GetDepartment
    //---------------------------------------------------------------------------
    public XCMILUpdateDepartmentDoc GetDepartment(string departmentID)
      {
      foreach (XCMILUpdateDepartmentDoc departmentDoc in this)
        {
        // Matching ignores case through ToLower and the first match wins. With at least one entry
        // present, a null departmentID throws NullReferenceException.
        if (departmentDoc.ID.ToLower() == departmentID.ToLower())
          {
          return (departmentDoc);
          }
        }
      return (null);
      }

    //---------------------------------------------------------------------------
    // GetDownloadQueue
    //---------------------------------------------------------------------------
    public List<XCMILUpdateDepartmentDoc> GetDownloadQueue()
      {
      // Sorting by UpdateOrder puts the active entry at 0 ahead of 1, 2 and so on. The IsQueued
      // filter below then drops entries that have not started or are complete.
      var departments       = GetOrderedDepartments(XCMILDepartmentDoc.SortableFields.UpdateOrder);
      var retVal = new List<XCMILUpdateDepartmentDoc>();

      foreach (var department in departments)
        {
        if (department.IsQueued)
          retVal.Add(department);
        }
      return retVal;
      }

    //---------------------------------------------------------------------------
    // PrepareForDownload
    //---------------------------------------------------------------------------
    public bool PrepareForDownload(XCMILDepartmentsDoc uiDepartments)
      {
      // A list already in the Downloading state is extended, so new selections are numbered after
      // the existing ones instead of restarting the run.
      return (PrepareDownload(uiDepartments, State == DepartmentsUpdateState.Downloading));
      }

    /// <summary>
    /// Always restarts the run and marks the list Importing instead of Downloading. Selected
    /// departments are moved by NextState from the just-set Uninitialized to Queued. Returns true
    /// when any hierarchy entry exists.
    /// </summary>
    public bool PrepareForImport(XCMILDepartmentsDoc uiDepartments)
      {
      var retVal = false;
      State = DepartmentsUpdateState.Uninitialized;

      var index = 1;
      foreach (XCMILUpdateDepartmentDoc departmentDoc in this)
        {
        if (departmentDoc.IsHierarchy)
          {
          retVal = true;
          // Hierarchy entries take order 0 and start in Updating, so they are the active entry
          // before any selected department.
          departmentDoc.UpdateOrder = 0;
          departmentDoc.State = XCMILUpdateDepartmentDoc.DepartmentUpdateState.Updating;
          State = DepartmentsUpdateState.Importing;
          }
        else
          {
          // Check for selected departments
          departmentDoc.UpdateOrder = -1;
          // Every non-hierarchy entry is first taken out of the run; only a matching selection
          // below brings it back.
          departmentDoc.State = XCMILUpdateDepartmentDoc.DepartmentUpdateState.Uninitialized;
      
          for (var indx2 = 0; indx2 < uiDepartments.Count; indx2++)
            {
            var uiDepartmentDoc = uiDepartments[indx2];
            // A department is selected when a UI entry has the same ID, compared exactly, with
            // DoAction set. Selected departments are numbered 1, 2, 3 in container order.
            if (departmentDoc.ID == uiDepartmentDoc.ID && uiDepartmentDoc.DoAction)
              {
              State = DepartmentsUpdateState.Importing;
              departmentDoc.UpdateOrder = index++;
              departmentDoc.NextState();
              break;
              }
            }
          }

        departmentDoc.FilePosition = 0;   // Reset tracking for incremental 
        }
      return (retVal);
      }

    //---------------------------------------------------------------------------
    // GetActiveDepartment
    //---------------------------------------------------------------------------
    public bool GetActiveDepartment(out XCMILUpdateDepartmentDoc doc)
      {
      var retVal = false;
      doc = null;
      foreach (XCMILUpdateDepartmentDoc department in this)
        {
        // The first entry at order 0 decides the result. It is true only if that entry is still
        // queued, so a Complete or Uninitialized entry at 0 gives false and null even when other
        // entries are waiting.
        if (department.UpdateOrder == 0)
          {
          if (department.IsQueued)
            {
            retVal = true;
            doc = department;
            }
          break;
          }
        }
      return (retVal);
      }

    //---------------------------------------------------------------------------
    // MoveToNextDepartment
    //---------------------------------------------------------------------------
    public bool MoveToNextDepartment(out XCMILUpdateDepartmentDoc doc)
      {
      // Performs one step of the run. The entry at 0 advances one state, for example from Updating
      // to Extracting. The queued entry at 1 advances, for example from Queued to Updating, and is
      // returned. Then every entry's order drops by one, so the returned entry becomes the new
      // order 0. Orders 0, 1, 2 become -1, 0, 1, and entries outside the run drift further below
      // zero.
      doc = null;
      var retVal = false;
      foreach (XCMILUpdateDepartmentDoc department in this)
        {
        if (department.UpdateOrder == 0)
          {
          department.NextState();
          }
        else if (department.UpdateOrder == 1 && department.IsQueued)
          {
          department.NextState();
          doc = department;
          retVal = true;
          }
        department.UpdateOrder--;
        }

      // Check if complete
      if (retVal == false)
        State = DepartmentsUpdateState.Complete;

      return (retVal);
      }

    //---------------------------------------------------------------------------
    // Synchronize
    //---------------------------------------------------------------------------
    public bool Synchronize(XCMILUpdateDepartmentsDoc updatedDepartments)
      {
      //  Synchronize the base class first
      Synchronize(updatedDepartments, false);

      // Check for newly added departments after sync for proper order (check already first)
      var newDepartments = new List<XCMILUpdateDepartmentDoc>();

      // Each incoming entry is matched to an existing one by ID, ignoring case. The entry-level
      // Synchronize then compares IDs exactly, so a match that differs only in case copies
      // nothing.
      foreach (XCMILUpdateDepartmentDoc oldDepartment in updatedDepartments)
        {
        bool notFound = true;
        foreach (XCMILUpdateDepartmentDoc newDepartment in this)
          {
          if (newDepartment.ID.ToLower() == oldDepartment.ID.ToLower())
            {
            newDepartment.Synchronize(oldDepartment);
            notFound = false;
            break;
            }
          }

        if (notFound)
          {
          // An unmatched incoming department is rebuilt as a new entry. DoAction starts true for
          // hierarchy and XC-default departments and false otherwise. The entry keeps the incoming
          // URL and FilePath but starts Uninitialized with no progress.
          var newDepartmentDoc = new XCMILUpdateDepartmentDoc(oldDepartment.ID, oldDepartment.Name, oldDepartment.IsXCDefault,
                                                              (oldDepartment.IsHierarchy || oldDepartment.IsXCDefault), oldDepartment.IsHierarchy,
                                                              oldDepartment.FileLength, oldDepartment.URL, oldDepartment.FilePath);
          newDepartments.Add(newDepartmentDoc);
          }
        }

      // Add the new on the end
      foreach (var newDepartmentDoc in newDepartments)
        {
        // New entries are added only after the scan, so the matching loop runs over the entries
        // that existed before the merge. Add also gives each one UpdateOrder equal to the count at
        // insert time and sorts it into place.
        Add(newDepartmentDoc);
        }

      // Remove Old Departments
      for (var index = Count - 1; index >= 0; index--)
        {
        var department = this[index];
        // Walks backwards so removals do not shift unvisited indices. Any entry whose ID the
        // incoming list does not contain is dropped, and the method returns true in every case.
        if (department != null && updatedDepartments.Contains(department.ID) == false)
          {
          Remove(department);
          }
        }

      return (true);
      }

    //---------------------------------------------------------------------------
    // ResetState
    //---------------------------------------------------------------------------
    public void ResetState()
      {
      foreach (XCMILUpdateDepartmentDoc department in this)
        {
        // Children lose only their state, and the list state becomes Uninitialized rather than
        // Downloading, so the next PrepareForDownload starts fresh.
        department.ResetState();
        }

      State = DepartmentsUpdateState.Uninitialized;
      }

    //---------------------------------------------------------------------------
    // PrepareDownload
    //---------------------------------------------------------------------------
    private bool PrepareDownload(XCMILDepartmentsDoc uiDepartments, bool updateExisting)
      {
      var retVal = false;

      // Check if this should be appended, or or started new
      int index;
      // Append mode numbers new selections after the highest existing UpdateOrder: orders -1, 0
      // and 2 give index 3, and an empty list gives 0. A fresh start resets the list state and
      // numbers from 1, which leaves 0 for hierarchy entries.
      if (updateExisting)
        {
        // Find the next free entry
        index = -1;
        foreach (XCMILUpdateDepartmentDoc doc in this)
          {
          if (doc.UpdateOrder > index)
            index = doc.UpdateOrder;
          }
        index++;
        }
      else
        {
        // New
        State  = DepartmentsUpdateState.Uninitialized;
        index = 1;
        }
      

      foreach (XCMILUpdateDepartmentDoc departmentDoc in this)
        {
        if (departmentDoc.IsHierarchy)
          {
          retVal = true;
          // Any hierarchy entry makes the result true. Only a fresh start puts it at order 0 in
          // Updating; append mode leaves it as it is.
          if (updateExisting == false)
            {
            departmentDoc.UpdateOrder = 0;
            departmentDoc.State = XCMILUpdateDepartmentDoc.DepartmentUpdateState.Updating;
            }
          }
        else if (updateExisting == false || departmentDoc.UpdateOrder < 0)
          {
          // Check for selected departments
          departmentDoc.State = XCMILUpdateDepartmentDoc.DepartmentUpdateState.Uninitialized;
          // This branch runs on a fresh start for every department, but in append mode only for
          // those not yet numbered, so entries already in the run keep their order and state.
          for (var indx2 = 0; indx2 < uiDepartments.Count; indx2++)
            {
            var uiDepartmentDoc = uiDepartments[indx2];
            // A matching ID with DoAction set queues the department at the next index and switches
            // the list to Downloading. With no selection at all, the list keeps its earlier state.
            if (departmentDoc.ID == uiDepartmentDoc.ID && uiDepartmentDoc.DoAction)
              {
              State = DepartmentsUpdateState.Downloading;
              departmentDoc.UpdateOrder = index++;
              departmentDoc.State = XCMILUpdateDepartmentDoc.DepartmentUpdateState.Queued;
              break;
              }
            }
          // Not selected, so mark it as such
          if (departmentDoc.State == XCMILUpdateDepartmentDoc.DepartmentUpdateState.Uninitialized)
            departmentDoc.UpdateOrder = -1;
          }

            departmentDoc.FilePosition = 0;   // Reset tracking for incremental 
        }
      return (retVal);
      }
    }
  } //Core.Data
