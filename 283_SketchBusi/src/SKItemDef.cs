/*
 * Defines item options, item qualities and item classes. ItemQualityDefDepr resolves a quality id
 * against the ItemDefDepr.qualityDefs table. ItemClassDefDepr groups attribute definitions and
 * item definitions under an integer id and sorts by that id through IComparable.
 */
using System;
using System.Collections.Generic;


namespace Sketch.Busi
{
   public class ItemOptionDefDepr
   {
      public int id;
      public string uiName;
      public string rule;
      public ItemOptionDefDepr()
      {
         id = 0;
         uiName = "";
         rule = "";
      }
   }
   
   public class ItemQualityDefDepr
   {
      public ItemQualities    _id;            //  ID
      public string           _uiName;        //  UI name
      public string           _codeSuffix;     //  Code suffix

      public ItemQualityDefDepr()
      {
         _id = ItemQualities.QLTY_STANDARD;
      }

      public ItemQualityDefDepr(ItemQualities idInit, string uiNameInit, string codeSuffixInit)
      {
         _id         = idInit;
         _uiName     = uiNameInit;
         _codeSuffix = codeSuffixInit;
      }

      /// <summary>
      /// Reads exactly the first seven entries of ItemDefDepr.qualityDefs, so that table needs at
      /// least seven. The first entry whose enum value as int equals id is copied into this
      /// instance. With no match the fields stay unchanged and false is returned.
      /// </summary>
      public bool Lookup(int id)
      {
         for (int i = 0; i < 7; ++i)
         {
            if ((int)(ItemDefDepr.qualityDefs[i]._id) == id)
            {
               _id         = ItemDefDepr.qualityDefs[i]._id;
               _uiName     = ItemDefDepr.qualityDefs[i]._uiName;
               _codeSuffix = ItemDefDepr.qualityDefs[i]._codeSuffix;
               return true;
            }
         }
         return false;
      }

      /// <summary>
      /// Uses a fresh instance, so this object's own fields are never changed. It returns "" when
      /// the id is not in the table.
      /// </summary>
      public string GetUIName(int id)
      {
         var def    = new ItemQualityDefDepr();
         string ret = "";
         if (def.Lookup(id))
         {
            ret = def._uiName;
         }
         return ret;
      }
   }

   public class ItemClassDefDepr : IComparable
   {
      public  int    id;
      public  string uiName;
      public  ItemDefDepr pItemDef;
      public List<ItemAttribDefDepr> attribs;
      public List<ItemDefDepr> itemDefs;
      public bool    showInFxF;   // Determines whether the item is visible in the Features & Finishes Dialog
      public ItemClassDefDepr()
      {
         id = 0;
         uiName = "";
         pItemDef = null;
         showInFxF = true;
         attribs = new List<ItemAttribDefDepr>();
         itemDefs = new List<ItemDefDepr>();
         // The null set above is replaced here, so every class starts with its own ItemDefDepr.
         pItemDef = new ItemDefDepr();
      }

      /// <summary>
      /// Returns the index of the first attribute whose persistName matches ignoring case, or -1.
      /// </summary>
      public int LookupAttrib(string name)
      {
         for (int i = 0; i < attribs.Count; ++i)
         {
            string persistName = attribs[i].persistName;
            if (0 == string.Compare(name, persistName, System.StringComparison.CurrentCultureIgnoreCase))
            {
               return i;
            }
         }
         return -1;
      }

      /// <summary>
      /// Sorting with this puts classes in ascending id order; for example, ids 3 and 7 give -4.
      /// pOther must be an ItemClassDefDepr for the cast to succeed.
      /// </summary>
      public int CompareTo(object pOther)
      {
         return id - ((ItemClassDefDepr)pOther).id;
      }
   }
}
