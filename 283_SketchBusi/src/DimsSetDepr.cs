/*
 * Holds a list of dimension values, which starts empty with capacity four.
 */
using System.Collections.Generic;

namespace Sketch.Busi
{
   public class DimsSetDepr
   {
      public List<double> dims;

      public DimsSetDepr()
      {
         dims = new List<double>(4);
      }
   }

}
