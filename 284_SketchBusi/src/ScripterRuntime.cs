using Sketch.Busi.Data;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Sketch.Interface;
using System.Globalization;

namespace Sketch.Busi
{
	public class ScripterRuntime
	{
		/// <summary>
		/// Written by every display refresh: true when the rebuilt merged display differed from the
		/// previous one and RefreshDisplayFinished was raised, false when it compared equal;
		/// untouched while refreshes are suspended, because the display is not rebuilt then.
		/// </summary>
		public bool DisplayChange { get; set; }

		/// <summary>
		/// Lookup signature for variables: returns false for an undefined name and otherwise hands
		/// the value back through retValue.
		/// </summary>
		public delegate bool EvalVarFunc(string variable, out object retValue);
		/// <summary>
		/// Joined to a question's full runtime name to form the external-variable key for an
		/// externally supplied default; for question SIZE.WIDTH the key is DEFAULT_SIZE.WIDTH.
		/// SetDefaultChoice and ProcessDefault read it from the object's ExternalVars.
		/// </summary>
		public const string DEFAULT_PREFIX = "DEFAULT_";
		private const string EXPRESSION_PREFIX_MAP = "MAP";

		/// <summary>
		/// Compiled script supplying filters, functions, the global and output sections, master
		/// object types and master associations; every pass in this class walks its trees.
		/// </summary>
		private readonly Scripter _scripter;
		/// <summary>
		/// Live objects keyed by ID. Undo and Redo replace this reference with the snapshot's
		/// collection, so any reference taken before those calls no longer points at live state
		/// afterwards.
		/// </summary>
		private ScripterRuntimeObjects _objects = new ScripterRuntimeObjects();
		/// <summary>
		/// Created lazily by ExternalGlobalVars; SetData statements in the global section write
		/// string values into it.
		/// </summary>
		private ScripterVariableCollection _globalVars;
		/// <summary>
		/// Filled by Map statements in the global section with uppercased keys; GetExpressionValue
		/// looks the uppercased string result of a map expression up here.
		/// </summary>
		private readonly Dictionary<string, string> _globalMap = new Dictionary<string, string>();
		/// <summary>
		/// Answer names that CopyAnswers neither copies nor clears, filled by CopyException
		/// statements in the global section; HashSet lookup is exact and case-sensitive.
		/// </summary>
		private readonly HashSet<string> _copyExceptions = new HashSet<string>();
        /// <summary>
        /// Becomes true only after the global section ran without error; LoadObject works only
        /// while it is false, the editing methods only once it is true.
        /// </summary>
        private bool _started;
		/// <summary>
		/// Merged display for the current selection, replaced by every RefreshDisplay. It stays
		/// null until the first refresh runs unsuspended, and undo/redo snapshots read its user
		/// collapse states.
		/// </summary>
		private ScripterDisplay _currentDisplay;
		/// <summary>
		/// Last aggregated output; GenerateOutput swaps it only when the new output differs, and
		/// FullRefresh nulls it so RefreshOutputData cannot take its early return.
		/// </summary>
		private ScripterOutput _currentOutput;
		/// <summary>
		/// Proposed selection that ChangeSelectionForObjects tested or refused; reset to null at
		/// the start of every call that passes ID validation and returned by
		/// GetLastAttemptedSelectedObjectIDs.
		/// </summary>
		private ICollection<long> _lastAttemptedSelections;
		/// <summary>
		/// IDs touched since the last OperationFinished event; Refresh uses it to pick the objects
		/// whose defaults and output get rebuilt. Default passes add to it from several threads, so
		/// writes go through the lock in AddToChangedObjectsList.
		/// </summary>
		private readonly HashSet<long> _changedObjectsSinceLastOperation = new HashSet<long>();
		/// <summary>
		/// Nesting depth of SuspendRefreshStart calls; while nonzero, Refresh applies defaults but
		/// skips display and output, and SaveUndo pushes nothing.
		/// </summary>
		private int _suspendRefreshLevel;
		/// <summary>
		/// Set by a Refresh that ran while suspended, so the outermost SuspendRefreshEnd knows a
		/// refresh is owed.
		/// </summary>
		private bool _refreshRequiredFromSuspend;
		/// <summary>
		/// Changed IDs collected across suspended refreshes, replayed into the changed set by
		/// SuspendRefreshEnd.
		/// </summary>
		private readonly HashSet<long> _changedObjectsDuringSuspend = new HashSet<long>();
		/// <summary>
		/// Cached association levels from GetRunSetsForSettingDefaults; set to null whenever
		/// objects are added, removed or swapped by undo/redo so the next default pass rebuilds
		/// them.
		/// </summary>
		private List<List<long>> _objectSets;
		/// <summary>
		/// Capacity for both the undo stack and the lazily created redo stack.
		/// </summary>
		private readonly int _undoCapacity;
		private bool _showDisabledQuestions;
		/// <summary>
		/// Number of filters SetProgrammaticCollapseStates tries to leave open; zero also stops the
		/// first filter being opened automatically.
		/// </summary>
		private int _filtersToAutoUncollapse = 3;
		/// <summary>
		/// When true, refreshes only mark the output dirty and GetCurrentOutput builds it on the
		/// next read.
		/// </summary>
		private bool _outputOnDemand;
		/// <summary>
		/// Set by RefreshOutputData in on-demand mode and cleared by GenerateOutput.
		/// </summary>
		private bool _outputDirty;
		/// <summary>
		/// Undo snapshots; once full, a push overwrites the oldest entry.
		/// </summary>
		private readonly DropOutStack<ScripterUndoElement> _undoStack;
		/// <summary>
		/// Null until the first Undo; set back to null by any snapshot taken with wipeRedo, so a
		/// fresh edit discards redo history.
		/// </summary>
		private DropOutStack<ScripterUndoElement> _redoStack;
		/// <summary>
		/// Nesting depth of grouped operations; while nonzero, SaveUndo pushes nothing, so one
		/// group produces one snapshot.
		/// </summary>
		private int _groupUndoLevel;
		/// <summary>
		/// Empty until Start stores the uppercased culture passed to it.
		/// </summary>
		private string _culture;

		public EvalVarFunc EvalVar;			
		/// <summary>
		/// Receives every ScripterChangeAction. Default passes run under Parallel.ForEach, so
		/// handlers can be invoked from several thread-pool threads at once during a refresh.
		/// </summary>
		public ScripterChangeEvent ChangeEvent;

		/// <summary>
		/// Only stores settings: objects arrive through LoadObject and the runtime becomes editable
		/// after Start. undoCapacity sizes both stacks and must be at least one, since
		/// DropOutStack.Push writes into an array of that length.
		/// </summary>
		public ScripterRuntime(Scripter scripter, int undoCapacity = 50, bool showDisabledQuestions = false, bool outputOnDemand = false)
		{
			_scripter = scripter;
			_undoCapacity = undoCapacity;
			_undoStack = new DropOutStack<ScripterUndoElement>(undoCapacity);
			_culture = string.Empty;
			_showDisabledQuestions = showDisabledQuestions;
			_outputOnDemand = outputOnDemand;
		}

		public int CurrentEngineVersion
		{
			get
			{
				return _scripter.CurrentEngineVersion;
			}
		}

		public int ScriptVersion
		{
			get
			{
				return _scripter.ScriptVersion;
			}
		}

		/// <summary>
		/// The getter never returns null: a missing collection is created empty on first read, and
		/// assigning null just makes the next read create a new one.
		/// </summary>
		public ScripterVariableCollection ExternalGlobalVars
		{
			get
			{
				ScripterVariableCollection externalGlobalVars = _globalVars;
				ScripterVariableCollection result;
				if ((result = externalGlobalVars) == null)
				{
					result = (_globalVars = new ScripterVariableCollection());
				}
				return result;
			}
			set
			{
				_globalVars = value;
			}
		}

		/// <summary>
		/// Returns the pairs as a new list, so callers cannot alter the map through the result.
		/// </summary>
		public List<KeyValuePair<string, string>> GetGlobalMap()
        {
			return _globalMap.ToList();
        }

		/// <summary>
		/// Works only before Start and raises no events: defaults and display for loaded objects
		/// are produced by Start's first pass. The collection stores a new instance constructed
		/// from the argument, not the argument itself.
		/// </summary>
		public ScripterErrorType LoadObject(ScripterRuntimeObject runTimeObj)
		{
			if (_started)
			{
				return ScripterErrorType.StartAlreadyCalled;
			}
			ScripterErrorType scripterErrorType = TestObjectForAdd(runTimeObj);
			if (scripterErrorType != ScripterErrorType.None)
			{
				return scripterErrorType;
			}
			_objects.Add(runTimeObj.ID, new ScripterRuntimeObject(runTimeObj, true));
			return ScripterErrorType.None;
		}

		/// <summary>
		/// Checks run in order and the first failure is returned: duplicate ID, then missing type,
		/// then a type the script's master types do not list. The type is checked as given, with no
		/// uppercasing, unlike ChangeObjectType.
		/// </summary>
		private ScripterErrorType TestObjectForAdd(ScripterRuntimeObject runTimeObj)
		{
			if (_objects.ObjectExists(runTimeObj.ID))
			{
				return ScripterErrorType.DuplicateObjectID;
			}
			if (string.IsNullOrEmpty(runTimeObj.Type))
			{
				return ScripterErrorType.ObjectTypeNotSet;
			}
			if (!_scripter.MasterObjectTypeIsLegal(runTimeObj.Type))
			{
				return ScripterErrorType.UnknownObjectType;
			}
			return ScripterErrorType.None;
		}

		/// <summary>
		/// Same type checks as TestObjectForAdd minus the duplicate-ID test, for an object that
		/// already exists.
		/// </summary>
		private ScripterErrorType TestObjectForTypeChange(string newType)
		{
			if (string.IsNullOrEmpty(newType))
			{
				return ScripterErrorType.ObjectTypeNotSet;
			}
			if (!_scripter.MasterObjectTypeIsLegal(newType))
			{
				return ScripterErrorType.UnknownObjectType;
			}
			return ScripterErrorType.None;
		}

		/// <summary>
		/// Hands out a new instance constructed from the stored object rather than the stored
		/// object itself; TryGetObjectInternal below returns the live instance, so edits through
		/// that one change state without events or undo.
		/// </summary>
		public bool TryGetObject(long id, out ScripterRuntimeObject runTimeObj)
		{
			ScripterRuntimeObject liveObj;
			if (_objects.TryGetObject(id, out liveObj))
			{
				runTimeObj = new ScripterRuntimeObject(liveObj, true);
				return true;
			}
			runTimeObj = null;
			return false;
		}

		public bool TryGetObjectInternal(long id, out ScripterRuntimeObject runTimeObj)
		{
			return _objects.TryGetObject(id, out runTimeObj);
		}

		/// <summary>
		/// Returns an empty string when the ID is unknown.
		/// </summary>
		public string GetSerializedDataForObject(long id)
		{
			ScripterRuntimeObject scripterRuntimeObject;
			if (TryGetObjectInternal(id, out scripterRuntimeObject))
			{
				return scripterRuntimeObject.Serialize();
			}
			return string.Empty;
		}

		/// <summary>
		/// Returns the instance kept internally, not a copy; it is null before the first
		/// unsuspended refresh.
		/// </summary>
		public ScripterDisplay GetDisplayForSelectedObjects()
		{
			return _currentDisplay;
		}

		public string Culture
		{
			get
			{
				return _culture;
			}
		}

		/// <summary>
		/// In on-demand mode, a dirty flag set by a refresh triggers a rebuild for every object
		/// (null ID set) before the output is returned.
		/// </summary>
		public ScripterOutput GetCurrentOutput()
		{
			if (_outputDirty)
			{
				GenerateOutput(null);
			}
			return _currentOutput;
		}

		internal long GetMasterAssociatedParent(string relationship)
		{
			return _scripter.GetMasterAssociatedParent(relationship);
		}

		/// <summary>
		/// Uses only each object's own Selected flag; GetSelectedObjectIDs below also counts
		/// objects selected through shown-with links and auto-select groups.
		/// </summary>
		public ICollection<long> GetPrimarySelectedObjectIDs()
		{
			HashSet<long> hashSet = new HashSet<long>();
			foreach (ScripterRuntimeObject scripterRuntimeObject in _objects)
			{
				if (scripterRuntimeObject.Selected)
				{
					hashSet.Add(scripterRuntimeObject.ID);
				}
			}
			return hashSet;
		}

		public ICollection<long> GetSelectedObjectIDs()
		{
			HashSet<long> hashSet = new HashSet<long>();
			foreach (ScripterRuntimeObject scripterRuntimeObject in _objects)
			{
				if (IsSelected(scripterRuntimeObject.ID))
				{
					hashSet.Add(scripterRuntimeObject.ID);
				}
			}
			return hashSet;
		}

		/// <summary>
		/// Falls back to the primary selection when no refused or tested proposal is recorded.
		/// </summary>
		public ICollection<long> GetLastAttemptedSelectedObjectIDs()
		{
			if (_lastAttemptedSelections == null)
			{
				return GetPrimarySelectedObjectIDs();
			}
			return _lastAttemptedSelections;
		}

		public ICollection<long> GetAllObjectIDs()
		{
			HashSet<long> hashSet = new HashSet<long>();
			foreach (ScripterRuntimeObject scripterRuntimeObject in _objects)
			{
				hashSet.Add(scripterRuntimeObject.ID);
			}
			return hashSet;
		}

		/// <summary>
		/// An object counts as selected when its own flag is set, when any object it is shown with
		/// counts as selected, or when every member of one of its auto-select groups counts as
		/// selected. Example: object 4, unselected itself, with auto-select group {1,2} is selected
		/// exactly when 1 and 2 both are, directly or by their own rules.
		/// </summary>
		public bool IsSelected(long objID)
		{
			ScripterRuntimeObject scripterRuntimeObject;
			if (!_objects.TryGetObject(objID, out scripterRuntimeObject))
			{
				return false;
			}
			if (scripterRuntimeObject.Selected)
			{
				return true;
			}
			List<long> shownWithOtherIDs = scripterRuntimeObject.GetShownWithOtherIDs();
			if (shownWithOtherIDs != null)
			{
				foreach (long objID2 in shownWithOtherIDs)
				{
					if (IsSelected(objID2))
					{
						return true;
					}
				}
			}
			List<List<long>> autoSelectIDs = scripterRuntimeObject.GetAutoSelectIDs();
			if (autoSelectIDs != null)
			{
				foreach (List<long> idGroup in autoSelectIDs)
				{
					bool allSelected = true;
					foreach (long groupObjID in idGroup)
					{
						if (!IsSelected(groupObjID))
						{
							allSelected = false;
							break;
						}
					}
					if (allSelected)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Applies IsSelected's rules to a proposed selection: the object's own state comes from
		/// membership in selectedIDs, and auto-select groups recurse through the proposal.
		/// CompareSelections and the ID-based ResetAnswers use it to see what a new selection would
		/// include.
		/// </summary>
		public bool WouldBeSelected(long objID, ICollection<long> selectedIDs)
		{
			ScripterRuntimeObject scripterRuntimeObject;
			if (!_objects.TryGetObject(objID, out scripterRuntimeObject))
			{
				return false;
			}
			if (selectedIDs.Contains(objID))
			{
				return true;
			}
			List<long> shownWithOtherIDs = scripterRuntimeObject.GetShownWithOtherIDs();
			if (shownWithOtherIDs != null)
			{
				foreach (long objID2 in shownWithOtherIDs)
				{
					if (IsSelected(objID2))
					{
						return true;
					}
				}
			}
			List<List<long>> autoSelectIDs = scripterRuntimeObject.GetAutoSelectIDs();
			if (autoSelectIDs != null)
			{
				foreach (List<long> idGroup in autoSelectIDs)
				{
					bool allSelected = true;
					foreach (long groupObjID in idGroup)
					{
						if (!WouldBeSelected(groupObjID, selectedIDs))
						{
							allSelected = false;
							break;
						}
					}
					if (allSelected)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Returns null when there is no output or the data type has no key element types;
		/// otherwise collects that type's data across every selected object, implied selections
		/// included.
		/// </summary>
		public ScripterCombinedOutput GetCombinedOutputForSelectedObjects(string dataType)
		{
			if (GetCurrentOutput() == null)
			{
				return null;
			}
			ICollection<string> keyElementTypes = _scripter.GetKeyElementTypes(dataType);
			if (keyElementTypes == null)
			{
				return null;
			}
			return _currentOutput.GetCollectedSetForObjects(GetSelectedObjectIDs(), dataType, keyElementTypes);
		}

		public ScripterCombinedOutput GetCombinedOutputForAllObjects(string dataType)
		{
			if (GetCurrentOutput() == null)
			{
				return null;
			}
			ICollection<string> keyElementTypes = _scripter.GetKeyElementTypes(dataType);
			if (keyElementTypes == null)
			{
				return null;
			}
			return _currentOutput.GetCollectedSetForObjects(GetAllObjectIDs(), dataType, keyElementTypes);
		}

		/// <summary>
		/// Groups the objects holding an attention answer by identical display, regenerated without
		/// defaults or events, and returns the groups largest first, or null when no object
		/// qualifies. Example: objects 1 to 4 all flagged, with 1, 3 and 4 producing equal
		/// displays, give [[1,3,4],[2]].
		/// </summary>
		public List<List<long>> ObjectIDsWithAttentionFlag()
		{
			List<Tuple<ScripterDisplay, List<long>>> displayGroups = null;
			foreach (ScripterRuntimeObject scripterRuntimeObject in _objects)
			{
				ScripterDisplay scripterDisplay;
				if (scripterRuntimeObject.HasAttentionAnswer && this.GenerateDisplay(scripterRuntimeObject, out scripterDisplay, false, false).ErrorType == ScripterErrorType.None)
				{
					if (displayGroups == null)
					{
						displayGroups = new List<Tuple<ScripterDisplay, List<long>>>();
					}
					long id = scripterRuntimeObject.ID;
					bool foundGroup = false;
					foreach (Tuple<ScripterDisplay, List<long>> tuple in displayGroups)
					{
						if (DisplaysEqual(tuple.Item1, scripterDisplay, null, null))
						{
							tuple.Item2.Add(id);
							foundGroup = true;
							break;
						}
					}
					if (!foundGroup)
					{
						Tuple<ScripterDisplay, List<long>> newGroup = new Tuple<ScripterDisplay, List<long>>(scripterDisplay, new List<long>
						{
							id
						});
						displayGroups.Add(newGroup);
					}
				}
			}
			if (displayGroups == null)
			{
				return null;
			}
			// List.Sort is not stable, so groups of equal size can come back in either order.
			displayGroups.Sort(new Comparison<Tuple<ScripterDisplay, List<long>>>(ObjectIDsWithAttentionFlagComparer));
			List<List<long>> idGroups = new List<List<long>>();
			foreach (Tuple<ScripterDisplay, List<long>> sortedGroup in displayGroups)
			{
				idGroups.Add(sortedGroup.Item2);
			}
			return idGroups;
		}

		/// <summary>
		/// Sorts descending by group size: the larger group compares as smaller.
		/// </summary>
		private int ObjectIDsWithAttentionFlagComparer(Tuple<ScripterDisplay, List<long>> x, Tuple<ScripterDisplay, List<long>> y)
		{
			if (x.Item2.Count > y.Item2.Count)
			{
				return -1;
			}
			if (x.Item2.Count < y.Item2.Count)
			{
				return 1;
			}
			return 0;
		}

		/// <summary>
		/// Must run once, after LoadObject calls and before any edit. A failing global section
		/// leaves the runtime unstarted, but once _started is set, a failure in defaults or refresh
		/// still leaves it started.
		/// </summary>
		public ScripterError Start(string culture)
		{
			if (_started)
			{
				return new ScripterError(ScripterErrorType.StartAlreadyCalled, ScripterLocation.None, null);
			}
			// The culture string must not be null, since ToUpper is called on it.
			_culture = culture.ToUpper();
			ScripterError scripterError = RunGlobalSection();
			if (scripterError.ErrorType != ScripterErrorType.None)
			{
				return scripterError;
			}
			_started = true;
			scripterError = SetAndCorrectDefaults(null);
			if (scripterError.ErrorType != ScripterErrorType.None)
			{
				return scripterError;
			}
			// Defaults were just applied to every object, so Refresh is told not to repeat them;
			// the null collapse map carries states over from the current display, which is still
			// null on the first run.
			scripterError = Refresh(false, null, null, null);
			if (scripterError.ErrorType != ScripterErrorType.None)
			{
				return scripterError;
			}
			SendOperationFinishedEvent();
			return ScripterError.None;
		}

		public bool CanUndo()
		{
			return _undoStack.CanPop();
		}

		/// <summary>
		/// No redo stack exists before the first Undo or after a wiping snapshot.
		/// </summary>
		public bool CanRedo()
		{
			return _redoStack != null && _redoStack.CanPop();
		}

		/// <summary>
		/// Restores the newest snapshot: the current state is saved for redo first, change events
		/// are derived by diffing old against restored objects, and the display is rebuilt with the
		/// snapshot's collapse states but without re-applying defaults.
		/// </summary>
		public ScripterError Undo()
		{
			ScripterUndoElement scripterUndoElement = _undoStack.Pop();
			if (scripterUndoElement == null)
			{
				return new ScripterError(ScripterErrorType.UndoStackEmpty, ScripterLocation.None, null);
			}

			ScripterRuntimeObjects runtimeObjects = scripterUndoElement.RuntimeObjects;
			// Must precede the swap so that redo holds the state being left.
			SaveRedo();
			// Raising the group level makes any SaveUndo reached during this block, including one
			// from code called back through ChangeEvent, push nothing.
			_groupUndoLevel++;
			try
			{
				// Needs both collections, so it runs before _objects is replaced; it also reports
				// added and removed answers and selection flips.
				CompareObjectsToSendChangeEvents(_objects, runtimeObjects);
				_objects = runtimeObjects;
				// The restored set may hold different objects or associations, so the cached
				// default levels are dropped.
				_objectSets = null;
				Refresh(false, scripterUndoElement.CollapsedFilters, null, null);
				SendOperationFinishedEvent();
			}
			finally
			{
				_groupUndoLevel--;
			}
			return ScripterError.None;
		}

		public ScripterError Redo()
		{
			if (_redoStack == null)
			{
				return new ScripterError(ScripterErrorType.RedoStackEmpty, ScripterLocation.None, null);
			}
			ScripterUndoElement scripterUndoElement = _redoStack.Pop();
			if (scripterUndoElement == null)
			{
				return new ScripterError(ScripterErrorType.RedoStackEmpty, ScripterLocation.None, null);
			}
			ScripterRuntimeObjects runtimeObjects = scripterUndoElement.RuntimeObjects;
			// Saving with wipeRedo false keeps the remaining redo entries available; inside a
			// group or suspension this pushes nothing.
			SaveUndo(false);
			_groupUndoLevel++;
			try
			{
				CompareObjectsToSendChangeEvents(_objects, runtimeObjects);
				_objects = runtimeObjects;
				_objectSets = null;
				Refresh(false, scripterUndoElement.CollapsedFilters, null, null);
				SendOperationFinishedEvent();
			}
			finally
			{
				_groupUndoLevel--;
			}
			return ScripterError.None;
		}

		/// <summary>
		/// Rebuilds the display only when the setting actually flips and a display already exists;
		/// CleanDisplay reads the flag.
		/// </summary>
		public ScripterError ShowDisabledQuestions(bool state)
		{
			if (_showDisabledQuestions != state)
			{
				_showDisabledQuestions = state;
				if (_currentDisplay != null)
				{
					ScripterError scripterError = Refresh(true, null, null, null);
					if (scripterError.ErrorType != ScripterErrorType.None)
					{
						return scripterError;
					}
					SendOperationFinishedEvent();
				}
			}
			return ScripterError.None;
		}

		public bool IsShowDisabledQuestions()
		{
			return _showDisabledQuestions;
		}

		/// <summary>
		/// Takes effect at the next display refresh; nothing is recalculated here.
		/// </summary>
		public void SetFiltersToAutoUncollapse(int value)
		{
			_filtersToAutoUncollapse = value;
		}

		/// <summary>
		/// Question and answer are uppercased. Unless forced, the question must be in the current
		/// display and only selected objects of its ApplyToTypes change; forced, every selected
		/// object changes regardless of type.
		/// </summary>
		public ScripterError ChangeDropDownAnswerForSelectedObjects(string questionName, string newAnswer, bool force = false)
		{
			if (!_started)
			{
				return new ScripterError(ScripterErrorType.StartNotCalled, ScripterLocation.None, null);
			}

			questionName = questionName.ToUpper();
			newAnswer = newAnswer.ToUpper();
			List<string> applyTypes = null;

			if (!force)
			{
				ScripterDisplayQuestion question;
				if (!_currentDisplay.TryGetQuestion(questionName, out question))
				{
					return new ScripterError(ScripterErrorType.QuestionNotFoundInDisplay, ScripterLocation.None, null);
				}
				applyTypes = question.ApplyToTypes;
			}
			// Taken after validation, so a rejected question leaves no undo entry.
			SaveUndo(true);

			foreach (ScripterRuntimeObject scripterRuntimeObject in _objects)
			{
				if ((applyTypes == null || applyTypes.Contains(scripterRuntimeObject.Type)) && IsSelected(scripterRuntimeObject.ID))
				{
					ChangeDropDownAnswerForObject(scripterRuntimeObject, questionName, newAnswer);
				}
			}

			// Passing the question and answer lets DisplaysEqual ignore that one answer
			// difference, so setting a value alone raises no RefreshDisplayFinished event.
			ScripterError scripterError = Refresh(true, null, questionName, newAnswer);
			if (scripterError.ErrorType != ScripterErrorType.None)
			{
				return scripterError;
			}
			SendOperationFinishedEvent();
			return ScripterError.None;
		}

		/// <summary>
		/// Targets explicit IDs, skipping unknown ones, with no display lookup or type filter; an
		/// undo snapshot is taken only when saveUndo is true.
		/// </summary>
		public ScripterError ChangeDropDownAnswerForObjects(string questionName, string newAnswer, List<long> objIDs, bool saveUndo = false)
		{
			if (!_started)
			{
				return new ScripterError(ScripterErrorType.StartNotCalled, ScripterLocation.None, null);
			}
			questionName = questionName.ToUpper();
			newAnswer = newAnswer.ToUpper();

			if (saveUndo)
			{
				SaveUndo(true);
			}

			foreach (long objID in objIDs)
			{
				ScripterRuntimeObject runTimeObject;
				if (_objects.TryGetObject(objID, out runTimeObject))
				{
					ChangeDropDownAnswerForObject(runTimeObject, questionName, newAnswer);
				}
			}
			ScripterError scripterError = Refresh(true, null, null, null);
			if (scripterError.ErrorType != ScripterErrorType.None)
			{
				return scripterError;
			}
			SendOperationFinishedEvent();
			return ScripterError.None;
		}

		/// <summary>
		/// Raises AnswerAddedOrChanged with the previous value and records the object as changed.
		/// </summary>
		private void ChangeDropDownAnswerForObject(ScripterRuntimeObject runTimeObject, string questionName, string newAnswer)
		{
			ScripterRunTimeAnswer runTimeAnswer;
			string previousAnswer = null;
			if (runTimeObject.TryGetAnswer(questionName, out runTimeAnswer))
			{
				// Skips an identical user-set answer. An identical answer that came from a default
				// is still rewritten with fromDefault false, which turns it into a user answer and
				// raises the event.
				if (runTimeAnswer.Value == newAnswer && !runTimeAnswer.FromDefault)
				{
					return;
				}
				previousAnswer = runTimeAnswer.Value;
			}
			runTimeObject.AddOrChangeDropDownAnswer(questionName, newAnswer, false);

			ScripterChangeAction action = new ScripterChangeAction
			{
				ObjectID = runTimeObject.ID,
				QuestionName = questionName,
				Answer = newAnswer,
				PreviousAnswer = previousAnswer,
				TypeOfChange = ScripterChangeAction.ChangeType.AnswerAddedOrChanged,
				Reason = ScripterChangeAction.ReasonType.SetByUser
			};
			ChangeEvent?.Invoke(action);
			AddToChangedObjectsList(runTimeObject.ID);
		}

		/// <summary>
		/// Numeric counterpart of ChangeDropDownAnswerForSelectedObjects; the question name is
		/// uppercased and the value is passed on as a double.
		/// </summary>
		public ScripterError ChangeNumericAnswerForSelectedObjects(string questionName, double newAnswer, bool force = false)
		{
			if (!_started)
			{
				return new ScripterError(ScripterErrorType.StartNotCalled, ScripterLocation.None, null);
			}
			
			questionName = questionName.ToUpper();
			List<string> applyTypes = null;

			if (!force)
			{
				ScripterDisplayQuestion question;
				if (!_currentDisplay.TryGetQuestion(questionName, out question))
				{
					return new ScripterError(ScripterErrorType.QuestionNotFoundInDisplay, ScripterLocation.None, null);
				}
				applyTypes = question.ApplyToTypes;
			}
			SaveUndo(true);

			foreach (ScripterRuntimeObject scripterRuntimeObject in _objects)
			{
				if ((applyTypes == null || applyTypes.Contains(scripterRuntimeObject.Type)) 
					&& IsSelected(scripterRuntimeObject.ID))
				{
					ChangeNumericAnswerForObject(scripterRuntimeObject, questionName, newAnswer);
				}
			}

			ScripterError scripterError = Refresh(true, null, questionName, newAnswer);
			if (scripterError.ErrorType != ScripterErrorType.None)
			{
				return scripterError;
			}
			SendOperationFinishedEvent();

			return ScripterError.None;
		}

		/// <summary>
		/// Numeric counterpart of ChangeDropDownAnswerForObjects.
		/// </summary>
		public ScripterError ChangeNumericAnswerForObjects(string questionName, double newAnswer, List<long> objIDs, bool saveUndo = false)
		{
			if (!_started)
			{
				return new ScripterError(ScripterErrorType.StartNotCalled, ScripterLocation.None, null);
			}
			questionName = questionName.ToUpper();

			if (saveUndo)
			{
				SaveUndo(true);
			}

			foreach (long objID in objIDs)
			{
				ScripterRuntimeObject runTimeObject;
				if (_objects.TryGetObject(objID, out runTimeObject))
				{
					ChangeNumericAnswerForObject(runTimeObject, questionName, newAnswer);
				}
			}
			ScripterError scripterError = Refresh(true, null, null, null);
			if (scripterError.ErrorType != ScripterErrorType.None)
			{
				return scripterError;
			}
			SendOperationFinishedEvent();
			return ScripterError.None;
		}

		/// <summary>
		/// The event carries the new value formatted with the invariant culture, e.g. 2.5 becomes
		/// "2.5" whatever the current culture.
		/// </summary>
		private void ChangeNumericAnswerForObject(ScripterRuntimeObject runTimeObject, string questionName, double newAnswer)
		{
			ScripterRunTimeAnswer runTimeAnswer;
			string previousAnswer = null;
			if (runTimeObject.TryGetAnswer(questionName, out runTimeAnswer))
			{
				double currAns;
				// An unparsable stored value skips the equality check, so it is overwritten and
				// reported as the previous answer.
				if (double.TryParse(runTimeAnswer.Value, out currAns))
				{
					// Equality here means SktMath.CompareDoubles returns 0; a default-sourced
					// equal value is still rewritten as a user answer.
					if (Sketch.Interface.Extras.SktMath.CompareDoubles(currAns, newAnswer) == 0 && !runTimeAnswer.FromDefault)
					{
						return;
					}
				}
				previousAnswer = runTimeAnswer.Value;
			}
			runTimeObject.AddOrChangeNumericAnswer(questionName, newAnswer, false);

			ScripterChangeAction action = new ScripterChangeAction
			{
				ObjectID = runTimeObject.ID,
				QuestionName = questionName,
				Answer = newAnswer.ToString((IFormatProvider)CultureInfo.InvariantCulture),
				PreviousAnswer = previousAnswer,
				TypeOfChange = ScripterChangeAction.ChangeType.AnswerAddedOrChanged,
				Reason = ScripterChangeAction.ReasonType.SetByUser
			};
			ChangeEvent?.Invoke(action);
			AddToChangedObjectsList(runTimeObject.ID);
		}

		/// <summary>
		/// Writes through AddOrChangeAnswerFromScriptSetCommand for every selected object whose
		/// answer is missing, different or default-sourced, and records the object as changed. No
		/// undo snapshot is taken and no ChangeEvent is raised per answer.
		/// </summary>
		public ScripterError ChangeInternalAnswerForSelectedObjects(string varName, string newAnswer)
		{
			if (!_started)
			{
				return new ScripterError(ScripterErrorType.StartNotCalled, ScripterLocation.None, null);
			}
			varName = varName.ToUpper();
			newAnswer = newAnswer.ToUpper();

			foreach (ScripterRuntimeObject scripterRuntimeObject in _objects)
			{
				if (IsSelected(scripterRuntimeObject.ID))
				{
					ScripterRunTimeAnswer runTimeAnswer;
					if (!scripterRuntimeObject.TryGetAnswer(varName, out runTimeAnswer)
						|| runTimeAnswer.Value != newAnswer || runTimeAnswer.FromDefault)
					{
						scripterRuntimeObject.AddOrChangeAnswerFromScriptSetCommand(varName, newAnswer);
						AddToChangedObjectsList(scripterRuntimeObject.ID);
					}
				}
			}

			ScripterError scripterError = Refresh(true, null, null, null);
			if (scripterError.ErrorType != ScripterErrorType.None)
			{
				return scripterError;
			}
			SendOperationFinishedEvent();

			return ScripterError.None;
		}

		/// <summary>
		/// Turns default-sourced answers of selected objects, limited to the question's
		/// ApplyToTypes, into confirmed answers, raising AnswerConfirmed for each. Answers the user
		/// already set are left alone.
		/// </summary>
		public ScripterError ConfirmAnswerForSelectedObjects(string questionName)
		{
			if (!_started)
			{
				return new ScripterError(ScripterErrorType.StartNotCalled, ScripterLocation.None, null);
			}
			questionName = questionName.ToUpper();

			ScripterDisplayQuestion question;
			if (!_currentDisplay.TryGetQuestion(questionName, out question))
			{
				return new ScripterError(ScripterErrorType.QuestionNotFoundInDisplay, ScripterLocation.None, null);
			}
			SaveUndo(true);

			List<string> types = question.ApplyToTypes;

			foreach (ScripterRuntimeObject scripterRuntimeObject in _objects)
			{
				ScripterRunTimeAnswer runTimeAnswer;
				// ApplyToTypes is read without a null check, so the displayed question must carry
				// a type list here.
				if (types.Contains(scripterRuntimeObject.Type) && IsSelected(scripterRuntimeObject.ID)
					&& scripterRuntimeObject.TryGetAnswer(questionName, out runTimeAnswer)
					&& runTimeAnswer.FromDefault)
				{
					scripterRuntimeObject.ConfirmAnswer(questionName);
					ScripterChangeAction scripterChangeAction = new ScripterChangeAction
					{
						ObjectID = scripterRuntimeObject.ID,
						QuestionName = questionName,
						Answer = runTimeAnswer.Value,
						TypeOfChange = ScripterChangeAction.ChangeType.AnswerConfirmed,
						Reason = ScripterChangeAction.ReasonType.SetByUser
					};
					ChangeEvent?.Invoke(scripterChangeAction);
					AddToChangedObjectsList(scripterRuntimeObject.ID);
				}
			}
			ScripterError scripterError = Refresh(true, null, null, null);
			if (scripterError.ErrorType != ScripterErrorType.None)
			{
				return scripterError;
			}
			SendOperationFinishedEvent();
			return ScripterError.None;
		}

		/// <summary>
		/// Tells ChangeSelectionForObjects how to respond when the proposed selection would merge
		/// differing answers or drop objects holding non-default answers.
		/// </summary>
		public enum ChangeSelectionBehavior
		{
			/// <summary>
			/// Reports the outcome without changing selection or answers.
			/// </summary>
			TestForConflictsOnly,
			/// <summary>
			/// Applies conflict-free changes but stops at a conflict, recording the proposal and
			/// reporting it.
			/// </summary>
			OnlyOnConflictsStopAndReport,
			/// <summary>
			/// Applies the selection as given with no conflict checks.
			/// </summary>
			AcceptNewSelectionWithNoModifications,
			/// <summary>
			/// On adding, copies answers from an already selected object of the same type onto each
			/// newly added object first.
			/// </summary>
			ChangeNewSelectedObjectsToMatchExisting,
			/// <summary>
			/// On removing, clears answers that objects leaving the selection share with a
			/// remaining same-type object, so the next refresh refills defaults.
			/// </summary>
			ChangeUnselectedObjectsBackToDefaultState
		}

		/// <summary>
		/// Result reported by ChangeSelectionForObjects; it assigns NoChanges, Reselection,
		/// NoConflicts, AnswerWillChangeToMult and UnselectingFromSetOfLikeItems.
		/// </summary>
		public enum ChangeSelectionOutcome
		{
			NoChanges,
			Reselection,
			NoConflicts,
			AnswerWillChangeToMult,
			UnselectingFromSetOfLikeItems,
			// Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
			AnswerChange,
			GlobalVariable,
			SwitchedVariant
		}

		/// <summary>
		/// Classification of a proposed selection against the current primary selection, produced
		/// by CompareSelections.
		/// </summary>
		private enum SelectionCompareResult
		{
			/// <summary>
			/// Proposal adds and removes nothing.
			/// </summary>
			NoChange,
			/// <summary>
			/// Objects are added to a non-empty selection and none removed.
			/// </summary>
			Adding,
			/// <summary>
			/// Objects are removed and none added.
			/// </summary>
			Removing,
			/// <summary>
			/// Selection cleared, started from nothing, or both added and removed.
			/// </summary>
			Reselection
		}


		/// <summary>
		/// Applies a proposed primary selection. Unconditional cases (AcceptNew behavior, a
		/// reselection, or a display that already shows differing answers) just apply it; adding is
		/// checked for answers that would start to differ; removing is checked for objects holding
		/// non-default answers. Refused or test-only calls return early without refreshing.
		/// </summary>
		public ScripterError ChangeSelectionForObjects(ICollection<long> selectedIDs, ChangeSelectionBehavior behavior, out ChangeSelectionOutcome outcome)
		{
			outcome = ChangeSelectionOutcome.NoChanges;
			if (!_started)
			{
				return new ScripterError(ScripterErrorType.StartNotCalled, ScripterLocation.None, null);
			}

			// Every ID is validated before anything changes, so one unknown ID leaves selection
			// and state untouched.
			foreach (long id in selectedIDs)
			{
				if (!_objects.ObjectExists(id))
				{
					return new ScripterError(ScripterErrorType.ObjectIDNotFound, ScripterLocation.None, null);
				}
			}

			_lastAttemptedSelections = null;

			List<long> addedSelectionIDs, removedSelectionIDs, allAdded, allRemoved;
			SelectionCompareResult scr = CompareSelections(selectedIDs, out addedSelectionIDs, out removedSelectionIDs, 
				out allAdded, out allRemoved);
			if (scr == SelectionCompareResult.NoChange)
			{
				outcome = ChangeSelectionOutcome.NoChanges;
				return ScripterError.None;
			}

			// When the display already shows differing answers, adding or removing cannot
			// introduce a new conflict, so the change goes through as for a reselection.
			if (behavior == ChangeSelectionBehavior.AcceptNewSelectionWithNoModifications
				|| scr == SelectionCompareResult.Reselection
				|| AreAnyAnswersCurrentlyMult(_currentDisplay))
			{
				if (behavior != ChangeSelectionBehavior.TestForConflictsOnly)
				{
					SaveUndo(true);
					SelectObjects(removedSelectionIDs, false);
					SelectObjects(addedSelectionIDs, true);
				}
				outcome = scr == SelectionCompareResult.Reselection ? ChangeSelectionOutcome.Reselection : ChangeSelectionOutcome.NoConflicts;
				if (behavior == ChangeSelectionBehavior.TestForConflictsOnly)
				{
					return ScripterError.None;
				}
			}
			else if (scr == SelectionCompareResult.Adding)
			{
				// Displays are generated with events on but without filling defaults, for every
				// object that would become selected, implied ones included.
				Dictionary<long, ScripterDisplay> displays = new Dictionary<long, ScripterDisplay>();
				foreach (long id in allAdded)
				{
					ScripterRuntimeObject runTimeObject;
					if (_objects.TryGetObject(id, out runTimeObject))
					{
						ScripterDisplay display;
						ScripterError error = GenerateDisplay(runTimeObject, out display, false, true);
						if (error.ErrorType != ScripterErrorType.None)
						{
							return error;
						}
						displays.Add(id, display);
					}
				}
				// Merging the new objects' displays onto the current one marks a question as
				// differing when a newly added object of an applicable type answers it
				// differently.
				ScripterDisplay dispToTest = AggregateDisplays(_currentDisplay, displays);
				if (this.AreAnyAnswersCurrentlyMult(dispToTest))
				{
					switch (behavior)
					{
						case ChangeSelectionBehavior.TestForConflictsOnly:
						case ChangeSelectionBehavior.OnlyOnConflictsStopAndReport:
							_lastAttemptedSelections = selectedIDs;
							outcome = ChangeSelectionOutcome.AnswerWillChangeToMult;
							return ScripterError.None;
						case ChangeSelectionBehavior.ChangeNewSelectedObjectsToMatchExisting:
							SaveUndo(true);
							// Copies run before the new objects are selected, so the source is
							// always an object that was already selected.
							ChangeAnswersToMatchExistingSelected(allAdded, true);
							SelectObjects(addedSelectionIDs, true);
							outcome = ChangeSelectionOutcome.NoConflicts;
							break;
						// Reached only with ChangeUnselectedObjectsBackToDefaultState: nothing
						// changes and outcome stays NoChanges, yet the refresh and finish event
						// below still run.
						default:
							break;
					}
				}
				else
				{
					outcome = ChangeSelectionOutcome.NoConflicts;
					if (behavior == ChangeSelectionBehavior.TestForConflictsOnly)
					{
						return ScripterError.None;
					}
					SaveUndo(true);
					SelectObjects(addedSelectionIDs, true);
				}
			}
			else if (this.ComprisedOnlyOfDefaults(allRemoved))
			{
				outcome = ChangeSelectionOutcome.NoConflicts;
				if (behavior == ChangeSelectionBehavior.TestForConflictsOnly)
				{
					return ScripterError.None;
				}
				SaveUndo(true);
				SelectObjects(removedSelectionIDs, false);
			}
			else if (behavior == ChangeSelectionBehavior.ChangeUnselectedObjectsBackToDefaultState)
			{
				// Answers are cleared while the leaving objects are still selected, then the
				// objects are unselected and the refresh refills their defaults.
				SaveUndo(true);
				ChangeAnswersToMatchExistingSelected(allRemoved, false);
				SelectObjects(removedSelectionIDs, false);
				outcome = ChangeSelectionOutcome.NoConflicts;
			}
			else
			{
				// Leaving objects hold user answers and no behavior allows discarding them: the
				// proposal is recorded and reported, and nothing changes.
				_lastAttemptedSelections = selectedIDs;
				outcome = ChangeSelectionOutcome.UnselectingFromSetOfLikeItems;
				return ScripterError.None;
			}

			// setDefaults is true, so changed objects and their associated objects get defaults
			// re-applied before display and output.
			ScripterError scripterError = Refresh(true, null, null, null);
			if (scripterError.ErrorType != ScripterErrorType.None)
			{
				return scripterError;
			}
			SendOperationFinishedEvent();
			return ScripterError.None;
		}

		/// <summary>
		/// Only the user collapse state of a displayed filter changes; an undo snapshot is taken,
		/// but there is no refresh and no OperationFinished event.
		/// </summary>
		public ScripterError ChangeCollapseForFilter(string filterName, bool collapsed)
		{
			if (!_started)
			{
				return new ScripterError(ScripterErrorType.StartNotCalled, ScripterLocation.None, null);
			}
			filterName = filterName.ToUpper();

			ScripterDisplayFilter filter;
			if (!_currentDisplay.TryGetFilter(filterName, out filter))
			{
				return new ScripterError(ScripterErrorType.FilterNotFoundInDisplay, ScripterLocation.None, null);
			}
			SaveUndo(true);
			filter.UserCollapsed = (collapsed ? ScripterCollapsedState.Collapsed : ScripterCollapsedState.UnCollapsed);
			return ScripterError.None;
		}

		/// <summary>
		/// Requires Start. Events for the new object and each of its answers are raised first, then
		/// defaults are applied to the caller's instance, a new instance constructed from it is
		/// stored, the cached levels are dropped and the display is refreshed.
		/// </summary>
		public ScripterError AddObject(ScripterRuntimeObject runTimeObj)
		{
			if (!_started)
			{
				return new ScripterError(ScripterErrorType.StartNotCalled, ScripterLocation.None, null);
			}
			ScripterErrorType scripterErrorType = TestObjectForAdd(runTimeObj);
			if (scripterErrorType != ScripterErrorType.None)
			{
				return new ScripterError(scripterErrorType, ScripterLocation.None, null);
			}
			SaveUndo(true);

			ScripterChangeAction action = new ScripterChangeAction
			{
				ObjectID = runTimeObj.ID,
				TypeOfChange = ScripterChangeAction.ChangeType.ObjectAdded,
				Reason = ScripterChangeAction.ReasonType.SetByUser,
				ExternalSerializedData = runTimeObj.ExternalSerializedData
			};
			ChangeEvent?.Invoke(action);

			foreach (ScripterRunTimeAnswer runTimeAnswer in runTimeObj.GetAllAnswers())
			{
				action = new ScripterChangeAction
				{
					ObjectID = runTimeObj.ID,
					QuestionName = runTimeAnswer.Name,
					Answer = runTimeAnswer.Value,
					TypeOfChange = ScripterChangeAction.ChangeType.AnswerAddedOrChanged,
					Reason = ScripterChangeAction.ReasonType.FromObjectAdded,
					ExternalSerializedData = runTimeObj.ExternalSerializedData
				};
				ChangeEvent?.Invoke(action);
				AddToChangedObjectsList(runTimeObj.ID);
			}

			// Defaults run on the caller's object before it is stored, so on failure the
			// collection is unchanged, although the undo snapshot and add events have already
			// happened.
			ScripterError scripterError = SetAndCorrectDefaultsInternal(runTimeObj);
			if (scripterError.ErrorType != ScripterErrorType.None)
			{
				return scripterError;
			}
			_objects.Add(runTimeObj.ID, new ScripterRuntimeObject(runTimeObj, true));
			_objectSets = null;
			scripterError = Refresh(true, null, null, null);
			if (scripterError.ErrorType != ScripterErrorType.None)
			{
				return scripterError;
			}
			SendOperationFinishedEvent();
			return ScripterError.None;
		}

		/// <summary>
		/// Raises ObjectRemoved before removal, so handlers can still read the object through this
		/// runtime; the cached default levels are dropped because the association graph may change.
		/// </summary>
		public ScripterError RemoveObject(long objID)
		{
			if (!_started)
			{
				return new ScripterError(ScripterErrorType.StartNotCalled, ScripterLocation.None, null);
			}
			ScripterRuntimeObject runTimeObject;
			if (!_objects.TryGetObject(objID, out runTimeObject))
			{
				return new ScripterError(ScripterErrorType.ObjectIDNotFound, ScripterLocation.None, null);
			}

			SaveUndo(true);

			ScripterChangeAction action = new ScripterChangeAction
			{
				ObjectID = runTimeObject.ID,
				TypeOfChange = ScripterChangeAction.ChangeType.ObjectRemoved,
				Reason = ScripterChangeAction.ReasonType.SetByUser
			};
			ChangeEvent?.Invoke(action);

			_objects.Remove(objID);
			_objectSets = null;
			ScripterError scripterError = Refresh(true, null, null, null);
			if (scripterError.ErrorType != ScripterErrorType.None)
			{
				return scripterError;
			}
			SendOperationFinishedEvent();
			return ScripterError.None;
		}

		/// <summary>
		/// The new type is uppercased and validated, every answer is cleared with Reset events,
		/// TypeChanged is raised, the type is switched and Refresh fills in the new type's
		/// defaults.
		/// </summary>
		public ScripterError ChangeObjectType(long objID, string newType)
		{
			if (!_started)
			{
				return new ScripterError(ScripterErrorType.StartNotCalled, ScripterLocation.None, null);
			}
			ScripterRuntimeObject runTimeObject;
			if (!_objects.TryGetObject(objID, out runTimeObject))
			{
				return new ScripterError(ScripterErrorType.ObjectIDNotFound, ScripterLocation.None, null);
			}
			newType = newType.ToUpper();

			ScripterErrorType scripterErrorType = TestObjectForTypeChange(newType);
			if (scripterErrorType != ScripterErrorType.None)
			{
				return new ScripterError(scripterErrorType, ScripterLocation.None, null);
			}


			SaveUndo(true);

			// Clearing happens under the old type so the AnswerRemoved events name answers that
			// belonged to it.
			ResetAnswerBaseOperation(new HashSet<long> { objID }, null);

			ScripterChangeAction action = new ScripterChangeAction
			{
				ObjectID = objID,
				Answer = newType,
				TypeOfChange = ScripterChangeAction.ChangeType.TypeChanged,
				Reason = ScripterChangeAction.ReasonType.SetByUser
			};
			ChangeEvent?.Invoke(action);

			_objects.ChangeType(objID, newType);

			ScripterError scripterError = Refresh(true, null, null, null);
			if (scripterError.ErrorType != ScripterErrorType.None)
			{
				return scripterError;
			}
			SendOperationFinishedEvent();
			return ScripterError.None;
		}

		/// <summary>
		/// Collects into ids every object whose answers match the current display's answers for the
		/// chosen questions: one named question, plus its parent chain when fullStack, or every
		/// displayed question. selectionChanged is true when a match is not already primarily
		/// selected.
		/// </summary>
		public ScripterError GetObjectsLikeCurrentSelection(ICollection<long> ids, out bool selectionChanged, string questName = null, bool fullStack = true)
		{
			ids.Clear();
			selectionChanged = false;

			List<ScripterDisplayQuestion> questions = new List<ScripterDisplayQuestion>();
			ScripterError scripterError = this.GetRelevantQuestions(questions, questName, fullStack);
			if (scripterError.ErrorType != ScripterErrorType.None)
			{
				return scripterError;
			}
			if (questions.Count == 0)
			{
				return ScripterError.None;
			}
			selectionChanged = GetObjectsMatchingQuestionAnswers(ids, questions);
			return ScripterError.None;
		}

		/// <summary>
		/// Clears answers of every object, or only selected ones, skipping objects flagged NoReset;
		/// names matching an exception are kept.
		/// </summary>
		public ScripterError ResetAnswers(bool selectedOnly = false, List<string> exceptions = null)
		{
			HashSet<long> idsToProcess = new HashSet<long>();
			foreach (ScripterRuntimeObject runTimeObject in _objects)
			{
				if (!runTimeObject.NoReset && (!selectedOnly || IsSelected(runTimeObject.ID)))
				{
					idsToProcess.Add(runTimeObject.ID);
				}
			}

			return ResetAnswersInternal(idsToProcess, exceptions);
		}

		/// <summary>
		/// Same as above but judges objects against the proposed selection ids, implied selections
		/// included.
		/// </summary>
		public ScripterError ResetAnswers(ICollection<long> ids, List<string> exceptions = null)
		{
			HashSet<long> idsToProcess = new HashSet<long>();
			foreach (ScripterRuntimeObject runTimeObject in _objects)
			{
				if (!runTimeObject.NoReset && WouldBeSelected(runTimeObject.ID, ids))
				{
					idsToProcess.Add(runTimeObject.ID);
				}
			}

			return ResetAnswersInternal(idsToProcess, exceptions);
		}

		/// <summary>
		/// _started is checked only here, after the callers have already gathered their IDs.
		/// </summary>
		private ScripterError ResetAnswersInternal(HashSet<long> idsToProcess, List<string> exceptions)
		{
			if (!_started)
			{
				return new ScripterError(ScripterErrorType.StartNotCalled, ScripterLocation.None, null);
			}

			SaveUndo(true);
			ResetAnswerBaseOperation(idsToProcess, exceptions);
			ScripterError scripterError = Refresh(true, null, null, null);
			if (scripterError.ErrorType != ScripterErrorType.None)
			{
				return scripterError;
			}
			SendOperationFinishedEvent();
			return ScripterError.None;
		}

		/// <summary>
		/// Each cleared answer raises AnswerRemoved with reason Reset. Every processed object is
		/// recorded as changed even when exceptions kept all its answers, so the refresh re-applies
		/// its defaults.
		/// </summary>
		private void ResetAnswerBaseOperation(HashSet<long> idsToProcess, List<string> exceptions)
		{
			foreach (ScripterRuntimeObject runTimeObject in _objects)
			{
				if (idsToProcess.Contains(runTimeObject.ID))
				{
					var answers = runTimeObject.GetAllAnswers();
					foreach (ScripterRunTimeAnswer runTimeAnswer in answers)
					{
						if (!ResetAnswerCheckException(runTimeAnswer.Name, exceptions))
						{
							runTimeObject.SetUnknown(runTimeAnswer.Name);
							ScripterChangeAction action = new ScripterChangeAction
							{
								ObjectID = runTimeObject.ID,
								QuestionName = runTimeAnswer.Name,
								TypeOfChange = ScripterChangeAction.ChangeType.AnswerRemoved,
								Reason = ScripterChangeAction.ReasonType.Reset
							};
							ChangeEvent?.Invoke(action);
						}
					}
					AddToChangedObjectsList(runTimeObject.ID);
				}
			}
		}

		/// <summary>
		/// Substring match ignoring case: an exception "color" keeps both TRIM.COLOR and COLORWAY.
		/// A null list keeps nothing.
		/// </summary>
		private bool ResetAnswerCheckException(string answerName, List<string> exceptions)
		{
			if (exceptions == null)
			{
				return false;
			}
			foreach (string exception in exceptions)
			{
				if (answerName.IndexOf(exception, StringComparison.OrdinalIgnoreCase) >= 0)
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Per-object stacks of script locations, keyed by object ID and guarded by a lock on the
		/// dictionary because several objects can be processed in parallel.
		/// </summary>
		internal class CallStacks
		{
			[Core.Sys.ItemNotNull]
			Dictionary<long, List<ScripterLocation>> _callStacks = new Dictionary<long, List<ScripterLocation>>();

			/// <summary>
			/// Conditional("DEBUG") means calls to this method are dropped unless the DEBUG symbol
			/// is defined; a null object records nothing.
			/// </summary>
			[Conditional("DEBUG")]
			public void Push(ScripterCompilerObject curCompilerObj, ScripterRuntimeObject runTimeObject)
			{
				if (runTimeObject == null)
					return;
				lock (_callStacks)
				{
					List<ScripterLocation> stack;
					if (!_callStacks.TryGetValue(runTimeObject.ID, out stack))
					{
						stack = new List<ScripterLocation>();
						_callStacks.Add(runTimeObject.ID, stack);
					}
					stack.Add(curCompilerObj.Location);
				}
			}

			/// <summary>
			/// Pops the newest location and removes the object's entry once its stack is empty, so
			/// ToString reports No Call Stack for it.
			/// </summary>
			[Conditional("DEBUG")]
			public void Pop(ScripterRuntimeObject runTimeObject)
			{
				if (runTimeObject == null)
					return;
				lock (_callStacks)
				{
					List<ScripterLocation> stack;
					if (!_callStacks.TryGetValue(runTimeObject.ID, out stack))
					{
						return;
					}
					if (stack.Count > 0)
					{
						stack.RemoveAt(stack.Count - 1);
					}
					if (stack.Count == 0)
					{
						_callStacks.Remove(runTimeObject.ID);
					}
				}
			}

			/// <summary>
			/// Lists the stack oldest first, one entry per line as the trimmed source line followed
			/// by its line number in parentheses.
			/// </summary>
			public string ToString(long id)
			{
				lock (_callStacks)
				{
					List<ScripterLocation> stack;
					if (!_callStacks.TryGetValue(id, out stack))
					{
						return "No Call Stack";
					}
					string ret = "";
					foreach(var i in stack)
					{
						if (!string.IsNullOrEmpty(ret))
							ret += Environment.NewLine;
						ret += i.Line.Trim() + " (" + i.LineNumber + ")";
					}
					return ret;
				}
			}

		}

		[Conditional("DEBUG")]
		private void Debugger_CallStackPush(ScripterCompilerObject curCompilerObj, ScripterRuntimeObject runTimeObject)
		{
			if (!Debugger_TrackCallStack)
				return;
		}

		[Conditional("DEBUG")]
		private void Debugger_CallStackPop(ScripterRuntimeObject runTimeObject)
		{
			if (!Debugger_TrackCallStack)
				return;
		}

		private readonly CallStacks _callStacks = new CallStacks();
		/// <summary>
		/// Stop filters: -1 on the line or object filter means no filtering on that criterion;
		/// Debugger_HitLine latches after a filtered match.
		/// </summary>
		private bool Debugger_TrackCallStack = false;
		private int Debugger_StopOnLine = -1;
		private bool Debugger_StopOnEachLineAfter = true;
		private bool Debugger_HitLine = false;
		private int Debugger_StopOnObjID = -1;
		/// <summary>
		/// A statement matches when no stop line is set, when it sits on the stop line, or, with
		/// StopOnEachLineAfter, on any statement after a hit; an object filter of -1 accepts every
		/// object, and a missing object is treated as ID 0. The latch is set only when a line or
		/// object filter is active, and GenerateDisplay and GenerateOutputForObject clear it per
		/// object.
		/// </summary>
		[Conditional("DEBUG")]
		private void Debugger(ScripterCompilerObject curCompilerObj, ScripterRuntimeObject runTimeObject)
		{
			
			if (Debugger_StopOnLine < 0
				|| curCompilerObj.Location.LineNumber == Debugger_StopOnLine || (Debugger_StopOnEachLineAfter && Debugger_HitLine))
			{
				long objID = 0;
				if (runTimeObject != null)
					objID = runTimeObject.ID;

				if (Debugger_StopOnObjID < 0 || objID == Debugger_StopOnObjID)
				{
					if (Debugger_StopOnLine >= 0 || Debugger_StopOnObjID >= 0)
					{
						Debugger_HitLine = true;
					}
#pragma warning disable CS0219 // Variable is assigned but its value is never used
					string line = curCompilerObj.Location.Line;
#pragma warning restore CS0219
					string stack = _callStacks.ToString(objID);
					stack = stack;

					string objType = runTimeObject?.Type;
					objType = objType;
				}
			}
		}

		/// <summary>
		/// Builds one object's display from a fresh evaluation handler, so local variables never
		/// leak between objects. Only filters whose applies-to cache includes the object's type are
		/// run; fillDefaults also writes default answers and SetData values into the object, and
		/// generateEvents controls whether those writes raise events.
		/// </summary>
		private ScripterError GenerateDisplay(ScripterRuntimeObject runTimeObject, out ScripterDisplay display, bool fillDefaults = false, bool generateEvents = true)
		{
			Debugger_HitLine = false;
			ScripterEvalHandler handler = new ScripterEvalHandler(this, runTimeObject);
			display = new ScripterDisplay();

			foreach (ScripterCompilerFilter filter in _scripter.Filters)
			{
				if (filter != null && filter.InAppliesToCache(runTimeObject.Type))
				{
					// Filter names can contain macros, so the runtime name is resolved per object
					// and becomes the handler's current filter name for later expressions.
					string curFilterName = GetRuntimeName(handler, filter);
					int order = filter.Location.Order;
					ScripterDisplayFilter scripterDisplayFilter = new ScripterDisplayFilter(curFilterName, filter.AppliesTo, order);
					handler.CurFilterName = curFilterName;

					ScripterError scripterError = ProcessFilter(handler, runTimeObject, scripterDisplayFilter, filter, fillDefaults, generateEvents);
					if (scripterError.ErrorType != ScripterErrorType.None)
					{
						return scripterError;
					}
					// A filter that produced no question for this object is left out entirely.
					if (scripterDisplayFilter.Questions.Count > 0)
					{
						ScripterErrorType scripterErrorType = display.AddFilter(scripterDisplayFilter);
						if (scripterErrorType != ScripterErrorType.None)
						{
							return new ScripterError(scripterErrorType, filter.Location, null);
						}
					}
				}
			}
			return ScripterError.None;
		}

		/// <summary>
		/// Global section walk with no runtime object: only logic, switch, local variables,
		/// external data, maps and copy exceptions act here; SetOrder and any other statement types
		/// are passed over.
		/// </summary>
		private ScripterError ProcessGlobal(ScripterEvalHandler handler, ScripterCompilerObject compiledObj)
		{
			bool logicSucceeded = false;
			int count = compiledObj.NumChildren;
			for (int i = 0; i < count; i++)
			{
				ScripterCompilerObject childObj = compiledObj.GetNthObject(i);
				if (childObj != null)
				{
					ScripterError error = ScripterError.None;
					switch (childObj.ObjectType)
					{
						case ScripterCompilerObjectType.Logic:
						{
							bool proceed;
							error = TestLogic(handler, childObj, ref logicSucceeded, out proceed);
							if (proceed)
							{
								error = ProcessGlobal(handler, childObj);
							}
							break;
						}
						case ScripterCompilerObjectType.Switch:
						{
							int proceedToCase;
							error = TestSwitch(handler, childObj, null, out proceedToCase);
							if (proceedToCase >= 0)
							{
								ScripterCompilerObject switchDoObj = childObj.GetNthObject(proceedToCase);
								error = ProcessGlobal(handler, switchDoObj);
							}
							break;
						}
						case ScripterCompilerObjectType.SetLocalVar:
							error = SetLocalVariable(handler, childObj);
							break;
						case ScripterCompilerObjectType.SetData:
							error = SetExternalData(handler, childObj);
							break;
						case ScripterCompilerObjectType.Map:
							error = SetExternalMap(childObj);
							break;
						case ScripterCompilerObjectType.CopyException:
							error = SetCopyException(childObj);
							break;
						case ScripterCompilerObjectType.SetOrder:
							break;
					}
					if (error.ErrorType != ScripterErrorType.None)
					{
						return error;
					}
				}
			}
			return ScripterError.None;
		}

		/// <summary>
		/// Walks one filter's statements for an object, filling the display filter. Logic and
		/// switch bodies recurse with their own if/else chain state, and SetData writes object
		/// answers only while filling defaults.
		/// </summary>
		private ScripterError ProcessFilter(ScripterEvalHandler handler, ScripterRuntimeObject runTimeObject
			, ScripterDisplayFilter displayFilter, ScripterCompilerObject compiledObj, bool fillDefaults, bool generateEvents)
		{
			bool logicSucceeded = false;
			int count = compiledObj.NumChildren;
			for (int i = 0; i < count; i++)
			{
				ScripterCompilerObject childObj = compiledObj.GetNthObject(i);
				if (childObj != null)
				{
					int codeOrder = childObj.Location.Order;
					ScripterError error = ScripterError.None;
					switch (childObj.ObjectType)
					{
						case ScripterCompilerObjectType.SetDisplay:
						{
							string display;
							error = GetStringExpression(handler, childObj, out display);
		
							// The value is assigned before the error check below, so a failed
							// expression leaves an empty string in place.
							displayFilter.Display = display;
							break;
						}
						case ScripterCompilerObjectType.SetToolTip:
						{
							string toolTip;
							error = GetStringExpression(handler, childObj, out toolTip);

							displayFilter.ToolTip = toolTip;
							break;
						}
						case ScripterCompilerObjectType.Question:
						{
							ScripterCompilerQuestion questionObj = childObj as ScripterCompilerQuestion;
							error = ProcessQuestion(handler, runTimeObject, displayFilter, null, questionObj, fillDefaults, generateEvents, codeOrder, 0);
							break;
						}
						case ScripterCompilerObjectType.Logic:
						{
							bool proceed;
							error = TestLogic(handler, childObj, ref logicSucceeded, out proceed);
							if (proceed)
							{
								error = ProcessFilter(handler, runTimeObject, displayFilter, childObj, fillDefaults, generateEvents);
							}
							break;
						}
						case ScripterCompilerObjectType.Switch:
						{
							int proceedToCase;
							error = TestSwitch(handler, childObj, runTimeObject, out proceedToCase);
							if (proceedToCase >= 0)
							{
								ScripterCompilerObject switchDoObj = childObj.GetNthObject(proceedToCase);
								error = ProcessFilter(handler, runTimeObject, displayFilter, switchDoObj, fillDefaults, generateEvents);
							}
							break;
						}
						case ScripterCompilerObjectType.SetLocalVar:
							error = SetLocalVariable(handler, childObj);
							break;
						case ScripterCompilerObjectType.Call:
							error = ProcessCall(handler, childObj, runTimeObject, null, null, displayFilter, null, 0, fillDefaults, generateEvents);
							break;
						case ScripterCompilerObjectType.SetData:
							if (fillDefaults)
							{
								error = SetObjectData(handler, runTimeObject, childObj, generateEvents);
							}
							break;
						case ScripterCompilerObjectType.SetHidden:
						case ScripterCompilerObjectType.OnlyDefault:
						{
							bool on;
							error = GetOptionalBoolExpression(handler, childObj, out on);
							if (error != ScripterError.None)
							{
								return error;
							}
							if (childObj.ObjectType == ScripterCompilerObjectType.SetHidden)
							{
								displayFilter.ForceHidden = on;
							}
							else
							{
								displayFilter.OnlyDefault = on;
							}
							break;
						}
						case ScripterCompilerObjectType.SetOrder:
						{
							double order;
							error = GetNumericExpression(handler, childObj, out order);
							if (error != ScripterError.None)
							{
								return error;
							}
							// The numeric result is truncated toward zero, so an order expression
							// of 2.9 yields 2.
							displayFilter.DisplayOrder = (int)order;
							break;
						}
					}
					if (error.ErrorType != ScripterErrorType.None)
					{
						return error;
					}
				}
			}
			return ScripterError.None;
		}

		/// <summary>
		/// Adds one question to the display filter and processes its body. A non-empty applies-to
		/// list that lacks the object's type skips the question and all its children; an empty list
		/// inherits the parent question's or the filter's types.
		/// </summary>
		private ScripterError ProcessQuestion(ScripterEvalHandler handler, ScripterRuntimeObject runTimeObject, ScripterDisplayFilter displayFilter
			, ScripterDisplayQuestion displayQuestParent, ScripterCompilerQuestion questionObj, bool fillDefaults, bool generateEvents, int order, int indentLevel)
		{
			List<string> appliesToList = questionObj.AppliesTo;
			if (appliesToList.Count > 0)
			{
				if (!appliesToList.Contains(runTimeObject.Type))
				{
					return ScripterError.None;
				}
			}
			else
			{
				appliesToList = displayQuestParent?.ApplyToTypes ?? displayFilter.ApplyToTypes;
			}
			string curQuestName = GetRuntimeName(handler, questionObj);
			// Full name is the runtime filter name, a dot and the runtime question name, e.g.
			// SIZE.WIDTH; answers on the object are stored under that full name.
			ScripterDisplayQuestion scripterDisplayQuestion = new ScripterDisplayQuestion(displayFilter.Name + "." + curQuestName, appliesToList, order)
			{
				QuestionType = questionObj.Type,
				IndentLevel = indentLevel,
				ForceHidden = displayQuestParent?.ForceHidden ?? displayFilter.ForceHidden,
				OnlyDefault = displayQuestParent?.OnlyDefault ?? displayFilter.OnlyDefault,
				ParentQuest = displayQuestParent
			};
			ScripterRunTimeAnswer anwserFromObject;
			if (runTimeObject.TryGetAnswer(scripterDisplayQuestion.Name, out anwserFromObject))
			{
				scripterDisplayQuestion.Answer = anwserFromObject.Value;
			}
			ScripterErrorType scripterErrorType = displayFilter.AddQuestion(scripterDisplayQuestion);
			if (scripterErrorType != ScripterErrorType.None)
			{
				return new ScripterError(scripterErrorType, questionObj.Location, null);
			}

			bool defaultIsSet = false;
			ScripterError scripterError = ProcessQuestionChildren(handler, runTimeObject, displayFilter, scripterDisplayQuestion, questionObj, indentLevel, fillDefaults, generateEvents, ref defaultIsSet);
			if (scripterError.ErrorType != ScripterErrorType.None)
			{
				return scripterError;
			}
			// With no explicit default in the body and fillDefaults on, an existing answer is
			// revalidated against the choices and bounds, while an unanswered text question with
			// choices gets the external default or its first choice. An unanswered numeric
			// question is left unanswered.
			if (!defaultIsSet && fillDefaults)
			{
				if (scripterDisplayQuestion.Answer != null)
				{
					scripterError = SetQuestionDefaultForObject(handler, questionObj, runTimeObject, scripterDisplayQuestion, generateEvents, questionObj.Location);
					if (scripterError.ErrorType != ScripterErrorType.None)
					{
						return scripterError;
					}
				}
				else
				{
					if (scripterDisplayQuestion.QuestionType == ScripterQuestionType.Text && scripterDisplayQuestion.Choices.Count > 0)
					{
						scripterError = SetDefaultChoice(handler, null, false, questionObj, runTimeObject, scripterDisplayQuestion, generateEvents, questionObj.Location);
						if (scripterError.ErrorType != ScripterErrorType.None)
						{
							return scripterError;
						}
					}
				}
			}

			ScripterRunTimeAnswer runTimeAnswer;
			if (runTimeObject.TryGetAnswer(scripterDisplayQuestion.Name, out runTimeAnswer)
				&& runTimeAnswer.FromDefault)
			{
				scripterDisplayQuestion.OneOrMoreFromDefault = true;
			}

			// Removing by index shifts every later choice down, so walking from the end keeps the
			// remaining indices valid. Choices marked DropUnlessUsed, or every choice under
			// OnlyDefault, are removed unless they are the object's current answer.
			if (scripterDisplayQuestion.QuestionType == ScripterQuestionType.Text)
			{
				int numChoices = scripterDisplayQuestion.Choices.Count;
				//this iteration MUST be backwards
				for (int i = numChoices - 1; i >= 0; i--)
				{
					IScripterDisplayObject choice = scripterDisplayQuestion.Choices[i];
					if (choice.DropUnlessUsed || scripterDisplayQuestion.OnlyDefault)
					{
						ScripterRunTimeAnswer anwserFromObject3;
						if (runTimeObject.TryGetAnswer(scripterDisplayQuestion.Name, out anwserFromObject3))
						{
							if (runTimeAnswer.Value != choice.Name)
							{
								scripterDisplayQuestion.Choices.RemoveAt(i);
							}
						}
					}
				}
			}

			return scripterError;
		}

		/// <summary>
		/// Walks a question's body. defaultWasSet is shared by reference through nested logic,
		/// switch and choices blocks, so a default set in any branch stops ProcessQuestion's
		/// fallback.
		/// </summary>
		private ScripterError ProcessQuestionChildren(ScripterEvalHandler handler, ScripterRuntimeObject runTimeObject, ScripterDisplayFilter displayFilter, ScripterDisplayQuestion displayQuest, ScripterCompilerObject compiledObj, int indentLevel, bool fillDefaults, bool generateEvents, ref bool defaultWasSet)
		{
			bool logicSucceeded = false;
			int count = compiledObj.NumChildren;
			for (int i = 0; i < count; i++)
			{
				ScripterCompilerObject childObj = compiledObj.GetNthObject(i);
				ScripterError error = ScripterError.None;
				switch (childObj.ObjectType)
				{
					case ScripterCompilerObjectType.SetDisplay:
					{
						string display;
						error = GetStringExpression(handler, childObj, out display);
						displayQuest.Display = display;
						break;
					}
					case ScripterCompilerObjectType.SetToolTip:
					{
						string toolTip;
						error = GetStringExpression(handler, childObj, out toolTip);

						displayQuest.ToolTip = toolTip;
						break;
					}
					case ScripterCompilerObjectType.SetUnits:
					{
						string units;
						error = GetStringExpression(handler, childObj, out units);
						displayQuest.Units = units;
						break;
					}
					case ScripterCompilerObjectType.SetMin:
					{
						double min;
						error = GetNumericExpression(handler, childObj, out min);
						if (error != ScripterError.None)
						{
							return error;
						}
						displayQuest.Min = min;
						break;
					}
					case ScripterCompilerObjectType.SetMax:
					{
						double max;
						error = GetNumericExpression(handler, childObj, out max);
						if (error != ScripterError.None)
						{
							return error;
						}
						displayQuest.Max = max;
						break;
					}
					case ScripterCompilerObjectType.SetNumDec:
					{
						double numDec;
						error = GetNumericExpression(handler, childObj, out numDec);
						if (error != ScripterError.None)
						{
							return error;
						}
						// Truncated toward zero, so 2.7 decimals becomes 2.
						displayQuest.NumDec = (int)numDec;
						break;
					}
					case ScripterCompilerObjectType.Question:
					{
						ScripterCompilerQuestion subquestionObj = childObj as ScripterCompilerQuestion;
						// Subquestions go one indent level deeper and are added to the same
						// filter, right after their parent.
						error = ProcessQuestion(handler, runTimeObject, displayFilter, displayQuest, subquestionObj, fillDefaults, generateEvents, childObj.Location.Order, indentLevel + 1);
						break;
					}
					case ScripterCompilerObjectType.Choice:
					{
						ScripterCompilerChoice choiceObj = childObj as ScripterCompilerChoice;
						ScripterDisplayChoice choice = new ScripterDisplayChoice(choiceObj.Name, childObj.Location.Order);
						error = ProcessChoice(handler, choice, choiceObj, runTimeObject, displayQuest);
						if (error.ErrorType != ScripterErrorType.None)
						{
							return error;
						}
						ScripterErrorType scripterErrorType = displayQuest.AddChoice(choice);
						if (scripterErrorType != ScripterErrorType.None)
						{
							return new ScripterError(scripterErrorType, choiceObj.Location, null);
						}
						break;
					}
					case ScripterCompilerObjectType.Choices:
					{
						ScripterCompilerChoices choicesObj = childObj as ScripterCompilerChoices;
						// compiledObj, the question node, is passed on so a default drawn from the
						// choices text is handled like a SetDefaultChoice in this body.
						error = ProcessChoices(handler, choicesObj, compiledObj, runTimeObject, displayQuest, childObj.Location.Order, fillDefaults, generateEvents, ref defaultWasSet);
						break;
					}
					case ScripterCompilerObjectType.Logic:
					{
						bool proceed;
						error = TestLogic(handler, childObj, ref logicSucceeded, out proceed);
						if (proceed)
						{
							error = ProcessQuestionChildren(handler, runTimeObject, displayFilter, displayQuest, childObj, indentLevel, fillDefaults, generateEvents, ref defaultWasSet);
						}
						break;
					}
					case ScripterCompilerObjectType.Switch:
					{
						int proceedToCase;
						error = TestSwitch(handler, childObj, runTimeObject, out proceedToCase);
						if (proceedToCase >= 0)
						{
							ScripterCompilerObject switchDoObj = childObj.GetNthObject(proceedToCase);
							error = ProcessQuestionChildren(handler, runTimeObject, displayFilter, displayQuest, switchDoObj, indentLevel, fillDefaults, generateEvents, ref defaultWasSet);
						}
						break;
					}
					case ScripterCompilerObjectType.SetLocalVar:
						error = SetLocalVariable(handler, childObj);
						break;
					case ScripterCompilerObjectType.SetData:
						if (fillDefaults)
						{
							error = SetObjectData(handler, runTimeObject, childObj, generateEvents);
						}
						break;
					case ScripterCompilerObjectType.SetDefaultChoice:
						if (fillDefaults)
						{
							ScripterCompilerSetDefaultChoice setDefaultChoiceObj = childObj as ScripterCompilerSetDefaultChoice;
							error = ProcessDefaultChoice(handler, setDefaultChoiceObj, compiledObj, runTimeObject, displayQuest, generateEvents, ref defaultWasSet);
						}
						break;
					case ScripterCompilerObjectType.SetDefault:
						if (fillDefaults)
						{
							ScripterCompilerSetDefault setDefaultObj = childObj as ScripterCompilerSetDefault;
							error = ProcessDefault(handler, setDefaultObj, compiledObj, runTimeObject, displayQuest, generateEvents, ref defaultWasSet);
						}
						break;
					case ScripterCompilerObjectType.Call:
						error = ProcessCall(handler, childObj, runTimeObject, null, null, displayFilter, displayQuest, indentLevel, fillDefaults, generateEvents);
						break;
					case ScripterCompilerObjectType.SetHidden:
					case ScripterCompilerObjectType.SetBold:
					case ScripterCompilerObjectType.SetDisabled:
					case ScripterCompilerObjectType.SetAttention:
					case ScripterCompilerObjectType.OnlyDefault:
					case ScripterCompilerObjectType.SetWarning:
					{
						// A flag statement with no expression means on; otherwise its expression
						// must be boolean.
						bool on;
						error = GetOptionalBoolExpression(handler, childObj, out on);
						if (error != ScripterError.None)
						{
							return error;
						}
						switch (childObj.ObjectType)
						{
							// Attention is ignored on hidden questions; when set, the object is
							// flagged, which ObjectIDsWithAttentionFlag relies on.
							case ScripterCompilerObjectType.SetAttention:
								if (!displayQuest.ForceHidden)
								{
									displayQuest.Attention = on;
									if (displayQuest.Attention)
									{
										runTimeObject.HasAttentionAnswer = true;
									}
								}
								break;
							// Warning is suppressed only if Attention was already set by an
							// earlier statement; Attention set afterwards leaves the warning on.
							case ScripterCompilerObjectType.SetWarning:
								if (!displayQuest.ForceHidden && !displayQuest.Attention)
								{
									displayQuest.Warning = on;
								}
								break;
							case ScripterCompilerObjectType.OnlyDefault:
								displayQuest.OnlyDefault = on;
								break;
							case ScripterCompilerObjectType.SetBold:
								displayQuest.Bold = on;
								break;
							case ScripterCompilerObjectType.SetDisabled:
								displayQuest.Disabled = on;
								break;
							case ScripterCompilerObjectType.SetHidden:
								displayQuest.ForceHidden = on;
								break;
						}
						break;
					}
					case ScripterCompilerObjectType.SetOrder:
					{
						double order;
						error = GetNumericExpression(handler, childObj, out order);
						if (error != ScripterError.None)
						{
							return error;
						}
						displayQuest.DisplayOrder = (int)order;
						break;
					}
				}
				if (error.ErrorType != ScripterErrorType.None)
				{
					return error;
				}
			}
			return ScripterError.None;
		}

		/// <summary>
		/// Numeric questions take the default and are then clamped to Min/Max. For text questions
		/// the default expression must yield a string, and an answer no longer among the choices is
		/// replaced by that default or cleared. A valid default-sourced or OnlyDefault answer that
		/// differs from the default is reset to it, or to the first choice when no default exists.
		/// An unanswered question takes the default.
		/// </summary>
		private ScripterError SetQuestionDefaultForObject(Sketch.Busi.Data.SktEvalHandler handler, ScripterCompilerObject compiledObj, ScripterRuntimeObject runTimeObject, ScripterDisplayQuestion displayQuest, bool generateEvents, ScripterLocation location)
		{
			if (displayQuest.QuestionType != ScripterQuestionType.Text)
			{
				ScripterError scripterError = this.SetQuestionNumericDefaultForObject(handler, compiledObj, runTimeObject, displayQuest, generateEvents);
				if (scripterError.ErrorType != ScripterErrorType.None)
				{
					return scripterError;
				}
				return this.KeepAnswerInBounds(runTimeObject, displayQuest, generateEvents);
			}

			ScripterExpression exprDef = displayQuest.Default;
			string curAnswer = null;
			if (exprDef != null)
			{
				object retValue;
				ScripterError scripterError = this.GetExpressionValue(handler, location, exprDef, out retValue);
				if (scripterError.ErrorType != ScripterErrorType.None)
				{
					return scripterError;
				}
				curAnswer = (retValue as string);
				if (curAnswer == null)
				{
					return new ScripterError(ScripterErrorType.IllegalType, location, null);
				}
			}

			ScripterRunTimeAnswer runTimeAnswer;
			if (runTimeObject.TryGetAnswer(displayQuest.Name, out runTimeAnswer))
			{
				// A default that is not itself one of the choices is rejected with
				// DefaultNotValid, which SetDefaultChoice and ProcessDefault treat as a cue to try
				// the script default.
				if (!displayQuest.ContainsChoice(runTimeAnswer.Value))
				{
					ScripterChangeAction action = new ScripterChangeAction
					{
						ObjectID = runTimeObject.ID,
						QuestionName = displayQuest.Name,
						Reason = ScripterChangeAction.ReasonType.PreviousValueNoLongerValid
					};
					if (curAnswer != null)
					{
						if (!displayQuest.ContainsChoice(curAnswer))
						{
							return new ScripterError(ScripterErrorType.DefaultNotValid, location, null);
						}
						runTimeObject.AddOrChangeDropDownAnswer(displayQuest.Name, curAnswer, true);
						action.TypeOfChange = ScripterChangeAction.ChangeType.AnswerAddedOrChanged;
						action.Answer = curAnswer;
					}
					else
					{
						runTimeObject.SetUnknown(displayQuest.Name);

						action.TypeOfChange = ScripterChangeAction.ChangeType.AnswerRemoved;
						action.QuestionName = displayQuest.Name;
						action.Answer = null;
					}
					if (generateEvents)
					{
						ChangeEvent?.Invoke(action);
						AddToChangedObjectsList(runTimeObject.ID);
					}
				}
				else if ((runTimeAnswer.FromDefault || displayQuest.OnlyDefault) && runTimeAnswer.Value != curAnswer)
				{
					ScripterChangeAction action2 = new ScripterChangeAction
					{
						ObjectID = runTimeObject.ID,
						QuestionName = displayQuest.Name,
						Reason = ScripterChangeAction.ReasonType.SettingDefault
					};
					if (curAnswer != null)
					{
						if (!displayQuest.ContainsChoice(curAnswer))
						{
							return new ScripterError(ScripterErrorType.DefaultNotValid, location, null);
						}
						runTimeObject.AddOrChangeDropDownAnswer(displayQuest.Name, curAnswer, true);
						action2.TypeOfChange = ScripterChangeAction.ChangeType.AnswerAddedOrChanged;
						action2.Answer = curAnswer;
					}
					else if (displayQuest.Choices.Count > 0 && displayQuest.Choices[0] != null)
					{
						curAnswer = displayQuest.Choices[0].Name;
						runTimeObject.AddOrChangeDropDownAnswer(displayQuest.Name, curAnswer, true);
						action2.TypeOfChange = ScripterChangeAction.ChangeType.AnswerAddedOrChanged;
						action2.Answer = curAnswer;
					}
					else
					{
						runTimeObject.SetUnknown(displayQuest.Name);
						action2.TypeOfChange = ScripterChangeAction.ChangeType.AnswerRemoved;
						action2.QuestionName = displayQuest.Name;
						action2.Answer = null;
					}
					if (generateEvents)
					{
						ChangeEvent?.Invoke(action2);
						AddToChangedObjectsList(runTimeObject.ID);
					}
				}
			}
			else if (curAnswer != null)
			{
				if (!displayQuest.ContainsChoice(curAnswer))
				{
					return new ScripterError(ScripterErrorType.DefaultNotValid, location, null);
				}
				// An externally supplied default is stored with fromDefault false, so later passes
				// treat it like a user answer and do not replace it.
				runTimeObject.AddOrChangeDropDownAnswer(displayQuest.Name, curAnswer, !displayQuest.DefaultFromExternal);
				if (generateEvents)
				{
					ScripterChangeAction action3 = new ScripterChangeAction
					{
						ObjectID = runTimeObject.ID,
						TypeOfChange = ScripterChangeAction.ChangeType.AnswerAddedOrChanged,
						Reason = ScripterChangeAction.ReasonType.SettingDefault,
						QuestionName = displayQuest.Name,
						Answer = curAnswer
					};
					ChangeEvent?.Invoke(action3);
					AddToChangedObjectsList(runTimeObject.ID);
				}
			}
			// Marks the question as visited, so the post-pass obsolete check counts this answer as
			// still in use.
			runTimeObject.FlagAsSeen(displayQuest.Name);
			return ScripterError.None;
		}

		/// <summary>
		/// Clamps a parsable answer into [Min, Max] and stores it as a user answer, e.g. with Min 0
		/// and Max 10 the answer "12" becomes 10, reported with previous answer "12". The clamp is
		/// applied only when events are being generated.
		/// </summary>
		private ScripterError KeepAnswerInBounds(ScripterRuntimeObject runTimeObject, ScripterDisplayQuestion displayQuest, bool generateEvents)
		{
			ScripterRunTimeAnswer runTimeAnswer;
			double answerValue;
			if (runTimeObject.TryGetAnswer(displayQuest.Name, out runTimeAnswer) && double.TryParse(runTimeAnswer.Value, out answerValue))
			{
				bool outOfBounds = false;
				double clampedValue = 0.0;
				if (answerValue > displayQuest.Max)
				{
					outOfBounds = true;
					clampedValue = displayQuest.Max;
				}
				else if (answerValue < displayQuest.Min)
				{
					outOfBounds = true;
					clampedValue = displayQuest.Min;
				}
				if (generateEvents && outOfBounds)
				{
					string value = runTimeAnswer.Value;
					runTimeObject.AddOrChangeNumericAnswer(displayQuest.Name, clampedValue, false);
					ScripterChangeAction action = new ScripterChangeAction
					{
						ObjectID = runTimeObject.ID,
						QuestionName = displayQuest.Name,
						Reason = ScripterChangeAction.ReasonType.SettingDefault,
						TypeOfChange = ScripterChangeAction.ChangeType.AnswerAddedOrChanged,
						PreviousAnswer = value,
						Answer = clampedValue.ToString((IFormatProvider)CultureInfo.InvariantCulture)
					};
					ChangeEvent?.Invoke(action);
					AddToChangedObjectsList(runTimeObject.ID);
				}
			}
			return ScripterError.None;
		}

		/// <summary>
		/// The default expression must yield a double. An existing answer is replaced only if it
		/// came from a default, or OnlyDefault is on, and differs from the new default as judged by
		/// CompareDoubles; a missing answer takes the default. Both writes are flagged as
		/// default-sourced.
		/// </summary>
		private ScripterError SetQuestionNumericDefaultForObject(Sketch.Busi.Data.SktEvalHandler handler, ScripterCompilerObject compiledObj, ScripterRuntimeObject runTimeObject, ScripterDisplayQuestion displayQuest, bool generateEvents)
		{
			ScripterExpression exprDef = displayQuest.Default;
			if (exprDef == null)
			{
				return ScripterError.None;
			}
			object retValue;
			ScripterError scripterError = this.GetExpressionValue(handler, compiledObj.Location, exprDef, out retValue);
			if (scripterError.ErrorType != ScripterErrorType.None)
			{
				return scripterError;
			}
			if (!(retValue is double))
			{
				return new ScripterError(ScripterErrorType.IllegalType, compiledObj.Location, null);
			}
			double defaultValue = (double)retValue;
			ScripterRunTimeAnswer runTimeAnswer;
			if (runTimeObject.TryGetAnswer(displayQuest.Name, out runTimeAnswer))
			{
				double currentValue;
				if ((runTimeAnswer.FromDefault || displayQuest.OnlyDefault) && double.TryParse(runTimeAnswer.Value, out currentValue) && Sketch.Interface.Extras.SktMath.CompareDoubles(currentValue, defaultValue) != 0)
				{
					runTimeObject.AddOrChangeNumericAnswer(displayQuest.Name, defaultValue, true);
					if (generateEvents)
					{
						ScripterChangeAction action = new ScripterChangeAction
						{
							ObjectID = runTimeObject.ID,
							QuestionName = displayQuest.Name,
							Reason = ScripterChangeAction.ReasonType.SettingDefault,
							TypeOfChange = ScripterChangeAction.ChangeType.AnswerAddedOrChanged,
							Answer = defaultValue.ToString((IFormatProvider)CultureInfo.InvariantCulture)
						};
						ChangeEvent?.Invoke(action);
						AddToChangedObjectsList(runTimeObject.ID);
					}
				}
			}
			else if (displayQuest.Default != null)
			{
				runTimeObject.AddOrChangeNumericAnswer(displayQuest.Name, defaultValue, true);
				if (generateEvents)
				{
					ScripterChangeAction defaultAction = new ScripterChangeAction
					{
						ObjectID = runTimeObject.ID,
						TypeOfChange = ScripterChangeAction.ChangeType.AnswerAddedOrChanged,
						Reason = ScripterChangeAction.ReasonType.SettingDefault,
						QuestionName = displayQuest.Name,
						Answer = defaultValue.ToString((IFormatProvider)CultureInfo.InvariantCulture)
					};
					ChangeEvent?.Invoke(defaultAction);
					AddToChangedObjectsList(runTimeObject.ID);
				}
			}
			runTimeObject.FlagAsSeen(displayQuest.Name);
			return ScripterError.None;
		}

		/// <summary>
		/// Fills a choice's display text and tooltip and its DropUnlessUsed mark; logic and switch
		/// blocks recurse with their own if/else chain state.
		/// </summary>
		private ScripterError ProcessChoice(ScripterEvalHandler handler, ScripterDisplayChoice displayChoice, ScripterCompilerObject compiledObj, ScripterRuntimeObject runTimeObject, ScripterDisplayQuestion displayQuest)
		{
			bool logicSucceeded = false;
			int count = compiledObj.NumChildren;
			for (int i = 0; i < count; i++)
			{
				ScripterCompilerObject childObj = compiledObj.GetNthObject(i);

				ScripterError error = ScripterError.None;
				switch (childObj.ObjectType)
				{
					case ScripterCompilerObjectType.SetDisplay:
					{
						string display;
						error = GetStringExpression(handler, childObj, out display);
						displayChoice.Display = display;
						break;
					}
					case ScripterCompilerObjectType.SetToolTip:
					{
						string toolTip;
						error = GetStringExpression(handler, childObj, out toolTip);

						displayChoice.ToolTip = toolTip;
						break;
					}
					case ScripterCompilerObjectType.Logic:
					{
						bool proceed;
						error = TestLogic(handler, childObj, ref logicSucceeded, out proceed);
						if (proceed)
						{
							error = ProcessChoice(handler, displayChoice, childObj, runTimeObject, displayQuest);
						}
						break;
					}
					case ScripterCompilerObjectType.Switch:
					{
						int proceedToCase;
						error = TestSwitch(handler, childObj, runTimeObject, out proceedToCase);
						if (proceedToCase >= 0)
						{
							ScripterCompilerObject switchDoObj = childObj.GetNthObject(proceedToCase);
							error = ProcessChoice(handler, displayChoice, switchDoObj, runTimeObject, displayQuest);
						}
						break;
					}
					case ScripterCompilerObjectType.SetLocalVar:
						error = SetLocalVariable(handler, childObj);
						break;
					case ScripterCompilerObjectType.DropUnlessUsed:
						displayChoice.DropUnlessUsed = true;
						break;
				}
				if (error.ErrorType != ScripterErrorType.None)
				{
					return error;
				}
			}
			return ScripterError.None;
		}

		/// <summary>
		/// Builds choices at runtime from a string variable or expression, converting evaluator
		/// exceptions into script errors. The string must deserialize through
		/// Scripter.DeserializeChoices into (name, display) pairs plus an optional default.
		/// </summary>
		private ScripterError ProcessChoices(Sketch.Busi.Data.SktEvalHandler handler, ScripterCompilerChoices choices, ScripterCompilerObject compiledObj
			, ScripterRuntimeObject runTimeObject, ScripterDisplayQuestion displayQuest, int order, bool fillDefaults, bool generateEvents, ref bool defaultWasSet)
		{
			object o;
			try
			{
				o = Sketch.Busi.Data.SktEvaluator.Calculate(choices.FromVariable, handler, null);
			}
			catch (Sketch.Busi.Data.SktEvaluatorErrorException e)
			{
				switch (e.Error)
				{
					case Sketch.Busi.Data.SktEvaluatorError.UndefinedVar:
						return new ScripterError(ScripterErrorType.UndefinedVar, choices.Location, null);
					case Sketch.Busi.Data.SktEvaluatorError.IllegalType:
						return new ScripterError(ScripterErrorType.IllegalType, choices.Location, null);
					default:
						return new ScripterError(ScripterErrorType.UnknownExpressionError, choices.Location, null);
				}
			}
			string choicesText = o as string;
			if (choicesText == null)
			{
				return new ScripterError(ScripterErrorType.IllegalType, choices.Location, null);
			}
			List<Tuple<string, string>> choiceItems;
			string defChoice;
			if (!Scripter.DeserializeChoices(choicesText, out choiceItems, out defChoice))
			{
				return new ScripterError(ScripterErrorType.IllegalType, choices.Location, null);
			}
			foreach (var choice in choiceItems)
			{
				// Each generated choice takes the next order value, so with the Choices statement
				// at order 7, three choices get 7, 8 and 9.
				var dChoice = new ScripterDisplayChoice(choice.Item1, order++);
				dChoice.Display = choice.Item2;
				ScripterErrorType scripterErrorType = displayQuest.AddChoice(dChoice);
				if (scripterErrorType != ScripterErrorType.None)
				{
					return new ScripterError(scripterErrorType, choices.Location, null);
				}
			}
			if (fillDefaults && defChoice != null)
			{
				// The embedded default is wrapped in a synthetic SetDefaultChoice statement at the
				// Choices location, so it follows the same rules, including the DefaultAlreadySet
				// check.
				ScripterCompilerSetDefaultChoice setDefaultChoice = new ScripterCompilerSetDefaultChoice();
				setDefaultChoice.Expression = ScripterExpression.Create(defChoice);
				setDefaultChoice.Location = choices.Location;
				ScripterError scripterError = ProcessDefaultChoice(handler, setDefaultChoice, compiledObj, runTimeObject, displayQuest, generateEvents, ref defaultWasSet);
				if (scripterError.ErrorType != ScripterErrorType.None)
				{
					return scripterError;
				}
			}
			return ScripterError.None;
		}


		/// <summary>
		/// At most one default per question: a second SetDefaultChoice, SetDefault or embedded
		/// choices default on the same question fails with DefaultAlreadySet.
		/// </summary>
		private ScripterError ProcessDefaultChoice(Sketch.Busi.Data.SktEvalHandler handler, ScripterCompilerSetDefaultChoice childObj, ScripterCompilerObject compiledObj, ScripterRuntimeObject runTimeObject, ScripterDisplayQuestion displayQuest, bool generateEvents, ref bool defaultWasSet)
		{
			if (displayQuest.Default != null)
			{
				return new ScripterError(ScripterErrorType.DefaultAlreadySet, childObj.Location, null);
			}
			ScripterError scripterError = SetDefaultChoice(handler, childObj.Expression, childObj.Force, compiledObj, runTimeObject, displayQuest, generateEvents, childObj.Location);
			if (scripterError.ErrorType != ScripterErrorType.None)
			{
				return scripterError;
			}
			defaultWasSet = true;
			return ScripterError.None;
		}

		/// <summary>
		/// Unless forced, a string in the object's external vars under DEFAULT_ plus the question
		/// name wins, uppercased. If that value is not one of the choices, the script expression is
		/// used instead, or the first choice when there is no expression.
		/// </summary>
		private ScripterError SetDefaultChoice(Sketch.Busi.Data.SktEvalHandler handler, ScripterExpression choiceExpr, bool force, ScripterCompilerObject compiledObj, ScripterRuntimeObject runTimeObject, ScripterDisplayQuestion displayQuest, bool generateEvents, ScripterLocation location)
		{
			object value;
			if (!force && runTimeObject.ExternalVars.GetVar(DEFAULT_PREFIX + displayQuest.Name, out value) && value is string)
			{
				displayQuest.Default = ScripterExpression.Create(((string)value).ToUpper());
				displayQuest.DefaultFromExternal = true;
				ScripterError scripterError = SetQuestionDefaultForObject(handler, compiledObj, runTimeObject, displayQuest, generateEvents, location);
				// Only DefaultNotValid falls through to the script default; success and every
				// other error return here.
				if (scripterError.ErrorType != ScripterErrorType.DefaultNotValid)
				{
					return scripterError;
				}
			}
			if (choiceExpr != null)
			{
				displayQuest.Default = choiceExpr;
			}
			else
			{
				if (displayQuest.Choices.Count > 0)
				{
					displayQuest.Default = ScripterExpression.Create(displayQuest.Choices[0].Name);
				}
			}
			return SetQuestionDefaultForObject(handler, compiledObj, runTimeObject, displayQuest, generateEvents, location);
		}

		/// <summary>
		/// Same external-default precedence as SetDefaultChoice, without a force option or
		/// first-choice fallback: the statement's own expression is used when the external value is
		/// missing or not a valid choice.
		/// </summary>
		private ScripterError ProcessDefault(Sketch.Busi.Data.SktEvalHandler handler, ScripterCompilerSetDefault childObj, ScripterCompilerObject compiledObj, ScripterRuntimeObject runTimeObject, ScripterDisplayQuestion displayQuest, bool generateEvents, ref bool defaultWasSet)
		{
			if (displayQuest.Default != null)
			{
				return new ScripterError(ScripterErrorType.DefaultAlreadySet, childObj.Location, null);
			}
			object value;
			ScripterError scripterError;
			if (runTimeObject.ExternalVars.GetVar(DEFAULT_PREFIX + displayQuest.Name, out value) && value is string)
			{
				displayQuest.Default = ScripterExpression.Create(((string)value).ToUpper());
				displayQuest.DefaultFromExternal = true;
				scripterError = SetQuestionDefaultForObject(handler, compiledObj, runTimeObject, displayQuest, generateEvents, childObj.Location);
				if (scripterError.ErrorType != ScripterErrorType.DefaultNotValid)
				{
					return scripterError;
				}
			}
			displayQuest.Default = childObj.Expression;
			scripterError = SetQuestionDefaultForObject(handler, compiledObj, runTimeObject, displayQuest, generateEvents, childObj.Location);
			if (scripterError.ErrorType != ScripterErrorType.None)
			{
				return scripterError;
			}
			defaultWasSet = true;
			return ScripterError.None;
		}

		/// <summary>
		/// A bare flag statement with no expression switches the flag on; an expression that does
		/// not yield a bool is reported.
		/// </summary>
		private ScripterError GetOptionalBoolExpression(ScripterEvalHandler handler, ScripterCompilerObject childObj, out bool on)
		{
			on = true;
			ScripterCompilerObjectWithExpression objWithExpression = childObj as ScripterCompilerObjectWithExpression;
			if (objWithExpression.Expression != null)
			{
				object retValue;
				ScripterError scripterError = this.GetExpressionValue(handler, childObj.Location, objWithExpression.Expression, out retValue);
				if (scripterError != ScripterError.None)
				{
					return scripterError;
				}
				if (!(retValue is bool))
				{
					return new ScripterError(ScripterErrorType.ConditionDoesNotResolveToBoolean, childObj.Location, null);
				}
				on = (bool)retValue;
			}
			return ScripterError.None;
		}

		/// <summary>
		/// The expression must yield a double; val stays 0.0 when it fails.
		/// </summary>
		private ScripterError GetNumericExpression(ScripterEvalHandler handler, ScripterCompilerObject childObj, out double val)
		{
			val = 0.0;
			ScripterCompilerObjectWithExpression objWithExpression = childObj as ScripterCompilerObjectWithExpression;
			object retValue;
			ScripterError scripterError = this.GetExpressionValue(handler, childObj.Location, objWithExpression.Expression, out retValue);
			if (scripterError != ScripterError.None)
			{
				return scripterError;
			}
			if (!(retValue is double))
			{
				return new ScripterError(ScripterErrorType.ExpressionDoesNotResolveToNumeric, childObj.Location, null);
			}
			val = (double)retValue;
			return ScripterError.None;
		}

		/// <summary>
		/// The expression must yield a string; val stays empty when it fails.
		/// </summary>
		private ScripterError GetStringExpression(ScripterEvalHandler handler, ScripterCompilerObject childObj, out string val)
		{
			val = "";
			ScripterCompilerObjectWithExpression objWithExpression = childObj as ScripterCompilerObjectWithExpression;
			object retValue;
			ScripterError scripterError = this.GetExpressionValue(handler, objWithExpression.Location, objWithExpression.Expression, out retValue);
			if (scripterError != ScripterError.None)
			{
				return scripterError;
			}
			if (!(retValue is string))
			{
				return new ScripterError(ScripterErrorType.ExpressionDoesNotResolveToString, objWithExpression.Location, null);
			}
			val = (string)retValue;
			return ScripterError.None;
		}

		/// <summary>
		/// Constants are returned as stored, variables are looked up through the handler after
		/// macro replacement in their name, and token expressions go through SktEvaluator with its
		/// exceptions mapped to script errors. A map expression then uses the uppercased string
		/// result as a key into the global map, failing with StringExpected or MapValueNotFound.
		/// </summary>
		internal ScripterError GetExpressionValue(Sketch.Busi.Data.SktEvalHandler handler, ScripterLocation location, ScripterExpression expression, out object retValue)
		{
			retValue = null;
			object value = null;

			switch (expression.Type)
			{
				case ScripterExpression.ExprType.BoolTrue:
					retValue = true;
					return ScripterError.None;
				case ScripterExpression.ExprType.BoolFalse:
					retValue = false;
					return ScripterError.None;
				case ScripterExpression.ExprType.Constant:
					value = expression.Val;
					break;
				case ScripterExpression.ExprType.Variable:
				{
					string variableName = (string)expression.Val;
					variableName = Sketch.Busi.Data.SktEvaluator.ReplaceMacros(handler, variableName, null);
					object oResult;
					if (!handler.EvalVar(variableName, out oResult))
					{
						return new ScripterError(ScripterErrorType.UndefinedVar, location, variableName);
					}
					value = oResult;
					break;
				}
				case ScripterExpression.ExprType.Expression:
				{
					var tokens = expression.Tokens;
					try
					{
						value = Sketch.Busi.Data.SktEvaluator.Calculate(tokens, handler, null, false);
					}
					catch (Sketch.Busi.Data.SktEvaluatorErrorException e)
					{
						switch (e.Error)
						{
							case Sketch.Busi.Data.SktEvaluatorError.UndefinedVar:
								return new ScripterError(ScripterErrorType.UndefinedVar, location, null);
							case Sketch.Busi.Data.SktEvaluatorError.IllegalType:
								return new ScripterError(ScripterErrorType.IllegalType, location, null);
							default:
								return new ScripterError(ScripterErrorType.UnknownExpressionError, location, null);
						}
					}
					break;
				}
			}

			// Example: a map expression evaluating to "red" looks up RED; when absent, the error's
			// extra text is "Key = red" followed by a newline.
			if (expression.IsMap)
			{
				string strKey = value as string;
				if (strKey == null)
				{
					retValue = null;
					return new ScripterError(ScripterErrorType.StringExpected, location, null);
				}
				string strMapValue;
				if (_globalMap.TryGetValue(strKey.ToUpper(), out strMapValue))
				{
					retValue = strMapValue;
					return ScripterError.None;
				}
				string extraInfo = "Key = " + strKey + "\n";
				retValue = null;
				return new ScripterError(ScripterErrorType.MapValueNotFound, location, extraInfo);
			}
			retValue = value;
			return ScripterError.None;
		}

		/// <summary>
		/// Assigns a local variable in the handler's scope, which is per object because each pass
		/// builds its own handler.
		/// </summary>
		private ScripterError SetLocalVariable(ScripterEvalHandler handler, ScripterCompilerObject childObj)
		{
			ScripterCompilerSetLocalVar setLocalObj = childObj as ScripterCompilerSetLocalVar;
			ScripterExpression exprValue = setLocalObj.Expression;
			if (exprValue == null)
			{
				return new ScripterError(ScripterErrorType.InternalError, setLocalObj.Location, null);
			}
			object retValue;
			ScripterError scripterError = this.GetExpressionValue(handler, setLocalObj.Location, exprValue, out retValue);
			if (scripterError.ErrorType != ScripterErrorType.None)
			{
				return scripterError;
			}
			// A null result stores nothing, so any earlier value of the variable stays in place.
			if (retValue != null)
			{
				handler.LocalVars.AddOrChangeVar(setLocalObj.Name, retValue);
			}
			return ScripterError.None;
		}

		/// <summary>
		/// Runs a script function's body in the caller's context. A Break inside the body ends only
		/// the function, being turned into success here.
		/// </summary>
		private ScripterError ProcessCall(ScripterEvalHandler handler, ScripterCompilerObject childObj, ScripterRuntimeObject runTimeObject
			, ScripterData scripterData, ScripterDataObject scripterDataObj, ScripterDisplayFilter displayFilter, ScripterDisplayQuestion displayQuest
			, int indentLevel, bool fillDefaults, bool generateEvents)
		{
			ScripterCompilerCall callObj = childObj as ScripterCompilerCall;
			ScripterCompilerFunction function;
			if (!_scripter.Functions.TryGetValue(callObj.Function, out function))
			{
				return new ScripterError(ScripterErrorType.UnknownFunction, callObj.Location, null);
			}
			var error = ProcessCallChildren(handler, function, runTimeObject, scripterData, scripterDataObj, displayFilter, displayQuest, indentLevel, fillDefaults, generateEvents);

			if (error.ErrorType == ScripterErrorType.Break)
				return ScripterError.None;

			return error;
		}

		/// <summary>
		/// Function bodies may act on whichever context the caller supplied: object answers, a data
		/// object, a display filter, a question or output data. Each statement kind requires its
		/// context and errors out when the caller passed none.
		/// </summary>
		private ScripterError ProcessCallChildren(ScripterEvalHandler handler, ScripterCompilerObject compiledObj, ScripterRuntimeObject runTimeObject
			, ScripterData scripterData, ScripterDataObject scripterDataObj, ScripterDisplayFilter displayFilter, ScripterDisplayQuestion displayQuest
			, int indentLevel, bool fillDefaults, bool generateEvents)
		{
			bool logicSucceeded = false;
			int count = compiledObj.NumChildren;
			for (int i = 0; i < count; i++)
			{
				ScripterCompilerObject childObj = compiledObj.GetNthObject(i);
				if (childObj != null)
				{
					ScripterError error = ScripterError.None;
					switch (childObj.ObjectType)
					{
						case ScripterCompilerObjectType.Logic:
						{
							bool proceed;
							error = TestLogic(handler, childObj, ref logicSucceeded, out proceed);
							if (proceed)
							{
								error = ProcessCallChildren(handler, childObj, runTimeObject, scripterData, scripterDataObj, displayFilter, displayQuest, indentLevel, fillDefaults, generateEvents);
							}
							break;
						}
						case ScripterCompilerObjectType.Switch:
						{
							int proceedToCase;
							error = TestSwitch(handler, childObj, runTimeObject, out proceedToCase);
							if (proceedToCase >= 0)
							{
								ScripterCompilerObject switchDoObj = childObj.GetNthObject(proceedToCase);
								error = ProcessCallChildren(handler, switchDoObj, runTimeObject, scripterData, scripterDataObj, displayFilter, displayQuest, indentLevel, fillDefaults, generateEvents);
							}
							break;
						}
						case ScripterCompilerObjectType.SetLocalVar:
							error = SetLocalVariable(handler, childObj);
							break;
						// While filling defaults for an object, SetData writes an answer; in
						// output processing it writes into the data object instead. During a plain
						// display pass both targets are absent and the statement does nothing.
						case ScripterCompilerObjectType.SetData:
							if (fillDefaults && runTimeObject != null)
							{
								error = SetObjectData(handler, runTimeObject, childObj, generateEvents);
							}
							else if (scripterDataObj != null)
							{
								error = ProcessSet(handler, scripterDataObj, childObj);
							}
							break;
						case ScripterCompilerObjectType.Call:
							error = ProcessCall(handler, childObj, runTimeObject, scripterData, scripterDataObj, displayFilter, displayQuest, indentLevel, fillDefaults, generateEvents);
							break;
						case ScripterCompilerObjectType.Question:
						{
							if (displayFilter == null)
								return new ScripterError(ScripterErrorType.NotCalledFromFilter, childObj.Location, null);
							var ScripterCompilerQuestion = childObj as ScripterCompilerQuestion;
							error = ProcessQuestion(handler, runTimeObject, displayFilter, displayQuest, ScripterCompilerQuestion, fillDefaults, generateEvents, childObj.Location.Order, indentLevel + 1);
							break;
						}
						case ScripterCompilerObjectType.Choice:
						{
							if (displayQuest == null)
							{
								return new ScripterError(ScripterErrorType.NotCalledFromInsideQuestion, childObj.Location, null);
							}
							ScripterCompilerChoice choiceObj = childObj as ScripterCompilerChoice;
							ScripterDisplayChoice choice = new ScripterDisplayChoice(choiceObj.Name, childObj.Location.Order);
							error = ProcessChoice(handler, choice, choiceObj, runTimeObject, displayQuest);
							if (error.ErrorType != ScripterErrorType.None)
							{
								return error;
							}
							ScripterErrorType scripterErrorType = displayQuest.AddChoice(choice);
							if (scripterErrorType != ScripterErrorType.None)
							{
								return new ScripterError(scripterErrorType, choiceObj.Location, null);
							}
							break;
						}
						// Data blocks in a function are valid only when called from the output
						// section; a Break inside the block discards that one data object.
						case ScripterCompilerObjectType.Data:
						{
							if (scripterData == null)
							{
								return new ScripterError(ScripterErrorType.NotCalledFromOutput, childObj.Location, null);
							}
							ScripterCompilerData dataObj1 = childObj as ScripterCompilerData;
							ScripterDataObject newDataObj = new ScripterDataObject(dataObj1.DataType);
							newDataObj.CodeOrder = childObj.Location.Order;
							error = ProcessData(handler, newDataObj, childObj, runTimeObject, scripterData.MasterData);
							if (error.ErrorType == ScripterErrorType.Break)
							{
								error = ScripterError.None;
								break;
							}
							if (error.ErrorType != ScripterErrorType.None)
							{
								return error;
							}
							scripterData.Add(newDataObj);
							break;
						}
						// Break is passed up unchanged so ProcessCall can end the function.
						case ScripterCompilerObjectType.Break:
							return ScripterError.Break;
					}
					if (error.ErrorType != ScripterErrorType.None)
					{
						return error;
					}
				}
			}
			return ScripterError.None;
		}

		/// <summary>
		/// Writes the value's string form as an answer through the script-set path, raising
		/// SetFromScript with the previous value when events are on.
		/// </summary>
		private ScripterError SetObjectData(Sketch.Busi.Data.SktEvalHandler handler, ScripterRuntimeObject runTimeObject, ScripterCompilerObject childObj, bool generateEvents)
		{
			ScripterCompilerSetData setObj = childObj as ScripterCompilerSetData;
			ScripterExpression expr = setObj.Expression;
			object ret;
			ScripterError scripterError = GetExpressionValue(handler, setObj.Location, expr, out ret);
			if (scripterError.ErrorType != ScripterErrorType.None)
			{
				return scripterError;
			}
			string strConstant = ret.ToString();
			string name = setObj.Name;
			ScripterRunTimeAnswer runTimeAnswer;
			string previousAnswer = null;
			if (runTimeObject.TryGetAnswer(name, out runTimeAnswer))
			{
				//questions may be processed more than once during one 'refresh')
				if (runTimeAnswer.Value == strConstant)
				{
					return ScripterError.None;
				}
				previousAnswer = runTimeAnswer.Value;
			}
			runTimeObject.AddOrChangeAnswerFromScriptSetCommand(name, strConstant);
			if (generateEvents)
			{
				ScripterChangeAction action = new ScripterChangeAction
				{
					ObjectID = runTimeObject.ID,
					TypeOfChange = ScripterChangeAction.ChangeType.AnswerAddedOrChanged,
					Reason = ScripterChangeAction.ReasonType.SetFromScript,
					QuestionName = name,
					PreviousAnswer = previousAnswer,
					Answer = strConstant
				};
				ChangeEvent?.Invoke(action);
			}
			return ScripterError.None;
		}

		/// <summary>
		/// Global-section SetData: the value's string form goes into the external global variables
		/// under the statement's name.
		/// </summary>
		private ScripterError SetExternalData(Sketch.Busi.Data.SktEvalHandler handler, ScripterCompilerObject childObj)
		{
			ScripterCompilerSetData setObj = childObj as ScripterCompilerSetData;
			ScripterExpression expr = setObj.Expression;
			object ret;
			ScripterError scripterError = GetExpressionValue(handler, setObj.Location, expr, out ret);
			if (scripterError.ErrorType != ScripterErrorType.None)
			{
				return scripterError;
			}
			string strConstant = ret.ToString();
			string name = setObj.Name;

			this.ExternalGlobalVars.AddOrChangeVar(name, strConstant);
			return ScripterError.None;
		}

		/// <summary>
		/// A later Map statement with the same key, compared uppercased, replaces the earlier
		/// value; values keep their case.
		/// </summary>
		private ScripterError SetExternalMap(ScripterCompilerObject childObj)
		{
			ScripterCompilerMap map = childObj as ScripterCompilerMap;
			string key = map.Key.ToUpper();
			if (_globalMap.ContainsKey(key))
			{
				_globalMap.Remove(key);
			}
			_globalMap.Add(key, map.Value);
			return ScripterError.None;
		}

		/// <summary>
		/// Adds an answer name CopyAnswers must leave untouched; duplicates are ignored.
		/// </summary>
		private ScripterError SetCopyException(ScripterCompilerObject childObj)
		{
			ScripterCopyException copyExceptionObj = childObj as ScripterCopyException;
			if (!_copyExceptions.Contains(copyExceptionObj.Name))
			{
				_copyExceptions.Add(copyExceptionObj.Name);
			}
			return ScripterError.None;
		}

		/// <summary>
		/// Tracks an if/elseif/else/endif chain through logicSucceeded, owned by the caller's loop:
		/// once a branch succeeds, later ElseIf and Else branches are skipped until Endif resets
		/// the flag. Example: If false, ElseIf true, Else runs only the ElseIf body. A new If
		/// before Endif after a successful branch is skipped too.
		/// </summary>
		private ScripterError TestLogic(Sketch.Busi.Data.SktEvalHandler handler, ScripterCompilerObject childObj, ref bool logicSucceeded, out bool proceed)
		{
			proceed = false;
			ScripterCompilerLogic logicObj = childObj as ScripterCompilerLogic;
			if (logicObj == null)
			{
				return new ScripterError(ScripterErrorType.InternalError, childObj.Location, null);
			}
			switch (logicObj.LogicType)
			{
				case ScripterCompilerLogic.Type.If:
				case ScripterCompilerLogic.Type.ElseIf:
				{
					if (logicSucceeded)
					{
						break;
					}
					ScripterExpression exprCondition = logicObj.Expression;
					if (exprCondition == null)
					{
						return new ScripterError(ScripterErrorType.InternalError, childObj.Location, null);
					}
					object retValue;
					ScripterError scripterError = GetExpressionValue(handler, childObj.Location, exprCondition, out retValue);
					if (scripterError != ScripterError.None)
					{
						return scripterError;
					}
					if (!(retValue is bool))
					{
						return new ScripterError(ScripterErrorType.ConditionDoesNotResolveToBoolean, childObj.Location, null);
					}
					logicSucceeded = (bool)retValue;
					if (logicSucceeded)
					{
						proceed = true;
					}
					break;
				}
				case ScripterCompilerLogic.Type.Else:
					if (!logicSucceeded)
						proceed = true;
					break;
				case ScripterCompilerLogic.Type.Endif:
					logicSucceeded = false;
					break;
			}
			return ScripterError.None;
		}

		/// <summary>
		/// The switch expression must yield a string. Cases are scanned in order and the first one
		/// that lists the value, or a default case, is taken; from there the first case with a body
		/// runs. Example: cases A (empty), B (body), default: value A runs B's body, value C runs
		/// the default. A default placed before a matching case wins.
		/// </summary>
		private ScripterError TestSwitch(Sketch.Busi.Data.SktEvalHandler handler, ScripterCompilerObject childObj, ScripterRuntimeObject runTimeObject, out int proceedToCase)
		{
			proceedToCase = -1;
			ScripterCompilerSwitch switchObj = childObj as ScripterCompilerSwitch;
			if (switchObj == null)
			{
				return new ScripterError(ScripterErrorType.InternalError, childObj.Location, null);
			}
			switch (switchObj.SwitchType)
			{
				case ScripterCompilerSwitch.Type.Switch:
				{
					ScripterExpression exprCondition = switchObj.Expression;
					if (exprCondition == null)
					{
						return new ScripterError(ScripterErrorType.InternalError, childObj.Location, null);
					}
					object retValue;
					ScripterError scripterError = GetExpressionValue(handler, childObj.Location, exprCondition, out retValue);
					if (scripterError != ScripterError.None)
					{
						return scripterError;
					}
					string strValue = retValue as string;
					if (strValue == null)
					{
						return new ScripterError(ScripterErrorType.ExpressionDoesNotResolveToString, childObj.Location, null);
					}
					//check cases (and default case)
					int caseToGoTo = -1;
					int numCases = switchObj.NumChildren;
					for (int i = 0; i < numCases; i++)
					{
						ScripterCompilerSwitch childSwitchObj = switchObj.GetNthObject(i) as ScripterCompilerSwitch;
						if (childSwitchObj != null && (childSwitchObj.SwitchType == ScripterCompilerSwitch.Type.DefaultCase || (childSwitchObj.Values != null && childSwitchObj.Values.Contains(strValue))))
						{
							//there is a case that matches, return it, as long as it has children (i.e. it's not just fall thru)
							for (int j = i; j < numCases; j++)
							{
								if (switchObj.GetNthObject(j).NumChildren > 0)
								{
									caseToGoTo = j;
									break;
								}
							}
							if (caseToGoTo >= 0)
							{
								break;
							}
						}
					}
					proceedToCase = caseToGoTo;
					break;
				}
				case ScripterCompilerSwitch.Type.Case:
				case ScripterCompilerSwitch.Type.DefaultCase:
					return new ScripterError(ScripterErrorType.InternalError, childObj.Location, null);
				case ScripterCompilerSwitch.Type.EndSwitch:
					break;
			}
			return ScripterError.None;
		}

		/// <summary>
		/// Rebuilds one object's output with a fresh handler and data container, sorts it by order
		/// and stores it on the object; on error the object keeps its previous data.
		/// </summary>
		private ScripterError GenerateOutputForObject(ScripterRuntimeObject runTimeObject)
		{
			Debugger_HitLine = false;
			ScripterEvalHandler handler = new ScripterEvalHandler(this, runTimeObject);
			ScripterCompilerOutput output = _scripter.Output;
			ScripterData scripterData = new ScripterData();
			ScripterError scripterError = ProcessOutput(handler, scripterData, output, runTimeObject);
			if (scripterError.ErrorType != ScripterErrorType.None)
			{
				return scripterError;
			}

			scripterData.SortByOrder();
			runTimeObject.ScripterData = scripterData;

			return ScripterError.None;
		}

		/// <summary>
		/// Walks the output section: each Data block becomes a data object, top-level SetData
		/// writes master data created on demand, and calls run with output context but never fill
		/// defaults.
		/// </summary>
		private ScripterError ProcessOutput(ScripterEvalHandler handler, ScripterData scripterData, ScripterCompilerObject compiledObj, ScripterRuntimeObject runTimeObject)
		{
			bool logicSucceeded = false;
			int count = compiledObj.NumChildren;
			for (int i = 0; i < count; i++)
			{
				ScripterCompilerObject childObj = compiledObj.GetNthObject(i);
				ScripterError error = ScripterError.None;
				switch (childObj.ObjectType)
				{
					case ScripterCompilerObjectType.Data:
					{
						ScripterCompilerData dataObj = childObj as ScripterCompilerData;
						ScripterDataObject newDataObj = new ScripterDataObject(dataObj.DataType);
						newDataObj.CodeOrder = childObj.Location.Order;
						// Master data is passed as it stands now, possibly null, so master values
						// set by later statements do not reach this data object.
						error = ProcessData(handler, newDataObj, childObj, runTimeObject, scripterData.MasterData);
						if (error.ErrorType == ScripterErrorType.Break)
						{
							error = ScripterError.None;
							break;
						}
						if (error.ErrorType != ScripterErrorType.None)
						{
							break;
						}
						scripterData.Add(newDataObj);
						break;
					}
					case ScripterCompilerObjectType.Logic:
					{
						bool proceed;
						error = TestLogic(handler, childObj, ref logicSucceeded, out proceed);
						if (proceed)
						{
							error = ProcessOutput(handler, scripterData, childObj, runTimeObject);
						}
						break;
					}
					case ScripterCompilerObjectType.Switch:
					{
						int proceedToCase;
						error = TestSwitch(handler, childObj, runTimeObject, out proceedToCase);
						if (proceedToCase >= 0)
						{
							ScripterCompilerObject switchDoObj = childObj.GetNthObject(proceedToCase);
							error = ProcessOutput(handler, scripterData, switchDoObj, runTimeObject);
							if (error.ErrorType != ScripterErrorType.None)
							{
								return error;
							}
						}
						break;
					}
					case ScripterCompilerObjectType.SetData:
					{
						ScripterDataObject masterData = scripterData.GetOrCreateMasterData();
						error = ProcessSet(handler, masterData, childObj);
						break;
					}
					case ScripterCompilerObjectType.SetLocalVar:
						error = SetLocalVariable(handler, childObj);
						break;
					case ScripterCompilerObjectType.Call:
					{
						ScripterDataObject masterData = scripterData.GetOrCreateMasterData();
						error = ProcessCall(handler, childObj, runTimeObject, scripterData, masterData, null, null, 0, false, false);
						break;
					}
				}
				if (error.ErrorType != ScripterErrorType.None)
				{
					return error;
				}
			}
			return ScripterError.None;
		}

		/// <summary>
		/// Fills one data object from its block. Afterwards master values it did not set are copied
		/// in: with master COLOR=RED, a block setting SIZE=5 ends with COLOR=RED and SIZE=5, while
		/// a block setting COLOR=BLUE keeps BLUE.
		/// </summary>
		private ScripterError ProcessData(ScripterEvalHandler handler, ScripterDataObject dataObj, ScripterCompilerObject compiledObj, ScripterRuntimeObject runTimeObject, ScripterDataObject masterData)
		{
			bool logicSucceeded = false;
			int count = compiledObj.NumChildren;
			for (int i = 0; i < count; i++)
			{
				ScripterCompilerObject childObj = compiledObj.GetNthObject(i);
				ScripterError error = ScripterError.None;
				switch (childObj.ObjectType)
				{
					case ScripterCompilerObjectType.SetData:
						error = ProcessSet(handler, dataObj, childObj);
						break;
					case ScripterCompilerObjectType.SetLocalVar:
						error = SetLocalVariable(handler, childObj);
						break;
					case ScripterCompilerObjectType.Logic:
					{
						bool proceed;
						error = TestLogic(handler, childObj, ref logicSucceeded, out proceed);
						if (proceed)
						{
							error = ProcessData(handler, dataObj, childObj, runTimeObject, masterData);
						}
						break;
					}
					case ScripterCompilerObjectType.Switch:
					{
						int proceedToCase;
						error = TestSwitch(handler, childObj, runTimeObject, out proceedToCase);
						if (proceedToCase >= 0)
						{
							ScripterCompilerObject switchDoObj = childObj.GetNthObject(proceedToCase);
							error = ProcessData(handler, dataObj, switchDoObj, runTimeObject, masterData);
							if (error.ErrorType != ScripterErrorType.None)
							{
								return error;
							}
						}
						break;
					}
					case ScripterCompilerObjectType.SetOrder:
					{
						double order;
						error = GetNumericExpression(handler, childObj, out order);
						if (error != ScripterError.None)
						{
							return error;
						}
						dataObj.DisplayOrder = (int)order;
						break;
					}
					case ScripterCompilerObjectType.Call:
						error = ProcessCall(handler, childObj, runTimeObject, null, dataObj, null, null, 0, false, false);
						break;
					// Break aborts the block; the callers drop the data object rather than adding
					// it.
					case ScripterCompilerObjectType.Break:
						return ScripterError.Break;
				}
				if (error.ErrorType != ScripterErrorType.None)
				{
					return error;
				}
			}
			if (masterData != null)
			{
				//add in master data items that were not added already, taking them as the default
				foreach (ScripterDataElement masterElem in masterData.DataElements)
				{
					string dummy;
					if (!dataObj.TryGetValue(masterElem.Name, out dummy))
					{
						dataObj.AddOrChange(masterElem.Name, masterElem.Value);
					}
				}
			}

			return ScripterError.None;
		}

		/// <summary>
		/// A null result is skipped; any other value is stored as its string form, replacing an
		/// earlier value of the same name.
		/// </summary>
		private ScripterError ProcessSet(Sketch.Busi.Data.SktEvalHandler handler, ScripterDataObject dataObj, ScripterCompilerObject childObj)
		{
			ScripterCompilerSetData setDataObj = childObj as ScripterCompilerSetData;
			if (setDataObj == null)
			{
				return new ScripterError(ScripterErrorType.InternalError, childObj.Location, null);
			}
			ScripterExpression exprValue = setDataObj.Expression;
			object oValue;
			ScripterError scripterError = GetExpressionValue(handler, childObj.Location, exprValue, out oValue);
			if (scripterError.ErrorType != ScripterErrorType.None)
			{
				return scripterError;
			}
			if (oValue != null)
			{
				dataObj.AddOrChange(setDataObj.Name, oValue.ToString());
			}
			return ScripterError.None;
		}

		/// <summary>
		/// Names may contain macros resolved per object through the handler.
		/// </summary>
		private string GetRuntimeName(Sketch.Busi.Data.SktEvalHandler handler, ScripterCompilerNamedObject namedObj)
		{
			string name = namedObj.Name;
			name = Sketch.Busi.Data.SktEvaluator.ReplaceMacros(handler, name, null);
			return name;
		}

		/// <summary>
		/// Only the outermost start takes a snapshot; nested starts just deepen the level, so the
		/// whole group undoes in one step. Starts and ends must be paired.
		/// </summary>
		public void GroupUndoStart(bool wipeRedo = true)
		{
			if (_groupUndoLevel == 0)
			{
				SaveUndoInternal(wipeRedo);
			}
			_groupUndoLevel++;
		}

		/// <summary>
		/// Only lowers the level; no snapshot is taken and the argument has no effect.
		/// </summary>
		public void GroupUndoEnd(bool wipeRedo = true)
		{
			_groupUndoLevel--;
		}

		/// <summary>
		/// Empties undo and drops redo; the undo array keeps its capacity.
		/// </summary>
		public void ClearUndoRedo()
		{
			_undoStack.Clear();
			_redoStack = null;
		}

		/// <summary>
		/// Pushes nothing while a group or a refresh suspension is open.
		/// </summary>
		private void SaveUndo(bool wipeRedo = true)
		{
			if (_groupUndoLevel == 0 && _suspendRefreshLevel == 0)
			{
				SaveUndoInternal(wipeRedo);
			}
		}

		/// <summary>
		/// Snapshots the object collection together with the user collapse states of the current
		/// display, which must exist; Start's refresh creates it.
		/// </summary>
		private void SaveUndoInternal(bool wipeRedo)
		{
			ScripterRuntimeObjects newObjs = new ScripterRuntimeObjects(_objects);
			Dictionary<string, ScripterCollapsedState> collapsedStates = _currentDisplay.GetUserCollapsedFilters();
			ScripterUndoElement scripterUndoElement = new ScripterUndoElement(newObjs, collapsedStates);
			_undoStack.Push(scripterUndoElement);
			if (wipeRedo)
			{
				_redoStack = null;
			}
		}

		/// <summary>
		/// Creates the redo stack on first use with the undo capacity and pushes the current state
		/// the same way SaveUndoInternal does.
		/// </summary>
		private void SaveRedo()
		{
			if (_redoStack == null)
			{
				_redoStack = new DropOutStack<ScripterUndoElement>(_undoCapacity);
			}
			ScripterRuntimeObjects newObjs = new ScripterRuntimeObjects(_objects);
			Dictionary<string, ScripterCollapsedState> collapsedStates = _currentDisplay.GetUserCollapsedFilters();
			ScripterUndoElement scripterUndoElement = new ScripterUndoElement(newObjs, collapsedStates);
			_redoStack.Push(scripterUndoElement);
		}

		/// <summary>
		/// Starts or deepens a suspension; must be paired with SuspendRefreshEnd.
		/// </summary>
		public void SuspendRefreshStart()
		{
			_suspendRefreshLevel++;
		}

		/// <summary>
		/// Extra end calls cannot push the level below zero. At the outermost end, an owed refresh
		/// runs with the collected IDs temporarily added to the changed set, then removed again, so
		/// the next OperationFinished lists only changes made outside the suspension. No
		/// OperationFinished is raised here.
		/// </summary>
		public void SuspendRefreshEnd()
		{
			_suspendRefreshLevel = Math.Max(0, _suspendRefreshLevel - 1);
			if (_suspendRefreshLevel == 0 && _refreshRequiredFromSuspend)
			{
				HashSet<long> changedDuringSuspend = new HashSet<long>(_changedObjectsDuringSuspend);
				_changedObjectsDuringSuspend.Clear();
				_changedObjectsSinceLastOperation.UnionWith(changedDuringSuspend);
				this.Refresh(true, null, null, null);
				_changedObjectsSinceLastOperation.ExceptWith(changedDuringSuspend);
				_refreshRequiredFromSuspend = false;
			}
		}

		/// <summary>
		/// Derives change events for an undo or redo by diffing old and new collections: removed
		/// objects, type changes, changed, removed and added answers, and selection flips, then
		/// objects present only in the new collection with all their answers.
		/// </summary>
		private void CompareObjectsToSendChangeEvents(ScripterRuntimeObjects oldObjs, ScripterRuntimeObjects newObjs)
		{
			ScripterChangeAction action;
			HashSet<long> checkedIDs = new HashSet<long>();
			foreach (ScripterRuntimeObject oldObj in oldObjs)
			{
				if (oldObj != null)
				{
					long id = oldObj.ID;
					ScripterRuntimeObject newObj;
					if (!newObjs.TryGetObject(id, out newObj))
					{
						action = new ScripterChangeAction
						{
							ObjectID = id,
							TypeOfChange = ScripterChangeAction.ChangeType.ObjectRemoved,
							Reason = ScripterChangeAction.ReasonType.UndoRedo
						};
						ChangeEvent?.Invoke(action);
					}
					else
					{
						// Seen flags on the new object are cleared, then set for each answer
						// matched against the old object; whatever remains unseen afterwards is
						// reported as newly added. This leaves the new object's seen flags
						// altered.
						newObj.FlagAllAsUnseen();
						if (newObj.Type != oldObj.Type)
						{
							action = new ScripterChangeAction
							{
								ObjectID = id,
								Answer = newObj.Type,
								TypeOfChange = ScripterChangeAction.ChangeType.TypeChanged,
								Reason = ScripterChangeAction.ReasonType.UndoRedo
							};
							ChangeEvent?.Invoke(action);
						}
						var answers = oldObj.GetAllAnswers();
						foreach (ScripterRunTimeAnswer oldAnswer in answers)
						{
							ScripterRunTimeAnswer newAnswer;
							if (newObj.TryGetAnswer(oldAnswer.Name, out newAnswer))
							{
								if (oldAnswer.Value != newAnswer.Value)
								{
									action = new ScripterChangeAction
									{
										ObjectID = id,
										QuestionName = oldAnswer.Name,
										PreviousAnswer = oldAnswer.Value,
										Answer = newAnswer.Value,
										TypeOfChange = ScripterChangeAction.ChangeType.AnswerAddedOrChanged,
										Reason = ScripterChangeAction.ReasonType.UndoRedo
									};
									ChangeEvent?.Invoke(action);
									AddToChangedObjectsList(id);
								}
								newObj.FlagAsSeen(oldAnswer.Name);
							}
							else
							{
								action = new ScripterChangeAction
								{
									ObjectID = id,
									QuestionName = oldAnswer.Name,
									TypeOfChange = ScripterChangeAction.ChangeType.AnswerRemoved,
									Reason = ScripterChangeAction.ReasonType.UndoRedo
								};
								ChangeEvent?.Invoke(action);
								AddToChangedObjectsList(id);
							}
						}
						var newAnswers = newObj.GetAllAnswers();
						foreach (ScripterRunTimeAnswer newAnswer in newAnswers)
						{
							if (!newAnswer.FlaggedAsSeen)
							{
								action = new ScripterChangeAction
								{
									ObjectID = id,
									QuestionName = newAnswer.Name,
									Answer = newAnswer.Value,
									TypeOfChange = ScripterChangeAction.ChangeType.AnswerAddedOrChanged,
									Reason = ScripterChangeAction.ReasonType.UndoRedo
								};
								ChangeEvent?.Invoke(action);
								AddToChangedObjectsList(id);
							}
						}
						if (!oldObj.Selected && newObj.Selected)
						{
							action = new ScripterChangeAction
							{
								ObjectID = id,
								TypeOfChange = ScripterChangeAction.ChangeType.ObjectSelected,
								Reason = ScripterChangeAction.ReasonType.UndoRedo
							};
							ChangeEvent?.Invoke(action);
						}
						else if (oldObj.Selected && !newObj.Selected)
						{
							action = new ScripterChangeAction
							{
								ObjectID = id,
								TypeOfChange = ScripterChangeAction.ChangeType.ObjectUnselected,
								Reason = ScripterChangeAction.ReasonType.UndoRedo
							};
							ChangeEvent?.Invoke(action);
						}
					}
					checkedIDs.Add(id);
				}
			}
			foreach (ScripterRuntimeObject newObj in newObjs)
			{
				if (newObj != null)
				{
					long id = newObj.ID;
					if (!checkedIDs.Contains(id))
					{
						action = new ScripterChangeAction
						{
							ObjectID = id,
							TypeOfChange = ScripterChangeAction.ChangeType.ObjectAdded,
							Reason = ScripterChangeAction.ReasonType.UndoRedo,
							ExternalSerializedData = newObj.ExternalSerializedData
						};
						ChangeEvent?.Invoke(action);
						var answers = newObj.GetAllAnswers();
						foreach (ScripterRunTimeAnswer newAnswer in answers)
						{
							action = new ScripterChangeAction
							{
								ObjectID = id,
								QuestionName = newAnswer.Name,
								Answer = newAnswer.Value,
								TypeOfChange = ScripterChangeAction.ChangeType.AnswerAddedOrChanged,
								Reason = ScripterChangeAction.ReasonType.UndoRedo
							};
							ChangeEvent?.Invoke(action);
							AddToChangedObjectsList(id);
						}
						if (newObj.Selected)
						{
							action = new ScripterChangeAction
							{
								ObjectID = id,
								TypeOfChange = ScripterChangeAction.ChangeType.ObjectSelected,
								Reason = ScripterChangeAction.ReasonType.UndoRedo
							};
							ChangeEvent?.Invoke(action);
						}
					}
				}
			}
		}

		/// <summary>
		/// Central refresh. With setDefaults, the changed objects and everything depending on them
		/// get defaults re-applied, or every object when a master object changed. Unless suspended,
		/// the display is rebuilt and output regenerated for the same set, where null means all;
		/// when setDefaults is false, output covers every object.
		/// </summary>
		internal ScripterError Refresh(bool setDefaults = true, Dictionary<string, ScripterCollapsedState> collapsedFilters = null, string questionName = null, object newAnswer = null)
		{
			ScripterError scripterError;
			ICollection<long> associatedOjbectIDs = null;
			if (setDefaults)
			{
				associatedOjbectIDs = FullSetOfAssociatedObjectIDs(_changedObjectsSinceLastOperation);
				scripterError = SetAndCorrectDefaults(associatedOjbectIDs);
				if (scripterError.ErrorType != ScripterErrorType.None)
				{
					return scripterError;
				}
			}
			if (_suspendRefreshLevel == 0)
			{
				scripterError = RefreshDisplay(collapsedFilters, questionName, newAnswer);
				if (scripterError.ErrorType != ScripterErrorType.None)
				{
					return scripterError;
				}
				scripterError = RefreshOutputData(associatedOjbectIDs);
				if (scripterError.ErrorType != ScripterErrorType.None)
				{
					return scripterError;
				}
			}
			else
			{
				// The pending IDs are kept so SuspendRefreshEnd can replay them once the last
				// suspension ends.
				_refreshRequiredFromSuspend = true;
				_changedObjectsDuringSuspend.UnionWith(_changedObjectsSinceLastOperation);
			}
			return ScripterError.None;
		}

		/// <summary>
		/// Returns null, meaning every object, when a master association target is among the IDs.
		/// Otherwise grows the set with objects whose associations point into it until a pass adds
		/// nothing. Example: changed {5}, object 8 associated to 5 and 9 to 8 gives {5,8,9};
		/// objects that 5 itself points to are not added.
		/// </summary>
		private ICollection<long> FullSetOfAssociatedObjectIDs(ICollection<long> ids)
		{
			Dictionary<string, long> masterAssociations = _scripter.GetMasterAssociations();
			if (masterAssociations != null)
			{
				foreach (long masterID in masterAssociations.Values)
				{
					if (ids.Contains(masterID))
					{
						return null;
					}
				}
			}

			HashSet<long> removedIDs;
			removedIDs = new HashSet<long>(ids);

			bool removedAny;
			do
			{
				removedAny = false;
				foreach (ScripterRuntimeObject runTimeObject in _objects)
				{
					Dictionary<string, long> associations = runTimeObject.GetAssociations();
					if (associations != null)
					{
						foreach (long assocID in associations.Values)
						{
							if (removedIDs.Contains(assocID) && !removedIDs.Contains(runTimeObject.ID))
							{
								removedAny = true;
								removedIDs.Add(runTimeObject.ID);
								break;
							}
						}
					}
				}
			}
			while (removedAny);


			return removedIDs;
		}

		/// <summary>
		/// Nulling the output forces GenerateOutput even when no change was recorded. Defaults run
		/// for the given IDs, or all, once; the follow-up refresh skips defaults and regenerates
		/// output for every object.
		/// </summary>
		public ScripterError FullRefresh(ICollection<long> onlyProcessIDs = null)
		{
			_currentOutput = null;
			ScripterError scripterError = SetAndCorrectDefaults(onlyProcessIDs);
			if (scripterError.ErrorType != ScripterErrorType.None)
			{
				return scripterError;
			}
			scripterError = Refresh(false, null, null, null);
			SendOperationFinishedEvent();
			return scripterError;
		}

		/// <summary>
		/// The handler has no runtime object, so global statements can only touch global state.
		/// </summary>
		private ScripterError RunGlobalSection()
		{
			ScripterEvalHandler handler = new ScripterEvalHandler(this, null);
			ScripterCompilerGlobal global = _scripter.Global;
			return ProcessGlobal(handler, global);
		}

		/// <summary>
		/// Orders objects for the default pass: each master association target first as its own
		/// level, then repeated levels of objects whose associations point only at already placed
		/// objects or themselves. Example: master M, A associated to M, B to A, C with none gives
		/// [[M],[A,C],[B]].
		/// </summary>
		private List<List<long>> GetRunSetsForSettingDefaults()
		{
			List<List<long>> ret = new List<List<long>>();
			HashSet<long> allProcessedIDs = new HashSet<long>();
			var assocs = _scripter.GetMasterAssociations();
			if (assocs != null)
			{
				foreach(var assoc in assocs)
				{
					var a = assoc.Value;
					ret.Add(new List<long>() { a });
					allProcessedIDs.Add(a);
				}
			}
			while (true)
			{
				HashSet<long> leaves = new HashSet<long>();
				foreach (ScripterRuntimeObject runTimeObject in _objects)
				{
					GatherLeaves(runTimeObject, allProcessedIDs, leaves);
				}
				List<long> firstLevelIDs = new List<long>();
				firstLevelIDs.AddRange(leaves);
				foreach (long id in leaves)
				{
					allProcessedIDs.Add(id);
				}
				if (leaves.Count == 0)
				{
					break;
				}
				ret.Add(firstLevelIDs);
			}
			return ret;
		}

		/// <summary>
		/// Adds the object when it has no associations or all of them point at processed objects;
		/// otherwise descends into its unprocessed associated objects to find leaves there.
		/// </summary>
		private void GatherLeaves(ScripterRuntimeObject runTimeObj, HashSet<long> idsProcessed, HashSet<long> leaves)
		{
			if (idsProcessed.Contains(runTimeObj.ID))
				return;

			Dictionary<string, long> associations = runTimeObj.GetAssociations();
			if (associations == null)
			{
				leaves.Add(runTimeObj.ID);
				return;
			}
			bool gatherSubNodes = true;
			foreach (var assoc in associations)
			{
				long id = assoc.Value;
				if (!idsProcessed.Contains(id) && id != runTimeObj.ID)
				{
					gatherSubNodes = false;
					break;
				}
			}
			if (gatherSubNodes)
			{
				leaves.Add(runTimeObj.ID);
				return;
			}
			foreach (var assoc in associations)
			{
				var id = assoc.Value;
				if (id != runTimeObj.ID)
				{
					ScripterRuntimeObject subObj;
					if (_objects.TryGetObject(id, out subObj))
					{
						GatherLeaves(subObj, idsProcessed, leaves);
					}
				}
			}

		}

		/// <summary>
		/// Levels run one after another so an object's defaults are computed after those of the
		/// objects it is associated with; objects within a level run in parallel, limited to the
		/// processor count. onlyProcessIDs null means every object.
		/// </summary>
		private ScripterError SetAndCorrectDefaults(ICollection<long> onlyProcessIDs)
		{
			if (_objectSets == null)
			{
				_objectSets = GetRunSetsForSettingDefaults();
			}
			ScripterError retErr = ScripterError.None;

			foreach (var idList in _objectSets)
			{
				using (var cts = new CancellationTokenSource())
				{
					ParallelOptions parallelOptions = new ParallelOptions();
					parallelOptions.CancellationToken = cts.Token;
					parallelOptions.MaxDegreeOfParallelism = Environment.ProcessorCount;
					try
					{
						// An error from any object in the level is kept in retErr, and the loop
						// stops after the first level that reported one.
						Parallel.ForEach(idList, parallelOptions, (long id) =>
						{
							if (onlyProcessIDs == null || onlyProcessIDs.Contains(id))
							{
								if (_objects.TryGetObject(id, out ScripterRuntimeObject runTimeObject))
								{
									ScripterError error = SetAndCorrectDefaultsInternal(runTimeObject);
									if (error.ErrorType != ScripterErrorType.None)
									{
										retErr = error;
									}
								}
							}

						});
					}
					catch (OperationCanceledException)
					{
					}
				}
				if (retErr.ErrorType != ScripterErrorType.None)
				{
					return retErr;
				}
			}
			return ScripterError.None;
		}

		/// <summary>
		/// Depth-first form of the default pass: associated objects are processed before the object
		/// itself, each at most once per idsProcessed set, with onlyProcessIDs restricting which
		/// objects are actually defaulted.
		/// </summary>
		private ScripterError SetAndCorrectDefaults(ScripterRuntimeObject runTimeObj, ICollection<long> onlyProcessIDs, HashSet<long> idsProcessed)
		{
			if (!idsProcessed.Contains(runTimeObj.ID))
			{
				idsProcessed.Add(runTimeObj.ID);

				Dictionary<string, long> associations = runTimeObj.GetAssociations();
				if (associations != null)
				{
					foreach (var assoc in associations)
					{
						long id = assoc.Value;
						if (_objects.TryGetObject(id, out ScripterRuntimeObject subObj))
						{
							ScripterError errorx = SetAndCorrectDefaults(subObj, onlyProcessIDs, idsProcessed);
							if (errorx != ScripterError.None)
							{
								return errorx;
							}
						}
					}
				}
				if (onlyProcessIDs == null || onlyProcessIDs.Contains(runTimeObj.ID))
				{
					ScripterError error = SetAndCorrectDefaultsInternal(runTimeObj);
					if (error.ErrorType != ScripterErrorType.None)
					{
						return error;
					}
				}
			}

			return ScripterError.None;
		}

		/// <summary>
		/// Clears seen and attention flags, then regenerates the display with defaults and events
		/// on, which refills answers and marks each visited question seen. GetObsoleteAnswers is
		/// read right after that pass and each name it returns raises AnswerIsObsolete.
		/// </summary>
		private ScripterError SetAndCorrectDefaultsInternal(ScripterRuntimeObject runTimeObject)
		{
			runTimeObject.FlagAllAsUnseen();
			runTimeObject.HasAttentionAnswer = false;
			ScripterDisplay display;
			ScripterError scripterError = GenerateDisplay(runTimeObject, out display, true);
			if (scripterError.ErrorType != ScripterErrorType.None)
			{
				return scripterError;
			}
			//for obselete answers, let user know
			List<string> obsoleteAnswers = runTimeObject.GetObsoleteAnswers();
			foreach (string answerName in obsoleteAnswers)
			{
				ScripterChangeAction action = new ScripterChangeAction
				{
					ObjectID = runTimeObject.ID,
					QuestionName = answerName,
					TypeOfChange = ScripterChangeAction.ChangeType.AnswerIsObsolete
				};
				ChangeEvent?.Invoke(action);
			}
			return ScripterError.None;
		}

		/// <summary>
		/// Generates displays in parallel for every object counted as selected, merges them in
		/// master-type order, strips hidden and title-only entries, applies collapse states and
		/// raises RefreshDisplayFinished only when the result differs from the previous display.
		/// The new display replaces the old one either way.
		/// </summary>
		private ScripterError RefreshDisplay(Dictionary<string, ScripterCollapsedState> collapsedFilters, string questionName = null, object newAnswer = null)
		{
			Dictionary<long, ScripterDisplay> displays = new Dictionary<long, ScripterDisplay>();
			List<ScripterRuntimeObject> runTimeObjsToProcess = new List<ScripterRuntimeObject>();
			foreach(ScripterRuntimeObject runTimeObjs in _objects)
			{
				if (IsSelected(runTimeObjs.ID))
				{
					runTimeObjsToProcess.Add(runTimeObjs);
				}
			}
			using (var cts = new CancellationTokenSource())
			{
				ParallelOptions parallelOptions = new ParallelOptions();
				parallelOptions.CancellationToken = cts.Token;
				parallelOptions.MaxDegreeOfParallelism = Environment.ProcessorCount;
				ScripterError retErr = ScripterError.None;
				try
				{
					Parallel.ForEach(runTimeObjsToProcess, (ScripterRuntimeObject runTimeObject) =>
					{
						ScripterDisplay display;
						ScripterError error = GenerateDisplay(runTimeObject, out display);
						if (error.ErrorType != ScripterErrorType.None)
						{
							retErr = error;
							return;
						}
						// Dictionary.Add is not safe for concurrent writers, hence the lock.
						lock (displays)
						{
							displays.Add(runTimeObject.ID, display);
						}
					});
				}
				catch (OperationCanceledException)
				{
				}
				if (retErr != ScripterError.None)
				{
					return retErr;
				}
			}


			// No base display is merged in, so the result reflects only the current selection.
			ScripterDisplay newDisplay = AggregateDisplays(null, displays);
			CleanDisplay(newDisplay);
			CollapseDisplay(_currentDisplay, newDisplay, collapsedFilters);
			if (!DisplaysEqual(_currentDisplay, newDisplay, questionName, newAnswer))
			{
				DisplayChange = true;
				_currentDisplay = newDisplay;
				ScripterChangeAction action = new ScripterChangeAction
				{
					TypeOfChange = ScripterChangeAction.ChangeType.RefreshDisplayFinished
				};
				ChangeEvent?.Invoke(action);
			}
			else
			{
				DisplayChange = false;
				_currentDisplay = newDisplay;
			}
			return ScripterError.None;
		}

		/// <summary>
		/// Two null displays compare equal. Otherwise filters must match in count and by name, each
		/// compared through FilterEquals, with one question allowed to differ by the answer just
		/// set.
		/// </summary>
		private bool DisplaysEqual(ScripterDisplay display1, ScripterDisplay display2, string acceptableDiffQuestName = null, object acceptableDiffNewAnswer = null)
		{
			if ((display1 == null) != (display2 == null))
			{
				return false;
			}
			if (display1 == null)
			{
				return true;
			}
			if (display1.Filters.Count != display2.Filters.Count)
			{
				return false;
			}
			foreach (IScripterDisplayFilter filter1 in display1.Filters)
			{
				ScripterDisplayFilter filter2;
				if (!display2.TryGetFilter(filter1.Name, out filter2))
				{
					return false;
				}
				if (!FilterEquals(filter1, filter2, acceptableDiffQuestName, acceptableDiffNewAnswer))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Compares name, display text, collapsed state and the questions position by position, so
		/// a reorder counts as a difference.
		/// </summary>
		private bool FilterEquals(IScripterDisplayFilter filter1, IScripterDisplayFilter filter2, string acceptableDiffQuestName = null, object acceptableDiffNewAnswer = null)
		{
			if (filter1.Name != filter2.Name)
			{
				return false;
			}
			if (filter1.Display != filter2.Display)
			{
				return false;
			}
			if (filter1.IsCollapsed != filter2.IsCollapsed)
			{
				return false;
			}
			if (filter1.Questions.Count != filter2.Questions.Count)
			{
				return false;
			}
			for (int i = 0; i < filter1.Questions.Count; i++)
			{
				IScripterDisplayQuestion question1 = filter1.Questions[i];
				IScripterDisplayQuestion question2 = filter2.Questions[i];
				if (!this.QuestionEquals(question1, question2, acceptableDiffQuestName, acceptableDiffNewAnswer))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Compares what the user sees: name, text, indent, answer, choices, type, attention,
		/// warning, units and, for numeric types, bounds and decimals. ToolTip, Bold and Disabled
		/// are not compared, so changes to those alone raise no RefreshDisplayFinished.
		/// </summary>
		private bool QuestionEquals(IScripterDisplayQuestion question1, IScripterDisplayQuestion question2, string acceptableDiffQuestName = null, object acceptableDiffNewAnswer = null)
		{
			if (question1.Name != question2.Name)
			{
				return false;
			}
			if (question1.Display != question2.Display)
			{
				return false;
			}
			if (question1.IndentLevel != question2.IndentLevel)
			{
				return false;
			}
			if (!AnswerEquals(question1, question2, acceptableDiffQuestName, acceptableDiffNewAnswer))
			{
				return false;
			}
			if (question1.Choices.Count != question2.Choices.Count)
			{
				return false;
			}
			if (question1.QuestionType != question2.QuestionType)
			{
				return false;
			}
			if (question1.Attention != question2.Attention)
			{
				return false;
			}
			if (question1.Warning != question2.Warning)
			{
				return false;
			}
			if (question1.Units != question2.Units)
			{
				return false;
			}
			if (question1.QuestionType == ScripterQuestionType.Text)
			{
				for (int j = 0; j < question1.Choices.Count; j++)
				{
					IScripterDisplayObject choice1 = question1.Choices[j];
					IScripterDisplayObject choice2 = question2.Choices[j];
					if (!this.ChoiceEquals(choice1, choice2))
					{
						return false;
					}
				}
			}
			else
			{
				if (Sketch.Interface.Extras.SktMath.CompareDoubles(question1.Min, question2.Min) != 0)
				{
					return false;
				}
				if (Sketch.Interface.Extras.SktMath.CompareDoubles(question1.Max, question2.Max) != 0)
				{
					return false;
				}
				if (Sketch.Interface.Extras.SktMath.CompareDoubles(question1.NumDec, question2.NumDec) != 0)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// A differing answer still counts as equal when it belongs to the question just edited and
		/// equals the value being set. Example: setting SIZE.WIDTH to 12, old display 10 and new
		/// display "12" compare equal, so no display event follows the user's own edit.
		/// </summary>
		private static bool AnswerEquals(IScripterDisplayQuestion question1, IScripterDisplayQuestion question2, string acceptableDiffQuestName, object acceptableDiffNewAnswer)
		{
			if (question1.IsAnswerMult != question2.IsAnswerMult)
			{
				return false;
			}

			if (question1.IsAnswerMult)
			{
				return QuestionVariantEquals(question1.Variants, question2.Variants);
			}

			if (question1.Answer != question2.Answer)
			{
				bool change = false;
				if (acceptableDiffQuestName == question1.Name)
				{
					switch (question1.QuestionType)
					{
						case ScripterQuestionType.Text:
							if (question2.Answer == acceptableDiffNewAnswer as string)
							{
								change = true;
							}
							break;
						case ScripterQuestionType.Numeric:
						case ScripterQuestionType.UnlimitedNumeric:
							double d2;
							if (double.TryParse(question2.Answer, out d2))
							{
								if (acceptableDiffNewAnswer is double)
								{
									if (Sketch.Interface.Extras.SktMath.CompareDoubles(d2, (double)acceptableDiffNewAnswer) == 0)
										change = true;
								}
							}
							break;
					}
				}
				if (!change)
					return false;
			}

			return true;
		}


		/// <summary>
		/// Compares choice names and the number of objects per variant, not which objects:
		/// [RED:{1,2}, BLUE:{3}] equals [RED:{1,3}, BLUE:{2}].
		/// </summary>
		private static bool QuestionVariantEquals(List<Tuple<IScripterDisplayObject, List<long>>> variant1, List<Tuple<IScripterDisplayObject, List<long>>> variant2)
		{
			if (variant1.Count != variant2.Count)
			{
				return false;
			}
			for (int i = 0; i < variant1.Count; i++)
			{
				Tuple<IScripterDisplayObject, List<long>> v1 = variant1[i];
				Tuple<IScripterDisplayObject, List<long>> v2 = variant2[i];
				if (v1.Item1.Name != v2.Item1.Name)
				{
					return false;
				}
				if (v1.Item2.Count != v2.Item2.Count)
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Only name and display text count for a choice.
		/// </summary>
		private bool ChoiceEquals(IScripterDisplayObject choice1, IScripterDisplayObject choice2)
		{
			if (choice1.Name != choice2.Name)
			{
				return false;
			}
			if (choice1.Display != choice2.Display)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Skips work when nothing changed since the last operation and output already exists; in
		/// on-demand mode only marks it dirty for GetCurrentOutput.
		/// </summary>
		private ScripterError RefreshOutputData(ICollection<long> ids)
		{
			if (_changedObjectsSinceLastOperation.Count == 0 && _currentOutput != null)
			{
				return ScripterError.None;
			}
			if (_outputOnDemand)
			{
				_outputDirty = true;
				return ScripterError.None;
			}
			return GenerateOutput(ids);
		}

		/// <summary>
		/// Regenerates data for the given IDs, or all when null, but assembles the new output from
		/// every object's stored data, so unchanged objects contribute what they produced before.
		/// Objects with empty data are left out, and RefreshOutputFinished is raised only when the
		/// result differs.
		/// </summary>
		private ScripterError GenerateOutput(ICollection<long> ids)
		{
			ScripterOutput newOutput = new ScripterOutput();
			foreach (ScripterRuntimeObject runTimeObject in _objects)
			{
				if (ids == null || ids.Contains(runTimeObject.ID))
				{
					ScripterError scripterError = GenerateOutputForObject(runTimeObject);
					if (scripterError.ErrorType != ScripterErrorType.None)
					{
						return scripterError;
					}
				}
				if (runTimeObject.ScripterData != null)
				{
					if (runTimeObject.ScripterData.DataList.Count > 0)
					{
						newOutput.Add(runTimeObject.ID, runTimeObject.ScripterData);
					}
				}
			}
			if (!newOutput.IsEqual(_currentOutput))
			{
				_currentOutput = newOutput;
				ScripterChangeAction action = new ScripterChangeAction
				{
					TypeOfChange = ScripterChangeAction.ChangeType.RefreshOutputFinished
				};
				ChangeEvent?.Invoke(action);
			}
			_outputDirty = false;
			return ScripterError.None;
		}

		/// <summary>
		/// Optionally starts from a base display, merged with no type and object ID 0, then merges
		/// each object's display in master-type order; objects whose type is not a master type are
		/// left out. Filters are then sorted, questions sorted within indent levels, and
		/// subquestions of questions with differing answers removed.
		/// </summary>
		private ScripterDisplay AggregateDisplays(ScripterDisplay baseDisplay, Dictionary<long, ScripterDisplay> displays)
		{
			ScripterDisplay newDisplay = new ScripterDisplay();
			if (baseDisplay != null)
			{
				MergeDisplayToNewDisplay(baseDisplay, newDisplay, null, 0L);
			}
			var masterObjTypes = _scripter.GetMasterObjectTypes();
			foreach (string objType in masterObjTypes)
			{
				foreach (ScripterRuntimeObject runTimeObject in _objects)
				{
					ScripterDisplay display;
					if (runTimeObject.Type == objType && displays.TryGetValue(runTimeObject.ID, out display))
					{
						MergeDisplayToNewDisplay(display, newDisplay, objType, runTimeObject.ID);
					}
				}
			}
			// With no per-object displays the result is empty even when a base display was given.
			if (displays.Count == 0)
			{
				return new ScripterDisplay();
			}
			newDisplay.Filters.Sort(OrderCompareFunc);
			foreach (IScripterDisplayFilter filter in newDisplay.Filters)
			{
				SortQuestions(filter.Questions);
				int numQuestions = filter.Questions.Count;
				for (int q = 0; q < numQuestions; q++)
				{
					IScripterDisplayQuestion question = filter.Questions[q];
					// The run of following questions indented deeper than the differing question
					// is removed: with indents 0 (differing), 1, 1, 0, the two indent-1 entries
					// go.
					if (question != null && question.IsAnswerMult)
					{
						//remove subquestions from mult answers
						int numToRemove = 0;
						for (int s = q + 1; s < numQuestions; s++)
						{
							IScripterDisplayQuestion question2 = filter.Questions[s];
							if (question2 == null)
								break;
							if (question2.IndentLevel <= question.IndentLevel)
								break;
							numToRemove++;
						}
						if (numToRemove > 0)
						{
							filter.Questions.RemoveRange(q + 1, numToRemove);
							numQuestions -= numToRemove;
						}
					}
				}
			}
			return newDisplay;
		}

		/// <summary>
		/// Sorts each run of sibling questions at one indent level by OrderCompareFunc, recursing
		/// into deeper runs. Sorted siblings are written back into the positions the siblings held,
		/// e.g. top-level B, A, C with orders 2, 1, 3 become A, B, C. The list must not be empty,
		/// since the first entry's indent is read.
		/// </summary>
		private static void SortQuestions(List<IScripterDisplayQuestion> questions)
		{
			int pos = 0;
			SortQuestions(questions, ref pos);
		}

		private static void SortQuestions(List<IScripterDisplayQuestion> questions, ref int curPos)
		{
			List<IScripterDisplayQuestion> localList = new List<IScripterDisplayQuestion>();
			List<int> localPosList = new List<int>();
			int curIndent = questions[curPos].IndentLevel;
			while (curPos < questions.Count)
			{
				int indent = questions[curPos].IndentLevel;
				if (indent == curIndent)
				{
					localList.Add(questions[curPos]);
					localPosList.Add(curPos);
					curPos++;
				}
				else if (indent < curIndent)
				{
					break;
				}
				else
				{
					SortQuestions(questions, ref curPos);
				}
			}
			if (localList.Count > 1)
			{
				localList.Sort(OrderCompareFunc);
				for (int i = 0; i < localPosList.Count; i++)
				{
					questions[localPosList[i]] = localList[i];
				}
			}

		}

		/// <summary>
		/// Folds one display into the aggregate. The first sighting of a filter or question copies
		/// its properties and seeds one variant from the answer's choice; later sightings count
		/// associated objects, intersect choices, extend variants, raise code and display orders to
		/// the highest seen and mark answers as differing.
		/// </summary>
		private static void MergeDisplayToNewDisplay(ScripterDisplay display, ScripterDisplay newDisplay, string objType, long runTimeObjID)
		{
			foreach (IScripterDisplayFilter iFilter in display.Filters)
			{
				ScripterDisplayFilter filter = iFilter as ScripterDisplayFilter;
				if (filter != null)
				{
					ScripterDisplayFilter newFilter;
					if (!newDisplay.TryGetFilter(filter.Name, out newFilter))
					{
						newFilter = new ScripterDisplayFilter(filter)
						{
							DisplayOrder = filter.DisplayOrder,
							Display = filter.Display,
							ToolTip = filter.ToolTip,
							ForceHidden = filter.ForceHidden
						};
						newDisplay.AddFilter(newFilter);
					}
					else
					{
						newFilter.AdjustCodeOrderToHighestUsedSpot(filter.CodeOrder);
						newFilter.AdjustDisplayOrderToHighestUsedSpot(filter.DisplayOrder);
					}
					foreach (IScripterDisplayQuestion iQuestion in filter.Questions)
					{
						ScripterDisplayQuestion quest = iQuestion as ScripterDisplayQuestion;
						if (quest != null)
						{
							ScripterDisplayQuestion newQuest;
							if (!newFilter.TryGetQuestion(quest.Name, out newQuest))
							{
								newQuest = new ScripterDisplayQuestion(quest.Name, quest.ApplyToTypes, quest.CodeOrder)
								{
									DisplayOrder = quest.DisplayOrder,
									Display = quest.Display,
									ToolTip = quest.ToolTip,
									Bold = quest.Bold,
									Disabled = quest.Disabled,
									Attention = quest.Attention,
									Warning = quest.Warning,
									Units = quest.Units,
									ForceHidden = quest.ForceHidden,
									QuestionType = quest.QuestionType,
									Max = quest.Max,
									Min = quest.Min,
									NumDec = quest.NumDec,
									Answer = quest.Answer,
									IndentLevel = quest.IndentLevel,
									OneOrMoreFromDefault = quest.OneOrMoreFromDefault,
									NumberOfAssociatedObjects = 1,
									Variants = new List<Tuple<IScripterDisplayObject, List<long>>>()
								};
								newQuest.Choices.AddRange(quest.Choices);
								newQuest.Default = quest.Default;
								newQuest.DefaultFromExternal = quest.DefaultFromExternal;
								if (quest.QuestionType == ScripterQuestionType.Text && quest.Answer != null)
								{
									IScripterDisplayObject variantChoice;
									if (quest.TryGetChoice(quest.Answer, out variantChoice))
									{
										Tuple<IScripterDisplayObject, List<long>> firstVariant = new Tuple<IScripterDisplayObject, List<long>>(variantChoice, new List<long> { runTimeObjID });
										newQuest.Variants.Add(firstVariant);
									}
								}
								newFilter.AddQuestion(newQuest);
							}
							else
							{
								if (quest.OneOrMoreFromDefault)
								{
									newQuest.OneOrMoreFromDefault = true;
								}
								newQuest.NumberOfAssociatedObjects++;
								if (newQuest.QuestionType == ScripterQuestionType.Text)
								{
									MergeDropDownChoices(quest, newQuest);
								}

								if (quest.QuestionType == ScripterQuestionType.Text && quest.Answer != null)
								{
									bool foundVariant = false;
									foreach (Tuple<IScripterDisplayObject, List<long>> prevVar in newQuest.Variants)
									{
										if (prevVar.Item1 != null &&
											prevVar.Item1.Name == quest.Answer)
										{
											if (prevVar.Item2 != null)
												prevVar.Item2.Add(runTimeObjID);
											foundVariant = true;
											break;
										}
									}
									if (!foundVariant)
									{
										IScripterDisplayObject variantChoice;
										if (quest.TryGetChoice(quest.Answer, out variantChoice))
										{
											Tuple<IScripterDisplayObject, List<long>> newVar = new Tuple<IScripterDisplayObject, List<long>>(variantChoice, new List<long> { runTimeObjID });
											newQuest.Variants.Add(newVar);
										}
									}
								}

								newQuest.AdjustCodeOrderToHighestUsedSpot(iQuestion.CodeOrder);
								newQuest.AdjustDisplayOrderToHighestUsedSpot(iQuestion.DisplayOrder);

								// A text answer that differs from the first object's answer marks
								// the question as differing, provided the object's type is one the
								// question applies to. Numeric answers never mark it, and
								// unlimited numeric answers are summed: "2.5" then "4" gives
								// "6.5".
								if (!newQuest.IsAnswerMult)
								{
									if (newQuest.QuestionType == ScripterQuestionType.Text)
									{
										if (newQuest.Answer != iQuestion.Answer && objType != null && newQuest.ApplyToTypes.Contains(objType))
										{
											newQuest.IsAnswerMult = true;
										}
									}
									else if (newQuest.QuestionType == ScripterQuestionType.UnlimitedNumeric)
									{
										double d1, d2;
										if (double.TryParse(newQuest.Answer, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out d1)
											&& double.TryParse(quest.Answer, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out d2))
										{
											newQuest.Answer = (d1 + d2).ToString((IFormatProvider)CultureInfo.InvariantCulture);
										}
									}
								}
							}
							if (newQuest.Attention)
							{
								newFilter.ContainsAttentionQuest = true;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// The first argument is the incoming object's question and the second the aggregate.
		/// Choices the incoming question lacks are removed from the aggregate, leaving the
		/// intersection: aggregate S, M, L against incoming M, L, XL leaves M, L.
		/// </summary>
		private static void MergeDropDownChoices(ScripterDisplayQuestion existingQuestion, ScripterDisplayQuestion newQuestion)
		{
			int numChildrenCompare = newQuestion.Choices.Count;
			for (int k = 0; k < numChildrenCompare; k++)
			{
				string compareSelChoice = newQuestion.Choices[k].Name;
				int numDifferences = existingQuestion.Choices.Count;
				bool same = false;
				for (int h = 0; h < numDifferences; h++)
				{
					if (existingQuestion.Choices[h].Name == compareSelChoice)
					{
						same = true;
						break;
					}
				}
				if (!same)
				{
					newQuestion.Choices.RemoveAt(k);
					k--;
					numChildrenCompare--;
				}
			}
		}

		/// <summary>
		/// Skipped when disabled questions are shown. Filters left with no questions after cleaning
		/// are removed, with the index stepped back so the shifted next filter is not skipped.
		/// </summary>
		private void CleanDisplay(ScripterDisplay display)
		{
			if (_showDisabledQuestions)
			{
				return;
			}
			int numFilters = display.Filters.Count;
			for (int i = 0; i < numFilters; i++)
			{
				IScripterDisplayFilter filter = display.Filters[i];
				if (filter != null)
				{
					CleanFilter(filter);
					if (filter.Questions.Count == 0)
					{
						display.Filters.RemoveAt(i);
						i--;
						numFilters--;
					}
				}
			}
		}

		/// <summary>
		/// Removes hidden and title questions unless the next question is indented deeper, and
		/// repeats passes because removing children can expose their parent. Example: a title at
		/// indent 0 above one hidden subquestion survives the first pass, loses the child, and is
		/// removed on the second.
		/// </summary>
		private void CleanFilter(IScripterDisplayFilter filter)
		{
			int numQuestions = filter.Questions.Count;
			bool doAnotherPass = true;
			while (doAnotherPass)
			{
				doAnotherPass = false;
				for (int j = 0; j < numQuestions; j++)
				{
					IScripterDisplayQuestion question = filter.Questions[j];
					if (question != null
						&& (question.IsHidden() || question.QuestionType == ScripterQuestionType.Title)
						)
					{
						//check next question for indent > this one; if so, don't erase because it's the title of a subquestion
						bool goodToErase = true;
						if (j < numQuestions - 1)
						{
							IScripterDisplayQuestion nextQuestion = filter.Questions[j + 1];
							if (nextQuestion != null && nextQuestion.IndentLevel > question.IndentLevel)
							{
								goodToErase = false;
							}
						}
						if (goodToErase)
						{
							filter.Questions.RemoveAt(j);
							j--;
							numQuestions--;
							doAnotherPass = true;
						}
					}
				}
			}
		}

		/// <summary>
		/// User states are restored before program states are set, so the programmatic pass sees
		/// the user's choices when counting open filters.
		/// </summary>
		private void CollapseDisplay(ScripterDisplay currentDisplay, ScripterDisplay newDisplay, Dictionary<string, ScripterCollapsedState> collapsedFilters)
		{
			ResetUserCollapsedStates(currentDisplay, newDisplay, collapsedFilters);
			SetProgrammaticCollapseStates(newDisplay);
		}

		/// <summary>
		/// User collapse states come from the given map when one is supplied, as on undo and redo,
		/// or are otherwise carried over by filter name from the current display.
		/// </summary>
		private static void ResetUserCollapsedStates(ScripterDisplay currentDisplay, ScripterDisplay newDisplay, Dictionary<string, ScripterCollapsedState> collapsedFilters)
		{
			int count = newDisplay.Filters.Count;
			for (int i = 0; i < count; i++)
			{
				ScripterDisplayFilter filter =
					newDisplay.Filters[i] as ScripterDisplayFilter;
				if (filter != null)
				{
					if (collapsedFilters != null)
					{
						ScripterCollapsedState state;
						if (collapsedFilters.TryGetValue(filter.Name, out state))
						{
							filter.UserCollapsed = state;
						}
					}
					else
					{
						ScripterDisplayFilter currentFilter;
						if (currentDisplay != null
							&& currentDisplay.TryGetFilter(filter.Name, out currentFilter)
							)
						{
							filter.UserCollapsed = currentFilter.UserCollapsed;
						}
					}
				}
			}
		}

		/// <summary>
		/// The first filter is opened when auto-opening is enabled, filters holding an attention
		/// question get their user state forced open, and all others are programmatically
		/// collapsed. A second pass then opens collapsed filters in order until the target count is
		/// reached; with target 3 and five filters reporting collapsed exactly per program state,
		/// the first pass opens one and the second opens the next two.
		/// </summary>
		private void SetProgrammaticCollapseStates(ScripterDisplay newDisplay)
		{
			int numFilters = newDisplay.Filters.Count;
			int numUnCollapsed = 0;
			for (int i = 0; i < numFilters; i++)
			{
				ScripterDisplayFilter filter = newDisplay.Filters[i] as ScripterDisplayFilter;
				if (filter != null)
				{
					if (_filtersToAutoUncollapse > 0 && i == 0)
					{
						filter.ProgramCollapsed = ScripterCollapsedState.UnCollapsed;
					}
					else if (filter.ContainsAttentionQuest)
					{
						filter.UserCollapsed = ScripterCollapsedState.UnCollapsed;
					}
					else
					{
						filter.ProgramCollapsed = ScripterCollapsedState.Collapsed;
					}
					if (!filter.IsCollapsed)
						numUnCollapsed++;
				}
			}
			for (int i = 0; i < numFilters && numUnCollapsed < _filtersToAutoUncollapse; i++)
			{
				ScripterDisplayFilter filter = newDisplay.Filters[i] as ScripterDisplayFilter;
				if (filter != null)
				{
					if (filter.IsCollapsed)
					{
						filter.ProgramCollapsed = ScripterCollapsedState.UnCollapsed;
						numUnCollapsed++;
					}
				}
			}
		}

		/// <summary>
		/// Display order decides whenever either side has a positive one, otherwise code order
		/// does. Example: x with display order 0 and code order 5 against y with display order 2
		/// and code order 1 compares 0 with 2, so x comes first.
		/// </summary>
		private static int OrderCompareFunc(IScripterDisplayObject x, IScripterDisplayObject y)
		{
			if (x.DisplayOrder > 0 || y.DisplayOrder > 0)
			{
				return x.DisplayOrder.CompareTo(y.DisplayOrder);
			}
			return x.CodeOrder.CompareTo(y.CodeOrder);
		}

		/// <summary>
		/// added and removed compare primary flags with the proposal; allAdded and allRemoved
		/// compare full selection, implied objects included. Examples with {1,2} selected:
		/// proposing {1,2,3} is Adding, {1} is Removing, {1,3} and {} are Reselection. Any addition
		/// to an empty selection is a Reselection, so it skips conflict checks.
		/// </summary>
		private SelectionCompareResult CompareSelections(ICollection<long> newSelections, out List<long> added, out List<long> removed
			, out List<long> allAdded, out List<long> allRemoved)
		{
			added = new List<long>();
			removed = new List<long>();
			allAdded = new List<long>();
			allRemoved = new List<long>();
			int numSelectedObjects = 0;
			foreach (ScripterRuntimeObject runTimeObject in _objects)
			{
				long id = runTimeObject.ID;
				bool currentSel = runTimeObject.Selected;
				bool currentSelComplete = this.IsSelected(id);
				bool newSel = newSelections.Contains(id);
				bool newSelComplete = this.WouldBeSelected(id, newSelections);

				if (currentSelComplete)
				{
					numSelectedObjects++;
				}

				if (currentSelComplete && !newSelComplete)
				{
					allRemoved.Add(id);
				}
				else if (newSelComplete && !currentSelComplete)
				{
					allAdded.Add(id);
				}

				if (currentSel && !newSel)
				{
					removed.Add(id);
				}
				else if (newSel && !currentSel)
				{
					added.Add(id);
				}
			}
			if (newSelections.Count == 0)
			{
				if (removed.Count == 0)
				{
					return SelectionCompareResult.NoChange;
				}
				return SelectionCompareResult.Reselection;
			}
			if (numSelectedObjects == 0)
			{
				if (added.Count == 0)
				{
					return SelectionCompareResult.NoChange;
				}
				return SelectionCompareResult.Reselection;
			}
			else
			{
				if (added.Count > 0 && removed.Count > 0)
				{
					return SelectionCompareResult.Reselection;
				}
				if (added.Count > 0)
				{
					return SelectionCompareResult.Adding;
				}
				if (removed.Count > 0)
				{
					return SelectionCompareResult.Removing;
				}
				return SelectionCompareResult.NoChange;
			}
		}

		/// <summary>
		/// Any question marked as having differing answers counts; a null display has none.
		/// </summary>
		private bool AreAnyAnswersCurrentlyMult(ScripterDisplay display)
		{
			if (display == null)
			{
				return false;
			}
			foreach (IScripterDisplayFilter filter in display.Filters)
			{
				foreach (IScripterDisplayQuestion question in filter.Questions)
				{
					if (question.IsAnswerMult)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Only objects whose flag actually flips raise ObjectSelected or ObjectUnselected; unknown
		/// IDs are skipped.
		/// </summary>
		private void SelectObjects(ICollection<long> objectIDs, bool selected)
		{
			foreach (long objID in objectIDs)
			{
				ScripterRuntimeObject runTimeObject;
				if (_objects.TryGetObject(objID, out runTimeObject))
				{
					if (runTimeObject.Selected != selected)
					{
						runTimeObject.Selected = selected;
						ScripterChangeAction action = new ScripterChangeAction
						{
							ObjectID = runTimeObject.ID,
							TypeOfChange = selected ? ScripterChangeAction.ChangeType.ObjectSelected : ScripterChangeAction.ChangeType.ObjectUnselected,
							Reason = ScripterChangeAction.ReasonType.SetByUser
						};
						ChangeEvent?.Invoke(action);
					}
				}
			}
		}

		/// <summary>
		/// The source for each target is the first other selected object of the same type in
		/// collection order; a target with no such object is left unchanged.
		/// </summary>
		private void ChangeAnswersToMatchExistingSelected(List<long> objectIDs, bool add)
		{
			foreach (long objID in objectIDs)
			{
				ScripterRuntimeObject targetObject;
				if (_objects.TryGetObject(objID, out targetObject))
				{
					string targetType = targetObject.Type;
					foreach (ScripterRuntimeObject sourceObject in _objects)
					{
						if (this.IsSelected(sourceObject.ID) && sourceObject.ID != objID && sourceObject.Type == targetType)
						{
							CopyAnswers(sourceObject, targetObject, add);
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Adding copies each answer with its from-default flag and raises an event when missing or
		/// different; removing clears every answer the source also has. Copy exceptions are skipped
		/// in both directions.
		/// </summary>
		private void CopyAnswers(ScripterRuntimeObject source, ScripterRuntimeObject target, bool add)
		{
			foreach (ScripterRunTimeAnswer sourceAnswer in source.GetAllAnswers())
			{
				if (!_copyExceptions.Contains(sourceAnswer.Name))
				{
					ScripterRunTimeAnswer targetAnswer;
					bool targetHasAnswer = target.TryGetAnswer(sourceAnswer.Name, out targetAnswer);
					if (add)
					{
						if (!targetHasAnswer || targetAnswer.Value != sourceAnswer.Value)
						{
							string prevAnswer = targetAnswer?.Value;
							target.AddOrChangeDropDownAnswer(sourceAnswer.Name, sourceAnswer.Value, sourceAnswer.FromDefault);

							ScripterChangeAction action = new ScripterChangeAction
							{
								ObjectID = target.ID,
								TypeOfChange = ScripterChangeAction.ChangeType.AnswerAddedOrChanged,
								Reason = ScripterChangeAction.ReasonType.ChangedOnSelection,
								QuestionName = sourceAnswer.Name,
								PreviousAnswer = prevAnswer,
								Answer = sourceAnswer.Value
							};
							ChangeEvent?.Invoke(action);
							AddToChangedObjectsList(target.ID);
						}
					}
					//removing
					else if (targetHasAnswer)
					{
						target.SetUnknown(sourceAnswer.Name);
						ScripterChangeAction action = new ScripterChangeAction
						{
							ObjectID = target.ID,
							TypeOfChange = ScripterChangeAction.ChangeType.AnswerRemoved,
							Reason = ScripterChangeAction.ReasonType.ChangedOnSelection,
							QuestionName = sourceAnswer.Name
						};
						ChangeEvent?.Invoke(action);
						AddToChangedObjectsList(target.ID);
					}
				}
			}
		}

		/// <summary>
		/// Regenerates defaults, without events, on an instance built from each object with the
		/// false flag, and requires every answer of that instance to exist on the real object as a
		/// default-sourced answer with the same value. Unknown objects and failed regenerations are
		/// skipped, so an empty list yields true.
		/// </summary>
		private bool ComprisedOnlyOfDefaults( ICollection<long> objectIDs)
		{

			foreach (long objID in objectIDs)
			{
				ScripterRuntimeObject targetRtObj;
				if (!_objects.TryGetObject(objID, out targetRtObj))
				{
					continue;
				}

				ScripterRuntimeObject copyOfTarget = new ScripterRuntimeObject(targetRtObj, false);
				ScripterDisplay dummy;
				var err = GenerateDisplay(copyOfTarget, out dummy, true, false);
				if (err.ErrorType != ScripterErrorType.None)
				{
					continue;
				}
					
				var answers = copyOfTarget.GetAllAnswers();
				foreach (ScripterRunTimeAnswer aCopyAnswer in answers)
				{
					ScripterRunTimeAnswer targetRtAnswer;
					if (!targetRtObj.TryGetAnswer(aCopyAnswer.Name, out targetRtAnswer))
						return false;
					if (!targetRtAnswer.FromDefault)
						return false;
					if (targetRtAnswer.Value != aCopyAnswer.Value)
						return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Collects the named question and, with fullStack, its parents, or every displayed
		/// question when no name is given. Any question with differing answers fails with
		/// AnswerIsMult, leaving the questions gathered so far in the list.
		/// </summary>
		private ScripterError GetRelevantQuestions(List<ScripterDisplayQuestion> questions, string questName, bool fullStack)
		{
			if (!_started)
			{
				return new ScripterError(ScripterErrorType.StartNotCalled, ScripterLocation.None, null);
			}

			if (questName != null)
			{
				ScripterDisplayQuestion question;
				if (!_currentDisplay.TryGetQuestion(questName, out question))
				{
					return new ScripterError(ScripterErrorType.QuestionNotFoundInDisplay, ScripterLocation.None, null);
				}
				if (question.IsAnswerMult)
				{
					return new ScripterError(ScripterErrorType.AnswerIsMult, ScripterLocation.None, null);
				}
				questions.Add(question);
				if (fullStack)
				{
					for (; ; )
					{
						question = question.ParentQuest;
						if (question == null)
						{
							break;
						}
						if (question.IsAnswerMult)
						{
							return new ScripterError(ScripterErrorType.AnswerIsMult, ScripterLocation.None, null);
						}
						questions.Add(question);
					}
				}
			}
			else
			{
				foreach (IScripterDisplayFilter iFilter in _currentDisplay.Filters)
				{
					foreach (IScripterDisplayQuestion iQuestion in iFilter.Questions)
					{
						ScripterDisplayQuestion quest = iQuestion as ScripterDisplayQuestion;
						if (quest != null)
						{
							if (quest.IsAnswerMult)
							{
								ScripterError result = new ScripterError(ScripterErrorType.AnswerIsMult, ScripterLocation.None, null);
								return result;
							}
							questions.Add(quest);
						}
					}
				}
			}
			return ScripterError.None;
		}

		/// <summary>
		/// An object matches when every question applies to its type, its stored answer equals the
		/// displayed answer, and its own freshly generated display also contains the question. The
		/// display is generated once per object and only when needed; a question not applying to
		/// the type fails the match. Returns true if a match is not primarily selected.
		/// </summary>
		private bool GetObjectsMatchingQuestionAnswers(ICollection<long> ids, List<ScripterDisplayQuestion> questions)
		{
			bool anyChanges = false;
			foreach (ScripterRuntimeObject runTimeObject in _objects)
			{
				ScripterDisplay display = null;
				bool match = true;
				foreach (ScripterDisplayQuestion question in questions)
				{
					if (question.ApplyToTypes.Contains(runTimeObject.Type))

					{
						ScripterRunTimeAnswer runTimeAnswer;
						if (!runTimeObject.TryGetAnswer(question.Name, out runTimeAnswer)
							|| runTimeAnswer.Value != question.Answer)
						{
							match = false;
							break;
						}
						if (display == null)
						{
							this.GenerateDisplay(runTimeObject, out display, false, true);
						}
						ScripterDisplayQuestion displayQuestion;
						if (!display.TryGetQuestion(question.Name, out displayQuestion))
						{
							match = false;
							break;
						}
					}
					else
					{
						match = false;
					}
				}
				if (match)
				{
					ids.Add(runTimeObject.ID);
					if (!runTimeObject.Selected)
					{
						anyChanges = true;
					}
				}
			}
			return anyChanges;
		}

		/// <summary>
		/// The set is copied and cleared before the event is raised, so IDs added by handlers
		/// reacting to it land in the next operation's set.
		/// </summary>
		private void SendOperationFinishedEvent()
		{
			ScripterChangeAction action = new ScripterChangeAction
			{
				TypeOfChange = ScripterChangeAction.ChangeType.OperationFinished,
				ChangedObjectIDs = new HashSet<long>(_changedObjectsSinceLastOperation)
			};
			_changedObjectsSinceLastOperation.Clear();
			ChangeEvent?.Invoke(action);
		}

		/// <summary>
		/// Locked because default passes running under Parallel.ForEach add IDs from several
		/// threads, and HashSet is not safe for concurrent writers.
		/// </summary>
		private void AddToChangedObjectsList(long id)
		{
			lock (_changedObjectsSinceLastOperation)
			{
				_changedObjectsSinceLastOperation.Add(id);
			}
		}

		/// <summary>
		/// Fixed-size circular stack: once full, each push overwrites the oldest entry. Example
		/// with capacity 3: pushing A, B, C, D leaves D, C, B to pop in that order, then default.
		/// </summary>
		private class DropOutStack<T>
		{
			private readonly T[] items;
			private int top;
			private int count;

			public DropOutStack(int capacity)
			{
				items = new T[capacity];
			}

			/// <summary>
			/// top is the next write slot, wrapping with modulo; count stops at capacity, so
			/// dropped entries are never reported.
			/// </summary>
			public void Push(T item)
			{
				items[top] = item;
				top = (top + 1) % items.Length;
				if (count < items.Length)
				{
					count++;
				}
			}

			/// <summary>
			/// Returns default(T), null for the undo elements, when empty; otherwise steps top
			/// back, wrapping, and returns that slot.
			/// </summary>
			public T Pop()
			{
				if (count == 0)
				{
					return default(T);
				}
				count--;
				top = (items.Length + top - 1) % items.Length;
				return items[top];
			}

			public bool CanPop()
			{
				return count > 0;
			}

			/// <summary>
			/// Resets the counters only; array slots keep their old references until overwritten.
			/// </summary>
			public void Clear()
			{
				top = 0;
				count = 0;
			}
		}
	}
}
