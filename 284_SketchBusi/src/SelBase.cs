/*
 * Defines the selection contract and the data it passes around. SelBase is an edit primitive of
 * the select type whose convenience Select overloads pass null for types and false for
 * scopeActive. UnProjectData carries the pick point with optional near and far points, and
 * SelectionRecord holds per-object hit distance data.
 */
using Sketch.CoreEnumerations;
using Sketch.Data.Res;
using Sketch.Sys;
using System;

namespace Sketch.Busi
{
    public struct UnProjectData
    {
        public readonly bool In3D;
        public readonly PointD Pt;
        public readonly PointD NearPt;
        public readonly PointD FarPt;
          
        /// <summary>
        /// Near and far points default to the origin when only the pick point is known.
        /// </summary>
        public UnProjectData(bool in3D, PointD pt)
        {
            this.In3D = in3D;
            this.Pt = pt;
            this.NearPt = PointD.Origin;
            this.FarPt = PointD.Origin;
        }
          
        public UnProjectData(bool in3D, PointD pt, PointD nearPt, PointD farPt) 
        {
            this.In3D = in3D;
            this.Pt = pt;
            this.NearPt = nearPt;
            this.FarPt = farPt;
        }
    }

    /// <summary>
    /// Starts unset with Distance at double.MaxValue, so an unset record never wins a
    /// nearest-distance comparison.
    /// </summary>
    public class SelectionRecord
    {
      public SelectionRecord(Base objectReference)
      {
        this.ObjectReference = objectReference;
        this.IsWithinObjectArea = false;
        this.HasBeenSet = false;
        this.Distance = double.MaxValue;
      }

      public Base ObjectReference { get; private set; }

      public bool IsWithinObjectArea { get; private set; }

      public bool HasBeenSet { get; private set; }

      public double Distance { get; private set; }

      /// <summary>
      /// Marks the record as set; the containment flag defaults to false when omitted.
      /// </summary>
      public void SetAsLinearDistance(double distance, bool isPointContainedInObject = false)
      {
        this.HasBeenSet = true;
        this.IsWithinObjectArea = isPointContainedInObject;
        this.Distance = distance;
      }
    }
    
    [Serializable]
    public abstract class SelBase : EditPrimitive
    {
        protected SelBase(Document doc) : base(SKT_EP_TYPE.SKT_EPT_SELECT, doc) 
        {
        }
        
        /// <summary>
        /// No type filter, and scopeActive is false.
        /// </summary>
        public bool Select(DisplayParams dp, in UnProjectData ptData)
        {
            return Select(dp, in ptData, null);
        }
        
        public bool Select(DisplayParams dp, in UnProjectData ptData, TypeIDs types)
        {
            return Select(dp, in ptData, types, false);
        }
        
        public bool Select(DisplayParams dp, Rect rect, TypeIDs types)
        {
            return Select(dp, rect, types, false);
        }
        
        public abstract bool Select(DisplayParams dp, in UnProjectData ptData, TypeIDs types, bool scopeActive);
        public abstract bool Select(DisplayParams dp, Rect rect, TypeIDs types, bool scopeActive);
   
        public abstract Base GetFirstCandidate();
        public abstract Base GetNearestCanidate();
        
        public abstract bool IsFirstCandidateMulti();

        public abstract void GetAllCandidates(Bases candidates);
    }
}
