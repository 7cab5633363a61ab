/*
 * Builds SketchCallbackParams for building-worksheet, subroom and sketch-group graphics, using -1
 * for unused slots. It then turns such params into a sketch document object and a rendered level
 * image. GetSketchDocumentObj picks a single level only when a structure ID is set and the image
 * type is not the work level. Otherwise it falls back to the estimate's whole sketch document. The
 * GetLevelPrintImage overloads narrow the params down to the rectangle, doc index, item ID and
 * flags that the document renderer takes.
 */
#region Using Statements

using System.Collections.Generic;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Jalterel.Core.Calculations;
using Jalterel.Core.Project.Accumulation;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.ClaimDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;

#endregion // Using Statements

namespace Jalterel.Core.Project.AnswerBase
{
    public static class SketchUtils
    {
        /// <summary>
        /// Stored as ImageType; GetSketchDocumentObj only compares ImageType with the work level,
        /// so these values pass through untouched.
        /// </summary>
        private const int BUILDING_WKS_IMAGE_TYPE = 368;
        private const int SUBROOM_IMAGE_TYPE = 668;

        /// <summary>
        /// Unset slots of a SketchCallbackParams: no print size and no item, structure, level or roof group.
        /// </summary>
        public const int NO_WIDTH = -1;
        public const int NO_HEIGHT = -1;
        public const int NONE = -1;

        /// <summary>
        /// Returns false with null params when the level-name and level-ID lists differ in length,
        /// when PerimeterID is out of range, or when the name at that index is not PerimeterName.
        /// Together these checks require the stored ID and the stored name to point to the same
        /// level.
        /// </summary>
        public static bool GetSketchCallbackParamsForBuildingWks(
            EstDataBase estData,
            int sketchPrintWidth,
            int sketchPrintHeight,
            out SketchCallbackParams callbackParams,
            uint sketchPrintFlags = (uint)0)
        {
            IBuildingWksDoc bwDoc = estData.Estimate.ClaimInfo.BuildingWks;

            string levelName = bwDoc.PerimeterName;
            int levelIndex = bwDoc.PerimeterID;
            List<string> levelNames = FloodFormUtils.GetSketchLevelNames(estData);
            List<KeyValuePair<int, long>> levelsUsedInFormAndIndex = FloodFormUtils.GetSketchLevelIDInfo(estData);

            if (levelNames.Count != levelsUsedInFormAndIndex.Count)
            {
                callbackParams = null;
                return false;
            }
            if (levelIndex < 0 || levelIndex >= levelNames.Count)
            {
                callbackParams = null;
                return false;
            }
            if (!string.Equals(levelName, levelNames[levelIndex]))
            {
                callbackParams = null;
                return false;
            }
            
            // The level index selects a (document index, sketch ID) pair from the same position as
            // the name just checked.
            int docIndex = levelsUsedInFormAndIndex[levelIndex].Key;
            long sketchID = levelsUsedInFormAndIndex[levelIndex].Value;

            // The sketch ID fills both ItemID and LevelID; StructID is -1, so GetSketchDocumentObj
            // returns the whole sketch document for these params.
            callbackParams = new SketchCallbackParams(
                sketchPrintHeight,
                sketchPrintWidth,
                docIndex,
                BUILDING_WKS_IMAGE_TYPE,
                -1,
                sketchID,
                -1,
                sketchPrintFlags,
                false,
                sketchID,
                -1);
            return true;
        }

        /// <summary>
        /// Three outcomes: no subroom but a sketch-sourced grouping gives the group graphic; no
        /// subroom otherwise gives null; a subroom gives params carrying its type.
        /// </summary>
        public static SketchCallbackParams GetGraphicForSubroom(EstDataBase estData, int grpID, IDimSubroomDoc subroom)
        {
            IGroupingDoc grp;
            if (subroom == null && estData.Estimate.Get(grpID, out grp) && grp.Source == GroupingSource.Sketch)
            {
                return GetGraphicForSketchGroup(estData, grpID, -1);
            }
            else if (subroom == null)
            {
                // Without a subroom there is no graphic yet; it is attached once the subroom is part of the estimate.
                return null;
            }

            // The subroom type is stored in the DocIdx slot, with every other slot unset.
            return new SketchCallbackParams(
                -1,
                -1,
                (int)subroom.Type,
                SUBROOM_IMAGE_TYPE,
                -1,
                -1,
                -1,
                (uint)0,
                false,
                -1,
                -1);
        }

        /// <summary>
        /// Returns null when the estimate has no sketch document; otherwise the grouping ID fills
        /// DocIdx, the work level fills ImageType and subroomNum fills PageIdx.
        /// </summary>
        public static SketchCallbackParams GetGraphicForSketchGroup(EstDataBase estData, int grpID, int subroomNum)    
        {
            if (null == estData.Estimate.SketchDocument)
            {
                return null;
            }

            // Starts from no flags and sets six page flags: dimensions, micro data, areas, walls,
            // room labels and score.
            uint uFlags = (uint)0;
            SysMath.SetFlag(ref uFlags, (uint)SketchPageFlags.SF_PAGE_DIM);
            SysMath.SetFlag(ref uFlags, (uint)SketchPageFlags.SF_PAGE_MICRO_DATA);
            SysMath.SetFlag(ref uFlags, (uint)SketchPageFlags.SF_PAGE_AREAS);
            SysMath.SetFlag(ref uFlags, (uint)SketchPageFlags.SF_PAGE_WALLS);
            SysMath.SetFlag(ref uFlags, (uint)SketchPageFlags.SF_PAGE_ROOM_LABELS);
            SysMath.SetFlag(ref uFlags, (uint)SketchPageFlags.SF_PAGE_SCORE);

            return new SketchCallbackParams(
                -1,
                -1,
                grpID,
                (int)EstLevelDest.estLevelWork,
                subroomNum,
                -1,
                -1,
                uFlags,
                false,
                -1,
                -1);
        }

        public static IDocumentObject GetSketchDocumentObj(
            EstDataBase estData,
            SketchCallbackParams sketchParams)
        {
            return GetSketchDocumentObj(
                estData,
                sketchParams.StructID,
                sketchParams.ImageType,
                sketchParams.DocIdx,
                sketchParams.PageIdx);
        }

        public static IDocumentObject GetSketchDocumentObj(
            EstDataBase estData,
            long structID,
            int imageType,
            int docIdx,
            int pageIdx)
        {
            IDocumentObject docObj;

            // Example: params from GetGraphicForSketchGroup have StructID -1 and the work-level
            // image type, so the whole sketch document is returned rather than one level.
            if (SysMath.CompareDoubles(structID, -1) != 0 && imageType != (int) EstLevelDest.estLevelWork)
            {
                docObj = estData.GetSketchLevel(
                    docIdx,
                    structID,
                    pageIdx);
            }
            else
            {
                docObj = estData.Estimate.SketchDocument;
            }

            return docObj;
        }

        public static byte [] GetLevelPrintImage(IDocumentObject docObj, SketchCallbackParams callbackParams)
        {
            // The rectangle starts at 0,0; the -1 width and height set by the builders above pass
            // through as they are.
            return GetLevelPrintImage(docObj, new SketchRect(0, 0, callbackParams.RecWidth, callbackParams.RecHeight), callbackParams);
        }

        public static byte [] GetLevelPrintImage(IDocumentObject docObj, SketchRect sketchRec, SketchCallbackParams callbackParams)
        {
            return GetLevelPrintImage(docObj, sketchRec, callbackParams.DocIdx, callbackParams.ItemID, callbackParams.SketchFlags);
        }

        public static byte [] GetLevelPrintImage(IDocumentObject docObj, SketchRect sketchRec, int docIdx, long itemID, uint sketchFlags)
        {
            // docObj must implement IDocument or the cast throws; the item ID is cast to SktID for
            // the call.
            return ((IDocument)docObj).GetLevelPrintImage(
                docIdx,
                sketchRec,
                (SktID)itemID,
                sketchFlags,
                true);
        }
    }
}
