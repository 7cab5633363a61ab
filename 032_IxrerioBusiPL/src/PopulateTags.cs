using System;
using System.Collections.Generic;
using Ixrerio.Data;
using Ixrerio.Data.PLDoc;
using Core.Data;
using System.Diagnostics;
using Sketch.Interface;
using Sketch.CoreEnumerations;
using Convert = Sketch.Interface.Convert;
using Core.Interface.ITables;
using Ixrerio.Interface.ITables;
using Core.Sys;

namespace Ixrerio.Busi.PL
{
    public class PopulateTags
    {
        private Dictionary<string, string> _itemNotInPriceList;
        private Dictionary<string, string> _itemsHit;

        public PopulateTags()
        {
            _itemNotInPriceList = new Dictionary<string, string>();
            _itemsHit = new Dictionary<string, string>();
        }

        /// <summary>
        /// Framing tags go on first, then the drop-down lists. Whatever one of them adds to an item
        /// is kept by the other, because GetItemFromPL strips an item's old sketch tags only the
        /// first time it sees that code.
        /// </summary>
        public void Process([NotNull] PriceList pl, string profileCode)
        {
            ProcessFramingItems(pl);
            ProcessDropDownLists(pl, profileCode);

            // To indicate we are version 2 as we do not have ouse flipped, set are count to 2 
            // May wish to add /X:Y to the attribute so we can then test for specific version.

            pl.PLDoc.PLInfo.SketchTagsVersion = 2;
        }

        //
        // This needs to be called only once after the sketch item defs change. Note - this is best for 
        // full PLs only, as won't work on al the adds for the SingbrimeRelItems.
        //
        public void ProcessItemDefs(PriceList pl)
        {
#if false // Out: converts through Sketch.Interface.Convert.ItemDef's definition tables (GetItemDefByID,
          // ConvertToItemTags, ConvertSketchOptions), which no version of Convert.ItemDef holds.
            // Every item in the list is visited, not only the sketch items. An item whose
            // SketchGroup has no ItemDef is left as it is.
            List<string> items = pl.GetCompleteItemList();

            foreach (string itemCode in items)
            {
                // False here means no SKDD, SKFR or SKDEFAULT tags are stripped, so the converted
                // tags are added next to the existing ones.
                ItemDoc itemDoc = GetItemFromPL(pl, itemCode, false);

                // The tags are parsed into a collection, extended with the converted ones and
                // written back as a string. Everything else in this class edits tags the same way.
                TagCollection tags = new TagCollection(itemDoc.Tags);

                Convert.ItemDef itemDef = Convert.ItemDef.GetItemDefByID(itemDoc.SketchGroup);

                if (itemDef != null)
                {
                    {
                        string sketchProperties = itemDoc.SketchProperties;

                        bool llm;
                        TagCollection newTags = itemDef.ConvertToItemTags(sketchProperties, out llm);

                        // A null result from ConvertToItemTags adds nothing, but the tag string is
                        // still rewritten below.
                        if (newTags != null)
                        {
                            foreach (Tag tag in newTags)
                            {
                                tags.Add(tag);
                            }
                        }

                        itemDoc.Tags = tags.ToString();

                        // And now the sketch options
                        if (sketchProperties == null)
                            sketchProperties = "";

                        bool replacedItemCode = itemDef.ConvertSketchOptions(ref sketchProperties);

                        // The item's SketchProperties change only when the conversion reports that
                        // an item code was replaced.
                        if (replacedItemCode)
                            itemDoc.SketchProperties = sketchProperties;
                    }
                }
            }

            // To indicate the default tags construction
            pl.PLDoc.PLInfo.SketchTagsVersion = 3;
#endif
        }


        // The expectation here is that all or most items are in the PL, so no need to strip.
        private ItemDoc GetItemFromPL(PriceList pl, string code, bool stripSKDDItems)
        {
            string val;
            ItemDoc itemDoc = pl.GetItem(code);

            if (itemDoc != null)
            {
                // Stripping happens only on the first request for a given code on this instance,
                // because _itemsHit remembers every code already cleaned. Later calls in the same
                // run keep the tags that earlier steps added. A new PopulateTags is needed for
                // each run, or nothing is stripped the second time.
                if (stripSKDDItems)
                {
                    if (!_itemsHit.TryGetValue(code, out val))
                    {
                        _itemsHit.Add(code, code);

                        TagCollection tc = new TagCollection(itemDoc.Tags);
                        List<string> itemsToRemove = new List<string>();
                        foreach (Tag tag in tc)
                        {
                            // StartsWith("SKDEFAULT") also matches the SKDEFAULTS tag written by
                            // AddDefaultTag.
                            if (tag.Name.StartsWith("SKDD") || tag.Name.StartsWith("SKFR") || tag.Name.StartsWith("SKDEFAULT"))
                            {
                                itemsToRemove.Add(tag.Name);
                            }
                        }

                        foreach (string strTag in itemsToRemove)
                        {
                            tc.RemoveTag(strTag);
                        }

                        itemDoc.Tags = tc.ToString();
                    }
                }

                return itemDoc;
            }
            else
            {
                if (!_itemNotInPriceList.TryGetValue(code, out val))
                {
                    _itemNotInPriceList.Add(code, code);
                }

                return null;
            }
        }

        /// <summary>
        /// Walks every FRAME_MATERIAL_ID and writes its depth, width and length tags onto each item
        /// code it can build. This is also the first touch, and so the strip point, for most
        /// framing codes.
        /// </summary>
        private void ProcessFramingItems(PriceList pl)
        {
            foreach (int idAsInt in SysEnum<FRAME_MATERIAL_ID>.GetValues(typeof(FRAME_MATERIAL_ID)))
            {
                FRAME_MATERIAL_ID id = (FRAME_MATERIAL_ID)idAsInt;
                // An id with no FM entry is skipped.
                FramingMaterial.FM fm = FramingMaterial.GetFM(id);

                if (fm != null)
                {
                    String baseCode = fm.BaseCode;
                    bool addLength = fm.AddLength;
                    String endingCode = fm.EndingCode;

                    String code;
                    ItemDoc itemDoc;

                    if (addLength)
                    {
                        // True asks for precut lengths as well. Each entry pairs a code suffix
                        // with its length. For example, base "X", key "8" and ending "E" give
                        // "X8E", tagged with that entry's length.
                        Dictionary<string, double> dict = DataDrivenMethods.GetPossibleLengths(id, true);

                        foreach (KeyValuePair<string, double> kvp in dict)
                        {
                            code = baseCode + kvp.Key;
                            code += endingCode;

                            itemDoc = GetItemFromPL(pl, code, true);

                            AddFramingTagsToItem(id, itemDoc, kvp.Value, endingCode);
                        }
                    }
                    else
                    {
                        code = baseCode + endingCode;

                        itemDoc = GetItemFromPL(pl, code, true);

                        // -1 tells AddFramingTagsToItem that no length tag should be written.
                        AddFramingTagsToItem(id, itemDoc, -1, endingCode);
                    }
                }
            }

            ProcessFramingSingleItems(pl);
        }

        /// <summary>
        /// Fixed one-off codes for the ceiling, balloon and some framing. UK and US builds tag
        /// different codes with the same tag names, so the sketch sees one list name whichever
        /// product is built.
        /// </summary>
        private void ProcessFramingSingleItems(PriceList pl)
        {
            string code;
            ItemDoc itemDoc;

            // Ceiling
            code = "CNCFTG-";
            itemDoc = GetItemFromPL(pl, code, true);
            AddDropDownTag(itemDoc, "SKDDCF");

            code = "CNCFW-";
            itemDoc = GetItemFromPL(pl, code, true);
            AddDropDownTag(itemDoc, "SKDDCFD");

            // Balloon
            code = "FNCBALLAB";
            itemDoc = GetItemFromPL(pl, code, true);
            AddDropDownTag(itemDoc, "SKDDBL");

            if (BuildType.Product == BuildProductEnum.Global)
            {
                code = "CNCPA10";
                itemDoc = GetItemFromPL(pl, code, true);
                AddDropDownTag(itemDoc, "SKDDDA4");

                code = "CNCPA15";
                itemDoc = GetItemFromPL(pl, code, true);
                AddDropDownTag(itemDoc, "SKDDDA6");

                code = "CNCSCM";
                itemDoc = GetItemFromPL(pl, code, true);
                AddDropDownTag(itemDoc, "SKDDCS");

                // Framing
                itemDoc = GetItemFromPL(pl, "JNF10SM", true);
                // The SKFROCS value is stored as a Real tag. A value of 0 would write no tag at
                // all.
                AddDropDownTag(itemDoc, "SKFROCS", 2000);

                itemDoc = GetItemFromPL(pl, "JNF10SM>", true);
                AddDropDownTag(itemDoc, "SKFROCS", 3000);

                itemDoc = GetItemFromPL(pl, "JNF10SMB<", true);
                AddDropDownTag(itemDoc, "SKFROCS", 1500);

                itemDoc = GetItemFromPL(pl, "JNF10SMB", true);
                AddDropDownTag(itemDoc, "SKFROCS", 2000);

                itemDoc = GetItemFromPL(pl, "JNF15SM", true);
                AddDropDownTag(itemDoc, "SKFROCS", 2000);

                itemDoc = GetItemFromPL(pl, "JNF15SM>", true);
                AddDropDownTag(itemDoc, "SKFROCS", 3000);

                itemDoc = GetItemFromPL(pl, "JNF15SMB<", true);
                AddDropDownTag(itemDoc, "SKFROCS", 1500);

                itemDoc = GetItemFromPL(pl, "JNF15SMB", true);
                AddDropDownTag(itemDoc, "SKFROCS", 2000);
            }
            else
            {
                code = "CNCPSTA4";
                itemDoc = GetItemFromPL(pl, code, true);
                AddDropDownTag(itemDoc, "SKDDDA4");

                code = "CNCPSTA6";
                itemDoc = GetItemFromPL(pl, code, true);
                AddDropDownTag(itemDoc, "SKDDDA6");

                code = "CNCSLCY";
                itemDoc = GetItemFromPL(pl, code, true);
                AddDropDownTag(itemDoc, "SKDDCS");

                // Framing
                itemDoc = GetItemFromPL(pl, "FRM4SFBL4", true);
                // US items get a bare SKFRLDB flag as well as their SKFROCS value. The UK branch
                // sets no SKFRLDB.
                AddDropDownTag(itemDoc, "SKFRLDB");
                AddDropDownTag(itemDoc, "SKFROCS", 508);

                itemDoc = GetItemFromPL(pl, "FRM4SFBL8", true);
                AddDropDownTag(itemDoc, "SKFRLDB");
                AddDropDownTag(itemDoc, "SKFROCS", 1016);

                itemDoc = GetItemFromPL(pl, "FRM4SFL", true);
                AddDropDownTag(itemDoc, "SKFROCS", 2032);

                itemDoc = GetItemFromPL(pl, "FRM4SFL>", true);
                AddDropDownTag(itemDoc, "SKFROCS", 3048);

                itemDoc = GetItemFromPL(pl, "FRM4SFBL<", true);
                AddDropDownTag(itemDoc, "SKFRLDB");
                AddDropDownTag(itemDoc, "SKFROCS", 1524);

                itemDoc = GetItemFromPL(pl, "FRM4SFBL", true);
                AddDropDownTag(itemDoc, "SKFRLDB");
                AddDropDownTag(itemDoc, "SKFROCS", 2032);

                itemDoc = GetItemFromPL(pl, "FRM6SFBL4", true);
                AddDropDownTag(itemDoc, "SKFRLDB");
                AddDropDownTag(itemDoc, "SKFROCS", 508);

                itemDoc = GetItemFromPL(pl, "FRM6SFBL8", true);
                AddDropDownTag(itemDoc, "SKFRLDB");
                AddDropDownTag(itemDoc, "SKFROCS", 1016);

                itemDoc = GetItemFromPL(pl, "FRM6SFL", true);
                AddDropDownTag(itemDoc, "SKFROCS", 2032);

                itemDoc = GetItemFromPL(pl, "FRM6SFL>", true);
                AddDropDownTag(itemDoc, "SKFROCS", 3048);

                itemDoc = GetItemFromPL(pl, "FRM6SFBL<", true);
                AddDropDownTag(itemDoc, "SKFRLDB");
                AddDropDownTag(itemDoc, "SKFROCS", 1524);

                itemDoc = GetItemFromPL(pl, "FRM6SFBL", true);
                AddDropDownTag(itemDoc, "SKFRLDB");
                AddDropDownTag(itemDoc, "SKFROCS", 2032);
            }
        }

        /// <summary>
        /// Static, and a null item is ignored, so codes missing from the list cost nothing here.
        /// </summary>
        private static void AddFramingTagsToItem(FRAME_MATERIAL_ID id, ItemDoc itemDoc, double length, string endingCode)
        {
            if (itemDoc == null)
                return;

            // GetFM is trusted to return non-null for ids that reach this point, because callers
            // only pass ids that already produced an FM.
            FramingMaterial.FM fm = FramingMaterial.GetFM(id);
            TagCollection tagCollection = new TagCollection(itemDoc.Tags);

            Tag tag = new Tag();
            double actualDepth = fm.ActualDepth;
            tag.Name = "SKFRDEP";
            tag.Type = TagTypeEnum.Number;
            tag.SetValue(actualDepth);
            // A zero depth or width is left out rather than stored as a 0 tag.
            if (actualDepth != 0) tagCollection.Add(tag);

            tag = new Tag();
            double actualWidth = fm.ActualWidth;
            tag.Name = "SKFRWD";
            tag.Type = TagTypeEnum.Number;
            tag.SetValue(actualWidth);
            if (actualWidth != 0) tagCollection.Add(tag);

            // -1 is the "no length" marker from the no-length branch. A real length of 0 is also
            // left out.
            if (length != -1)
            {
                tag = new Tag();
                tag.Name = "SKFRLN";
                tag.Type = TagTypeEnum.Number;
                tag.SetValue(length);
                if (length != 0) tagCollection.Add(tag);
            }

            // Only items sold by the linear metre or linear foot get purchasable-length tags.
            if (itemDoc.Unit == "LM" || itemDoc.Unit == "LF")
            {
                // Length of Purchasable Items
                double min, max, incr;
                DataDrivenMethods.GetPurchaseableMinMax(id, out min, out max, out incr);

                // A min of 0 or less means the material has no purchasable range. In that case max
                // and incr are not written either.
                if (min > 0)
                {
                    tag = new Tag() { Name = "SKFRPML", Type = TagTypeEnum.Number };
                    tag.SetValue(min);
                    tagCollection.Add(tag);

                    tag = new Tag() { Name = "SKFRPXL", Type = TagTypeEnum.Number };
                    tag.SetValue(max);
                    tagCollection.Add(tag);

                    tag = new Tag() { Name = "SKFRPIL", Type = TagTypeEnum.Number };
                    tag.SetValue(incr);
                    tagCollection.Add(tag);
                }
            }

            itemDoc.Tags = tagCollection.ToString();
        }

        private void ProcessDropDownLists(PriceList pl, string profileCode)
        {
            // Each step below puts its list tag on the candidate items. ProcessDefaults must run
            // last, because it marks one member of each list that these steps have already built.
            ProcessJBarLength(pl);
            ProcessRebarSize(pl);
            ProcessJoists(pl);
            ProcessSheathing(pl);
            // The same id array can appear under several tag names, so one item can join several
            // lists.
            ProcessFramingItems(Sketch.Interface.FloorFramingEnums.gblFRMFLOORBEAMS, pl, "SKDDFAH");
            if (BuildType.Product == BuildProductEnum.Global)
            {
                ProcessSquareFootItems(CastBeamMaterialEnums.castBeamBeamBlock, pl, "SKDDCBBB");
                ProcessSquareFootItems(CastBeamMaterialEnums.castBeamInsulation, pl, "SKDDCBI");
                ProcessSquareFootItems(CastBeamMaterialEnums.castBeamSlab, pl, "SKDDCBS");
                ProcessSquareFootItems(CastBeamMaterialEnums.castBeamSlabReinforce, pl, "SKDDCBR");
                ProcessSquareFootItems(CastBeamMaterialEnums.castBeamSlabReinforceMesh, pl, "SKDDCBRM");
                ProcessSquareFootItems(CastBeamMaterialEnums.castBeamFloorScreed, pl, "SKDDCBFS");
            }
            ProcessFramingItems(Sketch.Interface.FloorFramingEnums.gblFRMFOUNDSILLPLATE, pl, "SKDDFSP");
            ProcessWallStuds(pl);
            ProcessWallHeaderSize(pl);
            ProcessBlockSize(pl);

            if (BuildType.Product == BuildProductEnum.Global)
            {
                ProcessSquareFootItems(CavityWallMaterialEnums.cavityLightWeightBlock, pl, "SKDDCB");
                ProcessSquareFootItems(CavityWallMaterialEnums.cavityInsulation, pl, "SKDDCI");
                ProcessSquareFootItems(CavityWallMaterialEnums.cavityBrickFacing, pl, "SKDDCBF");
            }
            
            // The four roof lists share the gblFRJ ids, and each also gets labour items linked to
            // its own tag name.
            ProcessFramingItems(Sketch.Interface.RoofFramingEnums.gblFRJ, pl, "SKDDCR", false, DataDrivenMethods.GetRoofLaborItemCodes);
            ProcessFramingItems(Sketch.Interface.RoofFramingEnums.gblFRJ, pl, "SKDDRR", false, DataDrivenMethods.GetRoofLaborItemCodes);
            ProcessFramingItems(Sketch.Interface.RoofFramingEnums.gblFRJ, pl, "SKDDHR", false, DataDrivenMethods.GetRoofLaborItemCodes);
            ProcessFramingItems(Sketch.Interface.RoofFramingEnums.gblFRJ, pl, "SKDDCT", false, DataDrivenMethods.GetRoofLaborItemCodes);
            ProcessFramingItems(Sketch.Interface.RoofFramingEnums.gblSubFascia, pl, "SKDDRF", false, DataDrivenMethods.GetRoofLaborItemCodes);

            // Staircase
            ProcessFramingItems(Sketch.Interface.StaircaseFramingEnums.ROUGH_STRINGERS, pl, "SKDDSS");
            ProcessFramingItems(Sketch.Interface.StaircaseFramingEnums.RISERS, pl, "SKDDSR");
            ProcessFramingItems(Sketch.Interface.StaircaseFramingEnums.RISERS_ROUGH, pl, "SKDDSRR");
            ProcessFramingItems(Sketch.Interface.StaircaseFramingEnums.RISERS_FINISHED, pl, "SKDDSFR");
            ProcessFramingItems(Sketch.Interface.StaircaseFramingEnums.TREADS, pl, "SKDDRT");
            ProcessFramingItems(Sketch.Interface.StaircaseFramingEnums.EXTERIOR_TREADS, pl, "SKDDRET");
            ProcessFramingItems(Sketch.Interface.StaircaseFramingEnums.FINISHED_TREADS, pl, "SKDDFT");
            ProcessFramingItems(Sketch.Interface.StaircaseFramingEnums.STARTING_STEP, pl, "SKDDSST");
            ProcessFramingItems(Sketch.Interface.StaircaseFramingEnums.SKIRT_WALL, pl, "SKDDSW");
            ProcessFramingItems(Sketch.Interface.StaircaseFramingEnums.SKIRT_OPEN, pl, "SKDDSO");

            // Rail
            ProcessFramingItems(Sketch.Interface.RailFramingEnums.HANDRAILS, pl, "SKDDSH");
            ProcessFramingItems(Sketch.Interface.RailFramingEnums.NEWELS, pl, "SKDDSN");
            ProcessFramingItems(Sketch.Interface.RailFramingEnums.NEWELS_POST_TO_POST, pl, "SKDDNPTP");
            ProcessFramingItems(Sketch.Interface.RailFramingEnums.NEWELS_OVER_THE_POST, pl, "SKDDNOTP");
            ProcessFramingItems(Sketch.Interface.RailFramingEnums.NEWELS_BOX, pl, "SKDDNB");
            ProcessFramingItems(Sketch.Interface.RailFramingEnums.RAILING_SHOE, pl, "SKDDSRS");
            ProcessFramingItems(Sketch.Interface.RailFramingEnums.RAILING_WALL_CAP, pl, "SKDDWC");
            ProcessFramingItems(Sketch.Interface.RailFramingEnums.RAILING_VOLUTES_TURNOUTS, pl, "SKDDVT");
            ProcessFramingItems(Sketch.Interface.RailFramingEnums.RAILING_VOLUTES, pl, "SKDDRV");
            ProcessFramingItems(Sketch.Interface.RailFramingEnums.RAILING_TURNOUTS, pl, "SKDDRTT");
            ProcessFramingItems(Sketch.Interface.RailFramingEnums.FALSE_CAP_TREADS, pl, "SKDDFCT");
            ProcessFramingItems(Sketch.Interface.RailFramingEnums.FALSE_CAP_TREADS_NO_RETURN, pl, "SKDDFCTNR");
            ProcessFramingItems(Sketch.Interface.RailFramingEnums.FALSE_CAP_TREADS_WITH_RETURN, pl, "SKDDFCTWR");
            ProcessFramingItems(Sketch.Interface.RailFramingEnums.FITTINGS, pl, "SKDDSF");
            ProcessFramingItems(Sketch.Interface.RailFramingEnums.BALUSTERS, pl, "SKDDSB");
            ProcessFramingItems(Sketch.Interface.RailFramingEnums.BALUSTERS_DOWEL, pl, "SKDDSBD");
            ProcessFramingItems(Sketch.Interface.RailFramingEnums.BALUSTERS_METAL, pl, "SKDDSBM");
            ProcessFramingItems(Sketch.Interface.RailFramingEnums.BALUSTERS_SQUARE, pl, "SKDDSBS");
            ProcessFramingItems(Sketch.Interface.RailFramingEnums.EXTERIOR_HANDRAILS, pl, "SKDDESH");
            ProcessFramingItems(Sketch.Interface.RailFramingEnums.EXTERIOR_BALUSTERS, pl, "SKDDESB");
            ProcessFramingItems(Sketch.Interface.RailFramingEnums.EXTERIOR_NEWELS, pl, "SKDDESN");
            ProcessFramingItems(Sketch.Interface.RailFramingEnums.EXTERIOR_FITTINGS, pl, "SKDDESF");

            // Fence
            ProcessFramingItems(Sketch.Interface.FenceFramingEnums.gblFRM_FENCE_MATERIAL, pl, "SKDDFNC");

            // Deck
            ProcessFramingItems(Sketch.Interface.DeckFramingEnums.gblFRMDECKP, pl, "SKDDDP", false, DeckFramingEnums.GetPlankLaborItemCodes);
            ProcessFramingItems(Sketch.Interface.DeckFramingEnums.gblFRMDECKJ, pl, "SKDDDJ", false, DeckFramingEnums.GetJoistLaborItemCodes);
            ProcessFramingItems(Sketch.Interface.DeckFramingEnums.gblFRMDECKF, pl, "SKDDFB");
            ProcessFramingItems(Sketch.Interface.DeckFramingEnums.gblFRMDECKB, pl, "SKDDDB");

            // RailingExterior
            ProcessFramingItems(Sketch.Interface.RailFramingExteriorEnums.gblFRM_RAIL_BALUSTER, pl, "SKDDDRB");
            ProcessFramingItems(Sketch.Interface.RailFramingExteriorEnums.gblFRM_RAIL_CAP, pl, "SKDDDRC");
            ProcessFramingItems(Sketch.Interface.RailFramingExteriorEnums.gblFRM_RAIL_SHOE, pl, "SKDDDSP");
            ProcessFramingItems(Sketch.Interface.RailFramingExteriorEnums.gblFRM_RAIL_RAIL, pl, "SKDDDH");
            ProcessFramingItems(Sketch.Interface.RailFramingExteriorEnums.gblFRM_RAIL_POSTS, pl, "SKDDDRP");

            // Ramp
            ProcessFramingItems(Sketch.Interface.DeckFramingEnums.gblFRMDECKPO, pl, "SKDDDFP");
            // The ramp reuses the exterior railing ids under its own SKDDHR tag names, so those
            // items belong to both the deck and the ramp lists.
            ProcessFramingItems(Sketch.Interface.RailFramingExteriorEnums.gblFRM_RAIL_BALUSTER, pl, "SKDDHRB");
            ProcessFramingItems(Sketch.Interface.RailFramingExteriorEnums.gblFRM_RAIL_CAP, pl, "SKDDHRC");
            ProcessFramingItems(Sketch.Interface.RailFramingExteriorEnums.gblFRM_RAIL_SHOE, pl, "SKDDHRS");
            ProcessFramingItems(Sketch.Interface.RailFramingExteriorEnums.gblFRM_RAIL_RAIL, pl, "SKDDHRH");

            // Electrical Loads
            ProcessLighting(pl);
            ProcessElectricalSingleItems(pl);
            ProcessFan(pl);

            // Plumbing Loads
            ProcessBathroom(pl);
            ProcessLaundry(pl);
            ProcessPlumbingSingleItems(pl);
            ProcessKitchen(pl);

            // Insulation
            ProcessInsulation(pl);

            // HVAC
            ProcessHVAC(pl);

            // Defaults
            ProcessDefaults(pl, profileCode);
        }

        /// <summary>
        /// Every J-bar item found gets SKDDJBL as a Real value of 1.
        /// </summary>
        private void ProcessJBarLength(PriceList pl)
        {
            foreach (int id in SysEnum<JBarTypeID>.GetValues(typeof(JBarTypeID)))
            {
                String code = GetJBarCode((JBarTypeID)id);

                ItemDoc itemDoc = GetItemFromPL(pl, code, true);

                if (itemDoc != null)
                {
                    TagCollection tagCollection = new TagCollection(itemDoc.Tags);
                    Tag tag = new Tag();
                    tag.Name = "SKDDJBL";
                    tag.Type = TagTypeEnum.Number;
                    tag.SetValue(1);
                    tagCollection.Add(tag);

                    itemDoc.Tags = tagCollection.ToString();
                }
            }
        }

        /// <summary>
        /// UK and US use different code schemes for the same J-bar type. Any id not listed returns
        /// "" instead of a code.
        /// </summary>
        private static String GetJBarCode(JBarTypeID id)
        {
            if (!(BuildType.Product == BuildProductEnum.Global) )   
            {
                switch (id)
                {
                    case JBarTypeID.JBar42:
                        return "CNCRBJ42";
                    case JBarTypeID.JBar43:
                        return "CNCRBJ43";
                    case JBarTypeID.JBar44:
                        return "CNCRBJ44";
                    case JBarTypeID.JBar47:
                        return "CNCRBJ47";
                    case JBarTypeID.JBar52:
                        return "CNCRBJ52";
                    case JBarTypeID.JBar53:
                        return "CNCRBJ53";
                    case JBarTypeID.JBar54:
                        return "CNCRBJ54";
                    case JBarTypeID.JBar57:
                        return "CNCRBJ57";
                    default:
                        return "";
                }
            } else
            {
                switch (id)
                {
                    case JBarTypeID.JBar42:
                        return "CNCRBJ12<";
                    case JBarTypeID.JBar43:
                        return "CNCRBJ12";
                    case JBarTypeID.JBar44:
                        return "CNCRBJ12>";
                    case JBarTypeID.JBar47:
                        return "CNCRBJ12>>";
                    case JBarTypeID.JBar52:
                        return "CNCRBJ16<";
                    case JBarTypeID.JBar53:
                        return "CNCRBJ16";
                    case JBarTypeID.JBar54:
                        return "CNCRBJ16>";
                    case JBarTypeID.JBar57:
                        return "CNCRBJ16>>";
                    default:
                        return "";
                }
            }
        }

        private void ProcessRebarSize(PriceList pl)
        {
            // Sizes 3 to 8 inclusive. US codes use the number itself, so i=4 gives "CNCRB4". UK
            // codes map it through the switch, so i=4 gives "CNCRB12".
            for (int i = 3; i < 9; i++)
            {
                string code = null;
                if (BuildType.Product != BuildProductEnum.Global) 
                {
                    code = "CNCRB{0}".Replace("{0}", i.ToString());
                }
                else
                {
                    string ukSize = "";
                    switch (i)
                    {
                        case 3:
                            ukSize = "8";
                            break;
                        case 4:
                            ukSize = "12";
                            break;
                        case 5:
                            ukSize = "16";
                            break;
                        case 6:
                            ukSize = "20";
                            break;
                        case 7:
                            ukSize = "25";
                            break;
                        case 8:
                            ukSize = "32";
                            break;
                    }
                    code = "CNCRB{0}".Replace("{0}", ukSize);
                }

                ItemDoc itemDoc = GetItemFromPL(pl, code, true);

                // Each rebar item joins the footing, floor and wall rebar lists.
                AddDropDownTag(itemDoc, "SKDDFRS");
                AddDropDownTag(itemDoc, "SKDDFLRS");
                AddDropDownTag(itemDoc, "SKDDWRS");
            }
        }

        private void ProcessJoists(PriceList pl)
        {
            // Starts at index 1, so slot 0 of gblFRMFLOORJ is never tagged as a joist.
            for (int i = 1; i < Sketch.Interface.FloorFramingEnums.gblFRMFLOORJ.Length; i++)
            {
                FRAME_MATERIAL_ID id = Sketch.Interface.FloorFramingEnums.gblFRMFLOORJ[i];
                FramingMaterial.FM fm = FramingMaterial.GetFM(id);

                String baseCode = fm.BaseCode;
                bool addLength = fm.AddLength;
                String endingCode = fm.EndingCode;

                // Joists join the joist list, the SKDDRB list and the SKDDFAH list. SKDDFAH is
                // also filled from the floor beams in ProcessDropDownLists.
                PossibleMultFramingItem(id, addLength, baseCode, endingCode, pl, "SKDDJST", false, null);

                // New 2012 tags
                PossibleMultFramingItem(id, addLength, baseCode, endingCode, pl, "SKDDRB", false, null);
                PossibleMultFramingItem(id, addLength, baseCode, endingCode, pl, "SKDDFAH", false, null);
            }
        }

        private void ProcessSheathing(PriceList pl)
        {
            foreach (int id in SysEnum<SheathingMaterialID>.GetValues(typeof(SheathingMaterialID)))
            {
                // Materials that are not available are skipped, whatever their code.
                if (SheathingMaterial.IsAvailable((SheathingMaterialID)id))
                {
                    string code = SheathingMaterial.GetCode((SheathingMaterialID)id);

                    // GetCode may return null, and that is turned into an empty string before the
                    // lookup.
                    if (code == null)
                        code = "";

                    ItemDoc itemDoc = GetItemFromPL(pl, code, true);

                    if (itemDoc != null)
                    {
                        TagCollection tagCollection = new TagCollection(itemDoc.Tags);

                        Tag tag = new Tag();
                        tag.Name = "SKDDFSG";
                        tag.Type = TagTypeEnum.Text;
                        tag.SetValue("1");
                        tagCollection.Add(tag);

                        // Tongue-and-groove sheathing goes only into the floor list. Other
                        // sheathing also goes into the wall, roof-wall and roof lists.
                        if (!SheathingMaterial.GetIsTG((SheathingMaterialID)id))
                        {
                            tag = new Tag();
                            tag.Name = "SKDDWSG";
                            tag.Type = TagTypeEnum.Text;
                            tag.SetValue("1");
                            tagCollection.Add(tag);

                            tag = new Tag();
                            tag.Name = "SKDDRWSG";
                            tag.Type = TagTypeEnum.Text;
                            tag.SetValue("1");
                            tagCollection.Add(tag);

                            tag = new Tag();
                            tag.Name = "SKDDRSG";
                            tag.Type = TagTypeEnum.Text;
                            tag.SetValue("1");
                            tagCollection.Add(tag);
                        }

                        itemDoc.Tags = tagCollection.ToString();
                    }
                }
            }
        }

        private void ProcessWallStuds(PriceList pl)
        {
            foreach (int packaged in SysEnum<FrameWallStudSizeID>.GetValues(typeof(FrameWallStudSizeID)))
            {
                FRAME_MATERIAL_ID id = GetWallStudID((FrameWallStudSizeID)packaged);
                // Only mapped sizes with ids below FRAMINGID_TJI_9_LT (the plain lumber sizes) are
                // tagged. Ids of that value or higher, and the -1 from GetWallStudID, are skipped.
                if (id != (FRAME_MATERIAL_ID)(-1) && id < FRAME_MATERIAL_ID.FRAMINGID_TJI_9_LT)
                {
                    FramingMaterial.FM fm = FramingMaterial.GetFM(id);

                    String baseCode = fm.BaseCode;
                    bool addLength = fm.AddLength;
                    String endingCode = fm.EndingCode;

                    // Studs join SKDDWS and SKDDRWS with precut lengths and wall labour links.
                    // SKDDWS_WL gets neither.
                    PossibleMultFramingItem(id, addLength, baseCode, endingCode, pl, "SKDDWS", true, DataDrivenMethods.GetWallLaborItemCodes);
                    PossibleMultFramingItem(id, addLength, baseCode, endingCode, pl, "SKDDRWS", true, DataDrivenMethods.GetWallLaborItemCodes);

                    // New 2012 tags
                    PossibleMultFramingItem(id, addLength, baseCode, endingCode, pl, "SKDDWS_WL", false, null);
                }
            }
        }

        /// <summary>
        /// Only 2x4 and 2x6 map to an id. Every other size returns -1, and the caller treats that
        /// as "none".
        /// </summary>
        private static FRAME_MATERIAL_ID GetWallStudID(FrameWallStudSizeID studID)
        {
            switch (studID)
            {
                case FrameWallStudSizeID.FWSS_TWO_X_FOUR:
                    return FRAME_MATERIAL_ID.FRAMINGID_2x4;
                case FrameWallStudSizeID.FWSS_TWO_X_SIX:
                    return FRAME_MATERIAL_ID.FRAMINGID_2x6;
                default:
                    return (FRAME_MATERIAL_ID)(-1);
            }
        }

        private void ProcessWallHeaderSize(PriceList pl)
        {
            for (int i = 0; i < FrameWallHeaderSizeID.Count; i++)
            {
                if (i == FrameWallHeaderSizeID.Count) break;

                // GetFM is assumed to return an FM for every header index, because there is no
                // null check before its fields are read.
                FRAME_MATERIAL_ID id = DataDrivenMethods.GetWallHeaderFramingID(i);
                FramingMaterial.FM fm = FramingMaterial.GetFM(id);

                String baseCode = fm.BaseCode;
                bool addLength = fm.AddLength;
                String endingCode = fm.EndingCode;

                PossibleMultFramingItem(id, addLength, baseCode, endingCode, pl, "SKDDWH", false, null);
            }
        }

        private void ProcessBlockSize(PriceList pl)
        {
            ItemDoc itemDoc;
            String[] codes;
            if( BuildType.Product != BuildProductEnum.Global)
            {
                codes = new String[] { "MASBL4", "MASBL6+", "MASBL8+", "MASBL10+", "MASBL12+" };
            }
            else
            {
                codes = new String[] { "MASBL75", "MASBL100", "MASBL150", "MASBL215", "MASBL250" };
            }

            // The bound of 5 matches both code arrays. Adding a code to one array means changing
            // this bound and the other array too.
            for (int i = 0; i < 5; i++)
            {
                string code = codes[i];

                itemDoc = GetItemFromPL(pl, code, true);

                if (itemDoc != null)
                {
                    TagCollection tagCollection = new TagCollection(itemDoc.Tags);

                    Tag tag = new Tag();
                    tag.Name = "SKDDWB";
                    tag.Type = TagTypeEnum.Text;
                    tag.SetValue("1");
                    tagCollection.Add(tag);

                    itemDoc.Tags = tagCollection.ToString();
                }
            }
        }

        private void ProcessLighting(PriceList pl)
        {
            if (BuildType.Product == BuildProductEnum.Global)
            {
                // UK Specific
                ItemDoc itemDoc;
                String code;
                // UK general, kitchen and bathroom fixtures come from separate lists, each feeding
                // one drop-down.
                for (int i = 0; i < ElectricalItemsUtil.DefLightFixturesUK.Count; i++)
                {
                    code = ItemCodeAttribute.GetCode(ElectricalItemsUtil.DefLightFixturesUK[i]);
                    itemDoc = GetItemFromPL(pl, code, true);
                    AddDropDownTag(itemDoc, "SKDDLG");
                }
                for (int i = 0; i < ElectricalItemsUtil.KitchenLightFixturesUK.Count; i++)
                {
                    code = ItemCodeAttribute.GetCode(ElectricalItemsUtil.KitchenLightFixturesUK[i]);
                    itemDoc = GetItemFromPL(pl, code, true);
                    AddDropDownTag(itemDoc, "SKDDLK");
                }
                for (int i = 0; i < ElectricalItemsUtil.BathroomLightFixturesUK.Count; i++)
                {
                    code = ItemCodeAttribute.GetCode(ElectricalItemsUtil.BathroomLightFixturesUK[i]);
                    itemDoc = GetItemFromPL(pl, code, true);
                    AddDropDownTag(itemDoc, "SKDDLB");
                }
            } else
            {
                // US Specific 
                for (int i = 0; i < ElectricalItemsUtil.LightFixturesUS.Count; i++)
                {
                    string code = ItemCodeAttribute.GetCode(ElectricalItemsUtil.LightFixturesUS[i]);

                    ItemDoc itemDoc = GetItemFromPL(pl, code, true);

                    AddDropDownTag(itemDoc, "SKDDLB");
                    AddDropDownTag(itemDoc, "SKDDLK");
                    AddDropDownTag(itemDoc, "SKDDLG");
                }
            }
        }

        private void ProcessElectricalSingleItems(PriceList pl)
        {
            String code;
            ItemDoc itemDoc;
            // US outlets and switches feed several room lists at once. The UK has only the two
            // codes in the else branch.
            if (BuildType.Product != BuildProductEnum.Global)
            {
                code = "ELEGFI";
                itemDoc = GetItemFromPL(pl, code, true);
                AddDropDownTag(itemDoc, "SKDDKGFI");
                AddDropDownTag(itemDoc, "SKDDLGFI");
                AddDropDownTag(itemDoc, "SKDDBGFI");

                code = "ELE220";
                itemDoc = GetItemFromPL(pl, code, true);
                AddDropDownTag(itemDoc, "SKDDK220");
                AddDropDownTag(itemDoc, "SKDDL220");

                code = "ELE110S";
                itemDoc = GetItemFromPL(pl, code, true);
                AddDropDownTag(itemDoc, "SKDDHS");

                code = "ELE110";
                itemDoc = GetItemFromPL(pl, code, true);
                AddDropDownTag(itemDoc, "SKDDKAO");
            } else  {
                // UK Specfic
                String code1 = "ELEOS";
                ItemDoc itemDoc1 = GetItemFromPL(pl, code1, true);
                AddDropDownTag(itemDoc1, "SKDDHS");

                code1 = "ELEOSWCM";
                itemDoc1 = GetItemFromPL(pl, code1, true);
                AddDropDownTag(itemDoc1, "SKDDKAO");


            }
        }

        private void ProcessFan(PriceList pl)
        {
            bool isUK = BuildType.Product == BuildProductEnum.Global; 
            int size = isUK ? ElectricalItemsUtil.FansUK.Count : ElectricalItemsUtil.FansUS.Count;

            for(int i=0; i < size; i++)
            {
                // The index is read from the same product list whose Count bounded the loop.
                string code = isUK ? ItemCodeAttribute.GetCode(ElectricalItemsUtil.FansUK[i]) : ItemCodeAttribute.GetCode(ElectricalItemsUtil.FansUS[i]);
                ItemDoc itemDoc = GetItemFromPL(pl, code, true);
                AddDropDownTag(itemDoc, "SKDDBF");
            }
        }

        private void ProcessBathroom(PriceList pl)
        {
            if (BuildType.Product == BuildProductEnum.Global)
            {
                // UK Specific
                for (int i = 0; i < PlumbingItemsUtil.BathroomTapsUK.Count; i++)
                {
                    String code = ItemCodeAttribute.GetCode(PlumbingItemsUtil.BathroomTapsUK[i]);

                    ItemDoc itemDoc = GetItemFromPL(pl, code, true);

                    AddDropDownTag(itemDoc, "SKDDBSF");
                }
                for (int i = 0; i < PlumbingItemsUtil.BathTubTapsUK.Count; i++)
                {
                    String code = ItemCodeAttribute.GetCode(PlumbingItemsUtil.BathTubTapsUK[i]);

                    ItemDoc itemDoc = GetItemFromPL(pl, code, true);

                    AddDropDownTag(itemDoc, "SKDDBTF");
                    AddDropDownTag(itemDoc, "SKDDOBTF");
                }
                for (int i = 0; i < PlumbingItemsUtil.ShowerTapsUK.Count; i++)
                {
                    String code = ItemCodeAttribute.GetCode(PlumbingItemsUtil.ShowerTapsUK[i]);

                    ItemDoc itemDoc = GetItemFromPL(pl, code, true);

                    AddDropDownTag(itemDoc, "SKDDBSHF");
                    AddDropDownTag(itemDoc, "SKDDOBSF");
                }
                for (int i = 0; i < PlumbingItemsUtil.LaundryTapsUK.Count; i++)
                {
                    String code = ItemCodeAttribute.GetCode(PlumbingItemsUtil.LaundryTapsUK[i]);

                    ItemDoc itemDoc = GetItemFromPL(pl, code, true);

                    AddDropDownTag(itemDoc, "SKDDLF");
                }
                for (int i = 0; i < PlumbingItemsUtil.KitchenTapsUK.Count; i++)
                {
                    String code = ItemCodeAttribute.GetCode(PlumbingItemsUtil.KitchenTapsUK[i]);

                    ItemDoc itemDoc = GetItemFromPL(pl, code, true);

                    AddDropDownTag(itemDoc, "SKDDKF");
                }
            }
            else
            {
                // US Specific 
                for (int i = 0; i < PlumbingItemsUtil.FaucetsUS.Count; i++)
                {
                    String code = ItemCodeAttribute.GetCode(PlumbingItemsUtil.FaucetsUS[i]);

                    ItemDoc itemDoc = GetItemFromPL(pl, code, true);

                    AddDropDownTag(itemDoc, "SKDDBSF");
                    AddDropDownTag(itemDoc, "SKDDBTF");
                    AddDropDownTag(itemDoc, "SKDDBSHF");
                    AddDropDownTag(itemDoc, "SKDDOBTF");
                    AddDropDownTag(itemDoc, "SKDDOBSF");
                    AddDropDownTag(itemDoc, "SKDDLF");
                    AddDropDownTag(itemDoc, "SKDDKF");
                }
            }

            if (BuildType.Product == BuildProductEnum.Global)
            {
                // UK Specific
                for (int i = 0; i < PlumbingItemsUtil.BathroomSinksUK.Count; i++)
                {
                    String code = ItemCodeAttribute.GetCode(PlumbingItemsUtil.BathroomSinksUK[i]);

                    ItemDoc itemDoc = GetItemFromPL(pl, code, true);

                    AddDropDownTag(itemDoc, "SKDDBS");
                }
                for (int i = 0; i < PlumbingItemsUtil.KitchenSinksUK.Count; i++)
                {
                    String code = ItemCodeAttribute.GetCode(PlumbingItemsUtil.KitchenSinksUK[i]);

                    ItemDoc itemDoc = GetItemFromPL(pl, code, true);

                    AddDropDownTag(itemDoc, "SKDDKS");
                }
                for (int i = 0; i < PlumbingItemsUtil.LaundrySinksUK.Count; i++)
                {
                    String code = ItemCodeAttribute.GetCode(PlumbingItemsUtil.LaundrySinksUK[i]);

                    ItemDoc itemDoc = GetItemFromPL(pl, code, true);

                    AddDropDownTag(itemDoc, "SKDDLS");
                }
            }
            else
            {
                // US Specific 
                for (int i = 0; i < PlumbingItemsUtil.SinksUS.Count; i++)
                {
                    String code = ItemCodeAttribute.GetCode(PlumbingItemsUtil.SinksUS[i]);

                    ItemDoc itemDoc = GetItemFromPL(pl, code, true);

                    AddDropDownTag(itemDoc, "SKDDBS");
                    AddDropDownTag(itemDoc, "SKDDKS");
                    AddDropDownTag(itemDoc, "SKDDLS");
                }
            }

            // The tub, shower and toilet lists below run for both products, even though their
            // lists are named US.
            for (int i = 0; i < PlumbingItemsUtil.TubsUS.Count; i++)
            {
                String code = ItemCodeAttribute.GetCode(PlumbingItemsUtil.TubsUS[i]);

                ItemDoc itemDoc = GetItemFromPL(pl, code, true);

                AddDropDownTag(itemDoc, "SKDDBT");
                AddDropDownTag(itemDoc, "SKDDOBT");
            }
            for (int i = 0; i < PlumbingItemsUtil.ShowerUS.Count; i++)
            {
                String code = ItemCodeAttribute.GetCode(PlumbingItemsUtil.ShowerUS[i]);

                ItemDoc itemDoc = GetItemFromPL(pl, code, true);

                AddDropDownTag(itemDoc, "SKDDBSH");
                AddDropDownTag(itemDoc, "SKDDOBS");
            }
            for (int i = 0; i < PlumbingItemsUtil.ToiletsUS.Count; i++)
            {
                String code = ItemCodeAttribute.GetCode(PlumbingItemsUtil.ToiletsUS[i]);

                ItemDoc itemDoc = GetItemFromPL(pl, code, true);

                AddDropDownTag(itemDoc, "SKDDBTL");
            }
            for (int i = 0; i < PlumbingItemsUtil.ToiletSeatsUS.Count; i++)
            {
                String code = ItemCodeAttribute.GetCode(PlumbingItemsUtil.ToiletSeatsUS[i]);

                ItemDoc itemDoc = GetItemFromPL(pl, code, true);

                AddDropDownTag(itemDoc, "SKDDBTLS");
            }
        }

        private void ProcessLaundry(PriceList pl)
        {
            bool isUK = BuildType.Product == BuildProductEnum.Global;
            int size = isUK ? PlumbingItemsUtil.HookupsUK.Count : PlumbingItemsUtil.HookupsUS.Count; 

            for(int i = 0; i < size; i ++)
            {
                string code = isUK ? ItemCodeAttribute.GetCode(PlumbingItemsUtil.HookupsUK[i]) :
                    ItemCodeAttribute.GetCode(PlumbingItemsUtil.HookupsUS[i]);

                ItemDoc itemDoc = GetItemFromPL(pl, code, true);

                AddDropDownTag(itemDoc, "SKDDLWMH");
            }
        }

        private void ProcessKitchen(PriceList pl)
        {
            bool isUK = BuildType.Product == BuildProductEnum.Global;
            int size = isUK ? PlumbingItemsUtil.DisposalsUK.Count : PlumbingItemsUtil.DisposalsUS.Count; 

            for(int i = 0; i < size; i++)
            {
                string code = isUK ? ItemCodeAttribute.GetCode(PlumbingItemsUtil.DisposalsUK[i]) :
                    ItemCodeAttribute.GetCode(PlumbingItemsUtil.DisposalsUS[i]); 

                ItemDoc itemDoc = GetItemFromPL(pl, code, true);

                AddDropDownTag(itemDoc, "SKDDKD");
            }
        }

        private void ProcessPlumbingSingleItems(PriceList pl)
        {
            String code;
            ItemDoc itemDoc;

            // The UK and US codes differ, but both go into the same SKDDLFD list.
            if (BuildType.Product == BuildProductEnum.Global)
            {
                code = "PLMFFIXD";
            } else
            {
                code = "PLMRGHFD";
            }
            itemDoc = GetItemFromPL(pl, code, true);
            AddDropDownTag(itemDoc, "SKDDLFD");

            if (BuildType.Product == BuildProductEnum.Global)
            {
                code = "PLMFFIXEA-";
            } else
            {
                code = "PLMRGHFIX";
            }
            itemDoc = GetItemFromPL(pl, code, true);
            AddDropDownTag(itemDoc, "SKDDRIP");

            // The dishwasher and water-line codes are the same for both products.
            code = "PLMDW";
            itemDoc = GetItemFromPL(pl, code, true);
            AddDropDownTag(itemDoc, "SKDDKDH");

            code = "APPWL";
            itemDoc = GetItemFromPL(pl, code, true);
            AddDropDownTag(itemDoc, "SKDDKRWL");
        }

        private void ProcessInsulation(PriceList pl)
        {
            if (BuildType.Product != BuildProductEnum.Global)
            {
                // US Specific
                for (int i = 0; i < InsulationItemsUtil.BattsUS.Count; i++)
                {
                    string code = ItemCodeAttribute.GetCode(InsulationItemsUtil.BattsUS[i]);

                    ItemDoc itemDoc = GetItemFromPL(pl, code, true);

                    // Interior Wall
                    AddDropDownTag(itemDoc, "SKDDIIW");
                    AddDropDownTag(itemDoc, "SKDDIEW");
                    // Ceilings
                    AddDropDownTag(itemDoc, "SKDDIC");
                    AddDropDownTag(itemDoc, "SKDDIF");
                }
                for (int i = 0; i < InsulationItemsUtil.FoamBoardUS.Count; i++)
                {
                    string code = ItemCodeAttribute.GetCode(InsulationItemsUtil.FoamBoardUS[i]);

                    ItemDoc itemDoc = GetItemFromPL(pl, code, true);

                    // Interior Wall
                    AddDropDownTag(itemDoc, "SKDDIIW");
                    AddDropDownTag(itemDoc, "SKDDIEW");
                    // Ceilings
                    AddDropDownTag(itemDoc, "SKDDIC");
                    AddDropDownTag(itemDoc, "SKDDIF");
                }
                for (int i = 0; i < InsulationItemsUtil.WallBlownUS.Count; i++)
                {
                    string code = ItemCodeAttribute.GetCode(InsulationItemsUtil.WallBlownUS[i]);

                    ItemDoc itemDoc = GetItemFromPL(pl, code, true);
                    
                    // Exterior Wall
                    AddDropDownTag(itemDoc, "SKDDIEW");
                }
                for (int i = 0; i < InsulationItemsUtil.CeilingBlownUS.Count; i++)
                {
                    string code = ItemCodeAttribute.GetCode(InsulationItemsUtil.CeilingBlownUS[i]);

                    ItemDoc itemDoc = GetItemFromPL(pl, code, true);

                    AddDropDownTag(itemDoc, "SKDDIC");
                }
                for (int i = 0; i < InsulationItemsUtil.FloorAndCeilingBlownUS.Count; i++)
                {
                    string code = ItemCodeAttribute.GetCode(InsulationItemsUtil.FloorAndCeilingBlownUS[i]);

                    ItemDoc itemDoc = GetItemFromPL(pl, code, true);

                    AddDropDownTag(itemDoc, "SKDDIC");
                    AddDropDownTag(itemDoc, "SKDDIF");
                }
            } else
            {
                // UK 
                for (int i = 0; i < InsulationItemsUtil.InteriorWallUK.Count; i++)
                {
                    string code = ItemCodeAttribute.GetCode(InsulationItemsUtil.InteriorWallUK[i]);

                    ItemDoc itemDoc = GetItemFromPL(pl, code, true);

                    // Interior wall
                    AddDropDownTag(itemDoc, "SKDDIIW");
                }
                for (int i = 0; i < InsulationItemsUtil.ExteriorWallUK.Count; i++)
                {
                    string code = ItemCodeAttribute.GetCode(InsulationItemsUtil.ExteriorWallUK[i]);

                    ItemDoc itemDoc = GetItemFromPL(pl, code, true);

                    // Exterior Wall
                    AddDropDownTag(itemDoc, "SKDDIEW");
                }
                for (int i = 0; i < InsulationItemsUtil.CeilingUK.Count; i++)
                {
                    string code = ItemCodeAttribute.GetCode(InsulationItemsUtil.CeilingUK[i]);

                    ItemDoc itemDoc = GetItemFromPL(pl, code, true);

                    AddDropDownTag(itemDoc, "SKDDIC");
                }
                for (int i = 0; i < InsulationItemsUtil.FloorUK.Count; i++)
                {
                    string code = ItemCodeAttribute.GetCode(InsulationItemsUtil.FloorUK[i]);

                    ItemDoc itemDoc = GetItemFromPL(pl, code, true);

                    AddDropDownTag(itemDoc, "SKDDIF");
                }
            }
        }

        private void ProcessHVAC(PriceList pl)
        {
            if (BuildType.Product != BuildProductEnum.Global)
            {
                // US Specific
                // US leftovers from 2007 (Heating and Air Conditions)
                for (int i = 0; i < HVACItemsUtil.HeatingUnits.Count; i++)
                {
                    string code = ItemCodeAttribute.GetCode(HVACItemsUtil.HeatingUnits[i]);

                    ItemDoc itemDoc = GetItemFromPL(pl, code, true);

                    AddDropDownTag(itemDoc, "SKDDHH");
                }
                for (int i = 0; i < HVACItemsUtil.CoolingUnits.Count; i++)
                {
                    string code = ItemCodeAttribute.GetCode(HVACItemsUtil.CoolingUnits[i]);

                    ItemDoc itemDoc = GetItemFromPL(pl, code, true);

                    AddDropDownTag(itemDoc, "SKDDHC");
                }
                for (int i = 0; i < HVACItemsUtil.Ductwork.Count; i++)
                {
                    string code = ItemCodeAttribute.GetCode(HVACItemsUtil.Ductwork[i]);

                    ItemDoc itemDoc = GetItemFromPL(pl, code, true);

                    AddDropDownTag(itemDoc, "SKDDHD");
                }
                for (int i = 0; i < HVACItemsUtil.DryerVent.Count; i++)
                {
                    string code = ItemCodeAttribute.GetCode(HVACItemsUtil.DryerVent[i]);

                    ItemDoc itemDoc = GetItemFromPL(pl, code, true);

                    AddDropDownTag(itemDoc, "SKDDHDV");
                }
                for (int i = 0; i < HVACItemsUtil.Thermostats.Count; i++)
                {
                    string code = ItemCodeAttribute.GetCode(HVACItemsUtil.Thermostats[i]);

                    ItemDoc itemDoc = GetItemFromPL(pl, code, true);

                    AddDropDownTag(itemDoc, "SKDDHT");
                }
                for (int i = 0; i < HVACItemsUtil.Additional.Count; i++)
                {
                    string code = ItemCodeAttribute.GetCode(HVACItemsUtil.Additional[i]);

                    ItemDoc itemDoc = GetItemFromPL(pl, code, true);

                    AddDropDownTag(itemDoc, "SKDDHAI");
                }
            }

            // No UK fields. 
        }

        /// <summary>
        /// Defaults must come after the list tags. Each one adds the name of an existing list to
        /// the chosen item's SKDEFAULTS tag.
        /// </summary>
        private void ProcessDefaults(PriceList pl, string profileCode)
        {
            ProcessDefaultWallConstr(pl);
            ProcessDefaultHandrailConstr(pl);
            ProcessDefaultFootingConstr(pl);
            ProcessDefaultFenceConstr(pl, profileCode);
            ProcessDefaultFloorConstr(pl);
            ProcessDefaultRoofConstr(pl);
            ProcessDefaultRoofWallConstr(pl);
            ProcessDefaultStaricaseConstr(pl, profileCode);
            ProcessDefaultDeckConstr(pl, profileCode);
            ProcessDefaultElectrical(pl);
            ProcessDefaultPlumbing(pl);
            ProcessDefaultInsulation(pl);
            ProcessDefaultHAVC(pl);
        }

        private void ProcessDefaultWallConstr(PriceList pl)
        {
            // Every precut and stock length of the 2x4 stud becomes the default wall stud.
            List<ItemDoc> itemDocs = GetItemDocFromFramingID(pl, FRAME_MATERIAL_ID.FRAMINGID_2x4);
            foreach (ItemDoc itemDoc in itemDocs)
                AddDefaultTag(itemDoc, "SKDDWS");

            {
                {
                    if (BuildType.Product == BuildProductEnum.Global) // UK Specific
                    {
                        String code = "MASBL100";
                        ItemDoc itemDoc = GetItemFromPL(pl, code, true);
                        AddDefaultTag(itemDoc, "SKDDWB");

                        // In the UK, MASBL100 is the default for both the block wall and the
                        // cavity block lists.
                        AddDefaultTag(itemDoc, "SKDDCB");

                        code = "INSGLC100";
                        itemDoc = GetItemFromPL(pl, code, true);
                        AddDefaultTag(itemDoc, "SKDDCI");

                        code = "MASBRK";
                        itemDoc = GetItemFromPL(pl, code, true);
                        AddDefaultTag(itemDoc, "SKDDCBF");

                        code = "CNCRB12";
                        itemDoc = GetItemFromPL(pl, code, true);
                        AddDefaultTag(itemDoc, "SKDDWRS");

                        code = "JNFOSB11";
                        itemDoc = GetItemFromPL(pl, code, true);
                        AddDefaultTag(itemDoc, "SKDDWSG");

                        code = "JNFDSP100";
                        itemDoc = GetItemFromPL(pl, code, true);
                        AddDefaultTag(itemDoc, "SKDDFSP");
                    }
                    else   // US Specific
                    {
                        String code = "MASBL4";
                        ItemDoc itemDoc = GetItemFromPL(pl, code, true);
                        AddDefaultTag(itemDoc, "SKDDWB");

                        code = "CNCRB4";
                        itemDoc = GetItemFromPL(pl, code, true);
                        AddDefaultTag(itemDoc, "SKDDWRS");

                        code = "FRMSHW1/2";
                        itemDoc = GetItemFromPL(pl, code, true);
                        AddDefaultTag(itemDoc, "SKDDWSG");

                        code = "FRMDBP4";
                        itemDoc = GetItemFromPL(pl, code, true);
                        AddDefaultTag(itemDoc, "SKDDFSP");
                    }
                }
            }
        }

        private void ProcessDefaultHandrailConstr(PriceList pl)
        {
            // The same code is the default for all four ramp handrail lists.
            String code = "FRMJSTRL12";
            ItemDoc itemDoc = GetItemFromPL(pl, code, true);
            AddDefaultTag(itemDoc, "SKDDHRB");
            AddDefaultTag(itemDoc, "SKDDHRC");
            AddDefaultTag(itemDoc, "SKDDHRS");
            AddDefaultTag(itemDoc, "SKDDHRH");
        }

        private void ProcessDefaultFootingConstr(PriceList pl)
        {
            String code;
            ItemDoc itemDoc;
            if (BuildType.Product == BuildProductEnum.Global) 
            {
                code = "CNCRBJ12";
                itemDoc = GetItemFromPL(pl, code, true);
                AddDefaultTag(itemDoc, "SKDDJBL");

                code = "CNCRB12";
                itemDoc = GetItemFromPL(pl, code, true);
                AddDefaultTag(itemDoc, "SKDDFRS");
            } else
            {
                code = "CNCRBJ42";
                itemDoc = GetItemFromPL(pl, code, true);
                AddDefaultTag(itemDoc, "SKDDJBL");

                code = "CNCRB4";
                itemDoc = GetItemFromPL(pl, code, true);
                AddDefaultTag(itemDoc, "SKDDFRS");
            }
        }

        private void ProcessDefaultFenceConstr(PriceList pl, string profileCode)
        {
            if (BuildType.Product == BuildProductEnum.Global)
            {
                // Profile "71" gets no fence default. Any other profile, or none, gets one.
                if (profileCode==null || !profileCode.Equals("71"))
                {
                    // UK Specific
                    string code = "FENCL12";
                    ItemDoc itemDoc = GetItemFromPL(pl, code, true);
                    AddDefaultTag(itemDoc, "SKDDFNC");
                }
            } else
            {
                if (profileCode==null || !profileCode.Equals("71"))
                {
                    // US Specific
                    ItemDoc itemDoc = GetItemFromPL(pl, "FENCL6", true);
                    AddDefaultTag(itemDoc, "SKDDFNC");
                }
            }
        }

        private void ProcessDefaultFloorConstr(PriceList pl)
        {
            String code;
            ItemDoc itemDoc;

            if (BuildType.Product == BuildProductEnum.Global) 
            {
                // Cast Beams
                code = "CNCBB150W";
                itemDoc = GetItemFromPL(pl, code, true);
                AddDefaultTag(itemDoc, "SKDDCBBB");

                code = "INSFBE100";
                itemDoc = GetItemFromPL(pl, code, true);
                AddDefaultTag(itemDoc, "SKDDCBI");


                code = "CNCS100";
                itemDoc = GetItemFromPL(pl, code, true);
                AddDefaultTag(itemDoc, "SKDDCBS");

                code = "PLAFSSC25";
                itemDoc = GetItemFromPL(pl, code, true);
                AddDefaultTag(itemDoc, "SKDDCBFS");

                // UK Specific
                code = "JNFIJ24";
                itemDoc = GetItemFromPL(pl, code, true);
                AddDefaultTag(itemDoc, "SKDDJST");
                AddDefaultTag(itemDoc, "SKDDRB");

                code = "JNFOSB11";
                itemDoc = GetItemFromPL(pl, code, true);
                AddDefaultTag(itemDoc, "SKDDFSG");

                code = "JNFBML20";
                itemDoc = GetItemFromPL(pl, code, true);
                AddDefaultTag(itemDoc, "SKDDFAH");

                code = "CNCRB12";
                itemDoc = GetItemFromPL(pl, code, true);
                AddDefaultTag(itemDoc, "SKDDFLRS");
            }
            else
            {
                // US Specific
                String code1 = "FRMIJ9";
                ItemDoc id = GetItemFromPL(pl, code1, true);
                AddDefaultTag(id, "SKDDJST");
                AddDefaultTag(id, "SKDDRB");

                code1 = "FRMSHW3/4T";
                id = GetItemFromPL(pl, code1, true);
                AddDefaultTag(id, "SKDDFSG");

                code1 = "FRMBMM2X8";
                id = GetItemFromPL(pl, code1, true);
                AddDefaultTag(id, "SKDDFAH");


                code1 = "CNCRB4";
                id = GetItemFromPL(pl, code1, true);
                AddDefaultTag(id, "SKDDFLRS");
            }
        }

        private void ProcessDefaultRoofConstr(PriceList pl)
        {
            String code;
            ItemDoc id;

            if (BuildType.Product == BuildProductEnum.Global)
            {
                code = "JNFOSB11";
                id = GetItemFromPL(pl, code, true);
                AddDefaultTag(id, "SKDDRSG");
            } else
            {
                String code1 = "FRMSHW1/2";
                ItemDoc id1 = GetItemFromPL(pl, code1, true);
                AddDefaultTag(id1, "SKDDRSG");
            }

            List<ItemDoc> itemDocs = GetItemDocFromFramingID(pl, FRAME_MATERIAL_ID.FRAMINGID_2x8);
            foreach (ItemDoc itemDoc in itemDocs)
            {
                AddDefaultTag(itemDoc, "SKDDCR");
            }

            itemDocs = GetItemDocFromFramingID(pl, FRAME_MATERIAL_ID.FRAMINGID_2x10);
            foreach (ItemDoc itemDoc in itemDocs)
            {
                AddDefaultTag(itemDoc, "SKDDRR");
                AddDefaultTag(itemDoc, "SKDDHR");
            }

            itemDocs = GetItemDocFromFramingID(pl, FRAME_MATERIAL_ID.FRAMINGID_2x6);
            foreach (ItemDoc itemDoc in itemDocs)
            {
                AddDefaultTag(itemDoc, "SKDDCT");
                AddDefaultTag(itemDoc, "SKDDRF");
            }
        }

        private void ProcessDefaultRoofWallConstr(PriceList pl)
        {
            String code;
            ItemDoc id;

            if (BuildType.Product == BuildProductEnum.Global)
            {
                code = "JNFOSB11";
                id = GetItemFromPL(pl, code, true);
                AddDefaultTag(id, "SKDDRWSG");
            } else
            {
                String code1 = "FRMSHW1/2";
                ItemDoc id1 = GetItemFromPL(pl, code1, true);
                AddDefaultTag(id1, "SKDDRWSG");
            }
            List<ItemDoc> itemDocs = GetItemDocFromFramingID(pl, FRAME_MATERIAL_ID.FRAMINGID_2x4);
            foreach (ItemDoc itemDoc in itemDocs)
            {
                AddDefaultTag(itemDoc, "SKDDRWS");
            }
        }

        private void ProcessDefaultStaricaseConstr(PriceList pl, string profileCode)
        {
            // Staircase defaults are set only when there is no profile or the profile is "71".
            // This is the reverse of the fence rule.
            if (profileCode==null || profileCode.Equals("71"))
            {
                String code = "STRTRD";
                ItemDoc itemDoc = GetItemFromPL(pl, code, true);
                AddDefaultTag(itemDoc, "SKDDRT");

                code = "STRSTR";
                itemDoc = GetItemFromPL(pl, code, true);
                AddDefaultTag(itemDoc, "SKDDSS");

                code = "STRRISER";
                itemDoc = GetItemFromPL(pl, code, true);
                AddDefaultTag(itemDoc, "SKDDSR");
            }
        }

        private void ProcessDefaultDeckConstr(PriceList pl, string profileCode)
        {
            if (BuildType.Product != BuildProductEnum.Global)
            {
                List<ItemDoc> itemDocs;
#if false // Out: framing ids of another version of FRAME_MATERIAL_ID (gblFRM... names) that no version of the enum
          // or of FramingMaterial's tables holds, so their item codes are not known here.
                itemDocs = GetItemDocFromFramingID(pl, FRAME_MATERIAL_ID.gblFRMWOODRAILINGPICKETROUND1X36BAL);
                foreach (ItemDoc itemDoc in itemDocs)
                {
                    AddDefaultTag(itemDoc, "SKDDDRB");
                }

                itemDocs = GetItemDocFromFramingID(pl, FRAME_MATERIAL_ID.gblFRMDECKM5434X12BPLANK);
                foreach (ItemDoc itemDoc in itemDocs)
                {
                    AddDefaultTag(itemDoc, "SKDDFB");
                    AddDefaultTag(itemDoc, "SKDDDB");
                }

                itemDocs = GetItemDocFromFramingID(pl, FRAME_MATERIAL_ID.gblFRMDECKM554RAMPPOST);
                foreach (ItemDoc itemDoc in itemDocs)
                {
                    AddDefaultTag(itemDoc, "SKDDDRP");
                    AddDefaultTag(itemDoc, "SKDDDFP");
                }
#endif

                // Profile "5R" gets its own plank, joist and railing defaults. Any other profile,
                // or none, gets the else branch.
                if (profileCode != null && profileCode.Equals("5R"))
                {
                    itemDocs = GetItemDocFromFramingID(pl, FRAME_MATERIAL_ID.FRAMINGID_5_4x6T1);
                    foreach (ItemDoc itemDoc in itemDocs)
                    {
                        AddDefaultTag(itemDoc, "SKDDDP");
                    }

                    itemDocs = GetItemDocFromFramingID(pl, FRAME_MATERIAL_ID.FRAMINGID_2x8T);
                    foreach (ItemDoc itemDoc in itemDocs)
                    {
                        AddDefaultTag(itemDoc, "SKDDDJ");
                    }

                    itemDocs = GetItemDocFromFramingID(pl, FRAME_MATERIAL_ID.FRAMINGID_2x4T);
                    foreach (ItemDoc itemDoc in itemDocs)
                    {
                        AddDefaultTag(itemDoc, "SKDDDRC");
                        AddDefaultTag(itemDoc, "SKDDDH");
                    }
                }
                else
                {
#if false // Out: framing ids of another version of FRAME_MATERIAL_ID (gblFRM... names) that no version of the enum
          // or of FramingMaterial's tables holds, so their item codes are not known here.
                    itemDocs = GetItemDocFromFramingID(pl, FRAME_MATERIAL_ID.gblFRMDECKP52512WPLANK);
                    foreach (ItemDoc itemDoc in itemDocs)
                    {
                        AddDefaultTag(itemDoc, "SKDDDP");
                        AddDefaultTag(itemDoc, "SKDDDRC");
                        AddDefaultTag(itemDoc, "SKDDDH");
                    }

                    // Outside profile "5R", the joist default is a plank id, the same one used for
                    // SKDDFB and SKDDDB above.
                    itemDocs = GetItemDocFromFramingID(pl, FRAME_MATERIAL_ID.gblFRMDECKM5434X12BPLANK);
                    foreach (ItemDoc itemDoc in itemDocs)
                    {
                        AddDefaultTag(itemDoc, "SKDDDJ");
                    }
#endif
                }
            }
        }

        private void ProcessDefaultElectrical(PriceList pl)
        {
            String code;
            ItemDoc itemDoc;
            if (BuildType.Product == BuildProductEnum.Global)
            {
                // UK Specific
                code = "ELEFAN";
                itemDoc = GetItemFromPL(pl, code, true);
                AddDefaultTag(itemDoc, "SKDDBF");

                code = "LITAV";
                itemDoc = GetItemFromPL(pl, code, true);
                AddDefaultTag(itemDoc, "SKDDLK");
                AddDefaultTag(itemDoc, "SKDDLG");
                AddDefaultTag(itemDoc, "SKDDLB");

                code = "ELEOS";
                itemDoc = GetItemFromPL(pl, code, true);
                AddDefaultTag(itemDoc, "SKDDHS");

                code = "ELEOSWCM";
                itemDoc = GetItemFromPL(pl, code, true);
                AddDefaultTag(itemDoc, "SKDDKAO");
            }
            else
            {
                // US Specific
                String code1 = "HVCBVENT";
                ItemDoc id = GetItemFromPL(pl, code1, true);
                AddDefaultTag(id, "SKDDBF");

                code1 = "LITAV";
                id = GetItemFromPL(pl, code1, true);
                AddDefaultTag(id, "SKDDLG");
                AddDefaultTag(id, "SKDDLB");

                code1 = "LITFL";
                id = GetItemFromPL(pl, code1, true);
                AddDefaultTag(id, "SKDDLK");

                code1 = "ELEGFI";
                id = GetItemFromPL(pl, code1, true);
                AddDefaultTag(id, "SKDDKGFI");
                AddDefaultTag(id, "SKDDLGFI");
                AddDefaultTag(id, "SKDDBGFI");

                code1 = "ELE220";
                id = GetItemFromPL(pl, code1, true);
                AddDefaultTag(id, "SKDDK220");
                AddDefaultTag(id, "SKDDL220");

                code1 = "ELE110S";
                id = GetItemFromPL(pl, code1, true);
                AddDefaultTag(id, "SKDDHS");

                code1 = "ELE110";
                id = GetItemFromPL(pl, code1, true);
                AddDefaultTag(id, "SKDDKAO");
            }
        }

        private void ProcessDefaultPlumbing(PriceList pl)
        {
            // These six defaults apply to both products. The product-specific ones follow.
            String code = "PLMSNK";
            ItemDoc itemDoc = GetItemFromPL(pl, code, true);
            AddDefaultTag(itemDoc, "SKDDBS");

            code = "PLMTLT";
            itemDoc = GetItemFromPL(pl, code, true);
            AddDefaultTag(itemDoc, "SKDDBTL");

            code = "PLMTLTS";
            itemDoc = GetItemFromPL(pl, code, true);
            AddDefaultTag(itemDoc, "SKDDBTLS");

            code = "PLMSNKD";
            itemDoc = GetItemFromPL(pl, code, true);
            AddDefaultTag(itemDoc, "SKDDKS");

            code = "PLMDW";
            itemDoc = GetItemFromPL(pl, code, true);
            AddDefaultTag(itemDoc, "SKDDKDH");

            code = "APPWL";
            itemDoc = GetItemFromPL(pl, code, true);
            AddDefaultTag(itemDoc, "SKDDKRWL");

            /* Base Model Updating - appropriate Faucets */

            if (BuildType.Product == BuildProductEnum.Global)
            {
                // UK Specific
                code = "PLMTAPBR";
                itemDoc = GetItemFromPL(pl, code, true);
                AddDefaultTag(itemDoc, "SKDDBSF");

                code = "PLMBA";
                itemDoc = GetItemFromPL(pl, code, true);
                AddDefaultTag(itemDoc, "SKDDBT");
                AddDefaultTag(itemDoc, "SKDDOBT");

                code = "PLMBSTAP";
                itemDoc = GetItemFromPL(pl, code, true);
                AddDefaultTag(itemDoc, "SKDDBTF");
                AddDefaultTag(itemDoc, "SKDDOBTF");

                code = "PLMSHWT";
                itemDoc = GetItemFromPL(pl, code, true);
                AddDefaultTag(itemDoc, "SKDDBSH");
                AddDefaultTag(itemDoc, "SKDDOBS");

                code = "PLMSMH";
                itemDoc = GetItemFromPL(pl, code, true);
                AddDefaultTag(itemDoc, "SKDDBSHF");
                AddDefaultTag(itemDoc, "SKDDOBSF");

                // In the UK, PLMTAP is the default for both the washing machine hookup list and
                // the kitchen faucet list.
                code = "PLMTAP";
                itemDoc = GetItemFromPL(pl, code, true);
                AddDefaultTag(itemDoc, "SKDDLWMH");

                code = "PLMFFIXD";
                itemDoc = GetItemFromPL(pl, code, true);
                AddDefaultTag(itemDoc, "SKDDLFD");

                code = "PLMFFIXEA-";
                itemDoc = GetItemFromPL(pl, code, true);
                AddDefaultTag(itemDoc, "SKDDRIP");

                code = "PLMTAP";
                itemDoc = GetItemFromPL(pl, code, true);
                AddDefaultTag(itemDoc, "SKDDKF");

                code = "APPWDU";
                itemDoc = GetItemFromPL(pl, code, true);
                AddDefaultTag(itemDoc, "SKDDKD");
            }
            else
            {
                // US Specific
                code = "PLMFAUBA";
                itemDoc = GetItemFromPL(pl, code, true);
                AddDefaultTag(itemDoc, "SKDDBSF");

                code = "PLMTUB/S";
                itemDoc = GetItemFromPL(pl, code, true);
                AddDefaultTag(itemDoc, "SKDDBT");

                code = "PLMTSFAU";
                itemDoc = GetItemFromPL(pl, code, true);
                AddDefaultTag(itemDoc, "SKDDBTF");

                code = "PLMSWR";
                itemDoc = GetItemFromPL(pl, code, true);
                AddDefaultTag(itemDoc, "SKDDBSH");
                AddDefaultTag(itemDoc, "SKDDOBS");

                code = "PLMSWFAU";
                itemDoc = GetItemFromPL(pl, code, true);
                AddDefaultTag(itemDoc, "SKDDBSHF");
                AddDefaultTag(itemDoc, "SKDDOBSF");

                code = "PLMTUB";
                itemDoc = GetItemFromPL(pl, code, true);
                AddDefaultTag(itemDoc, "SKDDOBT");

                code = "PLMTUBFAU";
                itemDoc = GetItemFromPL(pl, code, true);
                AddDefaultTag(itemDoc, "SKDDOBTF");

                code = "PLMWBOX";
                itemDoc = GetItemFromPL(pl, code, true);
                AddDefaultTag(itemDoc, "SKDDLWMH");

                code = "PLMRGHFD";
                itemDoc = GetItemFromPL(pl, code, true);
                AddDefaultTag(itemDoc, "SKDDLFD");

                code = "PLMRGHFIX";
                itemDoc = GetItemFromPL(pl, code, true);
                AddDefaultTag(itemDoc, "SKDDRIP");

                code = "PLMFAU";
                itemDoc = GetItemFromPL(pl, code, true);
                AddDefaultTag(itemDoc, "SKDDKF");

                code = "APPGD";
                itemDoc = GetItemFromPL(pl, code, true);
                AddDefaultTag(itemDoc, "SKDDKD");
            }
        }

        private void ProcessDefaultInsulation(PriceList pl)
        {
            if( BuildType.Product != BuildProductEnum.Global)
            {
                string code = "INSBT4";
                ItemDoc itemDoc = GetItemFromPL(pl, code, true);
                // Interior Wall
                AddDefaultTag(itemDoc, "SKDDIIW");

                code = "INSBT4+";
                itemDoc = GetItemFromPL(pl, code, true);
                // Exterior Wall
                AddDefaultTag(itemDoc, "SKDDIEW");

                code = "INSBI14";
                itemDoc = GetItemFromPL(pl, code, true);
                // Ceiling
                AddDefaultTag(itemDoc, "SKDDIC");

                code = "INSBT6";
                itemDoc = GetItemFromPL(pl, code, true);
                // Floor
                AddDefaultTag(itemDoc, "SKDDIF");

            } else
            {
                String code = "INSGL90+";
                ItemDoc itemDoc = GetItemFromPL(pl, code, true);
                // Interior Wall
                AddDefaultTag(itemDoc, "SKDDIIW");

                code = "INSGL140++";
                itemDoc = GetItemFromPL(pl, code, true);
                // Exterior Wall
                AddDefaultTag(itemDoc, "SKDDIEW");

                code = "INSBIC250";
                itemDoc = GetItemFromPL(pl, code, true);
                // Ceiling
                AddDefaultTag(itemDoc, "SKDDIC");

                code = "INSLGF100";
                itemDoc = GetItemFromPL(pl, code, true);
                // Floor
                AddDefaultTag(itemDoc, "SKDDIF");

            }
        }

        private void ProcessDefaultHAVC(PriceList pl)
        {
            if (BuildType.Product != BuildProductEnum.Global)
            {
                // US Defaults
                string code = "HVCFRFA";
                ItemDoc itemDoc = GetItemFromPL(pl, code, true);
                AddDefaultTag(itemDoc, "SKDDHH");

                code = "HVCAC";
                itemDoc = GetItemFromPL(pl, code, true);
                AddDefaultTag(itemDoc, "SKDDHC");

                code = "HVCDCTR";
                itemDoc = GetItemFromPL(pl, code, true);
                AddDefaultTag(itemDoc, "SKDDHD");

                code = "HVCTS";
                itemDoc = GetItemFromPL(pl, code, true);
                AddDefaultTag(itemDoc, "SKDDHT");

                code = "HVCDVENT";
                itemDoc = GetItemFromPL(pl, code, true);
                AddDefaultTag(itemDoc, "SKDDHDV");
            }

            // No UK default. 
        }

        /// <summary>
        /// Every possible length, with precut included, is looked up. Codes missing from the list
        /// show up as null entries, and AddDefaultTag ignores those.
        /// </summary>
        private List<ItemDoc> GetItemDocFromFramingID(PriceList pl, FRAME_MATERIAL_ID id)
        {
            List<ItemDoc> itemDocs = new List<ItemDoc>();
            FramingMaterial.FM fm = FramingMaterial.GetFM(id);

            String baseCode = fm.BaseCode;
            string endingCode = fm.EndingCode;
            Dictionary<string, double> dict = DataDrivenMethods.GetPossibleLengths(id, true);
            String code;
            ItemDoc itemDoc;
            foreach (KeyValuePair<string, double> kvp in dict)
            {
                code = baseCode + kvp.Key;
                code += endingCode;
                itemDoc = GetItemFromPL(pl, code, true);
                itemDocs.Add(itemDoc);
            }

            return itemDocs;
        }

        private void ProcessFramingItems(FRAME_MATERIAL_ID[] ids, PriceList pl, string tagName) 
        {
            ProcessFramingItems(ids, pl, tagName, false);
        }

        private void ProcessFramingItems(FRAME_MATERIAL_ID[] ids, PriceList pl, string tagName, bool includePrecut)
        {
            ProcessFramingItems(ids, pl, tagName, includePrecut, null);
        }

        /// <summary>
        /// Returns the labour items, as tag/item pairs, for a main list tag and a framing id. A
        /// null result or an empty list adds nothing.
        /// </summary>
        private delegate List<TagItemPair> GetAdditionalItemsFunc(string mainTagName, FRAME_MATERIAL_ID id);

        private void ProcessFramingItems(FRAME_MATERIAL_ID[] ids, PriceList pl, string tagName, bool includePrecut, GetAdditionalItemsFunc additItemsFunc)
        {
            for (int i = 0; i < ids.Length; i++)
            {
                FRAME_MATERIAL_ID id = ids[i];

                // -1 entries in an id array are placeholders and are skipped.
                if (id != (FRAME_MATERIAL_ID)(-1))
                {
                    FramingMaterial.FM fm = FramingMaterial.GetFM(id);

                    String baseCode = fm.BaseCode;
                    bool addLength = fm.AddLength;
                    String endingCode = fm.EndingCode;

                    PossibleMultFramingItem(id, addLength, baseCode, endingCode, pl, tagName, includePrecut, additItemsFunc);
                }
            }
        }

        private void ProcessSquareFootItems(SquareFootMaterialID[] ids, PriceList pl, string tagName)
        {
            for (int i = 0; i < ids.Length; i++)
            {
                SquareFootMaterialID id = ids[i];

                // byPass entries are skipped.
                if (id != SquareFootMaterialID.byPass)
                {
                    String code = SquareFootMaterial.GetCode(id);

                    ItemDoc itemDoc = GetItemFromPL(pl, code, true);

                    AddDropDownTag(itemDoc, tagName);
                }
            }
        }

        /// <summary>
        /// The code parameter is the base code. The length key and the ending code are appended to
        /// it here.
        /// </summary>
        private void PossibleMultFramingItem(FRAME_MATERIAL_ID id, bool addLength, String code, String endingCode, PriceList pl, string tagName, bool includePrecut, GetAdditionalItemsFunc additItemsFunc)
        {
            ItemDoc itemDoc;

            if (addLength)
            {
                // For multi-length materials, labour items are linked to the MLID persist name
                // instead of to one length code. The link is the same for every length.
                MLID mlid = DataDrivenMethods.GetMLID(id);
                string mlTagVal = mlid.PersistName;
                string multName = null;

                // multName stays null when the UIName is empty. The list tag then gets the default
                // value "1", and no multi-length tag is written.
                if (!string.IsNullOrEmpty(mlid.UIName))
                {
                    multName = mlid.UIName;
                }

                Dictionary<string, double> dict = DataDrivenMethods.GetPossibleLengths(id, includePrecut);

                string lengthCode;
                foreach (KeyValuePair<string, double> kvp in dict)
                {
                    lengthCode = code + kvp.Key;
                    lengthCode += endingCode;

                    itemDoc = GetItemFromPL(pl, lengthCode, true);

                    AddDropDownTag(itemDoc, tagName, multName);

                    // This call repeats for each length with the same value, and
                    // AddDropDownTagMultValue ignores the repeats.
                    AdditionalItemsTag(id, pl, tagName, mlTagVal, additItemsFunc);

                    if (multName != null) // WARNING ! Early 2007 all the SKDD tags were replaced with a new set of tags, I believe, 
                        //even though the ones from 2007 are in fact still needed and used. 
                        //Apparently this tag was missed, so for the magnet to work as expected in 2007, need to apply, .MLT on the end : InstrEntry must show as .SKDDJSTMLT.
                        AddDropDownTag(itemDoc, SKDDTags.GetMultiLengthTag(tagName), mlTagVal); 
                }
            }
            else
            {
                code += endingCode;

                itemDoc = GetItemFromPL(pl, code, true);

                AddDropDownTag(itemDoc, tagName);

                // A single-length material links its labour items to its full item code.
                AdditionalItemsTag(id, pl, tagName, code, additItemsFunc);
            }
        }

        private void AdditionalItemsTag(FRAME_MATERIAL_ID id, PriceList pl, string mainTagName, String mainItemTagVal, GetAdditionalItemsFunc additItemsFunc)
        {
            if (additItemsFunc != null)
            {
                AdditionalItemsTag(pl, mainItemTagVal, additItemsFunc(mainTagName, id));
            }
        }

        /// <summary>
        /// Labour items that are not in the list are skipped. Each one found gets the main item's
        /// value added to its tag's choices.
        /// </summary>
        private void AdditionalItemsTag(PriceList pl, String mainItemTagVal, List<TagItemPair> additionalItems)
        {
            if (additionalItems != null && additionalItems.Count > 0)
            {
                foreach (TagItemPair pair in additionalItems)
                {
                    ItemDoc doc = GetItemFromPL(pl, pair.ItemCode, true);
                    
                    if (doc != null)
                    {
                        AddDropDownTagMultValue(doc, pair.Tag, mainItemTagVal);
                    }
                }
            }
        }

        private static void AddDropDownTag(ItemDoc itemDoc, string name)
        {
            AddDropDownTag(itemDoc, name, null);
        }

        /// <summary>
        /// Writes a Real tag. A zero value writes nothing, so 0 can never be stored this way.
        /// </summary>
        private static void AddDropDownTag(ItemDoc itemDoc, string name, double value)
        {
            if (itemDoc == null)
                return;

            TagCollection tagCollection = new TagCollection(itemDoc.Tags);
            Tag tag = new Tag {Name = name, Type = TagTypeEnum.Number};
            tag.SetValue(value);
            if (value != 0) tagCollection.Add(tag);

            itemDoc.Tags = tagCollection.ToString();
        }

        private static void AddDropDownTag(ItemDoc itemDoc, String name, String value)
        {
            if (itemDoc == null)
                return;

            TagCollection tagCollection = new TagCollection(itemDoc.Tags);

            Tag tag = new Tag {Name = name, Type = TagTypeEnum.Text};
            // A null value is stored as "1", which marks plain list membership.
            tag.SetValue(value ?? "1");

            tagCollection.Add(tag);
            itemDoc.Tags = tagCollection.ToString();
        }

        /// <summary>
        /// Keeps a list of choices in one String tag. A value already present, compared after
        /// trimming each stored choice, returns early and leaves the tags as they were.
        /// </summary>
        private static void AddDropDownTagMultValue(ItemDoc itemDoc, String name, String value)
        {
            if (itemDoc == null)
                return;

            TagCollection tagCollection = new TagCollection(itemDoc.Tags);

            Tag tag;
            List<String> valList;

            // A new tag is added to the collection before it has a value. It is filled in below
            // through the same reference.
            if (!tagCollection.GetTagByName(name, out tag))
            {
                tag = new Tag();
                tag.Name = name;
                tag.Type = TagTypeEnum.Text;
                tagCollection.Add(tag);
                valList = new List<String>();
            }
            else
            {
                valList = Tag.GetChoices(tag.TagStringValue);

                // Check to see if already exists, if so, just return.

                foreach (string str in valList)
                {
                    if (str.Trim().Equals(value))
                        return;
                }
            }

            valList.Add(value);
            tag.TagStringValue = Tag.ChoicesToDisplayString(valList);
            itemDoc.Tags = tagCollection.ToString();
        }

        /// <summary>
        /// Adds the name of a list to the item's SKDEFAULTS tag, so one item can be the default for
        /// several lists.
        /// </summary>
        private static void AddDefaultTag(ItemDoc itemDoc, string value)
        {
            if (itemDoc == null)
                return;

            TagCollection tagCollection = new TagCollection(itemDoc.Tags);
            Tag tag;
            // An existing tag is merged through SketchTagValues and then removed and added again,
            // so the collection holds one SKDEFAULTS entry with the updated value.
            if (tagCollection.GetTagByName("SKDEFAULTS", out tag))
            {
                PriceList.SketchTagValues sketchTagValues = new PriceList.SketchTagValues(tag.TagStringValue);
                sketchTagValues.Add(value);
                tag.TagStringValue = sketchTagValues.ToString();
                tagCollection.RemoveTag("SKDEFAULTS");
            }
            else
            {
                tag = new Tag() { Name = "SKDEFAULTS", Type = TagTypeEnum.Text };
                tag.SetValue(value ?? "1");
            }

            tagCollection.Add(tag);
            itemDoc.Tags = tagCollection.ToString();
        }
    }
}
