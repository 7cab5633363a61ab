/*
 * Keeps a standard roof's face list, face IDs, heights and stored fields consistent with its type,
 * ridges and hip ends. CreateFaces builds or rebuilds the face list from the roof type, ridge or
 * segment count, walls that carry a roof face, and hip ends. GiveFacesUniqueNames renumbers faces
 * whose IDs clash with other roofs or roof wire faces on the same level, and UpdateFacesEaveHeight
 * copies side eave heights onto faces by their position in the list. Write first syncs the
 * RoofRidge and Roof2HipEnd children from the in-memory ridge and hip data, and ConvertChildren
 * rebuilds that data from those children; Read, ConvertClientData and ConvertFromPrevLoss restore
 * and migrate the remaining fields.
 */
namespace Sketch.Busi
{
    using Sketch.CoreEnumerations;
    using Sketch.Interface;
    using Sketch.Interface.Extras;
    using Sketch.Sys;
    using Sketch.Utils;
    using System;
    using System.Collections.Generic;

    public partial class StdRoof2 : Roof2
    {
        /// <summary>
        /// Relies on the face order that AppendNewFaces creates: side faces first, then hip-end
        /// faces. For Gable, faces 0 and 1 get sides A and B. For Shed, only face 0 is set, and it
        /// takes side B.
        /// </summary>
        private void UpdateFacesEaveHeight()
        {
            if (this._faces.Count > 0)
            {
                RoofType type = base._roofType;
                switch (type)
                {
                    case RoofType.Gable:
                        this._faces[0].EaveHeight = this.GetEaveHeight(Side.A);
                        this._faces[1].EaveHeight = this.GetEaveHeight(Side.B);
                        return;

                    case RoofType.Shed:
                        this._faces[0].EaveHeight = this.GetEaveHeight(Side.B);
                        return;

                    case RoofType.Hip:
                    case RoofType.Cross:
                    case RoofType.Dormer:
                    case RoofType.HalfHip:
                        {
                            // num is the index of the first hip-end face. It is 2 after the two
                            // side faces, or 1 for HalfHip, which has a single side face.
                            int num = 2;
                            if (base._roofType != RoofType.HalfHip)
                            {
                                this._faces[0].EaveHeight = this.GetEaveHeight(Side.A);
                                this._faces[1].EaveHeight = this.GetEaveHeight(Side.B);
                            }
                            else
                            {
                                this._faces[0].EaveHeight = this.GetEaveHeight(Side.B);
                                num = 1;
                            }
                            // Exactly one hipped end with more than two faces: the one hip face at
                            // index num takes that end's hip base height. Example: a Hip roof with
                            // only end 1 hipped and three faces sets face 2 from
                            // GetHipBaseHeight(1), then returns.
                            if ((this.IsHipEnd(0) != this.IsHipEnd(1)) && (this._faces.Count > 2))
                            {
                                int end = this.IsHipEnd(0) ? 0 : 1;
                                this._faces[num].EaveHeight = this.GetHipBaseHeight(end);
                                return;
                            }
                            // Reached when both ends or neither end is hipped. Faces num and num+1
                            // take the HipC and HipD eave heights, but only if the list has more
                            // than three faces.
                            if (this._faces.Count > 3)
                            {
                                this._faces[num].EaveHeight = this.GetEaveHeight(Side.HipC);
                                this._faces[num + 1].EaveHeight = this.GetEaveHeight(Side.HipD);
                            }
                            return;
                        }
                    // These types share side A's eave height on every face. Any type not listed,
                    // such as N_Sided or Outline, leaves face heights unchanged.
                    case RoofType.Flat:
                    case RoofType.Valley:
                    case RoofType.Turret:
                        foreach (Roof2.Face item in this._faces)
                        {
                            item.EaveHeight = this.GetEaveHeight(Roof2.Side.A);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Rebuilds the face list when it is empty, when an N_Sided roof's face count differs from
        /// the expected count, and always for Outline. Otherwise it keeps the existing faces and
        /// renumbers them only if an ID repeats within this roof.
        /// </summary>
        private void CreateFaces()
        {
            int count = this._faces.Count;
            int expectedFaceCount = 0;
            if (this.RoofType == RoofType.N_Sided)
            {
                // Only N_Sided needs the expected count. For other types expectedFaceCount stays 0
                // and the condition below never reads it.
                expectedFaceCount = this.GetNumFacesByType();
            }
            if ((this._faces.Count == 0) || (((this.RoofType == RoofType.N_Sided) && (expectedFaceCount != count)) || (this.RoofType == RoofType.Outline)))
            {
                this.AppendNewFaces();
                // Passing false means this roof is not skipped when taken IDs are gathered, so any
                // IDs it already reports count as taken.
                this.GiveFacesUniqueNames(false, null);
            }
            else
            {
                // The scan stops at the first repeated ID. One duplicate is enough to trigger
                // renumbering.
                HashSet<SktFaceID> values = new HashSet<SktFaceID>();
                bool idsUnique = true;
                for (int i = 0; i < count; i++)
                {
                    if (values.Contains(this._faces[i].GetUniqueID()))
                    {
                        idsUnique = false;
                        break;
                    }
                    values.Add(this._faces[i].GetUniqueID());
                }
                if (!idsUnique)
                {
                    this.GiveFacesUniqueNames(false, null);
                }
            }
        }

        /// <summary>
        /// Discards the current faces and creates one fresh face per type-based slot, then one more
        /// per hipped end, in the order UpdateFacesEaveHeight expects. Example: a Hip with one
        /// ridge, no face-bearing walls and both ends hipped gets 2 + 2 = 4 faces.
        /// </summary>
        private void AppendNewFaces()
        {
            int numFacesByType = this.GetNumFacesByType();
            this._faces.Clear();
            for (int i = 0; i < numFacesByType; i++)
            {
                this._faces.Add(new Roof2.Face(this));
            }
            for (int j = 0; j < 2; j++)
            {
                if (this.IsHipEnd(j))
                {
                    this._faces.Add(new Roof2.Face(this));
                }
            }
        }

        /// <summary>
        /// Turret and N_Sided roofs get one face per segment. Every other type gets one more face
        /// than it has ridges. Then one face is added for each wall whose HasRoofFace is set.
        /// Example: a Shed with zero ridges and one face-bearing wall gives 0 + 1 + 1 = 2.
        /// </summary>
        private int GetNumFacesByType()
        {
            int faceCount = ((this.RoofType == RoofType.Turret) || (this.RoofType == RoofType.N_Sided)) ? this._segmCount : (this._ridgeCount + 1);
            foreach (RoofWall wall in this.GetWalls())
            {
                if (wall.HasRoofFace)
                {
                    faceCount++;
                }
            }
            return faceCount;
        }

        /// <summary>
        /// Convenience overload: skips this roof's own IDs when collecting taken IDs, and records
        /// no fixups.
        /// </summary>
        public void GiveFacesUniqueNames()
        {
            this.GiveFacesUniqueNames(true, null);
        }

        /// <summary>
        /// Collects IDs already taken on the level, from StdRoof2 face IDs and every roof wire
        /// face. It then walks this roof's faces in list order: a face keeps its ID when that ID is
        /// free and gets the next free number when it is taken. Example: taken {1,2,4} and two
        /// faces both with ID 2. The first face gets 3. The second then searches from 3 and gets 5.
        /// </summary>
        public void GiveFacesUniqueNames(bool ignoreSelf, Fixup<SktFaceID> faceIDFixup)
        {
            // With ignoreSelf false, mID is the default SktID, so only a roof whose ID equals that
            // default is skipped.
            SktID mID = ignoreSelf ? base.ID : default(SktID);
            HashSet<SktFaceID> values = new HashSet<SktFaceID>();
            Level level = base.GetLevel();
            foreach (StdRoof2 roof in level.GetStdRoof2s())
            {
                if (roof.ID != mID)
                {
                    List<SktFaceID> faceUniqueIDs = roof.GetFaceUniqueIDs();
                    for (int j = 0; j < faceUniqueIDs.Count; j++)
                    {
                        values.Add(faceUniqueIDs[j]);
                    }
                }
            }
            foreach (RoofWireFace face in level.GetAllRoofWireFaces())
            {
                values.Add(face.FaceID);
            }
            // The candidate starts at 1 and only increases within one call, so a renumbered face
            // never gets a number below 1 or below an earlier reassignment.
            SktFaceID a = (SktFaceID)1;
            foreach (Roof2.Face face2 in this._faces)
            {
                SktFaceID uniqueID = face2.GetUniqueID();
                if (values.Contains(uniqueID))
                {
                    while (values.Contains(a))
                    {
                        a = (SktFaceID)(a + 1);
                    }
                    // Records the old-to-new pair so the caller can remap references that still
                    // use the old face ID.
                    if (faceIDFixup != null)
                    {
                        faceIDFixup.AddFixup(uniqueID, a);
                    }
                    // The new ID is added to the set right away, so no later face in this roof can
                    // be given the same number.
                    face2.SetUniqueID(a);
                    values.Add(a);
                }
                else
                {
                    // A free ID is still registered, so a later face in this roof that carries the
                    // same ID gets renumbered.
                    values.Add(uniqueID);
                }
            }
        }

        /// <summary>
        /// Shifts the whole roof vertically by offset. Example: eaves at 96 and 100 with a ridge at
        /// 150, shifted by 12, become 108, 112 and 162, and hip bases move by the same 12. Only the
        /// non-N_Sided path sets the redraw, changed and geometry flags; the N_Sided path passes
        /// zero flags.
        /// </summary>
        public override Result AdjustHeight(double offset)
        {
            UpdateType updateFlags = 0;
            if (this.RoofType == RoofType.N_Sided)
            {
                // The target height is read before SetEaveHeightNSided runs, so sides A and B are
                // set from side A's pre-shift height plus the offset.
                double newValue = this.GetEaveHeight(Side.A) + offset;
                this.SetEaveHeightNSided(offset);
                this.SetEaveHeight(Side.A, newValue);
                this.SetEaveHeight(Side.B, newValue);
            }
            else
            {
                this.SetEaveHeight(Side.A, this.GetEaveHeight(Side.A) + offset);
                this.SetEaveHeight(Side.B, this.GetEaveHeight(Side.B) + offset);
                // Ridge heights are shifted in place for the first _ridgeCount entries only.
                for (int i = 0; i < this._ridgeCount; i++)
                {
                    this._ridges[i].height += offset;
                }
                for (int j = 0; j < 2; j++)
                {
                    // Only hipped ends have a hip base height to move.
                    if (this.IsHipEnd(j))
                    {
                        this.SetHipBaseHeight(j, this.GetHipBaseHeight(j) + offset);
                    }
                }
                updateFlags |= UpdateType.REDRAW;
                updateFlags |= UpdateType.CHANGED;
                updateFlags |= UpdateType.Geometry;
            }
            // Both paths then move reference points and shapes by the same offset, mark the roof
            // dirty and notify the level.
            this.UpdateRefPtsHeight(offset);
            ShapeVisitor.UpdateHeights(this, offset);
            base.SetDirty();
            Property.UpdateAfterSetProperty(base.Document, base.GetLevel(), updateFlags);
            // Always returns the default result code; no step here reports failure.
            return new Result(default(ResultCodes), null);
        }

        public void CustomRoofRecalcUnderstructure()
        {
            // Recomputes the under-structure polygon in place, in _usPoly.
            this.CalcUnderStructPoly(this._usPoly);
        }

        /// <summary>
        /// Moves each RefPoint child up by delta in Z and raises its BaseHeight by the same delta,
        /// so position and base height stay in step.
        /// </summary>
        protected void UpdateRefPtsHeight(double delta)
        {
            foreach (RefPoint point in this.ChildrenOfType<RefPoint>())
            {
                PointD position = point.Position.AddZ(delta);
                point.Position = position;
                point.BaseHeight += delta;
            }
        }

        /// <summary>
        /// Returns false if the base copy fails or the source is not a StdRoof2; otherwise copies
        /// flags, ridges, framing, sheathing, wall-extension and import-state fields. Eave heights
        /// are not copied here; CopyFromEaveHeights does that separately.
        /// </summary>
        protected override bool CopyFrom(Base srcObj, Fixup<SktID> fixup, SktIDPath pPath)
        {
            if (!base.CopyFrom(srcObj, fixup, pPath))
            {
                return false;
            }
            if (!srcObj.IsA(TypeID.StdRoof2))
            {
                return false;
            }
            StdRoof2 roof = (StdRoof2) srcObj;
            this._flags = roof._flags;
            // CopyFromRidges copies as many ridges as this roof's own _ridgeCount, whatever the
            // source's count.
            this.CopyFromRidges(roof);
            this._commonRafterMatID = roof._commonRafterMatID;
            this._ridgeBeamMatID = roof._ridgeBeamMatID;
            this._ridgeBeamCount = roof._ridgeBeamCount;
            this._hipRafterMatID = roof._hipRafterMatID;
            this._hipRafterCount = roof._hipRafterCount;
            this._collarTieMatID = roof._collarTieMatID;
            this._collarTiePos = roof._collarTiePos;
            this._subfasciaMatID = roof._subfasciaMatID;
            this._frameCenterID = roof._frameCenterID;
            this._frameCenterStickID = roof._frameCenterStickID;
            this._frameCustomCenters = roof._frameCustomCenters;
            this._frameTrussPlies = roof._frameTrussPlies;
            this._roofFramingType = roof._roofFramingType;
            this._roofSheathing = roof._roofSheathing;
            this._extendRoofWalls = roof._extendRoofWalls;
            this._autoExtendWalls = roof._autoExtendWalls;
            this._roofWallHeight = roof._roofWallHeight;
            this._aerialCreated = roof._aerialCreated;
            this._bad3rdPartyPerim = roof._bad3rdPartyPerim;
            this._bad3rdPartyRidge = roof._bad3rdPartyRidge;
            this._bad3rdPartyHip = roof._bad3rdPartyHip;
            this._bad3rdPartyVal = roof._bad3rdPartyVal;
            return true;
        }

        public void CopyFromRidges(StdRoof2 pSrc)
        {
            // Loop bound is this roof's _ridgeCount, so pSrc must hold at least that many ridge
            // entries.
            for (int i = 0; i < this._ridgeCount; i++)
            {
                this._ridges[i] = pSrc._ridges[i];
            }
        }

        public void CopyFromEaveHeights(StdRoof2 pSrc)
        {
            // Only sides A and B are copied; hip-end heights are left as they were.
            this.SetEaveHeight(Side.A, pSrc.GetEaveHeight(Side.A));
            this.SetEaveHeight(Side.B, pSrc.GetEaveHeight(Side.B));
        }

        /// <summary>
        /// Reads fields in the same order Write emits them. Each read value is seeded with the
        /// current value, so an absent tag keeps the earlier setting.
        /// </summary>
        public override bool Read(InStream stream)
        {
            if (!base.Read(stream))
            {
                return false;
            }
            int version = base.Version;
            // A Valley roof stored with a version below 108 is loaded as an Outline roof.
            if ((version < 108) && (base._roofType == RoofType.Valley))
            {
                base._roofType = RoofType.Outline;
            }
            stream.ReadField(SketchTag.ATTR_SKT_FN_FLAGS, ref this._flags);
            // For versions below 104, when flag bit 4 is off, flag 0x20 is switched on.
            if ((version < 104) && !SktMath.IsFlagOn(this._flags, 4))
            {
                SktMath.AssignFlag(ref this._flags, 0x20, true);
            }
            stream.ReadField(SketchTag.ATTR_SKT_FN_COMMON_RAFTER_MATID, ref this._commonRafterMatID);
            stream.ReadField(SketchTag.ATTR_SKT_FN_RIDGE_RAFTER_MATID, ref this._ridgeBeamMatID);
            stream.ReadField(SketchTag.ATTR_SKT_FN_RIDGE_BEAM_COUNT, ref this._ridgeBeamCount);
            stream.ReadField(SketchTag.ATTR_SKT_FN_HIP_RAFTER_MATID, ref this._hipRafterMatID);
            stream.ReadField(SketchTag.ATTR_SKT_FN_HIP_RAFTER_COUNT, ref this._hipRafterCount);
            stream.ReadField(SketchTag.ATTR_SKT_FN_COLLAR_TIE_MATID, ref this._collarTieMatID);
            // Enum fields travel through an int seeded with the current value, then are cast back.
            int tag = (int) this._collarTiePos;
            stream.ReadField(SketchTag.ATTR_SKT_FN_COLLAR_TIE_POS, ref tag);
            this._collarTiePos = (CollarTiePosition) tag;
            stream.ReadField(SketchTag.ATTR_SKT_FN_SUBFASCIA_MATID, ref this._subfasciaMatID);
            tag = (int) this._frameCenterID;
            stream.ReadField(SketchTag.ATTR_SKT_FN_ROOF_CENTERS, ref tag);
            this._frameCenterID = (FramingCenterID) tag;
            // When the stick-framing centers tag is absent, it falls back to the general frame
            // center ID just read, not to the leftover tag value.
            if (stream.ReadField(SketchTag.ATTR_SKT_FN_ROOF_CENTERS_STICK, ref tag))
            {
                this._frameCenterStickID = (FramingCenterID) tag;
            }
            else
            {
                this._frameCenterStickID = this._frameCenterID;
            }
            stream.ReadField(SketchTag.ATTR_SKT_FN_CUSTOM_CENTERS, ref this._frameCustomCenters);
            stream.ReadField(SketchTag.ATTR_SKT_FN_TRUSS_PLIES, ref this._frameTrussPlies);
            // Truss plies are raised to at least 1, so a stored 0 or a negative count becomes 1.
            if (this._frameTrussPlies < 1)
            {
                this._frameTrussPlies = 1;
            }
            // tag is seeded with the current framing type, so a missing framing-type tag leaves
            // it as it was.
            tag = (int) this._roofFramingType;
            stream.ReadField(SketchTag.ATTR_SKT_FN_ROOF_FRAMING_TYPE, ref tag);
            this._roofFramingType = (RoofConstruction) tag;
            // Sheathing goes through a local string seeded with the current value, so a missing
            // tag leaves it unchanged.
            string data = this._roofSheathing;
            stream.ReadField(SketchTag.ATTR_SKT_FN_ROOF_SHEATHING, ref data);
            this._roofSheathing = data;
            stream.ReadField(SketchTag.ATTR_SKT_FN_THIRD_PARTY_RIDGE, ref this._thirdPartyRidge);
            stream.ReadField(SketchTag.ATTR_SKT_FN_THIRD_PARTY_HIP, ref this._thirdPartyHip);
            stream.ReadField(SketchTag.ATTR_SKT_FN_THIRD_PARTY_VALLEY, ref this._thirdPartyValley);
            stream.ReadField(SketchTag.ATTR_SKT_FN_THIRD_PARTY_PERIM, ref this._thirdPartyPerim);
            stream.ReadBool(SketchTag.ATTR_SKT_FN_BAD_IMPORT_PERIM, ref this._bad3rdPartyPerim);
            stream.ReadBool(SketchTag.ATTR_SKT_FN_BAD_IMPORT_RIDGE, ref this._bad3rdPartyRidge);
            stream.ReadBool(SketchTag.ATTR_SKT_FN_BAD_IMPORT_HIP, ref this._bad3rdPartyHip);
            stream.ReadBool(SketchTag.ATTR_SKT_FN_BAD_IMPORT_VALLEY, ref this._bad3rdPartyVal);
            stream.ReadBool(SketchTag.ATTR_SKT_FN_EXTEND_ROOF_WALLS, ref this._extendRoofWalls);
            stream.ReadBool(SketchTag.ATTR_SKT_FN_AUTO_EXTEND_WALLS, ref this._autoExtendWalls);
            stream.ReadField(SketchTag.ATTR_SKT_FN_ROOF_WALL_HEIGHT, ref this._roofWallHeight);
            stream.ReadBool(SketchTag.ATTR_SKT_FN_AERIAL_CREATED, ref this._aerialCreated);
            return true;
        }

        /// <summary>
        /// The schema attributes declare zero-to-many RoofRidge and Roof2HipEnd child elements and
        /// the enum types behind four integer tags. Write syncs those children from the ridge and
        /// hip-end data first, then writes the same tags in the order Read reads them.
        /// </summary>
        [SktSketchSchemaElement(ClassName = "Sketch.Busi.RoofRidge", IsContainedChoice = true, Recurrance = SktRecurrance.ZeroToMany)]
        [SktSketchSchemaElement(ClassName = "Sketch.Busi.Roof2HipEnd", IsContainedChoice = true, Recurrance = SktRecurrance.ZeroToMany)]
        [SktSketchSchemaSimpleType(TAG = "ATTR_SKT_FN_COLLAR_TIE_POS", TypeOfData = SktTypeOfData.type_enumeration, FullEnumName = "Sketch.Interface.CollarTiePosition")]
        [SktSketchSchemaSimpleType(TAG = "ATTR_SKT_FN_ROOF_CENTERS", TypeOfData = SktTypeOfData.type_enumeration, FullEnumName = "Sketch.Interface.FramingCenterID")]
        [SktSketchSchemaSimpleType(TAG = "ATTR_SKT_FN_ROOF_CENTERS_STICK", TypeOfData = SktTypeOfData.type_enumeration, FullEnumName = "Sketch.Interface.FramingCenterID")]
        [SktSketchSchemaSimpleType(TAG = "ATTR_SKT_FN_ROOF_FRAMING_TYPE", TypeOfData = SktTypeOfData.type_enumeration, FullEnumName = "Sketch.Interface.RoofConstruction")]
        public override void Write(OutStream stream)
        {
            // These two calls must come before base.Write, so the RoofRidge and Roof2HipEnd
            // children match _ridges and the hip ends when the roof is written.
            this.UpdateRidgeObjs();
            this.UpdateHipEndObjs();
            base.Write(stream);
            stream.WriteField(SketchTag.ATTR_SKT_FN_FLAGS, this._flags, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_COMMON_RAFTER_MATID, this._commonRafterMatID, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_RIDGE_RAFTER_MATID, this._ridgeBeamMatID, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_RIDGE_BEAM_COUNT, this._ridgeBeamCount, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_HIP_RAFTER_MATID, this._hipRafterMatID, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_HIP_RAFTER_COUNT, this._hipRafterCount, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_COLLAR_TIE_MATID, this._collarTieMatID, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_COLLAR_TIE_POS, (int) this._collarTiePos, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_SUBFASCIA_MATID, this._subfasciaMatID, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_ROOF_CENTERS, (int) this._frameCenterID, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_ROOF_CENTERS_STICK, (int) this._frameCenterStickID, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_CUSTOM_CENTERS, this._frameCustomCenters, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_TRUSS_PLIES, this._frameTrussPlies, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_ROOF_FRAMING_TYPE, (int) this._roofFramingType, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_ROOF_SHEATHING, this._roofSheathing, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_THIRD_PARTY_RIDGE, this._thirdPartyRidge, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_THIRD_PARTY_HIP, this._thirdPartyHip, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_THIRD_PARTY_VALLEY, this._thirdPartyValley, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_THIRD_PARTY_PERIM, this._thirdPartyPerim, false);
            stream.WriteBool(SketchTag.ATTR_SKT_FN_BAD_IMPORT_PERIM, this._bad3rdPartyPerim, false);
            stream.WriteBool(SketchTag.ATTR_SKT_FN_BAD_IMPORT_RIDGE, this._bad3rdPartyRidge, false);
            stream.WriteBool(SketchTag.ATTR_SKT_FN_BAD_IMPORT_HIP, this._bad3rdPartyHip, false);
            stream.WriteBool(SketchTag.ATTR_SKT_FN_BAD_IMPORT_VALLEY, this._bad3rdPartyVal, false);
            stream.WriteBool(SketchTag.ATTR_SKT_FN_EXTEND_ROOF_WALLS, this._extendRoofWalls, false);
            stream.WriteBool(SketchTag.ATTR_SKT_FN_AUTO_EXTEND_WALLS, this._autoExtendWalls, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_ROOF_WALL_HEIGHT, this._roofWallHeight, false);
            stream.WriteBool(SketchTag.ATTR_SKT_FN_AERIAL_CREATED, this._aerialCreated, false);
        }

        /// <summary>
        /// For documents converted from a version below 0x7d, material fields holding a numeric ID
        /// are replaced by names. Sheathing uses SheathingMaterial.GetCode; frame materials use the
        /// PersistName of the static item. An unresolved ID becomes an empty string, and a value
        /// that does not parse as an integer is left as it is.
        /// </summary>
        public override bool ConvertClientData()
        {
            if (!base.ConvertClientData())
            {
                return false;
            }
            if (base.Document.ConvertedVersion < 0x7d)
            {
                ISketchTranslator translator = this.Host.Translator;
                int result = 0;
                if (int.TryParse(this.Sheathing, out result))
                {
                    SheathingMaterialID id = (SheathingMaterialID) result;
                    this.Sheathing = SheathingMaterial.GetCode(id) ?? string.Empty;
                }
                if (int.TryParse(this.CommonRafterMatID, out result))
                {
                    FRAME_MATERIAL_ID frame_material_id2 = (FRAME_MATERIAL_ID) result;
                    SKDDItem staticItem = DataDrivenMethods.GetStaticItem(frame_material_id2, null, false, false, translator);
                    this.CommonRafterMatID = (staticItem != null) ? staticItem.PersistName : string.Empty;
                }
                if (int.TryParse(this.RidgeBeamMatID, out result))
                {
                    FRAME_MATERIAL_ID frame_material_id3 = (FRAME_MATERIAL_ID) result;
                    SKDDItem ridgeBeamItem = DataDrivenMethods.GetStaticItem(frame_material_id3, null, false, false, translator);
                    this.RidgeBeamMatID = (ridgeBeamItem != null) ? ridgeBeamItem.PersistName : string.Empty;
                }
                if (int.TryParse(this.HipRafterMatID, out result))
                {
                    FRAME_MATERIAL_ID frame_material_id4 = (FRAME_MATERIAL_ID) result;
                    SKDDItem hipRafterItem = DataDrivenMethods.GetStaticItem(frame_material_id4, null, false, false, translator);
                    this.HipRafterMatID = (hipRafterItem != null) ? hipRafterItem.PersistName : string.Empty;
                }
                if (int.TryParse(this.CollarTieMatID, out result))
                {
                    FRAME_MATERIAL_ID frame_material_id5 = (FRAME_MATERIAL_ID) result;
                    SKDDItem collarTieItem = DataDrivenMethods.GetStaticItem(frame_material_id5, null, false, false, translator);
                    this.CollarTieMatID = (collarTieItem != null) ? collarTieItem.PersistName : string.Empty;
                }
                if (int.TryParse(this.SubfasciaMatID, out result))
                {
                    FRAME_MATERIAL_ID frame_material_id6 = (FRAME_MATERIAL_ID) result;
                    SKDDItem subfasciaItem = DataDrivenMethods.GetStaticItem(frame_material_id6, null, false, false, translator);
                    this.SubfasciaMatID = (subfasciaItem != null) ? subfasciaItem.PersistName : string.Empty;
                }
            }
            // Cleared to -1 on every conversion, whatever the document version.
            this._rakeOverhangDeprecated = -1.0;
            return true;
        }

        public override void ConvertFromPrevLoss()
        {
            base.ConvertFromPrevLoss();
            // After the base conversion, the framing type is forced to stick frame.
            this._roofFramingType = RoofConstruction.RFT_STICK_FRAME;
        }

        /// <summary>
        /// Rebuilds the ridge array from RoofRidge children sorted by position and copies hip-end
        /// data from Roof2HipEnd children into HipC for end 0 or HipD for end 1. It returns false
        /// on too many ridges or an end index other than 0 or 1. For versions up to 0x7b, it also
        /// sets each wall's overhang.
        /// </summary>
        public override bool ConvertChildren()
        {
            // Zeroed first, so an early return leaves the roof with no ridges rather than a stale
            // count.
            this._ridgeCount = 0;
            List<RoofRidge> children = new List<RoofRidge>(this.ChildrenOfType<RoofRidge>());
            // The limit is checked before any entry of _ridges is written.
            if (children.Count > DimDefs.MaxRidgeCount)
            {
                return false;
            }
            // Sorting makes ridge indices follow CompareRidgePos, not the order in which children
            // are stored.
            children.Sort(new Comparison<RoofRidge>(CompareRidgePos));
            for (int i = 0; i < children.Count; i++)
            {
                this._ridges[i] = children[i]._ridgeInfo;
            }
            this._ridgeCount = children.Count;
            foreach (Roof2HipEnd end in this.ChildrenOfType<Roof2HipEnd>())
            {
                int hipEndIndex = end._end;
                if ((hipEndIndex != 0) && (hipEndIndex != 1))
                {
                    return false;
                }
                this.CopyHipEndInfo((hipEndIndex == 0) ? Side.HipC : Side.HipD, end._hipEndInfo);
            }
            if (base.Version <= 0x7b)
            {
                uint[] edgeType = this.GetEdgeType(this.GetFPPoly());
                foreach (RoofWall wall in this.GetWalls())
                {
                    long fPIndex = wall.FPIndex;
                    double rakeOverhangDeprecated;
                    // A wall whose footprint edge has flag bit 4 gets the deprecated rake
                    // overhang. Otherwise, including when edgeType is null or too short for its
                    // index, it gets the custom eave overhang.
                    if ((edgeType != null) && ((edgeType.Length > fPIndex) && SktMath.IsFlagOn(edgeType[fPIndex], 4)))
                    {
                        rakeOverhangDeprecated = this._rakeOverhangDeprecated;
                    }
                    else
                    {
                        rakeOverhangDeprecated = this._eaveOverhangCustom;
                    }
                    wall.OverhangOffset = rakeOverhangDeprecated;
                }
            }
            return base.ConvertChildren();
        }

        public void ConvertHalfHipType()
        {
            // A Hip roof with no ridges is retyped as HalfHip.
            if ((base._roofType == RoofType.Hip) && (this._ridgeCount == 0))
            {
                base._roofType = RoofType.HalfHip;
            }
        }

        public override void SelectBuddies(Bases buddies, DisplayParams dp, PointD pt)
        {
            SktFaceID id;
            // Only a hit on a face label adds buddies, and then every subgroup is added; any other
            // point adds nothing.
            if (this.IsPtInFaceLabel(dp, pt, out id))
            {
                Groups coll = new Groups();
                this.GetSubGroups(coll);
                buddies.AddRange(coll);
            }
        }

        /// <summary>
        /// The label is the face's shared ID, or f + 1 as a face name when its unique ID is
        /// invalid. For side-sloped types (not Flat, Valley, Turret, Shed, Outline or N_Sided), the
        /// first two faces, or the first one for a half hip, get (A), then (B) on the next call,
        /// because marked is set to true and carried through the caller's ref.
        /// </summary>
        private void GetFaceLabelText(Roof2.Face pFace, int f, bool isHalfHip, ref bool marked, RoofType roofType, out string labelStr, out string sideId)
        {
            sideId = string.Empty;
            labelStr = !IDMethods.IsValid(pFace.GetUniqueID()) ? IDMethods.ToFaceName((SktFaceID)(f + 1)) : IDMethods.ToFaceName(pFace.GetFaceSharedID());
            if ((((roofType != RoofType.Flat) && (roofType != RoofType.Valley)) && ((roofType != RoofType.Turret) && (roofType != RoofType.Shed))) && ((f < (isHalfHip ? 1 : 2)) && ((roofType != RoofType.Outline) && (roofType != RoofType.N_Sided))))
            {
                sideId = "(" + (marked ? "B" : "A") + ")";
                marked = true;
            }
            else if (((roofType == RoofType.Hip) || (roofType == RoofType.Dormer)) || ((roofType == RoofType.Cross) || (roofType == RoofType.HalfHip)))
            {
                // The first hip-end face sits at index 2, or 1 for a half hip. It is labeled D
                // only when end 1 is hipped and end 0 is not, and C otherwise. Example: a Hip with
                // only end 1 hipped labels face 2 "(D)".
                if ((!isHalfHip && (f == 2)) || (isHalfHip && (f == 1)))
                {
                    sideId = "(" + ((this.IsHipEnd(1) && !this.IsHipEnd(0)) ? "D" : "C") + ")";
                }
                else if ((!isHalfHip && (f == 3)) || (isHalfHip && (f == 2)))
                {
                    sideId = "(" + "D" + ")";
                }
            }
        }

        public void SetSlopeIgnoreLocks(double slope)
        {
            // Gable, Hip, Cross and Dormer set slope through the single-ridge path. Shed and
            // HalfHip use the shed path with the current A and B eave heights. Other types are
            // left unchanged.
            switch (base._roofType)
            {
                case RoofType.Gable:
                case RoofType.Hip:
                case RoofType.Cross:
                case RoofType.Dormer:
                    this.SetSingleRidge_Slope(slope, false);
                    break;

                case RoofType.Shed:
                case RoofType.HalfHip:
                    this.SetShed_Slope(slope, this.GetEaveHeight(Side.A), this.GetEaveHeight(Side.B), false, false);
                    break;
            }
        }

        /// <summary>
        /// Converts a ridge length into one hip-end slope and applies it to each hipped end, C for
        /// end 0 and D for end 1. A negative, infinite or NaN slope returns an invalid ridge
        /// position result. With neither end hipped, the result is null.
        /// </summary>
        private Result SetRidgeLength(bool trial, double value, ref UpdateType updateFlags)
        {
            Result result2;
            double d = this.CalcHipEndSlopeFromRidgeLength(value);
            if ((d < 0.0) || (double.IsInfinity(d) || double.IsNaN(d)))
            {
                return new Result(ResultCodes.RC_INVALID_RIDGE_POSITION, string.Empty);
            }
            if (this.GetIsMetric())
            {
                // In metric mode the slope is passed as degrees rather than the raw slope value.
                d = Sketch.Sys.SysCore.SlopeToDegree(d);
            }
            Result result = null;
            if (this.IsHipEnd(0))
            {
                Property pProp = new Property(PropID.HipEndSlopeC, d, this.GetIsMetric());
                this.SetHipProperties(trial, pProp, ref updateFlags, out result);
            }
            if (this.IsHipEnd(1))
            {
                Property property2 = new Property(PropID.HipEndSlopeD, d, this.GetIsMetric());
                this.SetHipProperties(trial, property2, ref updateFlags, out result2);
                // The end C result is kept unless it is null, or unless end D reports an error and
                // end C did not. Example: C succeeds and D fails, so D's error is returned.
                if ((result == null) || (!result.IsError() && result2.IsError()))
                {
                    result = result2;
                }
            }
            return result;
        }

        /// <summary>
        /// Reuses existing RoofRidge children by index, adds a child when there are fewer children
        /// than ridges, and deletes the surplus. Example: _ridgeCount 1 with three children updates
        /// child 0 and deletes children 1 and 2.
        /// </summary>
        private void UpdateRidgeObjs()
        {
            List<RoofRidge> children = new List<RoofRidge>(this.ChildrenOfType<RoofRidge>());
            int index = 0;
            for (; index < this._ridgeCount; index++)
            {
                RoofRidge ridge = (index < children.Count) ? children[index] : this.AddChildObject<RoofRidge>();
                ridge._ridgeInfo = this._ridges[index];
            }
            while (index < children.Count)
            {
                this.DeleteByID(children[index].ID);
                index++;
            }
        }

        /// <summary>
        /// Matches Roof2HipEnd children to hipped ends in order, creating children as needed and
        /// deleting leftovers. Each child's _end is set to 0 or 1, so ConvertChildren maps it back
        /// to HipC or HipD. Example: only end 1 hipped with two children reuses child 0 with _end 1
        /// and deletes child 1.
        /// </summary>
        private void UpdateHipEndObjs()
        {
            List<Roof2HipEnd> children = new List<Roof2HipEnd>(this.ChildrenOfType<Roof2HipEnd>());
            int index = 0;
            for (int j = 0; j < 2; j++)
            {
                if (this.IsHipEnd(j))
                {
                    // index advances only when an existing child is reused, so the deletion loop
                    // starts at the first child left unused.
                    Roof2HipEnd end = (index < children.Count) ? children[index++] : this.AddChildObject<Roof2HipEnd>();
                    end._end = j;
                    this.UpdateHipEndObj((j == 0) ? Side.HipC : Side.HipD, ref end._hipEndInfo);
                }
            }
            while (index < children.Count)
            {
                this.DeleteByID(children[index].ID);
                index++;
            }
        }

    }
}
