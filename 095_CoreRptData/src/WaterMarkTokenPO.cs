/*
 * Copies a watermark token into a separate object: the graphic token fields load through the base
 * class, then the scale percentage.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Core.Rpt.Data {
   public class WaterMarkTokenPO : GraphicTokenPO {
      private int _scalePercentage;

      /// <summary>
      /// Leaves the scale at 0, not the -1 that a new WatermarkToken starts with.
      /// </summary>
      public WaterMarkTokenPO(){}

      public WaterMarkTokenPO( WatermarkToken t, List<Color> colorTable, List<Font> fontTable ) {
                LoadFromWatermarkToken(t, colorTable, fontTable);
      }

      public void LoadFromWatermarkToken( WatermarkToken t, List<Color> colorTable, List<Font> fontTable ) {
         LoadFromGraphicToken(t, colorTable, fontTable);
         _scalePercentage = t.ScalePercentage;
      }

      public int ScalePercentage {
         get { return(_scalePercentage); }
         set { _scalePercentage = value; }
      }

   }
}
