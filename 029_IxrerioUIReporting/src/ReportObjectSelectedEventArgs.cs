/*
 * An event argument that carries a list of selected TokenBase objects: the parameterless
 * constructor gives an empty list, the other keeps the given list, and NumObjects reports its
 * count.
 */
using System;
using System.Collections.Generic;
using Core.Rpt.Data;

namespace Ixrerio.UI.Reporting
{
  public class ReportObjectSelectedEventArgs : EventArgs
  {
    private List<TokenBase> _selectedObjects = new List<TokenBase>();

    public ReportObjectSelectedEventArgs() : base() {}
    public ReportObjectSelectedEventArgs(List<TokenBase> selectedObjects) : base() 
    { 
      _selectedObjects = selectedObjects;
    }

    public List<TokenBase> SelectedObjects
    {
      get {return _selectedObjects;}
    }

    public int NumObjects
    {
      get {return _selectedObjects.Count;}
    }
  }
}
