/*
 * Extends the graphic token with a scale percentage, which is -1 until set and which Copy carries
 * into the new token.
 */
namespace Core.Rpt.Data {
   public class WatermarkToken : GraphicToken {
      private int _scalePercentage = -1;

      public WatermarkToken(){
         UserCreated = true;
         Type = TokenType.Watermark;
      }

      protected void CopyValues( WatermarkToken t ){
         base.CopyValues( t );
         t._scalePercentage = _scalePercentage;
      }

      public override Core.Rpt.Data.TokenBase Copy(){
         WatermarkToken c = new WatermarkToken();
         // c is typed WatermarkToken, so this call resolves to the overload that copies the scale
         // as well as the base values.
         CopyValues( c );
         return c;
      }

      public int ScalePercentage {
         get { return(_scalePercentage); }
         set { _scalePercentage = value; }
      }
   }
}
