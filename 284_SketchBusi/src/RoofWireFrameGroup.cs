using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Linq;

using Sketch.Sys;

using Sketch.Utils;

using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.CoreInterface;

using Sketch.CoreEnumerations;
using Sketch.Data.Res;

namespace Sketch.Busi
{
	/// <summary>	A roof wire frame group. </summary>
	public class RoofWireFrameGroup : Group
	{
		private static readonly TypeIDs _typeIDs = InitTypeIDs();

		private RoofWireFrame2 _rwf2;
		private SktFaceID _selectedFace;

		// Update parameters
		public List<string> structureOwnerIds; //needs to be public for PriceListRoofEngine to read and write
		private bool _mainStructure;

		// Framing parameters
		private string _ridgeBeamMatID;
		private int _ridgeBeamCount;
		private string _hipRafterMatID;
		private int _hipRafterCount;
		private string _commonRafterMatID;
		private string _collarTieMatID;
		private CollarTiePosition _collarTiePos;
		private string _subfasciaMatID;
		private FramingCenterID _frameCenterStickID;
		private double _frameCustomCenters;
		private RoofConstruction _roofFramingType;
		private string _roofSheathing;

		//---------------------------------------------------------------------------
		protected new static void AddToTypeIDs(TypeIDs typeIDs)
		{
			Group.AddToTypeIDs(typeIDs);
			typeIDs.Add(TypeID.RoofWireFrameGroup);
		}

		//---------------------------------------------------------------------------
		private static TypeIDs InitTypeIDs()
		{
			TypeIDs typeIDs = new TypeIDs();
			AddToTypeIDs(typeIDs);
			return typeIDs;
		}

		//---------------------------------------------------------------------------
		/// <summary>	Constructor. </summary>
		/// <param name="container">    	The container. </param>
		/// <param name="objID">			Identifier for the object. </param>
		public RoofWireFrameGroup(ObjectsContainer container, SktID objID) : base(container, TypeID.RoofWireFrameGroup, objID, _typeIDs)
		{
			GroupType = SktGroupingType.Roof;
			// Initialize framing parameters
			_ridgeBeamCount = 1;
			_hipRafterCount = 1;
			_collarTiePos = CollarTiePosition.None;
			_frameCenterStickID = FramingCenterID.FRMC_SIXTEEN;
			_frameCustomCenters = DimDefs.DefaultCustomSpacing;

			IHost host = Host;
			IPriceList priceList = host.GetIPriceList(false);
			if (priceList != null)
			{
				// Assumes that host.ProfileCode is same as that of active profile while generating this object
				string profileCode = host.ProfileCode;
				ISketchTranslator translator = host.Translator;
				_commonRafterMatID = priceList.GetDefaultPersistName("SKDDCR", profileCode, translator);
				_ridgeBeamMatID = priceList.GetDefaultPersistName("SKDDRR", profileCode, translator);
				_hipRafterMatID = priceList.GetDefaultPersistName("SKDDHR", profileCode, translator);
				_collarTieMatID = priceList.GetDefaultPersistName("SKDDCT", profileCode, translator);
				_subfasciaMatID = priceList.GetDefaultPersistName("SKDDRF", profileCode, translator);
			}

			_roofFramingType = RoofConstruction.RFT_NONE;
			_roofSheathing = String.Empty;

			if (!container.IsReading)
			{
				ShowLabel = true;
				Name = "Roof1";	// Name of First Roof
			}

		}

		//---------------------------------------------------------------------------
		public RoofWireFrame2 RWF2
		{
			get
			{
				// Lazily finds or creates the single RoofWireFrame2 child that owns all points,
				// lines and faces; every face and line query goes through it, so reading this
				// property may add a child.
				if (_rwf2 == null)
				{
					_rwf2 = GetFirstChildOfExactType<RoofWireFrame2>();
					if (_rwf2 == null)
					{
						_rwf2 = AddChildObject<RoofWireFrame2>();
					}
				}
				return _rwf2;
			}
		}


		//---------------------------------------------------------------------------
		public bool MainStructure
		{
			get
			{
				return _mainStructure;
			}
			set
			{
				_mainStructure = value;
			}
		}

		//---------------------------------------------------------------------------
		public string CommonRafterMatID
		{
			get
			{
				return _commonRafterMatID;
			}
			set
			{
				_commonRafterMatID = value;
			}
		}

		//---------------------------------------------------------------------------
		public string RidgeBeamMatID
		{
			get
			{
				return _ridgeBeamMatID;
			}
			set
			{
				_ridgeBeamMatID = value;
			}
		}

		//---------------------------------------------------------------------------
		public int RidgeBeamCount
		{
			get
			{
				return _ridgeBeamCount;
			}
			set
			{
				_ridgeBeamCount = value;
			}
		}

		//---------------------------------------------------------------------------
		public string HipRafterMatID
		{
			get
			{
				return _hipRafterMatID;
			}
			set
			{
				_hipRafterMatID = value;
			}
		}

		//---------------------------------------------------------------------------
		public int HipRafterCount
		{
			get
			{
				return _hipRafterCount;
			}
			set
			{
				_hipRafterCount = value;
			}
		}

		//---------------------------------------------------------------------------
		public string CollarTieMatID
		{
			get
			{
				return _collarTieMatID;
			}
			set
			{
				_collarTieMatID = value;
			}
		}

		//---------------------------------------------------------------------------
		public CollarTiePosition CollarTiePosition
		{
			get
			{
				return _collarTiePos;
			}
			set
			{
				_collarTiePos = value;
			}
		}

		//---------------------------------------------------------------------------
		public string SubfasciaMatID
		{
			get
			{
				return _subfasciaMatID;
			}
			set
			{
				_subfasciaMatID = value;
			}
		}

		//---------------------------------------------------------------------------
		public FramingCenterID FrameCenterStickID
		{
			get
			{
				return _frameCenterStickID;
			}
			set
			{
				_frameCenterStickID = value;
			}
		}

		//---------------------------------------------------------------------------
		public double FrameCustomCenters
		{
			get
			{
				return _frameCustomCenters;
			}
			set
			{
				_frameCustomCenters = value;
			}
		}

		//---------------------------------------------------------------------------
		public RoofConstruction RoofFramingType
		{
			get
			{
				return _roofFramingType;
			}
			set
			{
				// Only None and Stick are kept; any other RoofConstruction value is stored as
				// None. Read assigns the field directly, so a loaded value bypasses this filter.
				_roofFramingType = (value == RoofConstruction.RFT_NONE || value == RoofConstruction.RFT_STICK_FRAME) ? value : RoofConstruction.RFT_NONE;
			}
		}

		//---------------------------------------------------------------------------
		public string Sheathing
		{
			get
			{
				return _roofSheathing;
			}
			set
			{
				_roofSheathing = value;
			}
		}

		//---------------------------------------------------------------------------
		private RoofWireFace GetFaceByFaceID(SktFaceID id)
		{
			foreach (RoofWireFace face in GetFaces())
			{
				if (face.FaceID == id)
					return face;
			}

			return null;
		}

		//---------------------------------------------------------------------------
		private IEnumerable<RoofWireLine> GetLines()
		{
			return RWF2.ChildrenOfType<RoofWireLine>();
		}

		//---------------------------------------------------------------------------
		public IEnumerable<RoofWireFace> GetFaces()
		{
			return RWF2.ChildrenOfType<RoofWireFace>();
		}

		//---------------------------------------------------------------------------
		/// <summary>
		/// Update face IDs, ignoring self.
		/// </summary>
		public void GiveFacesUniqueNames()
		{
			GiveFacesUniqueNames(true, null);
		}

		//---------------------------------------------------------------------------
		/// <summary>
		/// Optionally update face IDs.
		/// </summary>
		/// <param name="ignoreSelf"></param>
		/// <param name="faceIDFixup"></param>
		public void GiveFacesUniqueNames(bool ignoreSelf, Fixup<SktFaceID> faceIDFixup)
		{
			// With ignoreSelf, this group's own IDs are not marked as used, so its faces keep
			// their IDs unless another roof on the level claims them.
			SktID ignoreID = ignoreSelf ? ID : SktID.None;

			// Get a list of all the face IDs that are currently in use.
			// If ignoring this we will not exclude face IDs that are in use by this
			// RFG, this way we will be able to swap a range of IDs.
			HashSet<SktFaceID> usedIDs = new HashSet<SktFaceID>();

			// Add all in-use face IDs from StdRoofs.
			Level level = GetLevel();
			foreach (StdRoof2 roof2 in level.GetStdRoof2s())
			{
				// If there is a Roof ignore it or not.
				if (ignoreID != roof2.ID)
				{
					// The roof can be checked easily
					foreach (SktFaceID faceID in roof2.GetFaceUniqueIDs())
					{
						usedIDs.Add(faceID);
					}
				} // if (skip this object)
			} // foreach

			// Add all in-use face IDs from RoofWireFrameGroups.
			foreach (RoofWireFrameGroup roof in level.GetRoofWireFrameGroups())
			{
				if (ignoreID != roof.ID)
				{
					// The roof can be checked easily
					foreach (RoofWireFace face in roof.GetFaces())
					{
						usedIDs.Add(face.FaceID);
					}
				}
			} // foreach

			// Find the first non-used face ID for the name.
			SktFaceID faceIDCandidate = (SktFaceID)1;

			SktFaceID faceIDCurrent;
			HashSet<SktFaceID> ownIDs = new HashSet<SktFaceID>(GetFaces().Select(f => f.FaceID));
			foreach (RoofWireFace face in GetFaces())
			{
				// Found a used ID
				faceIDCurrent = face.FaceID;
				// Only faces whose ID collides with another roof, or with this one when ignoreSelf
				// is false, are renamed; unique IDs are left unchanged.
				if (usedIDs.Contains(faceIDCurrent))
				{
					// Find a face ID that is not in the database
					while (usedIDs.Contains(faceIDCandidate) || ownIDs.Contains(faceIDCandidate))
					{
						// The cast increments with no upper bound check.
						faceIDCandidate = (SktFaceID)((int)faceIDCandidate + 1);

						// There is no mechanism to prevent hitting more than the max value
					}

					// Post update to fixupper with pair so file-handling objects can update their references.
					if (faceIDFixup != null)
					{
						// The fixup records old to new before the change so that references held
						// elsewhere can be remapped.
						faceIDFixup.AddFixup(faceIDCurrent, faceIDCandidate);
					}

					// Update name
					face.FaceID = faceIDCandidate;

					// Add the new ID to the list
					usedIDs.Add(faceIDCandidate);
				}
			}
		}

		//---------------------------------------------------------------------------
		public SktFaceID GetSelectedFace()
		{
			return _selectedFace;
		}

		//---------------------------------------------------------------------------
		public bool IsPtInFaceLabel(DisplayParams dp, PointD pt, out SktFaceID faceID)
		{
			faceID = 0;

			foreach (RoofWireFace face in GetFaces())
			{
				// If this point select a label we're done.
				if (face.IsPtInFaceLabel(dp, pt, out faceID))
					return true;
			}

			// No faces were in the box.
			return false;
		}

		//---------------------------------------------------------------------------
		/// <summary>
		/// RoofWireLines are the items that highlight when you are over an interface.
		/// So directly select a line.
		/// </summary>
		/// <param name="dp"></param>
		/// <param name="pt"></param>
		/// <returns>if pt select one line</returns>
		public bool IsPtOnLine(DisplayParams dp, PointD pt)
		{
			foreach (RoofWireLine line in this.GetLines())
			{
				if (line.PlanSelect(dp, pt, null) > 0)
				{
					return true;
				}
			}

			return false;
		}


		//---------------------------------------------------------------------------
		public new void AddWirePoint(RoofWirePoint p)
		{
			// Reparents under RWF2 rather than this group, so that GetLines and GetFaces can find
			// the item.
			p.MoveUnder(RWF2);
		}

		//---------------------------------------------------------------------------
		public new void AddWireLine(RoofWireLine l)
		{
			l.MoveUnder(RWF2);
		}

		//---------------------------------------------------------------------------
		public void AddWireFace(RoofWireFace f)
		{
			f.MoveUnder(RWF2);
		}

		//---------------------------------------------------------------------------
		public void HighlightRoofFace(DisplayParams dp)
		{
			RWF2.DisplayFaces(dp);
		}

		//---------------------------------------------------------------------------
		public static string GetChildDisplayName(Base child)
		{
			if (child == null)
				return null;

			if (child.IsA(TypeID.RoofWireFace))
				return ((RoofWireFace)child).GetFaceName();

			if (child.IsA(TypeID.Dimensioned))
				return ((Dimensioned)child).Code;

			return null;
		}

		//---------------------------------------------------------------------------
		public bool GetIsWireFaceGroupMode()
		{
			return GetLevel().IsWireFaceGroupMode;
		}

		//---------------------------------------------------------------------------
		/// <summary>	Gets the collar tie type user interface name. </summary>
		/// <param name="type">	The type. </param>
		/// <returns>	The roof collar tie type user interface name. </returns>
		public static String GetRoofCollarTieTypeUIName(CollarTiePosition type)
		{
			switch (type)
			{
				case CollarTiePosition.None:
					return (RS.SKPROP_YESNO_NO);

				case CollarTiePosition.Quarter:
					return RS.COLLAR_TIE_TYPE_UI_NAMES_1;

				case CollarTiePosition.ThreeQuarters:
					return RS.COLLAR_TIE_TYPE_UI_NAMES_2;

				case CollarTiePosition.Bottom:
					return RS.COLLAR_TIE_TYPE_UI_NAMES_3;

				case CollarTiePosition.Half:
					return RS.COLLAR_TIE_TYPE_UI_NAMES_4;
			}

			return ("");
		}

		//---------------------------------------------------------------------------
		/// <summary>	Gets the gutters. </summary>
		/// <param name="edgeId">	Identifier for the edge. </param>
		/// <returns>	A list of. </returns>
		public IEnumerable<RefLine> GetGutters(SktID edgeId=SktID.None)
		{
			bool findAllGutters = !edgeId.IsValid();
			foreach (RefLine refLine in ChildrenOfType<RefLine>())
			{
				// Unattached ref lines never count. With no edgeId, every attached rain gutter is
				// returned.
				if (refLine.AttachedToObjId.IsValid() &&
						(refLine.AttachedToObjId == edgeId
						|| findAllGutters)
						&& refLine.PIElementType == "RAINGUTTER")
				{
					yield return refLine;
				}
			}

		}

		//---------------------------------------------------------------------------
		protected override bool GetSelectiveViewFlags(out SelectiveViewFlags hide, out SelectiveViewFlags outline)
		{
			hide = SelectiveViewFlags.ROOFS_HIDE;
			outline = SelectiveViewFlags.ROOFS_OUTLINE;
			return true;
		}

		//---------------------------------------------------------------------------
		private bool ShouldSelectWireFaces(TypeIDs selTypes)
		{
			// Custom multi-selection applies only when both faces and the group type are requested
			// together.
			return selTypes.Contains(TypeID.RoofWireFace) && selTypes.Contains(TypeID.RoofWireFrameGroup) ;
		}
		
		//---------------------------------------------------------------------------
		public override bool ShouldUseCustomMultiSelection(TypeIDs selTypes)
		{
			return ShouldSelectWireFaces(selTypes);
		}

		//---------------------------------------------------------------------------
		public override IEnumerable<Base> GetCustomMultiSelectionCandidates(TypeIDs selTypes)
		{
			// NOTE: We only want to accumulate roof wire faces (and only roof wire faces), because
			// no other objects are RWFs. We can't just use the passed in selTypes, because
			// we don't know whether there might be other objects in the selection as well.
			if (ShouldSelectWireFaces(selTypes))
			{
				return GetFaces();
			}
			else
			{
				return base.GetCustomMultiSelectionCandidates(selTypes);
			}
		}

		//---------------------------------------------------------------------------
		public override bool ShouldUseCustomSkyNetSelection()
		{
			return true;
		}

		//---------------------------------------------------------------------------
		public override IEnumerable<Base> GetCustomSkyNetSelectionCandidates()
		{
			// Just the RoofWireFaces. This is needed so that users can select
			// a RWF in roof mode and get its props. This would fails since  RWFG and RWF
			// are siblings - not ancestor and descendants.
			return GetFaces();
		}

		/// <summary>
		/// Write surface CAD attributes out to the stream, for save.
		/// </summary>
		public override void Write(OutStream stream)
		{
			// Update parameters
			stream.WriteBool(SketchTag.ATTR_SKT_FN_MAINSTRUCTURE, _mainStructure, false);

			// Framing parameters
			stream.WriteField(SketchTag.ATTR_SKT_FN_COMMON_RAFTER_MATID, _commonRafterMatID, false);
			stream.WriteField(SketchTag.ATTR_SKT_FN_RIDGE_RAFTER_MATID, _ridgeBeamMatID, false);
			stream.WriteField(SketchTag.ATTR_SKT_FN_RIDGE_BEAM_COUNT, _ridgeBeamCount, false);
			stream.WriteField(SketchTag.ATTR_SKT_FN_HIP_RAFTER_MATID, _hipRafterMatID, false);
			stream.WriteField(SketchTag.ATTR_SKT_FN_HIP_RAFTER_COUNT, _hipRafterCount, false);
			stream.WriteField(SketchTag.ATTR_SKT_FN_COLLAR_TIE_MATID, _collarTieMatID, false);
			stream.WriteField(SketchTag.ATTR_SKT_FN_COLLAR_TIE_POS, (int) _collarTiePos, false);
			stream.WriteField(SketchTag.ATTR_SKT_FN_SUBFASCIA_MATID, _subfasciaMatID, false);
			stream.WriteField(SketchTag.ATTR_SKT_FN_ROOF_CENTERS_STICK, (int) _frameCenterStickID, false);	// FramingCenterID
			// The value is stored in feet, so custom spacing edited in inches must be converted
			// before it is assigned.
			stream.WriteField(SketchTag.ATTR_SKT_FN_CUSTOM_CENTERS, _frameCustomCenters, false);			// in feet, not inches
			stream.WriteField(SketchTag.ATTR_SKT_FN_ROOF_FRAMING_TYPE, (int) _roofFramingType, false);		// FramingKind
			stream.WriteField(SketchTag.ATTR_SKT_FN_ROOF_SHEATHING, _roofSheathing, false);

			// Base data is written after the framing fields; Read depends on this same order.
			base.Write(stream);

		}//Write()

		//---------------------------------------------------------------------------
		/// <summary>
		/// Read data from a stream into this wireFrame.
		/// </summary>
		public override bool Read(InStream stream)
		{
			// Update parameters
			stream.ReadBool(SketchTag.ATTR_SKT_FN_MAINSTRUCTURE, ref _mainStructure);

			// Framing parameters
			stream.ReadField(SketchTag.ATTR_SKT_FN_COMMON_RAFTER_MATID, ref _commonRafterMatID);
			stream.ReadField(SketchTag.ATTR_SKT_FN_RIDGE_RAFTER_MATID, ref _ridgeBeamMatID);
			stream.ReadField(SketchTag.ATTR_SKT_FN_RIDGE_BEAM_COUNT, ref _ridgeBeamCount);
			stream.ReadField(SketchTag.ATTR_SKT_FN_HIP_RAFTER_MATID, ref _hipRafterMatID);
			stream.ReadField(SketchTag.ATTR_SKT_FN_HIP_RAFTER_COUNT, ref _hipRafterCount);
			stream.ReadField(SketchTag.ATTR_SKT_FN_COLLAR_TIE_MATID, ref _collarTieMatID);
			int iVal = (int) _collarTiePos;
			stream.ReadField(SketchTag.ATTR_SKT_FN_COLLAR_TIE_POS, ref iVal);
			// The current value is seeded into iVal so that a missing tag leaves the field
			// unchanged; the cast does no range check on the stored integer.
			_collarTiePos = (CollarTiePosition) iVal;
			stream.ReadField(SketchTag.ATTR_SKT_FN_SUBFASCIA_MATID, ref _subfasciaMatID);
			iVal = (int) _frameCenterStickID;
			stream.ReadField(SketchTag.ATTR_SKT_FN_ROOF_CENTERS_STICK, ref iVal);	// FramingCenterID
			_frameCenterStickID = (FramingCenterID) iVal;
			stream.ReadField(SketchTag.ATTR_SKT_FN_CUSTOM_CENTERS, ref _frameCustomCenters);			// in feet, not inches
			iVal = (int) _roofFramingType;
			stream.ReadField(SketchTag.ATTR_SKT_FN_ROOF_FRAMING_TYPE, ref iVal);		// FramingKind
			// Assigned straight to the field, not through RoofFramingType, so a saved value other
			// than None or Stick survives loading.
			_roofFramingType = (RoofConstruction) iVal;
			string sVal = _roofSheathing;
			stream.ReadField(SketchTag.ATTR_SKT_FN_ROOF_SHEATHING, ref sVal);
			_roofSheathing = sVal;
			// Own fields are read before base.Read, matching the order Write uses (own fields,
			// then base.Write); the two orders must stay paired.
			bool retVal = base.Read(stream);

			return retVal;
		}

		//---------------------------------------------------------------------------
		/// <summary>	Get the move edit handle for the roof wireframe group. Parametric Roof Labeling. See
		/// 			SKU-298. </summary>
		/// <param name="dp">				The dp. </param>
		/// <param name="ehInfos">			Info describing the eh. </param>
		/// <returns>	. </returns>
		public override bool GetEditHandleInfos(DisplayParams dp, EHInfos ehInfos)
		{
			// When we have a camera position a file may load in 3D mode.
			// This means that Labelling can't always be updated in load (can't do it in 3D) and
			// thus shows in the wrong, random, spot.
			if (dp != null && dp.view.Type == View.ViewType.Camera)
				return false;

			PointD ehPt;
			GetEditHandlePt(dp, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 0, out ehPt);

			var eh = new EditHandleInfo(this, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 0, ehPt);
			if (ehInfos != null)
				ehInfos.Add(eh);

			return true;
		}

		//---------------------------------------------------------------------------
		/// <summary>	Gets the edit handle point. </summary>
		/// <param name="dp">		 	The dp. </param>
		/// <param name="ehType">	 	Type of the eh. </param>
		/// <param name="ehID">		 	Identifier for the eh. </param>
		/// <param name="pt">		 	[out] The point. </param>
		/// <returns>	. </returns>
		public override bool GetEditHandlePt(DisplayParams dp, SKT_EH_TYPE_ID ehType, int ehID, out PointD pt)
		{
			// With no label there is no move handle; Origin is only a placeholder for the out
			// parameter.
			if (GetLabel() == null)
			{
				pt = PointD.Origin;
				return false;
			}

			return GetLabel().GetEditHandlePt(dp, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 0, out pt);
		}

		//---------------------------------------------------------------------------
		public override int PlanSelect(DisplayParams dp, Rect rect)
		{
			if (!CanSelect(dp))
			{
				// Cannot select
				return 0;
			}
			else
			{
				return base.PlanSelect(dp, rect);
			}
		}

		//---------------------------------------------------------------------------
		/// <summary>	See whether this object can be selected from this point. </summary>
		/// <param name="dp">	 	The dp. </param>
		/// <param name="pt">	 	The point. </param>
		/// <param name="record">	The record. </param>
		/// <returns> 2 if a face is selected, 1 if the label is selected, 0 if not. </returns>
		public override int PlanSelect(DisplayParams dp, PointD pt, SelectionRecord record = null)
		{
			// In wire face group mode the group itself is never selectable; there the faces are
			// handled directly.
			if (dp == null || (!CanSelect(dp)) || GetIsWireFaceGroupMode())
			{
				// Cannot select
				return 0;
			}

			// Outside scoping only the label can select the group, and a face hit is never
			// reported.
			if (!dp.view.IsScoping)
			{
				// Only select through the label.
				// Parent Group will turn off hiding.
				Lbl lbl = GetLabel();
				if (lbl != null && lbl.PlanSelect(dp, pt, record) == 1)
					return 1;
				else
					return 0;
			}

			// Is the pt on a roof?
			foreach (RoofWireFace face in GetFaces())
			{
				if (face.GetPoly().IsPtInside(pt))
				{
					// On a face hit, the attach reference is set to that face's square foot
					// variable name.
					dp.attachRef.var = IDMethods.ToFaceName(face.FaceID) + "SF";

					// Returns 2 for a face hit, as the summary documents; the label path returns
					// SelectionResult values.
					return 2;
				}
			}
			
			return 0;
		}

		//---------------------------------------------------------------------------
		/// <summary>	Indicates whether an object can be  selected from the given view. </summary>
		/// <param name="dp">	The display parameters. </param>
		/// <returns>	true if it can select, false if not. </returns>
		public override bool CanSelect(DisplayParams dp)
		{
			return CanSelect(dp, false);
		}

		//---------------------------------------------------------------------------
		/// <summary>	Indicates whether an object can be selected from the given view. This is additionally
		/// 			influenced by the lblDisplay sets (either unlabelRoof or unlabelRoofOverride). </summary>
		/// <param name="dp">			
		/// 							The display parameters. </param>
		/// <param name="lblDisplay">	
		/// 							true if labels being displayed for unlabelling. </param>
		/// <returns>	true if it can select, false if not. </returns>
		public override bool CanSelect(DisplayParams dp, bool lblDisplay)
		{
			// When this external display flag is set, selection is blocked before any selective
			// view check.
			if (dp.view.IsExtDisplayFlagOn(0x100000u))
				return false;

			// Base enables / disables Selection using Selectability sets.
			SelectiveViewMode selMode = GetSelectiveViewMode(_piElementType, _piElementClass, dp, lblDisplay);
			if (selMode == SelectiveViewMode.HIDE || selMode == SelectiveViewMode.OUTLINE)
				return false;

			// Hiding groups determines whether to diplay groups in 'unhide/hide' scenarios
			return base.CanSelect(dp);
		}

		/// <summary>
		/// Select item with camera pick, returning the first face hit
		/// outside of a face label.
		/// </summary>
		/// <param name="dp">Display parameters</param>
		/// <param name="nearPt">Near point</param>
		/// <param name="farPt">Far point</param>
		/// <param name="intersectPt">Out Intersection point</param>
		/// <param name="t">Out parameter of the intersection along the hitline</param>
		/// <returns>Returns >0, if can be selected Otherwise -1</returns>
		public override int CameraSelect(DisplayParams dp, PointD nearPt, PointD farPt, out PointD intersectPt, out double t)
		{
			intersectPt = PointD.Origin;
			t = 0;
			SelectiveViewMode selMode = GetSelectiveViewMode(_piElementType, _piElementClass, dp, false);
			if (selMode == SelectiveViewMode.HIDE || selMode == SelectiveViewMode.OUTLINE)
				return -1;

			if (!dp.view.IsScoping)
				return -1;

			if (GetIsWireFaceGroupMode())
				return -1;

			// shoot at each face, return the first hit outside a face label
			int retVal = -1;
			// Clears the face selection on each camera pick; nothing in this method sets it again.
			_selectedFace = 0;
			foreach (RoofWireFace wireFace in GetFaces())
			{
				int tempRetVal = wireFace.CameraSelect(dp, nearPt, farPt, out intersectPt, out t);
				SktFaceID tempFaceID;
				// A hit that lands inside a face label is skipped so that labels do not hide the
				// face underneath. If no clean hit is found, the last face's result is returned,
				// and intersectPt/t hold that face's values.
				if (tempRetVal > 0 && !wireFace.IsPtInFaceLabel(dp, intersectPt, out tempFaceID))
					return tempRetVal;
				else
					retVal = tempRetVal;
			}

			return retVal;
		}

		//--------------------------------------------------------------------------
		/// <summary>
		/// RoofWireFrameGroups have an associated RoofObjectInfo so that they can give
		/// users access to the compound undo history.
		/// </summary>
		/// <returns></returns>
		public override bool HasPropertiesHotspot()
		{
			return true;
		}

		//-----------------------------------------------------------------------------
		/// <summary>
		/// Some files save out the roof construction type, but will not
		/// save out any material IDs.  In this case the wireframe must be initialized from the user preferences.
		/// </summary>
		public void InitializePropsIfNecessary()
		{
			// If the build number dictates that props should be available but the fields were
			// not loaded from the file.
			if (((int) BuildNumber >= 1100) && String.IsNullOrEmpty(_collarTieMatID))
			{
				// Overwrites every framing field, including values that were read from the file.
				InitializeFromOpts(Host.GetRoofConstructionDefaults());
			}

			return;
		}

		//-----------------------------------------------------------------------------
		public override void InitializeFromUserPrefs(Document pDoc, bool limitPrefsForImport=false)
		{
			InitializeFromOpts(pDoc?.Host.GetRoofConstructionDefaults());
		}

		//----------------------------------------------------------------------------
		public void InitializeFromOpts(IRoofConstrOpts opts)
		{
			// A null opts (for example when pDoc is null in InitializeFromUserPrefs) leaves all
			// current settings unchanged.
			if (opts != null)
			{
				// Framing parameters
				RidgeBeamMatID = opts.RidgeBeam;
				RidgeBeamCount = opts.RidgeCount;
				CommonRafterMatID = opts.CommonRafters;
				HipRafterMatID = opts.HipRafters;
				HipRafterCount = opts.HipCount;
				SubfasciaMatID = opts.RoughFascia;

				CollarTieMatID = opts.CollarTies;
				CollarTiePosition = opts.CollarTiePos;

				FrameCenterStickID = opts.RoofCentersStick;
				// Goes through the property setter, so unsupported construction kinds become None.
				RoofFramingType = opts.RoofConst;
				Sheathing = opts.RoofSheathing;
			}
		}

		//--------------------------------------------------------------------------
		/// <summary>
		/// Gathers the roof props for wireframes, along with the base group props.
		/// Used by RRMOs, not used by Other RoofObjectInfo classes, which gather each prop manually.
		/// </summary>
		public override void GetProperties(Properties props)
		{
			base.GetProperties(props);

			// Roof groups 'duplicate' the group props for SkyNet-Group-Hiding-Level selection.  However
			// they are embedded objects, and should not allow for changes in ehether to show them.
			foreach (Property prop in props)
			{
				// Inherited group props other than Name are made read-only; only the name stays
				// editable here.
				if (prop.ID != PropID.Name)
					prop.ReadOnly = true;
			}

			this.GetFramingProperties(props);
		}

		//--------------------------------------------------------------------------
		/// <summary>
		/// Gets the roof props for wireframes. Used by RRMOs, not used by Other RoofObjectInfo classes.
		/// No need to add ReadOnly, since this is only called from RoofObjectInfo.
		/// </summary>
		public void GetFramingProperties(Properties props)
		{
			// Framing props.
			AddProperty(PropID.RoofFramingType, props);
			AddProperty(PropID.RoofFramingCommonRafter, props);
			AddProperty(PropID.RoofFramingRidgeBeam, props);
			AddProperty(PropID.RoofFramingRidgeBeamCount, props);
			AddProperty(PropID.RoofFramingHipRafter, props);
			AddProperty(PropID.RoofFramingRafterHipCount, props);
			AddProperty(PropID.RoofFramingCollarTie, props);
			AddProperty(PropID.RoofFramingCollarTiePos, props);
			AddProperty(PropID.RoofFramingSubFacia, props);
			AddProperty(PropID.RoofFramingCenters, props);
			AddProperty(PropID.RoofFramingCustomCenters, props);
			AddProperty(PropID.RoofSheathing, props);
		}

		//--------------------------------------------------------------------------
		public override bool GetProperty(PropID id, Property prop)
		{
			switch (id)
			{
				case PropID.RoofSheathing:
					prop.LoadFromSKDDItems(Host, "SKDDRSG", Sheathing, (long)ID, Name, (Level)GetLevel());

					// If the stored sheathing matches no list item, the first option is shown
					// instead; the stored field keeps its old value until the user sets it.
					if (prop.Value == null)
					{
						SktListItem[] roofSheathingOptions = prop.GetOptions();
						if (roofSheathingOptions.Length > 0)
						{
							prop.Value = roofSheathingOptions[0];
						}
					}
	
					break;

				case PropID.RoofFramingCenters:
				{
					bool isStick = (RoofFramingType == RoofConstruction.RFT_STICK_FRAME);

					int cnt = RoofFramingEnums.FRC_GetCount();
					for (int i=0; i<cnt; i++)
					{
						FramingCenterID framingCenterID = RoofFramingEnums.FRC_GetID(i);
						prop.AddOption(framingCenterID, RC.GetStr(FramingItem.FRMC_GetSketchResID(framingCenterID, GetIsMetric())));
					}

					// The center options are always added, but the value and the joist label are
					// set only for stick framing.
					if (isStick)
					{
						prop.UIName = RS.SKPROPDEF_ROOF_JOIST_CENTERS;
						prop.Value = FrameCenterStickID;
					}

					break;
				}

				case PropID.RoofFramingCustomCenters:
				{
					prop.Value = FrameCustomCenters;
					prop.SetDefaultUnits(SktDimensionUnit.Foot, GetIsMetric());
					// The range is checked against the MinCustomSpacing and MaxCustomSpacing
					// constants, which are in the same feet unit as the stored value.
					prop.SetRange(DimDefs.MinCustomSpacing, DimDefs.MaxCustomSpacing, 127.0);
					break;
				}

				case PropID.RoofFramingCommonRafter:
				case PropID.RoofFramingRidgeBeam:
				case PropID.RoofFramingHipRafter:
				case PropID.RoofFramingCollarTie:
				{
					string persistName = "";
					string skddCode = "";

					switch (id)
					{
						case PropID.RoofFramingCommonRafter:
							persistName = CommonRafterMatID;
							skddCode = "SKDDCR";
							break;

						case PropID.RoofFramingRidgeBeam:
							persistName = RidgeBeamMatID;
							skddCode = "SKDDRR";
							break;

						case PropID.RoofFramingHipRafter:
							persistName = HipRafterMatID;
							skddCode = "SKDDHR";
							break;

						case PropID.RoofFramingCollarTie:
							persistName = CollarTieMatID;
							skddCode = "SKDDCT";
							break;

						default:
							break;
					} // switch

					prop.LoadFromSKDDItems(Host, skddCode, persistName, (long)ID, Name, GetLevel());
					break;
				}
					
				case PropID.RoofFramingSubFacia:
				{
					prop.LoadFromSKDDItems(Host, "SKDDRF", SubfasciaMatID, (long)ID, Name, (Level)GetLevel());
					break;
				}
					
				case PropID.RoofFramingRidgeBeamCount:
				{
					prop.AddOption(1, RS.SINGLE);
					prop.AddOption(2, RS.DOUBLE);
					prop.AddOption(3, RS.TRIPLE);
					prop.AddOption(4, "4");
					prop.AddOption(5, "5");
					prop.AddOption(6, "6");
					prop.Value = RidgeBeamCount;
					break;
				}
					
				case PropID.RoofFramingRafterHipCount:
				{
					prop.AddOption(0, SktRC.StringNone);
					prop.AddOption(1, RS.SINGLE);
					prop.AddOption(2, RS.DOUBLE);
					prop.AddOption(3, RS.TRIPLE);
					prop.AddOption(4, "4");
					prop.AddOption(5, "5");
					prop.AddOption(6, "6");
					prop.Value = HipRafterCount;
					break;
				}

				case PropID.RoofFramingCollarTiePos:
				{
					prop.Value = CollarTiePosition;
					// Fills options for enum values 0 through 4, which matches the five cases in
					// GetRoofCollarTieTypeUIName; a new CollarTiePosition needs this bound raised.
					for (int i=0; i<5; i++)
					{
						prop.AddOption(
							 (CollarTiePosition)i
							,GetRoofCollarTieTypeUIName((CollarTiePosition)i)
						);
					}
					break;
				}
					
				case PropID.RoofFramingType:
				{
					// Fill in choices for Framing Type [ None, Stick ]
					prop.AddOption(RoofConstruction.RFT_NONE, RS.NONE);
					prop.AddOption(RoofConstruction.RFT_STICK_FRAME, RS.STICK);
					prop.Value = RoofFramingType;
					break;
				}

				default:
					return base.GetProperty(id, prop);
			}

			return true;
		}

		//-----------------------------------------------------------------------
		/// <summary>
		/// Applies a roof framing property to this group.
		/// </summary>
		/// <param name="prop"></param>
		/// <param name="updateFlags"></param>
		/// <param name="result"></param>
		/// <returns>true if the property is a roof framing property</returns>
		protected bool SetRoofFramingProperties(Property prop, ref UpdateType updateFlags, out Result result)
		{
			switch (prop.ID)
			{
				case PropID.RoofFramingCenters:
				{
					// Outside stick framing the chosen center is dropped, but update flags are
					// still raised.
					if (RoofFramingType == RoofConstruction.RFT_STICK_FRAME)
					{
						FrameCenterStickID = (FramingCenterID) prop.Value;
					}

					updateFlags |= UpdateType.REDRAW;
					updateFlags |= UpdateType.CHANGED;
					break;
				}

				case PropID.RoofFramingCustomCenters:
				{
					FrameCustomCenters = (double) prop.Value;

						// Always update
						updateFlags |= UpdateType.REDRAW;
						updateFlags |= UpdateType.CHANGED;
					break;
				}

				case PropID.RoofFramingCommonRafter:
				{
					CommonRafterMatID = ((SKDDItem) prop.Value).PersistName;

						// Always update
						updateFlags |= UpdateType.REDRAW;
						updateFlags |= UpdateType.CHANGED;
					break;
				}

				case PropID.RoofFramingRidgeBeam:
				{
					RidgeBeamMatID = ((SKDDItem) prop.Value).PersistName;

						// Always update
						updateFlags |= UpdateType.REDRAW;
						updateFlags |= UpdateType.CHANGED;
					break;
				}

				case PropID.RoofFramingRidgeBeamCount:
				{
					RidgeBeamCount = (int) prop.Value;

						// Always update
						updateFlags |= UpdateType.REDRAW;
						updateFlags |= UpdateType.CHANGED;
					break;
				}

				case PropID.RoofFramingHipRafter:
				{
					HipRafterMatID = ((SKDDItem) prop.Value).PersistName;

						// Always update
						updateFlags |= UpdateType.REDRAW;
						updateFlags |= UpdateType.CHANGED;
					break;
				}

				case PropID.RoofFramingRafterHipCount:
				{
					HipRafterCount = (int) prop.Value;

						// Always update
						updateFlags |= UpdateType.REDRAW;
						updateFlags |= UpdateType.CHANGED;
					break;
				}

				case PropID.RoofFramingCollarTie:
				{
					CollarTieMatID = ((SKDDItem) prop.Value).PersistName;

						// Always update
						updateFlags |= UpdateType.REDRAW;
						updateFlags |= UpdateType.CHANGED;
					break;
				}

				case PropID.RoofFramingCollarTiePos:
				{
					CollarTiePosition = (CollarTiePosition) prop.Value;

						// Always update
						updateFlags |= UpdateType.REDRAW;
						updateFlags |= UpdateType.CHANGED;
					break;
				}

				case PropID.RoofFramingSubFacia:
				{
					SubfasciaMatID = ((SKDDItem) prop.Value).PersistName;

						// Always update
						updateFlags |= UpdateType.REDRAW;
						updateFlags |= UpdateType.CHANGED;
					break;
				}

				case PropID.RoofFramingType:
				{
					RoofFramingType = (RoofConstruction) prop.Value;

						// Always update
						updateFlags |= UpdateType.REDRAW;
						updateFlags |= UpdateType.CHANGED;
					break;
				}

				case PropID.RoofSheathing:
				{
					// Written to the field directly; the Sheathing setter has no extra logic, so
					// the effect is the same.
					_roofSheathing = ((SKDDItem) prop.Value).PersistName;

						// Always update
						updateFlags |= UpdateType.REDRAW;
						updateFlags |= UpdateType.CHANGED;
					break;
				}

				default:
					result = null;
					return false;
			}

			result = new Result(ResultCodes.RC_OK, "");
			return true;

		}//SetRoofFramingProperties

		//-----------------------------------------------------------------------
		public override Result SetProperty(Property prop, ref UpdateType updateFlags, Properties dependentProps)
		{
			// If not a prop for Roofs or Roof Framing, then let base handle it.
			if (!RoofWireFrameGroup.IsValidRoofProperty(prop.ID))
			{
				// Props outside the framing span go to the base group; framing props never reach
				// base.SetProperty.
				return base.SetProperty(prop, ref updateFlags, dependentProps);
			}

			// If roof prop
			Result result;
			// The bool return is ignored because IsValidRoofProperty already limited prop.ID to
			// the cases handled there, so result is the success Result in practice.
			this.SetRoofFramingProperties(prop, ref updateFlags, out result);
			return result;

		}//SetProperty

		//-----------------------------------------------------------------------
		// Framing Props for Roofs.
		public override bool IsValidProperty(Property prop)
		{
			// Sanity Check
			if (prop == null)
				return false;

			// Check certain kind of roof props for structural roofs
			switch (prop.ID)
			{
				// Every framing detail is editable only for stick framing; the framing type itself
				// always is.
				case PropID.RoofFramingCenters:
				case PropID.RoofSheathing:
					return ((bool)(RoofFramingType == RoofConstruction.RFT_STICK_FRAME));

				case PropID.RoofFramingCommonRafter:
				case PropID.RoofFramingHipRafter:
				case PropID.RoofFramingRafterHipCount:
				case PropID.RoofFramingSubFacia:
					return ((bool)(RoofFramingType == RoofConstruction.RFT_STICK_FRAME));

				case PropID.RoofFramingRidgeBeam:
				case PropID.RoofFramingRidgeBeamCount:
				case PropID.RoofFramingCollarTie:
				case PropID.RoofFramingCollarTiePos:
					return ((bool)(RoofFramingType == RoofConstruction.RFT_STICK_FRAME));

				case PropID.RoofFramingType:
					return true;

				default:
					return base.IsValidProperty(prop);
			}
		}

		//---------------------------------------------------------------------------
		private static bool IsValidRoofProperty(PropID propID)
		{
			// All roof framing props can be determined via this check
			bool isValidProp = true;
			// Single unsigned compare covering PropID values 223 through 233 inclusive:
			// subtracting 223 makes anything below it wrap to a huge uint, so only 0..10 pass.
			// Example: 222 becomes 4294967295 and fails, 233 becomes 10 and passes.
			// RoofFramingCustomCenters lies outside that span and is allowed separately.
			// Renumbering PropID breaks this routing into SetRoofFramingProperties.
			if (((uint)((int)propID - 223) > 10u) &&
				(propID != PropID.RoofFramingCustomCenters))
			{
				isValidProp = false;
			}

			return isValidProp;
		}

		//---------------------------------------------------------------------------
		/// <summary>	Copy another RoofWireFrameGroup into this one. </summary>
		/// <param name="srcObj">	 	The source object. </param>
		/// <param name="fixup">	The copy identifier fixup. </param>
		/// <param name="pPath">	The id path. </param>
		/// <returns>	if Success. </returns>
		protected override bool CopyFrom(Base srcObj, Fixup<SktID> fixup, SktIDPath pPath)
		{
			bool isOK = base.CopyFrom(srcObj, fixup, pPath);
			if (!isOK)
				return false;

			RoofWireFrameGroup thatWireFrame = srcObj as RoofWireFrameGroup;

			if (thatWireFrame == null)
				return false;

			_mainStructure = thatWireFrame._mainStructure;

			_ridgeBeamMatID = thatWireFrame._ridgeBeamMatID;
			_ridgeBeamCount = thatWireFrame._ridgeBeamCount;
			_hipRafterMatID = thatWireFrame._hipRafterMatID;
			_hipRafterCount = thatWireFrame._hipRafterCount;
			_commonRafterMatID = thatWireFrame._commonRafterMatID;
			_collarTieMatID = thatWireFrame._collarTieMatID;
			_collarTiePos = thatWireFrame._collarTiePos;
			_subfasciaMatID = thatWireFrame._subfasciaMatID;
			_frameCenterStickID = thatWireFrame._frameCenterStickID;
			_frameCustomCenters = thatWireFrame._frameCustomCenters;
			_roofFramingType = thatWireFrame._roofFramingType;
			_roofSheathing = thatWireFrame._roofSheathing;

			return true;
		}

		//---------------------------------------------------------------------------
		/// <summary>	Gets all dimensioneds (including shapes). </summary>
		/// <param name="dimObjs">	[in,out] The dim objects. </param>
		public override void GetAllDimensioned(Dimensioneds dimObjs)
		{
			base.GetAllDimensioned(dimObjs);

			// Get all good sectors which belong to this RwfG.
			Level level = GetLevel();
			foreach (Sector sector in level.GetSectors())
			{
				if (sector.ContainGroupID == this.ID)
				{
					if (!dimObjs.Contains(sector))
					{
						dimObjs.Add(sector);
					}
				}
			}

			// Shapes are added without the duplicate check used for sectors.
			foreach (Shape shape in ShapeIterator.GetShapesOnFaces(RWF2))
			{
				dimObjs.Add(shape);
			}

		}

		//---------------------------------------------------------------------------
		/// <summary> Gets measurements. </summary> <param name="mmts">	 	[in,out] The mmts. </param> <param
		/// name="sets">	 	The sets. </param> <param name="is3D">	 	true if 3 level. </param> <returns>	.
		/// </returns>
		public override bool GetMeasurements(Measurements mmts, uint sets, bool is3D)
		{
			if (!Measurable.AllowMeasurements(Document, this))
			{
				return false;
			}
			
			foreach (RoofWireLine line in GetLines())
			{
				line.GetMeasurements(mmts, sets, is3D);
			}
			return true;
		}

		//---------------------------------------------------------------------------
		public override bool GetVariable(
			String variable
			, out double value
			, ISketchTransferItemDoc item
			, bool includeNonLineItemVariables
		)
		{
			string varTemp = variable;
			UnformatVarName(ref varTemp);
			string varUpper = varTemp.ToUpper();
			bool retVal = false;
			double totalValue = 0.0;
			value = 0.0;
			SktFaceID faceID;
			string quantity;
			// Area totals sum each face's result; retVal is true if any face knew the variable.
			if (String.Compare(varUpper, "SF", StringComparison.CurrentCultureIgnoreCase) == 0 || 
				String.Compare(varUpper, "SQ", StringComparison.CurrentCultureIgnoreCase) == 0 ||
				String.Compare(varUpper, "M2", StringComparison.CurrentCultureIgnoreCase) == 0)
			{
				// Accumulate all face values
				foreach (RoofWireFace face in GetFaces())
				{
					double subValue;
					retVal |= face.GetVariable(variable, out subValue, item, includeNonLineItemVariables);
					totalValue += subValue;
				}

				value = totalValue;
				return retVal;		
			}
			// Accumulate line values
			if (String.Compare(varUpper, "P", StringComparison.CurrentCultureIgnoreCase) == 0 ||
				String.Compare(varUpper, "EAVE", StringComparison.CurrentCultureIgnoreCase) == 0 ||
				String.Compare(varUpper, "RAKE", StringComparison.CurrentCultureIgnoreCase) == 0 ||
				String.Compare(varUpper, "R", StringComparison.CurrentCultureIgnoreCase) == 0 ||
				String.Compare(varUpper, "HIP", StringComparison.CurrentCultureIgnoreCase) == 0 ||
				String.Compare(varUpper, "VAL", StringComparison.CurrentCultureIgnoreCase) == 0 ||
				String.Compare(varUpper, "FLASH", StringComparison.CurrentCultureIgnoreCase) == 0 ||
				String.Compare(varUpper, "STEPFLASH", StringComparison.CurrentCultureIgnoreCase) == 0 ||
				String.Compare(varUpper, "TRID", StringComparison.CurrentCultureIgnoreCase) == 0 ||
				String.Compare(varUpper, "TVAL", StringComparison.CurrentCultureIgnoreCase) == 0
			   )
			{
				foreach (RoofWireLine line in GetLines())
				{
					double subValue;
					retVal |= line.GetVariable(variable, out subValue, item, includeNonLineItemVariables);
					totalValue += subValue;
				}

				value = totalValue;
				return retVal;
			}

			// Get the variable value for a specific wire face

			// If a roof face ID, check for a face var
			if (StdRoof2.GetFaceIDFromVar(varTemp, out faceID, out quantity))
			{
				if (quantity.Equals("SF") ||
					quantity.Equals("SQ") ||
					quantity.Equals("M2") ||
					quantity.Equals("EA") ||
					quantity.Equals("LL") ||
					quantity.Equals("IWS") ||
					quantity.Equals("ULAY"))
				{
					// We need to use full name for with roof mode on, 
					// since committ roof mode on path simplifies this to face variable name.
					string longVar = (GetIsWireFaceGroupMode()) ? variable : quantity;
					foreach (RoofWireFace face in GetFaces())
					{
						// Unique Face IDs are persisted, and thus there will always be a 'match'
						if (face.FaceID == faceID)
						{
							retVal = face.GetVariable(longVar, out value, item, includeNonLineItemVariables);
							return retVal;
						}
					} // foreach (face)
				} // else if (var = roof face var)
			} // if (faceID from roof mode var)

			// If a roof line id, check for a line var
			if ((3 < varTemp.Length) && (varTemp.StartsWith("L")))
			{
				string[] varParts = variable.Split('.');
				if (varParts.Length == 2)
				{
					if (varParts[1].Equals("P") ||
						varParts[1].Equals("R") ||
						varParts[1].Equals("TRID") ||
						varParts[1].Equals("HIP") ||
						varParts[1].Equals("VAL") ||
						varParts[1].Equals("TVAL") ||
						varParts[1].Equals("EAVE") ||
						varParts[1].Equals("RAKE") ||
						varParts[1].Equals("FLASH") ||
						varParts[1].Equals("STEPFLASH")||
						varParts[1].Equals("EA"))
					{
						// Make sure that we are in the specific line before reporting its var.
						foreach (RoofWireLine line in GetLines())
						{
							if (String.Compare(line.Code, varParts[0], StringComparison.CurrentCultureIgnoreCase) == 0)
							{
								return line.GetVariable(varParts[1], out value, null, includeNonLineItemVariables);
							}
						}
					}//if lineVar
				}//if 2 var string parts
			}//if (lineID from roof mode)

			// If gets to here, then we still might have a variable at the room level (which now mirrors
			// flooring rooms, in that everything exists at the WIREFRAME level.
			if (variable.IndexOf('.') >= 0)
			{
				// Perform iteration on any object that can calc a value from a variable
				Dimensioneds dims = new Dimensioneds();
				this.GetAllDimensioned(dims);

				foreach (Dimensioned dimension in dims)
				{
					if (dimension.GetVariable(variable, out value, item, includeNonLineItemVariables))
					{
						// Variables can only reference a single entity or its properties
						// so if we return true we have found the property and are done.
						return true;
					}
				}
			}//if (has . -- i.e. variable value for room level or under object)
			return retVal;
		}

		//---------------------------------------------------------------------------
		public override VariableDefs GetVariableDefs(bool inclSubgroups, bool includeNonLineItemVariables)
		{
			// Check if the item script is present to evaluate ice and water shield and underlay.
			bool includeIWSandUnderlay = HasValbenixItemScript();

			VariableDefs variables = new VariableDefs();
			bool isMetric = GetIsMetric();

			// sum of perimeter
			SKT_DIM_UNIT unit = isMetric ? SKT_DIM_UNIT.SKT_DIM_METER : SKT_DIM_UNIT.SKT_DIM_FOOT;
			variables.Add(new VariableDef("P", unit, 1, RS.SKETCH_TOTAL_PERIM_LEN));
			// sum of eave, rake, ridge, hip, valley, flash, step flash
			variables.Add(new VariableDef("EAVE", unit, 1, RS.TOTAL_EAVE_LEN));
			variables.Add(new VariableDef("RAKE", unit, 1, RS.TOTAL_RAKE_LEN));
			variables.Add(new VariableDef("R", unit, 1, RS.TOTAL_RIDGE_LEN_LOWERCASE));
			variables.Add(new VariableDef("HIP", unit, 1, RS.TOTAL_HIP_LEN_LOWERCASE));
			variables.Add(new VariableDef("VAL", unit, 1, RS.TOTAL_VAL_LEN_LOWERCASE));
			variables.Add(new VariableDef("FLASH", unit, 1, RS.TOTAL_FLASH_LEN));
			variables.Add(new VariableDef("STEPFLASH", unit, 1, RS.TOTAL_STEPFLASH_LEN));
			
			// Transition ridge and valley totals are offered only when that spec is on, although
			// GetVariable answers them either way.
			if (IsOn(Spec.UsbrimeRelRoofTransitionVars))
			{
				variables.Add(new VariableDef("TRID", unit, 1, RS.TOTAL_TRAN_RID_LEN_LOWERCASE));
				variables.Add(new VariableDef("TVAL", unit, 1, RS.TOTAL_TRAN_VAL_LEN_LOWERCASE));
			}

			// sum of face area and number of squares
			if (isMetric)
				variables.Add(new VariableDef("M2", SKT_DIM_UNIT.SKT_DIM_METER, 2, RS.SKETCH_SURFACE_AREA));
			else
			{
				variables.Add(new VariableDef("SF", SKT_DIM_UNIT.SKT_DIM_FOOT, 2, RS.SKETCH_SURFACE_AREA));
				variables.Add(new VariableDef("SQ", SKT_DIM_UNIT.SKT_DIM_SQUARE, 1, RS.NUMBER_OF_SQUARES_LOWERCASE));
			}

			foreach (RoofWireFace face in GetFaces())
			{
				SktFaceID id = face.FaceID;

				string detailDesc = RS.SKETCH_AREA_OF_FACE(IDMethods.ConvertToString(id));
				// Imperial units get SF and SQ per face, metric units get M2; IWS and ULAY are
				// added only when the item script exists.
				if (!isMetric)
				{
					variables.Add(CreateVariableDef(detailDesc, id, "SF", SKT_DIM_UNIT.SKT_DIM_FOOT, 2));

					string detailDescSquares = String.Format(RS.SKETCH_NUMBER_OF_SQUARES_OF_FACE(IDMethods.ConvertToString(id)));
					variables.Add(CreateVariableDef(detailDescSquares, id, "SQ", SKT_DIM_UNIT.SKT_DIM_SQUARE, 1));
				}
				else
				{
					variables.Add(CreateVariableDef(detailDesc, id, "M2", SKT_DIM_UNIT.SKT_DIM_METER, 2));
				}
				if (includeIWSandUnderlay)
				{
					string faceIDString = IDMethods.ConvertToString(id);
					string detailDescIWS = RS.SKETCH_ROOF_ICE_WATER_BARRIER_AREA_FACE(faceIDString);
					variables.Add(CreateVariableDef(detailDescIWS, id, "IWS", unit, 2));
					
					string detailDescUnderlay = RS.SKETCH_ROOF_UNDERLAY_AREA_FACE(faceIDString);
					variables.Add(CreateVariableDef(detailDescUnderlay, id, "ULAY", unit, 2));
				}
			} // foreach (face)

			return variables;
		}

		//---------------------------------------------------------------------------
		private  static VariableDef CreateVariableDef(string detailDesc, SktFaceID sharedID, string quantity, SKT_DIM_UNIT unit, int degree)
		{
			string variableName = IDMethods.ToFaceName(sharedID) + quantity;

			VariableDef def = new VariableDef();
			def.name = variableName;
			def.desc = detailDesc;
			def.unit = unit;
			def.degree = degree;

			return def;
		}

		//---------------------------------------------------------------------------
		/// <summary>
		/// Given a point, possibly select a variable that is a property of this object.
		/// If the mouse is over a specific roofID, then list properties for that roof; otherwise, if
		/// over the hit-test line, list roof-level properties.
		/// </summary>
		/// <returns>true if and only if pt lies on this object</returns>
		public override bool GetVariableCandidates(DisplayParams dp, PointD pt, VariableRefs variables, bool buddy, bool defaultsOnly)
		{
			SktFaceID faceID;
			if (!defaultsOnly && IsPtInFaceLabel(dp, pt, out faceID))
			{
				RoofWireFace face = GetFaceByFaceID(faceID);
				if (null != face)
				{
					string faceName = IDMethods.ToFaceName(faceID);

					if (!GetIsMetric())
					{
						variables.Add(face.CreateVariableRef(faceName + "SF"));
						variables.Add(face.CreateVariableRef(faceName + "SQ"));
					} else
					{
						variables.Add(face.CreateVariableRef(faceName + "M2"));
					}
				}
			}
			else
			{
				variables.Add(CreateVariableRef("P"));
				variables.Add(CreateVariableRef("EAVE"));
				variables.Add(CreateVariableRef("RAKE"));
				variables.Add(CreateVariableRef("R"));
				variables.Add(CreateVariableRef("HIP"));
				variables.Add(CreateVariableRef("VAL"));
				variables.Add(CreateVariableRef("FLASH"));
				variables.Add(CreateVariableRef("STEPFLASH"));

				if (!GetIsMetric())
				{

					variables.Add(CreateVariableRef("SF"));
					variables.Add(CreateVariableRef("SQ"));
				} else
				{
					variables.Add(CreateVariableRef("M2"));
				}
			}

			return true;
		}

		//---------------------------------------------------------------------------
		/// <summary>
		/// Add all the variables to use in formulas
		/// </summary>
		/// <param name="evaluator"></param>
		public override void GetVariableRules(ExpressionEvaluator evaluator)
		{
			List<string> eaveVars		= new List<string>();
			List<string> rakeVars		= new List<string>();
			List<string> ridgeVars		= new List<string>();
			List<string> valleyVars		= new List<string>();
			List<string> hipVars		= new List<string>();
			List<string> perimetVars	= new List<string>();
			List<string> flashVars		= new List<string>();
			List<string> stepFlashVars	= new List<string>();

			List<string> faceSqVars = new List<string>();
			List<string> faceSfVars = new List<string>();
			List<string> faceM2Vars = new List<string>();

			foreach (RoofWireFace face in this.GetFaces())
			{
				string faceName = IDMethods.ToFaceName(face.FaceID);
				// faceSqVars holds the SF names and faceSfVars the SQ names; the macros below pair
				// them crosswise, so SF still expands to SF names and SQ to SQ names.
				faceSqVars.Add(faceName + "SF");
				faceSfVars.Add(faceName + "SQ");
				faceM2Vars.Add(faceName + "M2");
			}

			foreach (RoofWireLine line in this.GetLines())
			{
				switch (line.LineType)
				{
					case RoofWireLineType.Ridge:
					{
						ridgeVars.Add(line.FormatLongVarName("R"));
						break;
					}

					case RoofWireLineType.Valley:
					{
						valleyVars.Add(line.FormatLongVarName("VAL"));
						break;
					}

					case RoofWireLineType.HipRidge:
					{
						hipVars.Add(line.FormatLongVarName("HIP"));
						break;
					}

					case RoofWireLineType.Edge:
					{
						perimetVars.Add(line.FormatLongVarName("P"));
						// An edge counts toward perimeter always, and toward eave or rake at most
						// once; an edge that is neither only adds to perimeter.
						if (line.IsEave)
						{
							eaveVars.Add(line.FormatLongVarName("EAVE"));
						}
						else if (line.IsRake)
						{
							rakeVars.Add(line.FormatLongVarName("RAKE"));
						}
						break;
					}

					case RoofWireLineType.Flash:
					{
						flashVars.Add(line.FormatLongVarName("FLASH"));
						break;
					}

					case RoofWireLineType.StepFlash:
					{
						stepFlashVars.Add(line.FormatLongVarName("STEPFLASH"));
						break;
					}

					default:
					{
						break;
					}

				}
			}
		
			evaluator.CreateMacro("P").AddVariables(perimetVars);
			evaluator.CreateMacro("EAVE").AddVariables(eaveVars);
			evaluator.CreateMacro("RAKE").AddVariables(rakeVars);
			evaluator.CreateMacro("R").AddVariables(ridgeVars);
			evaluator.CreateMacro("VAL").AddVariables(valleyVars);
			evaluator.CreateMacro("HIP").AddVariables(hipVars);
			evaluator.CreateMacro("FLASH").AddVariables(flashVars);
			evaluator.CreateMacro("STEPFLASH").AddVariables(stepFlashVars);
			
			evaluator.CreateMacro("SF").AddVariables(faceSqVars);
			evaluator.CreateMacro("SQ").AddVariables(faceSfVars);
			evaluator.CreateMacro("M2").AddVariables(faceM2Vars);
		}

		//---------------------------------------------------------------------------
		public override void GetVariableBreakdown(string variable, List<VariableRef> vars)
		{
			string varWoDot = variable;
			// Names that cannot be unformatted yield no breakdown.
			if (UnformatVarName(ref varWoDot).Code == ResultCodes.BUSINESS_VARIABLE_CODE_MISMATCH)
			{
				return;
			}
			if (varWoDot != "SF" &&
				varWoDot != "SQ" &&
				varWoDot != "P" &&
				varWoDot != "HIP" &&
				varWoDot != "R" &&
				varWoDot != "M2" &&
				varWoDot != "VAL")
			{

				// Face-specific names like "F3SQ" resolve to that face's variable ref; group 2
				// holds the quantity suffix.
				Match match = Regex.Match(varWoDot, @"F(\d+)(SQ|SF|M2)");
				SktFaceID id;
				if (match.Success && IDMethods.TryParse(match.Groups[1].Value, out id))
				{
					RoofWireFace face = GetFaceByFaceID(id);
					if (face != null)
					{
						vars.Add(face.CreateVariableRef(IDMethods.ToFaceName(id) + match.Groups[2]));
					}
				}

			}

			if (varWoDot == "SF" ||
				varWoDot == "SQ" ||
				varWoDot == "M2")
			{
				foreach (RoofWireFace face in GetFaces())
				{
					SktFaceID id = face.FaceID;
					vars.Add(face.CreateVariableRef(IDMethods.ToFaceName(id) + varWoDot));
				}
			}
			else if (varWoDot == "R" ||
				varWoDot == "P" ||
				varWoDot == "HIP" ||
				varWoDot == "VAL")
			{
				// Line totals give every line a ref for the quantity, not only lines of the
				// matching type.
				foreach (RoofWireLine line in this.GetLines())
				{
					vars.Add(line.CreateVariableRef(line.FormatLongVarName(varWoDot)));
				}
			}
			else
			{
				// Per-face names also reach this branch, so they add both the face ref and a
				// group-level ref.
				vars.Add(CreateVariableRef(FormatLongVarName(varWoDot)));
			}
			
		}

		//-----------------------------------------------------------------------------
		/// <summary>	Updates the roof wire frames for the given level. </summary>
		/// <param name="parent">			The parent. </param>
		/// <param name="forceUpdate">	  	the force update. </param>
		public static void UpdateRoofWireFrame(
			 Level parent
			,bool forceUpdate
		)
		{
			if (parent == null)
				return;

			IEnumerable<RoofWireFrameGroup> rwfgs = parent.GetRoofWireFrameGroups();
			UpdateRoofWireFrame(parent, rwfgs, forceUpdate);
		}

		//-----------------------------------------------------------------------------
		/// <summary>	Updates the given roof wire frames for the given level. </summary>
		/// <param name="level">			The level. </param>
		/// <param name="roofs">			The roofs to update. </param>
		/// <param name="forceUpdate">	  	the force update. </param>
		public static void UpdateRoofWireFrame(
			 Level level
			,IEnumerable<RoofWireFrameGroup> roofs
			,bool forceUpdate
		)
		{
			if (level == null)
				return;

			// Even if we don't update everything, we must populate the inner labelling polygons, as we may need to do so
			// to see whether sectors are interior sectors in this pass.

			Sectors sectors = new Sectors(level.ChildrenOfType<Sector>());

			//--------------------------------------
			// Gather all the FaceIDs of each face.
			//--------------------------------------
			foreach (RoofWireFrameGroup roof in roofs)
			{
				// Dirty flags are cleared before recomputation; forceUpdate redoes clean roofs
				// too.
				if (forceUpdate || roof.Dirty || roof.RWF2.Dirty)
				{
					roof.Dirty = false;
					roof.RWF2.Dirty = false;

					// Faces are taken from RWF2, as in GetFaces.
					RoofWireFaces faces = new RoofWireFaces(roof.GetFaces());

					foreach (RoofWireFace roofWireFace in faces)
					{
						roof.RWF2.GetLinesAndSetUpLineFaceIDs(roofWireFace);
					}

					//----------------------------
					// Outside vs. Interior Sectors
					//----------------------------

					// Check only interior sectors
					foreach (Sector sector in sectors)
					{
						if (sector.ContainGroupID != roof.ID)
							continue;

						// Vertical sectors are skipped; each remaining sector takes the first face
						// whose polygon contains its interior polygon.
						if (sector.IsVertical)
							continue;

						Polygon pgon = sector.InteriorPolygon;
						foreach (RoofWireFace wireFace in faces)
						{
							if (wireFace.GetPoly().IsPolyInsidePoly(pgon))
							{
								sector.ContainWireFace = wireFace.FaceID;
								sector.Dirty = true;
								break;
							}
						}
					}//foreach (sector)

					// Project all refs to their correct planes
					foreach (RefLine refLine in roof.ChildrenOfType<RefLine>())
					{
						PlaneEq plane;				
						// Rain gutters keep their Z; other ref lines are projected onto their
						// container plane, and their cached bounds are dropped because the
						// geometry may have moved.
						if (!refLine.IsRainGutter && refLine.GetContainerPlaneEq(out plane))
						{
							refLine.GetLine().ProjectZToPlane(plane);

							// may have changed lines, so nuke bounding box
							refLine.ClearBoundingCube();
						}
					}
				} // if (dirty)
			} // foreach (roof)
		}//UpdateRoofWireFrame
	}//class
}//namespace
