/*
 * A static registry of delegates. Each public delegate field is assigned from outside this class,
 * and each New*, GrowWalls, CreateRoofs, ProcessRoofResults and ConvertToNewRoofWireFrame method
 * passes its arguments to the matching field and returns what it returns. Callers therefore get
 * framers, validators, copy helpers and roof processing through interfaces only. The fields must
 * be set before the first call. NewFramer and NewCoverFloor are the only methods that check for an
 * unassigned field, and they return null. Every other method invokes its field directly, so an
 * unassigned one throws NullReferenceException. The fields are public and writable, so each call
 * uses whatever delegate is stored at that moment.
 */
using System;
using System.Collections.Generic;
using Sketch.CoreEnumerations;
using Sketch.Interface;
using Sketch.Sys;

namespace Sketch.Busi
{
    public static class AlgorithmFactory
    {
        /// <summary>
        /// Read only by NewFramer, which returns null instead of throwing when this is still
        /// unassigned.
        /// </summary>
        public static Func<FramerType, SktID, IHost, bool, IFramer> FramerImpl;
        public static Func<DrawOpeningType, WallOpening, bool, IDrawWallOpening> DrawWallOpeningImpl;
        public static Func<Document, ICoverFloor> CoverFloorImpl;
        public static Func<Document, bool, IScopePrim> ScopeImpl;
        public static Func<ISectorContainedAlgorithm> SectorContainedAlgorithmImpl;
        public static Func<ICoverFloorDisplay> CoverFloorDisplayImpl;
        public static Func<Sector, PointD?, ISectorUpdate> SectorUpdateImpl;
        public static Func<AnnoRectNew, IASV2InteriorLineFinder> ASV2InteriorLineFinderImpl;
        public static Func<Level, ICopyGroupsAndSectors> CopyGroupsAndSectorsImpl;
        public static Func<Base, ICopyPrim> CopyPrimImpl;
        public static Func<bool, ISvgDraw> SvgDrawImpl;
        public static Func<ValidateInfo, Level, Level, bool, IValidateWallIntersection> ValidateWallIntersectionImpl;
        public static Func<Document, SktID, Action, IMoveFreeWallPrim> MoveFreeWallPrimImpl;
        public static Func<ValidateInfo, Level, Level, bool, SktIDs, IValidateRefPoint> ValidateRefPointImpl;
        public static Func<ValidateInfo, Level, Level, bool, SktIDs, IValidateTempSectorInRoom> ValidateTempSectorInRoomImpl;
        public static Func<ValidateInfo, Level, Level, bool, SktIDs, IValidateSectorOnWall> ValidateSectorOnWallImpl;
        public static Func<ValidateInfo, Level, Level, IValidateDistance> ValidateDistanceImpl;
        public static Func<IRITestResult> RITestResultImpl;
        /// <summary>
        /// An Action rather than a Func, so GrowWalls returns nothing and any outcome is seen only
        /// through changes the implementation makes to the Room.
        /// </summary>
        public static Action<WallGrowAlgorithmType, Room> WallGrowImpl;
        public static Action<Level, List<RIFace>, List<RIPrimData>, IRITestResult, bool, bool, bool, Transform> CreateRoofsImpl;
        /// <summary>
        /// Typed with the custom delegate below because Func cannot declare a ref parameter, and
        /// ProcessRoofResults must pass errorVars by reference.
        /// </summary>
        public static ProcessRoofResultsHandler ProcessRoofResultsImpl;
        public delegate bool ProcessRoofResultsHandler(IRITestResult totals, ref List<string> errorVars, Level newLevel, bool forImport);
        public delegate bool ConvertRWFHandler(RoofWireFrame rwf);
        /// <summary>
        /// Public field with no property wrapper. ConvertToNewRoofWireFrame invokes it directly, so
        /// it has to be assigned first.
        /// </summary>
        public static ConvertRWFHandler ConvertRWF;

        public static IFramer NewFramer(FramerType type, SktID parentID, IHost host, bool isMetric)
        {
            // Null-guarded, so a missing framer implementation reaches the caller as a null
            // IFramer, not as an exception.
            return (FramerImpl != null) ? FramerImpl(type, parentID, host, isMetric) : null;
        }

        public static IDrawWallOpening NewDrawWallOpening(DrawOpeningType type, WallOpening opening, bool isMetric)
        {
            // No null check here. If DrawWallOpeningImpl was never assigned, this line throws
            // NullReferenceException, and the same holds for every unguarded forwarder below.
            return DrawWallOpeningImpl(type, opening, isMetric);
        }

        public static IRITestResult NewRITestResult()
        {
            return RITestResultImpl();
        }

        public static ICoverFloor NewCoverFloor(Document doc)
        {
            // Null-guarded like NewFramer, so callers must handle a null ICoverFloor.
            return (CoverFloorImpl != null) ? CoverFloorImpl(doc) : null;
        }

        public static IScopePrim NewScope(Document doc, bool isMetric)
        {
            return ScopeImpl(doc, isMetric);
        }

        public static ISectorContainedAlgorithm NewSectorContainedAlgorithm()
        {
            return SectorContainedAlgorithmImpl();
        }

        public static ICoverFloorDisplay NewCoverFloorDisplay()
        {
            return CoverFloorDisplayImpl();
        }

        public static ISectorUpdate NewSectorUpdate(Sector sector, PointD? focusPt)
        {
            return SectorUpdateImpl(sector, focusPt);
        }

        public static IASV2InteriorLineFinder NewASV2InteriorLineFinder(AnnoRectNew rect)
        {
            return ASV2InteriorLineFinderImpl(rect);
        }

        public static ICopyGroupsAndSectors NewCopyGroupsAndSectors(Level level)
        {
            return CopyGroupsAndSectorsImpl(level);
        }

        public static ICopyPrim NewCopyPrim(Base obj)
        {
            return CopyPrimImpl(obj);
        }

        public static ISvgDraw NewSvgDraw(bool usbrimeRelUnits)
        {
            return SvgDrawImpl(usbrimeRelUnits);
        }

        public static IValidateWallIntersection NewValidateWallIntersection(ValidateInfo valInfo, Level tempLevel,
            Level destLevel, bool multiWallMove)
        {
            return ValidateWallIntersectionImpl(valInfo, tempLevel, destLevel, multiWallMove);
        }

        public static IMoveFreeWallPrim NewMoveFreeWallPrim(Document document, SktID id, Action undo)
        {
            return MoveFreeWallPrimImpl(document, id, undo);
        }

        public static IValidateRefPoint NewValidateRefPoint(ValidateInfo valInfo, Level tempLevel, Level destLevel,
            bool sharedIDs, SktIDs ignoreRoomIDs)
        {
            return ValidateRefPointImpl(valInfo, tempLevel, destLevel, sharedIDs, ignoreRoomIDs);
        }

        public static IValidateTempSectorInRoom NewValidateTempSectorInRoom(ValidateInfo valInfo, Level tempLevel,
            Level destLevel, bool sharedIDs, SktIDs ignoreRoomIDs)
        {
            return ValidateTempSectorInRoomImpl(valInfo, tempLevel, destLevel, sharedIDs, ignoreRoomIDs);
        }

        public static IValidateSectorOnWall NewValidateSectorOnWall(ValidateInfo valInfo, Level tempLevel,
            Level destLevel, bool sharedIDs, SktIDs ignoreRoomIDs)
        {
            return ValidateSectorOnWallImpl(valInfo, tempLevel, destLevel, sharedIDs, ignoreRoomIDs);
        }

        public static IValidateDistance NewValidateDistance(ValidateInfo valInfo, Level tempLevel, Level destLevel)
        {
            return ValidateDistanceImpl(valInfo, tempLevel, destLevel);
        }

        public static void GrowWalls(WallGrowAlgorithmType type, Room room)
        {
            WallGrowImpl(type, room);
        }

        public static void CreateRoofs(Level level, List<RIFace> faces, List<RIPrimData> primData, IRITestResult totals,
            bool dontFindOverlap, bool checkLineTypes, bool useDefaultName, Transform positionTransform)
        {
            CreateRoofsImpl(level, faces, primData, totals, dontFindOverlap, checkLineTypes, useDefaultName,
                positionTransform);
        }

        /// <summary>
        /// errorVars is forwarded by reference, so the implementation may add to the caller's list
        /// or replace it with a new list, and the caller sees either change.
        /// </summary>
        public static bool ProcessRoofResults(IRITestResult totals, ref List<string> errorVars, Level newLevel, bool forImport)
        {
            return ProcessRoofResultsImpl(totals, ref errorVars, newLevel, forImport);
        }

        /// <summary>
        /// Returns the handler's bool unchanged; this method adds no result of its own.
        /// </summary>
        public static bool ConvertToNewRoofWireFrame(RoofWireFrame rwf)
        {
            return ConvertRWF(rwf);
        }

    }
}
