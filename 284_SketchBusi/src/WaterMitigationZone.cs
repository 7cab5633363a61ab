/*
 * Models a water mitigation zone on a sketch level: a dimensioned object whose members are the
 * level's rooms that refer back to it by ID. The zone keeps no member list of its own.
 * GetAllMembers scans the level's Room children on each call, matching each room's
 * WaterMitigationZoneId to this ID, or to 0 when IsNone is set, and skipping sectors. Every
 * equipment query, area, volume and count total, and the floor tessellation, is built on that
 * scan, so results follow room reassignments without any cache. Read, Write and CopyFrom handle
 * the same fields in the same order, and validation checks the name and the category range.
 */
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.Sys;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Sketch.Busi
{
    public class WaterMitigationZone : Busi.Dimensioned, IWaterMitigationZone
    {
        /// <summary>
        /// Maximum zone name length
        /// </summary>
        private const int MAX_NAME_LENGTH = 50;

        #region Zone Colors

        /// <summary>
        /// Purple - 6B3FB3
        /// </summary>
        public static readonly int ZONE_COLOR_PURPLE = SysCore.MakeArgb(0x6B, 0x3F, 0xB3);

        /// <summary>
        /// Red - CE3437
        /// </summary>
        public static readonly int ZONE_COLOR_RED = SysCore.MakeArgb(0xCE, 0x34, 0x37);

        /// <summary>
        /// Green - 08A251
        /// </summary>
        public static readonly int ZONE_COLOR_GREEN = SysCore.MakeArgb(0x08, 0xA2, 0x51);

        /// <summary>
        /// Blue - 3265B3
        /// </summary>
        public static readonly int ZONE_COLOR_BLUE = SysCore.MakeArgb(0x32, 0x65, 0xB3);

        /// <summary>
        /// Yellow - A9A900
        /// </summary>
        public static readonly int ZONE_COLOR_YELLOW = SysCore.MakeArgb(0xA9, 0xA9, 0x00);

        /// <summary>
        /// Gray - D0D0D0
        /// </summary>
        public static readonly int ZONE_COLOR_GRAY = SysCore.MakeArgb(0xD0, 0xD0, 0xD0);

        /// <summary>
        /// The "zone" color for the predefined zones
        /// </summary>
        public static readonly int ZONE_COLOR_PREDEFINED = SysCore.VALBENIX_COLOR_GRAY;

        #endregion Zone Colors

        /// <summary>
        /// Built once during static initialization and passed to the base constructor. It holds the
        /// base hierarchy's type IDs plus WaterMitigationZone.
        /// </summary>
        private static readonly TypeIDs _typeIDs = InitTypeIDs();

        public String ZoneName { get; set; }

        public WaterMitigationZoneCategory Category { get; set; }

        public WaterMitigationZoneClass Class { get; set; }

        public Boolean IsPredefined { get; set; }

        /// <summary>
        /// When true, the zone also claims rooms whose zone ID is 0, which are rooms not assigned
        /// to any zone.
        /// </summary>
        public Boolean IsNone { get; set; }

        /// <summary>
        /// Used as the default category for new zones, as the seed value Read passes by ref for the
        /// category field, and as the lower bound in IsZoneValid.
        /// </summary>
        public const WaterMitigationZoneCategory FIRST_CATEGORY = WaterMitigationZoneCategory.Category1;

        /// <summary>
        /// A category is invalid if it does not match any of the following values:
        /// WaterMitigationZoneCategory.Category1:
        /// WaterMitigationZoneCategory.Category2:
        /// WaterMitigationZoneCategory.Category3:
        /// WaterMitigationZoneCategory.Category4:
        /// </summary>
        public const WaterMitigationZoneCategory LAST_CATEGORY = WaterMitigationZoneCategory.Category4;

        /// <summary>
        /// The zone's own color, kept even while IsPredefined masks it. It is what gets persisted
        /// and copied, so clearing IsPredefined brings the stored color back.
        /// </summary>
        private int _color;

        /// <summary>
        /// The zone color. Predefined zones always use the predefined zone color
        /// </summary>
        public Int32 Color
        {
            get
            {
                // For example, if a predefined zone has _color set to ZONE_COLOR_RED, this returns
                // ZONE_COLOR_PREDEFINED, while the setter still stores red.
                return IsPredefined ? ZONE_COLOR_PREDEFINED : _color;
            }

            set
            {
                _color = value;
            }
        }

        /// <summary>
        /// Just collects all the various type IDs within this group of files
        /// </summary>
        protected new static void AddToTypeIDs(TypeIDs typeIDs)
        {
            // Chains to the base first so the set covers the whole hierarchy. Because this method
            // hides the base static with new rather than overriding it, InitTypeIDs reaches this
            // version only because it is called from inside this class.
            Dimensioned.AddToTypeIDs(typeIDs);
            typeIDs.Add(TypeID.WaterMitigationZone);
        }

        private static TypeIDs InitTypeIDs()
        {
            TypeIDs retVal = new TypeIDs();
            AddToTypeIDs(retVal);
            return retVal;
        }

        /// <summary>
        /// Defaults are an empty name, which fails IsNameValid until one is set, Category1 and
        /// Class1. Both flags start false and _color starts at 0.
        /// </summary>
        public WaterMitigationZone(ObjectsContainer container, SktID objID)
            : base(container, TypeID.WaterMitigationZone, objID, false, _typeIDs)
        {
            ZoneName = String.Empty;
            Category = FIRST_CATEGORY;
            Class = WaterMitigationZoneClass.Class1;
        }

        protected override Boolean CopyFrom(Base srcObj, Fixup<SktID> pFixup, SktIDPath pPath)
        {
            // The type is checked before the base copy, so a source of another type returns false
            // without copying anything.
            WaterMitigationZone that = srcObj as WaterMitigationZone;
            if (that == null)
                return false;

            if (!base.CopyFrom(srcObj, pFixup, pPath))
                return false;

            ZoneName = that.ZoneName;
            Category = that.Category;
            Class = that.Class;
            IsPredefined = that.IsPredefined;
            IsNone = that.IsNone;
            // Copies the backing field rather than Color, so a predefined source's masked color is
            // not baked into the copy.
            _color = that._color;

            return true;
        }

        /// <summary>
        /// Reads the essential data from the supplied stream
        /// </summary>
        public override bool Read(InStream stream)
        {
            // Base fields come first, matching the order used by Write.
            if (!base.Read(stream))
                return false;

            // Each local is seeded with the constructor default and passed by ref, so that default
            // stands if ReadField does not assign the local.
            String zoneName = String.Empty;
            stream.ReadField(SketchTag.ATTR_WATER_ZONE_NAME, ref zoneName);
            ZoneName = zoneName;

            int category = (int)FIRST_CATEGORY;
            stream.ReadField(SketchTag.ATTR_WATER_ZONE_CATEGORY, ref category);
            // Casting an int to an enum does not validate the value. An out-of-range stored number
            // becomes an undefined category, which IsZoneValid then rejects.
            Category = (WaterMitigationZoneCategory)category;

            int wmzClass = (int)WaterMitigationZoneClass.Class1;
            stream.ReadField(SketchTag.ATTR_WATER_ZONE_CLASS, ref wmzClass);
            Class = (WaterMitigationZoneClass)wmzClass;

            Boolean isPredefined = false;
            stream.ReadBool(SketchTag.ATTR_WATER_ZONE_IS_PREDEFINED, ref isPredefined);
            IsPredefined = isPredefined;

            Boolean isNone = false;
            stream.ReadBool(SketchTag.ATTR_WATER_ZONE_IS_NONE, ref isNone);
            IsNone = isNone;

            // Reads straight into the backing field, bypassing the Color property.
            stream.ReadField(SketchTag.ATTR_WATER_ZONE_COLOR, ref _color);

            return true;
        }

        /// <summary>
        /// Writes the essential data to the supplied stream
        /// </summary>
        public override void Write(OutStream stream)
        {
            // Writes in the same tag order that Read consumes.
            base.Write(stream);

            stream.WriteField(SketchTag.ATTR_WATER_ZONE_NAME, ZoneName);
            stream.WriteField(SketchTag.ATTR_WATER_ZONE_CATEGORY, (int)Category);
            stream.WriteField(SketchTag.ATTR_WATER_ZONE_CLASS, (int)Class);
            stream.WriteBool(SketchTag.ATTR_WATER_ZONE_IS_PREDEFINED, IsPredefined);
            stream.WriteBool(SketchTag.ATTR_WATER_ZONE_IS_NONE, IsNone);
            // Writes _color rather than Color, so a predefined zone still saves its own color.
            stream.WriteField(SketchTag.ATTR_WATER_ZONE_COLOR, _color);
        }

        public override VariableDefs GetVariableDefs(
          Boolean inclSubgroups, Boolean includeNonLineItemVariables)
        {
            VariableDefs retVal = new VariableDefs();

            // Exposes the single volume variable V, and only when non-line-item variables are
            // requested. inclSubgroups is not consulted.
            if (includeNonLineItemVariables)
            {
                retVal.Add(new VariableDef("V", SKT_DIM_UNIT.SKT_DIM_FOOT, 3, RS.VOLUME));
            }

            return retVal;
        }

        public override bool GetVariable(string variable, out double value, ISketchTransferItemDoc item, bool includeNonLineItemVariables)
        {
            string stripped = variable;
            // Normalizes the name in place before it is matched against the switch cases.
            UnformatVarName(ref stripped);

            value = 0;

            switch (stripped)
            {
                case "V":
                    // The volume is summed over all member rooms, then converted by VolumeUnits
                    // according to the document's metric setting.
                    value = VolumeUnits(GetVolume(), GetIsMetric());
                    return true;
            }

            // An unrecognized variable returns false and leaves value at 0.
            return false;
        }

        public IEnumerable<Room> GetAllMembers()
        {
            // A zone without a level yields an empty sequence, so every total built on it comes
            // out as 0.
            Level level = GetLevel();
            if (level == null)
            {
                yield break;
            }

            foreach (Room room in level.ChildrenOfType<Room>())
            {
                // For example, for a zone with ID 7 and IsNone set, rooms with zone ID 7 and rooms
                // with zone ID 0 are both members. Without IsNone, only the rooms with ID 7 are
                // members.
                if (room.WaterMitigationZoneId == ID || (IsNone && room.WaterMitigationZoneId == 0))
                {
                    // Sectors appear among the Room children but are excluded. This keeps them out
                    // of the room counts, areas and volume, and stops them from being treated as
                    // rooms whose equipment is queried.
                    if (!room.IsA(TypeID.Sector))
                        yield return room;
                }
            }
        }

        public void RemoveAllMembers()
        {
            IEnumerable<Room> allMembers = GetAllMembers();
            foreach (Room member in allMembers)
            {
                // Only rooms that point at this zone are reset. Rooms included through IsNone
                // already carry 0.
                if (member.WaterMitigationZoneId == ID)
                {
                    member.WaterMitigationZoneId = 0;
                }
            }
        }

        /// <summary>
        /// Verifies water zone has valid name and category
        /// </summary>
        /// <param name="errorMessage">Error message</param>
        /// <returns>True if the zone is valid, false otherwise</returns>
        public bool IsZoneValid(out string errorMessage)
        {
            // The name is checked first, so a bad-name message takes precedence over a
            // bad-category message.
            if (!IsNameValid(ZoneName, out errorMessage))
            {
                return false;
            }

            // Compares the enum's underlying integer values. Any value outside the numeric span
            // from Category1 to Category4 fails, such as one cast from an out-of-range stored int
            // in Read.
            if (Category < WaterMitigationZone.FIRST_CATEGORY
                || Category > WaterMitigationZone.LAST_CATEGORY)
            {
                errorMessage = RS.WATER_MITIGATION_ZONE_VALIDATION_INVALID_CATEGORY;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Verifies the water zone name is valid
        /// </summary>
        /// <param name="name">Zone name</param>
        /// <param name="errorMessage">Error message</param>
        /// <returns>True if the name is valid, false otherwise</returns>
        public static bool IsNameValid(string name, out string errorMessage)
        {
            // A name exactly equal to the RS.NONE resource string is rejected, whatever its length
            // or characters. String == is an ordinal, case-sensitive comparison.
            if (name == RS.NONE)
            {
                errorMessage = RS.WATER_MITIGATION_ZONE_VALIDATION_INVALID_NAME;
                return false;
            }

            // verify the name length is valid
            if (string.IsNullOrEmpty(name) || name.Length > MAX_NAME_LENGTH)
            {
                errorMessage = RS.WATER_MITIGATION_ZONE_VALIDATION_INVALID_NAME;
                return false;
            }

            // Simple test: a name can only contain letters, digits and spaces
            foreach (var character in name)
            {
                // char.IsLetterOrDigit accepts Unicode letters and digits, not just ASCII. For
                // example, "Zone 2" passes, while "Zone-2", "Zone_2" and names containing tabs
                // fail.
                if (!char.IsLetterOrDigit(character) && character != ' ')
                {
                    errorMessage = RS.WATER_MITIGATION_ZONE_VALIDATION_INVALID_NAME;
                    return false;
                }
            }

            // On success, errorMessage is set to an empty string rather than null.
            errorMessage = String.Empty;
            return true;
        }

        public IEnumerable<Sector> GetAirMovers()
        {
            // Each equipment getter flattens the per-room results lazily. Enumerating the result
            // twice rescans the level twice.
            return GetAllMembers().SelectMany(room => room.GetAirMovers());
        }

        public IEnumerable<Sector> GetMiniAirMovers()
        {
            return GetAllMembers().SelectMany(room => room.GetMiniAirMovers());
        }

        public IEnumerable<Sector> GetAxialFans()
        {
            return GetAllMembers().SelectMany(room => room.GetAxialFans());
        }

        public IEnumerable<Sector> GetLargeAxialFans()
        {
            return GetAllMembers().SelectMany(room => room.GetLargeAxialFans());
        }

        public IEnumerable<Sector> GetWallCavityAirMovers()
        {
            return GetAllMembers().SelectMany(room => room.GetWallCavityAirMovers());
        }

        public IEnumerable<Sector> GetDehumidifiers()
        {
            return GetAllMembers().SelectMany(room => room.GetDehumidifiers());
        }

        public IEnumerable<Sector> GetLargeDehumidifiers()
        {
            return GetAllMembers().SelectMany(room => room.GetLargeDehumidifiers());
        }

        public IEnumerable<Sector> GetXLargeDehumidifiers()
        {
            return GetAllMembers().SelectMany(room => room.GetXLargeDehumidifiers());
        }

        public IEnumerable<Sector> GetXXLargeDehumidifiers()
        {
            return GetAllMembers().SelectMany(room => room.GetXXLargeDehumidifiers());
        }

        public IEnumerable<Sector> GetEnvControlDehumidifiers()
        {
            return GetAllMembers().SelectMany(room => room.GetEnvControlDehumidifiers());
        }

        public IEnumerable<Sector> GetBoosterDehumidifiers()
        {
            return GetAllMembers().SelectMany(room => room.GetBoosterDehumidifiers());
        }

        public IEnumerable<Sector> GetSmallDesiccantDehumidifiers()
        {
            return GetAllMembers().SelectMany(room => room.GetSmallDesiccantDehumidifiers());
        }

        public IEnumerable<Sector> GetDesiccantDehumidifiers()
        {
            return GetAllMembers().SelectMany(room => room.GetDesiccantDehumidifiers());
        }

        public IEnumerable<Sector> GetLargeDesiccantDehumidifiers()
        {
            return GetAllMembers().SelectMany(room => room.GetLargeDesiccantDehumidifiers());
        }

        public IEnumerable<Sector> Get2KDesiccantDehumidifiers()
        {
            return GetAllMembers().SelectMany(room => room.Get2KDesiccantDehumidifiers());
        }

        public IEnumerable<Sector> Get3KDesiccantDehumidifiers()
        {
            return GetAllMembers().SelectMany(room => room.Get3KDesiccantDehumidifiers());
        }

        public IEnumerable<Sector> Get5KDesiccantDehumidifiers()
        {
            return GetAllMembers().SelectMany(room => room.Get5KDesiccantDehumidifiers());
        }

        public IEnumerable<Sector> Get9KDesiccantDehumidifiers()
        {
            return GetAllMembers().SelectMany(room => room.Get9KDesiccantDehumidifiers());
        }

        public IEnumerable<Sector> GetAirScrubbers()
        {
            return GetAllMembers().SelectMany(room => room.GetAirScrubbers());
        }

        public IEnumerable<Sector> GetLargeAirScrubbers()
        {
            return GetAllMembers().SelectMany(room => room.GetLargeAirScrubbers());
        }

        public IEnumerable<Sector> GetXLargeAirScrubbers()
        {
            return GetAllMembers().SelectMany(room => room.GetXLargeAirScrubbers());
        }

        /// <summary>
        /// The combined-type getters delegate to the room's own aggregate, so a zone includes
        /// exactly the equipment that each room reports.
        /// </summary>
        public IEnumerable<Sector> GetAllAirMoverTypes()
        {
            return GetAllMembers().SelectMany(room => room.GetAllAirMoverTypes());
        }

        public IEnumerable<Sector> GetAllAirScrubberTypes()
        {
            return GetAllMembers().SelectMany(room => room.GetAllAirScrubberTypes());
        }

        public IEnumerable<Sector> GetAllDehumidiferTypes()
        {
            return GetAllMembers().SelectMany(room => room.GetAllDehumidifierTypes());
        }

        public double GetLowerAffectedArea(double height)
        {
            // The height is passed through unchanged to each member room. An empty zone sums to 0.
            return GetAllMembers().Sum(room => room.GetLowerAffectedArea(height));
        }

        public double GetUpperAffectedArea(double height)
        {
            return GetAllMembers().Sum(room => room.GetUpperAffectedArea(height));
        }

        public double GetLinearAffectedArea(bool deductOpenings)
        {
            // deductOpenings is forwarded to each room along with a null second argument.
            return GetAllMembers().Sum(room => room.GetLinearAffectedArea(deductOpenings, null));
        }

        public int GetRoomCount()
        {
            // Counts member rooms only; sectors are already excluded by GetAllMembers.
            return GetAllMembers().Count();
        }

        public int GetNookCount(double depth)
        {
            // Adds up each room's nook count for the given depth.
            return GetAllMembers().Sum(room => room.GetNookCount(depth));
        }

        public double GetVolume()
        {
            // Volume is the plain sum of each member's CalculateRoomVolume. It feeds the V
            // variable in GetVariable.
            return GetAllMembers().Sum(room => room.CalculateRoomVolume());
        }

        public double GetFloorAffectedArea()
        {
            return GetAllMembers().Sum(room => room.GetFloorAffectedArea());
        }

        public double GetCeilingAffectedArea()
        {
            return GetAllMembers().Sum(room => room.GetCeilingAffectedArea());
        }

        public double GetWallAffectedArea()
        {
            return GetAllMembers().Sum(room => room.GetWallAffectedArea());
        }

        private void FillRenderList(View view)
        {
            // Renders the merged floor tessellation of all member rooms as one polygon entry.
            TessInfo tess = GetFloorTessellation();
            RenderList.Polygon(tess, 0);
        }

        private TessInfo GetFloorTessellation()
        {
            // Concatenate the interior polygons of the rooms
            var polys = new Polygons();
            // Polygons are collected in member enumeration order, and the normals below are built
            // in the same order so the two stay aligned.
            foreach (Room r in GetAllMembers())
            {
                polys.Add(r.InteriorPolygon);
            }

            // Append the floor normals to the tessellation information so the interior
            // triangle edges can be removed in shadow mode
            List<double> normals = new List<double>();
            // Each polygon contributes three doubles (X, Y, Z) in sequence. For example, two
            // member rooms produce a normals list of six values.
            foreach (Polygon p in polys)
            {
                PointD normal = p.GetSurfaceNormal();
                normals.Add(normal.X);
                normals.Add(normal.Y);
                normals.Add(normal.Z);
            }

            TessInfo info = new TessInfo();
            // Tessellates the combined polygons together with their normals. When the zone has no
            // members, it receives an empty polygon set and an empty normals list.
            info.Tesselate(polys, normals);
            return info;
        }
    }
}
