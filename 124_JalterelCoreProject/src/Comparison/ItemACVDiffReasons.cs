/*
 * Bit flags for item differences; UnitPrice with Depreciation is 8 | 16 = 24, tested with bitwise
 * AND.
 */
using System;

namespace Jalterel.Core.Project.Comparison {
  [Flags]
  public enum ItemACVDiffReasons {
    None = 0,
    
    ItemCode = 1,
    
    Measurements = 2,
    
    Calculation = 4,
    
    UnitPrice = 8,
    
    Depreciation = 16,
    
    ItemAdded = 32,
    
    ItemRemoved = 64,
  }
}
