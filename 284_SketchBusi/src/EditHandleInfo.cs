/*
 * Holds what is needed to show and drive one edit handle: the owning sketch object, an optional
 * Break, the handle type and id, a primary flag, an optional arrow direction, and either a fixed
 * point or a DerivePosition callback that works its position out from an EditHandleRederiveInfo.
 */
using System;

namespace Sketch.Busi
{
/// <summary>
/// Argument type passed to a DerivePosition callback.
/// </summary>
public class EditHandleRederiveInfo
{
   public int HandleIndex;
   public Sketch.Sys.PointD Position;
   public Sketch.Sys.PointD RotationNormal;
   public Sketch.Sys.PointD PreRotationTranslation;
     public Sketch.Sys.Mat4 GeometryTranslate; 
}


[Serializable]
public class EditHandleInfo
{
   public EditHandleInfo(Base p,
      SKT_EH_TYPE_ID t,
         int id, Sketch.Sys.PointD pt)
      : this(p,t,id,pt,false)
   {
   }

   /// <summary>
   /// The argument type makes this chain to the Break overload below, so pBrk is set and the owner
   /// comes from the break.
   /// </summary>
   public EditHandleInfo(Break p,
      SKT_EH_TYPE_ID t,
         int id, Sketch.Sys.PointD pt)
      : this(p, t, id, pt,false)
   {
   }
   public EditHandleInfo(Break p,
      SKT_EH_TYPE_ID t,
         int id, Sketch.Sys.PointD pt, bool  pri)
      : this(p.GetObj(),t,id,pt, false)
   {
      pBrk = p;
   }

    /// <summary>
    /// Callback-driven handle on a Break: point keeps its default, and the handle is never primary.
    /// </summary>
    public EditHandleInfo(Break p,
    SKT_EH_TYPE_ID t,
    int id, DerivePosition reDerivePosition)
   {
      pObj = p.GetObj();
      pBrk = p;
      ehType = t;
      ehID = id;
      pRederive = reDerivePosition;
      primary = false;
   }

   /// <summary>
   /// Fixed-point handle on a plain object; pBrk stays null.
   /// </summary>
   public EditHandleInfo(Base p,
      SKT_EH_TYPE_ID t,
         int id, Sketch.Sys.PointD pt,bool pri)
   {
      pObj = p;
      ehType = t;
      ehID = id;
      point = pt;
      primary = pri;
   }

   /// <summary>
   /// Callback-driven handle: the position comes from pRederive, so point keeps its default.
   /// </summary>
   public EditHandleInfo(Base p,
      SKT_EH_TYPE_ID t,
         int id, bool pri, DerivePosition reDerivePosition)
   {
      pObj = p;
      ehType = t;
      ehID = id;
      pRederive = reDerivePosition;
      primary = pri;
      
   }

   /// <summary>
   /// Same as the callback form, with param stored as the arrow direction.
   /// </summary>
   public EditHandleInfo(Base p,
      SKT_EH_TYPE_ID t,
      int id, bool pri, DerivePosition reDerivePosition,
      Sketch.Sys.PointD param)
   {
      pObj = p;
      ehType = t;
      ehID = id;
      pRederive = reDerivePosition;
      primary = pri;
      arrowDir = param;
   }

   public Base pObj;
   public DerivePosition pRederive;
   public Break pBrk;
   public SKT_EH_TYPE_ID ehType;
   public int ehID;
   public Sketch.Sys.PointD point;

   /// <summary>
   /// The callback receives an EditHandleRederiveInfo and returns a bool.
   /// </summary>
   public delegate bool DerivePosition(
      EditHandleRederiveInfo rederiveInfo);

   public bool primary;
   public Sketch.Sys.PointD arrowDir;
   // Add this for handling copy of property to session level
   public object DataReference { get; set; }
}
}
