/*
 * Base for a single measurement produced by an IMeasurable object. Subclasses supply the value,
 * drawing, bounds, selection, duplicate and coalesce tests and copies. This class keeps the source
 * object, the measurement id, the related object id and a word of bit flags. Each setter marks the
 * measurement dirty when it changes anything, so later value or draw code can tell it has changed.
 * The exploded state can only be switched on after the measurement has been marked explodable.
 */
using System;
using System.Collections.Generic;
using Sketch.CoreEnumerations;
using Sketch.Interface.Extras;
using Sketch.Sys;

namespace Sketch.Busi
{
    [Serializable]
    public abstract class Measurement
    {
        #region ========== Members

        /// <summary>
        /// Bit masks into _flags; each is a single distinct bit, so flags combine freely, e.g.
        /// editable plus highlighted gives 3.
        /// </summary>
        private const uint MSR_EDITABLE = 1u;
        private const uint MSR_HIGHLIGHTED = 2u;
        private const uint MSR_TEXTONLY = 8u;
        private const uint MSR_STATIC = 16u;
        private const uint MSR_COALESCE = 32u;
        private const uint MSR_IS_ROOF = 256u;
        private const uint MSR_EXPLODES = 512u;
        private const uint MSR_EXPLODABLE = 1024u;
        private const uint MSR_EXPLODED = 2048u;
        private const uint MSR_HIDE_UNITS = 4096u;
        private const uint MSR_EDITABLE_TEXT = 8192u;
        private const uint MSR_EXTRA_OFFSET = 16384u;

        /// <summary>
        /// Object from which this measurement was generated.
        /// </summary>
        protected IMeasurable _pObj;
        /// <summary>
        /// Code for the type of measurement this is.
        /// </summary>
        protected MSR_TYPE _id;
        /// <summary>
        /// SketchID of the object the measurement is reading info off of.
        /// </summary>
        protected SktID _relatedObjID;
        /// <summary>
        /// State and display flags of the measurement (static, editable, highlighted, exploded, etc.).
        /// </summary>
        protected uint _flags;
        /// <summary>
        /// Changed indicates the real measurement has been modified.
        /// </summary>
        protected bool dirty;

        /// <summary>
        /// May store scale, for super zoomed in or out...just uses too much
        /// processing power to constantly recalc.
        /// </summary>
        protected double _lastScale;
        /// <summary>
        /// Tell us what direction to offset from.  Used as preferred side info, but
        /// not always supplied so we can figure it out ourselves.
        /// </summary>
        protected PointD? _preferredExplodeSide;

        #endregion

        #region ========== Interface

        public abstract SKT_MSR_TYPE GetMsrType();

        public abstract double GetValue(bool threeD);

        public abstract void Display(DisplayParams dp);

	    public abstract bool PrepareForDraw(DisplayParams dp);

        public abstract bool PrepareForDraw(DisplayParams dp, List<Measurement> tempList, List<Measurement> completeList);

        public abstract BoundingCube GetBoundingCube();

        public abstract BoundingCube GetBoundingCube(DisplayParams dp);

        public abstract BoundingCube GetBoundingCube(DisplayParams dp, bool skipUpdates, bool textOnly);

        public abstract bool Select(DisplayParams dp, PointD point, out bool selected3d);

        /// <summary>
        /// deleteMe reports which of the pair should go: Measurements.RemoveDuplicates drops this
        /// one when it is true and the other one otherwise.
        /// </summary>
        public abstract bool IsDuplicate(Measurement other, out bool deleteMe);

        /// <summary>
        /// Called as target.Coalesce(candidate) by Measurements.Coalesce. True means the candidate
        /// was absorbed and is dropped; when false, the possible flag decides whether the pair is
        /// kept for a later attempt.
        /// </summary>
        public abstract bool Coalesce(Measurement other, out bool possible);

        public abstract void Transform(Transform transform);

        public abstract void Transform(Transform transform, Measurement pSrc);

        public abstract Polygon GetTextBounds(DisplayParams dp);

        public abstract Measurement CreateCopy();

        #endregion

        #region ========== construct / destruct

        /// <summary>
        /// Starts with every flag clear and dirty set, then turns the coalesce bit off; this
        /// matches the three-argument constructor called with false.
        /// </summary>
        protected Measurement(IMeasurable pObj, MSR_TYPE id)
		{
			_pObj = pObj;
			_id = id;
			_flags = 0;
			dirty = true;
            SetCoalesceable(false);
		}

        protected Measurement(IMeasurable pObj, MSR_TYPE id, bool coalesceable)
		{
			_pObj = pObj;
			_id = id;
			_flags = 0;
			dirty = true;
			SetCoalesceable(coalesceable);
		}

		/// <summary>
		/// Copies the source object, id, flags and preferred explode side, and marks this one
		/// dirty; _relatedObjID and _lastScale keep their current values.
		/// </summary>
		public virtual void CopyFrom(Measurement source)
		{
            _pObj = source._pObj;
            _id = source._id;
            _flags = source._flags;
            _preferredExplodeSide = source._preferredExplodeSide; // Value type copy
            dirty = true;
			
		}

		#endregion Construct / destruct

		#region ========== Accessors

		public IMeasurable GetObj() { return _pObj; }
		/// <summary>
		/// The enum is exposed as a raw uint, and SetID converts it back with a plain cast.
		/// </summary>
		public uint GetID() { return (uint)_id; }
		public void SetID(uint id) 
		{
			dirty = true;
			_id = (MSR_TYPE)id;
        }

        public bool IsStatic() 
        {
            return SktMath.IsFlagOn(_flags, MSR_STATIC);
        }
        public void SetStatic(bool flag) 
        {
            dirty = true;
            SktMath.AssignFlag(ref _flags, MSR_STATIC, flag);
        }

        public void SetTextOnly(bool flag) 
        {
            dirty = true;
            SktMath.AssignFlag(ref _flags, MSR_TEXTONLY, flag);
        }

        public bool IsCoalesceable()
        {
            return SktMath.IsFlagOn(_flags, MSR_COALESCE);
        }
        public void SetCoalesceable(bool flag)
        {
            dirty = true;
            SktMath.AssignFlag(ref _flags, MSR_COALESCE, flag);
        }

        public bool IsEditable()
        {
            return SktMath.IsFlagOn(_flags, MSR_EDITABLE);
        }
        public void SetEditable(bool flag)
        {
            dirty = true;
            SktMath.AssignFlag(ref _flags, MSR_EDITABLE, flag);
        }

        public void SetGreyEditable(bool flag)
        {
            dirty = true;
            SktMath.AssignFlag(ref _flags, MSR_EDITABLE_TEXT, flag);
        }

        public void SetExtraOffset(bool flag)
        {
            dirty = true;
            SktMath.AssignFlag(ref _flags, MSR_EXTRA_OFFSET, flag);
        }

        public bool IsHighlighted()
        {
            return SktMath.IsFlagOn(_flags, MSR_HIGHLIGHTED);
        }
        public void SetHighlighted(bool flag)
        {
            dirty = true;
            SktMath.AssignFlag(ref _flags, MSR_HIGHLIGHTED, flag);
        }

        public bool IsRoof()
        {
            return SktMath.IsFlagOn(_flags, MSR_IS_ROOF);
        }
        public void SetIsRoof(bool flag)
        {
            dirty = true;
            SktMath.AssignFlag(ref _flags, MSR_IS_ROOF, flag);
        }

        public bool IsExplodable()
        {
            return SktMath.IsFlagOn(_flags, MSR_EXPLODABLE);
        }
        public void SetExplodable(bool flag)
        {
            dirty = true;
            SktMath.AssignFlag(ref _flags, MSR_EXPLODABLE, flag);
        }
        public void SetPreferredExplodeSide(PointD preferredExplodeSide)
        {
            dirty = true;
            // Stored as a normalized direction, so only the side matters, not the length of the
            // vector passed in.
            _preferredExplodeSide = preferredExplodeSide.Normalize();
        }

        public bool IsExploded()
        {
            // Exploded either when explicitly set, or when explodable and the MSR_EXPLODES bit is
            // on; e.g. flags 1024|512 report exploded while the MSR_EXPLODED bit is clear.
            return SktMath.IsFlagOn(_flags, MSR_EXPLODED) || (IsExplodable() && SktMath.IsFlagOn(_flags, MSR_EXPLODES));
        }
        public void SetExplode(bool flag)
        {
            // Turning explosion on is ignored unless the explodable bit is already set, and then
            // dirty is left untouched; turning it off always applies, so SetExplodable(true) must
            // come first.
            if (flag && !IsExplodable())
            {
                return;
            }
            dirty = true;
            SktMath.AssignFlag(ref _flags, MSR_EXPLODED, flag);
        }

        public void SetHideUnits(bool flag)
        {
            dirty = true;
            SktMath.AssignFlag(ref _flags, MSR_HIDE_UNITS, flag);
        }
        public bool IsHideUnits()
        {
            return SktMath.IsFlagOn(_flags, MSR_HIDE_UNITS);
        }

        /// <summary>
        /// Identifies the object the values are read from; setting it marks the measurement dirty,
        /// like the flag setters.
        /// </summary>
        public SktID RelatedObjID
        {
            get { return _relatedObjID; }
            set
            {
                dirty = true;
                _relatedObjID = value;
            }
        }

        #endregion
    }
}
