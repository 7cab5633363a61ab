/*
 * A plain list of RILineSeg values, returned by RIFace.FindCommonLines.
 */
using System.Collections.Generic;
using Sketch.CoreEnumerations;
using Sketch.Sys;
namespace Sketch.Busi {
    public class RILineSegs: List<RILineSeg> {
       public RILineSegs() {

        }
    }
}
