using System.Collections.Generic;
using Sketch;
using Sketch.Sys;

namespace Sketch.Busi {
   /// <summary>
   /// A dictionary of RIPolygon's.
   /// </summary>
   public class RIPolygons : BasePolygons<RIPolygon> {
      /// <summary>
      /// Initializes a new instance of the RIPolygons class.
      /// </summary>
      public RIPolygons() { }
      /// <summary>
      /// Initializes a new instance of the RIPolygons class.
      /// </summary>
      /// <param name="capacity">The initial number of elements that the RIPolygons can contain.</param>
      public RIPolygons(int capacity) : base(capacity) {}
      /// <summary>
      /// Initializes a new instance of the RIPolygons class.
      /// </summary>
      /// <param name="collection">The RIPolygons whose elements are copied to the new RIPolygons.</param>
      public RIPolygons(IEnumerable<RIPolygon> collection) : base(collection){}
   }
}
