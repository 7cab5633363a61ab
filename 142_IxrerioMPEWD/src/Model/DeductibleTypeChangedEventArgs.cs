/*
 * Event data with one flag, fixed at construction, telling handlers whether a deductible type
 * change applies across coverages.
 */
using System;

namespace Ixrerio.MP.EWD.Model
{
  public class DeductibleTypeChangedEventArgs : EventArgs
  {
    private readonly bool _applyAcrossCoverages;
    
    public DeductibleTypeChangedEventArgs(bool applyAcrossCov)
    {
      _applyAcrossCoverages = applyAcrossCov;
    }
    
    public bool ApplyAcrossCoverages 
    { 
      get { return _applyAcrossCoverages; } 
    }
  }
}
