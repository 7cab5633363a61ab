/*
 * Holds the results of one roof import test and moves an imported wireframe into a sketch level.
 * TotalVars is a set of eleven roof measures (area, perimeter, flashing, ridge, hip, valley and
 * their variants) that can be copied, cleared, subtracted and written as a CSV row or as XML
 * attributes. RITestResult keeps three of them: WireFrameVars filled by LoadWireFrameTotals,
 * SketchVars summed from the sketch roofs by SetSketchNamesAndTotal, and DiffVars recomputed as
 * sketch minus wireframe whenever a CSV row or debug string is produced. HasErrors compares the
 * sketch and wireframe totals and sets the bad-variable flags, and Save and Read round-trip a
 * result as XML. Portal.TransferWireFrame builds wire points, then lines that reference the
 * points' IDs, then faces and obstructions, and finally groups them into RoofWireFrameGroup
 * objects inserted under the level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace Sketch.Busi
{
    using PointD    = Sketch.Sys.PointD;
    using Transform = Sketch.Sys.Transform;
	using DictionaryStringRIPolygon		 = System.Collections.Generic.Dictionary<string, RIPolygon>;
	using DictionaryStringRIPoint		 = System.Collections.Generic.Dictionary<string, RIPoint>;
	using DictionaryStringRoofWirePoint  = System.Collections.Generic.Dictionary<string, RoofWirePoint>;
	using DictionaryStringRILineSeg		 = System.Collections.Generic.Dictionary<string, RILineSeg>;
	using DictionaryStringRoofWireLine	 = System.Collections.Generic.Dictionary<string, RoofWireLine>;
	using DictionaryStringListRIFace	 = System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<RIFace>>;
	using DictionaryStringRoofWireFace	 = System.Collections.Generic.Dictionary<string, RoofWireFace>;
	using DictionaryStringSktFaceID		 = System.Collections.Generic.Dictionary<string, CoreEnumerations.SktFaceID>;

	/// <summary>
	/// Class for importing roofing data
	/// </summary>
	public static partial class RoofImport
    {
        /// <summary>
        /// Eleven roof measures kept side by side as doubles; Set, SetFromDiff, Clear, ToCSV and
        /// GetCSVHeader all use the same order (Area, Perim, Flash, Ridge, RidgeEV, Hip, HipEV,
        /// Valley, ValleyEV, TransRidge, TransValley), so a new measure has to be added to all five
        /// to keep CSV rows aligned with the header.
        /// </summary>
        [Serializable]
        public class TotalVars
        {
            /// <summary>
            /// Attribute names used when a TotalVars is serialized as a child element of
            /// RITestResult; renaming one stops files saved under the previous name from reading
            /// that value back.
            /// </summary>
            internal const string TAG_AREA_ATTR         = "area";
            internal const string TAG_PERIM_ATTR        = "perim";
            internal const string TAG_FLASH_ATTR        = "flash";
            internal const string TAG_RIDGE_ATTR        = "ridge";
            internal const string TAG_HIP_ATTR          = "hip";
            internal const string TAG_VALLEY_ATTR       = "valley";
            internal const string TAG_VALLEY_EV_ATTR    = "valleyEV";
            internal const string TAG_RIDGE_EV_ATTR     = "ridgeEV";
            internal const string TAG_HIP_EV_ATTR       = "hipEV";
            internal const string TAG_TRANS_RIDGE_ATTR  = "transRidge";
            internal const string TAG_TRANS_VALLEY_ATTR = "transValley";

            public TotalVars()
            {
            }

            /// <summary>
            /// Copies all eleven values from peer through the virtual Set; peer must not be null,
            /// because Set dereferences it.
            /// </summary>
            public TotalVars( TotalVars peer )
            {
                Set( peer );
            }

            /// <summary>
            /// Same copy as the constructor, for an instance that already exists.
            /// </summary>
            public void Assign( TotalVars peer )
            {
                Set( peer );
            }

            [XmlAttribute( TAG_AREA_ATTR )]
            public double Area { get; set; }

            [XmlAttribute( TAG_PERIM_ATTR )]
            public double Perim { get; set; }

            [XmlAttribute( TAG_FLASH_ATTR )]
            public double Flash { get; set; }

            [XmlAttribute( TAG_RIDGE_ATTR )]
            public double Ridge { get; set; }

            [XmlAttribute( TAG_RIDGE_EV_ATTR )]
            public double RidgeEV { get; set; }

            [XmlAttribute( TAG_TRANS_RIDGE_ATTR )]
            public double TransRidge { get; set; }

            [XmlAttribute( TAG_HIP_ATTR )]
            public double Hip { get; set; }

            [XmlAttribute( TAG_HIP_EV_ATTR )]
            public double HipEV { get; set; }

            [XmlAttribute( TAG_VALLEY_ATTR )]
            public double Valley { get; set; }

            [XmlAttribute( TAG_VALLEY_EV_ATTR )]
            public double ValleyEV { get; set; }

            [XmlAttribute( TAG_TRANS_VALLEY_ATTR )]
            public double TransValley { get; set; }

            /// <summary>
            /// Overwrites every measure with vars1 minus vars2; RITestResult passes the sketch
            /// totals first, so a positive value means the sketch measured more. Example:
            /// vars1.Area 1020 and vars2.Area 1000 give Area 20.
            /// </summary>
            public void SetFromDiff( TotalVars vars1, TotalVars vars2 )
            {
                Area        = vars1.Area        - vars2.Area;
                Perim       = vars1.Perim       - vars2.Perim;
                Flash       = vars1.Flash       - vars2.Flash;
                Ridge       = vars1.Ridge       - vars2.Ridge;
                RidgeEV     = vars1.RidgeEV     - vars2.RidgeEV;
                Hip         = vars1.Hip         - vars2.Hip;
                HipEV       = vars1.HipEV       - vars2.HipEV;
                Valley      = vars1.Valley      - vars2.Valley;
                ValleyEV    = vars1.ValleyEV    - vars2.ValleyEV;
                TransRidge  = vars1.TransRidge  - vars2.TransRidge;
                TransValley = vars1.TransValley - vars2.TransValley;
            }

            /// <summary>
            /// Overwrites every measure with the values in vars; the copy constructor and Assign
            /// both route through here.
            /// </summary>
            public virtual void Set( TotalVars vars )
            {
                Area        = vars.Area;
                Perim       = vars.Perim;
                Flash       = vars.Flash;
                Ridge       = vars.Ridge;
                RidgeEV     = vars.RidgeEV;
                Hip         = vars.Hip;
                HipEV       = vars.HipEV;
                Valley      = vars.Valley;
                ValleyEV    = vars.ValleyEV;
                TransRidge  = vars.TransRidge;
                TransValley = vars.TransValley;
            }

            /// <summary>
            /// Resets all measures to zero; needed before a set is refilled, because the loading
            /// code in RITestResult adds onto existing values rather than assigning them.
            /// </summary>
            public virtual void Clear()
            {
                Area        = 0.0;
                Perim       = 0.0;
                Flash       = 0.0;
                Ridge       = 0.0;
                RidgeEV     = 0.0;
                Hip         = 0.0;
                HipEV       = 0.0;
                Valley      = 0.0;
                ValleyEV    = 0.0;
                TransRidge  = 0.0;
                TransValley = 0.0;
            }

            /// <summary>
            /// Appends one comma-terminated value per measure, so a row always ends with a trailing
            /// comma; GetCSVHeader emits the matching column names in the same order.
            /// </summary>
            public virtual void ToCSV( StringBuilder output )
            {
                FormatCSVVar( output, Area );
                FormatCSVVar( output, Perim );
                FormatCSVVar( output, Flash );
                FormatCSVVar( output, Ridge );
                FormatCSVVar( output, RidgeEV );
                FormatCSVVar( output, Hip );
                FormatCSVVar( output, HipEV );
                FormatCSVVar( output, Valley );
                FormatCSVVar( output, ValleyEV );
                FormatCSVVar( output, TransRidge );
                FormatCSVVar( output, TransValley );
            }

            /// <summary>
            /// Writes eleven column titles prefixed by varsName, for example "Diff Area," and "Diff
            /// Perim,"; static so a header can be built before any result exists.
            /// </summary>
            public static void GetCSVHeader( string varsName, StringBuilder header )
            {
                header.Append( varsName + " Area," );
                header.Append( varsName + " Perim," );
                header.Append( varsName + " Flash," );
                header.Append( varsName + " Ridge," );
                header.Append( varsName + " RidgeEV," );
                header.Append( varsName + " Hip," );
                header.Append( varsName + " HipEV," );
                header.Append( varsName + " Valley," );
                header.Append( varsName + " ValleyEV," );
                header.Append( varsName + " TransRidge," );
                header.Append( varsName + " TransValley," );
            }

            /// <summary>
            /// Rounds to two decimals, so 3.456 is written as "3.46,".
            /// </summary>
            protected void FormatCSVVar( StringBuilder output, double var )
            {
                // "F2" uses the invariant culture, so the decimal separator is always a period
                // and each value stays in one CSV column.
                output.Append( var.ToString( "F2", System.Globalization.CultureInfo.InvariantCulture ) + "," );
            }
        }

        /// <summary>
        /// One test outcome for a roof import: three TotalVars sets, per-check failure flags,
        /// timing and notes, serialized under the root element RI_TEST_RESULT. Roofs, FaceNames and
        /// LevelName carry XmlIgnore and exist only at runtime.
        /// </summary>
        [Serializable]
        [XmlRoot( "RI_TEST_RESULT" )]
        [XmlType( "RI_TEST_RESULT" )]
        public class RITestResult : IRITestResult
        {
            /// <summary>
            /// Largest drop in sketch Area, in the units of the Area totals, that CheckExtendWalls
            /// accepts from extending a roof's walls when the change does not also bring the area
            /// closer to the wireframe.
            /// </summary>
            public const double ALLOW_EXTEND_WALLS_AREA_THRESHOLD = 2.5;

            /// <summary>
            /// XML names of the scalar attributes and child elements; together they fix the file
            /// format that Read expects.
            /// </summary>
            internal const string TAG_DATE_TIME_ATTR        = "dateTime";
            internal const string TAG_ELAPSED_TIME_ATTR     = "elpasedTime";
            internal const string TAG_TESSELLATED_ATTR      = "tesselated";
            internal const string TAG_RUN_ID                = "runID";
            internal const string TAG_SKETCH_VARS           = "SKETCH_VARS";
            internal const string TAG_WIREFRAME_VARS        = "WIREFRAME_VARS";
            internal const string TAG_DIFF_VARS             = "DIFF_VARS";
            internal const string TAG_NOTES                 = "NOTES";
            internal const string TAG_BAD_VAR_SF            = "BAD_VAR_SF";
            internal const string TAG_BAD_VAR_LF            = "BAD_VAR_LF";
            internal const string TAG_BAD_VAR_RIDGE_EV      = "BAD_VAR_RIDGE_EV";
            internal const string TAG_BAD_VAR_HIP_EV        = "BAD_VAR_HIP_EV";
            internal const string TAG_BAD_VAR_VAL_EV        = "BAD_VAR_VAL_EV";
            internal const string TAG_SI_RES_1              = "SI_RES_1";
            internal const string TAG_SI_RES_2              = "SI_RES_2";
            internal const string TAG_SI_RES_3              = "SI_RES_3";
            internal const string FACE_POLY_INT_BAD         = "FACE_POLY_INT_BAD";
            internal const string UNION_POLY_CHECK_FAILED   = "UNION_POLY_CHECK_FAILED";
            internal const string TAG_NO_FACE_ROOFS         = "noFaceRoofs";

            /// <summary>
            /// Sketch roofs whose variables SetSketchNamesAndTotal sums.
            /// </summary>
            [XmlIgnore]
            public StdRoof2s Roofs { get; set; }

            /// <summary>
            /// Roof names gathered on the first totals pass, each followed by ", ", with "(Error)"
            /// placed before any roof whose variables could not all be read.
            /// </summary>
            [XmlIgnore]
            public string FaceNames = "";

            /// <summary>
            /// Level name taken on the first totals pass; only assigned while it is still empty.
            /// </summary>
            [XmlIgnore]
            public string LevelName = "";

            /// <summary>
            /// Creates all three TotalVars up front so ToCSV, HasErrors and GetDebugString can
            /// dereference them; XmlSerializer also uses this parameterless constructor when
            /// reading.
            /// </summary>
            public RITestResult()
            {
                WireFrameVars = new TotalVars();
                SketchVars    = new TotalVars();
                DiffVars      = new TotalVars();
                Roofs         = new StdRoof2s();
            }

            /// <summary>
            /// Drops the three TotalVars references; afterwards ToCSV, HasErrors, GetDebugString
            /// and the totals methods would dereference null until new sets are assigned.
            /// </summary>
            protected void DestroySubElements()
            {
                WireFrameVars = null;
                SketchVars    = null;
                DiffVars      = null;
            }

            [XmlElement( TAG_WIREFRAME_VARS )]
            public TotalVars WireFrameVars { get; set; }

            [XmlElement( TAG_SKETCH_VARS )]
            public TotalVars SketchVars { get; set; }

            [XmlElement( TAG_DIFF_VARS )]
            public TotalVars DiffVars { get; set; }

            [XmlAttribute( TAG_DATE_TIME_ATTR )]
            public DateTime DateTimeRan { get; set; }

            [XmlAttribute( TAG_ELAPSED_TIME_ATTR )]
            public long ElapsedTime { get; set; }

            [XmlAttribute( TAG_TESSELLATED_ATTR )]
            public bool Tesselated { get; set; }

            [XmlAttribute( TAG_RUN_ID )]
            public string RunID { get; set; }

            [XmlElement( TAG_NOTES )]
            public string Notes { get; set; }

            /// <summary>
            /// HasErrors only ever sets these flags to true and never clears them, so a later call
            /// cannot undo an earlier flag.
            /// </summary>
            [XmlAttribute( TAG_BAD_VAR_SF )]
            public bool BadVarSF { get; set; }

            [XmlAttribute( TAG_BAD_VAR_LF )]
            public bool BadVarLF { get; set; }

            [XmlAttribute( TAG_BAD_VAR_RIDGE_EV )]
            public bool BadVarRidgeEVCheck { get; set; }

            [XmlAttribute( TAG_BAD_VAR_HIP_EV )]
            public bool BadVarHipEVCheck { get; set; }

            [XmlAttribute( TAG_BAD_VAR_VAL_EV )]
            public bool BadVarValEVCheck { get; set; }

            [XmlAttribute( TAG_SI_RES_1 )]
            public bool SelfIntersectResult1 { get; set; }

            [XmlAttribute( TAG_SI_RES_2 )]
            public bool SelfIntersectResult2 { get; set; }

            [XmlAttribute( TAG_SI_RES_3 )]
            public bool SelfIntersectResult3 { get; set; }

            [XmlAttribute( FACE_POLY_INT_BAD )]
            public bool FacePolyIntBad { get; set; }

            [XmlAttribute( UNION_POLY_CHECK_FAILED )]
            public bool UnionPolyCheckFailed { get; set; }

            [XmlAttribute( TAG_NO_FACE_ROOFS )]
            public string NoFaceRoofs { get; set; }

            /// <summary>
            /// Writes one row matching GetCSVHeader: the tessellation flag as True or False,
            /// wireframe measures, differences, ten flags as 1 or 0, notes and elapsed time.
            /// SketchVars are not written directly; they appear only through DiffVars.
            /// </summary>
            public void ToCSV( StringBuilder output )
            {
                output.Append( Tesselated.ToString() + "," );
                WireFrameVars.ToCSV( output );
                // DiffVars is recomputed at this point, so the row reflects the current sketch and
                // wireframe totals rather than whatever DiffVars held before, including a
                // deserialized value.
                DiffVars.SetFromDiff( SketchVars, WireFrameVars );
                DiffVars.ToCSV( output );
                output.Append( BadVarSF             ? "1," : "0," );
                output.Append( BadVarLF             ? "1," : "0," );
                output.Append( BadVarRidgeEVCheck   ? "1," : "0," );
                output.Append( BadVarHipEVCheck     ? "1," : "0," );
                output.Append( BadVarValEVCheck     ? "1," : "0," );
                output.Append( SelfIntersectResult1 ? "1," : "0," );
                output.Append( SelfIntersectResult2 ? "1," : "0," );
                output.Append( SelfIntersectResult3 ? "1," : "0," );
                output.Append( FacePolyIntBad       ? "1," : "0," );
                output.Append( UnionPolyCheckFailed ? "1," : "0," );
                output.Append( Notes + "," );
                output.Append( ElapsedTime.ToString() + "," );
            }

            /// <summary>
            /// Must list columns in exactly the order ToCSV writes them: 1 + 11 + 11 + 10 + 2 = 35
            /// columns, each followed by a comma.
            /// </summary>
            public static void GetCSVHeader( StringBuilder header )
            {
                header.Append( "Tess," );
                TotalVars.GetCSVHeader( "WireFrame", header );
                TotalVars.GetCSVHeader( "Diff", header );
                header.Append( "Bad Area Var," );
                header.Append( "Bad LF Var," );
                header.Append( "BadVarRidge_EVCheck," );
                header.Append( "BadVarHIP_EVCheck," );
                header.Append( "BadVarVAL_EVCheck," );
                header.Append( "SI Res1," );
                header.Append( "SI Res2 Var," );
                header.Append( "SI Res3 Var," );
                header.Append( "Face Poly Intersection Bad," );
                header.Append( "Union Poly Check Failed," );
                header.Append( "Notes," );
                header.Append( "Elapsed Time," );
            }

            /// <summary>
            /// Deserializes a result from filePath into a new object and returns it; this instance
            /// is left unchanged, and a missing file makes StreamReader throw.
            /// </summary>
            public RITestResult Read( string filePath )
            {
                using ( StreamReader reader = new StreamReader( filePath ) )
                {
                    XmlSerializer serializer = new XmlSerializer( typeof( RITestResult ) );
                    return serializer.Deserialize( reader ) as RITestResult;
                }
            }

            /// <summary>
            /// Writes this result as XML, first creating the target directory when the path names
            /// one that does not exist; an existing file is overwritten.
            /// </summary>
            public void Save( string filename )
            {
                string directory = Path.GetDirectoryName( filename );
                if ( !string.IsNullOrEmpty( directory ) && !Directory.Exists( directory ) )
                    Directory.CreateDirectory( directory );

                using ( StreamWriter writer = new StreamWriter( filename ) )
                {
                    XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                    // Mapping the empty prefix to the empty namespace keeps XmlSerializer from
                    // adding its default xsi and xsd namespace declarations to the root element.
                    ns.Add( "", "" );
                    XmlSerializer serializer = new XmlSerializer( typeof( RITestResult ) );
                    serializer.Serialize( writer, this, ns );
                }
            }

            /// <summary>
            /// Fills SketchVars from the sketch roofs, then tries extending the walls of roofs that
            /// do not extend them; if any extension is kept, the totals are cleared and summed
            /// again so SketchVars matches the final wall settings. Names are gathered only on the
            /// first pass, so FaceNames and LevelName are not rebuilt by the second.
            /// </summary>
            public void SetSketchNamesAndTotal( bool forImport, Level newLevel )
            {
                List<StdRoof2> roofsWithWallsNotExtended = new List<StdRoof2>();
                SetSketchNamesAndTotal( SketchVars, newLevel, forImport, true, roofsWithWallsNotExtended );
                // The list is filled by the first pass, so CheckExtendWalls runs only when at
                // least one roof has ExtendRoofWalls false.
                if ( roofsWithWallsNotExtended.Count > 0 && CheckExtendWalls( roofsWithWallsNotExtended, newLevel, forImport ) )
                {
                    SketchVars.Clear();
                    SetSketchNamesAndTotal( SketchVars, newLevel, forImport, false, null );
                }
            }

            /// <summary>
            /// Tries each listed roof in turn with ExtendRoofWalls set, recomputing totals over all
            /// roofs each time, and keeps the change if the area drops by less than the threshold
            /// or moves closer to the wireframe area; otherwise the flag is restored. Choices are
            /// greedy: each trial's loss is measured against the best totals kept so far. Returns
            /// whether any roof was left extended.
            /// </summary>
            private bool CheckExtendWalls( List<StdRoof2> roofsWithWallsNotExtended, Level level, bool forImport )
            {
                bool      anyExtended = false;
                TotalVars bestVars    = new TotalVars();
                bestVars.Set( SketchVars );

                foreach ( StdRoof2 roof in roofsWithWallsNotExtended )
                {
                    roof.ExtendRoofWalls = true;
                    // SetDirty follows every change of ExtendRoofWalls, here and when reverting,
                    // before totals are recomputed.
                    roof.SetDirty();

                    TotalVars testVars = new TotalVars();
                    SetSketchNamesAndTotal( testVars, level, forImport, false, null );

                    // Worked case: bestVars.Area 1000, testVars.Area 996 and WireFrameVars.Area
                    // 995 give areaLoss 4, which is not under 2.5, but newDiff -1 beats oldDiff
                    // -5, so the extension is kept. With a wireframe area of 1010, newDiff 14 is
                    // worse than oldDiff 10 and the roof is reverted. A negative areaLoss, meaning
                    // the area grew, always passes the threshold test.
                    double areaLoss = bestVars.Area - testVars.Area;
                    double newDiff  = WireFrameVars.Area - testVars.Area;
                    // oldDiff uses SketchVars, the first-pass totals that this method never
                    // changes, so every trial is compared with the unextended starting point
                    // rather than with bestVars.
                    double oldDiff  = WireFrameVars.Area - SketchVars.Area;
                    if ( areaLoss < ALLOW_EXTEND_WALLS_AREA_THRESHOLD || Math.Abs( newDiff ) < Math.Abs( oldDiff ) )
                    {
                        bestVars.Set( testVars );
                        anyExtended = true;
                    }
                    else
                    {
                        roof.ExtendRoofWalls = false;
                        roof.SetDirty();
                    }
                }
                return anyExtended;
            }

            /// <summary>
            /// Adds each top-level roof's variables into vars, which is not cleared here, so
            /// callers pass a fresh or cleared set. When roofsWithOutExtendedWalls is given, every
            /// roof with ExtendRoofWalls false is added to it, including subgroups, which are then
            /// skipped for totals and names. With setNames the name list is rebuilt and keeps a
            /// trailing ", ".
            /// </summary>
            private void SetSketchNamesAndTotal( TotalVars vars, Level level, bool forImport, bool setNames, List<StdRoof2> roofsWithOutExtendedWalls )
            {
                // Called at the start of every pass, so each trial pass in CheckExtendWalls runs
                // it again after a roof's wall setting has changed.
                Roof2.UpdateRoofSurfaces( level, false, false, false, true );
                string names = "";
                foreach ( StdRoof2 roof in Roofs )
                {
                    if ( roofsWithOutExtendedWalls != null && !roof.ExtendRoofWalls )
                        roofsWithOutExtendedWalls.Add( roof );

                    if ( roof.IsSubGroup() )
                        continue;

                    // A roof missing any variable still contributes the values it has; with
                    // setNames the marker precedes its name, giving for example "(Error)R1, R2, ".
                    if ( !LoadSketchRoofVars( vars, roof, forImport ) && setNames )
                        names += "(Error)";

                    if ( setNames )
                    {
                        if ( LevelName.Length == 0 )
                            LevelName = level.Name;
                        names += roof.Name;
                        names += ", ";
                    }
                }
                if ( setNames )
                    FaceNames = names;
            }

            /// <summary>
            /// Reads each measure from the roof by variable name and adds it to vars, returning
            /// false if any lookup fails while keeping the values that succeeded. Flash is the sum
            /// of FLASH and STEPFLASH. The R, HIP and VAL lookups are repeated with the fourth
            /// argument true only when forImport, feeding the EV totals; otherwise the EV fields
            /// keep whatever they held.
            /// </summary>
            private static bool LoadSketchRoofVars( TotalVars vars, StdRoof2 roof, bool forImport )
            {
                double value;
                bool   allFound = true;

                if ( roof.GetVariable( "SF", out value, null, false, null, false ) )
                    vars.Area += value;
                else
                    allFound = false;

                if ( roof.GetVariable( "P", out value, null, false, null, false ) )
                    vars.Perim += value;
                else
                    allFound = false;

                if ( roof.GetVariable( "FLASH", out value, null, true, null, false ) )
                    vars.Flash += value;
                else
                    allFound = false;

                if ( roof.GetVariable( "STEPFLASH", out value, null, true, null, false ) )
                    vars.Flash += value;
                else
                    allFound = false;

                if ( roof.GetVariable( "R", out value, null, false, null, false ) )
                    vars.Ridge += value;
                else
                    allFound = false;

                if ( roof.GetVariable( HIP, out value, null, false, null, false ) )
                    vars.Hip += value;
                else
                    allFound = false;

                if ( roof.GetVariable( "VAL", out value, null, false, null, false ) )
                    vars.Valley += value;
                else
                    allFound = false;

                if ( roof.GetVariable( "TRID", out value, null, false, null, false ) )
                    vars.TransRidge += value;
                else
                    allFound = false;

                if ( roof.GetVariable( "TVAL", out value, null, false, null, false ) )
                    vars.TransValley += value;
                else
                    allFound = false;

                if ( forImport )
                {
                    if ( roof.GetVariable( "R", out value, null, true, null, false ) )
                        vars.RidgeEV += value;
                    else
                        allFound = false;

                    if ( roof.GetVariable( HIP, out value, null, true, null, false ) )
                        vars.HipEV += value;
                    else
                        allFound = false;

                    if ( roof.GetVariable( "VAL", out value, null, true, null, false ) )
                        vars.ValleyEV += value;
                    else
                        allFound = false;
                }
                return allFound;
            }

            /// <summary>
            /// Stores the wireframe totals; the EV fields receive the same values as ridge, hip and
            /// valley, so the wireframe side has one figure for both kinds.
            /// </summary>
            public void LoadWireFrameTotals( double faceTotal, double ridgeTotal, double hipTotal, double valleyTotal, double perimTotal, double flashTotal, double transRidgeTotal, double transValleyTotal )
            {
                TotalVars wf = WireFrameVars;
                wf.Area        = faceTotal;
                wf.Ridge       = ridgeTotal;
                wf.RidgeEV     = ridgeTotal;
                wf.Hip         = hipTotal;
                wf.HipEV       = hipTotal;
                wf.Valley      = valleyTotal;
                wf.ValleyEV    = valleyTotal;
                wf.Perim       = perimTotal;
                wf.Flash       = flashTotal;
                wf.TransRidge  = transRidgeTotal;
                wf.TransValley = transValleyTotal;
            }

            /// <summary>
            /// Compares sketch with wireframe totals for area, perimeter, ridge plus TransRidge,
            /// hip, and valley plus TransValley, collects each failing name in badVars and sets
            /// flags; badVars stays null when nothing fails, and flash and the EV totals are not
            /// compared. Each length failure sets BadVarLF plus the EV-check flags of the other
            /// line types: ridge sets hip and valley, hip sets ridge and valley, valley sets hip
            /// and ridge, and perimeter sets all three.
            /// </summary>
            public bool HasErrors( out List<string> badVars )
            {
                badVars = null;
                bool      hasErrors = false;
                TotalVars wf        = WireFrameVars;
                TotalVars sk        = SketchVars;

                if ( IsBadVar( sk.Area, wf.Area, ERROR_THRESHOLD_AREA_SF, ERROR_THRESHOLD_PRCNT_SF, "SF", ref badVars ) )
                {
                    BadVarSF  = true;
                    hasErrors = true;
                }
                if ( IsBadVar( sk.Perim, wf.Perim, ERROR_THRESHOLD_LENGTH_LF, ERROR_THRESHOLD_PRCNT_LF, "P", ref badVars ) )
                {
                    BadVarHipEVCheck   = true;
                    BadVarRidgeEVCheck = true;
                    BadVarValEVCheck   = true;
                    BadVarLF           = true;
                    hasErrors          = true;
                }
                if ( IsBadVar( sk.Ridge + sk.TransRidge, wf.Ridge + wf.TransRidge, ERROR_THRESHOLD_LENGTH_LF, ERROR_THRESHOLD_PRCNT_LF, "R", ref badVars ) )
                {
                    BadVarHipEVCheck = true;
                    BadVarValEVCheck = true;
                    BadVarLF         = true;
                    hasErrors        = true;
                }
                if ( IsBadVar( sk.Hip, wf.Hip, ERROR_THRESHOLD_LENGTH_LF, ERROR_THRESHOLD_PRCNT_LF, HIP, ref badVars ) )
                {
                    BadVarRidgeEVCheck = true;
                    BadVarValEVCheck   = true;
                    BadVarLF           = true;
                    hasErrors          = true;
                }
                if ( IsBadVar( sk.Valley + sk.TransValley, wf.Valley + wf.TransValley, ERROR_THRESHOLD_LENGTH_LF, ERROR_THRESHOLD_PRCNT_LF, "VAL", ref badVars ) )
                {
                    BadVarHipEVCheck   = true;
                    BadVarRidgeEVCheck = true;
                    BadVarLF           = true;
                    hasErrors          = true;
                }
                return hasErrors;
            }

            /// <summary>
            /// Flags a variable only when the absolute difference exceeds 2.0 and also exceeds
            /// either allowedMaxDiff or the relative limit. prcntDiff is a fraction of the
            /// wireframe value, so 105 against 100 gives diff 5 and prcntDiff 0.05, while a
            /// difference of 1.5 is never flagged however small the base. With a zero wireframe
            /// value prcntDiff is 0, leaving only the absolute limit.
            /// </summary>
            private bool IsBadVar( double sketchVar, double wireFrameVar, double allowedMaxDiff, double allowedMaxPrcntDiff, string varName, ref List<string> badVars )
            {
                double diff      = sketchVar - wireFrameVar;
                double prcntDiff = wireFrameVar == 0.0 ? 0.0 : diff / wireFrameVar;
                if ( Math.Abs( diff ) > 2.0 && ( Math.Abs( diff ) > allowedMaxDiff || Math.Abs( prcntDiff ) > allowedMaxPrcntDiff ) )
                {
                    // The list is created on the first failure, which is why it is passed by ref.
                    if ( badVars == null )
                        badVars = new List<string>();
                    badVars.Add( varName );
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Builds a multi-line text of sketch, wireframe and difference for six measures, led
            /// by "~", the level name and, when asked, FaceNames. DiffVars is recomputed as a side
            /// effect. Values use "F2" with the current culture, unlike the invariant formatting of
            /// the CSV output.
            /// </summary>
            public string GetDebugString( bool showRoofNames )
            {
                TotalVars wf   = WireFrameVars;
                TotalVars sk   = SketchVars;
                TotalVars diff = DiffVars;
                diff.SetFromDiff( sk, wf );

                string area   = "Area:  " + sk.Area.ToString( "F2" )   + "\t - " + wf.Area.ToString( "F2" )   + "\t(From Data) = \t" + diff.Area.ToString( "F2" )   + "\n";
                string perim  = "Perim: " + sk.Perim.ToString( "F2" )  + "\t - " + wf.Perim.ToString( "F2" )  + "\t(From Data) = \t" + diff.Perim.ToString( "F2" )  + "\n";
                string flash  = "Flash: " + sk.Flash.ToString( "F2" )  + "\t - " + wf.Flash.ToString( "F2" )  + "\t(From Data) = \t" + diff.Flash.ToString( "F2" )  + "\n";
                string ridge  = "Ridge: " + sk.Ridge.ToString( "F2" )  + "\t - " + wf.Ridge.ToString( "F2" )  + "\t(From Data) = \t" + diff.Ridge.ToString( "F2" )  + "\n";
                string hip    = "Hip:   " + sk.Hip.ToString( "F2" )    + "\t - " + wf.Hip.ToString( "F2" )    + "\t(From Data) = \t" + diff.Hip.ToString( "F2" )    + "\n";
                string valley = "Val:   " + sk.Valley.ToString( "F2" ) + "\t - " + wf.Valley.ToString( "F2" ) + "\t(From Data) = \t" + diff.Valley.ToString( "F2" ) + "\n";

                return "~" + LevelName + "\t" + ( showRoofNames ? FaceNames : "" ) + ":\t" + area + perim + flash + ridge + hip + valley;
            }
        }

        private static partial class Portal
		{
			/// <summary>
			/// Imports one roof element's wireframe into pNewLev. pUsedPtr is seeded with the names
			/// already in the level, and both TransferWireLines and MakeNamesUnique make new names
			/// unique against it. Steps run in dependency order: lines look up the IDs of the
			/// master wire points, faces and obstructions need the line map, and GetConnectedRoofs
			/// is called once the face lists exist. faceIdMap is filled by TransferWireFaces.
			/// </summary>
			public static void TransferWireFrame(
				Level			   pNewLev,
				ISketchXMLElement  roofElem,
				List<RIRoofGroup>  roofs,
				Transform		   positionShift,
				List<string>	   mainStructureIds,
				out DictionaryStringSktFaceID	   faceIdMap,
				bool							   treatAsRifLine )
            {
                Document sktDoc     = pNewLev.Document;
                Namespace pUsedPtr  = new Namespace();
                pUsedPtr.SetValidation( false );
                pUsedPtr.GetNamesIn( pNewLev, 0 );

                // Floor elevation of the level, applied to every imported point.
                double	levelElevation	  = pNewLev.FloorElev;
                TransferWirePoints( pNewLev, roofElem, positionShift, levelElevation, out DictionaryStringRIPoint points, out DictionaryStringRoofWirePoint masterRoofWirePoints);

				TransferWireLines( pNewLev, sktDoc, roofElem, points, masterRoofWirePoints, pUsedPtr, out DictionaryStringRILineSeg lines, out DictionaryStringRoofWireLine masterRoofWireLines, treatAsRifLine );

				TransferWireFaces( pNewLev, roofElem, masterRoofWirePoints, lines, out DictionaryStringListRIFace riFaceLists,
								out DictionaryStringRoofWireFace pWireFaceMap, out Namespace roofWireFrameGroupNames, out faceIdMap );

				foreach ( RIPolygon obst in RoofImport.GetObstructions( roofElem, lines ) )
                {
                    InitObstructionFromPoly( pNewLev.Document, obst, pNewLev, pUsedPtr, 127.0 );
                }

                RoofImport.GetConnectedRoofs( roofs, riFaceLists );

                //OK lets do the real thing
                ObjectsContainer tempContainer  = pNewLev.Manager.CreateTempContainer();
                Document         doc            = pNewLev.Document;
                // One RoofWireFrameGroup per roof group; points, lines and faces are added when
                // their import key appears in the group's Points, Lines or Faces, so an element
                // listed in several groups is added to each, and entries with null values are
                // skipped.
                foreach ( RIRoofGroup roof in roofs )
                {
                    RoofWireFrameGroup newRoof = tempContainer.CreateObject<RoofWireFrameGroup>();
                    newRoof.InitializeFromUserPrefs( doc );

                    newRoof.structureOwnerIds = roof.structureOwnerIds;

                    // A group counts as the main structure when any of its owner IDs is in
                    // mainStructureIds.
                    if ( newRoof.structureOwnerIds.Intersect( mainStructureIds ).Any() )
                        newRoof.MainStructure = true;

                    pNewLev.MakeNamesUnique( pUsedPtr, roofWireFrameGroupNames, newRoof );

                    foreach ( System.Collections.Generic.KeyValuePair<string, RoofWirePoint> i in masterRoofWirePoints )
                    {
                        if ( i.Value != null && roof.Points.Contains( i.Key ) )
                        {
                            newRoof.AddWirePoint( i.Value );
                        }
                    }

                    foreach ( System.Collections.Generic.KeyValuePair<string, RoofWireLine> i in masterRoofWireLines )
                    {
                        if ( i.Value != null && roof.Lines.Contains( i.Key ) )
                        {
                            newRoof.AddWireLine( i.Value );
                        }
                    }

                    foreach ( System.Collections.Generic.KeyValuePair<string, RoofWireFace> i in pWireFaceMap )
                    {
                        if ( i.Value != null && roof.Faces.Contains( i.Key ) )
                        {
                            newRoof.AddWireFace( i.Value );
                        }
                    }

                    // After its contents are added the group is positioned, moved under the level
                    // and inserted; ResetCodes runs last, after insertion.
                    newRoof.UpdateLabelPosition();
                    newRoof.MoveUnder( pNewLev );

                    pNewLev.InsertGroupingElement( newRoof );
                    newRoof.ResetCodes( null );
                }
            }

            /// <summary>
            /// Creates, for each imported point, an RIPoint at its shifted and elevated position
            /// and a matching RoofWirePoint, both keyed by the point's import name. The RIPoint map
            /// feeds GetLines, and the RoofWirePoint map supplies IDs to the lines and points to
            /// the groups.
            /// </summary>
            private static void TransferWirePoints( 
                Level level,  
                ISketchXMLElement   roofElem,
                Transform           positionShift,
                double              elev,
                out DictionaryStringRIPoint         points,
                out DictionaryStringRoofWirePoint   masterRoofWirePoints )
            {
                points = new DictionaryStringRIPoint();
                masterRoofWirePoints = new DictionaryStringRoofWirePoint();

                DictionaryStringRIPoint shiftedPoints;
                // Without a transform the points from GetPoints are used as read; with one, each
                // point is mapped through positionShift.Matrix into a new dictionary that keeps
                // its name and cornice ends.
                if (positionShift != null)
                {
                    shiftedPoints   = new DictionaryStringRIPoint();
                    foreach(System.Collections.Generic.KeyValuePair<string, RIPoint> p in RoofImport.GetPoints( roofElem ) )
                    {
                        RIPoint     rip = p.Value;
                        PointD      point   = positionShift.Matrix.Transform( rip.Point );
                        shiftedPoints.Add( p.Key, new RIPoint( rip.Name, point, rip.CorniceEnds ));
                    }
                }
                else
                    shiftedPoints = RoofImport.GetPoints(roofElem);

                ObjectsContainer riContainer = level.Manager.CreateTempContainer();
                Document doc = level.Document;
                foreach ( System.Collections.Generic.KeyValuePair<string, RIPoint> p in shiftedPoints )
                {
                    RIPoint point = p.Value;
                    // The floor elevation is applied through AddZ after any shift, and the same
                    // corrected point is used for both the stored RIPoint and the wire point.
                    PointD correctedPoint = point.Point.AddZ( elev );
                    points.Add( p.Key, new RIPoint( point.Name, correctedPoint, point.CorniceEnds ) );
                    RoofWirePoint    masterRoofWirePoint = riContainer.CreateObject<RoofWirePoint>();
                    masterRoofWirePoint.InitializeFromUserPrefs( doc );
                    masterRoofWirePoint.SetCorniceEnds( point.CorniceEnds );
                    masterRoofWirePoint.SetPointXY ( correctedPoint );
                    masterRoofWirePoints.Add( p.Key, masterRoofWirePoint );
                }
            }

            /// <summary>
            /// Builds the line segments from the element and, for each, a RoofWireLine linked to
            /// its two end points by the IDs of the master wire points; a segment naming a point
            /// that is not in masterRoofWirePoints makes the dictionary indexer throw
            /// KeyNotFoundException.
            /// </summary>
            private static void TransferWireLines( 
                Level level,
                Document sktDoc,
                ISketchXMLElement   roofElem,
                DictionaryStringRIPoint points,
                DictionaryStringRoofWirePoint masterRoofWirePoints,
                Namespace                           names,
                out DictionaryStringRILineSeg       lines,
                out DictionaryStringRoofWireLine    masterRoofWireLines,
				bool                                treatAsRifLine )
			{
				lines = RoofImport.GetLines( sktDoc, roofElem, points);
                masterRoofWireLines = new DictionaryStringRoofWireLine();
                ObjectsContainer riContainer = level.Manager.CreateTempContainer();

				foreach ( System.Collections.Generic.KeyValuePair<string, RILineSeg> lseg in lines )
				{
                    RoofWireLine wireLine = riContainer.CreateObject<RoofWireLine>();
                    wireLine.InitializeFromUserPrefs( sktDoc );

					wireLine.Pt0Id  = masterRoofWirePoints[ lseg.Value.P0Name ].ID;
                    wireLine.Pt1Id  = masterRoofWirePoints[ lseg.Value.P1Name ].ID;
					lseg.Value.AssignTypeV1(wireLine, treatAsRifLine);

                    // The visible Name is made unique against names, while ImportName and the
                    // dictionary key keep the original key, which is what the groups' Lines lists
                    // are matched against in TransferWireFrame.
                    string name = lseg.Key;
                    names.Uniquify( ref name );
                    wireLine.ImportName = lseg.Key;
                    wireLine.Name = name;
                    wireLine.SetLineID();

					// Only the first value enumerated from Offset becomes the overhang; when
					// Offset has no values, Overhang is not assigned here.
					foreach ( double d in lseg.Value.Offset.Values )
					{
						wireLine.Overhang = d;
						break;
					}

                    masterRoofWireLines.Add(lseg.Key, wireLine);
				}
			}
        }
    }
}
