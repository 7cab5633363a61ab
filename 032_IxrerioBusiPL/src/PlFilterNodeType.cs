/*
 * Kinds of filter node: NotSet, ZENLELIX, Phase or Item.
 */
namespace Ixrerio.Busi.PL

   {
   #region enum PlFilterNodeType
   public enum PlFilterNodeType {NotSet, ZENLELIX, Phase, Item}
   #endregion
   }
