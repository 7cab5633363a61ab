/*
 * Keeps the details of a paste: the container and anchor objects as IDs, an anchor point, the
 * pasted type, a view type, and source name and owner strings. Write stores each object reference
 * as that object's path, and Read keeps only the last ID of each path. FixupIDs remaps both IDs.
 * CopyFrom takes every field from another PasteInfo once the base copy succeeds, and
 * GetPasteBounds asks the container object for its bounding cube.
 */
using Sketch.Sys;
using Sketch.Utils;
using System;
using Sketch.CoreEnumerations;
using System.Linq;

namespace Sketch.Busi
{
	[Serializable]
	public class PasteInfo :  Base
	{
		SktID _containerID;
		TypeID _pasteType;
		SktID _anchorID;
		PointD _anchor;
		View.ViewType _viewType;
		String _sourceName;
		String _sourceOwner;
		/// <summary>
		/// Built once for the class by InitTypeIDs and passed to the base constructor as this
		/// object's type set.
		/// </summary>
		private static readonly TypeIDs _typeIDs = InitTypeIDs();
		protected static void AddToTypeIDs(TypeIDs typeIDs)
		{
			typeIDs.Add(TypeID.PasteInfo);
		}
		static TypeIDs InitTypeIDs()
		{
			TypeIDs typeIDs = new TypeIDs();
			AddToTypeIDs(typeIDs);
			return typeIDs;
		}
		public PasteInfo(ObjectsContainer container, SktID objID) : base(container, TypeID.PasteInfo, objID, _typeIDs)
		{
			Construct();
		}

		/// <summary>
		/// Defaults mean nothing is set yet: no paste type, anchor at the origin, both IDs 0, plan
		/// view and empty source strings.
		/// </summary>
		void Construct()
		{
			_pasteType = TypeID.None;
			_anchor = PointD.Origin;
			_containerID = 0;
			_anchorID = 0;
			_viewType = View.ViewType.Plan;
			_sourceName = String.Empty;
			_sourceOwner = String.Empty;
		}
		public BoundingCube GetPasteBounds()
		{
			Base pContainer = Document.GetByID<Base>(_containerID);
			return pContainer.GetBoundingCube((DisplayParams)null);
		}
		protected override bool CopyFrom(Base srcObj, Fixup<SktID> fixup, SktIDPath pPath)
		{
			// The base copy must succeed and the source must be a PasteInfo, or false is returned
			// before any PasteInfo field is copied.
			if (!base.CopyFrom(srcObj, fixup, pPath))
				return false;
			if (!srcObj.IsA(TypeID.PasteInfo))
				return false;

			PasteInfo p = (PasteInfo)srcObj;
			_anchor = p._anchor;
			_pasteType = p._pasteType;
			_containerID = p._containerID;
			_anchorID = p._anchorID;
			_viewType = p._viewType;
			_sourceName = p._sourceName;
			_sourceOwner = p._sourceOwner;
			return true;
		}
		public override void FixupIDs(Fixup<SktID> fixup)
		{
			// Both stored references go through the same fixup table as the base IDs.
			fixup.FixupID(ref _containerID);
			fixup.FixupID(ref _anchorID);
			base.FixupIDs(fixup);
		}
		public override bool Read(InStream stream)
		{
			if (!base.Read(stream))
				return false;
			// The container is stored as an ID path and only its last ID is kept; an empty path
			// gives the default SktID.
			SktIDs pathIds = new SktIDs();
			stream.ReadField(SketchTag.ATTR_SKT_FN_PATH_IDS, pathIds);
			_containerID = pathIds.LastOrDefault();
			String type = "";
			stream.ReadField(
				SketchTag.ATTR_SKT_FN_TYPE,
				ref type);
			// The type is stored by its persisted name and mapped back here; Write uses
			// GetPersistName for the reverse.
			_pasteType = GetTypeID(type);
			// The same list is reused for the anchor path, so it is emptied first.
			pathIds.Clear();
			stream.ReadField(
				SketchTag.ATTR_SKT_FN_ANCHOR_PATH, pathIds);
			_anchorID = pathIds.LastOrDefault();
			stream.ReadField(
				SketchTag.ATTR_SKT_FN_ANCHOR,
				ref _anchor);
			int viewType = 0;
			stream.ReadField(
				SketchTag.ATTR_SKT_FN_PI_VIEW_TYPE,
				ref viewType);
			// The view type is stored as an int, matching the cast in Write.
			_viewType = (View.ViewType)viewType;
			stream.ReadField(
				SketchTag.ATTR_SKT_FN_NAME,
				ref _sourceName);
			stream.ReadField(
				SketchTag.ATTR_SKT_FN_PI_OWNER,
				ref _sourceOwner);

			return true;
		}
		[SktSketchSchemaSimpleType(TAG = "ATTR_SKT_FN_STRUCTURE_TYPE", TypeOfData = SktTypeOfData.type_enumeration, FullEnumName = "Sketch.Interface.StructureType")]
		[SktSketchSchemaSimpleType(TAG = "ATTR_SKT_FN_PI_VIEW_TYPE", TypeOfData = SktTypeOfData.type_enumeration, FullEnumName = "Sketch.Busi.View.ViewType")]
		public override void Write(OutStream stream)
		{
			String type = GetPersistName(_pasteType);
			base.Write(stream);
			// If the container ID resolves to no object, an empty path is written, and Read turns
			// that into the default ID.
			Base pContainer = GetByID<Base>(_containerID);
			if (pContainer == null)
				 stream.WriteField(
					 SketchTag.ATTR_SKT_FN_PATH_IDS, "");
			else
				stream.WriteField(
					SketchTag.ATTR_SKT_FN_PATH_IDS,
					pContainer.GetPath());

			stream.WriteField(
				SketchTag.ATTR_SKT_FN_TYPE, type);
			Base pAnchor = GetByID<Base>(_anchorID);
			if (pAnchor == null)
				 stream.WriteField(
					 SketchTag.ATTR_SKT_FN_ANCHOR_PATH, "");
			else
				stream.WriteField(
					SketchTag.ATTR_SKT_FN_ANCHOR_PATH,
					pAnchor.GetPath());
			stream.WriteField(
				SketchTag.ATTR_SKT_FN_ANCHOR,
				_anchor);
			stream.WriteField(
				SketchTag.ATTR_SKT_FN_PI_VIEW_TYPE,
				(int)_viewType);
			stream.WriteField(
				SketchTag.ATTR_SKT_FN_NAME,
				_sourceName);
			stream.WriteField(
				SketchTag.ATTR_SKT_FN_PI_OWNER,
				_sourceOwner);
		}
		public View.ViewType ViewType
		{
			get { return _viewType; }
			set { _viewType = value; }
		}
		public SktID ContainerID
		{
			get { return _containerID; }
		}
		public void SetContainerID(SktID id)
		{
			_containerID = id;
		}
		public TypeID PasteType
		{
			get { return _pasteType; }
			set { _pasteType = value; }
		}
		public SktID GetAnchorID()
		{
			return _anchorID;
		}
		public void SetAnchorID(SktID id)
		{
			_anchorID = id;
		}
		public PointD AnchorPoint
		{
			get { return _anchor; }
			set { _anchor = value; }
		}
		public string SourceName
		{
			get { return _sourceName; }
			set { _sourceName = value; }
		}
		public string SourceOwner
		{
			get { return _sourceOwner; }
			set { _sourceOwner = value; }
		}

	}
}
