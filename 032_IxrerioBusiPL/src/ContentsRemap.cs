/*
 * Delegate signature receiving an item document, an item activity document and a filter phase
 * document.
 */
using Ixrerio.Data.PLDoc;

namespace Ixrerio.Busi.PL

   {
   public delegate void ContentsRemap(ItemDoc itemDoc, ItemActivityDoc actDoc, Core.Data.PLFilterPhaseDoc phaseDoc);
   }
