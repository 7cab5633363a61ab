/*
 * Turns sketch objects into scripter runtime objects and exposes the runtime's live state
 * (selection, undo/redo, display, computed line items). The constructors build or receive a
 * scripter and then set up the runtime. The private AddObjsToScripter handles each object in turn:
 * it sets the parent association, copies variables, runs type-specific setup and applies any
 * serialized overrides. It then either loads the object into an unstarted runtime or adds and
 * selects it under an undo group. After the loop, a series of passes works across all runtime
 * objects: ridge length, solar panel counts, scaffolding totals, wire-group auto-select,
 * exterior-level links and the provider name. Obsolete variable names are remapped through a
 * lazily built dictionary and a per-object callback.
 */
using System;
using System.IO;

using System.Collections.Generic;
using System.Linq;
using System.Collections;

using Sketch.Sys;
using System.Threading;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.CoreEnumerations;
using Sketch.Data.Res;
using Sketch.Utils;

namespace Sketch.Busi
{
	public partial class ValbenixItemsScripter : ValbenixItemsScripterBase
	{
        /// <summary>
        /// Replaced with a new empty list by ResetScripterRuntime, so any reference a caller kept
        /// from before a reset no longer reflects this scripter.
        /// </summary>
        public System.Collections.Generic.List<SktID> SelectedItemsBackup { get; set; } = new List<SktID>();
        /// <summary>
        /// Each read queries the runtime again and builds a new list, so read it into a local when
        /// it is needed several times.
        /// </summary>
        public ICollection<SktID> CurrSelectedItems
		{
			get
			{
				//Do not use yield here as it is important we clone the list as the user may have this object stored in a variable and the outcome would be unexpected.
                return _scripterRunTime.GetSelectedObjectIDs().Cast<SktID>().ToList();
			}
		}

		/// <summary>
		/// Read live from the runtime on every access. Undo groups opened with
		/// GroupUndoStart/GroupUndoEnd in this class count as single steps here.
		/// </summary>
		public bool CanUndo
		{
			get
			{
				return _scripterRunTime.CanUndo();
			}
		}

		public bool CanRedo
		{
			get
			{
				return _scripterRunTime.CanRedo();
			}
		}

		/// <summary>
		/// Passed straight through from the runtime on every access; nothing is cached on this
		/// side.
		/// </summary>
		public ScripterDisplay DisplayForSelectedObjs
		{
			get
			{
				return _scripterRunTime.GetDisplayForSelectedObjects();
			}
		}

		// ids of the runtime's global objects
		private const long SpecialGlobalsObjectId = 9223372036854775804L;
		/// <summary>
		/// These ids, together with SpecialGlobalsObjectId, are skipped when linking objects to the
		/// exterior level. ImportUserSettingsFromScripter writes into the custom globals object,
		/// and WriteProfileDefaultsToPath serializes the global vars object.
		/// </summary>
		private const long CustomGlobalsObjectId = 9223372036854775805L;
		private const long GlobalVarsObjectId = 9223372036854775806L;

		// idsToChangeType
		private readonly List<SktID> _idsToChangeType = new List<SktID>();

		// idsToRemove
		private readonly List<SktID> _idsToRemove = new List<SktID>();

		// allSktObjs
		private readonly List<Dimensioned> _allSktObjs = new List<Dimensioned>();

		// objCodeCache
		private readonly Dictionary<string, SktID> _objCodeCache = new Dictionary<string, SktID>();

		// facesLowestZList
		private readonly List<Tuple<List<SktID>, double>> _facesLowestZList = new List<Tuple<List<SktID>, double>>();

		// faceIndexDict
		private readonly Dictionary<SktID, int> _faceIndexDict = new Dictionary<SktID, int>();

		// facesCornices
		private readonly List<RoofWireFace> _facesCornices = new List<RoofWireFace>();

		// _valleyMetalLines
		private readonly List<Tuple<PointD, PointD>> _valleyMetalLines = new List<Tuple<PointD, PointD>>();

		// currItemsForAllObjs field
		private IEnumerable<IValbenixItemsLineItem> _currItemsForAllObjs = new List<IValbenixItemsLineItem>();

		// currItemsForSelectedObjs field
		private IEnumerable<IValbenixItemsLineItem> _currItemsForSelectedObjs = new List<IValbenixItemsLineItem>();

		private double _courseOverlap = -1d;

		// CurrItemsForAllObjs Property
		public IEnumerable<IValbenixItemsLineItem> CurrItemsForAllObjs
		{
			// Returns the stored sequence itself, not a copy, unlike CurrSelectedItems.
			get { return _currItemsForAllObjs; }
		}

		// CurrItemsForSlectedObjs Property
		public IEnumerable<IValbenixItemsLineItem> CurrItemsForSlectedObjs
		{
			get { return _currItemsForSelectedObjs; }
		}

		/// <summary>
		/// Hands out the live runtime, so callers can change objects and undo state directly.
		/// </summary>
		public ScripterRuntime ScripterRuntime
		{
			get { return _scripterRunTime; }
		}

        /// <summary>
        /// Copied the same way as CurrSelectedItems, so later selection attempts do not change a
        /// list already returned.
        /// </summary>
        public ICollection<SktID> LastAttemptedSelectedObjIds
        {
            get
            {
                //Do not use yield here as it is important we clone the list as the user may have this object stored in a variable and the outcome would be unexpected.
                return _scripterRunTime.GetLastAttemptedSelectedObjectIDs().Cast<SktID>().ToList();
            }
        }

        #region Public methods

        /// <summary>
        /// _additionalVars and _scriptType are assigned before either setup call runs.
        /// SetupScripter runs only when no scripter is passed in, while SetupScripterRunTime runs
        /// in both cases.
        /// </summary>
        public ValbenixItemsScripter(AppDocument appDoc, ScriptType scriptType, SktID curLevelId, Scripter scripter = null, bool outputOnDemand = false, ScripterVariableCollection additionalVars = null)
            : base(appDoc, scriptType, scripter, outputOnDemand, curLevelId)
        {
            _additionalVars = additionalVars;
            _scriptType = scriptType;

            if (scripter == null)
            {
                SetupScripter();
            }

            SetupScripterRunTime();
        }

        /// <summary>
        /// Builds the scripter from the raw script text and then creates and starts the runtime
        /// itself, instead of calling SetupScripterRunTime. The runtime is started with the name of
        /// the current thread's UI culture.
        /// </summary>
        public ValbenixItemsScripter (string rawScript)
        {
            SetupScripter(rawScript);

            _scripterRunTime = new ScripterRuntime(_scripter, 50, false, false);
            _scripterRunTime.Start(Thread.CurrentThread.CurrentUICulture.Name);
        }

        /// <summary>
        /// The new level id is stored before the runtime is cleaned and set up again. The selection
        /// backup is cleared last, so ids saved against the old runtime are dropped.
        /// </summary>
        public void ResetScripterRuntime(SktID curLevelId)
		{
            _curLevelId = curLevelId;
            CleanScripterRuntime();
            SetupScripterRunTime();
            SelectedItemsBackup = new List<SktID>();
        }

		public Scripter GetScripter()
		{
			return _scripter;
		}

		/// <summary>
		/// Keeps only the keys of the id-to-name map. Each object therefore appears once even if
		/// several calc lines refer to it; for example, two lines naming the same object give a
		/// single id. The order follows the dictionary's enumeration.
		/// </summary>
		public List<SktID> GetObjIdsFromCalc(List<IValbenixItemsLineItem> objCalcs)
		{
			// this fills the dictionary with object names mapped to their proper ids in the scripter
			Dictionary<SktID, string> objIdToObjNameDictionary = GetObjIdsVarsFromCalc(objCalcs);
			List<SktID> objIds = new List<SktID>(objIdToObjNameDictionary.Count);
			foreach (KeyValuePair<SktID,string> kvp in objIdToObjNameDictionary)
			{
				objIds.Add(kvp.Key);
			}
			return objIds;
		}

		/// <summary>
		/// Works in two steps: it gathers the object names used by the calcs, then resolves those
		/// names to scripter ids.
		/// </summary>
		public Dictionary<SktID, string> GetObjIdsVarsFromCalc(List<IValbenixItemsLineItem> objCalcs)
		{
			// this fills the dictionary with object names mapped to their proper ids in the scripter
			Dictionary<string, string> objNamesDictionary = GetObjectNamesFromCalcs(objCalcs);
			return GetObjectIdsFromNames(objNamesDictionary);
		}

        /// <summary>
        /// Ids that do not resolve to a sketch object are skipped without error. Each resolved
        /// object is cached before the whole list goes to the private overload. An empty list still
        /// runs that overload's post-loop passes.
        /// </summary>
        public void AddObjsToScripter(List<SktID> objIds, bool scripterRuntimeIsStarted = false)
        {
            List <Dimensioned> objList = new List<Dimensioned>(objIds.Count);
            foreach (SktID id in objIds)
            {
                Dimensioned obj = GetSktObjById(id);
                if (obj != null)
                {
                    AddSketchObjectToCache(obj);
                    objList.Add(obj);
                }
            }
            AddObjsToScripter(objList, scripterRuntimeIsStarted);
        }

		/// <summary>
		/// Simply delegates to ResetScripterRuntime.
		/// </summary>
		public void ResetScripter(SktID curLevelId)
		{
            ResetScripterRuntime(curLevelId);
		}

		/// <summary>
		/// Does nothing if the defaults scripter has no runtime object, or if the custom globals
		/// object is missing; in either case the document is not updated. Otherwise the defaults
		/// are serialized once and deserialized into the globals object, followed by a full
		/// refresh. Both happen inside one undo group, so a single undo reverts them. The same
		/// string is then stored on the current document.
		/// </summary>
		public void ImportUserSettingsFromScripter(ValbenixItemsUserDefaultsScripter userDefaultsScripter)
		{
			ScripterRuntimeObject defaultsObj = userDefaultsScripter.GetUserDefRunTimeObj();
			if (defaultsObj == null)
				return;

			if (_scripterRunTime.TryGetObjectInternal(CustomGlobalsObjectId, out ScripterRuntimeObject globalVars))
			{
				_scripterRunTime.GroupUndoStart(true);

				string defaultsSerializedString = defaultsObj.Serialize();

				globalVars.Deserialize(defaultsSerializedString);
				_scripterRunTime.FullRefresh();

				_scripterRunTime.GroupUndoEnd(true);

				_appDoc.SetValbenixItemUserDefaultsOnCurrDoc(defaultsSerializedString);
			}
		}

		/// <summary>
		/// A null or empty path falls back to the user's Documents folder. File.WriteAllText
		/// overwrites any existing file, and IO exceptions are not caught here. Nothing is written
		/// if the global vars object is absent.
		/// </summary>
		public void WriteProfileDefaultsToPath(string path)
		{
			if (_scripterRunTime.TryGetObjectInternal(GlobalVarsObjectId, out ScripterRuntimeObject globalVars))
			{
				if (String.IsNullOrEmpty(path))
					path = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
				File.WriteAllText(Path.Combine(path, PROFILE_DEFAULTS_FILE_NAME), globalVars.Serialize());
			}
		}
		#endregion		

		#region Private methods

		// AddAllObjsToScripter
		private void AddAllObjsToScripter()
		{
			// initialize cache
			RecreatbrimeRelObjCache();

			// get all the objects
			List<Dimensioned> allSktObjs = GetAllSktObjs();

			// determine the lowest vertices for each roofWireFace before roofWireFaces are converted to MBP type
			SetLowestPointsForEachFace();

			// gather valley metal lines before any roofWireFaces are converted to MBP type
			GatherValleyMetalLines(allSktObjs);

			// add the collection - this call assumes we only want to add all the items from scratch and the script runtime is not started
			AddObjsToScripter(allSktObjs);

			// clears the sketch object cache
			RecreatbrimeRelObjCache();
		}

		/// <summary>
		/// Built only once; later calls return at the null check. Keys are upper-cased, and several
		/// obsolete names share a target; for example, the door width and window width names both
		/// map to "LF". Because the indexer is used, a repeated key overwrites instead of throwing.
		/// </summary>
		private void InitializeObsoleteVariableDictIfNeeded()
		{
			if (_obsoleteVarNameDict != null)
				return;

			_obsoleteVarNameDict = new Dictionary<string, string>();
			_obsoleteVarNameDict[DEPRECATED_SCRIPT_VAR_DOOR_WIDTH.ToUpper()] = "LF";
			_obsoleteVarNameDict[DEPRECATED_SCRIPT_VAR_WINDOW_WIDTH.ToUpper()] = "LF";
			_obsoleteVarNameDict[DEPRECATED_SCRIPT_VAR_GATE_LENGTH.ToUpper()] = "LF";
			_obsoleteVarNameDict[DEPRECATED_SCRIPT_VAR_DOOR_AREA.ToUpper()] = "SF";
			_obsoleteVarNameDict[DEPRECATED_SCRIPT_VAR_WINDOW_AREA.ToUpper()] = "SF";
			_obsoleteVarNameDict[DEPRECATED_SCRIPT_VAR_SECTOR_AREA.ToUpper()] = "SF";
			_obsoleteVarNameDict[DEPRECATED_SCRIPT_VAR_WALL_VENT_AREA.ToUpper()] = "SF";
			_obsoleteVarNameDict[DEPRECATED_SCRIPT_VAR_EXT_SURFACE_AREA.ToUpper()] = "SF";
			_obsoleteVarNameDict[DEPRECATED_SCRIPT_VAR_FENCE_AREA.ToUpper()] = "SF";
			_obsoleteVarNameDict[DEPRECATED_SCRIPT_VAR_DECK_AREA.ToUpper()] = "SF";
			_obsoleteVarNameDict[DEPRECATED_SCRIPT_VAR_WALL_SURFACE_AREA.ToUpper()] = "SF";
			_obsoleteVarNameDict[DEPRECATED_SCRIPT_VAR_DECK_RAIL_AREA.ToUpper()] = "SF";
			_obsoleteVarNameDict[DEPRECATED_SCRIPT_VAR_GATE_AREA.ToUpper()] = "SF";
			_obsoleteVarNameDict[DEPRECATED_SCRIPT_VAR_ROOM_WALL_AREA.ToUpper()] = "W";
			_obsoleteVarNameDict[DEPRECATED_SCRIPT_VAR_ROOM_CEILING_AREA.ToUpper()] = "C";
			_obsoleteVarNameDict[DEPRECATED_SCRIPT_VAR_ROOM_CEILING_PERIMITER.ToUpper()] = "PC";
			_obsoleteVarNameDict[DEPRECATED_SCRIPT_VAR_WALL_SURFACE_CEILING_LENGTH.ToUpper()] = "PC";
			_obsoleteVarNameDict[DEPRECATED_SCRIPT_VAR_ROOM_VOLUME.ToUpper()] = "V";
			_obsoleteVarNameDict[DEPRECATED_SCRIPT_VAR_ZONE_VOLUME.ToUpper()] = "V";
			_obsoleteVarNameDict[DEPRECATED_SCRIPT_VAR_DOOR_PERIMETER.ToUpper()] = "P";
			_obsoleteVarNameDict[DEPRECATED_SCRIPT_VAR_WINDOW_PERIMETER.ToUpper()] = "P";
			_obsoleteVarNameDict[DEPRECATED_SCRIPT_VAR_LINE_LENGTH.ToUpper()] = "LF";
			_obsoleteVarNameDict[DEPRECATED_SCRIPT_VAR_FENCE_LENGTH.ToUpper()] = "LF";
			_obsoleteVarNameDict[DEPRECATED_SCRIPT_VAR_DECK_RAIL_LENGTH.ToUpper()] = "LF";
			_obsoleteVarNameDict[DEPRECATED_SCRIPT_VAR_DECK_PERIMETER.ToUpper()] = "PF";
			_obsoleteVarNameDict[DEPRECATED_SCRIPT_VAR_WALL_SURFACE_FLOOR_LENGTH.ToUpper()] = "PF";
			_obsoleteVarNameDict[DEPRECATED_SCRIPT_VAR_PARAPET_CAP_LEN.ToUpper()] = "PCL";
			_obsoleteVarNameDict[DEPRECATED_SCRIPT_VAR_CABINET_LENGTH.ToUpper()] = "LL";
			_obsoleteVarNameDict[DEPRECATED_SCRIPT_VAR_FENCE_HEIGHT.ToUpper()] = "HH";
			_obsoleteVarNameDict[DEPRECATED_SCRIPT_VAR_DECK_RAIL_HEIGHT.ToUpper()] = "HH";
			_obsoleteVarNameDict[DEPRECATED_SCRIPT_VAR_EXT_SURFACE_TRIM_BOTTOM.ToUpper()] = "TRMB";
			_obsoleteVarNameDict[DEPRECATED_SCRIPT_VAR_EXT_SURFACE_TRIM_TOP.ToUpper()] = "TRMT";
			_obsoleteVarNameDict[DEPRECATED_SCRIPT_VAR_EXT_SURFACE_TRIM_CORNER.ToUpper()] = "TRMC";
			_obsoleteVarNameDict[DEPRECATED_SCRIPT_VAR_EXT_SURFACE_TRIM_SIDE.ToUpper()] = "TRMS";
			_obsoleteVarNameDict[DEPRECATED_SCRIPT_VAR_STAIRS_TREAD_COUNT.ToUpper()] = "TC";
			_obsoleteVarNameDict[DEPRECATED_SCRIPT_VAR_STAIRS_RISER_COUNT.ToUpper()] = "RC";
			_obsoleteVarNameDict[DEPRECATED_SCRIPT_VAR_LINE_OVERHANG.ToUpper()] = "OVR";
			_obsoleteVarNameDict[DEPRECATED_SCRIPT_VAR_OPENING_HEADER_LENGTH.ToUpper()] = "OHL";
			_obsoleteVarNameDict[DEPRECATED_SCRIPT_VAR_EXT_SURFACE_OPENINGS_HEADER.ToUpper()] = "OHL";
			_obsoleteVarNameDict[DEPRECATED_SCRIPT_VAR_OPENING_FOOTER_LENGTH.ToUpper()] = "OFL";
			_obsoleteVarNameDict[DEPRECATED_SCRIPT_VAR_EXT_SURFACE_OPENINGS_FOOTER.ToUpper()] = "OFL";
			_obsoleteVarNameDict[DEPRECATED_SCRIPT_VAR_OPENING_LEGS_LENGTH.ToUpper()] = "OLL";
			_obsoleteVarNameDict[DEPRECATED_SCRIPT_VAR_EXT_SURFACE_OPENINGS_LEGS.ToUpper()] = "OLL";
			_obsoleteVarNameDict[DEPRECATED_SCRIPT_VAR_DOOR_HEIGHT.ToUpper()] = "WOH";
			_obsoleteVarNameDict[DEPRECATED_SCRIPT_VAR_WINDOW_HEIGHT.ToUpper()] = "WOH";
			_obsoleteVarNameDict[DEPRECATED_SCRIPT_VAR_GATE_HEIGHT.ToUpper()] = "WOH";
			_obsoleteVarNameDict[DEPRECATED_SCRIPT_VAR_LINE_ABOVE_GROUND.ToUpper()] = "DAG";
			_obsoleteVarNameDict[DEPRECATED_SCRIPT_VAR_WALL_VENT_HEIGHT.ToUpper()] = "VAH";
			_obsoleteVarNameDict[DEPRECATED_SCRIPT_VAR_WALL_VENT_WIDTH.ToUpper()] = "VAW";
			_obsoleteVarNameDict[DEPRECATED_SCRIPT_VAR_CABINET_AFFECTED_LENGTH.ToUpper()] = "LOAA";
			_obsoleteVarNameDict[DEPRECATED_SCRIPT_VAR_ROOM_AFFECTED_AREA.ToUpper()] = "TAA";
			_obsoleteVarNameDict[DEPRECATED_SCRIPT_VAR_ROOM_AFFECTED_FLOOR_AREA.ToUpper()] = "FAA";
			_obsoleteVarNameDict[DEPRECATED_SCRIPT_VAR_ROOM_AFFECTED_WALL_AREA.ToUpper()] = "WAA";
			_obsoleteVarNameDict[DEPRECATED_SCRIPT_VAR_WALL_SURFACE_AFFECTED_AREA.ToUpper()] = "WAA";
			_obsoleteVarNameDict[DEPRECATED_SCRIPT_VAR_ROOM_AFFECTED_CEILING_AREA.ToUpper()] = "CAA";
			_obsoleteVarNameDict[DEPRECATED_SCRIPT_VAR_ROOM_LINEAR_AFFECTED_AREA.ToUpper()] = "LAA";
			_obsoleteVarNameDict[DEPRECATED_SCRIPT_VAR_WALL_SURFACE_LINEAR_AFFECTED_AREA.ToUpper()] = "LAA";
			_obsoleteVarNameDict[DEPRECATED_SCRIPT_VAR_ROOM_TACKLESS_STRIP.ToUpper()] = "TSL";
			_obsoleteVarNameDict[DEPRECATED_SCRIPT_VAR_ROOM_TACKLESS_STRIP_GUARD.ToUpper()] = "TSG";
			_obsoleteVarNameDict[DEPRECATED_SCRIPT_VAR_ROOM_CONTAINMENT_BARRIER_LENGTH.ToUpper()] = "CBL";
			_obsoleteVarNameDict[DEPRECATED_SCRIPT_VAR_ROOM_CONTAINMENT_BARRIER_HEIGHT.ToUpper()] = "CBH";
			_obsoleteVarNameDict[DEPRECATED_SCRIPT_VAR_WALL_SURFACE_ARC_RADIUS.ToUpper()] = "AR";
		}

		/// <summary>
		/// The dictionary uses the default case-sensitive comparer and its keys are upper case, so
		/// a lookup succeeds only for an upper-case name. Names that match neither the dictionary
		/// nor the two special cases, and ids with no sketch object, are returned unchanged. This
		/// relies on InitializeObsoleteVariableDictIfNeeded having run first.
		/// </summary>
		private string RemapObsoleteVariablesCallback(long id, string variable)
		{
			// handle the simple dictionary case first. This is a much more efficient and faster way to determine what we're dealing with versus asking for each var
			// because that would each time recheck what type the object is.
			if (_obsoleteVarNameDict.ContainsKey(variable))
			{
				return _obsoleteVarNameDict[variable];
			}
			else
			{
				// these tests basically duplicate the work we use to have to determine these variables for each and every type.
				// However, we only run this func if the object is out of date. So chances are we only deal with one of these types
				// at most maybe two or 3 times per equation and most files have no out of date data.
				Dimensioned dimed = GetSktObjById((SktID)id);
				if (dimed != null)
				{
					// The result depends on the object's type. The old room floor area name
					// becomes "SF" for a Sector and "F" for anything else; the old room floor
					// perimeter name becomes "LF" for a Sector and "PF" otherwise.
					if (variable.Equals(DEPRECATED_SCRIPT_VAR_ROOM_FLOOR_AREA.ToUpper()))
					{
						if (dimed.IsA(TypeID.Sector))
							return "SF";
						else
							return "F";
					}

					if (variable.Equals(DEPRECATED_SCRIPT_VAR_ROOM_FLOOR_PERIMITER.ToUpper()))
					{
						if (dimed.IsA(TypeID.Sector))
							return "LF";
						else
							return "PF";
					}
				}
			}
			return variable;
		}

		// AddObjsToScripter
		private void AddObjsToScripter(List<Dimensioned> objList, bool scripterRuntimeIsStarted = false)
		{
			// this is return for the scripter object factory
			Dictionary<SktID, double> idToValueDictionary = new Dictionary<SktID, double>();

			// used for determining parentage in case of recreation of roofParts
			Dictionary<SktID, SktID> idToWireFrameGroupID = new Dictionary<SktID, SktID>();

			// equation to be returned created using the roofWireFace ids to help determine length for line segments
			Dictionary<SktID, LineSeg> exteriorSurfaceEquationDict = new Dictionary<SktID, LineSeg>();
			Dictionary<SktID, LineSeg> idsToLineSegDict = new Dictionary<SktID, LineSeg>();

			// Each object is sanitized before its scripter type name is computed. The loop exits
			// early on the first add or load failure, which also skips every post-loop pass.
			foreach (var dimObj in objList)
			{
				SanitizbrimeRelObject(dimObj);

				SktID id = dimObj.ID;
				string objTypeName = GetPiObjScripterNameType(dimObj);

				// Objects whose type name is not a legal master type are skipped completely: no
				// runtime object is built and they are never loaded.
				if (_scripter.MasterObjectTypeIsLegal(objTypeName))
				{
					// The runtime id is the sketch id cast to long. Later
					// TryGetObjectInternal((long)id) lookups rely on this to find the object.
					ScripterRuntimeObject scripterObj = new ScripterRuntimeObject((long)id, objTypeName);
                    bool ignoreObj = false;

					// association
					scripterObj.Selected = false;
					// Uses the nearest RoofWireFrameGroup ancestor. When there is none, parentId
					// stays 0 and no group association is set.
					Base parent = dimObj.GetFirstParentOfType(TypeID.RoofWireFrameGroup);
					SktID parentId = 0;
					if (parent != null)
					{
						// Roof wire group
						parentId = parent.ID;
						scripterObj.SetAssociation((long)parentId, SCRIPT_ASSOC_GROUP);
					}

					// The dictionary is built before the callback is attached, so the callback
					// never finds it null.
					InitializeObsoleteVariableDictIfNeeded();
					scripterObj.RemapObsoleteVariables = RemapObsoleteVariablesCallback;

					// Variables being added
					dimObj.GetVariables(out SketchVars objVars, true, null, false, false, true);
					// AddOrChangeVar means a later variable with the same name overwrites an
					// earlier one. The element type and material are added after the loop whether
					// or not any variables came back.
					if (objVars != null)
					{
						for (int i = 0; i < objVars.Count; i++)
						{
							// this will update the numeric variables
							KeyValuePair<string, double> kvp = objVars[i];
							scripterObj.ExternalVars.AddOrChangeVar(kvp.Key, kvp.Value);
						}
					}
					scripterObj.ExternalVars.AddVar(SCRIPT_VAR_PIELEMENTTYPE, dimObj.PIElementType);
					scripterObj.ExternalVars.AddVar(SCRIPT_VAR_PIMATERIAL, dimObj.PIMaterial);

					// Each setup helper may set ignoreObj, which keeps the object out of the
					// runtime even though it was fully built. For a Level, only the one whose type
					// name is the exterior type becomes _exteriorlevID. A wire frame group gets
					// the roof major type only when it has a group ancestor.
					switch (dimObj.SketchType)
					{
						case TypeID.Level:
							if (objTypeName == SCRIPT_MT_EXTERIOR)
							{
								_exteriorlevID = id;
							}
							break;
						case TypeID.RoofWireFrameGroup:
							if (parent != null)
							{
								scripterObj.ExternalVars.AddVar(SCRIPT_VAR_MAJOR_TYPE, SCRIPT_ANS_MAJOR_TYPE_ROOF);
							}
							break;
						case TypeID.RoofWireFace:
							// this one doesn't get the association type
							RoofWireFace roofWireFace = dimObj as RoofWireFace;
							SetupRoofWireFaceRuntimeObj(roofWireFace, scripterObj, objTypeName, ref ignoreObj);
							break;
						case TypeID.RoofWireLine:
							RoofWireLine roofWireLine = dimObj as RoofWireLine;
							SetupRoofWireLineRuntimeObj(roofWireLine, scripterObj, idsToLineSegDict, ref ignoreObj);
							break;
						case TypeID.WallOpening:
							WallOpening op = dimObj as WallOpening;
							SetupWallOpeningRuntimeObj(op, scripterObj, objTypeName, ref ignoreObj);
							break;
						case TypeID.RefPoint:
							RefPoint pt = dimObj as RefPoint;
							SetupRefPointRuntimeObj(pt, scripterObj, objTypeName, ref ignoreObj);
							break;
						case TypeID.RefLine:
							RefLine line = dimObj as RefLine;
							// RefLine setup receives idToValueDictionary, which
							// ReduceRidgeLenByRidgeVentsLen consumes after the loop.
							SetupRefLineRuntimeObj(line, scripterObj, objTypeName, idToValueDictionary, ref ignoreObj);
							break;
						case TypeID.Sector:
							Sector sec = dimObj as Sector;
							// Sector setup receives the same object-to-group map that the load
							// branch fills, so entries from both end up in
							// SetAutoSelectForWireGroup.
							SetupSectorRuntimeObj(sec, scripterObj, objTypeName, idToWireFrameGroupID, ref ignoreObj);
							break;
						case TypeID.ExteriorSurface:
							ExteriorSurface ext = dimObj as ExteriorSurface;
							SetupExteriorSurfaceRuntimeObj(ext, scripterObj, objTypeName, exteriorSurfaceEquationDict, ref ignoreObj);
							break;
						case TypeID.MaterialShape:
							SetupMaterialShapeRuntimeObj(dimObj as MaterialShape, scripterObj, ref ignoreObj);
							break;
						case TypeID.Fence:
							SetupFenceRuntimeObj(dimObj as Fence, scripterObj, ref ignoreObj);
							break;
						case TypeID.Room:
							SetupRoomRuntimeObj(dimObj as Room, scripterObj, ref ignoreObj);
							break;
						case TypeID.Staircase:
							SetupStaircaseRuntimeObj(dimObj as Staircase, scripterObj, ref ignoreObj);
							break;
						case TypeID.Deck:
							SetupDeckRuntimeObj(dimObj as Deck, scripterObj, ref ignoreObj);
							break;
						case TypeID.WallSurface:
							WallSurface wallSurf = dimObj as WallSurface;
							SetupWallSurfaceRuntimeObj(wallSurf, scripterObj, objTypeName, ref ignoreObj);
							break;
						case TypeID.WaterMitigationZone:
							WaterMitigationZone zone = dimObj as WaterMitigationZone;
							SetupZoneRuntimeObj(zone, scripterObj, objTypeName, ref ignoreObj);
							break;
						case TypeID.Structure:
							Structure structure = dimObj as Structure;
							SetupStructureRuntimeObj(structure, scripterObj, objTypeName, ref ignoreObj);
							break;
						default:
							break;
					}

					// Runs after the type-specific setup so the serialized string below can still
					// override anything set up to this point.
					FillAdditionalData(scripterObj, dimObj);

					// add serialized data from the ana
					// This Is for actually overriding the scripted or defaulted variables/selection groups/containers with what was serialized from the Ana.
                    if (dimObj.ScripterSerializedString != null)
                    {
                        scripterObj.Deserialize(dimObj.ScripterSerializedString);
                    }

                    // When the runtime is started, each object gets its own undo group. The
                    // finally block closes the group even on the early return after an add error.
                    // A successfully added object becomes the new selection.
                    if (scripterRuntimeIsStarted)
                    {
                        _scripterRunTime.GroupUndoStart(true);
                        try
                        {
                            if (!ignoreObj)
                            {
                                ScripterError objError = _scripterRunTime.AddObject(scripterObj);
                                if (objError.ErrorType != ScripterErrorType.None)
                                {
                                    Undo();
                                    ScriptError(objError, "Object failed to be added");
                                    return;
                                }

                                List<SktID> objId = new List<SktID>();
                                objId.Add(id);
                                ChangeSelectionInScripter(objId, true, ScripterRuntime.ChangeSelectionBehavior.AcceptNewSelectionWithNoModifications);
                            }
                        }
                        finally
                        {
                            _scripterRunTime.GroupUndoEnd(true);
                        }
                    }
                    else
                    {
                        // When the runtime is not started, objects are loaded without undo
                        // grouping. A load failure reports the error and returns, leaving objects
                        // loaded so far in place.
                        if (!ignoreObj)
                        {
                            // If loading failed, reset the scripter
                            if (_scripterRunTime.LoadObject(scripterObj) != ScripterErrorType.None)
                            {
                                ScriptError(null, "Object failed to load");
                                return;
                            }

                            // Only loaded objects are recorded, and an object is never mapped to
                            // itself as its own group. This map is filled only on this path, so a
                            // started runtime passes an empty map to SetAutoSelectForWireGroup.
                            if (parent != null && id != parentId)
                            {
                                idToWireFrameGroupID.Add(id, parentId);
                            }
                        }
                    }
				}
			}

			// should always find something since there is always a level zero but if we touch that ball pit up top...
			if (_exteriorlevID == 0)
			{
				// just default to the first level
				_exteriorlevID = CurrentDoc.GetAllLevels().First().ID;
			}

			// These passes run over the whole runtime, not just the objects added in this call.
			// SetConnectionsForExteriorLevel and SetScaffoldingCounts depend on _exteriorlevID
			// being settled just above.
			ReduceRidgeLenByRidgeVentsLen(idToValueDictionary);
			SetRoofPanelSystemCounts();
			SetScaffoldingCounts();
			SetAutoSelectForWireGroup(idToWireFrameGroupID);
			SetConnectionsForExteriorLevel();
			AddProviderNameVariable();
		}

		/// <summary>
		/// Registers each object as auto-select on its group's runtime object. A pair whose group
		/// is not in the runtime is skipped.
		/// </summary>
		private void SetAutoSelectForWireGroup(Dictionary<SktID, SktID> idToWireFrameGroupID)
		{
			foreach (var kvp in idToWireFrameGroupID)
			{
				SktID objID = kvp.Key;
				SktID groupID = kvp.Value;

				// get the ana object that is the wiregroup
				if (_scripterRunTime.TryGetObjectInternal((long)groupID, out ScripterRuntimeObject anaObjWg))
				{
					anaObjWg.SetAutoSelectIDs((long)objID);
				}
			}
		}

		// can't forget this bad puppy
		private void SetConnectionsForExteriorLevel()
		{
			// Without a runtime object for the exterior level there is nothing to link, so the
			// method returns.
			if (!_scripterRunTime.TryGetObjectInternal((long)_exteriorlevID, out ScripterRuntimeObject anaExtObj))
				return;

            // Every other non-global object is associated with the exterior level as "EXTERIOR".
            // Every one except structure types is added to the level's auto-select. If the lookup
            // fails, anaObj is null, and the id is still added to auto-select.
            foreach (long anaId in _scripterRunTime.GetAllObjectIDs())
			{
				if ((anaId != (long)_exteriorlevID) && // do not include self
                    (anaId != SpecialGlobalsObjectId) && // do not include the runtime's global objects
                    (anaId != GlobalVarsObjectId) &&
                    (anaId != CustomGlobalsObjectId))
				{
					if (_scripterRunTime.TryGetObjectInternal(anaId, out ScripterRuntimeObject anaObj))
					{
						anaObj.SetAssociation((long)_exteriorlevID, "EXTERIOR");
					}

					if ((anaObj == null) || !anaObj.IsType(SCRIPT_MT_STRUCTURE))
					{
						anaExtObj.SetAutoSelectIDs(anaId);
					}
				}
			}
		}

		/// <summary>
		/// The provider variable is always defined. It holds the upper-cased provider name only
		/// when the exterior level has a positive ImportID and Host.GetMeasurement succeeds; every
		/// other path writes an empty string. The measurement type is Property for PI-imported
		/// levels and Unknown otherwise.
		/// </summary>
		private void AddProviderNameVariable()
		{
			if (GetSktObjById(_exteriorlevID) is Level level)
			{
				int provID = level.ImportID;
				if (provID > 0)
				{
					MeasurementType type = level.IsPiImported ? MeasurementType.Property : MeasurementType.Unknown;
					if (Host.GetMeasurement(provID, out _, out string provName, type, out MeasurementStatus status))
					{
						_scripterRunTime.ExternalGlobalVars.AddVar(SCRIPT_VAR_DOC_PROVIDER_NAME, provName.ToUpper());
						return;
					}
				}
			}

			_scripterRunTime.ExternalGlobalVars.AddVar(SCRIPT_VAR_DOC_PROVIDER_NAME, string.Empty);
		}

		// the collection dictionaries will iterate through all the ana objects and for all the solar panels (type) will find them and add them in the dictionaries
		// roof Part group id is the key, then the next three numbers are the counts for the different panel types, also put in the group, or tossed for this round
		private void SetRoofPanelSystemCounts()
		{
			// All three maps are keyed by roof part group id. Groups are zeroed during the same
			// pass that gathers panel data, but the gathered counts are applied only after the
			// loop. The zeroing therefore cannot overwrite them, whatever order the ids come in.
			Dictionary<SktID, int> roofPartGroupIdToNumSolarPanelDict = new Dictionary<SktID, int>();
			Dictionary<SktID, int> roofPartGroupIdToNumSolarPanelWHDict = new Dictionary<SktID, int>();
			Dictionary<SktID, int> roofPartGroupIdToReplaceDict = new Dictionary<SktID, int>();

            foreach (long anaID in _scripterRunTime.GetAllObjectIDs())
			{
				if (_scripterRunTime.TryGetObjectInternal(anaID, out ScripterRuntimeObject scriptObj))
				{
					if (scriptObj.IsType(SCRIPT_MT_SOLAR_PANEL))
					{
						AccumRoofPanelInfo(scriptObj, roofPartGroupIdToNumSolarPanelDict, roofPartGroupIdToNumSolarPanelWHDict, roofPartGroupIdToReplaceDict);
					}
					else if (scriptObj.IsType(SCRIPT_MT_ROOF_WIRE_GROUP))
					{
						if (_scripterRunTime.TryGetObjectInternal((long)anaID, out ScripterRuntimeObject anaObjWG))
						{
							anaObjWG.ExternalVars.AddOrChangeVar(SCRIPT_VAR_BUILDING_NUM_SOLOR_PANELS, 0);
                            anaObjWG.ExternalVars.AddOrChangeVar(SCRIPT_VAR_BUILDING_NUM_SOLAR_PANELS_REPLACED, 0);
                            anaObjWG.ExternalVars.AddOrChangeVar(SCRIPT_VAR_BUILDING_NUM_SOLAR_WH_REPLACED, 0);
						}
					}
				}
			}

			SetRoofPanelCountForGroups(roofPartGroupIdToNumSolarPanelDict, roofPartGroupIdToNumSolarPanelWHDict, roofPartGroupIdToReplaceDict);
		}

		/// <summary>
		/// Sums and takes the maximum of the scaffolding-section answers on exterior surfaces. The
		/// type name is compared case-insensitively, and only answers that parse as a double count.
		/// For example, answers 3, 5 and an unparseable value give a total of 8 and a largest of 5.
		/// </summary>
		private void SetScaffoldingCounts()
		{
			double totalScaffolding = 0;
			double largestScaffolding = 0;

            foreach (long anaID in _scripterRunTime.GetAllObjectIDs())
			{
				if (_scripterRunTime.TryGetObjectInternal(anaID, out ScripterRuntimeObject scriptObj))
				{
					// get the requirement for scaffolding section from each exterior
					if ((string.Compare(scriptObj.Type, SCRIPT_MT_EXTERIOR_SURFACE, StringComparison.OrdinalIgnoreCase) == 0) &&
                        scriptObj.TryGetAnswer(SCRIPT_QUEST_EXT_SURF_NUM_SCAFFOLDING_SECTIONS, out ScripterRunTimeAnswer scaffoldingSection) &&
                        double.TryParse(scaffoldingSection.Value, out double sections))
					{
						totalScaffolding += sections;
						// The largest value starts at 0, so it stays 0 when no surface has a
						// positive count.
						if (sections > largestScaffolding)
							largestScaffolding = sections;
					}
				}
			}

			// Both results go onto the exterior level as numeric answers. If no surface qualified,
			// both are written as 0.
			if (_scripterRunTime.TryGetObjectInternal((long)_exteriorlevID, out ScripterRuntimeObject anaObj))
			{
				anaObj.AddOrChangeNumericAnswer(SCRIPT_VAR_EXT_TOTAL_SCAFFOLDING_SECTIONS, totalScaffolding, false);
				anaObj.AddOrChangeNumericAnswer(SCRIPT_VAR_EXT_LARGEST_SCAFFOLDING_SECTIONS, largestScaffolding, false);
			}
		}
		#endregion

	} // class
} // namespace
