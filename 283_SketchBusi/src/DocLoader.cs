using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using System.IO;
using System.Linq;

namespace Sketch.Busi
{
    /// <summary>
    /// Static class that houses methods concerned with loading documents from xml resource files
    /// </summary>
    public static class DocLoader
    {
        /// <summary>
        /// Load the appropriate default Document, based on the command message sent from the
        /// menu click, such as CMD_RECT0, CMD_STAIR_REG, etc.
        /// </summary>
        /// <returns>The document. May return null if the constructed resource id is invalid for
        /// any reason</returns>
        /// <remarks>
        /// The loaded resource document is cloned with new id's for all objects, so that every
        /// document returned is distinct from any previously loaded one.
        /// </remarks>
        public static Document LoadDefaultObject(uint msg, Document pOrigDoc)
        {
            return LoadDefaultObject(msg, pOrigDoc, 0);
        }
        public static Document LoadDefaultObject(uint msg, Document pOrigDoc, int symbolID)
        {
            return LoadDefaultObject(msg, pOrigDoc, symbolID, 0);
        }

        /// <summary>
        /// Load the default Document for the command message, choosing the resource variant by extraIndex
        /// </summary>
        /// <param name="extraIndex">Selects the variant of the resource, such as the stair or roof style</param>
        /// <returns>The document, or null if there is no resource for the message</returns>
        public static Document LoadDefaultObject(uint msg, Document pOrigDoc, int symbolID, int extraIndex)
        {
            string id;
            switch ((MESSAGE_ID)msg)
            {
                case MESSAGE_ID.SKE_ROOM:
                    // Metric documents use the UK variant of the template, and imperial documents
                    // use the plain one.
                    if (pOrigDoc.GetIsMetric())
                    {
                        id = "xml.rect0_UK.xml";
                    }
                    else
                    {
                        id = "xml.rect0.xml";
                    }
                    break;
                case MESSAGE_ID.SKE_STAIRS:
                    if (pOrigDoc.GetIsMetric())
                    {
                        // Index 0, along with any index not listed, gives the regular stair, the
                        // same as index 1.
                        switch (extraIndex)
                        {
                            case 1:
                                id = "xml.stair_reg_UK.xml";
                                break;
                            case 2:
                                id = "xml.stair_1_land_UK.xml";
                                break;
                            case 3:
                                id = "xml.stair_l_UK.xml";
                                break;
                            case 4:
                                id = "xml.stair_t_UK.xml";
                                break;
                            case 5:
                                id = "xml.stair_u_UK.xml";
                                break;
                            case 6:
                                id = "xml.stair_big_u_UK.xml";
                                break;
                            default:
                                id = "xml.stair_reg_UK.xml";
                                break;
                        }
                    }
                    else
                    {
                        switch (extraIndex)
                        {
                            case 1:
                                id = "xml.stair_reg.xml";
                                break;
                            case 2:
                                id = "xml.stair_1_land.xml";
                                break;
                            case 3:
                                id = "xml.stair_l.xml";
                                break;
                            case 4:
                                id = "xml.stair_t.xml";
                                break;
                            case 5:
                                id = "xml.stair_u.xml";
                                break;
                            case 6:
                                id = "xml.stair_big_u.xml";
                                break;
                            default:
                                id = "xml.stair_reg.xml";
                                break;
                        }
                    }
                    break;
                case MESSAGE_ID.SKE_PHOTO:
                    id = "xml.photopov.xml";
                    break;
                case MESSAGE_ID.SKE_DECK:
                    id = "xml.deck.xml";
                    break;
                case MESSAGE_ID.SKE_SECTOR:
                case MESSAGE_ID.CMD_NOTCH:
                case MESSAGE_ID.CMD_SUN_ROOM:
                case MESSAGE_ID.CMD_OMU:
                case MESSAGE_ID.CMD_BISPORCH:
                case MESSAGE_ID.CMD_UPPER:
                    id = "xml.rectsect.xml";
                    break;
                case MESSAGE_ID.SKE_ROOF:
                    // Any roof index that has no case of its own falls back to the plain roof2
                    // template.
                    switch (extraIndex)
                    {
                        case 0:
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                        case 6:
                        case 8:
                        default:
                            id = "xml.roof2.xml";
                            break;
                        case 7:
                            id = "xml.dormer.xml";
                            break;
                        case 10:
                            id = "xml.bay_roof.xml";
                            break;
                        case 11:
                            id = "xml.fan_roof.xml";
                            break;
                        case 9:
                            id = "xml.half_hip.xml";
                            break;
                    }
                    break;
                case MESSAGE_ID.CMD_ROOF_WIREFRAME_GROUP:
                    switch (extraIndex)
                    {
                        case 1:
                            id = "xml.RoofWireFrameGroup_Shed.XML";
                            break;
                        case 2:
                            id = "xml.RoofWireFrameGroup_Hip.XML";
                            break;
                        case 0:
                        default:
                            id = "xml.RoofWireFrameGroup_Gable.XML";
                            break;
                    }
                    break;
                case MESSAGE_ID.SKE_TEXT:
                case MESSAGE_ID.SKE_SYMBOL:
                    id = "xml.text.xml";
                    break;
                case MESSAGE_ID.SKE_REF_POINT:
                case MESSAGE_ID.CMD_REFPT_DOT_OPEN:
                case MESSAGE_ID.CMD_REFPT_DOT_FILLED:
                case MESSAGE_ID.CMD_REFPT_HOLLOW:
                case MESSAGE_ID.CMD_REFPT_FILLED:
                case MESSAGE_ID.CMD_REFPT_SQUARE_FILLED:
                case MESSAGE_ID.CMD_REFPT_CIRCLE:
                case MESSAGE_ID.CMD_REFPT_CIRCLE_FILLED:
                case MESSAGE_ID.CMD_REFPT_DIAMOND:
                case MESSAGE_ID.CMD_REFPT_DIAMOND_FILLED:
                case MESSAGE_ID.CMD_3DREFPT:
                case MESSAGE_ID.CMD_REFPT_RESULT:
                    id = "xml.refpt.xml";
                    break;
                case MESSAGE_ID.SKE_ELLIPSE:
                case MESSAGE_ID.CMD_HEXAGON:
                case MESSAGE_ID.CMD_OCTAGON:
                    id = "xml.rectopen.xml";
                    // Ellipse, octagon, and hexagon with extraIndex 0 use the open rectangle
                    // template. A hexagon with an index above 6 also falls back to it, because no
                    // case changes the id.
                    if ((MESSAGE_ID)msg == MESSAGE_ID.CMD_HEXAGON && extraIndex > 0)
                    {
                        switch (extraIndex)
                        {
                            case 1:
                                id = "xml.Bay.xml";
                                break;
                            case 2:
                                id = "xml.Box.xml";
                                break;
                            case 3:
                                id = "xml.Bow.xml";
                                break;
                            case 4:
                                id = "xml.bay_w_roof.xml";
                                break;
                            case 5:
                                id = "xml.box_w_roof.xml";
                                break;
                            case 6:
                                id = "xml.bow_w_roof.xml";
                                break;
                        }
                    }
                    break;
                case MESSAGE_ID.SKE_SNAP_LINE:
                    id = "xml.snapline.xml";
                    break;
                // Commands not listed here have no template, so the method returns null before any
                // resource is opened.
                default:
                    return null;
            }

            Document newDoc = LoadResource(id, msg, pOrigDoc, symbolID, extraIndex);
            if (newDoc == null)
            {
                return null;
            }

            // The clone is what callers get, so every object in the returned document has IDs
            // distinct from any template loaded before; the loaded resource itself is discarded.
            Document clonedDoc = newDoc.CloneWithNewIDs<Document>(null);

            // Documents whose build number is below 2100 keep the cloned resource's own build
            // number; at 2100 or above the clone takes the original document's.
            if ((int)pOrigDoc.BuildNumber >= 2100)
            {
                clonedDoc.CopyBuildNumber(pOrigDoc);
            }
            // Preferences are copied onto the clone again, after cloning, so the returned document
            // carries the current document's preferences whatever the clone copied.
            clonedDoc.DocPrefs.Set(pOrigDoc.DocPrefs);
            return clonedDoc;
        }

        /// <summary>
        /// static/class-method that searches pObj for a photo, and all the pObj's decendants, if any
        /// </summary>
        /// <param name="photo"></param>
        /// <param name="amtFound"></param>
        /// <remarks>on exit, photo will be set to the last one found, and amtFound incremented for each photo found</remarks>
        public static void FindPhoto(Base pObj, ref Photo photo, ref int amtFound)
        {
            // The search goes depth first and keeps going after a match, so photo ends up as the
            // last one met in that order and amtFound counts every photo.
            if (pObj.IsA(TypeID.Photo))
            {
                photo = (Photo)pObj;
                amtFound++;
            }
            if (pObj.HasChildren())
            {
                foreach (Base child in pObj.AllChildren())
                {
                    FindPhoto(child, ref photo, ref amtFound);
                }
            }
        }

        /// <summary>
        /// Load the xml serialized data in the xmlid resource, and fix it up to the specs 
        /// of the current document, since they may have changed since it was saved, but we are still able to load it.
        /// </summary>
        /// <returns>The resource document</returns>
        public static Document LoadResource(string id, uint msg, Document pOrigDoc, int symbolID, int extraIndex)
        {
            Stream pStream = SktRC.GetStreamResource(id);
            // The whole resource is buffered into memory because XInStream parses from a byte
            // array. A single Read call is relied on to fill the buffer.
            byte[] texts = new byte[pStream.Length];
            pStream.Read(texts, 0, texts.Length);

            XInStream inStream = new XInStream(texts);

            // The template is read into a temporary container of the original document's manager,
            // not into the document itself.
            ObjectsContainer pContainer = pOrigDoc.Manager.CreateTempContainer();
            // A null parse result is passed straight back, and the caller treats it as no
            // document.
            Document pResDoc = (Document)inStream.Read(pContainer);
            if (pResDoc == null)
            {
                return pResDoc;
            }

            MESSAGE_ID id1 = (MESSAGE_ID)msg;
            // A photo is linked to a symbol only when symbolID is positive and equal to
            // extraIndex; otherwise the template photo is left as loaded.
            if (id1 == MESSAGE_ID.SKE_PHOTO && symbolID > 0 && symbolID == extraIndex)
            {
                //Mark photo with the object
                int cnt = 0;
                Photo photoToUpdate = null;
                DocLoader.FindPhoto(pResDoc, ref photoToUpdate, ref cnt);
                // If the template holds several photos, only the last one FindPhoto met is linked;
                // if it holds none, nothing is changed.
                if (cnt > 0)
                {
                    photoToUpdate.Lk = (uint)symbolID;
                    photoToUpdate.IsReference(false);
                }
            }

            DocumentPreferences docPrefs = pOrigDoc.DocPrefs;
            pResDoc.DocPrefs.Set(docPrefs);

            // Codes are reset after preferences are applied and before the per-command setup,
            // which runs on the reset codes.
            pResDoc.ResetCodes();
            switch (id1)
            {
                case MESSAGE_ID.SKE_ROOM:
                    InitRooms(pResDoc, true);
                    break;
                case MESSAGE_ID.SKE_STAIRS:
                    InitStairs(pResDoc);
                    break;
                case MESSAGE_ID.SKE_DECK:
                    InitDeck(pResDoc, true);
                    break;
                case MESSAGE_ID.SKE_PHOTO:
                    InitRefObjs(pResDoc, msg, pOrigDoc, symbolID);
                    break;
                case MESSAGE_ID.SKE_SECTOR:
                case MESSAGE_ID.CMD_NOTCH:
                case MESSAGE_ID.CMD_SUN_ROOM:
                case MESSAGE_ID.CMD_OMU:
                case MESSAGE_ID.CMD_REFPT_RESULT:
                    InitRefObjs(pResDoc, msg, symbolID);
                    break;
                case MESSAGE_ID.SKE_ROOF:
                    switch (extraIndex)
                    {
                        case 7:
                            InitRoofs(pResDoc, true);
                            break;
                        // Bay and fan roofs keep the roof type from their own resource; other
                        // indices, apart from the dormer at 7, set the roof type to extraIndex.
                        case 10: //bay roof
                        case 11: // fan roof
                            InitRoofs(pResDoc, false);
                            break;
                        default:
                            // Here extraIndex is cast directly to RoofType, so roof style indices
                            // must match RoofType values.
                            InitRoofs(pResDoc, false, true, extraIndex);
                            break;
                    }
                    break;
                case MESSAGE_ID.CMD_HEXAGON:
                    InitRooms(pResDoc, false);
                    // Hexagon templates, such as bay, box and bow, are unscaled, so wall surfaces
                    // are rebuilt again after the rooms are initialized.
                    new UpdateWallSurfacesProcessor(true, 0L).Process(pResDoc);
                    foreach (WallOpening wo in pResDoc.GetAllWallOpenings())
                    {
                        WOPTypeID type = wo.OpeningType;
                        if (type == WOPTypeID.SKT_WOP_DOOR)
                        {
                            // The door and window preference flags are negated for DeductOpening,
                            // since those preferences say whether the opening is ignored.
                            wo.DeductOpening = !docPrefs.DoorIgnoreOpening;
                            wo.DeductOpeningArea = docPrefs.DoorDeductOpening;
                        }
                        else if (type == WOPTypeID.SKT_WOP_WINDOW)
                        {
                            wo.DeductOpening = !docPrefs.WindowIgnoreOpening;
                            wo.DeductOpeningArea = docPrefs.WindowDeductOpening;
                        }
                    }

                    foreach (Wall wall in pResDoc.GetAllWalls(false))
                    {
                        // Walls with zero thickness stay at zero; only walls that already have a
                        // thickness take the preferred thickness.
                        if (!wall.Thickness.EQ0())
                        {
                            wall.SetThickness(docPrefs.WallThickness, true);
                        }
                    }
                    break;
                case MESSAGE_ID.CMD_ROOF_WIREFRAME_GROUP:
                    foreach (RoofWireFrameGroup wf in pResDoc.GetAllRoofWireFrameGroups())
                    {
                        wf.InitializeFromUserPrefs(pResDoc, false);
                    }
                    break;
                default:
                    break;
            }

            return pResDoc;
        }

        /// <summary>
        /// Wrapper for ClipBoard.GetDoc, which can be invoked externally, such as by the Edit.Paste command.
        /// </summary>
        /// <param name="man"></param>
        /// <param name="index"></param>
        /// <param name="pFixup"></param>
        /// <returns>null if clipboard is empty</returns>
        public static Document LoadClipboard(ObjectsManager man, int index = 0, Fixup<SktID> pFixup = null)
        {
            return ClipBoard.GetDoc(man, index, pFixup);
        }

        /// <summary>
        /// Fit the rooms of the new document to the preferences of the document. Each room is
        /// scaled about the paste anchor point by the wall thickness, so that it matches the
        /// outside walls, and is then initialized from the user preferences.
        /// </summary>
        /// <param name="doc">the resource document</param>
        /// <param name="scale">whether the rooms are scaled</param>
        public static void InitRooms(Document doc, bool scale)
        {
            // One transform is shared by every room, so each pass adds its
            // translate-scale-translate on top of the earlier rooms' steps rather than starting
            // fresh.
            Transform tm = new Transform();
            double factor = 1.0;
            UpdateWallSurfacesProcessor roomUpdater = new UpdateWallSurfacesProcessor(true, 0L);
            // Wall surfaces are rebuilt before the bounds are read, so each scaling factor is
            // worked out from current geometry.
            roomUpdater.Process(doc);

            foreach (Room pObj in doc.GetAllRoomsNoSectors())
            {
                // The width is measured on the room's parent, and the parent is the object
                // transformed, so the room scales together with whatever the parent holds.
                BoundingCube OldBounds = pObj.Parent.GetBoundingCube(null);
                var DeltaX = OldBounds.DeltaX;
                if (DeltaX != 0)
                {
                    DocumentPreferences pPrefs = doc.DocPrefs;
                    // Worked example: a parent 100 wide with a wall thickness of 6 gives a factor
                    // of (100 + 6) / 100 = 1.06. When DeltaX is zero, the factor from the previous
                    // room is reused, which is 1.0 only for the first room.
                    factor = (DeltaX + pPrefs.WallThickness) / DeltaX;
                }
                PointD newScaling = new PointD(factor, factor, 1.0);
                PointD anchorPt = doc.GetPasteInfo().AnchorPoint;
                tm.Translate(-anchorPt);
                tm.Scale(newScaling);
                tm.Translate(anchorPt);
                // When scale is false the factor is still worked out but never applied; only the
                // preference setup below runs.
                if (scale)
                {
                    pObj.Parent.Transform(tm);
                }
                pObj.InitializeFromUserPrefs(doc, false);
            }

            //Process walls again
            roomUpdater.Process(doc);
        }

        /// <summary>
        /// Correct RW's for imported decks
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="scale"></param>
        public static void InitDeck(Document doc, bool scale)
        {
            foreach (Deck deck in doc.GetAllDecks())
            {
                deck.InitializeFromUserPrefs(doc, false);
            }
            // Here the wall surfaces are rebuilt after the decks take their preferences, the
            // reverse of the order in InitStairs.
            new UpdateWallSurfacesProcessor(true, 0L).Process(doc);
        }

        public static void InitRefObjs(Document doc, uint refType, int symbolID)
        {
            InitRefObjs(doc, refType, null, symbolID);
        }

        /// <summary>
        /// Initialize the reference objects of a loaded template (photo, sector, notch, sun room,
        /// OMU, reference point) from the user preferences, as the other Init methods do for
        /// theirs: the sectors, the objects that take reference-object preferences (the
        /// remove-behind settings in Sector.InitializeFromUserPrefs). Assumed, as no version holds
        /// this overload: refType, pOrigDoc and symbolID only name the template, and the photo link
        /// to symbolID is already made in LoadResource, so nothing more is done with them.
        /// </summary>
        public static void InitRefObjs(Document doc, uint refType, Document pOrigDoc, int symbolID)
        {
            foreach (Sector sector in doc.GetAllSectors().ToList())
            {
                sector.InitializeFromUserPrefs(doc, false);
            }
        }
        public static void InitRoofs(Document doc, bool isDormer)
        {
            InitRoofs(doc, isDormer, false, 0);
        }

        /// <summary>
        /// Initialize the roofs of a loaded roof document from the user preferences,
        /// optionally set their roof type, and update the roof surfaces of each level
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="isDormer"></param>
        /// <param name="setRoofType"></param>
        /// <param name="roofTypeIDNew"></param>
        public static void InitRoofs(Document doc, bool isDormer, bool setRoofType, int roofTypeIDNew)
        {
            foreach (Level pLevel in doc.GetAllLevels())
            {
                foreach (StdRoof2 pStdRoof in pLevel.GetStdRoof2s())
                {
                    pStdRoof.InitializeFromUserPrefs(doc, false);
                    pStdRoof.IsDormer = isDormer;
                    if (setRoofType)
                    {
                        pStdRoof.SetRoofType((RoofType)roofTypeIDNew, true, false);
                    }
                }
                // Roof surfaces are rebuilt once per level, after all of that level's roofs have
                // been initialized.
                Roof2.UpdateRoofSurfaces(
                    pLevel,
                    pLevel.GetStdRoof2s(),
                    false,
                    false,
                    true,
                    false
                );
            }
        }

        public static void InitStairs(Document doc)
        {
            // Wall surfaces are rebuilt before the rooms and stairs are initialized from
            // preferences, and they are not rebuilt afterward.
            new UpdateWallSurfacesProcessor(true, 0L).Process(doc);
            foreach (Level pLevel in doc.GetAllLevels())
            {
                foreach (Room Wall in pLevel.GetRooms(false))
                {
                    Wall.InitializeFromUserPrefs(doc, false);
                }
                foreach (Staircase pStair in pLevel.GetStaircases())
                {

                    pStair.InitializeFromUserPrefs(doc, false);

                    // A staircase with no risers has its walls left exactly as loaded from the
                    // template.
                    bool bStaircaseTL = pStair.RiserCount == 0;
                    PointD orientation = pStair.GetOrientation();
                    if (!bStaircaseTL)
                    {
                        foreach (Wall WallNdx in pStair.GetWalls())
                        {
                            // Only walls neither parallel nor antiparallel to the stair
                            // orientation, meaning its side walls, are reset from the host's
                            // staircase construction defaults. The cast assumes every staircase
                            // wall is a StaircaseWall.
                            if (!WallNdx.GetNormal().IsEqualOrOpposite(orientation))
                            {
                                ((StaircaseWall)WallNdx).InitializeSCWFromOpts(doc.Host.GetStaircaseConstructionDefaults());
                            }
                        }
                    }
                }
            }
        }
    }
}
