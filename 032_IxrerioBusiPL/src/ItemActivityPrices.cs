/*
 * Holds the per-unit price parts of an item activity and the records that group activities.
 * ItemActivityPrices stores labor, material, equipment and market-condition parts, derives Labor,
 * Material, HardCosts and Total from them through Calculate, and adds two price sets part by part.
 * ActivityInstance bundles an activity code with its info, prices, item activity document and
 * assembly list, all set through internal fields. ActivityList keeps activities in insertion order
 * and replaces an entry whose code is already present unless the caller appends explicitly.
 */
using System;
using System.Collections.Generic;
using Core.Sys;
using Ixrerio.Busi.Monetary;
using Ixrerio.Data.PLDoc;

namespace Ixrerio.Busi.PL
   {
   #region class ItemActivityPrices
   public class ItemActivityPrices
      {
      #region fields
      internal double _laborBase;
      internal double _laborMarkup;
      internal double _laborBurden;
      internal bool _isLaborFromAssemblies;

      internal double _materialCS;
      internal double _materialNCS;
      internal bool _isMaterialFromAssemblies;

      internal double _equipment;
      internal bool _isEquipmentFromAssemblies;

      internal double _marketConditions;
      #endregion

      #region constructor
      public ItemActivityPrices()
         {
         }
      #endregion

      #region copy constructor
      /// <summary>
      /// Copies every field, including the three FromAssemblies flags that operator + drops.
      /// </summary>
      public ItemActivityPrices(
         [NotNull] ItemActivityPrices peer)
         {
         this._laborBase = peer._laborBase;
         this._laborMarkup = peer._laborMarkup;
         this._laborBurden = peer._laborBurden;
         this._isLaborFromAssemblies = peer._isLaborFromAssemblies;

         this._materialCS = peer._materialCS;
         this._materialNCS = peer._materialNCS;
         this._isMaterialFromAssemblies = peer._isMaterialFromAssemblies;

         this._equipment = peer._equipment;
         this._isEquipmentFromAssemblies = peer._isEquipmentFromAssemblies;

         this._marketConditions = peer._marketConditions;
         }
      #endregion

      #region props
      public double LaborBase {get {return this._laborBase;}}
      public double LaborMarkup {get {return this._laborMarkup;}}
      public double LaborBurden {get {return this._laborBurden;}}
      /// <summary>
      /// Computed on each read from the three labor parts, so it always reflects the current
      /// fields.
      /// </summary>
      public double Labor {get {return Calculate.Lab(this._laborBase, this._laborMarkup, this._laborBurden);}}
      public bool IsLaborFromAssemblies {get {return this._isLaborFromAssemblies;}}

      public double MaterialCS {get {return this._materialCS;}}
      public double MaterialNCS {get {return this._materialNCS;}}
      public double Material {get {return Calculate.Mat(this._materialCS, this._materialNCS);}}
      public bool IsMaterialFromAssemblies {get {return this._isMaterialFromAssemblies;}}

      public double Equipment {get {return this._equipment;}}
      public bool IsEquipmentFromAssemblies {get {return this._isEquipmentFromAssemblies;}}

      public double MarketConditions {get {return this._marketConditions;}}

      /// <summary>
      /// Total builds on HardCosts, which builds on Labor, Material and Equipment; nothing is
      /// cached, so each read recomputes the whole chain.
      /// </summary>
      public double HardCosts {get {return Calculate.HC(this.Labor, this.Material, this.Equipment);}}
      public double Total {get {return Calculate.ItemActUnitPrice(this.HardCosts, this.MarketConditions);}}
      #endregion

      #region operator +
      /// <summary>
      /// Sums each stored part; the result's FromAssemblies flags are not carried over and stay
      /// false whatever p1 and p2 hold. Derived values such as Total come from the summed parts
      /// rather than being added themselves.
      /// </summary>
      public static ItemActivityPrices operator +(
         [NotNull] ItemActivityPrices p1,
         [NotNull] ItemActivityPrices p2)
         {
         return new ItemActivityPrices()
            {
            _laborBase = p1._laborBase + p2._laborBase,
            _laborMarkup = p1._laborMarkup + p2._laborMarkup,
            _laborBurden = p1._laborBurden + p2._laborBurden,

            _materialCS = p1._materialCS + p2._materialCS,
            _materialNCS = p1._materialNCS + p2._materialNCS,

            _equipment = p1._equipment + p2._equipment,

            _marketConditions = p1._marketConditions + p2._marketConditions,
            };
         }
      #endregion
      }
   #endregion

   #region class ActivityInstance
   /// <summary>
   /// Data holder whose fields are set by code in the same assembly; the public properties only
   /// read them.
   /// </summary>
   public class ActivityInstance
      {
      #region fields
      internal string _act;
      internal bool _empty;
      internal bool _unused;

      internal Core.Data.ActivityInfo _actInfo;
      internal ItemActivityPrices _prices;
      internal ItemActivityDoc _itemAct;

      internal AssemblyList _asmList;

      internal bool _marketConditionsDiffers;
      internal bool _hardCostsDiffer;
      #endregion

      #region props
      public string Act {get {return this._act;}}
      public bool Empty {get {return this._empty;}}
      public bool Unused {get {return this._unused;}}

      /// <summary>
      /// These three return a constant that does not depend on any field of the instance.
      /// </summary>
      public string ReferenceCat {get {return "";}}
      public string ReferenceSel {get {return "";}}
      public string ReferenceAct {get {return "";}}

      public Core.Data.ActivityInfo Info {get {return this._actInfo;}}
      public ItemActivityPrices Prices {get {return this._prices;}}
      public ItemActivityDoc ItemActivity {get {return this._itemAct;}}

      public AssemblyList AsmList {get {return this._asmList;}}

      public bool MarketConditionsDiffers {get {return this._marketConditionsDiffers;}}
      public bool HardCostsDiffer {get {return this._hardCostsDiffer;}}
      #endregion
      }
   #endregion
   }

#region class ActivityList
namespace Ixrerio.Busi.PL
   {
   public class ActivityList
      {
      #region fields
      /// <summary>
      /// Kept in insertion order; entries with the same activity code can arise only through
      /// AddActivityToEnd or through ActList.
      /// </summary>
      private readonly List<ActivityInstance> _actList;
      #endregion

      #region constructor
      public ActivityList()
         {
         this._actList = new List<ActivityInstance>();
         }
      #endregion

      #region props
      public int ActivityCount {get {return this._actList.Count;}}
      #endregion

      #region methods
      /// <summary>
      /// Replaces the first entry with the same activity code at its existing position, so order is
      /// kept; otherwise appends. Example: [X, Y] plus a new Y gives [X, new Y].
      /// </summary>
      internal void AddActivity([NotNull] ActivityInstance act)
         {
         int actCount = this._actList.Count;
         string toAdd = act._act;

         for (int idx = 0; idx < actCount; ++idx)
            {
            if (this._actList[idx]._act == toAdd)
               {
               this._actList[idx] = act;
               return;
               }
            }

         this._actList.Add(act);
         }

      // This method is needed for adding activities to the end of the list.
      internal void AddActivityToEnd(ActivityInstance act)
         {
         // Appends even when the code is already present, after which GetActivity and AddActivity
         // reach only the earlier entry.
         this._actList.Add(act);
         }

      /// <summary>
      /// Scans linearly and returns the first entry whose code matches, or null when none does.
      /// </summary>
      public ActivityInstance GetActivity(string actCode)
         {
         for (int n = this._actList.Count, idx = 0; idx < n; ++idx)
            {
            if (this._actList[idx].Act == actCode)
               return this._actList[idx];
            }

         return null;
         }
      #endregion

      /// <summary>
      /// Exposes the live list, so changes made through it bypass the replace-by-code rule of
      /// AddActivity.
      /// </summary>
      public List<ActivityInstance> ActList {get {return this._actList;}}
      }
   }
#endregion
