/*
 * Describes one item attribute: its persist and UI names, type flags, a list of selectable options
 * and integer range settings, with -1 marking every unset index or range. LookupOption returns the
 * position of the first option whose id matches, or -1 when none does.
 */
using System.Collections.Generic;


namespace Sketch.Busi
{
   public class ItemAttribDefDepr
   {
      public string persistName;
      public string uiName;
      public int    type;
      public bool   isFeature;
      public int    defaultIndex;
      public List<ItemOptionDefDepr>    options;
      public bool   isUserProperty;
      public int    minRange;
      public int    maxRange;
      public int    rangeIncr;
      public int    rangeDecr;
      public int    defaultUnits;

      public ItemAttribDefDepr()
      {
         persistName  = "";
         uiName       = "";
         type         = 0;
         isFeature    = false;
         // -1 is also the value LookupOption returns when no option matches.
         defaultIndex = -1;
         isUserProperty = false;
         minRange           = -1;
         maxRange           = -1;
         rangeIncr          = -1;
         rangeDecr          = -1;
         defaultUnits       = -1;
         options           = new List<ItemOptionDefDepr>();
      }

      /// <summary>
      /// Example: options with ids 5, 9, 9 give 1 for id 9 and -1 for id 4.
      /// </summary>
      public int LookupOption(int id)
      {
         for (int i = 0; i < options.Count; ++i)
         {
            if (options[i].id == id) return i;
         }
         return -1;
      }
   }
}
