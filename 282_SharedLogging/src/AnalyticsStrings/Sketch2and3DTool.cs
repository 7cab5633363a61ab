/*
 * Fixed set of tool names sent as the Tool Name parameter when a 2D or 3D sketch tool is selected.
 * The private constructor means only the properties below can produce instances. Every property
 * read builds a new object with the same text, so two reads of StandardRoom are not equal by
 * reference and comparisons should use Value. The names fall into groups of rooms, roofs, fences,
 * stairs, walls, reference marks, doors, windows and water mitigation equipment.
 */
namespace Shared.Logging.AnalyticsStrings
{
    /// <summary>
    /// The same value type serves both New2DToolSelected and New3DToolSelected, and only the method
    /// called decides which event is logged.
    /// </summary>
    public class Sketch2and3DTool : IAnalyticsString
    {
        public string Value { get; }

        /// <summary>
        /// Adding a tool means adding a property here; no other code path can create a value.
        /// </summary>
        private Sketch2and3DTool(string toolName)
        {
            Value = toolName;
        }

        /// <summary>
        /// The fallback text is "Unknown Tool", not the plain "Unknown" used by the other value
        /// types.
        /// </summary>
        public static Sketch2and3DTool UnknownTool => new Sketch2and3DTool("Unknown Tool");

        public static Sketch2and3DTool StandardRoom => new Sketch2and3DTool("Standard Room");

        public static Sketch2and3DTool DimensionedRoom => new Sketch2and3DTool("Dimensioned Room");

        public static Sketch2and3DTool SketchCamRoom => new Sketch2and3DTool("Sketch Cam Room");

        /// <summary>
        /// Roof entries. Slashes such as the one in "Flat/Shed Roof" are part of the recorded text.
        /// </summary>
        public static Sketch2and3DTool DimensionedRoof => new Sketch2and3DTool("Dimensioned Roof");

        public static Sketch2and3DTool BarrelRoof => new Sketch2and3DTool("Barrel Roof");

        public static Sketch2and3DTool FlatShedRoof => new Sketch2and3DTool("Flat/Shed Roof");

        public static Sketch2and3DTool TurretRoof => new Sketch2and3DTool("Turret Roof");

        public static Sketch2and3DTool PartialHipRoof => new Sketch2and3DTool("Partial Hip Roof");

        public static Sketch2and3DTool DutchHipRoof => new Sketch2and3DTool("Dutch Hip Roof");

        public static Sketch2and3DTool HalfHipRoof => new Sketch2and3DTool("Half Hip Roof");

        public static Sketch2and3DTool HipRoof => new Sketch2and3DTool("Hip Roof");

        public static Sketch2and3DTool GambrelRoof => new Sketch2and3DTool("Gambrel Roof");

        public static Sketch2and3DTool GableRoof => new Sketch2and3DTool("Gable Roof");

        /// <summary>
        /// Fence and stair entries. DimensionedStairs is this tool's name and is separate from the
        /// DimensionedStairType shape values.
        /// </summary>
        public static Sketch2and3DTool DeckFence => new Sketch2and3DTool("Deck Fence");

        public static Sketch2and3DTool StandardFence => new Sketch2and3DTool("Standard Fence");

        public static Sketch2and3DTool StandardStairs => new Sketch2and3DTool("Standard Stairs");

        public static Sketch2and3DTool DimensionedStairs => new Sketch2and3DTool("Dimensioned Stairs");

        /// <summary>
        /// Wall entries.
        /// </summary>
        public static Sketch2and3DTool SquareBreakWall => new Sketch2and3DTool("Square Break Wall");

        public static Sketch2and3DTool StandardWall => new Sketch2and3DTool("Standard Wall");

        public static Sketch2and3DTool VertexWall => new Sketch2and3DTool("Vertex Wall");

        public static Sketch2and3DTool MissingWall => new Sketch2and3DTool("Missing Wall");

        /// <summary>
        /// The text ends with a space, and any exact comparison against it must include that space.
        /// </summary>
        public static Sketch2and3DTool ReferencePoint => new Sketch2and3DTool("Reference Point ");

        public static Sketch2and3DTool ReferenceLine => new Sketch2and3DTool("Reference Line");

        public static Sketch2and3DTool ReferenceArea => new Sketch2and3DTool("Reference Area");

        public static Sketch2and3DTool ReferenceVolume => new Sketch2and3DTool("Reference Volume");

        /// <summary>
        /// Door entries.
        /// </summary>
        public static Sketch2and3DTool OverheadDoor => new Sketch2and3DTool("Overhead Door");

        public static Sketch2and3DTool GateDoor => new Sketch2and3DTool("Gate Door");

        public static Sketch2and3DTool PocketDoor => new Sketch2and3DTool("Pocket Door");

        public static Sketch2and3DTool SlidingDoor => new Sketch2and3DTool("Sliding Door");

        public static Sketch2and3DTool BifoldDoor => new Sketch2and3DTool("Bifold Door");

        public static Sketch2and3DTool DutchDoor => new Sketch2and3DTool("Dutch Door");

        public static Sketch2and3DTool StandardDoor => new Sketch2and3DTool("Standard Door");

        /// <summary>
        /// Window entries, where the slash variants such as "Bow/Roof Window" are distinct values.
        /// </summary>
        public static Sketch2and3DTool BowWindow => new Sketch2and3DTool("Bow Window");

        public static Sketch2and3DTool BowRoofWindow => new Sketch2and3DTool("Bow/Roof Window");

        public static Sketch2and3DTool BoxWindow => new Sketch2and3DTool("Box Window");

        public static Sketch2and3DTool BoxRoofWindow => new Sketch2and3DTool("Box/Roof Window");

        public static Sketch2and3DTool StandardWindow => new Sketch2and3DTool("Standard Window");

        public static Sketch2and3DTool BayWindow => new Sketch2and3DTool("Bay Window");

        public static Sketch2and3DTool BayRoofWindow => new Sketch2and3DTool("Bay/Roof Window");

        /// <summary>
        /// Water mitigation entries share the "Water Mitigation - " prefix, and the last two add
        /// "Equipment: " before the name.
        /// </summary>
        public static Sketch2and3DTool WaterMitigationAirMover => new Sketch2and3DTool("Water Mitigation - Air Mover");

        public static Sketch2and3DTool WaterMitigationDehumidifier => new Sketch2and3DTool("Water Mitigation - Dehumidifier");

        public static Sketch2and3DTool WaterMitigationAirScrubber => new Sketch2and3DTool("Water Mitigation - Air Scrubber");

        public static Sketch2and3DTool WaterMitigationClimate => new Sketch2and3DTool("Water Mitigation - Equipment: Climate");

        public static Sketch2and3DTool WaterMitigationSaturation => new Sketch2and3DTool("Water Mitigation - Equipment: Saturation");
    }
}
