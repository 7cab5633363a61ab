/*
 * Defines activities. ActivityDefDepr pairs an activity ID and UI name with a list of attribute
 * definitions and a list of ActPLItemDefDepr entries, each of which is a set of named strings.
 * LookupAttrib finds an attribute by persist name.
 */
using System.Collections.Generic;

namespace Sketch.Busi
{
   public class ActPLItemDefDepr
   {
      public string plItem;
      public string plAct;
      public string dimCalc;
      public string sketchCalc;
      public string units;
      public string rule;
      public string overrideAlg;
      public ActPLItemDefDepr()
      {
         plItem = "";
         plAct = "";
         dimCalc = "";
         sketchCalc = "";
         rule = "";
         units = "";
      }
   }
   public class ActivityDefDepr
   {
      public SKT_ACTIVITY_ID actID;
      public string uiName;
      public List<ItemAttribDefDepr> attribs;
      public List<ActPLItemDefDepr> plItems;

      public ActivityDefDepr()
      {
         actID = SKT_ACTIVITY_ID.ACT_NONE;
         uiName = "";
         attribs = new List<ItemAttribDefDepr>();
         plItems = new List<ActPLItemDefDepr>();
      }

      /// <summary>
      /// Returns the index of the first attribute whose persistName matches ignoring case under the
      /// current culture, for example "WIDTH" finds "width", or -1 when none matches.
      /// </summary>
      public int LookupAttrib(string name)
      {
         for (int i = 0; i < attribs.Count; ++i)
         {
            if (0 == string.Compare(attribs[i].persistName, name, System.StringComparison.CurrentCultureIgnoreCase))
               return i;
         }
         return -1;
      }
   }
}
