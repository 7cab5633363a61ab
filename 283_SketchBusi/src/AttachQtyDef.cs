/*
 * Maps persist names such as "count" or "area" to attach-quantity enum values through a fixed
 * static table. Lookup scans that table in order, ignoring case under the current culture. On a
 * match it copies the enum into this instance's qty and rewrites the caller's string to the
 * table's spelling. On no match both are left as they were and it returns false.
 */
using System.Collections.Generic;


namespace Sketch.Busi
{
   public class AttachQtyDef
   {
      public Interface.Convert.SKT_ATTACH_QTY qty;
      public string _persistName;


      public AttachQtyDef()
      {
         qty             = Interface.Convert.SKT_ATTACH_QTY.APQTY_NONE;
         _persistName    = "";
      }


      public AttachQtyDef(Interface.Convert.SKT_ATTACH_QTY aq, string pn)
      {
         qty             = aq;
         _persistName    = pn;
      }


      /// <summary>
      /// Example: passing "AREA" matches the "area" entry, so qty becomes APQTY_AREA and the ref
      /// argument becomes "area".
      /// </summary>
      public bool Lookup(ref string persistName)
      {
         for (int idx = 0; idx < attachQtyDefs.Count; ++idx)
         {
            if (0 == string.Compare(attachQtyDefs[idx]._persistName, persistName, System.StringComparison.CurrentCultureIgnoreCase))
            {
               qty             = attachQtyDefs[idx].qty;
               persistName     = attachQtyDefs[idx]._persistName;

               return true;
            }
         }
         return false;
      }

      /// <summary>
      /// APQTY_NONE has no entry here, so a successful Lookup never yields the value set by the
      /// default constructor.
      /// </summary>
      private static readonly List<AttachQtyDef>    attachQtyDefs = new List<AttachQtyDef>(new AttachQtyDef[]
            {
               new AttachQtyDef(Interface.Convert.SKT_ATTACH_QTY.APQTY_COUNT,    "count"),
               new AttachQtyDef(Interface.Convert.SKT_ATTACH_QTY.APQTY_EDGES,    "edges"),
               new AttachQtyDef(Interface.Convert.SKT_ATTACH_QTY.APQTY_LENGTH,   "length"),
               new AttachQtyDef(Interface.Convert.SKT_ATTACH_QTY.APQTY_WIDTH,    "width"),
               new AttachQtyDef(Interface.Convert.SKT_ATTACH_QTY.APQTY_HEIGHT,   "height"),
               new AttachQtyDef(Interface.Convert.SKT_ATTACH_QTY.APQTY_AREA,     "area"),
               new AttachQtyDef(Interface.Convert.SKT_ATTACH_QTY.APQTY_VOLUME,   "volume"),
            });
   }
}
