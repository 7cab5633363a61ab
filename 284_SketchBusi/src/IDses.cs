/*
 * A list of IDs values with only List's empty, capacity and copying constructors.
 */
using System.Collections.Generic;
using Sketch.Sys;

namespace Sketch.Busi
{
  public class IDses : List<IDs>
  {
    public IDses()
    { }

    public IDses(int capacity)
    : base(capacity)
    { }

    public IDses(IEnumerable<IDs> collection)
    : base(collection)
    { }
  }

}
