/*
 * Plain record naming a primitive, its type, and the names of its faces and ends.
 */
using System.Collections.Generic;

namespace Sketch.Busi
{
   public class RIPrimData
   {
      public string Name;
      public PrimTypeEnum PrimType;
      public List<string> Faces = new List<string>();
      public List<string> Ends = new List<string>();
   }
}
