using System;
using System.Collections.Generic;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Jalterel.Core.Collections;
using Ixrerio.Data.ProjDoc;
using Document = Core.Sys.ScaledXML.Document;
using Element = Core.Sys.ScaledXML.Element;


namespace Ixrerio.Data.XV.XVDocs
{
    internal class ConvertXV26to27
    {
        private readonly Document _doc;
        private readonly XVDoc _xvDoc;

        internal ConvertXV26to27(Document doc, XVDoc xvDoc)
        {
            _doc = doc;
            _xvDoc = xvDoc;
        }

        internal void DoXVResConversion()
        {
            if (_doc != null && _xvDoc != null)
            {
                // ConvertStyle and the style-defaults flag run only in this conversion. The condo
                // conversion skips them.
                ConvertStyle(_doc);

                // Due to a bad shipping spec, V26 style defaults were not being applied
                // correctly, but some XPertVars indicate that they were applied.
                AddStyleDefaultsHaveBeenApplied(_doc);

                AddPromptForNewVersionCalculations(_doc);
                // The non-specialty windows are converted first so their XVWindows element exists
                // when ConvertExteriorFeatures adds specialty windows and glazing.
                ConvertNonSpecialtyWindows(_doc, _xvDoc);
                ConvertExteriorFeatures(_doc);
                // ConvertInteriorFeatures must run before ConvertAdditionalFeatures, which looks
                // for the STR section created here.
                ConvertInteriorFeatures(_doc);
                ConvertAdditionalFeatures(_doc, _xvDoc);
                ConvertElectricalFeatures(_doc, _xvDoc);
                ConvertInteriorWallFinish(_doc);
                ConvertCeilingFinish(_doc);
            }
        }


        internal void DoXVCondoBWIConversion()
        {
            if (_doc != null && _xvDoc != null)
            {
                AddPromptForNewVersionCalculations(_doc);
                ConvertNonSpecialtyWindows(_doc, _xvDoc);
                ConvertExteriorFeatures(_doc);
                ConvertInteriorFeatures(_doc);
                ConvertAdditionalFeatures(_doc, _xvDoc);
                ConvertElectricalFeatures(_doc, _xvDoc);
                ConvertInteriorWallFinish(_doc);
                ConvertCeilingFinish(_doc);
            }
        }

        internal void DoXVCmcConversion()
        {
            if (_doc != null)
            {
                AddPromptForNewVersionCalculations(_doc);
                // Only this conversion adds the hide-number-of-units flag.
                AddHideNumberOfUnitsError(_doc);
            }
        }

        internal void DoXVBasicConversion()
        {
            if (_doc != null)
            {
                AddPromptForNewVersionCalculations(_doc);
            }
        }

        //
        // Reflects the Style selection in PNTSTYLE and STYLE.
        //
        private static void ConvertStyle([NotNull] Document doc)
        {
            Element structValue = ConversionXvUtils.GoToStructSOLDEFEN(doc);
            if (structValue != null)
            {
                structValue = ConversionXvUtils.GetFirstXpertVarByName(structValue, "SECTION");
                while (structValue != null)
                {
                    // Only the first S section is used. Its earlier answers are discarded and
                    // replaced by the single U entry.
                    if (structValue.GetAttributeValue(ConversionXvUtils.ATTR_VALUE) == "S")
                    {
                        break;
                    }
                    structValue = ConversionXvUtils.GetNextXpertVarByName(structValue, "SECTION");
                }

                if (structValue != null)
                {
                    // Remove the IXV and the children of the parent
                    structValue.RemoveAllChildren();

                    // Add the new IXV for tag STYLE
                    Element newIXV = ConversionXvUtils.CreateXpertVar(doc,
                        "U", "Integer", "100");
                    if (newIXV != null)
                    {
                        structValue.AppendChild(newIXV);
                    }
                }
            }
            // The Unknown description is registered even when StructSOLDEFEN is missing.
            ConversionXvUtils.AppendIXV_VALUE(doc, "S", "U", "Unknown");
        }

        //
        // ATS 184644 and EB 184832
        // Due to a bad shipping spec, V26 style defaults were not being applied correctly, yet
        // FOUNDATION_DEFAULTS_APPLIED and NON_FOUNDATION_DEFAULTS_APPLIED XPertVars
        // indicate that they were applied. So add the STYLE_DEFAULTS_APPLIED XPertVar to
        // control if a style should have its defaults applied.
        //
        private static void AddStyleDefaultsHaveBeenApplied([NotNull] Document doc)
        {
            Element structValue = ConversionXvUtils.GoToStructSOLDEFEN(doc);
            if (structValue == null)
            {
                return;
            }
            bool foundationApplied = false;
            Element iXVFoundation = ConversionXvUtils.GetFirstXpertVarByName(structValue,
                "FOUNDATION_DEFAULTS_APPLIED");
            if (iXVFoundation != null)
            {
                if (iXVFoundation.GetAttributeValue(ConversionXvUtils.ATTR_VALUE) == "1")
                {
                    foundationApplied = true;
                }
            }
            bool nonFoundationApplied = false;
            Element iXVNonFoundation = ConversionXvUtils.GetFirstXpertVarByName(structValue,
                "NON_FOUNDATION_DEFAULTS_APPLIED");
            if (iXVNonFoundation != null)
            {
                if (iXVNonFoundation.GetAttributeValue(ConversionXvUtils.ATTR_VALUE) == "1")
                {
                    nonFoundationApplied = true;
                }
            }
            // When the two flags are not both "1", the new flag is empty rather than "0".
            string value = (foundationApplied && nonFoundationApplied) ? "1" : string.Empty;
            // Add the new IXV
            Element newIXV = ConversionXvUtils.CreateXpertVar(doc,
                "STYLE_DEFAULTS_APPLIED", "Integer", value);
            if (newIXV != null)
            {
                structValue.AppendChild(newIXV);
            }
        }

        //
        // Add "PROMPT_FOR_NEW_VERSION_CALCULATIONS" to StructSOLDEFEN.
        //
        private static void AddPromptForNewVersionCalculations([NotNull] Document doc)
        {
            Element structValue = ConversionXvUtils.GoToStructSOLDEFEN(doc);
            if (structValue != null)
            {
                // Add the new IXV
                Element newIXV = ConversionXvUtils.CreateXpertVar(doc,
                    "PROMPT_FOR_NEW_VERSION_CALCULATIONS", "Integer", "1");
                if (newIXV != null)
                {
                    structValue.AppendChild(newIXV);
                }
            }
        }


        //
        // Add "HIDE_NUMBER_OF_UNITS_ERROR" to StructSOLDEFEN.
        //
        private static void AddHideNumberOfUnitsError([NotNull] Document doc)
        {
            Element structValue = ConversionXvUtils.GoToStructSOLDEFEN(doc);
            if (structValue != null)
            {
                // Add the new IXV
                Element newIXV = ConversionXvUtils.CreateXpertVar(doc,
                    "HIDE_NUMBER_OF_UNITS_ERROR", "Integer", "1");
                if (newIXV != null)
                {
                    structValue.AppendChild(newIXV);
                }
            }
        }

        //
        // In XM_XVStringEF.xml, Iterated_EF question "MA" with name "MA"
        // becomes "AFM" with name "AFM".
        // And in XM_XVStringEDW.xml, new iterated_tag "AFM" with description "Awnings - Fabric - Motorized"
        // is introduced to section EDW.
        //
        // Other changes:
        // Exterior Doors count moves from EF.XDOR to EDW.XDR.
        // Double Exterior Doors count moves from EF.DXD to EDW.DXD.
        // 8'-high Ext. Double Doors count moves from EF.XD8 to EDW.XD8.
        // 8'-high Ext. Doors count moves from EF.8X to EDW.8X.
        // Arched Top Ext. Doors comes from EF.ARC to EDW.ARC.
        // Double Arch. Top Ext. Doors comes from EF.DARC to EDW.DARC.
        // SlidingPatioDoor comes from EF.PAT to EDW.PAT.
        // Specialty Windows move to the XVWindows element of the BWI document.
        //
        private static void ConvertExteriorFeatures([NotNull] Document doc)
        {
            // Put the Exterior Features SECTION in edFeatures.
            Element structValue = ConversionXvUtils.GoToStructSOLDEFEN(doc);
            if (structValue == null)
            {
                return;
            }
            Element edFeatures = ConversionXvUtils.GetFirstXpertVarByName(structValue,
                "SECTION");
            while (edFeatures != null)
            {
                if (edFeatures.GetAttributeValue(ConversionXvUtils.ATTR_VALUE) == "EF")
                {
                    break;
                }
                edFeatures = ConversionXvUtils.GetNextXpertVarByName(edFeatures, "SECTION");
            }
            if (edFeatures == null)
            {
                return;
            }
            // Change MA/MA to AFM/AFM
            Element ma = ConversionXvUtils.GetFirstXpertVarByName(edFeatures, "MA");
            // The node keeps its value and only its name changes, so a checked MA answer carries
            // over as AFM.
            if (ma != null)
            {
                ma.SetAttributeValue(ConversionXvUtils.ATTR_NAME, "AFM");
                ConversionXvUtils.AppendIXV_VALUE(doc, "EF", "AFM", "Awnings - Fabric - Motorized");
            }
            // Create the EDW section to be added to StructSOLDEFEN.
            //  - Move tags from section "EF" to section "EDW".
            //  - Handle Specialty Windows   
            structValue = ConversionXvUtils.GoToStructSOLDEFEN(doc);
            if (structValue == null)
            {
                return;
            }
            // EDW is created and appended even when EF holds none of the door tags.
            Element edWindows = ConversionXvUtils.CreateXpertVar(doc, "SECTION", "String", "EDW");
            if (edWindows != null)
            {
                structValue.AppendChild(edWindows);
                string[] extWindowTagNames= 
                {
                    "XDOR", "DXD", "XD8", "8X", "ARC", "DARC", "PAT"
                };
                string[] newExtWindowTagDescs =
                {
                    "Exterior Doors", "Double Exterior Doors", "8' High Exterior Double Doors",
                    "8' High Exterior Doors", "Arched Top Exterior Doors", "Double Arched Top Ext. Doors",
                    "Sliding Patio Door"
                };
                // The door tags move before the window handling below, so EF still holds the
                // window tags when HandleSpecialtyWindows reads them.
                MoveXpertVarsToNewParent(doc, ref edFeatures, ref edWindows, "EDW", 
                    extWindowTagNames, newExtWindowTagDescs);
                string[] windowTagNames = { "STM", "BAY", "SPC", "ACC", "SKY", "STG", "TRN" };
                HandleSpecialtyWindows(doc, ref edFeatures, windowTagNames);
                // At this point, do a final remove of any checked nodes remaining in EF
                RemoveXpertVars(ref edFeatures, windowTagNames);
            }
        }

        private static void UpdateEditedSections([NotNull] Document doc, [NotNull] string section)
        {
            Element structValue = ConversionXvUtils.GoToStructSOLDEFEN(doc);
            if (structValue == null)
            {
                return;
            }

            Element editSections = ConversionXvUtils.GetFirstXpertVarByName(structValue, "EDITED_SECTIONS");
            if (editSections == null)
            {
                return;
            }
            // Get EDITED_SECTIONS value.
            string editedSections = editSections.GetAttributeValue(ConversionXvUtils.ATTR_VALUE);
            // Sections are appended only to a list that already has entries. An empty or missing
            // EDITED_SECTIONS stays as it is.
            if (!string.IsNullOrEmpty(editedSections))
            {
                // If the arg 'section' is there so nothing to do.
                if (!Array.Exists(editedSections.Split(','), s => s.Trim() == section))
                {
                    // For example, "EF" plus the section EDW becomes "EF, EDW", using a comma and
                    // a space as the separator.
                    editedSections = editedSections + ", " + section;
                    // Set the new EDITED_SECTIONS value.
                    editSections.SetAttributeValue(ConversionXvUtils.ATTR_VALUE, editedSections);
                }
            }
        }

        //
        // Move the miscellaneous, lighting and stair tags of section IF to sections AF, LT
        // and STR.
        //
        private static void ConvertInteriorFeatures([NotNull] Document doc)
        {
            // Put the SECTION "IF" in ifFeatures.
            Element structValue = ConversionXvUtils.GoToStructSOLDEFEN(doc);
            if (structValue != null)
            {
                structValue = ConversionXvUtils.GetFirstXpertVarByName(structValue,
                    "SECTION");
                while (structValue != null)
                {
                    if (structValue.GetAttributeValue(ConversionXvUtils.ATTR_VALUE) == "IF")
                    {
                        break;
                    }
                    structValue = ConversionXvUtils.GetNextXpertVarByName(structValue, "SECTION");
                }
            }
            if (structValue == null)
            {
                return;
            }
            // IF and AF must both exist. If either is missing, LT and STR are not created and
            // nothing moves.
            Element ifFeatures = structValue;
            // Put the SECTION with name AF in addFeatures.
            structValue = ConversionXvUtils.GoToStructSOLDEFEN(doc);
            if (structValue != null)
            {
                structValue = ConversionXvUtils.GetFirstXpertVarByName(structValue, "SECTION");
                while (structValue != null)
                {
                    if (structValue.GetAttributeValue(ConversionXvUtils.ATTR_VALUE) == "AF")
                    {
                        break;
                    }
                    structValue = ConversionXvUtils.GetNextXpertVarByName(structValue, "SECTION");
                }
            }
            if (structValue == null)
            {
                return;
            }
            Element addFeatures = structValue;

            // Create the LT and STR sections to be added to StructSOLDEFEN.
            //  - Move some tags to new section "Lighting tags" parented by StructSOLDEFEN.
            //  - Move some tags to new section "Stair/Lift tags" parented by StructSOLDEFEN.
            //  - Move tags from section IF to new sections LT and STR.
            structValue = ConversionXvUtils.GoToStructSOLDEFEN(doc);
            if (structValue == null)
            {
                return;
            }
            // STR is created here, and ConvertAdditionalFeatures later looks it up to receive DW,
            // RE and SI, so this conversion must run first.
            Element lightFeature = ConversionXvUtils.CreateXpertVar(doc, "SECTION", "String", "LT");
            if (lightFeature != null)
            {
                structValue.AppendChild(lightFeature);
            }
            // STR
            Element stairFeature = ConversionXvUtils.CreateXpertVar(doc, "SECTION", "String", "STR");
            if (stairFeature != null)
            {
                structValue.AppendChild(stairFeature);
            }
            string[] miscTagNames = { "SPK", "WB", "LTUB", "MD", "WS" };
            string[] miscTagDescs =
            {
                "Built-in Speaker Sys. (no. speakers)", "Wet Bar", "Laundry Tub",
                "Motorized Drapes (number of sets)", "Window Seat"
            };
            // The miscellaneous IF tags move into the existing AF section, not a new one.
            MoveXpertVarsToNewParent(doc, ref ifFeatures, ref addFeatures, "AF", 
                miscTagNames, miscTagDescs);
            string[] lightTagNames = { "CHN", "CHNC", "CHNCC", "CF", "CWI", "CN", "CR", "TL", "RCL" };
            string[] lightTagDescs =
            {
                "Chandelier", "Ornate Chandelier", "Chandelier with Real Crystal", "Ceiling Fan",
                "Chandelier - Wrought Iron", "Chandelier - Natural Antler",
                "Chandelier - Reproduction Antler", "Track Lighting (number of spotlights)",
                "Recessed Light"
            };
            MoveXpertVarsToNewParent(doc, ref ifFeatures, ref lightFeature, "LT", 
                lightTagNames, lightTagDescs);
            string[] stairTagNames = { "OS", "OSC", "FP", "SS" };
            string[] stairTagDescs =
            {
                "Staircase - Ornate", "Staircase - Ornate Curved", "Fireman's Pole",
                "Spiral Slide - Floor to Floor"
            };
            MoveXpertVarsToNewParent(doc, ref ifFeatures, ref stairFeature, "STR", 
                stairTagNames, stairTagDescs);
        }

        //
        // The Additional Features section "AF" has new tags.
        //
        private static void ConvertAdditionalFeatures([NotNull] Document doc, [NotNull] ProjectDoc xvDoc)
        {
            Element structValue = ConversionXvUtils.GoToStructSOLDEFEN(doc);
            if (structValue != null)
            {
                structValue = ConversionXvUtils.GetFirstXpertVarByName(structValue, "SECTION");
                while (structValue != null)
                {
                    if (structValue.GetAttributeValue(ConversionXvUtils.ATTR_VALUE) == "AF")
                    {
                        break;
                    }
                    structValue = ConversionXvUtils.GetNextXpertVarByName(structValue, "SECTION");
                }
            }
            if (structValue != null)
            {
                Element addFeatures = structValue;
                // Put the SECTION with name STR in stairFeature, where necessary.
                structValue = ConversionXvUtils.GoToStructSOLDEFEN(doc);
                if (structValue != null)
                {
                    structValue = ConversionXvUtils.GetFirstXpertVarByName(structValue, "SECTION");
                    while (structValue != null)
                    {
                        if (structValue.GetAttributeValue(ConversionXvUtils.ATTR_VALUE) == "STR")
                        {
                            break;
                        }
                        structValue = ConversionXvUtils.GetNextXpertVarByName(structValue, "SECTION");
                    }
                }
                // stairFeature may be null here when no STR section exists. In that case the stair
                // tags stay in AF and only the pool tags move.
                Element stairFeature = structValue;
                // Create the POL section to be added to StructSOLDEFEN.
                // Put some tags in sections STR and POL.
                structValue = ConversionXvUtils.GoToStructSOLDEFEN(doc);
                if (structValue != null)
                {
                    // Create the POL re-parenting section.
                    Element polFeature = ConversionXvUtils.CreateXpertVar(doc, "SECTION", "String", "POL");
                    if (polFeature != null)
                    {
                        structValue.AppendChild(polFeature);
                    }
                    if (stairFeature != null)
                    {
                        // Move "Dumbwaiter", "Residential Elevator" and
                        // "Stair Inclinator" to parent section "STR" at tags
                        // DW, RE and SI, respectively.
                        string[] stairTagNames = { "DW", "RE", "SI" };
                        string[] stairTagDescs =
                        {
                            "Dumbwaiter", "Residential Elevator", "Stair Inclinator"
                        };
                        MoveXpertVarsToNewParent(doc, ref addFeatures, ref stairFeature, "STR", 
                            stairTagNames, stairTagDescs);
                    }
                    // Move "SPA", "HT", "IP" and "SA" to new parent "POL" making the same
                    // iterated tag.
                    string[] poolTagNames = { "SPA", "HT", "IP", "SA" };
                    string[] poolTagDescs =
                    {
                        "Spa/Hot tub (port. above ground)", "Spa/Hot tub (in ground unit)",
                        "Swimming Pool (sq. ft. of pool)", "Sauna"
                    };
                    MoveXpertVarsToNewParent(doc, ref addFeatures, ref polFeature, "POL", 
                        poolTagNames, poolTagDescs);
                    // If any sport court tags are checked, create an iterated 'Sport Courts'
                    // room holding them.
                    string SportCourtsStr = GetSportsCourtTags(addFeatures);
                    if (!string.IsNullOrEmpty(SportCourtsStr))
                    {
                        Element bwiElement = doc.HeadElement;
                        // The room is added only when the head element is XACTDOC and has a group
                        // child.
                        if (string.Equals(bwiElement.Name, "XACTDOC"))
                        {
                            Element bwiXMLTagGroup = bwiElement.GetFirstChildByTag(
                                ConversionXvUtils.TAG_GROUP);
                            if (bwiXMLTagGroup != null)
                            {
                                Element newElement = CreateSportsCourt(doc,
                                    xvDoc, SportCourtsStr);
                                if (newElement != null)
                                {
                                    bwiXMLTagGroup.AppendChild(newElement);
                                }
                            }
                        }
                    }
                }
            }
        }

        //
        // The Interior Wall finish has been changed from ExpertVars in V25/V26.n to new
        // iterated fields, as of V26.1/V27.
        // FAB becomes CWPR and OPN becomes NONE at SECTION IWF.
        //
        private static void ConvertInteriorWallFinish([NotNull] Document doc)
        {
            Element structValue = ConversionXvUtils.GoToStructSOLDEFEN(doc);
            if (structValue != null)
            {
                structValue = ConversionXvUtils.GetFirstXpertVarByName(structValue, "SECTION");
                while (structValue != null)
                {
                    if (structValue.GetAttributeValue(ConversionXvUtils.ATTR_VALUE) == "IWF")
                    {
                        break;
                    }
                    structValue = ConversionXvUtils.GetNextXpertVarByName(structValue, "SECTION");
                }
            }
            if (structValue == null)
            {
                return;
            }

            // These names are matched only within the IWF section. CWPR here is the new wall tag,
            // separate from the CF tag of the same name that is converted below.
            ConvertXpertVar(doc, structValue, "IWF", "FAB", "CWPR", "Custom Wallpaper");
            ConvertXpertVar(doc, structValue, "IWF", "OPN", "NONE", "None - No wall finish");
        }

        //
        // The Ceiling Finish has been changed from ExpertVars to new
        // iterated fields, as of V26.1/V27.
        // WPR and CWPR become FPNT at SECTION CF.
        //
        private static void ConvertCeilingFinish([NotNull] Document doc)
        {
            Element structValue = ConversionXvUtils.GoToStructSOLDEFEN(doc);
            if (structValue != null)
            {
                structValue = ConversionXvUtils.GetFirstXpertVarByName(structValue, "SECTION");
                while (structValue != null)
                {
                    if (structValue.GetAttributeValue(ConversionXvUtils.ATTR_VALUE) == "CF")
                    {
                        break;
                    }
                    structValue = ConversionXvUtils.GetNextXpertVarByName(structValue, "SECTION");
                }
            }
            if (structValue == null)
            {
                return;
            }
            // Both ceiling tags collapse into FPNT, so their counts add together through
            // ConvertXpertVar.
            ConvertXpertVar(doc, structValue, "CF", "WPR", "FPNT", "Faux Finish (Rag, Sponge, etc.)");
            ConvertXpertVar(doc, structValue, "CF", "CWPR", "FPNT", "Faux Finish (Rag, Sponge, etc.)");

        }

        //
        // Convert ExpertVar to iterated XpertVar
        //
        private static void ConvertXpertVar([NotNull] Document doc, [NotNull] Element parent,
            [NotNull] string parentDesc, [NotNull] string oldTag, [NotNull] string newTag,
            [NotNull] string newTagDesc)
        {
            // Bring in the old tag
            Element expertVar = ConversionXvUtils.GetFirstXpertVarByName(parent, oldTag);
            if (expertVar != null)
            {
                bool expertVarIsChecked = false;
                string expertVarValue = expertVar.GetAttributeValue(ConversionXvUtils.ATTR_VALUE);
                if (!string.IsNullOrEmpty(expertVarValue))
                {
                    int expertVarI;
                    if (SysConvert.StringToInt(expertVarValue, out expertVarI) && expertVarI > 0)
                    {
                        expertVarIsChecked = true;
                    }
                    if (expertVarIsChecked)
                    {
                        Element newExpertVar = ConversionXvUtils.GetFirstXpertVarByName(
                            parent, newTag);
                        if (newExpertVar == null)
                        {
                            // Add the new IXV
                            newExpertVar = ConversionXvUtils.CreateXpertVar(doc, newTag,
                                "Integer", "");
                            if (newExpertVar != null)
                            {
                                parent.AppendChild(newExpertVar);
                            }
                        }
                        if (newExpertVar != null)
                        {
                            string newExpertVarValue = newExpertVar.GetAttributeValue(
                                ConversionXvUtils.ATTR_VALUE);
                            if (newExpertVarValue != null)
                            {
                                int newExpertVarI;
                                if (SysConvert.StringToInt(newExpertVarValue,
                                    out newExpertVarI))
                                {
                                    // The old value is added to any value the new tag already
                                    // holds. For example, FPNT 2 plus WPR 1 gives 3, and then CWPR
                                    // 2 gives 5. This lets two old tags merge into one.
                                    newExpertVarI += expertVarI;
                                    newExpertVar.SetAttributeValue(
                                        ConversionXvUtils.ATTR_VALUE,
                                        newExpertVarI.ToString());
                                }
                                else
                                {
                                    // Set to expertVarI
                                    newExpertVar.SetAttributeValue(
                                        ConversionXvUtils.ATTR_VALUE,
                                        expertVarI.ToString());
                                }
                            }
                            // Add the new tag as an iterated tag of section parentDesc.
                            MoveIteratedXpertVarToNewParent(doc, parentDesc,
                                newTag, newTagDesc);
                        }
                    }
                    // The old tag is removed whenever it held any value, even a zero or a
                    // non-numeric one. A tag with an empty value is left in place.
                    string[] oldTagNames = { oldTag };
                    RemoveXpertVars(ref parent, oldTagNames);
                }
            }
        }

        //
        // Move ExpertVars from sourceParent (XM_XVStringEF.xml) to destParent (XM_XVStringEDW.xml).
        //  Sections are identified by the section/parent value field ("ATTR_VALUE").
        //  The arg 'destParentTag' is the tag of a section (aka XpertVar under
        //  StructSOLDEFEN), e.g., "EDW".
        //
        private static void MoveXpertVarsToNewParent([NotNull] Document doc,
            [NotNull] ref Element sourceParent,
            [NotNull] ref Element destParent, [NotNull] string destParentTag,
            [NotNull] string[] tagNames, [NotNull] string[] tagDescs)
        {
            int tagNamesSize = tagNames.Length;
            int tagDescsSize = tagDescs.Length;
            // tagNames and tagDescs are parallel arrays. If their lengths differ, nothing moves
            // and EDITED_SECTIONS is not touched.
            if (tagNamesSize != tagDescsSize)
            {
                return;
            }
            for (int i = 0; i < tagNamesSize; ++i)
            {
                string tagName = tagNames[i];
                string tagDesc = tagDescs[i];
                if (!string.IsNullOrEmpty(tagName) && !string.IsNullOrEmpty(tagDesc))
                {
                    Element expertVar = ConversionXvUtils.GetFirstXpertVarByName(sourceParent,
                        tagName);
                    if (expertVar != null)
                    {
                        string expertVarValue = expertVar.GetAttributeValue(
                            ConversionXvUtils.ATTR_VALUE);
                        if (!string.IsNullOrEmpty(expertVarValue))
                        {
                            // Move 'expertVar' to parent.
                            int expertVarI;
                            // Only positive integer values are carried over. The original value
                            // string is copied, so "3" stays "3".
                            if (SysConvert.StringToInt(expertVarValue, out expertVarI) && expertVarI > 0)
                            {
                                // Create the new IXV
                                Element newExpertVar = ConversionXvUtils.CreateXpertVar(doc, tagName,
                                    "Integer", expertVarValue);
                                if (newExpertVar != null)
                                {
                                    destParent.AppendChild(newExpertVar);
                                    // Add the new iterated tag to the section.
                                    MoveIteratedXpertVarToNewParent(doc, destParentTag, tagName, tagDesc);
                                }
                            }
                        }
                        // Remove from parent.
                        sourceParent.RemoveChild(expertVar);
                    }
                }
            }
            // Update EDITED_SECTIONS.
            string parentName = destParent.GetAttributeValue(ConversionXvUtils.ATTR_VALUE);
            if (!string.IsNullOrEmpty(parentName))
            {
                // If the arg'section' is not there then add it.
                UpdateEditedSections(doc, parentName);
            }
        }

        //
        // Collect the checked sport court tags IBC, IRC, BA and SR as a comma separated list.
        //
        private static string GetSportsCourtTags([NotNull] Element addFeatures)
        {
            // Tags
            string[] sportCourtsTagNames = { "IBC", "IRC", "BA", "SR" };
            int sportCourtsSize = sportCourtsTagNames.Length;
            // For example, IBC=1, IRC=0, BA=2 and SR empty gives "IBC,BA". The order always
            // follows the tag list, not the document.
            string SportCourtsStr = "";
            for (int i = 0; i < sportCourtsSize; ++i)
            {
                string tagName = sportCourtsTagNames[i];
                if (!string.IsNullOrEmpty(tagName))
                {
                    Element sportCourts = ConversionXvUtils.GetFirstXpertVarByName(addFeatures, tagName);
                    if (sportCourts != null)
                    {
                        string sportCourtsVal = sportCourts.GetAttributeValue(
                            ConversionXvUtils.ATTR_VALUE);
                        if (!string.IsNullOrEmpty(sportCourtsVal))
                        {
                            int sportCourtsI;
                            if (SysConvert.StringToInt(sportCourtsVal, out sportCourtsI) &&
                                sportCourtsI > 0)
                            {
                                // This sports court, e.g. IBC, has been edited.
                                if (!string.IsNullOrEmpty(SportCourtsStr))
                                {
                                    // The comma goes only between entries, so there is no leading
                                    // or trailing separator.
                                    SportCourtsStr += ",";
                                }
                                SportCourtsStr += tagName;
                            }
                        }
                    }
                }
            }
            // An empty result means no court is checked, and the caller then creates no room.
            return SportCourtsStr;
        }

        private static string GetQuality([NotNull] Document doc,
            [NotNull] string[] qualityTags)
        {
            // The first quality tag with a positive value wins, in list order. For example, with
            // A=0 and H=1, the result is "H".
            string quality = "";
            int qualityTagsSize = qualityTags.Length;
            for (int i = 0; i < qualityTagsSize; ++i)
            {
                string tagName = qualityTags[i];
                if (!string.IsNullOrEmpty(tagName))
                {
                    string valueStr = ConversionXvUtils.GetSectionValue(
                        doc, "Q", tagName);
                    int valueI;
                    if (!string.IsNullOrEmpty(valueStr) &&
                        SysConvert.StringToInt(valueStr, out valueI) && valueI > 0)
                    {
                        quality = tagName;
                        break;
                    }
                }
            }
            // U counts as unknown. When U is the first checked tag, or nothing is checked, the
            // result is ST, so this method never returns null or "".
            if (string.IsNullOrEmpty(quality) ||
                (string.Compare(quality, "U") == 0))
            {
                // If quality is unset or "Unknown", default to Standard quality.
                quality = "ST";
            }
            return quality;
        }

        private static Element CreateSportsCourt([NotNull] Document doc,
            [NotNull] ProjectDoc xvDoc, [NotNull] string sportCourtsStr)
        {
            // Create new room iterated Sports Court
            Element newElement = ConversionXvUtils.CreateRoomGroupElement(doc, xvDoc, "Sport_Court");
            // Add XpertVars to new room in the xml.
            Element newIXVElement = ConversionXvUtils.CreateXpertVarsElement(doc);

            if (newIXVElement != null)
            {
                newElement.AppendChild(newIXVElement);
                // All room values hang under this single SOLDEFEN XpertVar.
                Element sectionXpertVar = doc.CreateElement(ConversionXvUtils.TAG_XPERT_VAR);
                ConversionXvUtils.SetXpertVarAttributes(sectionXpertVar,
                    "SOLDEFEN", "Numeric", "");
                newIXVElement.AppendChild(sectionXpertVar);
                // <IXV name="BELOW_GRADE" type="Integer" value="">
                Element below_grade = doc.CreateElement(ConversionXvUtils.TAG_XPERT_VAR);
                ConversionXvUtils.SetXpertVarAttributes(below_grade,
                    "BELOW_GRADE", "Integer", "");
                sectionXpertVar.AppendChild(below_grade);
                // Set Quality as retrieved, from among the quality selections.
                // <IXV name="ROOM_QUALITY" type="String" value="ST"/>
                string[] qualityTags = { "U", "ST", "A", "H", "C", "P" };
                string quality = GetQuality(doc, qualityTags);
                Element room_quality = doc.CreateElement(ConversionXvUtils.TAG_XPERT_VAR);
                if (quality != null)
                {
                    ConversionXvUtils.SetXpertVarAttributes(room_quality,
                        "ROOM_QUALITY", "String", quality);
                }
                sectionXpertVar.AppendChild(room_quality);
                // Set numeric quality
                // <IXV name="ROOM_QUALITY_POINTS" type="Numeric" value="1"/>
                string qual = ConversionXvUtils.GetXpertVarValue(doc, "QUALITY_POINTS");
                Element room_quality_points = doc.CreateElement(ConversionXvUtils.TAG_XPERT_VAR);
                if (qual != null)
                {
                    ConversionXvUtils.SetXpertVarAttributes(room_quality_points,
                        "ROOM_QUALITY_POINTS", "Numeric", qual);
                }
                sectionXpertVar.AppendChild(room_quality_points);
                // <IXV name="XV_INITIALIZED" type="Integer" value="" />
                string xv_init = ConversionXvUtils.GetXpertVarValue(doc, "XV_INITIALIZED");
                Element xv_initialized = doc.CreateElement(ConversionXvUtils.TAG_XPERT_VAR);
                if (xv_init != null)
                {
                    ConversionXvUtils.SetXpertVarAttributes(xv_initialized,
                        "XV_INITIALIZED", "Integer", xv_init);
                }
                sectionXpertVar.AppendChild(xv_initialized);
                // <IXV name="ROOM_SIZE" type="String" value="L" />
                Element room_size = doc.CreateElement(ConversionXvUtils.TAG_XPERT_VAR);
                // New sport court rooms are always large.
                ConversionXvUtils.SetXpertVarAttributes(room_size,
                    "ROOM_SIZE", "String", "L");
                sectionXpertVar.AppendChild(room_size);
                // Flooring Section
                string[] floorMaterials = { "CPT", "CPTW", "VL", "VLT", "LAM", "HW", "HWE", "PHW",
                    "HWB", "SWP", "CK", "WU", "TIL","TILC", "SCT", "MBL", "MBLC", "TR", "TU",  "CNC", 
                    "CSS", "STN", "SL","BR","TZ" };
                Element scfElement = ConversionXvUtils.CreateRoomSectionXpertVar(doc,
                    "FC", "FC", floorMaterials);
                if (scfElement != null)
                {
                    sectionXpertVar.AppendChild(scfElement);
                }
                // Wall Section
                string[] wallMaterials = { "DRY12", "PLA", "SSBR", "SSTN", "LAM", "LOG", "CMU",
                    "ADO", "GB", "SO", "OPN" };
                Element scwElement = ConversionXvUtils.CreateRoomSectionXpertVar(doc,
                    "WM", "WM", wallMaterials);
                if (scwElement != null)
                {
                    sectionXpertVar.AppendChild(scwElement);
                }
                // Interior wall finish Section
                string[] intWallFinishes = {"PNT","FPNT", "MUR","WPR","CWPR", "GCL", "PNL", "CPNL","TG","JP","WPNL","HLP",
                    "VP","TIL","TILC", "MBL", "MBLC","TR","BR","STN","MIR","C","NONE" };
                Element scwfElement = ConversionXvUtils.CreateRoomSectionXpertVar(doc,
                    "IWF", "IWF", intWallFinishes);
                if (scwfElement != null) {
                    sectionXpertVar.AppendChild(scwfElement);
                }
                // Ceiling finish Section
                string[] cieFinishes = { "PNT", "FPNT", "PT", "GACT", "ACT", "TG", "PNL", "CPNL", "TG", "VP", "CO","TIN","MIR" };
                Element sccfElement = ConversionXvUtils.CreateRoomSectionXpertVar(doc,
                    "CF", "CF", cieFinishes);
                if (sccfElement != null) {
                    sectionXpertVar.AppendChild(sccfElement);
                }
                // <IXV name="SEQUENCE_NUM" type="Integer" value="1" />
                Element seqNum = doc.CreateElement(ConversionXvUtils.TAG_XPERT_VAR);
                ConversionXvUtils.SetXpertVarAttributes(seqNum,
                    "SEQUENCE_NUM", "Integer", "1");
                sectionXpertVar.AppendChild(seqNum);
                // <IXV name="ROOM_SUMMARY_GROUP" type="String" value="Sport Courts" />
                Element summaryGroup = doc.CreateElement(ConversionXvUtils.TAG_XPERT_VAR);
                ConversionXvUtils.SetXpertVarAttributes(summaryGroup,
                    "ROOM_SUMMARY_GROUP", "String", "Sport Courts");
                sectionXpertVar.AppendChild(summaryGroup);
                // <IXV name="SEEN_SECTIONS" type="String" value="RF,SCRF" />
                Element seenSections = doc.CreateElement(ConversionXvUtils.TAG_XPERT_VAR);
                ConversionXvUtils.SetXpertVarAttributes(seenSections,
                    "SEEN_SECTIONS", "String", "RF,SCRF");
                sectionXpertVar.AppendChild(seenSections);
                // <IXV name="SCRF" type="String" value="AF">
                string[] sportCourtsTags = sportCourtsStr.Split(new char[] { ','});
                Element sportCourts = ConversionXvUtils.CreateRoomSectionXpertVar(doc,
                    "SCRF", "AF", sportCourtsTags);
                if (sportCourts != null)
                {
                    sectionXpertVar.AppendChild(sportCourts);
                }
                // <IXV name="EDITED_TAGS_FOR_SECTION_SCRF" type="String" value="IBC,IRC" />
                Element tags = doc.CreateElement(ConversionXvUtils.TAG_XPERT_VAR);
                // The same comma list is stored as the edited tags, for example "IBC,BA".
                ConversionXvUtils.SetXpertVarAttributes(tags,
                    "EDITED_TAGS_FOR_SECTION_SCRF", "String", sportCourtsStr);
                sectionXpertVar.AppendChild(tags);
                // <IXV name="EDITED_SECTIONS" type="String" value="SCRF" />
                Element edited = doc.CreateElement(ConversionXvUtils.TAG_XPERT_VAR);
                ConversionXvUtils.SetXpertVarAttributes(edited,
                    "EDITED_SECTIONS", "String", "SCRF");
                sectionXpertVar.AppendChild(edited);
                // Add Dim node
                //<DIM id="2">0:0:0:0</DIM>
                Element dimElement = ConversionXvUtils.CreateDim(doc);
                // The DIM and ROOMITEMS nodes are children of the room element, not of the
                // XpertVars.
                if (dimElement != null)
                {
                    newElement.AppendChild(dimElement);
                }
                // Add RoomItems node
                //<ROOMITEMS id="3" usageWeight="-1.0" />
                Element roomItemsElement = ConversionXvUtils.CreateRoomItems(doc);
                if (roomItemsElement != null)
                {
                    newElement.AppendChild(roomItemsElement);
                }
            }
            return newElement;
        }

        //
        // No longer have an iterated structure with section=StructSoldefen
        // and name = tagName. Rather, structure requires something like
        // <IXV name="SECTION" type="String" value="FRA">
        //  <IXV name="FRA" type="Integer" value="">
        //      <SOLDEFEN name="FRA" count="1"/>
        //   </IXV>
        //  <IXV name= "ITERATED_TAG" type="String" value="RO">
        //
        private static void MoveIteratedXpertVarToNewParent([NotNull] Document doc,
            [NotNull] string sectionTag, [NotNull] string questionTag,
            [NotNull] string questionDesc)
        {
            Element iQUESTIONS = ConversionXvUtils.GoToQUESTIONS(doc);
            if (iQUESTIONS != null)
            {
                // Find the sectionTag Element (e.g., "FRA"...)
                Element structsection = ConversionXvUtils.GetFirstXpertVarByName(iQUESTIONS, "SECTION");
                while (structsection != null)
                {
                    if (structsection.GetAttributeValue(ConversionXvUtils.ATTR_VALUE) == sectionTag)
                    {
                        break;
                    }
                    structsection = ConversionXvUtils.GetNextXpertVarByName(structsection, "SECTION");
                }
                // If no sectionTag yet create it now.
                if (structsection == null)
                {
                    structsection = ConversionXvUtils.CreateXpertVar(doc, "SECTION", "String", sectionTag);
                    structsection.AppendChild(ConversionXvUtils.CreateIXV(doc));
                    iQUESTIONS.AppendChild(structsection);
                }
                // Now add to structsection the IXV_VALUE Element with QuestionTag
                // e.g. <IXV name="FRA" type="Integer" value="">
                //        <SOLDEFEN name="FRA" count="1"/>
                //      </IXV>
                ConversionXvUtils.AppendIXV_VALUE(doc, sectionTag, questionTag, questionDesc);
            }
        }

        //
        // Remove tagNames (ExpertVars) from 'parent' Element.
        //
        private static void RemoveXpertVars([NotNull]ref Element parent,
            [NotNull] IEnumerable<string> tagNames)
        {
            foreach (string tagName in tagNames)
            {
                if (tagName != null)
                {
                    Element expertVar = ConversionXvUtils.GetFirstXpertVarByName(parent, tagName);
                    if (expertVar != null)
                    {
                        // Remove from parent.
                        parent.RemoveChild(expertVar);
                    }
                }
            }
        }

        //
        // Convert SumItemDocs (window feature info from LordeVex) to XVWindowDocs and
        // create new XVWindows node with new XVWindow nodes and append it to
        // the BWI document.
        //
        private static void ConvertNonSpecialtyWindows([NotNull] Document doc,
            [NotNull] ProjectDoc xvDoc)
        {
            Element bwiWindows = ConversionXvUtils.GoToGroupItemsElement(doc, xvDoc, "WIN");
            if (bwiWindows == null)
            {
                return;
            }
            // Create a new XVWindowsDoc object to contain the converted, non-specialty windows.
            XVWindowsDoc newWindowsDoc = new XVWindowsDoc();
            // Go through all the "WIN" item nodes
            Element item = bwiWindows.GetFirstChildByTag(ConversionXvUtils.TAG_ITEM);
            while (item != null)
            {
                // Get item Sel and Qty from summary XML and the corresponding SumItemDoc.
                SumItemDoc sumItemDoc;
                string qtyStr;
                if (GetSumItemDoc(xvDoc, item, out sumItemDoc, out qtyStr))
                {
                    // Get Cat and Sel from this SumItemDoc.
                    string cat = sumItemDoc.Cat; // "WD"
                    string sel = sumItemDoc.Sel; // "WD<"
                    string catSel = cat + sel;   // "WDWD<"
                    // Is it a valid window?
                    int newQty;
                    // Zero, negative or non-numeric quantities skip the item. Selections with no
                    // mapping are skipped inside GetNonSpecialtyWindow.
                    if ((!string.IsNullOrEmpty(qtyStr)) &&
                        SysConvert.StringToInt(qtyStr, out newQty) && (newQty > 0) &&
                        (!string.IsNullOrEmpty(catSel)))
                    {
                        XVWindowDoc newWindow;
                        if (GetNonSpecialtyWindow(catSel, newQty, out newWindow))
                        {
                            newWindowsDoc.Add(newWindow);
                        }
                    }
                }
                item = item.GetNextSibByTag(ConversionXvUtils.TAG_ITEM);
            }
            // Create a new XVWindows element, convert the newWindowsDoc elements to XML, and
            // add them to the XVWindows element.
            Element bwiDocument = doc.HeadElement;
            if (string.Compare(bwiDocument.Name, "XACTDOC") != 0)
            {
                return;
            }
            Element newWindows = doc.CreateElement(newWindowsDoc.DocTag);
            XVWindowDoc window;
            // XVWindows is appended only when at least one window was converted.
            if (newWindowsDoc.GetFirst(out window))
            {
                do
                {
                    if (window != null)
                    {
                        Element windowElement = CreateWindowElement(doc, window);
                        if (windowElement != null)
                        {
                            newWindows.AppendChild(windowElement);
                        }
                    }
                } while (newWindowsDoc.GetNext(ref window));
                bwiDocument.AppendChild(newWindows);
            }
            // EDITED_SECTIONS gets the four window sections only when windows were produced.
            if (newWindowsDoc.Count > 0)
            {
                // Update EDITED_SECTIONS.
                UpdateEditedSections(doc, "WNM");
                UpdateEditedSections(doc, "WT");
                UpdateEditedSections(doc, "WS");
                UpdateEditedSections(doc, "WF");
            }
        }

        //
        // Create an xml window element (XVWindow) from an XVWindowDoc.
        //
        private static Element CreateWindowElement([NotNull] Document doc,
            [NotNull] XVWindowDoc newWindow)
        {
            Element windowElement = doc.CreateElement(newWindow.DocTag);
            XMLTag tag = XMLTagStrings.GetTag("material");
            string tagValue = newWindow.Material;
            if (tagValue != null)
            {
                windowElement.SetAttributeValue(tag, tagValue);
            }
            tag = XMLTagStrings.GetTag("materialDesc");
            tagValue = newWindow.MaterialDesc;
            if (tagValue != null)
            {
                windowElement.SetAttributeValue(tag, tagValue);
            }
            tag = XMLTagStrings.GetTag("type");
            tagValue = newWindow.Type;
            if (tagValue != null)
            {
                windowElement.SetAttributeValue(tag, tagValue);
            }
            tag = XMLTagStrings.GetTag("typeDesc");
            tagValue = newWindow.TypeDesc;
            if (tagValue != null)
            {
                windowElement.SetAttributeValue(tag, tagValue);
            }
            tag = XMLTagStrings.GetTag("size");
            tagValue = newWindow.Size;
            if (tagValue != null)
            {
                windowElement.SetAttributeValue(tag, tagValue);
            }
            tag = XMLTagStrings.GetTag("sizeDesc");
            tagValue = newWindow.SizeDesc;
            if (tagValue != null)
            {
                windowElement.SetAttributeValue(tag, tagValue);
            }
            tag = XMLTagStrings.GetTag("count");
            // Count is always written, unlike the text attributes, which are skipped when null.
            tagValue = newWindow.Count.ToString();
            windowElement.SetAttributeValue(tag, tagValue);
            return windowElement;
        }

        //
        // Create an XVWindowDoc from catSel (Cat+Sel) and qty of element from BWI WIN group in BWI
        // XML document.
        //
        private static bool GetNonSpecialtyWindow([NotNull] string catSel, int qty,
            out XVWindowDoc windowDoc)
        {
            bool valid = false;
            // windowDoc is always created, even for an unknown catSel. The return value, not null,
            // tells the caller whether to use it.
            windowDoc = new XVWindowDoc();
            //  According to catSel set material, materialDesc, type, typeDesc, sizeDesc and
            //  count fields in windowDoc.
            switch (catSel)
            {
                case "WDWD<":
                    valid = true;
                    windowDoc.Material = "WD";
                    windowDoc.MaterialDesc = "Wood";
                    windowDoc.Type = "DS";
                    windowDoc.TypeDesc = "Single / Double Hung";
                    windowDoc.Size = "DSS";
                    windowDoc.SizeDesc = "Small (4 - 9 SF)";
                    windowDoc.Count = qty;
                    break;
                // All three wood selections without "<" map to the same medium double-hung size.
                case "WDWD":
                case "WDWD+":
                case "WDWD++":
                    valid = true;
                    windowDoc.Material = "WD";
                    windowDoc.MaterialDesc = "Wood";
                    windowDoc.Type = "DS";
                    windowDoc.TypeDesc = "Single / Double Hung";
                    windowDoc.Size = "DSM";
                    windowDoc.SizeDesc = "Medium (10 - 15 SF)";
                    windowDoc.Count = qty;
                    break;
                case "WDAAV":
                case "WDAAV+":
                    valid = true;
                    windowDoc.Material = "AL";
                    windowDoc.MaterialDesc = "Aluminum";
                    windowDoc.Type = "HS";
                    windowDoc.TypeDesc = "Horizontal Sliding";
                    windowDoc.Size = "HSM";
                    windowDoc.SizeDesc = "Medium (12 - 23 SF)";
                    windowDoc.Count = qty;
                    break;
                case "WDVHS+":
                    valid = true;
                    windowDoc.Material = "V";
                    windowDoc.MaterialDesc = "Vinyl";
                    windowDoc.Type = "HS";
                    windowDoc.TypeDesc = "Horizontal Sliding";
                    windowDoc.Size = "HSM";
                    windowDoc.SizeDesc = "Medium (12 - 23 SF)";
                    windowDoc.Count = qty;
                    break;
                case "WDWHS+":
                    valid = true;
                    windowDoc.Material = "WD";
                    windowDoc.MaterialDesc = "Wood";
                    windowDoc.Type = "HS";
                    windowDoc.TypeDesc = "Horizontal Sliding";
                    windowDoc.Size = "HSM";
                    windowDoc.SizeDesc = "Medium (12 - 23 SF)";
                    windowDoc.Count = qty;
                    break;
            }
            return valid;
        }

        //
        // Get Specialty Window features from EF and move to new Windows element in BWI document.
        // Handle Impact Resistant Glazing for Specialty Windows, as well.
        //
        private static void HandleSpecialtyWindows([NotNull] Document doc,
            [NotNull] ref Element extFeatures, [NotNull] IEnumerable<string> windowTagNames)
        {
            // Create a new XVWindowsDoc object to contain the converted, specialty windows.
            XVWindowsDoc specialtyWindowsDoc = new XVWindowsDoc();
            foreach (string windowTagName in windowTagNames)
            {
                if (!string.IsNullOrEmpty(windowTagName))
                {
                    Element iXV = ConversionXvUtils.GetFirstXpertVarByName(extFeatures,
                        windowTagName);
                    if (iXV != null)
                    {
                        string iXVvalueStr = iXV.GetAttributeValue(ConversionXvUtils.ATTR_VALUE);
                        if (!string.IsNullOrEmpty(iXVvalueStr))
                        {
                            int qty;
                            if (SysConvert.StringToInt(iXVvalueStr, out qty) && qty > 0)
                            {
                                // Each old EF tag maps to a type, and the type maps to a medium
                                // size. STM becomes ST, and ST becomes STM. An unmapped tag gives
                                // "", and the window is skipped.
                                string tagName =
                                    ConvertWindowTagName(windowTagName);
                                string sizeTagName = GetSpecialtyWindowSize(tagName);
                                if ((!string.IsNullOrEmpty(tagName)) &&
                                    (!string.IsNullOrEmpty(sizeTagName)))
                                {
                                    // Every specialty window converted here is recorded as vinyl,
                                    // and its quantity is the old EF value.
                                    XVWindowDoc newWindow = new XVWindowDoc
                                    {
                                        Material = "V",
                                        MaterialDesc = "Vinyl",
                                        Type = tagName,
                                        TypeDesc = GetSpecialtyWindowTypeDesc(tagName),
                                        Size = sizeTagName,
                                        SizeDesc = GetSpecialtyWindowSizeDesc(
                                            sizeTagName),
                                        Count = qty
                                    };
                                    specialtyWindowsDoc.Add(newWindow);
                                }
                            }
                        }
                    }
                }
            }
            Element bwiDocument = doc.HeadElement;
            if (string.Compare(bwiDocument.Name, "XACTDOC") != 0)
            {
                return;
            }
            // ConvertNonSpecialtyWindows runs first and appends XVWindows only when it converted a
            // window, so the element is created here when it is still missing.
            Element xvWindows = bwiDocument.GetFirstChildByTag(ConversionXvUtils.TAG_XV_WINDOWS);
            if (xvWindows == null)
            {
                xvWindows = doc.CreateElement(ConversionXvUtils.TAG_XV_WINDOWS);
                bwiDocument.AppendChild(xvWindows);
            }
            bwiDocument = xvWindows;
            // Convert specialty window elements and append to bwiDocument
            XVWindowDoc window;
            if (specialtyWindowsDoc.GetFirst(out window))
            {
                do
                {
                    if (window != null)
                    {
                        Element windowElement = CreateWindowElement(doc, window);
                        if (windowElement != null)
                        {
                            bwiDocument.AppendChild(windowElement);
                        }
                    }
                } while (specialtyWindowsDoc.GetNext(ref window));
            }
            // EDITED_SECTIONS gets the four window sections only when at least one specialty
            // window was produced.
            if (specialtyWindowsDoc.Count > 0)
            {
                // Update EDITED_SECTIONS.
                UpdateEditedSections(doc, "WNM");
                UpdateEditedSections(doc, "WT");
                UpdateEditedSections(doc, "WS");
                UpdateEditedSections(doc, "WF");
            }
            // Impact Resistant Glazing for specialty windows: IRG to IRG.
            Element irgElement = ConversionXvUtils.GetFirstXpertVarByName(extFeatures,
                "IRG");
            if (irgElement != null)
            {
                string irgValueStr = irgElement.GetAttributeValue(ConversionXvUtils.ATTR_VALUE);
                if (!string.IsNullOrEmpty(irgValueStr))
                {
                    int irgCount;
                    if (SysConvert.StringToInt(irgValueStr, out irgCount) && irgCount > 0)
                    {
                        AppendImpactResistantGlazing(doc, irgCount, bwiDocument);
                    }
                }
            }
        }

        //
        // Spread irgCount Impact Resistant Glazing features over the XVWindow nodes, adding
        // new XVWindow nodes for the remaining windows.
        //
        private static void AppendImpactResistantGlazing([NotNull] Document doc, int irgCount,
            [NotNull] Element windowsElement)
        {
            // Impact Resistant Glazing is handed out to XVWindow elements in document order until
            // irgCount is used up. Windows converted earlier sit ahead of the specialty windows
            // appended later, so they are glazed first.
            Element xvWindow = windowsElement.GetFirstChildByTag(ConversionXvUtils.TAG_XV_WINDOW);
            if (xvWindow != null)
            {
                string windowType = xvWindow.GetAttributeValue(ConversionXvUtils.ATTR_TYPE);
                string windowCount = xvWindow.GetAttributeValue(ConversionXvUtils.ATTR_COUNT);
                int count;
                if (!string.IsNullOrEmpty(windowCount) && SysConvert.StringToInt(windowCount, out count) &&
                    !string.IsNullOrEmpty(windowType) && (!IsNoFeatureWindowType(windowType)))
                {
                    // Add count to xvWindow element, insert new XVWindow element for irgCount -
                    // count, if any left over.
                    Element extraWindows;
                    // Extra elements are appended at the end of windowsElement. The walk may reach
                    // them later, but they carry no IR, so the remaining count can still go to
                    // them.
                    AddImpactResistantGlazingToWindow(doc, count, ref irgCount, xvWindow,
                        out extraWindows);
                    if (extraWindows != null)
                    {
                        windowsElement.AppendChild(extraWindows);
                    }
                    xvWindow = xvWindow.GetNextSibByTag(ConversionXvUtils.TAG_XV_WINDOW);
                    // The walk stops as soon as irgCount reaches zero, so later windows keep no
                    // features attribute.
                    while ((irgCount > 0) && (xvWindow != null))
                    {
                        windowType = xvWindow.GetAttributeValue(ConversionXvUtils.ATTR_TYPE);
                        windowCount = xvWindow.GetAttributeValue(ConversionXvUtils.ATTR_COUNT);
                        if (!string.IsNullOrEmpty(windowCount) &&
                            SysConvert.StringToInt(windowCount, out count) &&
                            !string.IsNullOrEmpty(windowType) && (!IsNoFeatureWindowType(windowType)))
                        {
                            Element moreExtraWindows;
                            AddImpactResistantGlazingToWindow(doc, count, ref irgCount,
                                xvWindow, out moreExtraWindows);
                            if (moreExtraWindows != null)
                            {
                                windowsElement.AppendChild(moreExtraWindows);
                            }
                        }
                        xvWindow = xvWindow.GetNextSibByTag(ConversionXvUtils.TAG_XV_WINDOW);
                    }
                }
            }
        }

        //
        // Set the Impact Resistant Glazing feature on windowElement for up to irgCount windows;
        // the remaining windows go to a new extra window element.
        //
        private static void AddImpactResistantGlazingToWindow([NotNull] Document doc,
            int count, ref int irgCount, [NotNull] Element windowElement,
            out Element extraWindowElement)
        {
            // The glazed share is capped by both counts. With count 5 and irgCount 3, irgItems is
            // 3, this element keeps count 3 with IR, a new element takes the other 2, and irgCount
            // drops to 0. With count 2 and irgCount 3, the whole element gets IR, no extra element
            // is made, and 1 is left over for the next window.
            int irgItems = Math.Min(count, irgCount);
            extraWindowElement = null;
            XMLTag tag;
            // A split is needed only when some windows in this element stay unglazed. When
            // irgItems equals count, the element keeps its count and extraWindowElement stays
            // null.
            if (irgItems < count)
            {
                // Add an XVWindow element with count-irgItems and copy the other members.
                XVWindowDoc newWindow = new XVWindowDoc();
                tag = XMLTagStrings.GetTag("material");
                string matAttr = windowElement.GetAttributeValue(tag);
                newWindow.Material = matAttr;
                tag = XMLTagStrings.GetTag("materialDesc");
                string matDescAttr = windowElement.GetAttributeValue(tag);
                newWindow.MaterialDesc = matDescAttr;
                tag = XMLTagStrings.GetTag("type");
                string typeAttr = windowElement.GetAttributeValue(tag);
                newWindow.Type = typeAttr;
                tag = XMLTagStrings.GetTag("typeDesc");
                string typeDescAttr = windowElement.GetAttributeValue(tag);
                newWindow.TypeDesc = typeDescAttr;
                tag = XMLTagStrings.GetTag("size");
                string sizeAttr = windowElement.GetAttributeValue(tag);
                newWindow.Size = sizeAttr;
                tag = XMLTagStrings.GetTag("sizeDesc");
                string sizeDescAttr = windowElement.GetAttributeValue(tag);
                newWindow.SizeDesc = sizeDescAttr;
                // The glazed and unglazed elements always add up to the original count, so no
                // window is gained or lost.
                int newCount = count - irgItems;
                newWindow.Count = newCount;
                extraWindowElement = CreateWindowElement(doc, newWindow);
                // Set count in windowElement to irgItems.
                tag = XMLTagStrings.GetTag("count");
                string irgItemsAttr = irgItems.ToString();
                windowElement.SetAttributeValue(tag, irgItemsAttr);
            }
            // Set features to IR in windowElement element.
            tag = XMLTagStrings.GetTag("features");
            // Features is set even when no split happens, because the whole element is glazed in
            // that case.
            windowElement.SetAttributeValue(tag, "IR");
            // The caller passes irgCount by ref, so the amount left over carries on to the
            // following windows.
            irgCount -= irgItems;
        }

        //
        // Check the value of typeTag XVWindowDoc member Type to see if it's nofeature, SK, SS, or
        // SG.
        //
        private static bool IsNoFeatureWindowType([NotNull] string typeTag)
        {
            // Skylights, SS and stained glass windows never take the IR feature, so their counts
            // are skipped when spreading glazing.
            if ((typeTag == "SK") ||
                (typeTag == "SS") ||
                (typeTag == "SG"))
            {
                return true;
            }
            return false;
        }

        //
        // Convert XM_AttrVertStrings.xml tags to XVWindowDoc type tags STM, BAY, SPC, ACC, SKY,
        // STG and TRN to
        // ST, B, SP, R, SK, SG and T, respectively.
        //
        private static string ConvertWindowTagName([NotNull] string oldTag)
        {
            string newTag = "";
            switch (oldTag)
            {
                case "STM":
                    newTag = "ST";
                    break;
                case "BAY":
                    newTag = "B";
                    break;
                case "SPC":
                    newTag = "SP";
                    break;
                case "ACC":
                    newTag = "R";
                    break;
                case "SKY":
                    newTag = "SK";
                    break;
                case "STG":
                    newTag = "SG";
                    break;
                case "TRN":
                    newTag = "T";
                    break;
            }
            return newTag;
        }

        //
        // Get description from type tag (type attribute of XVWindowDoc).
        //
        private static string GetSpecialtyWindowTypeDesc([NotNull] string typeTag)
        {
            string desc = "";
            switch (typeTag)
            {
                case "ST":
                    desc = "Storm Window";
                    break;
                case "B":
                    desc = "Bay or Bow Window";
                    break;
                case "SP":
                    desc = "Specialty Window";
                    break;
                case "R":
                    desc = "Round or Octagonal Window";
                    break;
                case "SK":
                    desc = "Skylight";
                    break;
                case "SG":
                    desc = "Stained Glass Window";
                    break;
                case "T":
                    desc = "Transom Window";
                    break;
            }
            return desc;
        }

        //
        // Derive size tag (size attribute of windowDoc) from type tag.
        //
        private static string GetSpecialtyWindowSize(string typeTag)
        {
            // An unknown type gives "", and HandleSpecialtyWindows then drops the window.
            string size = "";
            switch (typeTag)
            {
                case "ST":
                    size = "STM";
                    break;
                case "B":
                    size = "BM";
                    break;
                case "SP":
                    size = "SPM";
                    break;
                case "R":
                    size = "RM";
                    break;
                case "SK":
                    size = "SKM";
                    break;
                case "SG":
                    size = "SGM";
                    break;
                case "T":
                    size = "TM";
                    break;
            }
            return size;
        }

        //
        // Get size description from size tag (size attribute of windowDoc).
        //
        private static string GetSpecialtyWindowSizeDesc([NotNull] string sizeTag)
        {
            string desc = "";
            switch (sizeTag)
            {
                case "STM":
                case "SPM":
                case "SGM":
                    desc = "Medium (12 - 23 SF)";
                    break;
                case "RM":
                    desc = "Medium (36\")";
                    break;
                case "SKM":
                    desc = "Medium (6.6 - 9.0 SF)";
                    break;
                case "TM":
                    desc = "Medium (10 - 15 SF)";
                    break;
            }
            return desc;
        }

        //
        // The Electrical Features section has been converted from iterated question tags in EB
        // 36257 to expert vars.
        // Create an ExpertVar "ELF" section under StructSOLDEFEN 2.7 and move the old items in
        // the Electrical section for what is purchased.
        // And the Solar Panel tag, SP, is moved from the HVAC section.
        //
        private static void ConvertElectricalFeatures([NotNull] Document doc,
            [NotNull] ProjectDoc xvDoc)
        {
            // Create an ExpertVar "ELF" section under StructSOLDEFEN 2.7 to hold the element per
            // purchased item.
            Element structValue = ConversionXvUtils.GoToStructSOLDEFEN(doc);
            if (structValue == null)
            {
                return;
            }
            Element elfSection = ConversionXvUtils.CreateXpertVar(doc, "SECTION", "String", "ELF");
            if (elfSection != null)
            {
                // ELF is appended before any items are found, so it exists even when empty.
                structValue.AppendChild(elfSection);
                // Go through all the "ELE" item nodes
                Element bwiElectrical = ConversionXvUtils.GoToGroupItemsElement(doc, xvDoc, "ELE");
                if (bwiElectrical != null)
                {
                    Element item = bwiElectrical.GetFirstChildByTag(ConversionXvUtils.TAG_ITEM);
                    while (item != null)
                    {
                        // Get item Sel and Qty from summary XML and the corresponding
                        // SumItemDoc.
                        SumItemDoc sumItemDoc;
                        string qtyStr;
                        if (GetSumItemDoc(xvDoc, item, out sumItemDoc, out qtyStr))
                        {
                            // Get Cat and Sel from this SumItemDoc.
                            string cat = sumItemDoc.Cat; // "ELE"
                            string sel = sumItemDoc.Sel; // "METR<"
                            string catSel = cat + sel;   // "ELEMETR<"
                            // Is it a valid electrical item?
                            int newQty;
                            if ((!string.IsNullOrEmpty(qtyStr)) &&
                                SysConvert.StringToInt(qtyStr, out newQty) &&
                                (newQty > 0) && (!string.IsNullOrEmpty(catSel)))
                            {
                                // Convert CatSel to iTag.
                                // ELE.ELEMETR< ----   100 (atts ut, sz<, use)
                                // ELE.ELEMETR  ----   200 (atts ut, sz, use)
                                // ELE.ELEMETR>>  ---- 400 (atts ut, sz>>, use)
                                // Create an IXV with this tag and the quantity as value,
                                // and add it to section "ELF" with vtype "Integer".
                                string electricalItemTag =
                                    GetElectricalFeatureItemTag(catSel);
                                if (!string.IsNullOrEmpty(electricalItemTag))
                                {
                                    Element expertVar = ConversionXvUtils.CreateXpertVar(doc,
                                        electricalItemTag, "Integer", qtyStr);
                                    if (expertVar != null)
                                    {
                                        elfSection.AppendChild(expertVar);
                                    }
                                }
                            }
                        }
                        item = item.GetNextSibByTag(ConversionXvUtils.TAG_ITEM);
                    }
                    // Move 'SP' to new parent'ELF'.
                    structValue = ConversionXvUtils.GoToStructSOLDEFEN(doc);
                    if (structValue == null)
                    {
                        return;
                    }
                    structValue = ConversionXvUtils.GetFirstXpertVarByName(structValue, "SECTION");
                    while (structValue != null)
                    {
                        if (structValue.GetAttributeValue(ConversionXvUtils.ATTR_VALUE) == "HS")
                        {
                            break;
                        }
                        structValue = ConversionXvUtils.GetNextXpertVarByName(structValue, "SECTION");
                    }

                    if (structValue == null)
                    {
                        return;
                    }
                    Element hvacFeature = structValue;
                    string[] tagNames = { "SP" };
                    string[] tagDescs = { "Solar Panels - Electric" };
                    MoveXpertVarsToNewParent(doc, ref hvacFeature, ref elfSection,
                        "ELF", tagNames, tagDescs);
                }
            }
        }

        //
        // Convert catSel (Cat + Sel) fo an Electrical Feature item to it's iTag.
        //
        private static string GetElectricalFeatureItemTag([NotNull] string catSel)
        {
            // ELE.ELEMETR< ----   100 (atts ut, sz<, use)
            // ELE.ELEMETR  ----   200 (atts ut, sz, use)
            // ELE.ELEMETR>>  ---- 400 (atts ut, sz>>, use)
            string iTag = "";
            switch (catSel)
            {
                case "ELEMETR<":
                    iTag = "100";
                    break;
                case "ELEMETR":
                    iTag = "200";
                    break;
                case "ELEMETR>>":
                    iTag = "400";
                    break;
            }
            return iTag;
        }

        //
        // Get the qty and item summary description for this item element.
        //
        private static bool GetSumItemDoc([NotNull] ProjectDoc xvDoc, [NotNull] Element item,
            out SumItemDoc sumItemDoc, out string qtyStr)
        {
            sumItemDoc = null;
            qtyStr = null;
            // Get item Sel and Qty from summary XML.
            Element sumRefElement = item.GetFirstChildByTag(ConversionXvUtils.TAG_SUMMARY_REF);
            if (sumRefElement != null)
            {
                string sumRefStr = sumRefElement.GetAttributeValue(ConversionXvUtils.ATTR_SUM_REF);
                if (!string.IsNullOrEmpty(sumRefStr))
                {
                    // sumRef attributes have values like "SUM##"; strip the prefix.
                    if (sumRefStr.Contains("SUM"))
                    {
                        sumRefStr = sumRefStr.Replace("SUM", "");
                    }
                    int sumRef;
                    if (SysConvert.StringToInt(sumRefStr, out sumRef) &&
                        xvDoc.Get(sumRef, ref sumItemDoc))
                    {
                        // Qty is read only after the lookup succeeds, and it may still be null or
                        // empty. Callers check it before use.
                        qtyStr = sumRefElement.GetAttributeValue(ConversionXvUtils.ATTR_QTY);
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
