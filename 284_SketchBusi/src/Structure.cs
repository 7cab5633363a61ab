/*
 * Holds a structure type (existing or proposed) on a Group whose children include Level and
 * SnapLine objects. Read and Write persist the type field around the base group data, and CopyFrom
 * copies it once the base copy succeeds. Sky-net, elevation and plan display all go through
 * CommonDisplay, which picks an outline pass, a single sky-net level, or an underlay plus the
 * view's level, and restores dp.dispFlags after each pass. Level neighbours are found by sorting
 * the Level children with CompareLevelElevation, which orders them by floor elevation and breaks
 * ties by code.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Sketch.Sys;
using Sketch.CoreEnumerations;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Data.Res;
using Sketch.Utils;

namespace Sketch.Busi
{
    #region Structure
    [Serializable]
    public class Structure : Group
    {
        //--- Properties ---
        public StructureType StructureType { get; set; }

        /// <summary>
        /// Built once by the static initializer and passed to every constructor call, so all
        /// instances share one list holding Group's type IDs plus Structure.
        /// </summary>
        static readonly TypeIDs _typeIDs = InitTypeIDs();

        //--- Construction ---
        protected static void AddToTypeIDs(TypeIDs typeIDs)
        {
            // The base IDs are added before Structure's own, so a subclass that calls this gets
            // the whole chain.
            Group.AddToTypeIDs(typeIDs);
            typeIDs.Add(TypeID.Structure);
        }

        static TypeIDs InitTypeIDs()
        {
            TypeIDs typeIDs = new TypeIDs();
            AddToTypeIDs(typeIDs);
            return typeIDs;
        }

        public Structure(ObjectsContainer container, SktID objID)
            : base(container, TypeID.Structure, objID, false, _typeIDs)
        {
            // Only the default; Read replaces it when the object is loaded from a stream.
            this.StructureType = StructureType.Existing;
        }

        public override bool Read(InStream stream)
        {
            // Seeded with Existing, which becomes the type if ReadField leaves the ref value
            // untouched.
            int enumVal = (int)StructureType.Existing;
            stream.ReadField(SketchTag.ATTR_SKT_FN_STRUCTURE_TYPE, ref enumVal);
            this.StructureType = (StructureType)enumVal;

            // The type field is read before the base data, matching the order Write uses.
            return base.Read(stream);
        }
        [SktSketchSchemaSimpleType(
            TAG = "ATTR_SKT_FN_STRUCTURE_TYPE",
            TypeOfData = SktTypeOfData.type_enumeration,
            FullEnumName = "Sketch.Interface.StructureType")]
        [SktSketchSchemaElement(
            IsContainedChoice = true, 
            ClassName = "Sketch.Busi.Level",
            Recurrance = SktRecurrance.ZeroToMany)]
        [SktSketchSchemaElement(
            IsContainedChoice = true, 
            ClassName = "Sketch.Busi.SnapLine", 
            Recurrance = SktRecurrance.ZeroToMany)]
        public override void Write(OutStream stream)
        {
            stream.WriteField(SketchTag.ATTR_SKT_FN_STRUCTURE_TYPE, (int)StructureType, false);            

            base.Write(stream);
        }

        protected override bool CopyFrom(Base srcObj, Fixup<SktID> fixup, SktIDPath pPath)
        {
            // Base data is copied first, so a false return from the type check below can follow a
            // base copy that already ran.
            if (!base.CopyFrom(srcObj, fixup, pPath))
                return false;

            // Copy ourselves.
            if (!srcObj.IsA(TypeID.Structure))
                return false;

            Structure src = (Structure)srcObj;
            this.StructureType = src.StructureType;

            return true;
        }

        //--- Methods ---

        //--- Methods - Display ---

        public override void SkyNetDisplay(DisplayParams dp)
        {
            CommonDisplay(dp);
        }

        public override void ElevationDisplay(DisplayParams dp)
        {
            CommonDisplay(dp);
        }

        public override void PlanDisplay(DisplayParams dp)
        {
            CommonDisplay(dp);
        }

        public override void CameraDisplay(DisplayParams dp)
        {
            // && binds tighter than ||, so this reads as (all camera structures shown and the
            // view's type matches) or DRAW_UNSET is set. Otherwise only the view's level is drawn
            // in the camera view.
            if (dp.view.IsDisplayFlagOn(ViewDisplayFlags.ShowAllCameraStructures) &&
                dp.view.StructType == this.StructureType ||
                dp.dispFlags.IsFlagOn(DisplayFlags.DRAW_UNSET))
            {
                base.CameraDisplay(dp);
            }
            else
            {
                Level pLevel = GetByID<Level>(dp.view.LevelID);
                if (pLevel != null)
                {
                    pLevel.CameraDisplay(dp);
                }
            }
        }
        
        //--- Methods - Functionality ---
		
        public int GetLevelCount()
        {
            return GetLevels().Count();
        }

        public bool IsLevelNameValid(string levName, SktID ignoreID)
        {
            IEnumerable<Level> levels = GetLevels();
            foreach (Level pLevel in levels)
            {
                // The match ignores case under the current culture, and ignoreID lets a level
                // being renamed keep its own name. With no levels, any name is valid.
                if (pLevel.ID != ignoreID && String.Compare(levName, pLevel.Code, StringComparison.CurrentCultureIgnoreCase) == 0)
                    return false;
            }

            return true;
        }

        private Level GetLevel(SktID levelID, bool above)
        {
            // A fresh list is sorted on each call, so the children's stored order does not matter.
            Levels levels = new Levels(this.ChildrenOfType<Level>());
            levels.Sort(Structure.CompareLevelElevation);
            for (int i = 0; i < levels.Count; i++)
            {
                if (levels[i].ID == levelID)
                {
                    // If we're above and we're at the top or below and we're at the bottom, end it now.
                    if ((i == (levels.Count - 1) && above) || (i == 0 && !above))
                        break;

                    return levels[i + (above ? 1 : -1)];
                }
            }

            return null;
        }

        public SktID GetLevelBelow(SktID levelID)
        {
            // SktID.None covers both a bottom level and an ID that is not among the children.
            Level pLevel = GetLevel(levelID, false);
            if (pLevel == null)
                return SktID.None;
            return pLevel.ID;
        }

        public SktID GetLevelAbove(SktID levelID)
        {
            Level pLevel = GetLevel(levelID, true);
            if (pLevel == null)
                return SktID.None;
            return pLevel.ID;
        }

        /// <summary>
        /// pLevel is dereferenced, so it must not be null.
        /// </summary>
        public Level GetLevelBelow(Level pLevel)
        {
            return GetLevel(pLevel.ID, false);
        }

        public Level GetLevelAbove(Level pLevel)
        {
            return GetLevel(pLevel.ID, true);
        }

        // Get potential underlay (1st level that is NOT user-defined exteior level)
        public Level GetExteriorUnderlayLevel()
        {
            // Base potential underlay level on User floor level elevation
            //   ... Unprocessed exterior CAD files do not have UF level, and hence User floor level defined with
            //       Floor level elevation of 0
            DocumentPreferences levelPrefs = (DocumentPreferences)SysCore.GetUserPrefs(Manager.StateVars);
            double floorLevElev = levelPrefs.LevelElevation;

            Level underlayLevel = null;
            foreach (Level level in GetLevels())
            {
                // Consider only levels not user-defined Exterior Level AND with elevation >= User floor level elevation
                if (!level.IsExteriorLevel && SktMathExt.GE(level.FloorElev, floorLevElev))
                {
                    // Save lowest level which has elevation greater than User floor level elevation
                    if (underlayLevel == null || level.FloorElev < underlayLevel.FloorElev)
                    {
                        underlayLevel = level;
                    }
                }
            }

            // Null when every level is exterior or below the user floor elevation.
            return underlayLevel;
        }

        void CommonDisplay(DisplayParams dp)
        {
            // The nested display calls and SetFlag can change dp.dispFlags, so the entry value is
            // restored at the end of each branch.
            uint saveFlags = dp.dispFlags;

            if (dp.dispFlags.IsFlagOn(DisplayFlags.AS_OUTLINE))
            {
                // In outline mode only the base group draws, using the pass that matches the view
                // type.
                if (dp.view.Type == View.ViewType.Elevation)
                    base.ElevationDisplay(dp);
                else if (dp.view.IsExtDisplayFlagOn(ViewDisplayFlags.EXT_UNSET))
                    base.SkyNetDisplay(dp);
                else
                    base.PlanDisplay(dp);

                dp.dispFlags = saveFlags;
            }
            else
            {
                // If the Sky_Net flag is set, we will only draw one level and the snaplines
                if (dp.view.IsExtDisplayFlagOn(ViewDisplayFlags.EXT_UNSET))
                {
                    // This sky-net pass returns early, so no underlay is drawn and only the view's
                    // level and the snaplines are shown.
                    Level pLevel = GetByID<Level>(dp.view.LevelID);
                    if (pLevel != null)
                        pLevel.SkyNetDisplay(dp);

                    // Display the snaplines.
                    DisplaySnaplines(dp);
                    dp.dispFlags = saveFlags;
                    return;
                }

                // Are we displaying an underlay?
                if (dp.view.IsDisplayFlagOn(ViewDisplayFlags.DisplayUnderlays))
                {
                    SktID underlayID = dp.view.GetUnderlayID();
                    if (underlayID.IsValid())
                    {
                        Level pLevel = GetByID<Level>(underlayID);
                        if (pLevel != null) 
                        {
                            // The underlay level is drawn with DRAW_SET_UNREAD added. The flags
                            // are restored before the snaplines and the current level are drawn,
                            // in that order.
                            SktMath.SetFlag(ref dp.dispFlags, DisplayFlags.DRAW_SET_UNREAD);
                            DisplayLayers(pLevel, dp);
                            dp.dispFlags = saveFlags;
                        }
                    }
                }

                // Display the snaplines.
                DisplaySnaplines(dp);

                // Display the current view's level.
                Level pLevel2 = GetByID<Level>(dp.view.LevelID);
                if (pLevel2 != null) 
                {
                    DisplayLayers(pLevel2, dp);
                }
            }
        }

        private void DisplaySnaplines(DisplayParams dp)
        {
            // Snaplines are skipped in elevation views and whenever DRAW_UNSET is off.
            if (dp.view.Type != View.ViewType.Elevation &&
                dp.dispFlags.IsFlagOn(DisplayFlags.DRAW_UNSET))
            {
                IEnumerable<SnapLine> snaplines = GetSnapLines();
                foreach (SnapLine pS in snaplines)
                {
                    // Display 'em.
                    if (dp.view.IsExtDisplayFlagOn(ViewDisplayFlags.EXT_UNSET))
                        pS.SkyNetDisplay(dp);
                    else
                        pS.PlanDisplay(dp);
                }
            }
        }

        /// <summary>
        /// Restoring the flags here keeps one level's display from changing the flags seen by the
        /// caller's later passes.
        /// </summary>
        static void DisplayLayers(Level level, DisplayParams dp)
        {
            uint saveFlags = dp.dispFlags;

            if (dp.view.Type == View.ViewType.Elevation)
                level.ElevationDisplay(dp);
            else
                level.PlanDisplay(dp);

            dp.dispFlags = saveFlags;
        }

        //--- Other functionality ---
        public string GetStructureTypeText(bool isThumbnail)
        {
            // Values other than the two named types give an empty string.
            switch (StructureType)
            {
                case StructureType.Existing: 
                    return RC.GetStr(isThumbnail ? "EXISTING" : "PROPOSED");
                case StructureType.Proposed: 
                    return RC.GetStr(isThumbnail ? "PROPOSED" : "EXISTING");
                default: 
                    return ""; 
            }
        }

        /// <summary>
        /// Parent must be a Document, or the cast throws.
        /// </summary>
        public void InsertStructureIntoGrouping()
        {
            ((Document)Parent).InsertDocIntoGrouping(false);
        }

        //--- Static Methods ---

        //--- Static Methods - Sorting ---
        public static int CompareLevelElevation(Level p1, Level p2)
        {
            double v1 = p1.FloorElev;
            double v2 = p2.FloorElev;

            if (v1 == v2)
				return String.Compare(p1.Code, p2.Code, StringComparison.CurrentCultureIgnoreCase);

			// Gaps strictly between -1 and 1 are forced to -1 or 1 so that truncation does not
			// report them as equal. For example, 0.4 gives 1, -0.4 gives -1, and 3.7 truncates to
			// 3.
			double diff = v1 - v2;
			if (SktMathExt.LT0(diff) && SktMathExt.GT(diff, -1.0))
				return -1;

			if (SktMathExt.GT0(diff) && SktMathExt.LT1(diff))
				return 1;

            return (int)diff;
        }

        //--- Extensions ---
        public IEnumerable<Level> GetLevels()
        {
            return ChildrenOfType<Level>();
        }
        public IEnumerable<SnapLine> GetSnapLines()
        {
            return ChildrenOfType<SnapLine>();
        }
    }
    #endregion Structure
}
