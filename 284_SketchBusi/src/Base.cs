/*
 * Provides the base sketch object: an attached instance lives in an ObjectsContainer under an
 * optional parent, keeps its children in per-type linked lists, and supplies the shared walks,
 * deletion, copying, cloning, locked-property persistence, property plumbing and display defaults
 * that derived kinds override. Children sit in a dictionary from exact TypeID to the head of a
 * list whose head's prev link points at the tail, so appending and unlinking need no search.
 * Static tables, filled once by the static constructor, map TypeIDs to persist and UI names and
 * record which types have subtypes, which lets the by-type queries use a direct lookup when a type
 * has none. Copying runs CopyFrom, which copies base state and then children, with a Fixup pairing
 * old and new IDs when new IDs are wanted; FixupIDs then walks the tree so derived kinds can remap
 * them. Many members reach the document, manager and host through Container, so they need the
 * object to be attached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sketch;
using Sketch.Sys;
using Sketch.Interface;
using Sketch.CoreInterface;
using IHost = Sketch.Interface.IHost;
using Sketch.Data.Res;
using System.Reflection;
using System.Diagnostics;
using Sketch.Utils;
using System.Xml;
using Sketch.Geometry;
using SKTUtils = Sketch.Utils;
using Sketch.CoreEnumerations;
using Sketch.Interface.Extras;
using SktID = Sketch.CoreEnumerations.SktID;
using PointD = Sketch.Sys.PointD;
using static Sketch.Busi.Doodads;

namespace Sketch.Busi
{

	[Serializable]
	public class Base : Measurable
	{
		/// <summary>
		/// Extra TypeIDs this object counts as besides its own SketchType, fixed at construction;
		/// IsA and IsOneOf consult it for inherited matches.
		/// </summary>
		private readonly TypeIDs _types;

		/// <summary>
		/// Properties the user has locked; null until first needed. Read and Write persist it as a
		/// comma list, and CopyFromBase copies it.
		/// </summary>
		private HashSet<PropID> _lockedProps;
		/// <summary>
		/// Created lazily by the RenderList property and dropped by RenderListClear, so both null
		/// and an empty list mean nothing to render.
		/// </summary>
		private RenderList _renderList;

		/// <summary>
		/// Starts true in the container constructor and is copied by CopyFromBase; the Dirty
		/// property exposes it.
		/// </summary>
		private bool _dirty;
		/// <summary>
		/// Change counter bumped by MarkDirtyCode, including on every RenderListClear, so a caller
		/// can compare a saved GetDirtyCode value to detect changes; as a uint it wraps to zero
		/// past uint.MaxValue in unchecked code.
		/// </summary>
		private uint _dirtyCode;

		/// <summary>
		/// Tag type to value map maintained only through ReplaceLookupTag, which also tells the
		/// container; null whenever no tag is set.
		/// </summary>
		private Dictionary<string, string> _lookupTags;

		// cached state of whether this object should be shown or hidden
		// (due to being outside the currently visible level range).
		// NOTE: this is the true state for UNGROUPED structures and the
		// cached state for the other structures/groups that contain vertices
		private FilteredState _filteredState;
		// timestamp at which the _filteredState was last determined.
		private uint _filteredTimeStamp;

		/// <summary>
		/// Guards LoadPropPersistNames while it builds and assigns both property persist-name maps.
		/// </summary>
		private static readonly object _propHashLock = new object();
		/// <summary>
		/// Persist name to PropID and back; built by LoadPropPersistNames from PropertyAttribute
		/// data and loaded lazily by the two getters.
		/// </summary>
		private static Dictionary<string, PropID> _propHashByName;
		private static Dictionary<PropID, string> _propHashByID;
		/// <summary>
		/// Cache for IsTypeDerivedFrom: one throwaway instance per TypeID, created on first query
		/// and kept for the life of the process.
		/// </summary>
		private static Dictionary<TypeID, Base> _typeLookup = new Dictionary<TypeID, Base>();
		/// <summary>
		/// Both maps are filled by FillTypeInfo; the persist-name map is keyed by upper-cased names
		/// so GetTypeID lookups ignore case.
		/// </summary>
		private static Dictionary<TypeID, BaseTypeInfo> _typeInfoFromID;
		private static Dictionary<string, BaseTypeInfo> _typeInfoFromPersistName;
		/// <summary>
		/// TypeIDs that other types derive from; a query for a type outside this set can go
		/// straight to that exact type's list instead of testing every head.
		/// </summary>
		private static TypeIDs _typesThatAreInheritedFrom;

		/// <summary>
		/// FS_UNKNOWN is the zero value, so a fresh object computes its state on its first
		/// FilterOut call.
		/// </summary>
		protected enum FilteredState
		{
			FS_UNKNOWN = 0,
			FS_FILTERED,
			FS_NOT_FILTERED
		}

		#region Parent/Child/Document

		/// <summary>
		/// Assigned at construction and afterwards changed only through SetPlaceholderID or
		/// SetResolvedID.
		/// </summary>
		public SktID ID { get; private set; }

		/// <summary>
		/// Order from an earlier read, written by Write and copied by CopyFromBase; zero counts as
		/// unset in ComparePreviousReadOrder and sorts after every set value.
		/// </summary>
		public int PreviousReadOrder { get; internal set; }

		/// <summary>
		/// Set by AddChildInternal and cleared when the object is unlinked or disconnected; null
		/// for a root or a detached object.
		/// </summary>
		public Base Parent { get; private set; }

		/// <summary>
		/// Maps each exact SketchType among the children to the head of its list; created by the
		/// first AddChildInternal, set to null by DeleteAllChildren, and an entry is removed when
		/// the last child of that type is unlinked.
		/// </summary>
		private Dictionary<TypeID, Base> _childrenByTypeHeads; // Sequence of siblings of a type

		/// <summary>
		/// Forward link to the next child of the same exact type under the same parent; null on the
		/// last one.
		/// </summary>
		private Base _nextSibOfSameType;
		/// <summary>
		/// Backward link; on the head it points at the tail (itself when alone), which gives
		/// AddChildInternal constant-time appends and lets DisconnectChildInternal tell a head from
		/// the other nodes.
		/// </summary>
		private Base _prevSibOfSameType;

		public ObjectsContainer Container { get; private set; }

		/// <summary>
		/// The explicit cast throws when the container's top is not a Document; BuildNumber,
		/// Version and IsOn test the type first and fall back instead.
		/// </summary>
		public Document Document => (Document) Container.Top;

		public ObjectsManager Manager => Container.Manager;

		// A convenience wrapper around Document.DocPrefs, 99% of cases should be preferred over
		// IHost.Workspace.DocPrefs
		public DocumentPreferences DocPrefs => Document.DocPrefs;

		public RenderableGeometryBuilder GeometryBuilder => Document.GetGeometryBuilder();

		/// <summary>
		/// The document preference is used only when positive, so a zero or negative preference
		/// gives DimDefs.DefaultWallThickness.
		/// </summary>
		public double DefaultWallThickness
		{
			get
			{
				double thickness = DocPrefs.WallThickness;
				if (thickness > 0)
				{
					return thickness;
				}
				return DimDefs.DefaultWallThickness;
			}
		}

		/// <summary>
		/// True once DisconnectSelfInternal or a delete has cleared Container; members that go
		/// through the container can't be used then.
		/// </summary>
		public bool Disconnected => Container == null;

		protected const string LOOKUP_TAG_GRP_ID = "GRPID";

		#endregion

		#region Constructors

		/// <summary>
		/// Runs FillTypeInfo before any static member is used, so the name tables and
		/// _typesThatAreInheritedFrom are ready for every lookup.
		/// </summary>
		static Base()
		{
			FillTypeInfo();
		}

		public Base() // this ctor has no container nor ID
		{
		}

		/// <summary>
		/// Used for attached objects: type, inherited type set, ID and container are fixed here,
		/// the parent stays null until AddChildInternal links it, and the object starts dirty with
		/// an unknown filter state.
		/// </summary>
		protected Base(ObjectsContainer container, TypeID objType, SktID objID, TypeIDs typeIDs)
		{
			Container = container;
			SketchType = objType;
			Parent = null;
			_types = typeIDs;
			ID = objID;
			_dirty = true;
			_filteredState = FilteredState.FS_UNKNOWN;
		}

		// For populating
		public virtual int SortOrder
		{
			// Base kinds report zero and ignore assignments; PlanDisplay sorts children that set
			// SortPlanDisplay by this value, then by ID.
			get => 0;
			set { }
		}

		#endregion

		#region IDs

		/// <summary>
		/// Add a child object
		/// </summary>
		public T AddChildObject<T>() where T : Base
		{
			// Each overload asks the container to create the object under this one; the SktID
			// forms are internal and fix the new object's ID, and the TypeID forms choose the type
			// instead of T's own.
			return Container.CreateObject<T>(this);
		}

		internal T AddChildObject<T>(SktID id) where T : Base
		{
			return Container.CreateObject<T>(this, id);
		}

		public T AddChildObject<T>(TypeID typeID) where T : Base
		{
			return Container.CreateObject<T>(typeID, this);
		}

		internal T AddChildObject<T>(TypeID typeID, SktID id) where T : Base
		{
			return Container.CreateObject<T>(typeID, this, id);
		}

		public void MoveUnder(Base newParent)
		{
			// The container carries out the move; AddChild is the same operation called on the new
			// parent.
			ObjectsContainer.MoveTo(this, newParent);
		}

		// The callers' name for putting an object under this one (a new shape under its level or
		// group, a new staircase under its level): the object is moved under it.
		public void AddChild(Base child)
		{
			child.MoveUnder(this);
		}

		#endregion

		#region Types

		public TypeID SketchType { get; }

		#endregion

		#region Misc 
		/// <summary>
		/// Reaches the host through Container and Manager, so the object must be attached.
		/// </summary>
		public IHost Host => Manager.Host;

		public SketchBuildNumberEnum BuildNumber
		{
			get
			{
				// Objects whose container top is not a Document get the fixed build number below.
				if (Container.Top is Document doc)
				{
					return doc.GetBuildNum();
				}
				return SketchBuildNumberEnum.BUILD_NUM_ERASE_IS_DELETE;
			}
		}

		public int Version
		{
			get
			{
				if (Container.Top is Document doc)
				{
					// Without a Document at the top the version reported is 127.
					return doc.GetVer();
				}
				return 127;
			}
		}

		#endregion

		#region RenderList

		/// <summary>
		/// Creates the list on first read, so callers never see null; the RenderListIsEmpty checks
		/// test the field directly so a test alone never creates one.
		/// </summary>
		protected RenderList RenderList => _renderList ?? (_renderList = new RenderList());

		protected void RenderListClear()
		{
			// The counter is bumped before the list is dropped, so anything comparing GetDirtyCode
			// sees the change.
			MarkDirtyCode();
			_renderList = null;
		}

		protected bool RenderListIsEmpty()
		{
			return _renderList == null || _renderList.IsEmpty();
		}

		protected bool RenderListIsEmpty(long selID)
		{
			return _renderList == null || _renderList.IsEmpty(selID);
		}
		#endregion

		#region Virtual Overrides

		#region Selection 

		/// <summary>
		/// Selection hooks: base kinds offer no alternate types and no custom candidates, and both
		/// Should methods answer false.
		/// </summary>
		public virtual IList<TypeID> GetAlternateMultiSelectionTypes()
		{
			return new List<TypeID>();
		}

		public virtual bool ShouldUseCustomMultiSelection(TypeIDs selTypes)
		{
			return false;
		}

		public virtual IEnumerable<Base> GetCustomMultiSelectionCandidates(TypeIDs selTypes)
		{
			return new Bases();
		}
		
		public virtual bool ShouldUseCustomSkyNetSelection()
		{
			return false;
		}

		public virtual IEnumerable<Base> GetCustomSkyNetSelectionCandidates()
		{
			return new Bases();
		}

		#endregion

		#region Displaying

		/// <summary>
		/// Without element type or filter class this reduces to the object's own
		/// GetSelectiveViewFlags check.
		/// </summary>
		public virtual SelectiveViewMode GetSelectiveViewMode(DisplayParams dp)
		{
			return GetSelectiveViewMode(null, null, dp, false);
		}

		/// <summary>
		/// Picks HIDE, OUTLINE or SHOW for one object in one view. A non-empty elementType is cut
		/// at its first dot, so TREE.3 becomes TREE. Trees, then roof content, then STRUCTURAL
		/// non-material objects each use their own flag pair and return at once; anything else
		/// falls to the object's own pair. In every pair the hide flag is tested first, so it wins
		/// when both flags are on.
		/// </summary>
		public SelectiveViewMode GetSelectiveViewMode(string elementType, string filterClass, DisplayParams dp,
			bool viewOverride = false)
		{
			// No display parameters means no view to test against, so the object shows.
			if (dp == null)
				return SelectiveViewMode.SHOW;

			SelectiveViewFlags hideFlags;
			SelectiveViewFlags outlineFlags;

			if (!string.IsNullOrEmpty(elementType))
			{
				// Even though we now put each structure type on it's display layer, we need to strip off any
				// extra info in this tag.
				var layerIndex = elementType.IndexOf(".");
				// A dot at index 0 is not cut, since only a positive index is used.
				if (layerIndex > 0)
					elementType = elementType.Substring(0, layerIndex);

				if (elementType == "TREE")
				{
					// With viewOverride the view answers directly, bypassing this object's
					// overridable IsSelectiveViewFlagOn; without it a derived kind can change the
					// answer.
					if (viewOverride)
					{
						if (dp.view.IsSelectiveViewFlagOn((uint)SelectiveViewFlags.TREES_HIDE, dp.view))
							return SelectiveViewMode.HIDE;

						if (dp.view.IsSelectiveViewFlagOn((uint)SelectiveViewFlags.TREES_OUTLINE, dp.view))
							return SelectiveViewMode.OUTLINE;
					}
					else
					{
						if (IsSelectiveViewFlagOn((uint)SelectiveViewFlags.TREES_HIDE, dp.view))
							return SelectiveViewMode.HIDE;

						if (IsSelectiveViewFlagOn((uint)SelectiveViewFlags.TREES_OUTLINE, dp.view))
							return SelectiveViewMode.OUTLINE;
					}
					// return normally
					return SelectiveViewMode.SHOW;
				}

				// The parent test makes every child of a StdRoof2 or RoofWireFrame follow the roof
				// flags whatever its filterClass.
				if (filterClass == "ROOF" ||
				    Parent != null && (Parent.IsA(TypeID.StdRoof2) || Parent.IsA(TypeID.RoofWireFrame)))
				{
					if (viewOverride)
					{
						if (dp.view.IsSelectiveViewFlagOn((uint)SelectiveViewFlags.ROOFS_HIDE, dp.view))
							return SelectiveViewMode.HIDE;

						if (dp.view.IsSelectiveViewFlagOn((uint)SelectiveViewFlags.ROOFS_OUTLINE, dp.view))
							return SelectiveViewMode.OUTLINE;
					}
					else
					{
						if (IsSelectiveViewFlagOn((uint)SelectiveViewFlags.ROOFS_HIDE, dp.view))
							return SelectiveViewMode.HIDE;

						if (IsSelectiveViewFlagOn((uint)SelectiveViewFlags.ROOFS_OUTLINE, dp.view))
							return SelectiveViewMode.OUTLINE;
					}
					// return normally
					return SelectiveViewMode.SHOW;
				}
				else if (filterClass == "STRUCTURAL" &&
				         !IsA(TypeID.MaterialShape))
				{
					// Material shapes skip this branch and fall through to their own
					// GetSelectiveViewFlags.
					if (viewOverride)
					{
						if (dp.view.IsSelectiveViewFlagOn((uint)SelectiveViewFlags.ROOMS_HIDE, dp.view))
							return SelectiveViewMode.HIDE;

						if (dp.view.IsSelectiveViewFlagOn((uint)SelectiveViewFlags.ROOMS_OUTLINE, dp.view))
							return SelectiveViewMode.OUTLINE;
					}
					else
					{
						if (IsSelectiveViewFlagOn((uint)SelectiveViewFlags.ROOMS_HIDE, dp.view))
							return SelectiveViewMode.HIDE;

						if (IsSelectiveViewFlagOn((uint)SelectiveViewFlags.ROOMS_OUTLINE, dp.view))
							return SelectiveViewMode.OUTLINE;
					}
					// return normally
					return SelectiveViewMode.SHOW;
				}
			}

			// Reached when elementType is empty or matched none of the branches above; the base
			// GetSelectiveViewFlags supplies no flags, so such an object shows.
			if (GetSelectiveViewFlags(out hideFlags, out outlineFlags))
			{
				if (viewOverride)
				{
					if (dp.view.IsSelectiveViewFlagOn((uint)hideFlags, dp.view))
						return SelectiveViewMode.HIDE;

					if (dp.view.IsSelectiveViewFlagOn((uint)outlineFlags, dp.view))
						return SelectiveViewMode.OUTLINE;
				}
				else
				{
					if (IsSelectiveViewFlagOn((uint)hideFlags, dp.view))
						return SelectiveViewMode.HIDE;

					if (IsSelectiveViewFlagOn((uint)outlineFlags, dp.view))
						return SelectiveViewMode.OUTLINE;
				}
			}

			// return normally
			return SelectiveViewMode.SHOW;
		}

		/// <summary>
		/// Derived kinds return true along with their hide and outline flags; the false default
		/// skips the flag tests entirely.
		/// </summary>
		protected virtual bool GetSelectiveViewFlags(out SelectiveViewFlags hide, out SelectiveViewFlags outline)
		{
			hide = (SelectiveViewFlags)0;
			outline = (SelectiveViewFlags)0;
			return false;
		}

		#endregion

		#region Filters

		/// <summary>
		/// Uses the cached state and recomputes it through DetermineFilteredState only when it is
		/// unknown or when Group.IsFilteredIsDirty, given this object's timestamp by reference,
		/// reports it stale.
		/// </summary>
		public bool FilterOut()
		{
			// if there hasn't been a cached state yet...
			if (_filteredState == FilteredState.FS_UNKNOWN ||
				// ...or the cached state might be out of date...
				Group.IsFilteredIsDirty(ref _filteredTimeStamp))
			{
				_filteredState = DetermineFilteredState();
			}

			return _filteredState == FilteredState.FS_FILTERED;
		}

		/// <summary>
		/// Base kinds are never filtered; kinds that depend on the visible level range override
		/// this.
		/// </summary>
		protected virtual FilteredState DetermineFilteredState()
		{
			return FilteredState.FS_NOT_FILTERED;
		}
		#endregion

		#endregion

		#region Some static methods -----------------------------------------------

		/// <summary>
		/// Linear scan by ID; returns null when nothing matches, including for an empty list.
		/// </summary>
		public static T GetByID<T>(List<T> collection, SktID id) where T : Base
		{
			for (int i = 0; i < collection.Count; i++)
			{
				T obj = collection[i];
				if (obj.ID == id)
					return obj;
			}
			return default(T);
		}

		/// <summary>
		/// False when the host has no workspace, otherwise whether that message is on; the image
		/// inspection and alignment checks below follow the same rule.
		/// </summary>
		public bool ValbenixItemsModeIsOn()
		{
			var host = Host;
			return host.Workspace != null &&
			host.Workspace.IsMessageOn(MESSAGE_ID.SKE_VALBENIX_ITEMS, null);
		}

		public bool HasValbenixItemScript()
		{
			return Document.HasValbenixItemsScript();
		}

		public bool HasValbenixItemScriptType(ScriptType scriptType)
		{
			return Document.HasValbenixItemsScriptType(scriptType);
		}

		public bool ImageInspectionModeIsOn()
		{
			var host = Host;
			return host.Workspace != null &&
			host.Workspace.IsMessageOn(MESSAGE_ID.SKE_SHOW_IMAGE_INSPECTION, null);
		}

		public bool ImageAlignmentModeIsOn()
		{
			var host = Host;
			return host.Workspace != null &&
			host.Workspace.IsMessageOn(MESSAGE_ID.SKE_IMAGE_ALIGNMENT_MANUAL, null);
		}

		/// <summary>
		/// Reads the unit setting from the manager, so every object in that manager gets the same
		/// answer.
		/// </summary>
		public bool GetIsMetric()
		{
			return Container.Manager.IsMetric;
		}

		public DimDefs DimDefs => Container.Manager.DimDefs;

		/// <summary>
		/// Returns this object when it is a Level, else the nearest ancestor whose exact type is
		/// Level; throws when the chain reaches a root without one.
		/// </summary>
		public Level GetLevel()
		{
			if (SketchType == TypeID.Level)
				return (Level)this;
			Base ancestor = this.Parent;
			while (ancestor != null)
			{
				if (ancestor.SketchType == TypeID.Level)
					return (Level)ancestor;
				ancestor = ancestor.Parent;
			}
			throw new Exception("Can't find the sketch object's level");
		}

		/// <summary>
		/// Comes from the document, not from this object's own ancestors.
		/// </summary>
		public Structure GetStructure()
		{
			return Document.GetProposedStructure();
		}

		public virtual RoofWireFace GetFaceIAmOn()
		{
			return null;
		}

		public virtual String GetImageInspectionImageId()
		{
			return "";
		}

		public virtual bool IsImageInspectionType()
		{
			return false;
		}

		/// <summary>
		/// Builds the ID chain root first: a Room 9 under Level 5 under Document 1 gives the path
		/// 1, 5, 9.
		/// </summary>
		public SktIDPath GetPath()
		{
			SktIDPath path = new SktIDPath();
			Parent?.GetPath(path);
			path.Add(ID);
			return path;
		}

		/// <summary>
		/// Recurses to the root before adding, so IDs are added from the top down.
		/// </summary>
		private void GetPath(SktIDPath path)
		{
			if (Parent != null)
				Parent.GetPath(path);
			path.Add(ID);
		}

		/// <summary>
		/// The search starts with the object itself, so a matching object returns itself; null when
		/// no ancestor matches.
		/// </summary>
		public Base GetFirstParentOfType(TypeID type)
		{
			Base search = this;
			while (search != null)
			{
				if (search.IsA(type))
				{
					break;
				}

				search = search.Parent;
			}
			return search;
		}

		/// <summary>
		/// Answers type questions without a live object: makes a throwaway instance of type in a
		/// test manager, caches it in _typeLookup and asks IsA. Children created along with it are
		/// deleted. A null instance is cached as well and always yields false.
		/// </summary>
		public static bool IsTypeDerivedFrom(TypeID type, TypeID baseType)
		{
			if (!_typeLookup.TryGetValue(type, out var typeObj))
			{
				typeObj = ObjectsManager.CreateTestManager(false).CreateTempObject<Base>(type);
				_typeLookup[type] = typeObj;
				typeObj.DeleteAllChildren();
			}
			return typeObj != null && typeObj.IsA(baseType);
		}

		/// <summary>
		/// Every object is a Base; besides the exact type, the inherited set from construction is
		/// checked.
		/// </summary>
		public bool IsA(TypeID typeID)
		{
			return typeID == SketchType || typeID == TypeID.Base || _types.Contains(typeID);
		}

		/// <summary>
		/// With checkInheritance false only the exact type or Base match.
		/// </summary>
		public bool IsA(TypeID typeID, bool checkInheritance)
		{
			return typeID == SketchType || typeID == TypeID.Base || checkInheritance && _types.Contains(typeID);
		}

		public bool IsOneOf(TypeIDs types)
		{
			return IsOneOf(types, true);
		}

		/// <summary>
		/// Walks the set with GetFirst and GetNext, returning on the first match; an empty set
		/// gives false.
		/// </summary>
		public bool IsOneOf(TypeIDs types, bool checkInheritance)
		{
			if (types.GetFirst(out var typeAccum))
			{
				do
				{
					if (IsA(typeAccum, checkInheritance))
						return true;
				} while (types.GetNext(ref typeAccum));
			}
			return false;
		}

		#region Children Enumeration -----------------------------------------------

		/// <summary>
		/// Counts by walking every sibling list, so the cost grows with the number of children.
		/// </summary>
		public int GetChildrenCount()
		{
			return AllChildren().Count();
		}

		/// <summary>
		/// True once any child has been added and not every list has emptied, since
		/// DisconnectChildInternal removes a type's entry when its last child leaves.
		/// </summary>
		public bool HasChildren()
		{
			return _childrenByTypeHeads != null && _childrenByTypeHeads.Count > 0;
		}

		/// <summary>
		/// Lazy walk: each type's list in the order its children were added, with the lists in the
		/// dictionary's enumeration order. Adding a new type or removing a type's last child during
		/// the walk changes the dictionary, which makes its enumerator throw.
		/// </summary>
		public IEnumerable<Base> AllChildren()
		{
			if (_childrenByTypeHeads != null)
			{
				foreach (var head in _childrenByTypeHeads.Values)
				{
					var child = head;
					while (child != null)
					{
						yield return child;
						child = child._nextSibOfSameType;
					}
				}
			}
		}

		// The visitor walk the Visitor classes and their callers (UI Viewport, Template, print
		// module) name: a visitor returns RC_OK to go on, anything else stops the walk and is passed
		// back up.
		public ResultCodes Entertain(Visitor visitor)
		{
			return visitor.VisitObject(this);
		}

		public ResultCodes SendVisitorToAllChildren(Visitor visitor)
		{
			// Walks a copy, so a visitor that adds or deletes children does not change the
			// collection being enumerated; the first result other than RC_OK stops the walk and is
			// returned.
			foreach (Base child in AllChildren().ToList())
			{
				ResultCodes result = child.Entertain(visitor);
				if (result != ResultCodes.RC_OK)
					return result;
			}
			return ResultCodes.RC_OK;
		}

		// Sends the visitor to the child that lies on the path; none gives RC_OBJ_NOT_FOUND.
		public ResultCodes SendVisitorAlongPath(Visitor visitor, SktIDs path)
		{
			// Visits only the first child, in AllChildren order, whose ID the path contains; a
			// null path counts as no match.
			if (path != null)
			{
				foreach (Base child in AllChildren())
				{
					if (path.Contains(child.ID))
						return child.Entertain(visitor);
				}
			}
			return ResultCodes.RC_OBJ_NOT_FOUND;
		}

		/// <summary>
		/// Every child in a list has the head's exact SketchType, so testing the head decides the
		/// whole list. Only exact types are excluded; children of derived types still appear.
		/// </summary>
		public IEnumerable<Base> AllChildrenExcept(TypeIDs types)
		{
			if (_childrenByTypeHeads != null)
			{
				foreach (var head in _childrenByTypeHeads.Values)
				{
					if (!types.Contains(head.SketchType))
					{
						var child = head;
						while (child != null)
						{
							yield return child;
							child = child._nextSibOfSameType;
						}
					}
				}
			}
		}

		/// <summary>
		/// A type without subtypes needs only its own list, found by hash; for the others every
		/// list whose head IsA the type is walked. The is T test guards the cast in both cases.
		/// </summary>
		public IEnumerable<T> ChildrenOfType<T>() where T : Base
		{
			if (_childrenByTypeHeads != null)
			{
				var type = ObjectsContainer.GetSketchType(typeof(T));
				Base child;
				if (!_typesThatAreInheritedFrom.Contains(type))
				{
					if (_childrenByTypeHeads.TryGetValue(type, out var head))
					{
						child = head;
						while (child != null)
						{
							if (child is T t)
							{
								yield return t;
							}
							child = child._nextSibOfSameType;
						}
					}
				}
				else
				{
					// make sure child is of the template type (i.e. T) or one of its sub-types
					foreach (var head in _childrenByTypeHeads.Values)
					{
						if (head.IsA(type))
						{
							child = head;
							while (child != null)
							{
								if (child is T t)
								{
									yield return t;
								}
								child = child._nextSibOfSameType;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Only the list for T's exact TypeID is read; children of derived types are skipped.
		/// </summary>
		public IEnumerable<T> ChildrenOfExactType<T>() where T : Base
		{
			if (_childrenByTypeHeads != null)
			{
				var type = ObjectsContainer.GetSketchType(typeof(T));
				if (_childrenByTypeHeads.TryGetValue(type, out var head))
				{
					var child = head;
					while (child != null)
					{
						if (child is T t)
						{
							yield return t;
						}
						child = child._nextSibOfSameType;
					}
				}
			}
		}

		/// <summary>
		/// Tests each list's exact type against the set; results follow dictionary order, not the
		/// order of the set.
		/// </summary>
		public IEnumerable<T> ChildrenOfExactTypes<T>(TypeIDs types) where T : Base
		{
			if (_childrenByTypeHeads != null)
			{
				foreach (var head in _childrenByTypeHeads.Values)
				{
					if (types.Contains(head.SketchType))
					{
						var child = head;
						while (child != null)
						{
							if (child is T t)
							{
								yield return t;
							}
							child = child._nextSibOfSameType;
						}
					}
				}
			}
		}

		/// <summary>
		/// A list is taken when its head IsA any type in the set, so derived types count; the early
		/// break keeps each list from being yielded twice.
		/// </summary>
		public IEnumerable<T> ChildrenOfTypes<T>(TypeIDs types) where T : Base
		{
			if (_childrenByTypeHeads != null)
			{
				foreach (var head in _childrenByTypeHeads.Values)
				{
					var sibHasType = false;
					if (types.GetFirst(out var typeAccum))
					{
						do
						{
							if (head.IsA(typeAccum))
							{
								sibHasType = true;
								break;
							}
						} while (types.GetNext(ref typeAccum));
					}

					if (sibHasType)
					{
						var child = head;
						while (child != null)
						{
							if (child is T t)
							{
								yield return t;
							}
							child = child._nextSibOfSameType;
						}
					}
				}
			}
		}

		// USE THIS METHOD WITH EXTREME CAUTION
		public IEnumerable<T> AllRecursive<T>() where T : Base
		{
			// Depth first over all descendants. A child that is a Structure with a non-default
			// StructureType is neither returned nor entered, so its whole subtree is left out;
			// every other child is entered whatever its type, and returned when its list head IsA
			// T.
			if (_childrenByTypeHeads != null)
			{
				TypeID type = ObjectsContainer.GetSketchType(typeof(T));
				foreach (var head in _childrenByTypeHeads.Values)
				{
					var child = head;
					var headIsT = head.IsA(type);

					while (child != null)
					{
						// Children that are not Structures always pass this test, so only
						// Structures are checked for their StructureType.
						var isNotExistingStructure = !(child is Structure s) ||
						                             s.StructureType == default(Sketch.CoreEnumerations.StructureType);
						if (headIsT && isNotExistingStructure)
						{
							if (child is T t)
							{
								yield return t;
							}
						}
						if (isNotExistingStructure)
						{
							foreach (var grandChild in child.AllRecursive<T>())
							{
								yield return grandChild;
							}
						}
						child = child._nextSibOfSameType;
					}
				}
			}
		}

		/// <summary>
		/// Depth first, each child returned before its own descendants; unlike AllRecursive every
		/// child is entered. With checkInherited false only exact types match.
		/// </summary>
		public IEnumerable<T> AllRecursiveOfTypes<T>(TypeIDs types, bool checkInherited) where T : Base
		{
			if (_childrenByTypeHeads != null)
			{
				foreach (var head in _childrenByTypeHeads.Values)
				{
					var child = head;
					var headIsT = head.IsOneOf(types, checkInherited);

					while (child != null)
					{
						if (headIsT)
						{
							if (child is T t)
							{
								yield return t;
							}
						}
						foreach (var grandChild in child.AllRecursiveOfTypes<T>(types, checkInherited))
						{
							yield return grandChild;
						}
						child = child._nextSibOfSameType;
					}
				}
			}
		}

		/// <summary>
		/// Depth first, but each level is sorted by ComparePreviousReadOrder first; children with
		/// orders 3, 0, 1 come out as 1, 3, 0, each followed by its own descendants.
		/// </summary>
		public IEnumerable<T> AllRecursivePrevOrder<T>() where T : Base
		{
			TypeID type = ObjectsContainer.GetSketchType(typeof(T));

			var rgResult = new List<Base>(AllChildren());
			rgResult.Sort(ComparePreviousReadOrder);

			foreach (Base child in rgResult)
			{
				if (child.IsA(type) && child is T t)
				{
					yield return t;
				}

				foreach (var grandChild in child.AllRecursivePrevOrder<T>())
				{
					yield return grandChild;
				}
			}
		}


		/// <summary>
		/// Zero means unset: two unset objects compare by ID, and one unset object is treated as
		/// int.MaxValue so it sorts after every set order.
		/// </summary>
		public static int ComparePreviousReadOrder(Base a, Base b)
		{
			int ao = a.PreviousReadOrder;
			int bo = b.PreviousReadOrder;
			if (ao == 0 && bo == 0)
				return a.ID.CompareTo(b.ID);
			if (ao == 0)
				ao = int.MaxValue;
			if (bo == 0)
				bo = int.MaxValue;
			return ao.CompareTo(bo);
		}

		/// <summary>
		/// Returns the head of whichever list the dictionary yields first.
		/// </summary>
		internal Base GetFirstChildInternal()
		{
			if (!HasChildren())
				return null;
			return _childrenByTypeHeads.Values.FirstOrDefault();
		}

		/// <summary>
		/// Returns a list head, the earliest-added child still present of that exact type; for a
		/// type with subtypes, the first head in dictionary order that IsA it.
		/// </summary>
		public T GetFirstChildOfType<T>() where T : Base
		{
			if (_childrenByTypeHeads != null)
			{
				TypeID type = ObjectsContainer.GetSketchType(typeof(T));

				if (!_typesThatAreInheritedFrom.Contains(type))
				{
					// If we're not looking for a class with descendents just do a hash lookup
					if (_childrenByTypeHeads.TryGetValue(type, out var head))
					{
						return head as T;
					}
				}
				else
				{
					// make sure to return the requested type 
					foreach (var head in _childrenByTypeHeads.Values)
					{
						if (head.IsA(type))
						{
							return head as T;
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Hash lookup only; null when there is no list for T's exact type.
		/// </summary>
		public T GetFirstChildOfExactType<T>() where T : Base
		{
			if (_childrenByTypeHeads != null)
			{
				TypeID type = ObjectsContainer.GetSketchType(typeof(T));

				// If we're not looking for a class with descendents just do a hash lookup (based on exact type)
				if (_childrenByTypeHeads.TryGetValue(type, out var head))
				{
					return head as T;
				}
			}
			return default(T);
		}

		/// <summary>
		/// The first head, in dictionary order, whose exact type is in the set; the as cast gives
		/// null if that head is not a T.
		/// </summary>
		public T GetFirstChildOfExactTypes<T>(TypeIDs types) where T : Base
		{
			if (_childrenByTypeHeads != null)
			{
				// make sure to return only the requested type (and not its derivatives)
				foreach (Base head in _childrenByTypeHeads.Values)
				{
					if (types.Contains(head.SketchType))
						return head as T;
				}
			}
			return null;
		}

		/// <summary>
		/// The set's order sets the priority: every head is tried against the first type before the
		/// second type is looked at.
		/// </summary>
		public T GetFirstChildOfTypes<T>(TypeIDs types) where T : Base
		{
			if (_childrenByTypeHeads != null && types.GetFirst(out var typeAccum))
			{
				do
				{
					foreach (Base head in _childrenByTypeHeads.Values)
					{
						// make sure to return the requested type or derivative
						if (head.IsA(typeAccum))
							return head as T;
					}
				} while (types.GetNext(ref typeAccum));
			}
			return default(T);
		}

		#endregion

		#region Branch Items -------------------------------------------------

		#region Object Destruction -----

		public void DeleteByID(SktID id)
		{
			Container.Delete(id);
		}

		public void DeleteChild(Base pChild)
		{
			Container.Delete(pChild);
		}

		/// <summary>
		/// Deletes one ID at a time in the order given.
		/// </summary>
		public void DeleteByIDs(IEnumerable<SktID> ids)
		{
			foreach (var id in ids)
				DeleteByID(id);
		}

		/// <summary>
		/// The container removes the children, then the head map is dropped so HasChildren and the
		/// walks report none.
		/// </summary>
		public void DeleteAllChildren()
		{
			Container.DeleteAllChildren(this);
			_childrenByTypeHeads = null;
		}

		#endregion

		#region Chop 'em up

		/// <summary>
		/// A parentless object is left as is; otherwise the parent deletes it through the
		/// container.
		/// </summary>
		public void DisconnectFromParent()
		{
			Parent?.DeleteChild(this);
		}

		/// <summary>
		/// Unlinks sktObj from this object's list for its type and clears its parent. With
		/// fromDelete its whole subtree also loses its Container, so Disconnected turns true for
		/// each of them.
		/// </summary>
		internal void DisconnectChildInternal(Base sktObj, bool fromDelete)
		{
			void DisconnectContainer(Base obj)
			{
				if (obj._childrenByTypeHeads != null)
				{
					foreach (var head in obj._childrenByTypeHeads.Values)
					{
						for (Base sibling = head; sibling != null; sibling = sibling._nextSibOfSameType)
						{
							// we want to disconnect the ID/Container as we actually really don't want the 
							// child/it's descendents to ever behave like it belonged to the parent again
							sibling.Container = null;
							DisconnectContainer(sibling);
						}
					}
				}

				obj.Container = null;
			}

			// No list for its type means it is not linked here, and nothing changes.
			if (!_childrenByTypeHeads.TryGetValue(sktObj.SketchType, out var head))
			{
				return;
			}

			var wasHead = false;
			// Only a head has a prev whose next is null, because a head's prev is the tail. In
			// list A, B, C: A.prev is C and C.next is null, so A is the head; B.prev is A, whose
			// next is B.
			if (sktObj._prevSibOfSameType._nextSibOfSameType == null)
			{
				// it was head, fix the list if this won't be left empty
				wasHead = true;
				var nextSibling = sktObj._nextSibOfSameType;
				// The last one of its type: the entry goes, so lookups for that type miss and
				// HasChildren can turn false.
				if (nextSibling == null)
				{
					_childrenByTypeHeads.Remove(sktObj.SketchType);
				}
				else
				{
					// The next sibling becomes the head; the pointer update below gives it the old
					// head's prev, the tail.
					_childrenByTypeHeads[sktObj.SketchType] = nextSibling;
				}
			}

			// fix the list pointers
			var prevSibling = sktObj._prevSibOfSameType;
			var nextSiblingReference = sktObj._nextSibOfSameType;

			if (!wasHead) // PrevSibling exists
			{
				prevSibling._nextSibOfSameType = nextSiblingReference;
			}

			// For a removed head with a successor, prevSibling is the tail, so the new head keeps
			// pointing at the tail.
			if (nextSiblingReference != null) // NextSibling exists
			{
				nextSiblingReference._prevSibOfSameType = prevSibling;
			}
			else // removed the last sibling, head remembers the new end
			{
				// head was read before any change; when the removed object was a lone head this
				// touches only itself and is cleared just below.
				head._prevSibOfSameType = prevSibling;
			}

			// Clearing the links keeps the detached object from pointing back into its old list.
			sktObj._prevSibOfSameType = sktObj._nextSibOfSameType = null;
			sktObj.Parent = null;

			if (fromDelete)
			{
				DisconnectContainer(sktObj);
			}
		}

		/// <summary>
		/// Clears parent and container without touching any sibling list; the sibling links are
		/// left as they are.
		/// </summary>
		internal void DisconnectSelfInternal()
		{
			Parent = null;
			Container = null;
		}

		internal void SetContainerInternal(ObjectsContainer container)
		{
			Container = container;
		}

		#endregion

		/// <summary>
		/// Delete all immediate and derived children that can be assigned to this type.
		/// We walk the inheritance tree.
		/// Use exact type instead if you know it.
		/// </summary>
		public void DeleteChildrenByType(TypeID type)
		{
			if (_childrenByTypeHeads == null)
			{
				return;
			}

			// Without subtypes only the exact list can match, so the exact-type delete is enough.
			if (!_typesThatAreInheritedFrom.Contains(type))
			{
				DeleteChildrenByExactType(type);
				return;
			}

			// The heads are copied because emptying a list removes its dictionary entry during the
			// loop.
			foreach (var head in _childrenByTypeHeads.Values.ToList())
			{
				if (head.IsA(type))
				{
					for (Base child = head, next; child != null; child = next)
					{
						// The next link is read first because unlinking the child sets it to null.
						next = child._nextSibOfSameType;
						DeleteChild(child);
					}
				}
			}
		}

		/// <summary>
		/// Delete all immediate children by the exact type given.
		/// </summary>
		public void DeleteChildrenByExactType(TypeID type)
		{
			if (_childrenByTypeHeads == null)
			{
				return;
			}

			// Only one list is touched, so no copy of the heads is needed; the next link is still
			// read before each delete.
			if (_childrenByTypeHeads.TryGetValue(type, out var head))
			{
				for (Base child = head, next; child != null; child = next)
				{
					next = child._nextSibOfSameType;
					DeleteChild(child);
				}
			}
		}

		/// <summary>
		/// Matching direct children go first, so the recursion never descends into objects already
		/// deleted; each remaining child then repeats the process on its own children.
		/// </summary>
		public void RecursiveDeleteAllByExactType(TypeID type)
		{
			DeleteChildrenByExactType(type);

			if (_childrenByTypeHeads == null)
			{
				return;
			}

			foreach (var head in _childrenByTypeHeads.Values.ToList())
			{
				for (Base child = head, next; child != null; child = next)
				{
					next = child._nextSibOfSameType;
					child.RecursiveDeleteAllByExactType(type);
				}
			}
		}

		#endregion


		/// <summary>
		/// Appends newObj to the end of its exact type's list and makes this its parent; always
		/// returns true. It does not unlink newObj from any earlier parent.
		/// </summary>
		internal bool AddChildInternal(Base newObj, bool duplicateIDFound = false)
		{
			if (_childrenByTypeHeads == null)
			{
				_childrenByTypeHeads = new Dictionary<TypeID, Base>();
			}
	
			if (!_childrenByTypeHeads.TryGetValue(newObj.SketchType, out var head))
			{
				_childrenByTypeHeads.Add(newObj.SketchType, newObj);
				// A lone child is its own tail, which keeps the rule that a head's prev is the
				// tail.
				newObj._prevSibOfSameType = newObj;	// only sibling of this type
			}
			else
			{
				var prevSibling = head._prevSibOfSameType;

				prevSibling._nextSibOfSameType = newObj;	// add to end of linked list
				newObj._prevSibOfSameType = prevSibling;

				head._prevSibOfSameType = newObj;	// remember the new end
			}

			newObj.Parent = this;
			return true;
		}

		/// <summary>
		/// Find the lowest and highest ID of all the descendants of this object combined (including this object).
		/// </summary>
		/// <param name="lowest"></param>
		/// <param name="highest"></param>
		/// <returns>Total number of objects counted.</returns>
		public long GetIDRange(out SktID lowest, out SktID highest)
		{
			// The sentinels start at the extremes so the first object visited replaces both; IDs
			// 4, 7 and 2 give lowest 2, highest 7 and a total of 3.
			long total = 0;
			lowest = (SktID)long.MaxValue;
			highest = (SktID)long.MinValue;
			AccumulateIDRange(this, ref total, ref lowest, ref highest);
			if (total == 0) // That means we didn't add any objects
			{
				lowest = highest = (SktID)0;
			}
			return total;
		}

		/// <summary>
		/// Preorder over the object and its descendants; a null object adds nothing.
		/// </summary>
		internal static void AccumulateIDRange(Base obj, ref long total, ref SktID lowest, ref SktID highest)
		{
			if (obj == null)
				return;

			total++;
			if (obj.ID < lowest)
				lowest = obj.ID;
			if (obj.ID > highest)
				highest = obj.ID;

			foreach (Base child in obj.AllChildren())
			{
				AccumulateIDRange(child, ref total, ref lowest, ref highest);
			}
		}

		public virtual void SetDefaults()
		{ }

		#region Copy/Clone -----------------------------------------------

		/// <summary>
		/// Copies the base state of the source object and then its children (all of them, or only the one on the given path).
		/// </summary>
		/// <param name="srcObj"></param>
		/// <param name="pFixup"></param>
		/// <param name="pPath"></param>
		/// <returns></returns>
		protected virtual bool CopyFrom(Base srcObj, Fixup<SktID> pFixup, SktIDPath pPath)
		{
			// Base state, including this object's fixup pair, is recorded before the children are
			// created and copied.
			CopyFromBase(srcObj, pFixup);
			CopyChildren(srcObj, pFixup, pPath);
			return true;
		}

		/// <summary>
		/// A null fixup makes every copied child keep its source ID.
		/// </summary>
		public bool CopyFromKeepIDs(Base srcObj)
		{
			return CopyFrom(srcObj, null, null);
		}

		public bool CopyFromWithNewIDs(Base srcObj, Fixup<SktID> fixup = null)
		{
			// A caller-supplied fixup is not applied here; FixupIDs runs only on a locally made
			// fixup, after the whole tree is copied so every pair is known.
			bool localFixup = fixup == null;
			if (localFixup)
			{
				fixup = new Fixup<SktID>();
			}

			bool retVal = CopyFrom(srcObj, fixup, null);

			if (localFixup)
			{
				FixupIDs(fixup);
			}

			return retVal;
		}

		private void CopyChildren(Base pSrc, Fixup<SktID> pFixup, SktIDPath pPath)
		{
			// Null path indicates copy all children of the source object
			if (pPath == null)
			{
				// A full copy first removes every existing child of this object.
				DeleteAllChildren();

				if (pSrc._childrenByTypeHeads != null)
				{
					foreach (var head in pSrc._childrenByTypeHeads.Values)
					{
						for (Base child = head; child != null; child = child._nextSibOfSameType)
						{
							CopyChild(child, pFixup, pPath);
						}
					}
				}
			}
			else if (IDMethods.IsValid(pPath.GetNext(ID)))
			{
				// In path mode only the child whose ID follows this object's ID on the path is
				// copied, looked up through the source; path copies keep source IDs, so this
				// object's ID is on the path.
				var child = (Base)pSrc.GetByID(pPath.GetNext(ID));
				if (child != null)
				{
					CopyChild(child, pFixup, pPath);
				}
			}
		}

		public bool CopyChildrenByType(Base pSrc, TypeID type)
		{
			return CopyChildrenByType(pSrc, type, null);
		}

		public bool CopyChildrenByType(Base pSrc, TypeID type, Fixup<SktID> pFixup)
		{
			// Only the exact-type list is replaced; children of other types stay.
			DeleteChildrenByExactType(type);

			// With a fixup always present, the copies get fresh IDs.
			if (pFixup == null)
			{
				pFixup = new Fixup<SktID>();
			}

			// Pass null as the path
			if (pSrc._childrenByTypeHeads != null && pSrc._childrenByTypeHeads.TryGetValue(type, out var head))
			{
				for (Base child = head; child != null; child = child._nextSibOfSameType)
				{
					CopyChild(child, pFixup, null);
				}
			}

			return true;
		}

		/// <summary>
		/// Creates a Base-typed object of the source's exact SketchType under this one, with a new
		/// ID when a fixup is given or the source ID without one, then recurses through the virtual
		/// CopyFrom.
		/// </summary>
		private void CopyChild(Base pSrc, Fixup<SktID> pFixup, SktIDPath pPath)
		{
			// ID handling is very strict; a down/upcast here won't cut it.
			Base clone;
			if (pFixup != null)
				clone = Container.CreateObject<Base>(pSrc.SketchType, this);
			else
				clone = Container.CreateObject<Base>(pSrc.SketchType, this, pSrc.ID);

			// recursive call...
			clone.CopyFrom(pSrc, pFixup, pPath);
		}

		private void CopyFromBase(Base srcObj, Fixup<SktID> fixup)
		{
			// Instead of keeping the ID the same we make the dst/src a pair to be fixed later
			fixup?.AddFixup(srcObj.ID, ID);

			// Locks are copied only when the source has some; otherwise any locks already on this
			// object stay.
			if (srcObj._lockedProps != null && srcObj._lockedProps.Count > 0)
			{
				if (_lockedProps != null)
				{
					_lockedProps.Clear();
				}
				else
				{
					_lockedProps = new HashSet<PropID>();
				}

				foreach (var prop in srcObj._lockedProps)
					_lockedProps.Add(prop);
			}

			// Dirty flag, dirty counter and read order follow the source, so the copy reports the
			// same change state.
			_dirty = srcObj._dirty;
			_dirtyCode = srcObj._dirtyCode;
			PreviousReadOrder = srcObj.PreviousReadOrder;
		}

		/// <summary>
		/// Copies into a fresh temporary container with the same type and ID, separate from this
		/// object's container, so the clone and its descendants keep their IDs.
		/// </summary>
		public T CloneKeepIDs<T>() where T : Base
		{
			var manager = Manager.CreateTempContainer();
			var clone = manager.CreateObject<T>(SketchType, ID);
			clone.CopyFrom(this, null, null);
			return clone;
		}

		/// <summary>
		/// Same, but the clone itself has newType while its children keep their source types.
		/// </summary>
		public T CloneKeepIDs<T>(TypeID newType) where T : Base
		{
			var manager = Manager.CreateTempContainer();
			var clone = manager.CreateObject<T>(newType, ID);
			clone.CopyFrom(this, null, null);
			return clone;
		}

		/// <summary>
		/// Goes through CopyFromWithNewIDs, so without a fixup the IDs are remapped at once, and
		/// with one the caller must run FixupIDs.
		/// </summary>
		public T CloneWithNewIDs<T>(Fixup<SktID> fixup = null) where T : Base
		{
			var clone = Manager.CreateTempObject<T>(SketchType);
			clone.CopyFromWithNewIDs(this, fixup);
			return clone;
		}

		/// <summary>
		/// Same, with the clone made in targetManager.
		/// </summary>
		public T CloneWithNewIDs<T>(ObjectsManager targetManager, Fixup<SktID> fixup = null) where T : Base
		{
			var clone = targetManager.CreateTempObject<T>(SketchType);
			clone.CopyFromWithNewIDs(this, fixup);
			return clone;
		}

		/// <summary>
		/// Return a new object along with the object hierarchy above it traced via Parent() to the root.
		/// All objects returned by this method are cloned and kept in a new container, instance specific IDs are maintained.
		/// There will only be a single path in all the children unless the children of this object are cloned as well.
		/// </summary>
		public T CloneUpParentChain<T>(bool cloneChildrenOfThis = false) where T : Base
		{
			var cloneManager = Manager.CreateTempContainer();
			if (cloneChildrenOfThis)
			{
				// Clones this object with its whole subtree, clones the parents as a bare chain,
				// then hangs the subtree clone under the parent's copy and returns the chain's
				// root.
				var clone = CloneKeepIDs<Base>();
				var parent = Parent;

				if (parent == null)
				{
					return (T)clone;
				}

				// parent.CloneUpParentChain returns the root of a cloned chain, in which the
				// parent's copy is then found by ID.
				var parentClone = parent.CloneUpParentChain<T>();

				// add ourselves to our source parents clone
				var parentAsLocalClone = parentClone.GetByID<Base>(parent.ID);
				clone.MoveUnder(parentAsLocalClone);

				return parentClone;
			}

			{
				// Without the subtree flag the clone is a bare chain: the root is cloned with its
				// own ID, and CopyFrom, given the path, copies one child per level down to this
				// object.
				var wantedPath = GetPath();
				var wantedRootId = wantedPath.GetFirst();	// separated so we don't alter the wanted path
				var wantedSource = GetByID(wantedRootId);

				var cloneRoot = cloneManager.CreateObject<Base>(wantedSource.SketchType, wantedSource.ID);
				cloneRoot.CopyFrom(wantedSource, null, wantedPath);
				return (T)cloneRoot;
			}
		}

		#endregion

		#region Bulk Object Methods ---------------------------------------------
		/// <summary>
		/// Base kinds hold no IDs of their own to remap; this only passes the fixup down to every
		/// child.
		/// </summary>
		public virtual void FixupIDs(Fixup<SktID> fixup)
		{
			foreach (Base child in AllChildren())
			{
				child.FixupIDs(fixup);
			}
		}

		/// <summary>
		/// IDs that are missing or not a T are skipped, so the result can be shorter than ids.
		/// </summary>
		public IEnumerable<T> GetByIDs<T>(SktIDs ids) where T : Base
		{
			foreach (SktID id in ids)
			{
				T child = GetByID<T>(id);
				if (child != null)
					yield return child;
			}
		}

		private Base GetByID(SktID id)
		{
			return Container.GetByID(id);
		}

		/// <summary>
		/// The as cast yields null for a wrong type as well as for a missing ID.
		/// </summary>
		public T GetByID<T>(SktID id) where T : Base
		{
			return GetByID(id) as T;
		}

		public bool ObjectWithIDExists(SktID id)
		{
			return Container.ObjectWithIDExists(id);
		}

		#endregion

		#region Serialization -----------------------------------------------

		/// <summary>
		/// Replaces the locked set only when the field is present and non-empty. The text is pairs
		/// like A=1,B=0, split on commas and then on =: A is locked, B is not, and empty pieces,
		/// malformed pairs and names with no PropID are skipped.
		/// </summary>
		public virtual bool Read(InStream stream)
		{
			string strLockedProps = "";
			if (stream.ReadField(SketchTag.ATTR_SKT_FN_LOCK_PROPS, ref strLockedProps))
			{
				if (!string.IsNullOrEmpty(strLockedProps))
				{
					_lockedProps = new HashSet<PropID>();

					var strs = strLockedProps.Split(',');
					foreach (var str in strs)
					{
						if (!string.IsNullOrEmpty(str))
						{
							var propStr = str.Split('=');
							if (propStr.Length == 2)
							{
								string propName = propStr[0];
								PropID id;
								if (GetPropPersistNames().TryGetValue(propName, out id))
								{
									if (propStr[1] == "1")
									{
										_lockedProps.Add(id);
									}
								}
							}
						}
					}
				}
			}

			return true;
		}

		public virtual bool ConvertChildren()
		{
			return true;
		}

		public virtual bool ReadComplete()
		{
			return true;
		}

		/// <summary>
		/// Stops at the first child that reports failure and passes false up.
		/// </summary>
		public virtual bool ConvertClientData()
		{
			foreach (Base child in AllChildren())
			{
				if (!child.ConvertClientData())
					return false;
			}
			return true;
		}

		public virtual void ConvertFromPrevLoss()
		{
			foreach (Base child in AllChildren())
			{
				child.ConvertFromPrevLoss();
			}
		}

		public virtual void Write(OutStream stream)
		{
			// The ID and read order are written for every object; locks follow only when there are
			// any.
			stream.WriteField(SketchTag.ATTR_SKT_FN_ID, "SKT", (long)ID, true);
			stream.WriteField(SketchTag.ATTR_SKT_FN_PREV_READ_ORDER, PreviousReadOrder);

			var propIDByName = GetPropIDByPersistName();
			if (_lockedProps != null)
			{
				string strLockedProps = "";
				foreach (var prop in _lockedProps)
				{
					string propStr;
					if (propIDByName.TryGetValue(prop, out propStr))
					{
						// Each lock adds name=1 and a comma, so two locks give A=1,B=1, with a
						// trailing comma that Read skips; locked IDs without a persist name are
						// left out.
						strLockedProps = $"{strLockedProps}{propStr}=1,";
					}
				}

				if (!string.IsNullOrEmpty(strLockedProps))
				{
					stream.WriteField(SketchTag.ATTR_SKT_FN_LOCK_PROPS, strLockedProps);
				}
			}
		}

		public virtual bool IncludeInFIFWrite()
		{
			return false;
		}

		#endregion

		/// <summary>
		/// The object's extent; dp, when given, is the view it is shown in (the kinds that hide in
		/// some views override this). Here: the bounds of its polygon, if it has one, else empty.
		/// </summary>
		public virtual BoundingCube GetBoundingCube(DisplayParams dp = null)
		{
			// Objects that are not IHasPolygon, or whose polygon is null or has no points, give
			// BoundingCube.Empty; dp is not used here.
			Polygon poly = (this as IHasPolygon)?.GetPolygon();
			return poly != null && poly.Count > 0 ? poly.GetBoundingCube() : BoundingCube.Empty;
		}

		/// <summary>
		/// Stores each object's extent by ID, overwriting any earlier entry for that ID.
		/// </summary>
		public static void GetBoundingCubes<T>(IEnumerable<T> objs, Dictionary<SktID, BoundingCube> cache) where T : Base
		{
			foreach (var obj in objs)
			{
				var cube = obj.GetBoundingCube(null);
				cache[obj.ID] = cube;
			}
		}

		public virtual int PlanSelect(DisplayParams dp, PointD pt, SelectionRecord record = null)
		{
			return 0;
		}

		public virtual void SelectBuddies(Bases buddies, DisplayParams dp, PointD pt)
		{ }

		/// <summary>
		/// Returns 1 with the hit point and ray parameter t when the ray from nearPt to farPt meets
		/// the render list, else 0; the list is created if missing.
		/// </summary>
		public virtual int CameraSelect(DisplayParams dp, PointD nearPt, PointD farPt, out PointD intersectPt, out double t)
		{
			if (!RenderList.RayIntersects(nearPt, farPt, out intersectPt, out t))
				return 0;

			return 1;
		}

		public virtual int PlanSelect(DisplayParams dp, Rect rect)
		{
			return 0;
		}

		/// <summary>
		/// Nothing can be selected while the view has VIEW_UNSET on; lblDisplay is not consulted in
		/// the base.
		/// </summary>
		public virtual bool CanSelect(DisplayParams dp)
		{
			return !dp.view.IsDisplayFlagOn(DisplayFlags.VIEW_UNSET);
		}

		public virtual bool CanSelect(DisplayParams dp, bool lblDisplay)
		{
			return !dp.view.IsDisplayFlagOn(DisplayFlags.VIEW_UNSET);
		}

		#region Displaying

		/// <summary>
		/// Base display passes straight to every child, as ElevationDisplay does below.
		/// </summary>
		public virtual void SkyNetDisplay(DisplayParams dp)
		{
			foreach (Base child in AllChildren())
			{
				child.SkyNetDisplay(dp);
			}
		}

		public virtual void ElevationDisplay(DisplayParams dp)
		{
			foreach (Base child in AllChildren())
			{
				child.ElevationDisplay(dp);
			}
		}

		private static void PlanDisplayBase(DisplayParams dp)
		{
		}

		public virtual bool SortPlanDisplay => false;

		/// <summary>
		/// Children without SortPlanDisplay draw first, in AllChildren order; those with it are
		/// gathered and drawn after the rest, by SortOrder then ID. The extra list is created only
		/// when such a child exists.
		/// </summary>
		public virtual void PlanDisplay(DisplayParams dp)
		{
			PlanDisplayBase(dp);

			List<Base> sortPlan = null;
			foreach (Base child in AllChildren())
			{
				if (child.SortPlanDisplay)
				{
					if (sortPlan == null)
					{
						sortPlan = new List<Base>();
					}
					sortPlan.Add(child);
				}
				else
				{
					child.PlanDisplay(dp);
				}
			}

			if (sortPlan != null)
			{
				sortPlan.Sort(
					(base1, base2) =>
					{
						// SortOrder 2 with ID 5, SortOrder 1 with ID 9 and SortOrder 1 with ID 3
						// draw as IDs 3, 9, 5.
						var orderCompare = base1.SortOrder.CompareTo(base2.SortOrder);
						if (orderCompare != 0)
						{
							return orderCompare;
						}
						return base1.ID.CompareTo(base2.ID);
					});

				foreach (var child in sortPlan)
				{
					child.PlanDisplay(dp);
				}
			}
		}


		public virtual void CameraDisplay(DisplayParams dp)
		{
			CamerasDisplayChildren(dp);
		}

		/// <summary>
		/// Resets each child's was-rendered flag before displaying it; the RenderList property
		/// creates the list if missing.
		/// </summary>
		protected virtual void CamerasDisplayChildren(DisplayParams dp)
		{
			foreach (Base child in AllChildren())
			{
				child.RenderList.ResetWasRenderedResetFlag();
				child.CameraDisplay(dp);
			}
		}
		#endregion

		#region Moving/Transforms ----------------------------------------------

		public virtual bool GetEditHandleInfos(DisplayParams dp, EHInfos ehInfos)
		{
			return false;
		}

		public virtual bool GetEditHandlePt(DisplayParams dp, SKT_EH_TYPE_ID ehType, int ehID, out PointD pt)
		{
			pt = PointD.Origin;
			return false;
		}

		/// <summary>
		/// Draws the object once with MUST_DISPLAY_UNFILLED or MUST_NOT_DISPLAY_UNFILLED set, then
		/// restores the saved flags. Only plan and elevation views draw; ehType and ehID are not
		/// used here.
		/// </summary>
		public virtual void Highlight(DisplayParams dp, SKT_EH_TYPE_ID ehType, int ehID, bool hilite)
		{
			uint SaveDispFlags = dp.dispFlags;

			// We want to set these display flags so that this object is drawn in the highlight color, even though this is 
			// not actually the same highlight as the standard highlight.
			SktMath.SetFlag(ref dp.dispFlags, hilite ? DisplayFlags.MUST_DISPLAY_UNFILLED : DisplayFlags.MUST_NOT_DISPLAY_UNFILLED);
			switch (dp.view.Type)
			{
				case View.ViewType.Plan:
					PlanDisplay(dp);
					break;
				case View.ViewType.Elevation:
					ElevationDisplay(dp);
					break;
			}

			// Restoring the saved value keeps the flag from leaking into later drawing with the
			// same dp.
			dp.dispFlags = SaveDispFlags;
		}

		public void Transform(Transform transform)
		{
			Transform(transform, null);
		}

		/// <summary>
		/// Applies the transform to each child, pairing it with the object of the same ID found
		/// through pSource when one is given, else null.
		/// </summary>
		public virtual void Transform(Transform transform, Base pSource)
		{
			foreach (var child in AllChildren())
			{
				Base otherChild = null;
				if (pSource != null)
				{
					otherChild = pSource.GetByID<Base>(child.ID);
				}
				child.Transform(transform, otherChild);
			}
		}

		#endregion

		/// <summary>
		/// Builds before BUILD_NUM_ENUMERATE_CHILDREN_IN_SECRET_ORDER visit children sorted by
		/// ComparePreviousReadOrder; later builds use plain AllChildren order.
		/// </summary>
		public virtual void TestingSnapShot(ISnapShot snapShotDoc)
		{
			IEnumerable<Base> kids;

			if (BuildNumber < SketchBuildNumberEnum.BUILD_NUM_ENUMERATE_CHILDREN_IN_SECRET_ORDER)
			{
				var sortedChildren = new Bases(AllChildren());
				sortedChildren.Sort(ComparePreviousReadOrder);
				kids = sortedChildren;
			}
			else
				kids = AllChildren();

			foreach (Base child in kids)
			{
				child.TestingSnapShot(snapShotDoc);
			}
		}

		#region XML creation -----------------------------------------------

		/// <summary>
		/// Base kinds add nothing themselves and pass the call to each child.
		/// </summary>
		public virtual void CreatbrimeRelXMLData(XmlDocument doc, XmlElement parent, bool roofAnnot, bool wireAreas)
		{
			foreach (Base child in AllChildren())
			{
				child.CreatbrimeRelXMLData(doc, parent, roofAnnot, wireAreas);
			}
		}

		/// <summary>
		/// Appends a GROUP element with the name and the type's persist name, plus an empty
		/// SKETCH_VARS child when asked; varsEle is that child or null.
		/// </summary>
		public static XmlElement CreatbrimeRelXMLDataGroupEle(XmlDocument doc, XmlElement parent, string name, TypeID skType, bool addVarsEle, out XmlElement varsEle)
		{
			var currGroup = doc.CreateElement("GROUP");
			parent.AppendChild(currGroup);
			currGroup.WriteAttribute("name", name);

			var currType = GetPersistName(skType);
			currGroup.WriteAttribute("sketchObjectType", currType);
			// Add sketch_vars under the group, if requested.
			if (addVarsEle)
			{
				var currVars = doc.CreateElement("SKETCH_VARS");
				currGroup.AppendChild(currVars);
				varsEle = currVars;
			}
			else
			{
				varsEle = null;
			}
			return currGroup;
		}
		#endregion

		/// <summary>
		/// Registers each instantiable type's persist name and two UI resource keys. Dictionary.Add
		/// throws on a repeated TypeID or upper-cased persist name, so each must be unique, while
		/// UI keys may repeat, as the three wire-frame types share one.
		/// </summary>
		private static void FillTypeInfo()
		{
			void AddToLookup(TypeID typeID, string persistName, string uiName, string uiNamePlural)
			{
				var typeInfo = new BaseTypeInfo(typeID, persistName, uiName, uiNamePlural);
				_typeInfoFromID.Add(typeInfo.TypeID, typeInfo);
				_typeInfoFromPersistName.Add(typeInfo.PersistName.ToUpper(), typeInfo);				
			}

			_typeInfoFromID = new Dictionary<TypeID, BaseTypeInfo>();
			_typeInfoFromPersistName = new Dictionary<string, BaseTypeInfo>();

			AddToLookup(TypeID.Document,			"Document",		"SKDOC_DOCUMENT",			"SKDOC_DOCUMENTS");
			AddToLookup(TypeID.Structure,			"Structure",	"SKSTRUCT_STRUCTURE",		"SKSTRUCT_STRUCTURES");
			AddToLookup(TypeID.Level,				"Level",		"SKLEVEL_LEVEL",			"SKLEVEL_LEVELS");
			AddToLookup(TypeID.Room,				"Room",			"SKROOM_ROOM",				"SKROOM_ROOMS");
			AddToLookup(TypeID.Wall,				"Wall",			"SKWALL_WALL",				"SKWALL_WALLS");
			AddToLookup(TypeID.ExteriorSurface,		"ExteriorSurface",	"SKWALL_EXTERIOR",	"SKWALL_EXTERIORS");
			AddToLookup(TypeID.LevelVertex,			"LevelVertex",	"SKLVLVX_VERTEX",			"SKLVLVX_VERTICES");
			AddToLookup(TypeID.Staircase,			"Staircase",	"SKSTCASE_STAIRCASE",		"SKSTCASE_STAIRCASES");
			AddToLookup(TypeID.WallOpening,			"WallOpening",	"SKWOPEN_WALL_OPENING",		"SKWOPEN_WALL_OPENINGS");

			AddToLookup(TypeID.PeakedCeiling,		"PeakedCeiling","SKSTDROOF_STANDARD_ROOF",	"SKSTDROOF_STANDARD_ROOFS");
			AddToLookup(TypeID.SlopedCeiling,		"SlopedCeiling","SKSHEDROOF_SHED_ROOF",		"SKSHEDROOF_SHED_ROOFS");
			AddToLookup(TypeID.AtticCeiling,		"AtticCeiling",	"SKATTICCEILING_ATTIC_CEILING", "SKATTICCEILING_ATTIC_CEILINGS");

			AddToLookup(TypeID.Roof2FP,				"RoofFP",			"",					"");			
			AddToLookup(TypeID.StdRoof2,			"Roof",			"ROOF_LOWERCASE",	"ROOFS_LOWERCASE");
			AddToLookup(TypeID.Lbl,					"Label",		"SKLABEL_TEXT_ANNOTATION",	"SKLABEL_TEXT_ANNOTATIONS");
			AddToLookup(TypeID.Sector,				"Sector",		"REFERENCE_AREA",	"REFERENCE_AREAS");
			AddToLookup(TypeID.SectorWall,			"SectorWall",	"SKSWALL_SECTOR_EDGE",			"SKSWALL_SECTOR_EDGES");
			AddToLookup(TypeID.AnnoLineNew,			"AnnotationLine",	"ANNOLINE_LINE",			"ANNOLINE_LINES");
			AddToLookup(TypeID.AnnoArrow,			"Arrow",		"ANNOARROW_ARROW",			"ANNOARROW_ARROWS");
			AddToLookup(TypeID.AnnoRectNew,			"AnnotationRect",	"ANNORECT_RECT",			"ANNORECT_RECTS");
			AddToLookup(TypeID.AnnoRectImageInspection,	"AnnotationRectImgInspection",	"ANNORECT_RECT_II",			"ANNORECT_RECTS_II");
			AddToLookup(TypeID.AnnoEllipse,			"AnnotationEllipse",	"ANNOELLIPSE_ELLIPSE",		"ANNOELLIPSE_ELLIPSES");
			AddToLookup(TypeID.AnnoFreeForm,		"AnnotationFreeForm",	"ANNO_FREE_FORM",			"ANNO_FREE_FORMS");
			AddToLookup(TypeID.Photo,				"PhotoPOV",		"SKPHOTPV_DIGITAL_IMAGE",			"SKPHOTPV_DIGITAL_IMAGES");
			AddToLookup(TypeID.RefPoint,			"RefPoint",		"SKREFPT_REFERENCE_POINT",	"SKREFPT_REFERENCE_POINTS");
			AddToLookup(TypeID.RefLine,				"RefLine",		"SKREFLINE_REFERENCE_LINE",	"SKREFLINE_REFERENCE_LINES");
			AddToLookup(TypeID.RefLineGeom,			"RefLineGeom",	"",							"");
			AddToLookup(TypeID.ObjectBuilder,		"ObjectBuilder","SKOBJECTBUILDER_OBJECT",	"SKOBJECTBUILDER_OBJECTS");
			AddToLookup(TypeID.ObjectBuilderGeom,	"ObjectBuilderGeom",	"",					"");
			
			AddToLookup(TypeID.SView,				"View",			"SKVIEW_VIEW",				"SKVIEW_VIEWS");
			AddToLookup(TypeID.DocumentPrefsOld,	"DocumentPrefs","",							"");

			AddToLookup(TypeID.PasteInfo,			"PasteInfo",	"",					"");
			AddToLookup(TypeID.SnapLine,			"SnapLine",		"SKSNAPLINE_SNAP_LINE",		"SKSNAPLINE_SNAP_LINES");
			AddToLookup(TypeID.RoofRidge,			"RoofRidge",	"",					"");
			AddToLookup(TypeID.Roof2HipEnd,			"RoofHipEnd",	"",					"");

			AddToLookup(TypeID.LineItemPasteInfo,	"LineItemPasteInfo","",				"");

			AddToLookup(TypeID.Item,				"Item",				"SKITEM_ITEM", "SKITEM_ITEMS");
			AddToLookup(TypeID.WallSurface,			"WallSurface",		"SKWSURF_WALL_SURFACE", "SKWSURF_WALL_SURFACES");

			AddToLookup(TypeID.RoofWall,			"RoofWall",			"ROOF_WALL", "ROOF_WALLS");

			AddToLookup(TypeID.Deck,				"Deck",				"DECK", "DECKS");

			AddToLookup(TypeID.RailingWall,			"RailingWall",		"SKSWALL_RAILING_EDGE", "SKSWALL_RAILING_EDGES");

			AddToLookup(TypeID.StaircaseWall,		"StaircaseWall",	"STAIRCASE_WALL","STAIRCASE_WALL_PLURAL");

			AddToLookup(TypeID.Fence,				"Fence",			"FENCE", "FENCE_PLURAL");

			AddToLookup(TypeID.SharedHandrailProps,	"HandrailProps",	"", "");
			AddToLookup(TypeID.SharedBalusterProps,	"BalusterProps",	"", "");

			AddToLookup(TypeID.RoofWireFrameGroup,	"RoofWireFrameGroup",	"SKROOF_WIRE_FRAME",	"SKROOF_WIRE_FRAMES");
			AddToLookup(TypeID.RoofWireFrame2,		"RoofWireFrame2",		"SKROOF_WIRE_FRAME",	"SKROOF_WIRE_FRAMES");
			AddToLookup(TypeID.RoofWireFrame,		"RoofWireFrame",		"SKROOF_WIRE_FRAME",	"SKROOF_WIRE_FRAMES");
			AddToLookup(TypeID.RoofWireLine,		"RoofWireLine",			"ROOF_WIRE_LINE",		"ROOF_WIRE_LINE_PLURAL");
			AddToLookup(TypeID.RoofWirePoint,		"RoofWirePoint",		"",						"");
			AddToLookup(TypeID.RoofWireCorrespondence, "RoofWireCorrespondence", "",				"");
			AddToLookup(TypeID.RoofWireCorrespondencePoint, "RoofWireCorrespondencePoint", "",		"");
			AddToLookup(TypeID.RoofWireFace,		"RoofWireFace",			"ROOF_WIRE_FACE",		"ROOF_WIRE_FACE_PLURAL");
			AddToLookup(TypeID.RoofWireHole,		"RoofWireHole",			"",						"");

			AddToLookup(TypeID.WireArea,			"WireArea",				"WIRE_AREA",			"WIRE_AREA_PLURAL");

			AddToLookup(TypeID.LevelSlice,			"LevelSlice",			"REFERENCE_AREA",		"REFERENCE_AREAS");

			AddToLookup(TypeID.RoofLine,			"RoofLine",				"SKT_ROOF_LINE",		"SKT_ROOF_LINES");
			AddToLookup(TypeID.MaterialGroupSketchObject, "MaterialGroupSketchObject",	"MATERIAL_GROUP_SKETCH_OBJECT",	"MATERIAL_GROUP_SKETCH_OBJECTS");
			AddToLookup(TypeID.CoveringCutSketchObject, "CoveringCutSketchObject",		"COVERING_CUT_SKETCH_OBJECT",	"COVERING_CUT_SKETCH_OBJECTS");
			AddToLookup(TypeID.CoveringCutPolyOnRollDoodad, "CoveringCutPolyOnRollDoodad",	"COVERING_CUT_ON_ROLL_DOODAD",	"COVERING_CUT_ON_ROLL_DOODADS");
			AddToLookup(TypeID.CoveringCutPolyInRoomDoodad, "CoveringCutPolyInRoomDoodad",	"COVERING_CUT_IN_ROOM_DOODAD",	"COVERING_CUT_IN_ROOM_DOODADS");

			AddToLookup(TypeID.ExteriorLoop,		"ExteriorLoop",			"EXTERIOR_LOOP",		"EXTERIOR_LOOPS");

			AddToLookup(TypeID.CustomReportGroup,	"CustomReportGroup",	"CUSTOM_REPORT_GROUP",	"CUSTOM_REPORT_GROUPS");

			AddToLookup(TypeID.CustomShape,			"CustomShape",					"CUSTOM_SHAPE",						"CUSTOM_SHAPES");
			AddToLookup(TypeID.DamagedAreaShape,	"DamagedAreaShape",				"DAMAGED_AREA_SHAPE",				"DAMAGED_AREA_SHAPES");
			AddToLookup(TypeID.MaterialShape,		"MaterialShape",				"SKMATERIAL_SHAPE",					"SKMATERIAL_SHAPES");
			AddToLookup(TypeID.RefShape,			"RefShape",						"SKREFSHAPE",						"SKREFSHAPES");
			AddToLookup(TypeID.AffectedArea,		"AffectedArea",					"SKAFFECTED_AREA",					"SKAFFECTED_AREAS");
			AddToLookup(TypeID.WaterMitigationZone, "WaterMitigationZone",			"WATER_MITIGATION_ZONE", "WATER_MITIGATION_ZONES");
			// Types that others derive from; the by-type queries and deletes consult it to choose
			// between an exact lookup and a scan with IsA.
			_typesThatAreInheritedFrom = new TypeIDs(
				TypeID.Base,
				TypeID.AnnoLineNew,
				TypeID.AnnoRectNew,
				TypeID.CoveringCutDoodad,
				TypeID.CustomShape,
				TypeID.Dimensioned,
				TypeID.Doodad,
				TypeID.DoodadLines,
				TypeID.EditableDoodad,
				TypeID.Group,
				TypeID.Labeled,
				TypeID.Room,
				TypeID.Roof2,
				TypeID.RoofWireFrame,
				TypeID.Sector,
				TypeID.Shape,
				TypeID.SharedHandrailProps,
				TypeID.Wall,
				TypeID.WallBase,
				TypeID.WireArea,
				TypeID.RefShape,
				TypeID.AffectedArea
				);
		}

		// persistName is case insensitive
		public static TypeID GetTypeID(string persistName, bool checkIllegal = true)
		{
			// Upper-casing matches the keys stored by FillTypeInfo; an unknown name gives
			// TypeID.None.
			if (_typeInfoFromPersistName.TryGetValue(persistName.ToUpper(), out var type))
			{
				return type.TypeID;
			}

			return TypeID.None;
		}

		/// <summary>
		/// Unregistered types give an empty string.
		/// </summary>
		public static string GetPersistName(TypeID type)
		{
			if (_typeInfoFromID.TryGetValue(type, out var bti))
			{
				return bti.PersistName;
			}

			return "";
		}

		/// <summary>
		/// True only for types registered in FillTypeInfo.
		/// </summary>
		public static bool CanInstantiate(TypeID type)
		{
			return _typeInfoFromID.ContainsKey(type);
		}

		/// <summary>
		/// Resolves the stored resource key through RC; an unregistered type returns an empty
		/// string without any lookup.
		/// </summary>
		public static string GetUIName(TypeID type)
		{
			if (_typeInfoFromID.TryGetValue(type, out var bti))
			{
				return RC.GetStr(bti.UIName);
			}
			return "";
		}

		public static string GetUINamePlural(TypeID type)
		{
			if (_typeInfoFromID.TryGetValue(type, out var bti))
			{
				return RC.GetStr(bti.UINamePlural);
			}
			return "";
		}

		/// <summary>
		/// Picks a confirmation message by comparing the upper-cased type name with upper-cased
		/// resource strings; a count above one uses the plural text with the count. A name that
		/// matches none leaves msg as passed in.
		/// </summary>
		public static void BuildMessageStr(ref string msg, string typeName, int count)
		{
			bool plural = count > 1;

			typeName = typeName.ToUpper();

			// Now create the confirmation message string.
			if (typeName == RC.GetStr("LEVEL").ToUpper())
			{
				msg = plural ? RC.GetStr("CONFIRM_DELETE_MULT_LEVELS", count) : RC.GetStr("CONFIRM_DELETE_LEVEL");
			}
			else if (typeName == RC.GetStr("ROOM").ToUpper())
			{
				msg = plural ? RC.GetStr("CONFIRM_CUT_MULT_ROOMS_NONSTD_CEILING", count) : RC.GetStr("CONFIRM_CUT_ROOM_NONSTD_CEILING");
			}
			else if (typeName == RC.GetStr("SKTMPLAT_TEMPLATE").ToUpper())
			{
				msg = plural ? RC.GetStr("CONFIRM_DELETE_MULT_TEMPLATES", count) : RC.GetStr("CONFIRM_DELETE_TEMPLATE");
			}
			else if (typeName == RC.GetStr("SKVIEW_VIEW").ToUpper())
			{
				msg = plural ? RC.GetStr("CONFIRM_DELETE_MULT_VIEWS", count) : RC.GetStr("CONFIRM_DELETE_VIEW");
			}
		}

		#region Properties ------------------------------------

		/// <summary>
		/// Add properties common to all objects (id and type) that are shown in the debug menu
		/// </summary>
		public virtual void GetProperties(Properties props)
		{
			// ID and Type are listed only with the debug menu on and DEBUG_IDS set on the internal
			// working view.
			if (HostSettings.Debug_ShowSketchDebugMenu)
			{
				var doc = Document;
				if (doc != null)
				{
					var view = doc.GetView("--Internal Working View--");
					if (view != null && view.IsDebugFlagOn(DEBUG_FLAGS.DEBUG_IDS))
					{
						AddProperty(PropID.ID, props);
						AddProperty(PropID.Type, props);
					}
				}
			}
		}

		/// <summary>
		/// Write the sketch property into the property struct, dervied classes should call this after handling their properties to add the common ones.
		/// </summary>
		public virtual bool GetProperty(PropID id, Property prop)
		{
			// Fills the properties every object answers; false for any other ID tells the caller
			// the property was not handled.
			switch (id)
			{
				case PropID.ID:
					prop.SktIDValue = ID;
					break;
				case PropID.Type:
					prop.Value = SketchType;
					prop.AddOption(SketchType, SysCore.StringToTitle(UIName));
					break;
				case PropID.COLOR:
					prop.Value = SysCore.STDCOLOR_BLACK;
					break;
				case PropID.TEXTUREID:
					prop.Value = 0;
					break;
				case PropID.RenderMaterial:
					prop.Value = null;
					break;
				default:
					return false;
			}

			return true;
		}

		/// <summary>
		/// Set an identified single sketch property value into this object
		/// </summary>
		public virtual Result SetProperty(Property prop, ref UpdateType updateFlags, Properties dependentProps)
		{
			// The base accepts the three render properties without storing anything; any other ID
			// reports RC_PROPERTY_NOT_FOUND.
			Result Res;
			switch (prop.ID)
			{
				case PropID.TEXTUREID:
				case PropID.COLOR:
				case PropID.RenderMaterial:
					Res = new Result(ResultCodes.RC_OK);
					break;
				default:
					Res = new Result(ResultCodes.RC_PROPERTY_NOT_FOUND);
					break;
			}
			return Res;
		}

		// Lets you return an invalid color if the desired fillColor should be ignored due to a valid texture selection
		public static int DefaultFillColorIfNoTexture(DrawingProps drawProp, int textureId)
		{
			// Any non-zero texture makes the color invalid so the texture is used; zero gives the
			// draw prop's fill color.
			if (textureId != 0)
				return SysCore.InvalidColor;
			return DrawProps.GetDrawProp(drawProp).FillColor;
		}

		public static int DefaultLineColorIfNoTexture(DrawingProps drawProp, int textureId)
		{
			if (textureId != 0)
				return SysCore.InvalidColor;
			return DrawProps.GetDrawProp(drawProp).LineColor;
		}

		/// <summary>
		/// Add a property and populate it.
		/// </summary>
		/// <param name="id">Property id</param>
		/// <param name="props">Properties list to add it to. If it returns false then the property is not added.</param>
		/// <returns>Property to allow modifications from calling code.</returns>
		protected Property AddProperty(PropID id, Properties props)
		{
			// A property the object does not answer is returned but not added to props.
			var prop = new Property(id, GetIsMetric());
			if (!GetProperty(id, prop))
				return prop;
			props.Add(prop);
			return prop;
		}

		/// <summary>
		/// Add a property and populate it.
		/// </summary>
		/// <param name="id">Property id</param>
		/// <param name="name">UI name to assign to the property, useful for VariablesStructural, use only once per property on a given single object.</param>
		/// <param name="parent">Parent property if present</param>
		/// <param name="props">Properties list to add it to. If it returns false then the property is not added.</param>
		/// <returns>Property to allow modifications from calling code.</returns>
		protected DataDrivenProperty AddDataDrivenProperty(PropID id, string name, DataDrivenProperty parent, Properties props)
		{
			// A null props list gives null.
			if (props == null) return null;
			var prop = new DataDrivenProperty(id, GetIsMetric(), parent) {UIName = name};
			if (!GetProperty(id, prop))
				return prop;
			props.Add(prop);
			return prop;
		}

		/// <summary>
		/// Set the appropriate draw props based on the display flags (not selected, filled, selected etc.) into this objects constructed render engine.
		/// </summary>
		/// <param name="dp"></param>
		/// <param name="normalID">The draw prop that represents an unspecial flag was set</param>
		/// <param name="rft">Fill render flag to use when calling rl.RenderFill</param>
		protected void StandardSetDrawProps(DisplayParams dp, DrawingProps normalID, out RenderFillType rft)
		{
			StandardSetDrawProps(dp, normalID, out rft, out var drawPropChanged);
		}

		/// <summary>
		/// Flag tests run in priority order and the first match chooses the draw prop. Fill type
		/// starts as outline; MUST_DISPLAY_FILLED, MUST_DISPLAY_SELECTED and VIEW_UNSET switch it
		/// to fill, and MUST_DISPLAY_UNFILLED or MUST_DISPLAY_DIM lower fill alpha to 128. Zone
		/// color replaces the fill only when no case changed the draw prop.
		/// </summary>
		protected void StandardSetDrawProps(DisplayParams dp, DrawingProps normalID, out RenderFillType rft, out bool drawPropChanged)
		{
			var drawProp = normalID;
			bool violation = false;

			rft = RenderFillType.RFT_OUTLINE;
			dp.engine.SetFillAlpha(255);

			// Check in most to least priority order
			if (SktMath.IsFlagOn(dp.dispFlags, DisplayFlags.MUST_DISPLAY_UNFILLED))
			{
				drawProp = DrawingProps.BACKGROUND;
				drawPropChanged = true;
				violation = true;
				dp.engine.SetFillAlpha(128);
			}
			else if (SktMath.IsFlagOn(dp.dispFlags, DisplayFlags.MUST_DISPLAY_FILLED))
			{
				drawProp = DrawingProps.HIGHLIGHT;
				drawPropChanged = true;
				rft = RenderFillType.RFT_FILL;
			}
			else if (SktMath.IsFlagOn(dp.dispFlags, DisplayFlags.MUST_DISPLAY_SELECTED))
			{
				drawProp = DrawingProps.SELECTED;
				drawPropChanged = true;
				rft = RenderFillType.RFT_FILL;
			}
			else if (SktMath.IsFlagOn(dp.dispFlags, DisplayFlags.MUST_DISPLAY_DIM))
			{
				// Display dimmed
				drawProp = DrawingProps.UNDERLAY;
				drawPropChanged = true;
				violation = true;
				dp.engine.SetFillAlpha(128);
			}
			else if (SktMath.IsFlagOn(dp.dispFlags, DisplayFlags.MUST_DISPLAY_PERM))
			{
				drawProp = DrawingProps.HIGHLIGHT;
				drawPropChanged = true;
				violation = true;
			}
			else if (SktMath.IsFlagOn(dp.dispFlags, DisplayFlags.MUST_DISPLAY_PERM_CONTRAST))
			{
				drawProp = DrawingProps.HIGHLIGHT;
				drawPropChanged = true;
				violation = true;
			}
			else if (SktMath.IsFlagOn(dp.dispFlags, DisplayFlags.MUST_DISPLAY_TEMP))
			{
				drawProp = DrawingProps.TEMP;
				drawPropChanged = true;
				violation = true;
			}
			else if (SktMath.IsFlagOn(dp.dispFlags, DisplayFlags.MUST_DISPLAY_TEMP_CONTRAST))
			{
				drawProp = DrawingProps.TEMP;
				drawPropChanged = true;
				violation = true;
			}
			else if (SktMath.IsFlagOn(dp.dispFlags, DisplayFlags.MUST_DISPLAY_PERM_VERY_CONTRAST))
			{
				drawProp = DrawingProps.SELECTED;
				drawPropChanged = true;
				violation = true;
			}
			else if (SktMath.IsFlagOn(dp.dispFlags, DisplayFlags.MUST_DISPLAY_TEMP_VERY_CONTRAST))
			{
				drawProp = DrawingProps.SELECTED;
				drawPropChanged = true;
				violation = true;
			}
			else if (dp.view.IsObjSelected(ID))
			{
				// Display selected
				drawProp = DrawingProps.SELECTED;
				drawPropChanged = true;
				violation = true;
			}
			else if (dp.view.IsDisplayFlagOn(DisplayFlags.VIEW_UNSET))
			{
				// Display dimmed
				drawProp = DrawingProps.SELECTED;
				drawPropChanged = true;
				rft = RenderFillType.RFT_FILL;
			}
			else
			{
				drawPropChanged = false;
			}

			// Because && binds before ||, the PLAN_OUTLINE view flag sets fill on its own, while
			// MUST_NOT_DISPLAY_FILLED does so only when no violation case matched.
			if (!violation &&
				SktMath.IsFlagOn(dp.dispFlags, DisplayFlags.MUST_NOT_DISPLAY_FILLED) ||
				dp.view.IsDisplayFlagOn(ViewDisplayFlags.PLAN_OUTLINE))
			{
				rft = RenderFillType.RFT_FILL;
			}

			DrawProps.GetDrawProp(drawProp).SetProps(dp.engine);

			if (ShouldDrawWithZoneColor() && !drawPropChanged)
			{
				dp.engine.SetFillColor(GetZoneColor());
			}
		}

		// Determines whether this property is valid in the current editing context
		public virtual bool IsValidProperty(Property prop)
		{
			return IsValidBaseProperty(prop);
		}

		/// <summary>
		/// Only ID and Type are known here, and only under the same debug conditions as
		/// GetProperties; every other property is invalid unless a derived kind accepts it.
		/// </summary>
		protected bool IsValidBaseProperty(Property prop)
		{
			if (prop == null)
				return false;

			var bRet = false;
			switch (prop.ID)
			{
				case PropID.ID:
				case PropID.Type:
					// handled in base only
					if (HostSettings.Debug_ShowSketchDebugMenu)
					{
						var doc = Document;
						if (doc != null)
						{
							var view = doc.GetView("--Internal Working View--");
							if (view != null && view.IsDebugFlagOn(DEBUG_FLAGS.DEBUG_IDS))
							{
								bRet = true;
							}
						}
					}
					break;
			}

			return bRet;
		}

		protected virtual bool IsPropertyReadOnly(Property prop)
		{
			return false;
		}

		public bool IsOn(Spec specification)
		{
			if (!(Container.Top is Document doc))
			{
				return false;
			}
			return IsOn(specification, doc);
		}

		/// <summary>
		/// Each Spec reads one document, host or feature setting; unlisted ones are off, and
		/// UsbrimeRelRoofTransitionVars is always off in portal mode.
		/// </summary>
		public bool IsOn(Spec specification, Document doc)
		{
			switch (specification)
			{
				case Spec.UsbrimeRelRoofTransitionVars:
					if (SysCore.IsPortalMode)
						return false;
					return doc.UsbrimeRelRoofTransitionVars;
				case Spec.RoofsExcludeUngroupedValleys:
					return doc.RoofsExcludeUngroupedValleys;
				case Spec.ShowRoomAreas:
					return Host.HasFeature(ClientFeature.ShowRoomAreas);
				case Spec.AllowHidePerLevelMeasurements:
					return Host.HasFeature(ClientFeature.CF_SHOW_PER_LEVEL_MEASUREMENTS);
				case Spec.UseCorrectFlopTransform1:
					return doc.BuildNumber >= SketchBuildNumberEnum.BUILD_NUM_CORRECT_FLOP_TRANSFORM;
				case Spec.AllowCustomReportGroups:
					return true;
				case Spec.HideAerialSketchTab:
					return !Host.HasFeature(ClientFeature.AerialImageryTools) && doc.EstimateAerialSketchCount == 0;
				case Spec.NewFeature_ImageInspectionElevations:
					return doc.AllowImageInspectionElevationsMode 
					       || (string)CoolNewFeatures.GetRegisterValue("imgInspExtMode") == "1" ;
				default:
					return false;
			}
		}

		#endregion

		#region Properties
		// Respectively UI name, all plural UI names
		public string PersistName => GetPersistName(SketchType);

		public string UIName => GetUIName(SketchType);

		public string UINamePlural => GetUINamePlural(SketchType);
		#endregion

		#region Dependent Props
		public virtual bool Dirty
		{
			get => _dirty;
			set => _dirty = value;
		}

		public uint GetDirtyCode()
		{
			return _dirtyCode;
		}

		public void MarkDirtyCode()
		{
			_dirtyCode++;
		}

		public virtual void InitializeFromUserPrefs(Document host, bool limitPrefsForImport = false)
		{
		}
		#endregion

		#region Manipulation

		public virtual bool HasPropertiesHotspot()
		{
			return false;
		}

		public virtual bool HasMoveHotspot()
		{
			return false;
		}

		/// <summary>
		/// Validates prop together with the others by adding it for the call and removing it
		/// afterwards, leaving props as it was.
		/// </summary>
		public virtual Result ArePropertyValuesValid(Property prop, Properties props)
		{
			props.Add(prop);
			var result = ArePropertyValuesValid(props);
			props.Remove(prop);
			return result;
		}

		public virtual Result ArePropertyValuesValid(Properties props)
		{
			return new Result(ResultCodes.RC_OK);
		}

		// Pass in an empty bases object which is to be filled in with the selection buddies of this object.
		// These are object which are linked to this object in the sense that the object cannot be moved without moving them also.
		public virtual void GetBuddies(Bases buddies, PointD pt, DisplayParams dp)
		{
		}

		// This needs to return a list of properties which are affected by a change in the prop given - those properties are calculated as well and passed back to the manager
		// The Properties object passed in should contain the object to be updated in all cases. Properties are looked up in this object first, any that are not found are
		// affected with the object to update.
		public virtual Properties GetDependentProps(Property prop, Properties props)
		{
			return new Properties(10);
		}

		public static void LoadPropPersistNames()
		{
			// Builds both maps in locals and assigns them only after the scan completes;
			// Dictionary.Add throws if two PropID members share a persist name.
			lock (_propHashLock)
			{
				var strToID = new Dictionary<string, PropID>();
				var idToStr = new Dictionary<PropID, string>();
				var members = typeof(PropID).GetMembers();
				foreach (var memberInfo in members)
				{
					var attribs = memberInfo.GetCustomAttributes(typeof(PropertyAttribute), false);
					// Only members with exactly one PropertyAttribute and a non-empty persist name
					// are mapped.
					if (attribs.Length == 1)
					{
						var attr = attribs[0] as PropertyAttribute;
						var persistName = attr.PersistName;
						if (!string.IsNullOrEmpty(persistName))
						{
							var id = (PropID)Enum.Parse(typeof(PropID), memberInfo.Name, true);

							strToID.Add(persistName, id);
							idToStr.Add(id, persistName);
						}
					}
				}

				_propHashByName = strToID;
				_propHashByID = idToStr;
			}
		}

		// Returns a map of persist names to property IDs
		public static Dictionary<string, PropID> GetPropPersistNames()
		{
			// Loads on first use; either getter triggers the same load, which fills both maps.
			if (_propHashByName == null)
			{
				LoadPropPersistNames();
			}
			return _propHashByName;
		}

		// Returns a map of property IDs to persist names
		public static Dictionary<PropID, string> GetPropIDByPersistName()
		{
			if (_propHashByID == null)
			{
				LoadPropPersistNames();
			}
			return _propHashByID;
		}

		public bool IsPropertyLocked(PropID id)
		{
			if (_lockedProps != null)
			{
				if (_lockedProps.Contains(id))
					return true;
			}
			return false;
		}

		/// <summary>
		/// OnPropertyLockChanged fires only on a real change, locking an unlocked ID or unlocking a
		/// locked one; the set is created even by an unlock call.
		/// </summary>
		public void SetPropertyLocked(PropID id, bool locked)
		{
			if (_lockedProps == null)
			{
				_lockedProps = new HashSet<PropID>();
			}

			if (!_lockedProps.Contains(id))
			{
				if (locked)
				{
					_lockedProps.Add(id);
					OnPropertyLockChanged(id, true);
				}
			}
			else
			{
				if (!locked)
				{
					_lockedProps.Remove(id);
					OnPropertyLockChanged(id, false);
				}
			}
		}

		/// <summary>
		/// Overridable entry to RenderListClear, which also bumps the dirty counter.
		/// </summary>
		public virtual void ClearRenderList()
		{
			RenderListClear();
		}
		#endregion

		#region Displaying
		public virtual bool ShowToolTipOnHover(ref string toolTipTest, ref int duration)
		{
			return false;
		}

		public virtual void OnPropertyLockChanged(PropID propID, bool locked)
		{
		}

		/// <summary>
		/// Later tests overwrite earlier ones, so highlight beats scope and scope beats selection;
		/// a null view or engine leaves the color alone.
		/// </summary>
		public static void SetHighlightColorCamera(RenderEngine engine, View view, SktID id)
		{
			if (view == null || engine == null)
			{
				return;
			}
			if (view.IsObjSelected( id))
			{
				engine.SetFillColor(SysCore.STDCOLOR_SELECTED);
			}

			if (view.IsObjScoped( id))
			{
				engine.SetFillColor(SysCore.STDCOLOR_SCOPE_SCOPED);
			}

			if (view.IsObjHighlighted( id))
			{
				if (view.IsScoping)
				{
					engine.SetFillColor(SysCore.STDCOLOR_SCOPE_HOVER);
				}
				else
				{
					engine.SetFillColor(SysCore.STDCOLOR_HIGHLIGHT);
				}
			}
		}

		/// <summary>
		/// A null view gives false; derived kinds can override the answer, which
		/// GetSelectiveViewMode uses unless viewOverride is set.
		/// </summary>
		public virtual bool IsSelectiveViewFlagOn(uint flag, View view)
		{
			bool retVal = false;
			if (view != null)
			{
				retVal = view.IsSelectiveViewFlagOn(flag);
			}

			return retVal;
		}

		#endregion

		#region IDs
		internal void SetPlaceholderID(SktID newID)
		{
			ID = newID;
		}

		internal void SetResolvedID(SktID newID)
		{
			ID = newID;
		}
		#endregion

		#region Debugging

		/// <summary>
		/// Conditional on DEBUG, so calls are left out of other builds. List values print nothing;
		/// properties typed in the object's own assembly print the name only, others name and
		/// value.
		/// </summary>
		[Conditional("DEBUG")]
		public void PrintProperties(object obj, int indent)
		{
			if (obj == null) return;
			string indentString = new string(' ', indent);
			var objType = obj.GetType();
			var properties = objType.GetProperties();
			foreach (var property in properties)
			{
				var propValue = property.GetValue(obj, null);
				if (propValue is System.Collections.IList elems)
				{
					foreach (var item in elems)
					{
					}
				}
				else
				{
					if (property.PropertyType.Assembly == objType.Assembly)
						System.Console.WriteLine("{0}{1}:", indentString, property.Name);
					else
						System.Console.WriteLine("{0}{1}: {2}", indentString, property.Name, propValue);
				}
			}
		}

		#endregion

		#region Special Selection

		public virtual bool ShouldDrawWithZoneColor()
		{
			return false;
		}

		public virtual int GetZoneColor()
		{
			return SysCore.STDCOLOR_GRAY;
		}

		/// <summary>
		/// A null value removes the tag and drops the map once it is empty; an unchanged value,
		/// null to null included, returns before the container is told.
		/// </summary>
		protected void ReplaceLookupTag(string type, string value)
		{
			string oldValue = null;
			_lookupTags?.TryGetValue(type, out oldValue);

			// No change
			if (oldValue == value)
				return;

			if (value == null)
			{
				if (_lookupTags != null)
				{
					_lookupTags.Remove(type);
					if (_lookupTags.Count == 0)
					{
						_lookupTags = null;
					}
				}
			}
			else
			{
				if (_lookupTags == null)
				{
					_lookupTags = new Dictionary<string, string>();
				}
				_lookupTags[type] = value;
			}

			// The container receives the old and the new value for this object's ID and tag type.
			Container.UpdateLookupTagsInternal(ID, type, oldValue, value);
		}

		internal Dictionary<string, string> GetLookupTagsInternal()
		{
			return _lookupTags;
		}

		#endregion

		#endregion
	}
}
