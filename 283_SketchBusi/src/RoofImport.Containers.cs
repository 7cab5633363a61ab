/*
 * Holds the data shapes and helpers for roof import. The private containers keep parsed points,
 * lines, polygons, faces and roofs, and they link to each other both ways: a line lists its
 * polygons and points, and a polygon lists its lines and holes. The public Combine classes track
 * each imported id together with a running maximum per kind, so ids can be renumbered while the
 * original id stays known. TransferWireFaces turns parsed faces into wire faces with holes and
 * unique face ids. FaceDesignator steps and compares designators through Base26 values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.Utils;
using Sketch.Sys;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;

namespace Sketch.Busi
{
    public static partial class RoofImport
    {
        #region Embedded private classes to represent the imported data from the config files

        /// <summary>
        /// Imported point keyed by its string id. LineIDs starts as an empty list, so callers can
        /// append without a null check.
        /// </summary>
        private class PointContainer : IDumpableObject
        {
            public string id;
            public PointD point;

            /// <summary>
            /// Forwards to the wrapped PointD, which lets the container be dumped wherever an
            /// IDumpableObject is expected.
            /// </summary>
            public string DumpPoints()
            {
                return point.DumpPoints();
            }

            public List<string> LineIDs = new List<string>();
        }

        /// <summary>
        /// Imported line plus its overhang and type strings. polys and points link the line to the
        /// polygons that use it and the points at its ends. Both lists start empty.
        /// </summary>
        private class LineContainer : IDumpableObject
        {
            public string id;
            public double overhang;
            public string type;
            public string subtype;
            public LineSeg Line;

            /// <summary>
            /// Needs Line to be assigned first; with a null Line this call throws
            /// NullReferenceException.
            /// </summary>
            public string DumpPoints()
            {
                return Line.DumpPoints();
            }

            public List<PolygonContainer> polys = new List<PolygonContainer>();
            public List<PointContainer> points = new List<PointContainer>();
        }

        /// <summary>
        /// A polygon outline with its boundary lines and nested hole polygons. area is kept as a
        /// separate field next to the Polygon geometry.
        /// </summary>
        private class PolygonContainer
        {
            public string id;
            public Polygon Polygon;
            public double area;
            public List<LineContainer> lines = new List<LineContainer>();
            public List<PolygonContainer> holes = new List<PolygonContainer>();
        }

        /// <summary>
        /// Pairs a named Roof2.Face with the polygon containers that make it up.
        /// </summary>
        private class FaceContainer
        {
            public string faceName;
            public Roof2.Face Face;
            public List<PolygonContainer> polygons = new List<PolygonContainer>();
        }
        #endregion

        #region RIRoofGroup

        /// <summary>
        /// Collects ids of faces, lines, points and owning structures that belong together. The
        /// constructor creates all four lists, so Add works right away.
        /// </summary>
        private class RIRoofGroup
        {
            public RIRoofGroup()
            {
                Faces = new List<string>();
                Lines = new List<string>();
                Points = new List<string>();
                structureOwnerIds = new List<string>();
            }
            public List<string> Faces { get; set; }
            public List<string> Lines { get; set; }
            public List<string> Points { get; set; }
            public List<string> structureOwnerIds;
            public long ID { get; set; }

            /// <summary>
            /// Passes each list through a HashSet to drop repeated ids, for example Faces
            /// {"F1","F2","F1"} becomes two entries. HashSet enumeration order is not guaranteed,
            /// so the old order of ids should not be relied on after this call.
            /// </summary>
            public void RemoveDuplicate()
            {
                Faces = new HashSet<string>(Faces).ToList();
                Lines = new HashSet<string>(Lines).ToList();
                Points = new HashSet<string>(Points).ToList();
                structureOwnerIds = new HashSet<string>(structureOwnerIds).ToList();
            }
        }

        #endregion

        #region RIFaceGroup

        /// <summary>
        /// One face id with its line and point ids and a single owning structure id.
        /// </summary>
        private class RIFaceGroup
        {
            public string faceId { get; set; }
            public List<string> Lines { get; set; }
            public List<string> Points { get; set; }
            public string structureOwnerId;

            /// <summary>
            /// Stores the given list references as they are, so the caller and this object share
            /// the same list instances and see each other's changes.
            /// </summary>
            public RIFaceGroup(string name, List<string> lines, List<string> points, string structOwnerId)
            {
                faceId = name;
                Lines = lines;
                Points = points;
                structureOwnerId = structOwnerId;
            }

        }
        /// <summary>
        /// Imported roof. Its type defaults to Flat until it is set.
        /// </summary>
        private class RoofContainer
        {
            public string id;
            public RoofType type = RoofType.Flat;

            /// <summary>
            /// Maps the roof type to its import string constant. Hip and PartialHip both give HIP.
            /// Flat, and any type not listed, falls through to null.
            /// </summary>
            public string GetTypeStr()
            {
                switch (type)
                {
                    case RoofType.Gable: return RoofImport.GABLE;
                    case RoofType.Hip: return RoofImport.HIP;
                    case RoofType.PartialHip: return RoofImport.HIP;
                    case RoofType.DutchHip: return RoofImport.DUTCH;
                    case RoofType.Turret: return RoofImport.TURRET;
                    case RoofType.Gambrel: return RoofImport.GAMBREL;
                    case RoofType.Barrel: return RoofImport.BARREL;
                }
                return null;
            }
            public List<FaceContainer> faces = new List<FaceContainer>();
            public List<FaceContainer> primFaces = new List<FaceContainer>();
            public List<FaceContainer> primEnds = new List<FaceContainer>();
        }
        #endregion

        #region CombineRif
        /// <summary>
        /// Bookkeeping for combining RIF data. Each dictionary holds objects keyed by id string.
        /// The Max counters start at int.MinValue, the smallest int, so the first max comparison
        /// against any real id takes that id's value. MaxDesignator starts at "A".
        /// </summary>
        public class CombineRif
        {
            public CombineRif()
            {
                Faces = new Dictionary<string, CombineFace>();
                Polygons = new Dictionary<string, CombinePolygon>();
                Lines = new Dictionary<string, CombineLine>();
                Points = new Dictionary<string, CombinePoint>();

                MaxFace = int.MinValue;
                MaxPoly = int.MinValue;
                MaxLine = int.MinValue;
                MaxPoint = int.MinValue;
                MaxStruct = int.MinValue;
                MaxDesignator = "A";
            }

            public Dictionary<string, CombineFace> Faces { get; set; }
            public Dictionary<string, CombinePolygon> Polygons { get; set; }
            public Dictionary<string, CombineLine> Lines { get; set; }
            public Dictionary<string, CombinePoint> Points { get; set; }

            public int MaxFace { get; set; }
            public int MaxPoly { get; set; }
            public int MaxLine { get; set; }
            public int MaxPoint { get; set; }
            public int MaxStruct { get; set; }
            public string MaxDesignator { get; set; }

        }
        #endregion

        #region CombinePif
        /// <summary>
        /// Adds wall, element, structure, roof and prim tracking on top of CombineRif. The base
        /// constructor runs first, so the inherited dictionaries and counters are also set up here.
        /// </summary>
        public class CombinePif : CombineRif
        {
            public CombinePif() : base()
            {
                Walls = new Dictionary<string, CombineWall>();
                Elements = new Dictionary<string, CombineElement>();
                Structs = new Dictionary<string, CombineStruct>();
                Roofs = new Dictionary<string, CombineRoof>();
                Prims = new Dictionary<string, CombinePrim>();

                MaxElement = int.MinValue;
                MaxWall = int.MinValue;
                MaxRoof = int.MinValue;
                MaxPrim = int.MinValue;
            }

            /// <summary>
            /// Starts false. Like the per-object Updated flags, it records whether the location
            /// reference point has been rewritten.
            /// </summary>
            public bool LocationRefPtUpdated { get; set; }
            public string LocationRefPoint { get; set; }

            public int MaxElement { get; set; }
            public int MaxWall { get; set; }
            public int MaxRoof { get; set; }
            public int MaxPrim { get; set; }

            public Dictionary<string, CombineWall> Walls { get; set; }
            public Dictionary<string, CombineElement> Elements { get; set; }
            public Dictionary<string, CombineStruct> Structs { get; set; }
            public Dictionary<string, CombineRoof> Roofs { get; set; }
            public Dictionary<string, CombinePrim> Prims { get; set; }

        }
        #endregion

        #region PIFCommbine objects -- represent basic littel pieces of PIF/RIF structure
        /// <summary>
        /// Base for combine records. ID can be reassigned during renumbering, while OrigID is fixed
        /// at construction to the incoming id. Both hold the same value until ID changes.
        /// </summary>
        public class CombineObj
        {
            public string ID { get; set; }
            public string OrigID { get; private set; }
            public CombineObj(string id) { OrigID = ID = id; }
        }

        /// <summary>
        /// Structure record with the id of its reference point. PointRefUpdated starts false.
        /// </summary>
        public class CombineStruct : CombineObj
        {
            public string PointRef { get; set; }
            public bool PointRefUpdated { get; set; }
            public CombineStruct(string id, string ptRef) : base(id)
            {
                PointRef = ptRef;
            }
        }

        public class CombineRoof : CombineObj
        {
            public CombineRoof(string id) : base(id) { }
        }

        /// <summary>
        /// Element record with object, point and line references. Each reference has its own
        /// Updated flag, and all of them start false.
        /// </summary>
        public class CombineElement : CombineObj
        {
            public string ObjectRef { get; set; }
            public string PointRef { get; set; }
            public string LineRef { get; set; }
            public bool PointRefUpdated { get; set; }
            public bool LineRefUpdated { get; set; }
            public bool ObjectRefUpdated { get; set; }
            public CombineElement(string id, string objRef, string ptRef, string lineRef) : base(id)
            {
                ObjectRef = objRef;
                PointRef = ptRef;
                LineRef = lineRef;
            }
        }

        public class CombineWall : CombineObj
        {
            public CombineWall(string id) : base(id) { }
        }

        /// <summary>
        /// Prim record whose Faces come from a comma-separated id list. Changed gets one false per
        /// entry, so Changed[i] stays parallel to Faces[i]. For example, "F1,F2" gives Faces
        /// ["F1","F2"] and Changed [false,false]. A null list leaves Faces null and Changed empty.
        /// </summary>
        public class CombinePrim : CombineObj
        {
            public string[] Faces { get; set; }
            public List<bool> Changed { get; set; }

            public CombinePrim(string id, string faces) : base(id)
            {
                Changed = new List<bool>();
                if (faces != null)
                {
                    Faces = faces.Split(',');
                    foreach (string s in Faces)
                    {
                        Changed.Add(false);
                    }
                }
            }
            /// <summary>
            /// Rebuilds the comma-separated list from Faces, the reverse of the constructor's
            /// split. ["F1","F2"] gives "F1,F2". A null or empty Faces returns an empty string.
            /// </summary>
            public string GetPath()
            {
                string path = "";
                if (Faces != null && Faces.Length > 0)
                {
                    for (int i = 0; i < Faces.Length; ++i)
                    {
                        path += Faces[i];

                        if (i != Faces.Length - 1)
                            path += ",";
                    }
                }
                return path;
            }
        }

        public class CombinePoint : CombineObj
        {
            public CombinePoint(string id) : base(id) { }
        }

        /// <summary>
        /// Line record whose point ids are split from a comma-separated path. Changed gets one
        /// false per point, in the same order as Points. A null path leaves Points null and Changed
        /// empty.
        /// </summary>
        public class CombineLine : CombineObj
        {
            public string[] Points { get; set; }
            public List<bool> Changed { get; set; }
            public CombineLine(string id, string path) : base(id)
            {
                Changed = new List<bool>();
                if (path != null)
                {
                    Points = path.Split(',');
                    foreach (string s in Points)
                    {
                        Changed.Add(false);
                    }
                }
            }
            /// <summary>
            /// Joins Points back with commas and no trailing comma, so a path that was split and
            /// then rejoined comes out unchanged.
            /// </summary>
            public string GetPath()
            {
                string path = "";
                if (Points != null && Points.Length > 0)
                {
                    for (int i = 0; i < Points.Length; ++i)
                    {
                        path += Points[i];
                        if (i != Points.Length - 1)
                            path += ",";
                    }
                }
                return path;
            }
        }

        /// <summary>
        /// Polygon record whose line ids are split from a comma-separated path. Changed is kept
        /// parallel to Lines, one false per entry.
        /// </summary>
        public class CombinePolygon : CombineObj
        {
            public string[] Lines { get; set; }
            public List<bool> Changed { get; set; }
            public CombinePolygon(string id, string path) : base(id)
            {
                Changed = new List<bool>();
                if (path != null)
                {
                    Lines = path.Split(',');
                    foreach (string s in Lines)
                    {
                        Changed.Add(false);
                    }
                }
            }
            /// <summary>
            /// Joins Lines back with commas, the same way as CombineLine.GetPath. A null or empty
            /// Lines gives an empty string.
            /// </summary>
            public string GetPath()
            {
                string path = "";
                if (Lines != null && Lines.Length > 0)
                {
                    for (int i = 0; i < Lines.Length; ++i)
                    {
                        path += Lines[i];

                        if (i != Lines.Length - 1)
                            path += ",";
                    }
                }
                return path;
            }
        }


        /// <summary>
        /// Face record carrying its designator and the id of the structure it belongs to.
        /// </summary>
        public class CombineFace : CombineObj
        {
            public string Designator { get; set; }
            public string StructID { get; set; }
            public CombineFace(string id, string designator, string structId) : base(id)
            {
                Designator = designator;
                StructID = structId;
            }
        }
        #endregion

        private static partial class Portal
        {
            /// <summary>
            /// GetFaces builds the parsed faces and fills facesbyname. For each face whose point
            /// list resolves against masterRoofWirePoints, a RoofWireFace is created in a temporary
            /// container. It gets the face's plane, orientation, area and material, and then its
            /// holes. A face whose point list is null is skipped and appears in neither output map.
            /// masterRoofWireFaces uses Add, so two faces with the same Name throw
            /// ArgumentException. faceIdMap uses the indexer, so a repeated FaceId keeps the last
            /// value.
            /// </summary>
            private static void TransferWireFaces(Level pNewLev,
                ISketchXMLElement roofElem,
                Dictionary<string, RoofWirePoint> masterRoofWirePoints,
                Dictionary<string, RILineSeg> lines,
                out Dictionary<string, List<RIFace>> facesbyname,
                out Dictionary<string, RoofWireFace> masterRoofWireFaces,
                out Namespace codes, out Dictionary<string, SktFaceID> faceIdMap)
            {
                Document pDoc = pNewLev.Document;

                // create polygon (face with hole) representations of the faces in the RIF
                facesbyname = new Dictionary<string, List<RIFace>>();
                bool reportEstablishedRoof;
                var faces = GetFaces(pDoc, roofElem, lines, out reportEstablishedRoof, facesbyname);
                masterRoofWireFaces = new Dictionary<string, RoofWireFace>();
                codes = new Namespace();
                pNewLev.GetDimensionedNamesAndCodes(null, codes); // get dimensions
                GetPoints(roofElem);

                // get the id's of the faces that exist in the wire model being imported into, we want to make sure we don't collide with those or any of the new ones
                var exsitingFaceIds = GetExistingFaceIds(pNewLev);
                // The candidate id starts at 1 and is passed by ref, so GetUniqueFaceID can move
                // it forward from one face to the next instead of restarting.
                var faceId = (SktFaceID)1;
                faceIdMap = new Dictionary<string, SktFaceID>();
                var container = pNewLev.Manager.CreateTempContainer();
                foreach (RIFace f in faces)
                {
                    var IDPoints = GetIDPointListOfFace(f, masterRoofWirePoints);
                    if (IDPoints != null)
                    {
                        RoofWireFace rwf = container.CreateObject<RoofWireFace>();
                        rwf.InitializeFromUserPrefs(pDoc);
                        rwf.SetPoints(IDPoints);
                        rwf.FacePlaneEq = f.PlaneEq;
                        rwf.Orientation = f.PlaneEq.GetVectorXY(); // Initial orientation ... can be manually changed
                        // Copied only when a value exists, so faces without a precalculated area
                        // keep whatever the new wire face had by default.
                        if (f.PrecalcArea.HasValue)
                        {
                            rwf.PrecalcArea = (double?)f.PrecalcArea;
                        }
                        rwf.PIMaterial = f.PIMaterial;
                        rwf.PIItemCode = f.PIItemCode;
                        // Each hole becomes a child RoofWireHole with its own points and reported
                        // area. A hole whose point list can't be resolved is skipped, and its face
                        // is still created.
                        foreach (RIPolygon p in f.Poly.holes)
                        {
                            var pIDPoints = GetIDPointListOfPolygon(p, masterRoofWirePoints);
                            if (pIDPoints != null)
                            {
                                RoofWireHole rwh = rwf.AddChildObject<RoofWireHole>();
                                rwh.InitializeFromUserPrefs(pDoc);
                                rwh.SetPoints(pIDPoints);
                                rwh.PrecalcArea = p.ReportedArea;
                            }
                        }
                        rwf.Name = f.Name;
                        rwf.FaceID = GetUniqueFaceID(exsitingFaceIds, ref faceId);

                        masterRoofWireFaces.Add(f.Name, rwf);
                        // Maps the imported face id to the assigned wire FaceID, so later steps
                        // can translate references from the import into ids in the model.
                        faceIdMap[f.FaceId] = rwf.FaceID;
                    }
                }
            }

            /// <summary>
            /// Walks the TAG_ATTRIBUTE siblings under the first TAG_ATTRIBUTES child. It collects
            /// the object reference of each attribute named MAIN_BUILDING_CENTROID and skips blank
            /// references. Repeated references are kept, and the order follows the order of the
            /// elements.
            /// </summary>
            public static List<string> GetMainStructureIds(ISketchXMLElement import)
            {
                List<string> ids = new List<string>();

                var elem = import.GetFirstChildByName(TAG_ATTRIBUTES)
                    .GetFirstChildByName(TAG_ATTRIBUTE);
                while (elem != null)
                {
                    if (elem.GetAttributeValue(ATTR_NAME) == MAIN_BUILDING_CENTROID)
                    {
                        var objRef = elem.GetAttributeValue(ATTR_OBJECT_REF);
                        if (!string.IsNullOrWhiteSpace(objRef))
                            ids.Add(objRef);
                    }
                    elem = elem.GetNextSibByTag(TAG_ATTRIBUTE);
                }
                return ids;
            }
        }

        /// <summary>
        /// Summary counts and values for a property. Each value has a matching ISketchXMLElement
        /// property with the same name plus "Ele".
        /// </summary>
        public class PropertySummary
        {
            public double Floors { get; set; }
            public int GroundAC { get; set; }
            public int Chimneys { get; set; }
            public int Cars { get; set; }
            public int LivingSpace { get; set; }
            public int NonLivingSpace { get; set; }
            public int DetachedSpace { get; set; }
            public int Porches { get; set; }
            public int RainGutter { get; set; }
            public int SatelliteDishes { get; set; }
            public int RoofVents { get; set; }
            public string RoofMaterial { get; set; }
            public string WallMaterial { get; set; }
            public bool Basement { get; set; }
            public int Parapets { get; set; }
            public int Pergolas { get; set; }
            public int Skylights { get; set; }
            public int SportsCourts { get; set; }
            public int Pools { get; set; }
            public int Terraces { get; set; }
            public int Trampolines { get; set; }
            public int Area { get; set; }
            public int RoofAC { get; set; }
            public string PoolEnclosed { get; set; }

            public ISketchXMLElement FloorsEle { get; set; }
            public ISketchXMLElement GroundACEle { get; set; }
            public ISketchXMLElement ChimneysEle { get; set; }
            public ISketchXMLElement CarsEle { get; set; }
            public ISketchXMLElement LivingSpaceEle { get; set; }
            public ISketchXMLElement NonLivingSpaceEle { get; set; }
            public ISketchXMLElement DetachedSpaceEle { get; set; }
            public ISketchXMLElement PorchesEle { get; set; }
            public ISketchXMLElement RainGutterEle { get; set; }
            public ISketchXMLElement SatelliteDishesEle { get; set; }
            public ISketchXMLElement RoofVentsEle { get; set; }
            public ISketchXMLElement RoofMaterialEle { get; set; }
            public ISketchXMLElement WallMaterialEle { get; set; }
            public ISketchXMLElement BasementEle { get; set; }
            public ISketchXMLElement ParapetsEle { get; set; }
            public ISketchXMLElement PergolasEle { get; set; }
            public ISketchXMLElement SkylightsEle { get; set; }
            public ISketchXMLElement SportsCourtsEle { get; set; }
            public ISketchXMLElement PoolsEle { get; set; }
            public ISketchXMLElement TerracesEle { get; set; }
            public ISketchXMLElement TrampolinesEle { get; set; }
            public ISketchXMLElement PoolEnclosedEle { get; set; }
            public ISketchXMLElement AreaEle { get; set; }
            public ISketchXMLElement RoofACEle { get; set; }
        }

        public class FaceDesignator
        {
            /// <summary>
            /// Converts the designator to its Base26 number, adds one and converts back. The result
            /// is the designator whose Base26 value is one higher than the input.
            /// </summary>
            public static string GetNextDesignator(string desig)
            {
                return Base26.ConvertFrom(Base26.ConvertTo(desig) + 1);
            }

            /// <summary>
            /// Compares by Base26 numeric value instead of by string, so the ordering follows the
            /// same numbering that GetNextDesignator steps through.
            /// </summary>
            public static int CompareDesignator(string desig1, string desig2)
            {
                int val1 = Base26.ConvertTo(desig1);
                int val2 = Base26.ConvertTo(desig2);

                return val1.CompareTo(val2);
            }
        }
    }
}
