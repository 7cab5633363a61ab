/*
 * Keeps assemblies in three separate lists for labor, material and equipment, each entry wrapping
 * an AssemblyContents together with status flags. Entries enter through the Add methods, which
 * merge by component code instead of appending a duplicate; a re-added component has its direct
 * yield and supporting event overwritten and a differs flag raised. TagAllAsParent marks every
 * entry as inherited, so calling it before adding further assemblies leaves the mark only on
 * entries that no later add matched. The Contains queries skip entries flagged unused, and IsEqual
 * compares the three lists kind by kind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Sys;
using Ixrerio.Data.PLDoc;

namespace Ixrerio.Busi.PL
   {
   #region class AssemblyInstance
   /// <summary>
   /// Mutable record for one assembly in a list; AddAssembly clears definedFromParent and unused
   /// when its component is added again and sets the differs flags, which nothing here clears
   /// afterwards.
   /// </summary>
   public class AssemblyInstance
      {
      public AssemblyContents contents;
      public bool unused;

      public bool definedFromParent;
      public bool directYieldDiffers;
      public bool supportingEventDiffers;
      }
   #endregion

   #region class AssemblyList
   public class AssemblyList
      {
      #region constructor
      public AssemblyList()
         {
         this.LabAsmList = new List<AssemblyInstance>();
         this.MatAsmList = new List<AssemblyInstance>();
         this.EquAsmList = new List<AssemblyInstance>();
         }
      #endregion

      #region copy constructor
      /// <summary>
      /// The new lists hold the same AssemblyInstance objects as peer, so an AddAssembly on the
      /// copy that matches an existing component changes flags and contents seen through peer too;
      /// adding a new component or stripping a list affects only the copy.
      /// </summary>
      public AssemblyList([NotNull] AssemblyList peer)
         {
         this.LabAsmList = new List<AssemblyInstance>(peer.LabAsmList);
         this.MatAsmList = new List<AssemblyInstance>(peer.MatAsmList);
         this.EquAsmList = new List<AssemblyInstance>(peer.EquAsmList);
         }
      #endregion

      #region methods
      /// <summary>
      /// Replaces the labor and equipment lists with new empty ones instead of clearing them, so a
      /// list obtained earlier through LabAsmList or EquAsmList keeps its entries.
      /// </summary>
      public void StripNonMaterials()
         {
         this.LabAsmList = new List<AssemblyInstance>();
         this.EquAsmList = new List<AssemblyInstance>();
         }

      public void StripMaterials()
         {
         this.MatAsmList = new List<AssemblyInstance>();
         }
      #endregion

      #region props
      public int LaborAssemblyCount {get {return this.LabAsmList.Count;}}
      public int MaterialAssemblyCount {get {return this.MatAsmList.Count;}}
      public int EquipmentAssemblyCount {get {return this.EquAsmList.Count;}}
      #endregion

      public void AddLaborAssembly(AssemblyContents asm)
         {
         AddAssembly(asm, this.LabAsmList);
         }

      public void AddMaterialAssembly(AssemblyContents asm)
         {
         AddAssembly(asm, this.MatAsmList);
         }

      public void AddEquipmentAssembly(AssemblyContents asm)
         {
         AddAssembly(asm, this.EquAsmList);
         }

      private static void AddAssembly(
         AssemblyContents asm,
         [NotNull] List<AssemblyInstance> asmList)
         {
         // Linear search by component code; a list filled only through this method holds at most
         // one entry per component, so the first match is the only one.
         foreach (AssemblyInstance i in asmList)
            {
            // On a match the existing entry keeps its own contents object and only the direct
            // yield and supporting event are copied from asm; asm itself is not stored.
            if (asm.component == i.contents.component)
               {
               i.definedFromParent = false;
               i.unused = false;

               if (asm.directYield != i.contents.directYield)
                  {
                  i.contents.directYield = asm.directYield;
                  i.directYieldDiffers = true;
                  }

               if (asm.supportingEvent != i.contents.supportingEvent)
                  {
                  i.contents.supportingEvent = asm.supportingEvent;
                  i.supportingEventDiffers = true;
                  }

               // Returning here keeps the list free of duplicate components, which the dictionary
               // in IsTypeListEqual relies on.
               return;
               }
            }

         // A component not yet present is appended holding asm by reference; unused is left at its
         // default of false.
         AssemblyInstance asmInstance = new AssemblyInstance()
            {
            contents = asm,

            definedFromParent = false,
            directYieldDiffers = false,
            supportingEventDiffers = false
            };

         asmList.Add(asmInstance);
         }

      /// <summary>
      /// An AddAssembly call made after this for the same component clears the mark again, so only
      /// entries not re-added stay tagged.
      /// </summary>
      public void TagAllAsParent()
         {
         foreach (AssemblyInstance i in this.LabAsmList)
            i.definedFromParent = true;

         foreach (AssemblyInstance i in this.MatAsmList)
            i.definedFromParent = true;

         foreach (AssemblyInstance i in this.EquAsmList)
            i.definedFromParent = true;
         }

      public bool ContainsLaborComponent(string compCode)
         {
         foreach (AssemblyInstance i in this.LabAsmList)
            {
            // Entries flagged unused do not count as present even though they stay in the list.
            if (!i.unused && (i.contents.component == compCode))
               return true;
            }

         return false;
         }

      public bool ContainsMaterialComponent(string compCode)
         {
         foreach (AssemblyInstance i in this.MatAsmList)
            {
            if (!i.unused && (i.contents.component == compCode))
               return true;
            }

         return false;
         }

      public bool ContainsEquipmentComponent(string compCode)
         {
         foreach (AssemblyInstance i in this.EquAsmList)
            {
            if (!i.unused && (i.contents.component == compCode))
               return true;
            }

         return false;
         }

      /// <summary>
      /// Matches on the supporting event code rather than the component, returning true at the
      /// first entry not flagged unused.
      /// </summary>
      public bool ContainsLaborSupportingEvent(string sptCode)
         {
         foreach (AssemblyInstance i in this.LabAsmList)
            {
            if (!i.unused && (i.contents.supportingEvent == sptCode))
               return true;
            }

         return false;
         }

      public bool ContainsMaterialSupportingEvent(string sptCode)
         {
         foreach (AssemblyInstance i in this.MatAsmList)
            {
            if (!i.unused && (i.contents.supportingEvent == sptCode))
               return true;
            }

         return false;
         }

      public bool ContainsEquipmentSupportingEvent(string sptCode)
         {
         foreach (AssemblyInstance i in this.EquAsmList)
            {
            if (!i.unused && (i.contents.supportingEvent == sptCode))
               return true;
            }

         return false;
         }

      /// <summary>
      /// The &amp;&amp; chain stops at the first kind that differs. Only contents are compared, so
      /// entries that differ just in their flags still count as equal.
      /// </summary>
      public bool IsEqual([NotNull] AssemblyList peer)
         {
         return
            IsTypeListEqual(this.LabAsmList, peer.LabAsmList) &&
            IsTypeListEqual(this.MatAsmList, peer.MatAsmList) &&
            IsTypeListEqual(this.EquAsmList, peer.EquAsmList);
         }

      private static bool IsTypeListEqual(
         [NotNull] List<AssemblyInstance> thisList,
         [NotNull] List<AssemblyInstance> peerList)
         {
         int n = thisList.Count;
         if (n != peerList.Count)
            return false;

         // With a single entry the two are compared directly, without first matching them by
         // component.
         switch(n)
            {
            case 0:
               return true;

            case 1:
               if (!thisList[0].contents.IsEqual(peerList[0].contents))
                  return false;

               break;

            default:
               // Dictionary.Add throws if peerList holds two entries with the same component. With
               // equal counts and unique components on both sides, finding an equal peer for each
               // entry of thisList is enough; for example this {A, B} against peer {B, C} fails on
               // A.
               Dictionary<string, AssemblyInstance> dict = new Dictionary<string, AssemblyInstance>();
               foreach (AssemblyInstance i in peerList)
                  dict.Add(i.contents.component, i);

               foreach (AssemblyInstance i in thisList)
                  {
                  if (!dict.ContainsKey(i.contents.component))
                     return false;

                  if (!i.contents.IsEqual(dict[i.contents.component].contents))
                     return false;
                  }

               break;
            }

         return true;
         }

      #region props
      [NotNull] public List<AssemblyInstance> LabAsmList {get; private set;}
      [NotNull] public List<AssemblyInstance> MatAsmList {get; private set;}
      [NotNull] public List<AssemblyInstance> EquAsmList {get; private set;}
      #endregion
      }
   #endregion
   }
