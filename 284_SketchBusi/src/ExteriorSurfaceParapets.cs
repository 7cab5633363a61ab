/*
 * A list of ExteriorSurfaceParapet items that adds only List's constructors for empty, pre-sized
 * or copied contents.
 */
using System.Collections.Generic;
using Sketch.Sys;

namespace Sketch.Busi
{
  public class ExteriorSurfaceParapets : List<ExteriorSurfaceParapet>
  {
    public ExteriorSurfaceParapets()
    { }

    public ExteriorSurfaceParapets(int cap)
      : base(cap)
    { }

    public ExteriorSurfaceParapets(IEnumerable<ExteriorSurfaceParapet> collection)
      : base(collection)
    { }
  }
}
