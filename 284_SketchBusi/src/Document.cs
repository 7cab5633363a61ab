/*
 * Models a sketch document as the root Group that owns structures, levels and views. It reads and
 * writes its own header fields in the sketch stream and registers itself, its levels and their
 * groups in the host's grouping tree. Most queries walk GetAllLevels, which yields the levels of
 * every Proposed structure, and then filter each level's children by type. Read runs before
 * ConvertChildren, which adds missing default print views and then stamps the current version.
 * Tips, validation error displays and per-type item scripts live on the document, and the nested
 * ValbenixItemsData class stores those scripts and writes them as indexed tags.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using Core.Sys;
using Newtonsoft.Json;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Data.Res;
using Sketch.Geometry;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.Utils;

namespace Sketch.Busi
{
    /// <summary>
    /// Root of the object tree, written under the SKETCHDOCUMENT schema name. Construct sets the
    /// defaults both for new objects and for formatter deserialization, because deserialization
    /// skips the normal constructor.
    /// </summary>
    [Serializable]
    [SktSchemaElement(SchemaNameOverride = "SKETCHDOCUMENT")]
    public class Document : Group
    {
        /// <summary>
        /// Engine version that GetBestScriptData searches for when a caller passes a negative
        /// engine version.
        /// </summary>
        public const int CURRENT_VALBENIX_ITEMS_ENGINE_VERSION = 10;

        /// <summary>
        /// Consulted by InsertDocIntoGrouping unless forceAdd is set. With no subscriber, the
        /// document is only added when forced.
        /// </summary>
        public event ShouldAddToGroupingDelegate ShouldAddToGroupingEvent;

        // Set when a tip is added or removed.
        public bool HasNewTipFlag { get; set; }

        /// <summary>
        /// Setting this to true snapshots the roof wall openings at that moment, calling
        /// GetAllRoofWallOpenings with useCache false so it walks the walls rather than reading the
        /// old snapshot. Setting it to false drops the snapshot. Openings added or removed later
        /// are not seen by cached reads until the property is set again.
        /// </summary>
        public bool IsRoofWallOpeningsCached
        {
            get { return _isIsRoofWallOpeningsCached; }
            set
            {
                _isIsRoofWallOpeningsCached = value;
                _cachedAllRoofWallOpenings = value ? GetAllRoofWallOpenings(false) : null;
            }
        }

        public bool IsCustomReportGroupsDisabled
        {
            get { return _isCustomReportGroupsDisabled; }
            set { _isCustomReportGroupsDisabled = value;}
        }

        public bool AllowImageInspectionElevationsMode
        {
            get { return _allowImageInspectionElevationsMode; }
            set { _allowImageInspectionElevationsMode = value; }
        }

        /// <summary>
        /// Kept as a plain string in memory. Read and Write wrap it as a JSON string literal in
        /// Base64 in the stream.
        /// </summary>
        public string InteriorSensingJsonFloorPlan
        {
            get { return _interiorSensingJsonFloorPlan; }
            set { _interiorSensingJsonFloorPlan = value;}
        }

        /// <summary>
        /// A map of original filenames to the identifier the uploader gave the uploaded file
        /// </summary>
        /// <value>The interior sensing image name to identifier.</value>
        public Dictionary<string, int> InteriorSensingImageNameToId
        {
            get { return _interiorSensingImageNameToId; }
            set { _interiorSensingImageNameToId=value;}
        }

        /// <summary>
        /// Chains to Group so the registered ID set contains every base type ID plus Document,
        /// which lets IsA(TypeID.Document) succeed on this object.
        /// </summary>
        protected static void AddToTypeIDs(TypeIDs typeIDs)
        {
            Group.AddToTypeIDs(typeIDs);
            typeIDs.Add(TypeID.Document);
        }

        /// <summary>
        /// Built once at type initialization and shared by every Document passed to the base
        /// constructor.
        /// </summary>
        private static readonly TypeIDs _typeIDs = InitTypeIDs();
        private static TypeIDs InitTypeIDs()
        {
            TypeIDs typeIDs = new TypeIDs();
            AddToTypeIDs(typeIDs);
            return typeIDs;
        }

        /// <summary>
        /// The false passed to the base constructor is the same for every document, and Construct
        /// then sets the defaults that OnDeserializingDocument also relies on.
        /// </summary>
        public Document(ObjectsContainer container, SktID objID) : base(container, TypeID.Document, objID, false, _typeIDs)
        {
            Construct();
        }

        /// <summary>
        /// Adds a new Structure child, adds one Level under it, and returns the ID of that level.
        /// Nothing here sets the structure type, so whether GetAllLevels sees the level depends on
        /// the Structure default.
        /// </summary>
        public SktID GenerateDefView()
        {
            Structure structure = AddChildObject<Structure>();
            Level level = structure.AddChildObject<Level>();
            return level.ID;
        }

        /// <summary>
        /// Formatter deserialization does not run constructors or field initializers, so this
        /// resets the defaults and recreates the [NonSerialized] item script store, which would
        /// otherwise be null when Read or Write touches it.
        /// </summary>
        [OnDeserializing]
        internal void OnDeserializingDocument(StreamingContext context)
        {
            Construct();
            _valbenixItemsData = new ValbenixItemsData();
        }

        /// <summary>
        /// Sets the defaults shared by construction and deserialization. The three version fields
        /// start at 127, which is major 1, minor 27 in the major times 100 plus minor encoding used
        /// by Read. All 32 feature flag bits start on, and GroupParentID 1 is the same parent that
        /// InsertIntoGroupingForImport resets to.
        /// </summary>
        private void Construct()
        {
            _version = 127;
            _convertedVersion = 127;
            _buildNumber = 2300;
            _pValInfo = null;
            _modified = false;
            _securityFlags = 0; 
            _ftrFlags1 = 0xFFFFFFFF;
            _compassRotation = 0.0f;
            _geoLocation = Sketch.Sys.PointD.Origin;
            _utmZone = 0;
            _createdVersion = 127;
            Code = "";
            _isCustomReportGroupsDisabled = false;
            _allowImageInspectionElevationsMode = false;
            GroupParentID = 1;

            _nextValidationErrorDisplayInfoID = 0;
            _validationErrorDisplayInfos = new List<ValidationErrorDisplayInfo>();
            _currValidationErrorType = ValidationErrorType.None;

            // Each tip tuple holds the resource ID or literal text, a flag that GetTipInfo sets
            // once the tip has been current, and whether Item1 is literal text. The index -1 means
            // no current tip.
            _tipMsgRsrcIds = new List<Tuple<string, bool, bool>>();
            _tipIndex = -1;
        }

        /// <summary>
        /// Affects only later Read calls. When a stream carries no minor version, or carries zero,
        /// Read substitutes defaultVersion.
        /// </summary>
        public void SetUseDefaultMinorVersion(bool use,int defaultVersion) 
        {
            _useDefaultMinorVersion = use;
            _defaultMinorVersion = defaultVersion;
        }

        /// <summary>
        /// Copies only the child returned by GetStructure from the source, keeping IDs. Views and
        /// the header fields handled by CopyFrom are left untouched.
        /// </summary>
        public bool CopyFromExcludeViewsKeepIDs(Document srcObj)
        {
            Structure proposed = GetStructure();
            return proposed.CopyFromKeepIDs(srcObj.GetStructure());
        }

        /// <summary>
        /// Copies the base Group state first and fails if that fails or if the source is not a
        /// Document. _pValInfo is deep-copied only when the source has one; otherwise the current
        /// value is kept. The item script store and the image map are copied into new containers,
        /// so later edits on either document do not reach the other. Preferences, tips and
        /// validation displays are not copied here.
        /// </summary>
        protected override bool CopyFrom(Base srcObj, Fixup<SktID> fixup, SktIDPath pPath)
        {
            if(!base.CopyFrom(srcObj, fixup, pPath))
                return false;

            if (!srcObj.IsA(TypeID.Document))
                return false;
             
            Document dto = (Document)srcObj;
            _ftrFlags1 = dto._ftrFlags1;

            if (dto._pValInfo != null)
            {
                _pValInfo = new ValidateInfo();
                _pValInfo.CopyFrom(dto._pValInfo);
            }

            _compassRotation = dto._compassRotation;
            _geoLocation = dto._geoLocation;
            _utmZone = dto._utmZone;
            _createdVersion = dto._createdVersion;
            _fromPrevLoss = dto._fromPrevLoss;
            _usbrimeRelRoofTransitionVars = dto._usbrimeRelRoofTransitionVars;
            _roofsExcludeUngroupedValleys = dto._roofsExcludeUngroupedValleys;
            _version = dto._version;
            _convertedVersion = dto._convertedVersion;
            _buildNumber = dto._buildNumber;
            _modified = dto._modified;
            _securityFlags = dto._securityFlags;
            _stateFlags = dto._stateFlags;
            _manualFlooringCutsMode = dto._manualFlooringCutsMode;
            _valbenixItemsData = new ValbenixItemsData(dto._valbenixItemsData);
            _isCustomReportGroupsDisabled = dto._isCustomReportGroupsDisabled;
            _allowImageInspectionElevationsMode = dto._allowImageInspectionElevationsMode;
            EstimateAerialSketchCount = dto.EstimateAerialSketchCount;
            InteriorSensingJsonFloorPlan = dto.InteriorSensingJsonFloorPlan;
            InteriorSensingImageNameToId = (dto.InteriorSensingImageNameToId != null) 
                ? new Dictionary<string, int>(dto.InteriorSensingImageNameToId) 
                : null;
            return true;
        }

        public PasteInfo GetPasteInfo()
        {
            return GetFirstChildOfType<PasteInfo>();
        }

        /// <summary>
        /// Reads header fields after the base Group data. The version is major times 100 plus
        /// minor: for example major 1 and minor 27 give 127, and major 1 with a missing minor and
        /// no default gives 100. A stream with a version above 127 returns false after the
        /// preferences are read, leaving the later fields unread.
        /// </summary>
        public override bool Read(InStream stream)
        {
            int skmajor = 1;
            int skminor = 0;

            if (!base.Read(stream))
                return false;

            stream.ReadField(SketchTag.ATTR_SKT_FN_MAJOR_VERSION, ref skmajor);
            stream.ReadField(SketchTag.ATTR_SKT_FN_MINOR_VERSION, ref skminor);
            if (skminor == 0 && _useDefaultMinorVersion)
                skminor = _defaultMinorVersion;
            
            _version = skmajor * 100 + skminor;
            _convertedVersion = _version;

            // A missing or zero created version falls back to the converted version just read, so
            // older files report their own version as their creation version.
            int cver = 0;
            stream.ReadField(SketchTag.ATTR_SKT_FN_CREATED_VERSION,ref cver);
            if (cver == 0)
                _createdVersion = _convertedVersion;
            else
                _createdVersion = cver;

            // Reset first so that a stream without a build number leaves 0 rather than the 2300
            // set by Construct.
            _buildNumber = 0;
            stream.ReadField(SketchTag.ATTR_SKT_FN_BUILD_NUMBER, ref _buildNumber);

            bool sel = false;
            stream.ReadBool(SketchTag.ATTR_SKT_DOC_SELECTED, ref sel);
            IsSelected = sel;

            stream.ReadField(SketchTag.ATTR_SKT_FN_COMPASS_ROTATION, ref _compassRotation);
            stream.ReadField(SketchTag.ATTR_SKT_FN_GEO_LOCATION, ref _geoLocation);
            stream.ReadField(SketchTag.ATTR_SKT_FN_GEO_LOCATION_ZONE, ref _utmZone);

            int tmpFrmLoss = 0;
            stream.ReadField(SketchTag.ATTR_SKT_FROM_PREV_LOSS, ref tmpFrmLoss);
            _fromPrevLoss = (PrevLossState) tmpFrmLoss;

            stream.ReadBool(SketchTag.ATTR_SKT_USE_TRANSITION, ref _usbrimeRelRoofTransitionVars);
            stream.ReadBool(SketchTag.ATTR_SKT_ROOFS_EXCLUDE_UNGROUPED_VALLEYS, ref _roofsExcludeUngroupedValleys);

            // Older files store preferences as a DocumentPrefsOld child. That child is copied into
            // DocPrefs and then deleted, so a later Write emits the serialized preference field
            // instead. Newer files carry the serialized text directly.
            DocumentPrefsOld dp = GetFirstChildOfType<DocumentPrefsOld>();
            if (dp != null)
            {
                dp.CopyToDocumentPrefs(DocPrefs);
                DeleteByID(dp.ID);
            }
            else
            {
                string serialpContentText = string.Empty;
                if (stream.ReadField(SketchTag.ATTR_SKT_FN_DOCUMENT_PREFS, ref serialpContentText))
                    ((Preferences) DocPrefs).Deserialize(serialpContentText);
            }

            if (_version > 127)
                return false;

            bool useManualMode = false;
            stream.ReadBool(SketchTag.ATTR_SKT_DOC_MANUAL_FLOORING_MODE, ref useManualMode);
            ManualFlooringCutsMode = useManualMode;

            stream.ReadBool(SketchTag.ATTR_SKT_DOC_CUSTOM_GROUPS_DISABLED, ref _isCustomReportGroupsDisabled);

            stream.ReadBool(SketchTag.ATTR_SKT_DOC_ALLOW_IMG_INSP_ELEV_MODE, ref _allowImageInspectionElevationsMode);

            // Undoes the Write encoding: Base64 to bytes, bytes to ASCII text, then the JSON
            // string literal to the plain string. An absent field leaves json empty, and the
            // property becomes null.
            string json = string.Empty;
            stream.ReadField(SketchTag.ATTR_SKT_DOC_INTERIOR_SENSING_JSON_FLOOR_PLAN, ref json);

            if (json != string.Empty)
            {
                var encodedJson = Convert.FromBase64String(json);
                var jsonString = Encoding.ASCII.GetString(encodedJson);
                InteriorSensingJsonFloorPlan = (string)JsonConvert.DeserializeObject(jsonString);
            }
            else
                InteriorSensingJsonFloorPlan = null;

            // Whatever ReadDictionary returns for a missing tag is stored as is. Write skips the
            // tag when the map is null.
            InteriorSensingImageNameToId = stream.ReadDictionary<string, int>(SketchTag.ATTR_SKT_DOC_INTERIOR_SENSING_IMAGE_NAME_TO_ID);
            // Item scripts are read last, after the base fields, matching their position at the
            // end of Write.
            _valbenixItemsData.Read(stream);

            return true;
        }

        [SktSketchSchemaElement(ClassName = "Sketch.Busi.Structure", IsContainedChoice = true, Recurrance = SktRecurrance.ZeroToMany)]
        [SktSketchSchemaElement(ClassName = "Sketch.Busi.View", IsContainedChoice = true, Recurrance = SktRecurrance.ZeroToMany)]
        [SktSketchSchemaSimpleType(TAG = "ATTR_SKT_FROM_PREV_LOSS", TypeOfData = SktTypeOfData.type_enumeration, FullEnumName = "Sketch.Interface.PrevLossState")]
        public override void Write(OutStream stream)
        {
            base.Write(stream);
            stream.WriteBool(SketchTag.ATTR_SKT_DOC_SELECTED, IsSelected, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_MAJOR_VERSION, 1, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_MINOR_VERSION, 27, true);
            stream.WriteField(SketchTag.ATTR_SKT_FN_BUILD_NUMBER, _buildNumber, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_COMPASS_ROTATION, _compassRotation, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_GEO_LOCATION, _geoLocation, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_GEO_LOCATION_ZONE, _utmZone, false);
            stream.WriteField(SketchTag.ATTR_SKT_FROM_PREV_LOSS, (int)_fromPrevLoss, false);
            stream.WriteBool(SketchTag.ATTR_SKT_USE_TRANSITION, _usbrimeRelRoofTransitionVars, false);
            stream.WriteBool(SketchTag.ATTR_SKT_ROOFS_EXCLUDE_UNGROUPED_VALLEYS, _roofsExcludeUngroupedValleys, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_CREATED_VERSION,_createdVersion, false);

            // Preferences are always written in serialized form, even for documents that were
            // loaded with a DocumentPrefsOld child.
            stream.WriteField(SketchTag.ATTR_SKT_FN_DOCUMENT_PREFS, ((Preferences) DocPrefs).SerializeToList(), false);
            stream.WriteBool(SketchTag.ATTR_SKT_DOC_MANUAL_FLOORING_MODE, ManualFlooringCutsMode, false);
            stream.WriteBool(SketchTag.ATTR_SKT_DOC_CUSTOM_GROUPS_DISABLED, _isCustomReportGroupsDisabled, false);
            stream.WriteBool(SketchTag.ATTR_SKT_DOC_ALLOW_IMG_INSP_ELEV_MODE, _allowImageInspectionElevationsMode, false);

            // The floor plan string is first encoded as a JSON string literal with non-ASCII
            // characters escaped. This keeps the text pure ASCII, so Encoding.ASCII loses nothing
            // before the Base64 step. Null or empty values write no tag, and Read then restores
            // null.
            if (!string.IsNullOrEmpty(InteriorSensingJsonFloorPlan))
            {
                var anonJsonString = JsonConvert.SerializeObject(InteriorSensingJsonFloorPlan, new JsonSerializerSettings { StringEscapeHandling = StringEscapeHandling.EscapeNonAscii });
                var plainTextBytes = Encoding.ASCII.GetBytes(anonJsonString);
                string json = Convert.ToBase64String(plainTextBytes);

                stream.WriteField(SketchTag.ATTR_SKT_DOC_INTERIOR_SENSING_JSON_FLOOR_PLAN, json, false);
            }

            if (InteriorSensingImageNameToId != null)
            {
                stream.WriteDictionary(SketchTag.ATTR_SKT_DOC_INTERIOR_SENSING_IMAGE_NAME_TO_ID, InteriorSensingImageNameToId);
            }

            _valbenixItemsData.Write(stream);
        }

        public override bool IncludeInFIFWrite()
        {
            return true;
        }

        /// <summary>
        /// After the base conversion, adds the default level print view and thumbnail print view
        /// when no view with those codes exists, since GetView compares codes without regard to
        /// case. The older-than-122 check must read _version before the last step overwrites it
        /// with 127.
        /// </summary>
        public override bool ConvertChildren()
        {
            if (!base.ConvertChildren())
                return false;

            if (GetDefaultLevelPrintView() == null)
                CreateDefaultLevelPrintView();

            // The thumbnail view starts from SetDefaults and then sets or clears the listed
            // display and extended display bits. Marking it as not a user view puts it in set 4 of
            // GetViews rather than set 1.
            if (GetDefaultThumbnailPrintView() == null)
            {
                View v = AddChildObject<View>();
                v.SetDefaults();
                v.Code = "Thumbnail Print View";
                v.SetDisplayFlag(0x00000010u, true);
                v.SetDisplayFlag(0x00001000u, true);
                v.SetDisplayFlag(0x20000000u, false);
                v.SetDisplayFlag(0x00400000u, false);
                v.SetDisplayFlag(0x01000000u, false);
                v.SetDisplayFlag(0x02000000u, false);
                v.SetDisplayFlag(0x08000000u, false);
                v.SetDisplayFlag(0x10000000u, false);
                v.SetDisplayFlag(0x00200000u, false);
                v.SetDisplayFlag(0x40000000u, true);
                v.SetExtDisplayFlag(0x00001000u, false);
                v.IsUserView = false;
            }

            if (_version < 122)
                DocPrefs.RoofIntersectLevels = false;

            _version = 127;
            return true;
        }

        /// <summary>
        /// Same pattern as the thumbnail view, but changes only one display bit and one extended
        /// bit from the defaults.
        /// </summary>
        private void CreateDefaultLevelPrintView()
        {
            View v = AddChildObject<View>();
            v.SetDefaults();
            v.Code = "Default Print View";
            v.SetDisplayFlag(0x00000010u, true);
            v.SetExtDisplayFlag(0x00001000u, false);
            v.IsUserView = false;
        }

        public void SetValidateInfo(ValidateInfo pValInfo)
        {
            _pValInfo = pValInfo;
        }


        public View GetView(SktID id)
        {
            return GetByID<View>(id);
        }

        /// <summary>
        /// Returns the first View child whose code matches, ignoring case under the current
        /// culture, or null if none does.
        /// </summary>
        public View GetView(string viewName)
        {
            foreach (View v in ChildrenOfType<View>())
            {
                if (String.Compare(v.Code, viewName, StringComparison.CurrentCultureIgnoreCase) == 0)
                    return v;
            }

            return null; 
        }

        public void GetViews(List<View> views)
        {
            GetViews(views, 0xFFFFu);
        }

        /// <summary>
        /// The sets value is a bit mask: bit 1 selects user views, bit 2 working views and bit 4
        /// non-user views. The checks run in order, so a working view is judged only by bit 2 even
        /// if it is also a user view. The internal plan restore view is never added, even with all
        /// bits set.
        /// </summary>
        public void GetViews(List<View> views, uint sets)
        {
            foreach (View v in ChildrenOfType<View>())
            {
                bool include;
                if (v.IsWorkingView)
                    include = SktMath.IsFlagOn(sets, 2u);
                else if (!v.IsUserView)
                    include = SktMath.IsFlagOn(sets, 4u);
                else if (v.Code == "--Internal Plan View restore from Elevation View--")
                    include = false;
                else
                    include = SktMath.IsFlagOn(sets, 1u);

                if (include)
                    views.Add(v);
            }
        }

        public void InsertDocIntoGrouping(bool includeChildren)
        {
            InsertDocIntoGrouping(includeChildren, false);
        }

        /// <summary>
        /// Does nothing when the document already has a grouping ID. Otherwise it builds an element
        /// of unknown grouping type with a unique name, inserts it through Host, and takes the ID
        /// and parent the host assigns. With includeChildren, every level that already has a
        /// grouping ID is moved under the new element, and its GroupParentID is updated locally to
        /// match.
        /// </summary>
        public void InsertDocIntoGrouping(bool includeChildren, bool forceAdd)
        {
            if(GrpID == 0)
            {
                if (forceAdd || (ShouldAddToGroupingEvent != null && ShouldAddToGroupingEvent(Code, GroupParentID)))
                {
                    GroupingElement grpElem = new GroupingElement();
                    InitializeGrpElem(grpElem);
                    grpElem.GroupType = (short)SktGroupingType.Unknown;
                    MakeGroupNameUnique(grpElem);
                    grpElem.IsRoom = false; 
                    Host.InsertGroupingElement(ref grpElem);
                    GrpID = grpElem.ID;
                    GroupParentID = grpElem.ParentID;

                    UpdateSelf(grpElem);

                    if (includeChildren)
                    {
                        GroupingElementCollection grpElemColl = new GroupingElementCollection();
                        foreach (Level child in GetAllLevels())
                        {
                            if (child.GrpID != 0)
                            {
                                GroupingElement elem = new GroupingElement();
                                child.InitializeGrpElem(elem);
                                grpElemColl.Add(elem);
                                child.GroupParentID = grpElem.ID;
                            }
                        }
                        Host.AttachToNewParent(grpElem.ID, grpElemColl);
                    }
                }
            }
        }

        /// <summary>
        /// Clears the document and level grouping IDs back to the Construct defaults and then
        /// re-inserts them: first the document, then each level with its groups. Because
        /// InsertDocIntoGrouping is called without forceAdd, the document itself is added only if
        /// ShouldAddToGroupingEvent agrees.
        /// </summary>
        public void InsertIntoGroupingForImport()
        {
            GrpID = 0;
            GroupParentID = 1;
            InsertDocIntoGrouping(false);

            foreach (Level child in GetAllLevels())
            {
                child.GrpID = 0;
                child.GroupParentID = 1;
                InsertLevelIntoGroupingForImport(child);
            }
        }

        /// <summary>
        /// Inserts the level and then its top-level groups under the level's new grouping ID. Every
        /// child group's IDs are cleared first, but subgroups and sectors are not re-inserted and
        /// keep parent 0.
        /// </summary>
        public void InsertLevelIntoGroupingForImport(Level level)
        {
            level.InsertLevelIntoGrouping(false);
            foreach (Group grp in level.ChildrenOfType<Group>())
            {
                grp.GrpID = 0;
                grp.GroupParentID = 0;
                if (!grp.IsSubGroup() && !grp.IsA(TypeID.Sector))
                {
                    grp.GroupParentID = level.GrpID;
                    level.InsertGroupingElement(grp);
                }
            }
        }

        public void UpdateGroupingFromMerge()
        {
            GroupingElement grpElem = new GroupingElement();
            UpdateGrouping(grpElem);
        }

        /// <summary>
        /// Removes the grouping element only while the document is empty as defined by IsEmpty, and
        /// clears GrpID so that a later InsertDocIntoGrouping can add it again.
        /// </summary>
        public void RemoveDocFromGrouping()
        {
            if(GrpID != 0 && IsEmpty())
            {
                GroupingElement grpElem = new GroupingElement();
                InitializeGrpElem(grpElem);
                Host.DeleteGroupingElement(grpElem);
                GrpID = 0;
            }
        }

        /// <summary>
        /// Created on first use and then reused. The three importers are registered in this order
        /// on the single factory.
        /// </summary>
        public ExternalGeometryFactory GetExternalGeometryFactory()
        {
            if (_externalGeometryFactory != null)
                return _externalGeometryFactory;

            _externalGeometryFactory = new ExternalGeometryFactory();
            _externalGeometryFactory.AddImporter(new ExternalImageImporter());
            _externalGeometryFactory.AddImporter(new PointCloudImporter());
            _externalGeometryFactory.AddImporter(new ObjFileImporter());

            return _externalGeometryFactory;
        }

        /// <summary>
        /// Created on first access as a copy of the user preferences from Manager, so later edits
        /// change only this document. The backing field is not formatter-serialized, so it is
        /// rebuilt from the user preferences after that kind of deserialization.
        /// </summary>
        public DocumentPreferences DocPrefs
        {
            get
            {
                if(_docPrefs == null)
                    _docPrefs = new DocumentPreferences((DocumentPreferences)Manager.GetUserPrefs());
                return _docPrefs;
            }
        }

        /// <summary>
        /// Builds "code|id" pairs for user views only, joined and terminated by '|'. For example,
        /// views A with ID 5 and B with ID 7 give "A|5|B|7|". The return value is the view count,
        /// and no views give an empty string.
        /// </summary>
        public uint GetViewList(out string viewList)
        {
            viewList = "";
            List<View> views = new List<View>();
            GetViews(views, 1u);
            for (int i = 0; i < views.Count; i++)
            {
                if (i > 0)
                    viewList = viewList + "|";

                View pView = views[i];
                viewList = viewList + pView.Code + "|" + pView.ID;
            }

            if (views.Count > 0)
                viewList = String.Format("{0}|", viewList);

            return (uint)views.Count;
        }

        /// <summary>
        /// Fast path: the first Structure child is returned when it is Proposed. Otherwise all
        /// Structure children are searched, and if none is Proposed a new one is added and marked
        /// Proposed, so the result is never null and calling this can change the tree.
        /// </summary>
        internal Structure GetProposedStructure()
        {

            //Note: this only works because we kept the interior structure first
            Structure structure = GetFirstChildOfType<Structure>();
            if (structure != null)
            {
                if (structure.StructureType == StructureType.Proposed)
                    return structure;
            }

            IEnumerable<Structure> structs = ChildrenOfType<Structure>();
            foreach (Structure proposed in structs)
            {
                if (proposed.StructureType == StructureType.Proposed)
                    return proposed;
            }

            Structure pProposed = AddChildObject<Structure>();
            pProposed.StructureType = StructureType.Proposed;

            return pProposed;
        }

        /// <summary>
        /// feature is a bit position from 0 to 31. For example, feature 3 uses mask 8. Out-of-range
        /// values change nothing and return true; a successful set returns false.
        /// </summary>
        public bool SetFeatureFlag(uint feature, bool state)
        {
            if (feature >= MAX_FEATURE_FLAGS)    
                return true;

            SktMath.AssignFlag(ref _ftrFlags1, (UInt32)1 << (int)feature, state);
            return false;

        }
        /// <summary>
        /// Out-of-range feature positions report true, like bits that are on.
        /// </summary>
        public bool GetFeatureFlag(uint feature)
        {
            if (feature >= MAX_FEATURE_FLAGS)    
                return true;

            return SktMath.IsFlagOn(_ftrFlags1, (UInt32)1 << (int)feature);

        }

        // return this document
        public override Group GetGroup()
        {
            return this;
        }

        public override void GetAllDimensioned(Dimensioneds dimObjs)
        {
        }

        /// <summary>
        /// Collects the grouping IDs of every level, every direct child group of each level, and,
        /// only for levels in wire face group mode, every face of each RoofWireFrameGroup.
        /// Ungrouped objects contribute their current value, and repeated IDs collapse in the set.
        /// </summary>
        public HashSet<int> GetAllGroupIDs()
        {
            HashSet<int> hs = new HashSet<int>();
            foreach(Level level in GetAllLevels())
            {
                hs.Add(level.GrpID);
                bool wireFaceGroupMode = level.IsWireFaceGroupMode;
                foreach (Group group in level.ChildrenOfType<Group>())
                {
                    hs.Add(group.GrpID);
                    if (wireFaceGroupMode)
                    {
                        RoofWireFrameGroup wiGroup = group as RoofWireFrameGroup;
                        if (wiGroup != null)
                        {
                            foreach (RoofWireFace face in wiGroup.GetFaces())
                            {
                                hs.Add(face.GrpID);
                            }
                        }
                    }
                }
            }
            return hs;
        }
        
        /// <summary>
        /// True when there are no levels, or exactly one level with no children. A second level
        /// makes the document non-empty even if every level is bare.
        /// </summary>
        public bool IsEmpty()
        {
            int cnt = 0;
            foreach(Level level in GetAllLevels())
            {
                ++cnt;
                if(cnt > 1)
                    return false;
                
                if(level.HasChildren())
                    return false; 
            }
            return true;
        }

        /// <summary>
        /// Compares against the name the host translates for display, ignoring case under the
        /// current culture, so callers pass the name shown in the UI rather than the stored level
        /// name.
        /// </summary>
        public Level GetLevelByUIName(string levelName)
        {
            IHost host = Host;
            foreach(Level level in GetAllLevels())
            {
                string translatedName = host.TranslateGroupNameToDisplay(level.Name);
                int cmp = String.Compare(levelName, translatedName, StringComparison.CurrentCultureIgnoreCase);
                if (cmp == 0)
                    return level;
            }
            return null;
        }

        public Level GetLevelByID(SktID id)
        {
            return GetByID<Level>(id);
        }

        public int EstimateAerialSketchCount { get; set; }

        /// <summary>
        /// The return value counts only children whose exact type is RoofWireFrame, not derived
        /// types, summed over all levels. aerialImagesCnt separately counts exact AnnoRectNew
        /// children flagged as aerial.
        /// </summary>
        public int GetAerialSketchCount(out int aerialImagesCnt)
        {
            aerialImagesCnt = 0;
            int cnt = 0;
            foreach (Level level in GetAllLevels())
            {
                cnt += level.ChildrenOfExactType<RoofWireFrame>().Count();

                foreach (AnnoRectNew childImage in level.ChildrenOfExactType<AnnoRectNew>())
                {
                    if (childImage.IsAerial)
                        ++aerialImagesCnt;
                }
            }

            return cnt;
        }

        public bool AddTip(string tipMsgRsrcId)
        {
            return AddTip(tipMsgRsrcId, false);
        }

        /// <summary>
        /// Marks tips as changed even when the ID is already present. A duplicate becomes the
        /// current tip and returns false; a new tip is appended as not yet shown, becomes current,
        /// and returns true. IDs are compared with ordinal string equality.
        /// </summary>
        public bool AddTip(string tipMsgRsrcId, bool isStringLiteral)
        {
            HasNewTipFlag = true;
            _tipIndex = -1;
            for (int i = 0; i < _tipMsgRsrcIds.Count; i++)
            {
                if (_tipMsgRsrcIds[i].Item1 == tipMsgRsrcId)
                    _tipIndex = i;
            }
            if (_tipIndex!= -1)
                return false;
            
            _tipMsgRsrcIds.Add(new Tuple<string, bool, bool>(tipMsgRsrcId, false, isStringLiteral));

            _tipIndex = _tipMsgRsrcIds.Count - 1;
            return true;
        }

        public bool RemoveTip(string tipMsgRsrcId)
        {
            return RemoveTip(tipMsgRsrcId, false);
        }

        /// <summary>
        /// With onlyIfShown, a tip is removed only after GetTipInfo has marked it shown. When the
        /// list still has entries, the current index wraps by modulo: index 2 with two tips left
        /// becomes 0. An index of -1 stays -1, because the C# remainder keeps the sign of the
        /// dividend.
        /// </summary>
        public bool RemoveTip(string tipMsgRsrcId, bool onlyIfShown)
        {
            bool found = false;
            for (int i = 0; i < _tipMsgRsrcIds.Count; i++)
            {
                Tuple<string, bool, bool> tip = _tipMsgRsrcIds[i];
                if (tip.Item1 == tipMsgRsrcId)
                {
                    if (!onlyIfShown || tip.Item2)
                    {
                        found = true;
                        _tipMsgRsrcIds.RemoveAt(i);
                        break;
                    }
                }
            }
            if (!found)
                return false;

            HasNewTipFlag = true;

            if (_tipMsgRsrcIds.Count > 0)
                _tipIndex = _tipIndex % _tipMsgRsrcIds.Count;
            else
                _tipIndex = -1;

            return true;
        }

        /// <summary>
        /// Marks the current tip as shown by replacing its tuple, since Tuple is immutable, and
        /// then returns display text for every tip. Literal tips are returned as is, and the others
        /// are resolved through RC.GetStr. currIdx is the index before any change and may be -1.
        /// </summary>
        public List<string> GetTipInfo(out int currIdx)
        {
             currIdx = _tipIndex;

            if (_tipIndex>= 0 &&
                _tipIndex < _tipMsgRsrcIds.Count)
            {
                Tuple<string, bool, bool> tip = _tipMsgRsrcIds[_tipIndex];
                if (!tip.Item2)
                {
                    _tipMsgRsrcIds[_tipIndex] = new Tuple<string, bool, bool>(tip.Item1, true, tip.Item3);
                }
            }

            List<string> result = new List<string>();
            foreach (Tuple<string, bool, bool> tip in _tipMsgRsrcIds)
            {
                string strToAdd = tip.Item3? tip.Item1 : RC.GetStr(tip.Item1);
                result.Add(strToAdd);
            }
            return result;
        }

        /// <summary>
        /// Moves to the next tip and wraps to 0 after the last. From -1 the first call selects
        /// index 0.
        /// </summary>
        public void AdvanceCurrentOpToolTipIndex()
        {
            if (_tipMsgRsrcIds.Count > 0)
                _tipIndex = (_tipIndex + 1) % _tipMsgRsrcIds.Count;
            else
                _tipIndex = -1;
        }

        /// <summary>
        /// Removes the current tip through RemoveTip, which also rewraps the index, and returns how
        /// many tips remain. With no valid current index nothing is removed.
        /// </summary>
        public int CloseCurrentTip()
        {
            if (-1 < _tipIndex && _tipIndex < _tipMsgRsrcIds.Count)
            {
                RemoveTip(_tipMsgRsrcIds[_tipIndex].Item1);
            }
            return _tipMsgRsrcIds.Count;
        }

        public override void TestingSnapShot(ISnapShot snapShotDoc)
        {
            foreach(Level level in GetAllLevels())
            {
                level.TestingSnapShot(snapShotDoc);
            }
        }

        public override void CreatbrimeRelXMLData(XmlDocument doc, XmlElement parent, bool roofAnnot, bool wireAreas)
        {
            foreach (Level level in GetAllLevels())
            {
                level.CreatbrimeRelXMLData(doc, parent, roofAnnot, wireAreas);
            }
        }

        enum TakeOff
        {
            TAKEOFF_WALL,
            TAKEOFF_FLOOR,
            TAKEOFF_FOUND,
            TAKEOFF_STICK,
            TAKEOFF_TRUSS,
            TAKEOFF_DECK,
            TAKEOFF_STAIRCASE
        };

        /// <summary>
        /// type is cast to the private TakeOff enum, so 0 to 6 select wall, floor, foundation,
        /// stick, truss, deck and staircase in that order, and any other value returns an empty
        /// collection. Stick and staircase append two framers per level directly. Decks collate
        /// plates and rails separately per level, then add plates before rails. The "as" casts give
        /// null for a non-collection result, and that level is then skipped.
        /// </summary>
        public TakeOffItemCollection GetTakeOffItems(int type)
        {
            TakeOffItemCollection takeOffItemsTot = new TakeOffItemCollection();
            foreach (Level level in GetAllLevels())
            {
                TakeOffItemCollection takeOffItems = null;
                switch ((TakeOff)type)
                {
                    case TakeOff.TAKEOFF_WALL:
                        takeOffItems = level.WallFramer.GetTakeOffItems() as TakeOffItemCollection;
                        break;

                    case TakeOff.TAKEOFF_FLOOR:
                        takeOffItems = level.FloorFramer.GetTakeOffItems() as TakeOffItemCollection;
                        break;

                    case TakeOff.TAKEOFF_FOUND:
                        takeOffItems = level.FoundationMason.GetTakeOffItems() as TakeOffItemCollection;
                        break;

                    case TakeOff.TAKEOFF_STICK:
                        TakeOffItemCollection items = level.StickFramer.GetTakeOffItems();
                        takeOffItemsTot.AddRange(items);
                        items = level.StickFramer_RoofWireframe2.GetTakeOffItems();
                        takeOffItemsTot.AddRange(items);
                        break;

                    case TakeOff.TAKEOFF_TRUSS:
                        takeOffItems = level.TrussFramer.GetTakeOffItems() as TakeOffItemCollection;
                        break;

                    case TakeOff.TAKEOFF_DECK:
                        TakeOffItemCollection deckRails = new TakeOffItemCollection();
                        TakeOffItemCollection deckPlates = new TakeOffItemCollection();
                        foreach (Deck deck in level.GetDecks())
                        {
                            items = deck.DeckFramer.GetTakeOffItems();
                            deckPlates.AddRange(items);
                            items = deck.DeckRailFramer.GetTakeOffItems();
                            deckRails.AddRange(items);
                        }
                        deckPlates.Collate();
                        deckRails.Collate();
                        takeOffItemsTot.AddRange(deckPlates);
                        takeOffItemsTot.AddRange(deckRails);
                        break;

                    case TakeOff.TAKEOFF_STAIRCASE:
                        items = level.StaircaseFramer.GetTakeOffItems();
                        takeOffItemsTot.AddRange(items);
                        items = level.RailingFramer.GetTakeOffItems();
                        takeOffItemsTot.AddRange(items);
                        break;
                }
                if (takeOffItems!=null)
                    takeOffItemsTot.AddRange(takeOffItems);
            }
            return takeOffItemsTot;
        }

        public TakeOffItemCollection GetWallFramerItems()
        {
            return GetTakeOffItems((int)TakeOff.TAKEOFF_WALL);
        }

        public TakeOffItemCollection GetDeckFramerItems()
        {
            return GetTakeOffItems((int)TakeOff.TAKEOFF_DECK);
        }

        public TakeOffItemCollection GetStaircaseFramerItems()
        {
            return GetTakeOffItems((int)TakeOff.TAKEOFF_STAIRCASE);
        }

        public void UpdateFlooring()
        {
            // Only the first level from GetAllLevels is updated; the others are left unchanged.
            Level pLevel = GetAllLevels().FirstOrDefault();
            pLevel?.UpdateFlooring();
        }

        public TakeOffItemCollection GetFloorFramerItems()
        {
            return GetTakeOffItems((int)TakeOff.TAKEOFF_FLOOR);
        }

        public TakeOffItemCollection GetFoundationItems()
        {
            return GetTakeOffItems((int)TakeOff.TAKEOFF_FOUND);
        }

        public TakeOffItemCollection GetStickFramingItems()
        {
            return GetTakeOffItems((int)TakeOff.TAKEOFF_STICK);
        }

        public TakeOffItemCollection GetTrussFramingItems()
        {
            return GetTakeOffItems((int)TakeOff.TAKEOFF_TRUSS);
        }

        /// <summary>
        /// Looks up the container's lookup tag table by the decimal text of grpID and returns the
        /// object for the first matching ID. If that object is not a Group, GetByID&lt;Group&gt;
        /// decides the result.
        /// </summary>
        public Group GetGroupByGrpID(int grpID)
        {
            SktIDs grpIDs = Container.GetIDsFromLookupTags(LOOKUP_TAG_GRP_ID, grpID.ToString());
            if ((grpIDs != null) && (grpIDs.Count > 0))
            {
                SktID id = grpIDs[0];
                return GetByID<Group>(id);
            }
            return null;
        }

        /// <summary>
        /// Rebuilds the grouping tree from the top down, because each Host insert assigns the ID
        /// that children then use as their parent. The document goes under 0, each level under the
        /// document, and each level's top-level groups, skipping subgroups and sectors, under that
        /// level.
        /// </summary>
        public void AddDocToGrouping()
        {
            AddGroupToGrouping(this, 0);
            int docGrpID = GrpID;
            foreach(Level level in GetAllLevels())
            {
                AddGroupToGrouping(level, docGrpID);
                int levelGrpID = level.GrpID;
                foreach (Group group in level.ChildrenOfType<Group>())
                {
                    if (!group.IsSubGroup() && !group.IsA(TypeID.Sector))
                        AddGroupToGrouping(group, levelGrpID);
                }
            }
        }

        /// <summary>
        /// Clears the old ID before building the element and then takes both the ID and the parent
        /// that the host assigns. Every group except levels and the document is flagged as a room.
        /// </summary>
        public void AddGroupToGrouping(Group grp, int parentGrpID)
        {
            GroupingElement grpElem = new GroupingElement();
            grp.GrpID = 0;
            grp.GroupParentID = parentGrpID;
            grp.InitializeGrpElem(grpElem);
            grpElem.IsRoom = !grp.IsA(TypeID.Level) && !grp.IsA(TypeID.Document);
            Host.InsertGroupingElement(ref grpElem);
            grp.GrpID = grpElem.ID;
            grp.GroupParentID = grpElem.ParentID;
            grp.UpdateSelf(grpElem);
        }

        public void UseCurrentBuildNumber()
        {
            _buildNumber = 2300;
        }

        public void CopyBuildNumber(Document other)
        {
            _buildNumber = other._buildNumber;
        }

        public ICoverFloor GetFlooringEstimator()
        {
            if(_pFloorEstimator == null)
                _pFloorEstimator = AlgorithmFactory.NewCoverFloor(this);
            return _pFloorEstimator;
        }

        /// <summary>
        /// Reads the two host features only when first is true. Otherwise the values already
        /// cached, from Read or CopyFrom, are kept.
        /// </summary>
        public void SetCachedFeatureFlags(bool first)
        {
            if (first)
            {
                IHost host = Host;
                _usbrimeRelRoofTransitionVars = host.HasFeature(ClientFeature.UsbrimeRelRoofTransitionVars);
                _roofsExcludeUngroupedValleys = host.HasFeature(ClientFeature.RoofsExcludeUngroupedValleys);
            }
        }

        public bool IsModified()
        {
            return _modified;
        }

        /// <summary>
        /// A read-only document can have its modified flag cleared but not set. Setting it also
        /// notifies the host through SetChanged.
        /// </summary>
        public void SetModified(bool mod)
        {
            if (!IsReadOnly() || !mod)
            {
                if(mod)
                    Host.SetChanged();
                _modified = mod;
            }
        }

        public ValidateInfo GetValidateInfo()
        {
            return _pValInfo;
        }

        internal int GetVer()
        {
            return _version;
        }

        public int ConvertedVersion
        {
            get => _convertedVersion;
            set => _convertedVersion = value;
        }

        internal SketchBuildNumberEnum GetBuildNum()
        {
            return (SketchBuildNumberEnum) _buildNumber;
        }

        /// <summary>
        /// Bit values inside _securityFlags. Only the read-only bit is defined here.
        /// </summary>
        enum DocumentSecurity
        {
            DSF_READ_ONLY = 1
        }
 
        public bool IsReadOnly()
        {
            return SktMath.IsFlagOn(_securityFlags, (UInt32)DocumentSecurity.DSF_READ_ONLY);
        }

        public void SetReadOnly(bool roFlag)
        {
            if (roFlag)
                SktMath.SetFlag(ref _securityFlags, (UInt32)DocumentSecurity.DSF_READ_ONLY);
            else
                SktMath.ClearFlag(ref _securityFlags, (UInt32)DocumentSecurity.DSF_READ_ONLY);
        }

        /// <summary>
        /// CheckState, SetState and ClearState test, set and clear bits in one state word that
        /// CopyFrom copies but that is not part of the stream header written by Write.
        /// </summary>
        public bool CheckState(UInt32 flag)
        {
            return SktMath.IsFlagOn(_stateFlags, flag);
        }

        public void SetState(UInt32 flag)
        {
            SktMath.SetFlag(ref _stateFlags, flag);
        }
        public void ClearState(UInt32 flag)
        {
            SktMath.ClearFlag(ref _stateFlags, flag);
        }

        public View GetDefaultLevelPrintView()
        {
            return GetView("Default Print View"); 
        }

        public View GetDefaultThumbnailPrintView()
        {
            return GetView("Thumbnail Print View"); 
        }

        public bool IsSelected { get; set; }

        public double CompassRotation
        {
            get => _compassRotation;
            set => _compassRotation = value;
        }

        public PointD GeoLocation
        {
            get => _geoLocation;
            set => _geoLocation = value;
        }

        public int UTMzone
        {
            get => _utmZone;
            set => _utmZone = value;
        }

        public UInt32 FeatureFlags
        {
            get => _ftrFlags1;
            set => _ftrFlags1 = value;
        }

        public int CreatedVersion
        {
            get => _createdVersion;
            set => _createdVersion = value;
        }

        public PrevLossState FromPrevLoss
        {
            get => _fromPrevLoss;
            set => _fromPrevLoss = value;
        }

        public bool UsbrimeRelRoofTransitionVars => _usbrimeRelRoofTransitionVars;

        public bool RoofsExcludeUngroupedValleys => _roofsExcludeUngroupedValleys;

        public bool HasValbenixItemsScript()
        {
            return _valbenixItemsData.HasScript();
        }

        public bool HasValbenixItemsScriptType(ScriptType scriptType)
        {
            return _valbenixItemsData.HasScriptType(scriptType);
        }

        /// <summary>
        /// Returns the stored script chosen by GetBestScriptData together with its engine version.
        /// When no script exists for the type, it returns an empty string and scriptVer -1. Because
        /// that lookup trims the stored list, this call can change the stored data.
        /// </summary>
        public string ValbenixItemsScript(int engineVer, ScriptType scriptType, out int scriptVer)
        {
            var data = _valbenixItemsData.GetBestScriptData(engineVer, scriptType);
            if (data == null)
            {
                scriptVer = -1;
                return String.Empty;
            }

            scriptVer = data.EngineVersion;
            return data.Script;
        }

        /// <summary>
        /// Same lookup and side effect as ValbenixItemsScript, but returns the profile defaults
        /// stored with the chosen script.
        /// </summary>
        public string ValbenixItemsProfileDefaults(int engineVer, ScriptType scriptType, out int scriptVer)
        {
            var data = _valbenixItemsData.GetBestScriptData(engineVer, scriptType);
            if (data == null)
            {
                scriptVer = -1;
                return String.Empty;
            }

            scriptVer = data.EngineVersion;
            return data.ProfileDefaults;
        }

        public string ValbenixItemsUserDefaults
        {
            get => _valbenixItemsData.UserDefaults;
            set => _valbenixItemsData.UserDefaults = value;
        }

        public void ValbenixItemsAddScript(int engineVer, string compressedScript, string compressedProfileDefaults, ScriptType scriptType)
        {
            _valbenixItemsData.AddScript(engineVer, compressedScript, compressedProfileDefaults, scriptType);
        }

        /// <summary>
        /// Lazily yields the levels of every Proposed structure, in child order. Levels in other
        /// structure types are never visited by any of the "all" queries that build on this. Each
        /// enumeration walks the tree again, so changes made between calls are seen.
        /// </summary>
        public IEnumerable<Level> GetAllLevels()
        {
            foreach (Structure structure in ChildrenOfType<Structure>())
            {
                if (structure.StructureType == StructureType.Proposed)
                {
                    foreach (Level level in structure.GetLevels())
                    {
                        yield return level;
                    }
                }
            }
        }

        /// <summary>
        /// Goes through GetProposedStructure, so calling this on a document with no Proposed
        /// structure adds one.
        /// </summary>
        public IEnumerable<SnapLine> GetSnapLines()
        {
            Structure proposedStructure = GetProposedStructure();
            return proposedStructure.GetSnapLines();
        }

        public IEnumerable<StdRoof2> GetAllStdRoof2s()
        {
            foreach (Level level in GetAllLevels())
            {
                foreach (StdRoof2 stdRoof2 in level.ChildrenOfExactType<StdRoof2>())
                {
                    yield return stdRoof2;
                }
            }
        }

        public IEnumerable<RoofWireFrameGroup> GetAllRoofWireFrameGroups()
        {
            foreach (Level level in GetAllLevels())
            {
                foreach (RoofWireFrameGroup rwf2 in level.ChildrenOfExactType<RoofWireFrameGroup>())
                {
                    yield return rwf2;
                }
            }
        }

        public IEnumerable<Wall> GetAllWalls(bool derived)
        {
            foreach(Level level in GetAllLevels())
            {
                foreach (Wall wall in level.GetWalls(derived))
                {
                    yield return wall;
                }
            }
        }

        public IEnumerable<Sector> GetAllSectors()
        {
            foreach (Level level in GetAllLevels())
            {
                foreach (Sector sector in level.GetSectors())
                {
                    yield return sector;
                }
            }
        }

        /// <summary>
        /// Matches the exact types Room, Deck and Staircase, so other types derived from Room are
        /// not returned.
        /// </summary>
        public IEnumerable<Room> GetAllRoomsNoSectors()
        {
            TypeIDs types = new TypeIDs(TypeID.Room, TypeID.Deck, TypeID.Staircase);
            foreach (Level level in GetAllLevels())
            {
                foreach (Room r in level.ChildrenOfExactTypes<Room>(types))
                {
                    yield return r;
                }
            }
        }

        public IEnumerable<Deck> GetAllDecks()
        {
            foreach (Level level in GetAllLevels())
            {
                foreach (Deck deck in level.ChildrenOfExactType<Deck>())
                {
                    yield return deck;
                }
            }
        }

        /// <summary>
        /// Exact Room children only; decks, staircases and other derived types are excluded.
        /// </summary>
        public IEnumerable<Room> GetAllRoomsNoInherited()
        {
            foreach (Level level in GetAllLevels())
            {
                foreach (Room r in level.ChildrenOfExactType<Room>())
                {
                    yield return r;
                }
            }
        }

        public IEnumerable<WallOpening> GetAllWallOpenings()
        {
            foreach (Level level in GetAllLevels())
            {
                foreach (WallOpening r in level.GetAllWallOpenings())
                {
                    yield return r;
                }
            }
        }

        public IEnumerable<RoofWall> GetAllRoofWalls()
        {
            return GetAllRoofWallsInLevels(GetAllLevels());

        }
        /// <summary>
        /// Static, so callers can collect roof walls from any set of levels. It visits every Roof2
        /// child, including derived types, and every RoofWall child of each.
        /// </summary>
        public static IEnumerable<RoofWall> GetAllRoofWallsInLevels(IEnumerable<Level> levels)
        {
            foreach (Level level in levels)
            {
                foreach (Roof2 roof in level.ChildrenOfType<Roof2>())
                {
                    foreach (RoofWall roofWall in roof.ChildrenOfType<RoofWall>())
                    {
                        yield return roofWall;
                    }
                }
            }
        }

        /// <summary>
        /// With useCache, returns the snapshot taken when IsRoofWallOpeningsCached was set, or a
        /// new empty collection if there is none. Otherwise it builds a fresh collection from every
        /// roof wall.
        /// </summary>
        public WallOpenings GetAllRoofWallOpenings(bool useCache)
        {
            if (_isIsRoofWallOpeningsCached && useCache)
                return _cachedAllRoofWallOpenings ?? (new WallOpenings());

            WallOpenings wallOpenings = new WallOpenings();
            foreach (RoofWall roofWall in GetAllRoofWalls())
            {
                wallOpenings.AddRange(roofWall.GetWallOpenings());
            }

            return wallOpenings;
        }

        /// <summary>
        /// Yields material groups attached directly to the document first, then those on each level
        /// in level order.
        /// </summary>
        public IEnumerable<MaterialGroupSketchObject> GetMaterialGroupSketchObjects()
        {
            foreach (MaterialGroupSketchObject mgso in ChildrenOfType<MaterialGroupSketchObject>())
            {
                yield return mgso;
            }
            foreach (Level level in GetAllLevels())
            {
                foreach (MaterialGroupSketchObject mgso in level.ChildrenOfType<MaterialGroupSketchObject>())
                {
                    yield return mgso;
                }
            }
        }

        public IEnumerable<CoveringCutSketchObject> GetAllCoveringCutSketchObjects()
        {
            foreach (MaterialGroupSketchObject mgso in GetMaterialGroupSketchObjects())
            {
                foreach (CoveringCutSketchObject covCut in mgso.GetCoveringCutSketchObjects())
                {
                    yield return covCut;
                }
            }
        }

        public Level GetExteriorLevel()
        {
            foreach (Level level in GetAllLevels())
            {
                if (level.IsExteriorLevel)
                    return level;
            }
            return null;
        }

        /// <summary>
        /// Standard roofs include derived types, while wire frames are exact types. The second wire
        /// frame list gets both exact RoofWireFrame2 children and the RWF2 of every wire frame
        /// group on the level.
        /// </summary>
        public void GetAllRoofTypes(out StdRoof2s stdRoofs2, out RoofWireFrames wireFrames,
                                    out List<RoofWireFrame2> wireFrames2)
        {
            stdRoofs2 = new StdRoof2s();
            wireFrames = new RoofWireFrames();
            wireFrames2 = new List<RoofWireFrame2>();

            foreach (Level level in GetAllLevels())
            {
                stdRoofs2.AddRange(level.ChildrenOfType<StdRoof2>());
                wireFrames.AddRange(level.ChildrenOfExactType<RoofWireFrame>());
                wireFrames2.AddRange(level.ChildrenOfExactType<RoofWireFrame2>());

                foreach (RoofWireFrameGroup grp in level.GetRoofWireFrameGroups())
                {
                    RoofWireFrame2 wf2 = grp.RWF2;
                    wireFrames2.Add(wf2);
                }
            }
        }

        public void ConvertSectorsToShapes()
        {
            foreach (Level level in GetAllLevels())
            {
                level.ConvertSectorsToShapes();
            }
        }

        public bool ManualFlooringCutsMode
        {
            get => _manualFlooringCutsMode;
            set => _manualFlooringCutsMode = value;
        }

        /// <summary>
        /// Returns false on every path, so callers read the outcome from each cut's Invalid flag.
        /// The cuts come from both the destination and the temporary level. With no cuts, or a
        /// first cut without a parent, no flags change. Without a material group on the
        /// destination, every cut is marked invalid. With a null polygon, flags are left unchanged.
        /// </summary>
        public bool ValidateCutsOnRoll(Document tempDoc, Level tempLevel, Level destLevel)
        {
            if (tempDoc == null || tempLevel == null || destLevel == null)
                return false;

            CoveringCutSketchObjects ccsos = new CoveringCutSketchObjects();
            ccsos.AddRange(destLevel.AllRecursive<CoveringCutSketchObject>());
            ccsos.AddRange(tempLevel.AllRecursive<CoveringCutSketchObject>());

            if (ccsos.Count == 0 || ccsos[0].Parent == null)
                return false;

            MaterialGroupSketchObject mgso = destLevel.GetFirstChildOfType<MaterialGroupSketchObject>();
            if (mgso == null)
            {
                foreach (CoveringCutSketchObject ccso in ccsos)
                {
                    ccso.Invalid = true;
                }

                return false;
            }

            Polygon poly = mgso.Poly;
            if (poly == null)
                return false;

            // All flags are cleared before the checks, so a cut is invalid afterwards only if one
            // of the checks below marks it.
            foreach (CoveringCutSketchObject ccso in ccsos)
            {
                ccso.Invalid = false;
            }

            // A roll or fill cut is invalid when its polygon on the roll starts at negative X, or
            // reaches above or below the Y range of the material polygon's bounding box.
            BoundingCube bcb = poly.GetBoundingCube();
            foreach (CoveringCutSketchObject ccso in ccsos)
            {
                CoveringCut cut = ccso.Cut;
                CoveringCut.CutType cutType = cut.Type;
                if (cutType == CoveringCut.CutType.Roll || cutType == CoveringCut.CutType.Fill)
                {
                    BoundingCube bcut = cut.PolyOnRoll().GetBoundingCube();
                    if (SktMathExt.LT0(bcut.LoX) || SktMathExt.GT(bcut.HiY, bcb.HiY) || SktMathExt.LT(bcut.LoY, bcb.LoY))
                    {
                        ccso.Invalid = true;
                    }
                }
            }

            // Checks each pair of roll or fill cuts once, with j starting after i. The bounding
            // box overlap is a cheap filter before the polygon tests. A pair is skipped when
            // either polygon lies in a hole of the other cut. Otherwise crossing edges or
            // containment either way marks both cuts invalid.
            for (int i = 0; i < ccsos.Count; ++i)
            {
                CoveringCutSketchObject ccso1 = ccsos[i];
                CoveringCut cut1 = ccso1.Cut;
                CoveringCut.CutType ctype1 = cut1.Type;
                if (ctype1 != CoveringCut.CutType.Roll && ctype1 != CoveringCut.CutType.Fill)
                    continue;
                Polygon p1 = cut1.PolyOnRoll();
                BoundingCube b1 = p1.GetBoundingCube();
                for (int j = i + 1; j < ccsos.Count; ++j)
                {
                    CoveringCutSketchObject ccso2 = ccsos[j];
                    CoveringCut cut2 = ccso2.Cut;
                    CoveringCut.CutType ctype2 = cut2.Type;
                    if (ctype2 != CoveringCut.CutType.Roll && ctype2 != CoveringCut.CutType.Fill)
                        continue;
                    Polygon p2 = cut2.PolyOnRoll();
                    BoundingCube b2 = p2.GetBoundingCube();
                    if (!b1.OverlapsXY(ref b2, SktMath.DBL_EPSILON, true))
                        continue;
                    bool skip = false;
                    CoveringCutPolyOnRollDoodad hole1 = ccso1.GetFirstChildOfType<CoveringCutPolyOnRollDoodad>();
                    CoveringCutPolyOnRollDoodad hole2 = ccso2.GetFirstChildOfType<CoveringCutPolyOnRollDoodad>();
                    if (hole1 != null && hole1.IsPolyInHole(p2))
                    {
                        skip = true;
                    }
                    if (!skip && hole2 != null && hole2.IsPolyInHole(p1))
                    {
                        skip = true;
                    }
                    if (!skip)
                    {
                        if (p1.IntersectXY(p2) || p1.IsPolyInsidePoly(p2, SktMath.DBL_EPSILON, SktMath.DBL_EPSILON, false) || p2.IsPolyInsidePoly(p1, SktMath.DBL_EPSILON, SktMath.DBL_EPSILON, false))
                        {
                            ccso1.Invalid = true;
                            ccso2.Invalid = true;
                        }
                    }
                }
            }
            return false;
        }

        public List<ValidationErrorDisplayInfo> GetAllValidationErrorDisplayInfos() => _validationErrorDisplayInfos;

        /// <summary>
        /// IDs come from a counter that Clear does not reset, so IDs stay unique over the
        /// document's lifetime: the first two problems get 0 and 1, and the next one after a clear
        /// gets 2.
        /// </summary>
        public void AddValidationErrorDisplayInfo(ValidationErrorDisplayInfo problem)
        {
            problem.ID = _nextValidationErrorDisplayInfoID++;
            _validationErrorDisplayInfos.Add(problem);
        }

        public void ClearAllValidationErrorDisplayInfos()
        {
            _validationErrorDisplayInfos.Clear();
            _currValidationErrorType = ValidationErrorType.None;
        }

        /// <summary>
        /// The getter reports the type of the most recently added problem while the list is
        /// non-empty, and the stored type otherwise. The setter changes only the stored type.
        /// </summary>
        public ValidationErrorType CurrentValidationErrorType
        {
            get
            {
                if (_validationErrorDisplayInfos.Count > 0)
                    return _validationErrorDisplayInfos[_validationErrorDisplayInfos.Count - 1].Type;
                else
                    return _currValidationErrorType;
            }
            set => _currValidationErrorType = value;
        }

		/// <summary>
		/// Takes the most recently added problem, stores its type, and then clears the entire list,
		/// so earlier problems are dropped rather than queued. The problem is drawn only when the
		/// view has extended bit 0x400 on, is a plan view, and display bit 0x10 is off. A null dp
		/// skips drawing.
		/// </summary>
		public void DrawNextValidationErrorDisplayInfo(DisplayParams dp)
		{
			if (_validationErrorDisplayInfos.Count > 0)
			{
				ValidationErrorDisplayInfo problem = _validationErrorDisplayInfos[_validationErrorDisplayInfos.Count - 1];
				_currValidationErrorType = problem?.Type ?? ValidationErrorType.None;
				_validationErrorDisplayInfos.Clear();
				if(problem != null)
				{
					bool validateLayoutModeOn = dp?.view.IsExtDisplayFlagOn(0x00000400u) ?? false;
					if (validateLayoutModeOn &&
						dp.view.Type == View.ViewType.Plan &&
						SktMath.IsFlagOff(dp.dispFlags, 0x00000010u))
					{
						problem.Display2D(dp);
					}
				}
			}
			else
				_currValidationErrorType = ValidationErrorType.None;
		}

        /// <summary>
        /// The order matters: algorithms are reprocessed first, then flooring, then grouping, and
        /// only then is the UI refreshed from the sketch.
        /// </summary>
        public void UpdateDocAfterWallMove()
        {
            UpdateAlgorithmProcessor upApply = new UpdateAlgorithmProcessor();
            upApply.Process(this);
            UpdateFlooring();

            UpdateGroupingProcessor upGroup = new UpdateGroupingProcessor(null);
            upGroup.Process(this);

            Host.UIExchangeFromSketch();
        }

        /// <summary>
        /// The internal working view must exist, because its MsrRounding is read without a null
        /// check. The value is divided by 127.0 and formatted with the invariant culture so the
        /// JSON always uses '.' as the decimal separator. Level objects are separated by commas,
        /// with none after the last.
        /// </summary>
        public string GetAllVarsJSON()
        {
            View wview = GetView("--Internal Working View--");
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("{");
            double docroundinginches = wview.MsrRounding / 127.0;
            sb.AppendLine("\"measurementRoundingInches\": " + docroundinginches.ToString(CultureInfo.InvariantCulture) + ",");
            sb.Append(GetJSONAttributes() + ",");
            sb.AppendLine("\"SKETCHLEVEL\": [");
            List<Level> levels = GetAllLevels().ToList();
            var cnt = 0;
            foreach (Level level in levels)
            {
                sb.Append(level.GetAllVarsJSON());
                sb.AppendLine(cnt < levels.Count - 1 ? "," : string.Empty);
                cnt++;
            }
            sb.AppendLine("]");
            sb.AppendLine("}");
            return sb.ToString();
        }

        /// <summary>
        /// Created on first use and reused for the life of the document.
        /// </summary>
        public RenderableGeometryBuilder GetGeometryBuilder()
        {
            if (_geometryBuilder == null)
            {
                _geometryBuilder = new RenderableGeometryBuilder();
            }

            return _geometryBuilder;
        }

        /// <summary>
        /// When the display parameters carry a renderer, the whole document is submitted to it and
        /// the base drawing is skipped.
        /// </summary>
        public override void CameraDisplay(DisplayParams dp)
        {
            if (dp.renderer != null)
            {
                dp.renderer.Submit(this, dp);
            }
            else
            {
                base.CameraDisplay(dp);
            }
        }

        #region Private Members

        /// <summary>
        /// Width of _ftrFlags1 in bits, the upper limit for feature positions.
        /// </summary>
        const int MAX_FEATURE_FLAGS = 32;

        /// <summary>
        /// _version is the version read from the stream, and ConvertChildren later overwrites it
        /// with 127. _convertedVersion keeps the value read, and _createdVersion is read from its
        /// own tag.
        /// </summary>
        int _version;
        double _compassRotation;
        PointD _geoLocation;
        int _utmZone;
        int _createdVersion;
        int _buildNumber;
        PrevLossState _fromPrevLoss;
        bool _usbrimeRelRoofTransitionVars;
        bool _roofsExcludeUngroupedValleys;
        bool _isCustomReportGroupsDisabled;
        bool _allowImageInspectionElevationsMode;
        string _interiorSensingJsonFloorPlan;
        Dictionary<string, int> _interiorSensingImageNameToId;

        [NonSerialized]
        DocumentPreferences _docPrefs;

        int _convertedVersion;
        ValidateInfo _pValInfo;
        bool _modified;
        UInt32 _securityFlags;
        UInt32 _ftrFlags1;
        bool _useDefaultMinorVersion;
        int _defaultMinorVersion;
        ICoverFloor _pFloorEstimator;
        bool _manualFlooringCutsMode;

        [NonSerialized]
        ValbenixItemsData _valbenixItemsData = new ValbenixItemsData();

        [NonSerialized]
        ExternalGeometryFactory _externalGeometryFactory;

        UInt32 _stateFlags;

        long _nextValidationErrorDisplayInfoID;

        [NonSerialized]
        List<ValidationErrorDisplayInfo> _validationErrorDisplayInfos;

        ValidationErrorType _currValidationErrorType;

        /// <summary>
        /// The index refers into this list and is -1 when no tip is current. Every change to the
        /// list rewraps or resets it.
        /// </summary>
        List<Tuple<string, bool, bool>> _tipMsgRsrcIds;
        int _tipIndex;

        bool _isIsRoofWallOpeningsCached;
        WallOpenings _cachedAllRoofWallOpenings;

        RenderableGeometryBuilder _geometryBuilder;

        #region ValbenixItemsScript Support

        /// <summary>
        /// Holds item scripts keyed by script type. AddScript is the only way in from Read and
        /// outside callers, and it keeps at most one script per type.
        /// </summary>
        [Serializable]
        internal class ValbenixItemsData
        {
            const string ATTR_SKT_VALBENIX_ITEMS_SCRIPT = "valbenixItemsScript";
            const string ATTR_SKT_VALBENIX_ITEMS_PROFILE_DEFAULTS = "valbenixItemsProfileDefaults";
            const string ATTR_SKT_VALBENIX_ITEMS_ENGINE_VER = "valbenixItemsEngineVer";
            const string ATTR_SKT_VALBENIX_ITEMS_USER_DEFAULTS = "valbenixItemsUserDefaults";
            const string ATTR_SKT_VALBENIX_ITEMS_SCRIPT_TYPE = "valbenixItemsScriptType";

            internal class ValbenixItemsDataScript
            {
                public int EngineVersion { get; }
                public String Script { get; }
                public String ProfileDefaults { get; }
                public ScriptType ScriptType { get; }

                public ValbenixItemsDataScript(int engineVersion, string script, string profileDefaults, ScriptType scriptType)
                {
                    EngineVersion = engineVersion;
                    Script = script;
                    ProfileDefaults = profileDefaults;
                    ScriptType = scriptType;
                }
            }

            public string UserDefaults { get; set; } = string.Empty;

            [ItemNotNull]
            readonly Dictionary<ScriptType, List<ValbenixItemsDataScript>> _dataList = new Dictionary<ScriptType, List<ValbenixItemsDataScript>>();

            public ValbenixItemsData()
            {
            }

            // C'ctor for CopyFrom
            public ValbenixItemsData(ValbenixItemsData peer)
            {
                UserDefaults = peer.UserDefaults;
                foreach (var scriptType in peer._dataList.Keys)
                    _dataList[scriptType] = new List<ValbenixItemsDataScript>(peer._dataList[scriptType]);
            }

            /// <summary>
            /// Creates the list for a type on first use, then clears it, so the newest script
            /// replaces any earlier one for that type.
            /// </summary>
            public void AddScript(int engineVer, string compressedScript, string compressedProfileDefaults, ScriptType scriptType)
            {
                var scriptData = new ValbenixItemsDataScript(engineVer, compressedScript, compressedProfileDefaults, scriptType);

                List<ValbenixItemsDataScript> scriptLst;
                if (!_dataList.TryGetValue(scriptType, out scriptLst))
                {
                    scriptLst = new List<ValbenixItemsDataScript>();
                    _dataList.Add(scriptType, scriptLst);
                }

                // replace the existing script of this type with the most recent upload
                scriptLst.Clear();
                scriptLst.Add(scriptData);
            }

            public bool HasScript()
            {
                foreach (List<ValbenixItemsDataScript> list in _dataList.Values)
                {
                    if (list.Count > 0)
                        return true;
                }

                return false;
            }

            /// <summary>
            /// True only when the type has an entry and the first entry's script text is non-empty.
            /// </summary>
            public bool HasScriptType(ScriptType scriptType)
            {
                return _dataList.TryGetValue(scriptType, out var list) && list.Count > 0 && !string.IsNullOrEmpty(list[0].Script);
            }

            // Returns the best matching value of the key.  If key is not found, the value of the element that goes just before 
            // the key is returned or the first value in the collection if the key just before key is not present
            public ValbenixItemsDataScript GetBestScriptData(int engineVer, ScriptType scriptType)
            {
                int searchEngVer = engineVer;
                if (engineVer < 0)
                    searchEngVer = CURRENT_VALBENIX_ITEMS_ENGINE_VERSION;

                int bestMatchIdx = -1;
                int diff = int.MaxValue;

                if (!_dataList.TryGetValue(scriptType, out var scriptLst))
                    return null;

                for (int i = 0; i < scriptLst.Count; i++)
                {
                    int scriptEngineVer = scriptLst[i].EngineVersion;

                    // perfect match!
                    if (scriptEngineVer == searchEngVer)
                    {
                        bestMatchIdx = i;
                        break;
                    }

                    // found a lower matching script
                    if (scriptEngineVer < searchEngVer)
                    {
                        int difference = searchEngVer - scriptEngineVer;
                        if (difference < diff)
                            diff = difference;

                        //store match
                        bestMatchIdx = i;
                        continue;
                    }
                }


                // no matching script, return the first engine version in the list,
                // then clear all other engine versions from the list to force an update
                int idxToUse;
                if (bestMatchIdx >= 0)
                    idxToUse = bestMatchIdx;
                else if (scriptLst.Count > 0)
                    idxToUse = 0;
                else
                    return null;

                var script = scriptLst[idxToUse];
                scriptLst.Clear();
                scriptLst.Add(script);

                return script;
            }

            /// <summary>
            /// Reads entries with tag suffixes "", "1", "2" and so on until a script tag is
            /// missing, mirroring Write. A missing type tag defaults to Roof. Entries with empty
            /// script text are skipped but still advance the index, and a later entry of the same
            /// type replaces an earlier one through AddScript.
            /// </summary>
            public void Read(InStream stream)
            {
                string sTmp = "";
                stream.ReadField(ATTR_SKT_VALBENIX_ITEMS_USER_DEFAULTS, ref sTmp);
                UserDefaults = sTmp;

                int idx = 0;

                while (true)
                {
                    // append an index to the tag to emulate a repeating element
                    var tagSuffix = (idx == 0) ? "" : idx.ToString();

                    string scriptTmp = "", profileDefaultsScriptTmp = "";
                    int engineVerTmp = 0;

                    if (!stream.ReadEditorText(ref scriptTmp, ATTR_SKT_VALBENIX_ITEMS_SCRIPT + tagSuffix))
                        break;

                    stream.ReadEditorText(ref profileDefaultsScriptTmp, ATTR_SKT_VALBENIX_ITEMS_PROFILE_DEFAULTS + tagSuffix);
                    stream.ReadField(ATTR_SKT_VALBENIX_ITEMS_ENGINE_VER + tagSuffix, ref engineVerTmp);

                    int iScriptType = (int)ScriptType.Roof;
                    stream.ReadField(ATTR_SKT_VALBENIX_ITEMS_SCRIPT_TYPE + tagSuffix, ref iScriptType);
                    var scriptType = (ScriptType) iScriptType;

                    if (scriptTmp.Length > 0)
                    {
                        AddScript(engineVerTmp, scriptTmp, profileDefaultsScriptTmp, scriptType);
                    }

                    ++idx;
                }
            }

            /// <summary>
            /// Numbers entries with one counter across all types, so the suffixes run without gaps
            /// and Read, which stops at the first gap, recovers every entry. User defaults are
            /// written only when non-empty.
            /// </summary>
            public void Write(OutStream stream)
            {
                // always write user defaults if we have some so that we can use them at a later date
                if (!string.IsNullOrEmpty(UserDefaults))
                {
                    stream.WriteField(ATTR_SKT_VALBENIX_ITEMS_USER_DEFAULTS, UserDefaults, false);
                }

                int cnt = 0;
                foreach (var itmLst in _dataList.Values)
                {
                    foreach (var scriptData in itmLst)
                    {
                        string tagSuffix = (cnt == 0) ? "" : cnt.ToString();
                        stream.WriteEditorText(ATTR_SKT_VALBENIX_ITEMS_SCRIPT + tagSuffix, scriptData.Script, false);
                        stream.WriteEditorText(ATTR_SKT_VALBENIX_ITEMS_PROFILE_DEFAULTS + tagSuffix, scriptData.ProfileDefaults, false);
                        stream.WriteField(ATTR_SKT_VALBENIX_ITEMS_ENGINE_VER + tagSuffix, scriptData.EngineVersion, false);
                        stream.WriteField(ATTR_SKT_VALBENIX_ITEMS_SCRIPT_TYPE + tagSuffix, (int) scriptData.ScriptType, false);
                        ++cnt;
                    }
                }
            }
        }

        #endregion ValbenixItemsScript Support

        #endregion Private Members

        /// <summary>
        /// Subscribers get the document code and its current parent grouping ID, and return true to
        /// allow InsertDocIntoGrouping to create the document's grouping element.
        /// </summary>
        public delegate bool ShouldAddToGroupingDelegate(string docCode, int parentGrpID);
    }
}
