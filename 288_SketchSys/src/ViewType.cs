using System;
using Sketch.CoreEnumerations;

namespace Sketch.Sys
{
  //Represents a singular view type, these enums can be orred together to create different viewing zones.
  [Flags]
  public enum ViewType
  {
    /// <summary>
    /// Plan has the value 0 and the members are numbered 0, 1, 2, so OR-ing them does not combine
    /// distinct bits. Elevation | Camera equals Camera, and a HasFlag(Plan) check is always true.
    /// </summary>
    Plan,
    Elevation,
    Camera
  }
}
