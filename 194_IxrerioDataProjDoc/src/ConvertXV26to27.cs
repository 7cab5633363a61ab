/*
 * Upgrades an older project XML document in place by renaming, regrouping and adding question tags
 * under the SOLDEFEN structure, and by turning old window and electrical line items into new
 * window elements and feature values. Each public-facing Do method runs a fixed sequence of
 * private static steps against the same document, so later steps depend on sections created by
 * earlier ones; for example, additional features look for the Stairs section that interior
 * features created. Moved questions are also registered under QUESTIONS and in EDITED_SECTIONS.
 * The four entry points differ only in which steps run.
 */
using System;
using System.Collections.Generic;

using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
  // In Jalterel 27 a set of new algorithms was implemented for certain room types,
  // specifically exterior doors, interior features, additional features,
  // electrical features, interior wall finish, and ceiling finish.  This involved
  // introducing new question tags and reorganizing some of the existing question tags.
  // This module contains conversion functions to assist with opening Jalterel 26
  // files in Jalterel 28.
  internal class ConvertXV26to27
  {
    /// <summary>
    /// Document that every conversion step edits in place; nothing is copied, so steps see each
    /// other's changes.
    /// </summary>
    private readonly ScaledXML.Document _doc;
    /// <summary>
    /// Project data used to resolve summary references on line items and to locate group item
    /// elements; only the window, additional-feature and electrical steps read it.
    /// </summary>
    private readonly XVDoc _xvDoc;

    /// <summary>
    /// Stores both references without checking them; each Do method checks for null before running
    /// any step, so a null argument makes that entry point do nothing.
    /// </summary>
    internal ConvertXV26to27(ScaledXML.Document doc, XVDoc xvDoc)
    {
      _doc = doc;
      _xvDoc = xvDoc;
    }

    // -----------------------------------------------------------------------
    // DoXVResConversion()
    // Use this function to perform the conversions for a .XV27 file
    // with a RES style (first character is not 'U').
    // -----------------------------------------------------------------------
    internal void DoXVResConversion()
    {
      // Either reference being null skips the whole sequence, so a partially converted document is
      // never produced from this entry point.
      if (_doc != null && _xvDoc != null)
      {
        // Rewrites the style section before the defaults flag is derived; neither step reads what
        // the other writes, so they only need to run before the feature moves for consistency of
        // the sequence.
        ConvertStyle(_doc);
        AddStyleDefaultsHaveBeenApplied(_doc);
        AddPromptForNewVersionCalculations(_doc);
        // Must run before ConvertExteriorFeatures, because the specialty-window step there appends
        // to the windows element this step may create and applies impact glazing to whatever
        // windows are already in it.
        ConvertNonSpecialtyWindows(_doc, _xvDoc);
        ConvertExteriorFeatures(_doc);
        // Must run before ConvertAdditionalFeatures, which moves items into the Stairs (STR)
        // section that this step creates; if the order were swapped those items would stay in
        // Additional Features.
        ConvertInteriorFeatures(_doc);
        ConvertAdditionalFeatures(_doc, _xvDoc);
        ConvertElectricalFeatures(_doc, _xvDoc);
        ConvertInteriorWallFinish(_doc);
        ConvertCeilingFinish(_doc);
      }
    }

    // -----------------------------------------------------------------------
    // DoXVCondoBWIConversion()
    // Use this function to perform the conversions for a .XV27 file
    // with a CONDO or BWI style (first character is 'U').
    // -----------------------------------------------------------------------
    internal void DoXVCondoBWIConversion()
    {
      // Same sequence as the residential conversion minus the style rewrite and the style-defaults
      // flag, so the style section and STYLE_DEFAULTS_APPLIED are left as they were.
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

    // -----------------------------------------------------------------------
    // DoXVCmcConversion()
    // Use this function to perform the conversions for a .XV27 file
    // for Carpet & More (CMC).
    // -----------------------------------------------------------------------
    internal void DoXVCmcConversion()
    {
      // Only the document is needed here, so _xvDoc may be null; the conversion just adds two
      // integer flags set to 1 under SOLDEFEN.
      if (_doc != null)
      {
        AddPromptForNewVersionCalculations(_doc);
        AddHideNumberOfUnitsError(_doc);
      }
    }

    // -----------------------------------------------------------------------
    // DoXVBasicConversion()
    // Use this function to perform the conversions for a .XV27 file
    // for Basic.
    // -----------------------------------------------------------------------
    internal void DoXVBasicConversion()
    {
      // Adds only the new-calculations prompt flag; no sections are reorganised.
      if (_doc != null)
      {
        AddPromptForNewVersionCalculations(_doc);
      }
    }

    // -----------------------------------------------------------------------
    // ConvertStyle()
    // Force the style section to use 'U' (unknown)
    // -----------------------------------------------------------------------
    private static void ConvertStyle([NotNull]ScaledXML.Document doc)
    {
      // style needs to show unknown
      ScaledXML.Element structSoldeFen = ConversionXvUtils.GoToStructSOLDEFEN(doc);
      // Without a SOLDEFEN structure the section search is skipped, but the IXV value below is
      // still appended.
      if (structSoldeFen != null)
      {
        ScaledXML.Element style = ConversionXvUtils.GetFirstXpertVarByName(structSoldeFen, "SECTION");
        // Scans the SECTION vars in order and stops at the first whose value is "S"; later "S"
        // sections are left untouched.
        while (style != null && style.GetAttributeValue(ConversionXvUtils.ATTR_VALUE) != "S")
        {
          style = ConversionXvUtils.GetNextXpertVarByName(style, "SECTION");
        }

        if (style != null)
        {
          // Any existing children are discarded and replaced by a single var "U" with value 100,
          // so the old style answer is lost.
          style.RemoveAllChildren();
          ScaledXML.Element sectionVar = ConversionXvUtils.CreateXpertVar(doc, "U", "Integer", "100");
          if (sectionVar != null)
          {
            style.AppendChild(sectionVar);
          }
        }
      }

      // Registers the "U" answer with its description under section "S" whether or not the section
      // was found above.
      ConversionXvUtils.AppendIXV_VALUE(doc, "S", "U", "Unknown");
    }

    // -----------------------------------------------------------------------
    // AddStyleDefaultsHaveBeenApplied()
    // -----------------------------------------------------------------------
    private static void AddStyleDefaultsHaveBeenApplied([NotNull]ScaledXML.Document doc)
    {
      // Derives STYLE_DEFAULTS_APPLIED from the two older flags; with no SOLDEFEN structure
      // nothing is added.
      ScaledXML.Element structSoldeFen = ConversionXvUtils.GoToStructSOLDEFEN(doc);
      if (structSoldeFen == null)
      {
        return;
      }

      bool foundationDefaultsApplied = false;
      ScaledXML.Element foundVar = ConversionXvUtils.GetFirstXpertVarByName(structSoldeFen, "FOUNDATION_DEFAULTS_APPLIED");
      if (foundVar != null && foundVar.GetAttributeValue(ConversionXvUtils.ATTR_VALUE) == "1")
      {
        foundationDefaultsApplied = true;
      }

      bool nonFoundationDefaultsApplied = false;
      ScaledXML.Element nonVar = ConversionXvUtils.GetFirstXpertVarByName(structSoldeFen, "NON_FOUNDATION_DEFAULTS_APPLIED");
      if (nonVar != null && nonVar.GetAttributeValue(ConversionXvUtils.ATTR_VALUE) == "1")
      {
        nonFoundationDefaultsApplied = true;
      }

      // Both flags must equal "1" exactly: foundation "1" and non-foundation "1" gives "1";
      // foundation "1" with non-foundation missing or "0" gives an empty value, not "0".
      bool styleDefaultsApplied = foundationDefaultsApplied && nonFoundationDefaultsApplied;
      string val = styleDefaultsApplied ? "1" : string.Empty;
      ScaledXML.Element styleDefaultsAppliedVar =
        ConversionXvUtils.CreateXpertVar(doc, "STYLE_DEFAULTS_APPLIED", "Integer", val);

      if (styleDefaultsAppliedVar != null)
      {
        structSoldeFen.AppendChild(styleDefaultsAppliedVar);
      }
    }

    // -----------------------------------------------------------------------
    // AddPromptForNewVersionCalculations()
    // -----------------------------------------------------------------------
    private static void AddPromptForNewVersionCalculations([NotNull]ScaledXML.Document doc)
    {
      // Appends PROMPT_FOR_NEW_VERSION_CALCULATIONS = 1 without checking for an existing var, so
      // running it twice adds a duplicate.
      ScaledXML.Element structSoldeFen = ConversionXvUtils.GoToStructSOLDEFEN(doc);
      if (structSoldeFen != null)
      {
        ScaledXML.Element newVar = ConversionXvUtils.CreateXpertVar(doc, "PROMPT_FOR_NEW_VERSION_CALCULATIONS", "Integer", "1");
        if (newVar != null)
        {
          structSoldeFen.AppendChild(newVar);
        }
      }
    }

    // -----------------------------------------------------------------------
    // AddHideNumberOfUnitsError()
    // -----------------------------------------------------------------------
    private static void AddHideNumberOfUnitsError([NotNull]ScaledXML.Document doc)
    {
      // Appends HIDE_NUMBER_OF_UNITS_ERROR = 1 under SOLDEFEN; like the prompt flag it does not
      // look for an existing var first.
      ScaledXML.Element structSoldeFen = ConversionXvUtils.GoToStructSOLDEFEN(doc);
      if (structSoldeFen != null)
      {
        ScaledXML.Element newVar = ConversionXvUtils.CreateXpertVar(doc, "HIDE_NUMBER_OF_UNITS_ERROR", "Integer", "1");
        if (newVar != null)
        {
          structSoldeFen.AppendChild(newVar);
        }
      }
    }

    // -----------------------------------------------------------------------
    // ConvertExteriorFeatures()
    // -----------------------------------------------------------------------
    private static void ConvertExteriorFeatures([NotNull]ScaledXML.Document doc)
    {
      // Splits the exterior features (EF) section: renames one question, creates the Exterior
      // Doors section, moves door questions there, and converts specialty window questions into
      // window elements.
      ScaledXML.Element structSoldeFen = ConversionXvUtils.GoToStructSOLDEFEN(doc);
      if (structSoldeFen == null)
      {
        return;
      }

      ScaledXML.Element extFeatures = ConversionXvUtils.GetFirstXpertVarByName(structSoldeFen, "SECTION");
      // Finds the first SECTION var whose value is "EF"; without it nothing below runs, so no
      // Exterior Doors section is created.
      while (extFeatures != null && extFeatures.GetAttributeValue(ConversionXvUtils.ATTR_VALUE) != "EF")
      {
        extFeatures = ConversionXvUtils.GetNextXpertVarByName(extFeatures, "SECTION");
      }

      if (extFeatures == null)
      {
        return;
      }

      // rename motorized awnings
      ScaledXML.Element extraFeature = ConversionXvUtils.GetFirstXpertVarByName(extFeatures, "MA");
      // Only the first MA var is renamed in place, keeping its value, and its new tag is given a
      // description under EF.
      if (extraFeature != null)
      {
        extraFeature.SetAttributeValue(ConversionXvUtils.ATTR_NAME, "AFM");
        ConversionXvUtils.AppendIXV_VALUE(doc, "EF", "AFM", "Awnings - Fabric - Motorized");
      }

      // Create new exterior doors section
      ScaledXML.Element section = ConversionXvUtils.GoToStructSOLDEFEN(doc);
      if (section == null)
      {
        return;
      }

      // The new Exterior Doors section is named by its value "EDW", matching how every SECTION var
      // is found by value elsewhere in this file.
      ScaledXML.Element extDoors = ConversionXvUtils.CreateXpertVar(doc, "SECTION", "String", "EDW");
      if (extDoors != null)
      {
        section.AppendChild(extDoors);
        string[] extDoorTags = new[] { "XDOR", "DXD", "XD8", "8X", "ARC", "DARC", "PAT" };
        string[] extDoorDescs = new[] { "Exterior Doors", "Double Exterior Doors", "8' High Exterior Double Doors", "8' High Exterior Doors", "Arched Top Exterior Doors", "Double Arched Top Ext. Doors", "Sliding Patio Door" };
        // The two arrays are paired by index and must have equal lengths; with a length mismatch
        // no door question would be moved.
        MoveXpertVarsToNewParent(doc, ref extFeatures, ref extDoors, "EDW", extDoorTags, extDoorDescs);

        // move specialty windows to a separate element
        string[] specialtyWindows = new[] { "STM", "BAY", "SPC", "ACC", "SKY", "STG", "TRN" };
        // Reads the quantities of the specialty window questions before they are deleted on the
        // next line; reversing the two calls would find no values and create no windows.
        HandleSpecialtyWindows(doc, ref extFeatures, specialtyWindows);

        // Removes the first var for each specialty tag from EF whether or not it produced a
        // window, so zero or unparseable answers are dropped.
        RemoveXpertVars(ref extFeatures, specialtyWindows);
      }
    }

    // -----------------------------------------------------------------------
    // UpdateEditedSections
    // -----------------------------------------------------------------------
    private static void UpdateEditedSections([NotNull]ScaledXML.Document doc, [NotNull]string section)
    {
      // Adds a section code to the comma-separated EDITED_SECTIONS value so the section is treated
      // as edited.
      ScaledXML.Element structSoldeFen = ConversionXvUtils.GoToStructSOLDEFEN(doc);
      if (structSoldeFen == null)
      {
        return;
      }

      ScaledXML.Element editVar = ConversionXvUtils.GetFirstXpertVarByName(structSoldeFen, "EDITED_SECTIONS");
      if (editVar == null)
      {
        return;
      }

      string currentEdits = editVar.GetAttributeValue(ConversionXvUtils.ATTR_VALUE);
      // Nothing is added when the var is missing or empty, or when the code is already listed;
      // entries are trimmed before comparing, so " AF" matches "AF".
      if (string.IsNullOrEmpty(currentEdits) || Array.Exists(currentEdits.Split(','), s => s.Trim() == section))
      {
        return;
      }

      // Example: "LT, AF" with section "STR" becomes "LT, AF, STR"; entries are always joined with
      // a comma and a space.
      currentEdits = currentEdits + ", " + section;
      editVar.SetAttributeValue(ConversionXvUtils.ATTR_VALUE, currentEdits);
    }

    // -----------------------------------------------------------------------
    // ConvertInteriorFeatures()
    // -----------------------------------------------------------------------
    private static void ConvertInteriorFeatures([NotNull]ScaledXML.Document doc)
    {
      // Splits the interior features (IF) section into Additional Features, a new Lighting section
      // and a new Stairs section.
      ScaledXML.Element intFeatures = ConversionXvUtils.GoToStructSOLDEFEN(doc);
      if (intFeatures != null)
      {
        intFeatures = ConversionXvUtils.GetFirstXpertVarByName(intFeatures, "SECTION");
        while (intFeatures != null && intFeatures.GetAttributeValue(ConversionXvUtils.ATTR_VALUE) != "IF")
        {
          intFeatures = ConversionXvUtils.GetNextXpertVarByName(intFeatures, "SECTION");
        }
      }

      if (intFeatures == null)
      {
        return;
      }

      ScaledXML.Element addFeatures = ConversionXvUtils.GoToStructSOLDEFEN(doc);
      if (addFeatures != null)
      {
        addFeatures = ConversionXvUtils.GetFirstXpertVarByName(addFeatures, "SECTION");
        while (addFeatures != null && addFeatures.GetAttributeValue(ConversionXvUtils.ATTR_VALUE) != "AF")
        {
          addFeatures = ConversionXvUtils.GetNextXpertVarByName(addFeatures, "SECTION");
        }
      }

      // Returns before creating any new section when either IF or AF is missing, so LT and STR
      // exist only when both source sections do.
      if (addFeatures == null)
      {
        return;
      }

      // Create new Lighting section
      ScaledXML.Element section = ConversionXvUtils.GoToStructSOLDEFEN(doc);
      if (section == null)
      {
        return;
      }

      // The Lighting and Stairs sections are appended to SOLDEFEN before any question is moved
      // into them.
      ScaledXML.Element lighting = ConversionXvUtils.CreateXpertVar(doc, "SECTION", "String", "LT");
      if (lighting != null)
      {
        section.AppendChild(lighting);
      }

      // Create new Stairs section
      ScaledXML.Element stairs = ConversionXvUtils.CreateXpertVar(doc, "SECTION", "String", "STR");
      if (stairs != null)
      {
        section.AppendChild(stairs);
      }

      // Move Speaker Sys to Additional Features
      string[] sysTags = new[] { "SPK", "WB", "LTUB", "MD", "WS" };
      string[] sysDescs = new[] { "Built-in Speaker Sys. (no. speakers)", "Wet Bar", "Laundry Tub", "Motorized Drapes (number of sets)", "Window Seat" };
      // Each call moves only positive quantities, removes the source var either way, and then adds
      // the destination section to EDITED_SECTIONS.
      MoveXpertVarsToNewParent(doc, ref intFeatures, ref addFeatures, "AF", sysTags, sysDescs);

      // Move lighting fixtures to Lighting
      string[] lightTags = new[] { "CHN", "CHNC", "CHNCC", "CF", "CWI", "CN", "CR", "TL", "RCL" };
      string[] lightDescs = new[] { "Chandelier", "Ornate Chandelier", "Chandelier with Real Crystal", "Ceiling Fan", "Chandelier - Wrought Iron", "Chandelier - Natural Antler", "Chandelier - Reproduction Antler", "Track Lighting (number of spotlights)", "Recessed Light" };
      MoveXpertVarsToNewParent(doc, ref intFeatures, ref lighting, "LT", lightTags, lightDescs);

      // Move staircase types to Stairs
      string[] stairTags = new[] { "OS", "OSC", "FP", "SS" };
      string[] stairDescs = new[] { "Staircase - Ornate", "Staircase - Ornate Curved", "Fireman's Pole", "Spiral Slide - Floor to Floor" };
      MoveXpertVarsToNewParent(doc, ref intFeatures, ref stairs, "STR", stairTags, stairDescs);
    }

    // -----------------------------------------------------------------------
    // ConvertAdditionalFeatures()
    // -----------------------------------------------------------------------
    private static void ConvertAdditionalFeatures([NotNull]ScaledXML.Document doc, [NotNull]ProjectDoc xvDoc)
    {
      // get additional features
      ScaledXML.Element structSoldeFen = ConversionXvUtils.GoToStructSOLDEFEN(doc);
      // Moves elevator-type questions into Stairs and pool-type questions into a new Pool section,
      // then builds a sports court room when any sports court answer is positive.
      if (structSoldeFen != null)
      {
        ScaledXML.Element addFeatures = ConversionXvUtils.GetFirstXpertVarByName(structSoldeFen, "SECTION");
        while (addFeatures != null && addFeatures.GetAttributeValue(ConversionXvUtils.ATTR_VALUE) != "AF")
        {
          addFeatures = ConversionXvUtils.GetNextXpertVarByName(addFeatures, "SECTION");
        }

        if (addFeatures != null)
        {
          // The STR section is looked up rather than created; it exists only if
          // ConvertInteriorFeatures created it earlier in the sequence.
          ScaledXML.Element strFeatures = ConversionXvUtils.GoToStructSOLDEFEN(doc);
          if (strFeatures != null)
          {
            strFeatures = ConversionXvUtils.GetFirstXpertVarByName(strFeatures, "SECTION");
            while (strFeatures != null && strFeatures.GetAttributeValue(ConversionXvUtils.ATTR_VALUE) != "STR")
            {
              strFeatures = ConversionXvUtils.GetNextXpertVarByName(strFeatures, "SECTION");
            }
          }

          // Create new Pool section
          ScaledXML.Element section = ConversionXvUtils.GoToStructSOLDEFEN(doc);
          if (section != null)
          {
            // The Pool section is added under SOLDEFEN even when no pool question has a positive
            // value.
            ScaledXML.Element poolFeatures = ConversionXvUtils.CreateXpertVar(doc, "SECTION", "String", "POL");
            if (poolFeatures != null)
            {
              section.AppendChild(poolFeatures);
            }

            // Move Dumbwaiter, Residential Elevator, and Stair Inclinator to Stairs
            if (strFeatures != null)
            {
              string[] strTags = new[] { "DW", "RE", "SI" };
              string[] strDescs = new[] { "Dumbwaiter", "Residential Elevator", "Stair Inclinator" };
              // Skipped when STR is missing, in which case DW, RE and SI remain in Additional
              // Features.
              MoveXpertVarsToNewParent(doc, ref addFeatures, ref strFeatures, "STR", strTags, strDescs);
            }

            // Move Spa, Hot Tub, Swimming Pool, and Sauna to Pool
            string[] poolTags = new[] { "SPA", "HT", "IP", "SA" };
            string[] poolDescs = new[] { "Spa/Hot tub (port. above ground)", "Spa/Hot tub (in ground unit)", "Swimming Pool (sq. ft. of pool)", "Sauna" };
            // SPA, HT, IP and SA are removed from AF here even when their quantity is zero.
            MoveXpertVarsToNewParent(doc, ref addFeatures, ref poolFeatures, "POL", poolTags, poolDescs);

            // check for sports court existence
            string sportsCourtTags = GetSportsCourtTags(addFeatures);

            // create sports court items
            if (!string.IsNullOrEmpty(sportsCourtTags))
            {
              // move to items element
              ScaledXML.Element items = doc.HeadElement;
              // The new room is placed only when the document root is XACTDOC, under that root's
              // first group child; otherwise no room is created.
              if (string.Equals(items.Name, "XACTDOC"))
              {
                // Reuses the variable to step from the root to the group element that holds the
                // rooms.
                items = items.GetFirstChildByTag(ConversionXvUtils.TAG_GROUP);
                if (items != null)
                {
                  // Sports court tags are read but never removed from AF, so the answers remain
                  // there as well as in the new room.
                  ScaledXML.Element item = CreateSportsCourt(doc, xvDoc, sportsCourtTags);
                  if (item != null)
                  {
                    items.AppendChild(item);
                  }
                }
              }
            }
          }
        }
      }
    }

    // -----------------------------------------------------------------------
    // ConvertInteriorWallFinish()
    // -----------------------------------------------------------------------
    private static void ConvertInteriorWallFinish([NotNull]ScaledXML.Document doc)
    {
      ScaledXML.Element structSoldeFen = ConversionXvUtils.GoToStructSOLDEFEN(doc);
      if (structSoldeFen != null)
      {
        // Finds the interior wall finish (IWF) section by value; without it no tag is folded.
        ScaledXML.Element iwf = ConversionXvUtils.GetFirstXpertVarByName(structSoldeFen, "SECTION");
        while (iwf != null && iwf.GetAttributeValue(ConversionXvUtils.ATTR_VALUE) != "IWF")
        {
          iwf = ConversionXvUtils.GetNextXpertVarByName(iwf, "SECTION");
        }

        if (iwf == null)
        {
          return;
        }

        // Example: FAB=2 and CWPR=3 become CWPR=5 with FAB removed; FAB=0 is simply removed.
        ConvertXpertVar(doc, iwf, "IWF", "FAB", "CWPR", "Custom Wallpaper");

        // OPN is folded into NONE the same way.
        ConvertXpertVar(doc, iwf, "IWF", "OPN", "NONE", "None - No wall finish");
      }

      return;
    }

    // -----------------------------------------------------------------------
    // ConvertCeilingFinish()
    // -----------------------------------------------------------------------
    private static void ConvertCeilingFinish([NotNull]ScaledXML.Document doc)
    {
      ScaledXML.Element structSoldeFen = ConversionXvUtils.GoToStructSOLDEFEN(doc);
      if (structSoldeFen != null)
      {
        // Finds the ceiling finish (CF) section by value; without it no tag is folded.
        ScaledXML.Element cf = ConversionXvUtils.GetFirstXpertVarByName(structSoldeFen, "SECTION");
        while (cf != null && cf.GetAttributeValue(ConversionXvUtils.ATTR_VALUE) != "CF")
        {
          cf = ConversionXvUtils.GetNextXpertVarByName(cf, "SECTION");
        }

        if (cf == null)
        {
          return;
        }

        // Both calls add into FPNT in turn. Example: FPNT=1, WPR=2, CWPR=3 ends with FPNT=6 and
        // both old vars removed.
        ConvertXpertVar(doc, cf, "CF", "WPR", "FPNT", "Faux Finish (Rag, Sponge, etc.)");
        ConvertXpertVar(doc, cf, "CF", "CWPR", "FPNT", "Faux Finish (Rag, Sponge, etc.)");
      }

      return;
    }

    // -----------------------------------------------------------------------
    // ConvertXpertVar()
    // -----------------------------------------------------------------------
    private static void ConvertXpertVar([NotNull]ScaledXML.Document doc,
                                         [NotNull]ScaledXML.Element parent, [NotNull]string parentDesc,
                                         [NotNull]string oldTag, [NotNull]string newTag, [NotNull]string newTagDesc)
    {
      // Adds a positive old answer onto the new tag's answer, registers the new question, and
      // deletes the old var; only the first var with each tag is read.
      ScaledXML.Element oldItem = ConversionXvUtils.GetFirstXpertVarByName(parent, oldTag);
      if (oldItem == null)
      {
        return;
      }

      bool hasOldTag = false;
      string oldValue = oldItem.GetAttributeValue(ConversionXvUtils.ATTR_VALUE);
      // An old var with an empty value is left in place, since the removal below is inside this
      // branch.
      if (!string.IsNullOrEmpty(oldValue))
      {
        int valInt;
        // A zero, negative or unparseable value leaves hasOldTag false, so the old var is removed
        // without adding anything.
        if (SysConvert.StringToInt(oldValue, out valInt) && valInt > 0)
        {
          hasOldTag = true;
        }

        // add the old value to the new tag, creating it if it doesn't already exist
        if (hasOldTag)
        {
          // A missing new tag is created with an empty value and appended to the same parent
          // section.
          ScaledXML.Element newItem = ConversionXvUtils.GetFirstXpertVarByName(parent, newTag);
          if (newItem == null)
          {
            newItem = ConversionXvUtils.CreateXpertVar(doc, newTag, "Integer", string.Empty);
            if (newItem != null)
            {
              parent.AppendChild(newItem);
            }
          }

          if (newItem != null)
          {
            string newValue = newItem.GetAttributeValue(ConversionXvUtils.ATTR_VALUE);
            if (newValue != null)
            {
              int newVal;
              // When the current value parses it is summed, e.g. 4 + 2 gives "6"; otherwise it is
              // overwritten with the old value.
              if (SysConvert.StringToInt(newValue, out newVal))
              {
                newVal += valInt;
                newItem.SetAttributeValue(ConversionXvUtils.ATTR_VALUE, newVal.ToString());
              }
              else
              {
                newItem.SetAttributeValue(ConversionXvUtils.ATTR_VALUE, valInt.ToString());
              }
            }

            // Registers the new tag's description under the QUESTIONS section named by parentDesc,
            // creating that section if needed.
            MoveIteratedXpertVarToNewParent(doc, parentDesc, newTag, newTagDesc);
          }
        }

        string[] tagNames = new[] { oldTag };
        // Removes only the first var named oldTag from the parent; further duplicates would stay.
        RemoveXpertVars(ref parent, tagNames);
      }
    }

    // -----------------------------------------------------------------------
    // MoveXpertVarsToNewParent()
    // -----------------------------------------------------------------------
    private static void MoveXpertVarsToNewParent([NotNull]ScaledXML.Document doc,
                                                  [NotNull]ref ScaledXML.Element sourceParent,
                                                  [NotNull]ref ScaledXML.Element destParent, [NotNull]string destParentTag,
                                                  [NotNull]string[] tagNames, [NotNull]string[] tagDescs)
    {
      // tagNames[i] pairs with tagDescs[i]; arrays of different lengths make the whole call a
      // no-op, including the EDITED_SECTIONS update.
      int tagNamesLength = tagNames.Length;
      int tagDescsLength = tagDescs.Length;
      if (tagNamesLength != tagDescsLength)
      {
        return;
      }

      for (int i = 0; i < tagNamesLength; ++i)
      {
        string tagName = tagNames[i];
        string tagDesc = tagDescs[i];

        // Pairs with an empty tag or description are skipped and their source vars are left where
        // they are.
        if (string.IsNullOrEmpty(tagName) || string.IsNullOrEmpty(tagDesc))
        {
          continue;
        }

        ScaledXML.Element extra = ConversionXvUtils.GetFirstXpertVarByName(sourceParent, tagName);
        // The source var is removed whenever it exists; it is copied to the destination only when
        // its value parses as a positive integer, so "0", "" or "x" are dropped.
        if (extra != null)
        {
          string qtyStr = extra.GetAttributeValue(ConversionXvUtils.ATTR_VALUE);
          if (!string.IsNullOrEmpty(qtyStr))
          {
            int qty;
            // The copy keeps the original string, so "03" stays "03" rather than being normalised
            // to "3".
            if (SysConvert.StringToInt(qtyStr, out qty) && qty > 0)
            {
              // move to destination parent
              ScaledXML.Element newExtraFeature = ConversionXvUtils.CreateXpertVar(doc, tagName, "Integer", qtyStr);
              if (newExtraFeature != null)
              {
                destParent.AppendChild(newExtraFeature);
                MoveIteratedXpertVarToNewParent(doc, destParentTag, tagName, tagDesc);
              }
            }
          }

          // remove from source parent
          sourceParent.RemoveChild(extra);
        }
      }

      // ensure that any edited sections are updated
      string destParentName = destParent.GetAttributeValue(ConversionXvUtils.ATTR_VALUE);
      // Uses the destination section's value attribute, e.g. "AF" or "LT", as the section code;
      // the update runs even when nothing was moved.
      if (!string.IsNullOrEmpty(destParentName))
      {
        UpdateEditedSections(doc, destParentName);
      }
    }

    // -----------------------------------------------------------------------
    // GetSportsCourtTags()
    // -----------------------------------------------------------------------
    private static string GetSportsCourtTags([NotNull]ScaledXML.Element addFeatures)
    {
      // Checks the four tags in this fixed order and returns the ones with positive quantity
      // joined by commas, or an empty string when none qualify.
      string[] sportCourtTags = new[] { "IBC", "IRC", "BA", "SR" };
      string sportCourtsStr = "";
      int numTags = sportCourtTags.Length;
      for (int i = 0; i < numTags; ++i)
      {
        string tagName = sportCourtTags[i];
        if (!string.IsNullOrEmpty(tagName))
        {
          ScaledXML.Element item = ConversionXvUtils.GetFirstXpertVarByName(addFeatures, tagName);
          if (item != null)
          {
            string qtyStr = item.GetAttributeValue(ConversionXvUtils.ATTR_VALUE);
            int qty;
            if (!string.IsNullOrEmpty(qtyStr) && SysConvert.StringToInt(qtyStr, out qty) && qty > 0)
            {
              // Example: IBC=2, IRC missing, BA=0, SR=1 gives "IBC,SR".
              if (!string.IsNullOrEmpty(sportCourtsStr))
              {
                sportCourtsStr += ",";
              }
              sportCourtsStr += tagName;
            }
          }
        }
      }

      return sportCourtsStr;
    }

    // -----------------------------------------------------------------------
    // GetQuality()
    // -----------------------------------------------------------------------
    private static string GetQuality([NotNull]ScaledXML.Document doc, [NotNull]string[] qualityTags)
    {
      // Returns the first tag in array order whose value in section "Q" is a positive integer,
      // falling back to "ST".
      string q = "";
      int qualityTagsLength = qualityTags.Length;
      for (int i = 0; i < qualityTagsLength; ++i)
      {
        string qualityTag = qualityTags[i];
        if (!string.IsNullOrEmpty(qualityTag))
        {
          string valStr = ConversionXvUtils.GetSectionValue(doc, "Q", qualityTag);
          int val;
          if (!string.IsNullOrEmpty(valStr) && SysConvert.StringToInt(valStr, out val) && val > 0)
          {
            q = qualityTag;
            break;
          }
        }
      }

      // "U" is treated like no answer. Example: U=1 and A=1 give "U", which becomes "ST"; only A=1
      // gives "A".
      if (string.IsNullOrEmpty(q) || string.Compare(q, "U") == 0)
      {
        q = "ST";
      }

      return q;
    }

    // -----------------------------------------------------------------------
    // CreateSportsCourt()
    // -----------------------------------------------------------------------
    private static ScaledXML.Element CreateSportsCourt([NotNull]ScaledXML.Document doc, [NotNull]ProjectDoc xvDoc, [NotNull]string sportCourtsStr)
    {
      // Builds a complete room group for sport courts whose only edited section is SCRF, answered
      // with the given comma-separated tags; every other room section is created without answers.
      ScaledXML.Element roomGroup = ConversionXvUtils.CreateRoomGroupElement(doc, xvDoc, "Sport_Court");

      // Xpert vars
      ScaledXML.Element vars = ConversionXvUtils.CreateXpertVarsElement(doc);
      if (vars != null)
      {
        roomGroup.AppendChild(vars);

        // structsoldefen
        ScaledXML.Element value = doc.CreateElement(ConversionXvUtils.TAG_XPERT_VAR);
        // The SOLDEFEN var holds all room answers; every following var is appended under it rather
        // than under vars.
        ConversionXvUtils.SetXpertVarAttributes(value, "SOLDEFEN", "Numeric", "");
        vars.AppendChild(value);

        // below grade
        ScaledXML.Element belowGrade = doc.CreateElement(ConversionXvUtils.TAG_XPERT_VAR);
        ConversionXvUtils.SetXpertVarAttributes(belowGrade, "BELOW_GRADE", "Integer", "");
        value.AppendChild(belowGrade);

        // room quality
        string[] qualityTags = new[] { "U", "ST", "A", "H", "C", "P" };
        // Quality is read from the document's "Q" section, so the new room inherits the project
        // quality, defaulting to "ST".
        string quality = GetQuality(doc, qualityTags);
        ScaledXML.Element roomQuality = doc.CreateElement(ConversionXvUtils.TAG_XPERT_VAR);
        if (quality != null)
        {
          ConversionXvUtils.SetXpertVarAttributes(roomQuality, "ROOM_QUALITY", "String", quality);
        }
        value.AppendChild(roomQuality);

        // room quality points
        string qualPoints = ConversionXvUtils.GetXpertVarValue(doc, "QUALITY_POINTS");
        // The var element is appended even when the document has no QUALITY_POINTS value; it then
        // has no attributes set.
        ScaledXML.Element roomQualPoints = doc.CreateElement(ConversionXvUtils.TAG_XPERT_VAR);
        if (qualPoints != null)
        {
          ConversionXvUtils.SetXpertVarAttributes(roomQualPoints, "ROOM_QUALITY_POINTS", "Numeric", qualPoints);
        }
        value.AppendChild(roomQualPoints);

        // initialized
        string init = ConversionXvUtils.GetXpertVarValue(doc, "XV_INITIALIZED");
        ScaledXML.Element initialized = doc.CreateElement(ConversionXvUtils.TAG_XPERT_VAR);
        if (init != null)
        {
          ConversionXvUtils.SetXpertVarAttributes(initialized, "XV_INITIALIZED", "Integer", init);
        }
        value.AppendChild(initialized);

        // room size
        ScaledXML.Element roomSize = doc.CreateElement(ConversionXvUtils.TAG_XPERT_VAR);
        // The room size is fixed at "L" regardless of the source document.
        ConversionXvUtils.SetXpertVarAttributes(roomSize, "ROOM_SIZE", "String", "L");
        value.AppendChild(roomSize);

        // Floor Covering
        string[] fcOptsArr = new[] { "CPT", "CPTW", "VL", "VLT", "LAM", "HW",
                                     "HWE", "PHW", "HWB", "SWP", "CK", "WU",
                                     "TIL", "TILC", "SCT", "MBL", "MBLC", "TR", "TU",
                                     "CNC", "CSS", "STN", "SL", "BR", "TZ" };
        // Each of these builders receives the option tags for its section; the first two arguments
        // are the section name and code, and both are the same for these four sections.
        ScaledXML.Element fcNode = ConversionXvUtils.CreateRoomSectionXpertVar(doc, "FC", "FC", fcOptsArr);
        if (fcNode != null)
        {
          value.AppendChild(fcNode);
        }

        // Wall Material 
        string[] wmOptsArr = new[] { "DRY12", "PLA", "SSBR", "SSTN", "LAM", "LOG", "CMU", "ADO",
                                     "GB", "SO", "OPN" };
        ScaledXML.Element wmNode = ConversionXvUtils.CreateRoomSectionXpertVar(doc, "WM", "WM", wmOptsArr);
        if (wmNode != null)
        {
          value.AppendChild(wmNode);
        }

        // Interior Wall Finish 
        string[] iwfOptsArr = new[] { "PNT", "FPNT", "MUR", "WPR", "CWPR", "GCL",
                                      "PNL", "CPNL", "TG", "JP", "WPNL", "HLP",
                                      "VP", "TIL", "TILC", "MBL", "MBLC", "TR", "BR", "STN",
                                      "MIR", "C", "NONE" };
        ScaledXML.Element iwfNode = ConversionXvUtils.CreateRoomSectionXpertVar(doc, "IWF", "IWF", iwfOptsArr);
        if (iwfNode != null)
        {
          value.AppendChild(iwfNode);
        }

        // Ceiling Finish 
        string[] cfOptsArr = new[] { "PNT", "FPNT", "PT", "GACT", "ACT", "TG", "PNL", "CPNL",
                                     "TG", "VP", "CO", "TIN", "MIR" };
        ScaledXML.Element cfNode = ConversionXvUtils.CreateRoomSectionXpertVar(doc, "CF", "CF", cfOptsArr);
        if (cfNode != null)
        {
          value.AppendChild(cfNode);
        }

        // sequence number
        ScaledXML.Element sequenceNum = doc.CreateElement(ConversionXvUtils.TAG_XPERT_VAR);
        ConversionXvUtils.SetXpertVarAttributes(sequenceNum, "SEQUENCE_NUM", "Integer", "1");
        value.AppendChild(sequenceNum);

        // summary group
        ScaledXML.Element summaryGroup = doc.CreateElement(ConversionXvUtils.TAG_XPERT_VAR);
        ConversionXvUtils.SetXpertVarAttributes(summaryGroup, "ROOM_SUMMARY_GROUP", "String", "Sport Courts");
        value.AppendChild(summaryGroup);

        // seen sections
        ScaledXML.Element seenSections = doc.CreateElement(ConversionXvUtils.TAG_XPERT_VAR);
        ConversionXvUtils.SetXpertVarAttributes(seenSections, "SEEN_SECTIONS", "String", "RF,SCRF");
        value.AppendChild(seenSections);

        // sports court answers
        string[] sportCourts = sportCourtsStr.Split(new[] { ',' });
        // The sports court answers go into section SCRF using the "AF" code, one entry per tag
        // split from the comma list, e.g. "IBC,SR" gives IBC and SR.
        ScaledXML.Element sc = ConversionXvUtils.CreateRoomSectionXpertVar(doc, "SCRF", "AF", sportCourts);
        if (sc != null)
        {
          value.AppendChild(sc);
        }

        // Edited Tags for Section
        ScaledXML.Element editedTagsForSection = doc.CreateElement(ConversionXvUtils.TAG_XPERT_VAR);
        // The same comma list is recorded as the edited tags, and SCRF as the only edited section,
        // so the room matches the answers added above.
        ConversionXvUtils.SetXpertVarAttributes(editedTagsForSection, "EDITED_TAGS_FOR_SECTION_SCRF", "String", sportCourtsStr);
        value.AppendChild(editedTagsForSection);

        // Edited sections
        ScaledXML.Element editedSections = doc.CreateElement(ConversionXvUtils.TAG_XPERT_VAR);
        ConversionXvUtils.SetXpertVarAttributes(editedSections, "EDITED_SECTIONS", "String", "SCRF");
        value.AppendChild(editedSections);

        // dimensions
        ScaledXML.Element dim = ConversionXvUtils.CreateDim(doc);
        // Dimensions and items are appended directly to the room group after the vars element, not
        // inside SOLDEFEN.
        if (dim != null)
        {
          roomGroup.AppendChild(dim);
        }

        // items
        ScaledXML.Element roomItems = ConversionXvUtils.CreateRoomItems(doc);
        if (roomItems != null)
        {
          roomGroup.AppendChild(roomItems);
        }
      }

      return roomGroup;
    }

    // -----------------------------------------------------------------------
    // MoveIteratedXpertVarToNewParent 
    // -----------------------------------------------------------------------
    private static void MoveIteratedXpertVarToNewParent([NotNull]ScaledXML.Document doc,
                                                         [NotNull]string sectionTag, [NotNull]string questionTag, [NotNull]string questionDesc)
    {
      // Registers a question description under the QUESTIONS section with the given tag; without a
      // QUESTIONS element nothing is recorded.
      ScaledXML.Element questionsElem = ConversionXvUtils.GoToQUESTIONS(doc);
      if (questionsElem != null)
      {
        ScaledXML.Element parent = ConversionXvUtils.GetFirstXpertVarByName(questionsElem, "SECTION");
        while (parent != null && parent.GetAttributeValue(ConversionXvUtils.ATTR_VALUE) != sectionTag)
        {
          parent = ConversionXvUtils.GetNextXpertVarByName(parent, "SECTION");
        }

        // A missing section is created with an empty IXV child, so the description appended below
        // has a section with that tag to go into.
        if (parent == null)
        {
          parent = ConversionXvUtils.CreateXpertVar(doc, "SECTION", "String", sectionTag);
          parent.AppendChild(ConversionXvUtils.CreateIXV(doc));
          questionsElem.AppendChild(parent);
        }

        // Called once per moved or folded question, so the same tag can be registered more than
        // once if conversions repeat.
        ConversionXvUtils.AppendIXV_VALUE(doc, sectionTag, questionTag, questionDesc);
      }
    }
    
    // -----------------------------------------------------------------------
    // RemoveXpertVars 
    // -----------------------------------------------------------------------
    private static void RemoveXpertVars([NotNull]ref ScaledXML.Element parent, [NotNull]IEnumerable<string> tagNames)
    {
      // Removes at most one var per tag name, the first found; null names are skipped.
      foreach (string tagName in tagNames)
      {
        if (tagName == null)
        {
          continue;
        }

        ScaledXML.Element extra = ConversionXvUtils.GetFirstXpertVarByName(parent, tagName);
        if (extra != null)
        {
          parent.RemoveChild(extra);
        }
      }

      return;
    }

    // -----------------------------------------------------------------------
    // ConvertNonSpecialtyWindows 
    // -----------------------------------------------------------------------
    private static void ConvertNonSpecialtyWindows([NotNull]ScaledXML.Document doc, [NotNull]ProjectDoc xvDoc)
    {
      // Replaces old window line items with new window elements; without a group items element for
      // "WIN" nothing changes, not even EDITED_SECTIONS.
      ScaledXML.Element outerElement = ConversionXvUtils.GoToGroupItemsElement(doc, xvDoc, "WIN");
      if (outerElement == null)
      {
        return;
      }

      // collect new windows
      XVWindowsDoc newWindows = new XVWindowsDoc();

      // The old items are only read; they remain in the document after conversion.
      ScaledXML.Element extItem = outerElement.GetFirstChildByTag(ConversionXvUtils.TAG_ITEM);
      while (extItem != null)
      {
        // get items
        SumItemDoc sumDoc = null;
        string qtyStr;
        // Items whose summary reference cannot be resolved are skipped.
        if (GetSumItemDoc(xvDoc, extItem, out sumDoc, out qtyStr))
        {
          string cat = sumDoc.Cat;
          string sel = sumDoc.Sel;
          // Cat and Sel are concatenated to form the lookup key used by GetNonSpecialtyWindow.
          string catsel = cat + sel;
          int qty;
          // Items with a missing, zero or unparseable quantity produce no window.
          if (!string.IsNullOrEmpty(qtyStr) && SysConvert.StringToInt(qtyStr, out qty) && qty > 0)
          {
            if (!string.IsNullOrEmpty(catsel))
            {
              XVWindowDoc newWindow;
              // get new window item values from old Jalterel items
              if (GetNonSpecialtyWindow(catsel, qty, out newWindow))
              {
                // Only keys known to GetNonSpecialtyWindow yield a window; every other item is
                // ignored.
                newWindows.Add(newWindow);
              }
            }
          }
        }

        // next item
        extItem = extItem.GetNextSibByTag(ConversionXvUtils.TAG_ITEM);
      }

      // create new Jalterel items
      ScaledXML.Element windows = doc.HeadElement;
      // The collection is written only when the root is XACTDOC; otherwise the collected windows
      // are discarded.
      if (string.Compare(windows.Name, "XACTDOC") != 0)
      {
        return;
      }

      // The collection element is created up front but appended to the root only if at least one
      // window exists.
      ScaledXML.Element newWindowsFile = doc.CreateElement(newWindows.DocTag);
      {
        XVWindowDoc win;
        // GetFirst and GetNext walk the collection in order; each window becomes one child
        // element.
        if (newWindows.GetFirst(out win))
        {
          do
          {
            if (win != null)
            {
              ScaledXML.Element newWindow = CreateWindowElement(doc, win);
              if (newWindow != null)
              {
                newWindowsFile.AppendChild(newWindow);
              }
            }
          } while (newWindows.GetNext(ref win));

          windows.AppendChild(newWindowsFile);
        }
      }

      // Marks all four window sections edited when at least one window was converted.
      if (newWindows.Count > 0)
      {
        // ensure that any edited sections are updated
        UpdateEditedSections(doc, "WNM");
        UpdateEditedSections(doc, "WT");
        UpdateEditedSections(doc, "WS");
        UpdateEditedSections(doc, "WF");
      }
    }

    // -----------------------------------------------------------------------
    // CreateWindowElement 
    // -----------------------------------------------------------------------
    private static ScaledXML.Element CreateWindowElement([NotNull]ScaledXML.Document doc, [NotNull]XVWindowDoc newWindow)
    {
      // Attributes are set only for non-null values, so an absent property leaves no attribute;
      // count is always written.
      ScaledXML.Element item = doc.CreateElement(newWindow.DocTag);

      XMLTag matTag = XMLTagStrings.GetTag("material");
      string mat = newWindow.Material;
      if (mat != null)
      {
        item.SetAttributeValue(matTag, mat);
      }

      XMLTag matDescTag = XMLTagStrings.GetTag("materialDesc");
      string matDesc = newWindow.MaterialDesc;
      if (matDesc != null)
      {
        item.SetAttributeValue(matDescTag, matDesc);
      }

      XMLTag typeTag = XMLTagStrings.GetTag("type");
      string type = newWindow.Type;
      if (type != null)
      {
        item.SetAttributeValue(typeTag, type);
      }

      XMLTag typeDescTag = XMLTagStrings.GetTag("typeDesc");
      string typeDesc = newWindow.TypeDesc;
      if (typeDesc != null)
      {
        item.SetAttributeValue(typeDescTag, typeDesc);
      }

      XMLTag sizeTag = XMLTagStrings.GetTag("size");
      string size = newWindow.Size;
      if (size != null)
      {
        item.SetAttributeValue(sizeTag, size);
      }

      XMLTag sizeDescTag = XMLTagStrings.GetTag("sizeDesc");
      string sizeDesc = newWindow.SizeDesc;
      if (sizeDesc != null)
      {
        item.SetAttributeValue(sizeDescTag, sizeDesc);
      }

      // Count is written as a decimal string, e.g. 3 becomes "3".
      XMLTag countTag = XMLTagStrings.GetTag("count");
      string countStr = newWindow.Count.ToString();
      item.SetAttributeValue(countTag, countStr);

      return item;
    }

    // -----------------------------------------------------------------------
    // GetNonSpecialtyWindow 
    // -----------------------------------------------------------------------
    private static bool GetNonSpecialtyWindow([NotNull]string catSel, int qty, out XVWindowDoc windowDoc)
    {
      // windowDoc is always a new object, even when false is returned, so callers check the return
      // value rather than null.
      bool retVal = false;
      windowDoc = new XVWindowDoc();

      // Keys are Cat followed by Sel; keys not listed here return false and produce no window.
      switch (catSel)
      {
        // Example: key "WDWD<" with qty 4 gives a wood single/double hung small window with count
        // 4; "WDWD", "WDWD+" and "WDWD++" all give the medium size.
        case "WDWD<":
          // Single/Double Hung - Wood - Small
          retVal = true;
          windowDoc.Material = "WD";
          windowDoc.MaterialDesc = "Wood";
          windowDoc.Type = "DS";
          windowDoc.TypeDesc = "Single / Double Hung";
          windowDoc.Size = "DSS";
          windowDoc.SizeDesc = "Small (4 - 9 SF)";
          windowDoc.Count = qty;
          break;
        case "WDWD":
        case "WDWD+":
        case "WDWD++":
          // Single/Double Hung - Wood - Medium
          retVal = true;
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
          // Horizontal Sliding - Aluminum - Medium
          retVal = true;
          windowDoc.Material = "AL";
          windowDoc.MaterialDesc = "Aluminum";
          windowDoc.Type = "HS";
          windowDoc.TypeDesc = "Horizontal Sliding";
          windowDoc.Size = "HSM";
          windowDoc.SizeDesc = "Medium (12 - 23 SF)";
          windowDoc.Count = qty;
          break;
        case "WDVHS+":
          // Horizontal Sliding - Vinyl - Medium
          retVal = true;
          windowDoc.Material = "V";
          windowDoc.MaterialDesc = "Vinyl";
          windowDoc.Type = "HS";
          windowDoc.TypeDesc = "Horizontal Sliding";
          windowDoc.Size = "HSM";
          windowDoc.SizeDesc = "Medium (12 - 23 SF)";
          windowDoc.Count = qty;
          break;
        case "WDWHS+":
          // Horizontal Sliding - Wood - Medium
          retVal = true;
          windowDoc.Material = "WD";
          windowDoc.MaterialDesc = "Wood";
          windowDoc.Type = "HS";
          windowDoc.TypeDesc = "Horizontal Sliding";
          windowDoc.Size = "HSM";
          windowDoc.SizeDesc = "Medium (12 - 23 SF)";
          windowDoc.Count = qty;
          break;
      }

      return retVal;
    }

    // -----------------------------------------------------------------------
    // HandleSpecialtyWindows
    // -----------------------------------------------------------------------
    private static void HandleSpecialtyWindows([NotNull]ScaledXML.Document doc, [NotNull]ref ScaledXML.Element extFeatures, [NotNull]IEnumerable<string> windowTagNames)
    {
      // Turns each positive specialty window answer in EF into a vinyl window of the matching type
      // in medium size, then applies impact resistant glazing.
      XVWindowsDoc newWindows = new XVWindowsDoc();

      // get window qty
      foreach (string windowTagName in windowTagNames)
      {
        if (string.IsNullOrEmpty(windowTagName))
        {
          continue;
        }

        ScaledXML.Element extra = ConversionXvUtils.GetFirstXpertVarByName(extFeatures, windowTagName);
        if (extra != null)
        {
          string qtyStr = extra.GetAttributeValue(ConversionXvUtils.ATTR_VALUE);
          if (!string.IsNullOrEmpty(qtyStr))
          {
            int qty;
            if (SysConvert.StringToInt(qtyStr, out qty) && qty > 0)
            {
              // Example: "BAY" maps to type "B", size "BM" and size description "Medium (12 - 23
              // SF)"; an unknown tag maps to "" and is skipped.
              string typeTag = ConvertWindowTagName(windowTagName);
              string sizeTag = GetSpecialtyWindowSize(typeTag);
              if (!string.IsNullOrEmpty(typeTag) && !string.IsNullOrEmpty(sizeTag))
              {
                // All specialty windows are created as vinyl regardless of the source answer.
                XVWindowDoc newWindow = new XVWindowDoc
                {
                  Material = "V",
                  MaterialDesc = "Vinyl",
                  Type = typeTag,
                  TypeDesc = GetSpecialtyWindowTypeDesc(typeTag),
                  Size = sizeTag,
                  SizeDesc = GetSpecialtyWindowSizeDesc(sizeTag),
                  Count = qty
                };

                newWindows.Add(newWindow);
              }
            }
          }
        }
      }

      // create new window equipment objects
      ScaledXML.Element windows = doc.HeadElement;
      // When the root is not XACTDOC the collected windows and any IRG answer are both ignored.
      if (string.Compare(windows.Name, "XACTDOC") != 0)
      {
        return;
      }

      // ConvertNonSpecialtyWindows runs first in both conversion sequences and creates the windows
      // element only when it wrote any windows, so the element is created here when it is still
      // missing.
      ScaledXML.Element xvWindows = windows.GetFirstChildByTag(ConversionXvUtils.TAG_XV_WINDOWS);
      if (xvWindows == null)
      {
        xvWindows = doc.CreateElement(ConversionXvUtils.TAG_XV_WINDOWS);
        windows.AppendChild(xvWindows);
      }
      // From here on, windows refers to the windows element, which may already hold windows from
      // the earlier non-specialty conversion; glazing below is applied to those too.
      windows = xvWindows;

      {
        XVWindowDoc win;
        if (newWindows.GetFirst(out win))
        {
          do
          {
            if (win != null)
            {
              ScaledXML.Element newWindow = CreateWindowElement(doc, win);
              if (newWindow != null)
              {
                windows.AppendChild(newWindow);
              }
            }
          } while (newWindows.GetNext(ref win));
        }
      }

      // Marks the four window sections edited only when at least one specialty window was added.
      if (newWindows.Count > 0)
      {
        // ensure that any edited sections are updated
        UpdateEditedSections(doc, "WNM");
        UpdateEditedSections(doc, "WT");
        UpdateEditedSections(doc, "WS");
        UpdateEditedSections(doc, "WF");
      }

      // Impact Resistant Glazing
      ScaledXML.Element irg = ConversionXvUtils.GetFirstXpertVarByName(extFeatures, "IRG");
      // IRG is read from EF but not removed; only a positive count applies glazing.
      if (irg != null)
      {
        string irgCountStr = irg.GetAttributeValue(ConversionXvUtils.ATTR_VALUE);
        if (!string.IsNullOrEmpty(irgCountStr))
        {
          int irgCount;
          if (SysConvert.StringToInt(irgCountStr, out irgCount) && irgCount > 0)
          {
            // The count is spread over window elements in document order until it runs out.
            AppendImpactResistantGlazing(doc, irgCount, windows);
          }
        }
      }
    }

    // -----------------------------------------------------------------------
    // AppendImpactResistantGlazing 
    // -----------------------------------------------------------------------
    private static void AppendImpactResistantGlazing([NotNull]ScaledXML.Document doc, int irgCount, [NotNull]ScaledXML.Element windowsElement)
    {
      // Without any window element the glazing count is not applied.
      ScaledXML.Element win = windowsElement.GetFirstChildByTag(ConversionXvUtils.TAG_XV_WINDOW);
      if (win == null)
      {
        return;
      }

      {
        string type = win.GetAttributeValue(ConversionXvUtils.ATTR_TYPE);
        string countStr = win.GetAttributeValue(ConversionXvUtils.ATTR_COUNT);
        int count;
        // The first window is handled before the loop because irgCount is known to be positive
        // here; windows whose count does not parse, with no type, or of a type excluded from
        // features are skipped.
        if (!string.IsNullOrEmpty(countStr) && SysConvert.StringToInt(countStr, out count) &&
            !string.IsNullOrEmpty(type) && !IsNoFeatureWindowType(type))
        {
          ScaledXML.Element extraWindow;
          AddImpactResistantGlazingToWindow(doc, count, ref irgCount, win, out extraWindow);
          if (extraWindow != null)
          {
            windowsElement.AppendChild(extraWindow);
          }
        }
      }

      // next windows tags
      win = win.GetNextSibByTag(ConversionXvUtils.TAG_XV_WINDOW);
      // Stops once the count is used up. A split sets irgCount to zero, so remainder windows
      // appended to the end are never reached and never get glazing.
      while (irgCount > 0 && win != null)
      {
        string type = win.GetAttributeValue(ConversionXvUtils.ATTR_TYPE);
        string countStr = win.GetAttributeValue(ConversionXvUtils.ATTR_COUNT);
        int count;
        if (!string.IsNullOrEmpty(countStr) && SysConvert.StringToInt(countStr, out count) &&
            !string.IsNullOrEmpty(type) && !IsNoFeatureWindowType(type))
        {
          ScaledXML.Element extraWindow;
          AddImpactResistantGlazingToWindow(doc, count, ref irgCount, win, out extraWindow);
          if (extraWindow != null)
          {
            windowsElement.AppendChild(extraWindow);
          }
        }

        win = win.GetNextSibByTag(ConversionXvUtils.TAG_XV_WINDOW);
      }
    }

    // -----------------------------------------------------------------------
    // AddImpactResistantGlazingToWindow 
    // -----------------------------------------------------------------------
    private static void AddImpactResistantGlazingToWindow([NotNull]ScaledXML.Document doc, int count,
                                                           ref int irgCount,
                                                           [NotNull]ScaledXML.Element windowElement,
                                                           out ScaledXML.Element extraWindowElement)
    {
      // Example: count 5 with irgCount 3 gives min 3: the window becomes count 3 with feature IR,
      // a copy with count 2 is returned, and irgCount becomes 0.
      int min = Math.Min(count, irgCount);
      extraWindowElement = null;

      // With count 2 and irgCount 3, min is 2, so no copy is made; the whole window gets IR and
      // irgCount drops to 1.
      if (min < count)
      {
        // create extra window element
        XVWindowDoc extraWindow = new XVWindowDoc();

        // material
        XMLTag materialTag = XMLTagStrings.GetTag("material");
        string material = windowElement.GetAttributeValue(materialTag);
        extraWindow.Material = material;

        // material desc
        XMLTag materialDescTag = XMLTagStrings.GetTag("materialDesc");
        string materialDesc = windowElement.GetAttributeValue(materialDescTag);
        extraWindow.MaterialDesc = materialDesc;

        // type
        XMLTag typeTag = XMLTagStrings.GetTag("type");
        string type = windowElement.GetAttributeValue(typeTag);
        extraWindow.Type = type;

        // type desc
        XMLTag typeDescTag = XMLTagStrings.GetTag("typeDesc");
        string typeDesc = windowElement.GetAttributeValue(typeDescTag);
        extraWindow.TypeDesc = typeDesc;

        // size
        XMLTag sizeTag = XMLTagStrings.GetTag("size");
        string size = windowElement.GetAttributeValue(sizeTag);
        extraWindow.Size = size;

        // size desc
        XMLTag sizeDescTag = XMLTagStrings.GetTag("sizeDesc");
        string sizeDesc = windowElement.GetAttributeValue(sizeDescTag);
        extraWindow.SizeDesc = sizeDesc;

        // count
        int remainingCount = count - min;
        // The copy carries every attribute of the original except features, so the remainder has
        // no IR.
        extraWindow.Count = remainingCount;

        // create window
        extraWindowElement = CreateWindowElement(doc, extraWindow);

        // modify quantity of original window
        XMLTag countTag = XMLTagStrings.GetTag("count");
        string minStr = min.ToString();
        // The original window keeps only the glazed count.
        windowElement.SetAttributeValue(countTag, minStr);
      }

      // IRG
      XMLTag featTag = XMLTagStrings.GetTag("features");
      // The feature is set on every window this method sees, overwriting any earlier features
      // value.
      windowElement.SetAttributeValue(featTag, "IR");

      // update qty
      irgCount -= min;
    }

    // -----------------------------------------------------------------------
    // IsNoFeatureWindowType 
    // -----------------------------------------------------------------------
    private static bool IsNoFeatureWindowType([NotNull]string typeTag)
    {
      // SK, SS and SG windows are skipped when spreading impact resistant glazing.
      switch (typeTag)
      {
        case "SK":
        case "SS":
        case "SG":
          return true;
      }

      return false;
    }

    // -----------------------------------------------------------------------
    // ConvertWindowTagName() 
    // -----------------------------------------------------------------------
    private static string ConvertWindowTagName([NotNull]string oldTag)
    {
      string newTag = "";

      // Maps the old EF question tags to new window type codes; any other tag gives "".
      switch (oldTag)
      {
        case "STM": newTag = "ST"; break;
        case "BAY": newTag = "B"; break;
        case "SPC": newTag = "SP"; break;
        case "ACC": newTag = "R"; break;
        case "SKY": newTag = "SK"; break;
        case "STG": newTag = "SG"; break;
        case "TRN": newTag = "T"; break;
      }

      return newTag;
    }

    // -----------------------------------------------------------------------
    // GetSpecialtyWindowTypeDesc() 
    // -----------------------------------------------------------------------
    private static string GetSpecialtyWindowTypeDesc([NotNull]string typeTag)
    {
      string typeDesc = "";

      // Gives the display text for each type code produced by ConvertWindowTagName; unknown codes
      // give "".
      switch (typeTag)
      {
        case "ST": typeDesc = "Storm Window"; break;
        case "B": typeDesc = "Bay or Bow Window"; break;
        case "SP": typeDesc = "Specialty Window"; break;
        case "R": typeDesc = "Round or Octagonal Window"; break;
        case "SK": typeDesc = "Skylight"; break;
        case "SG": typeDesc = "Stained Glass Window"; break;
        case "T": typeDesc = "Transom Window"; break;
      }

      return typeDesc;
    }

    // -----------------------------------------------------------------------
    // GetSpecialtyWindowSize() 
    // -----------------------------------------------------------------------
    private static string GetSpecialtyWindowSize(string typeTag)
    {
      string sizeTag = "";

      // Each type code maps to its medium size code, so all specialty windows come out medium.
      switch (typeTag)
      {
        case "ST": sizeTag = "STM"; break;
        case "B": sizeTag = "BM"; break;
        case "SP": sizeTag = "SPM"; break;
        case "R": sizeTag = "RM"; break;
        case "SK": sizeTag = "SKM"; break;
        case "SG": sizeTag = "SGM"; break;
        case "T": sizeTag = "TM"; break;
      }

      return sizeTag;
    }

    // -----------------------------------------------------------------------
    // GetSpecialtyWindowSizeDesc() 
    // -----------------------------------------------------------------------
    private static string GetSpecialtyWindowSizeDesc([NotNull]string sizeTag)
    {
      string sizeDesc = "";

      // Several size codes share one description; unknown codes give "".
      switch (sizeTag)
      {
        case "STM":
        case "BM":
        case "SPM":
        case "SGM":
          sizeDesc = "Medium (12 - 23 SF)";
          break;
        case "RM":
          sizeDesc = "Medium (36\")";
          break;
        case "SKM":
          sizeDesc = "Medium (6.6 - 9.0 SF)";
          break;
        case "TM":
          sizeDesc = "Medium (10 - 15 SF)";
          break;
      }

      return sizeDesc;
    }

    // -----------------------------------------------------------------------
    // ConvertElectricalFeatures
    // -----------------------------------------------------------------------
    private static void ConvertElectricalFeatures([NotNull]ScaledXML.Document doc, [NotNull]ProjectDoc xvDoc)
    {
      ScaledXML.Element structSoldeFen = ConversionXvUtils.GoToStructSOLDEFEN(doc);
      if (structSoldeFen == null)
      {
        return;
      }

      // Create new Electrical Features
      ScaledXML.Element elecFeatures = ConversionXvUtils.CreateXpertVar(doc, "SECTION", "String", "ELF");
      // Creates the Electrical Features section; it is appended even when no electrical item is
      // found.
      if (elecFeatures == null)
      {
        return;
      }

      // The section is added to SOLDEFEN before items are read so vars can be appended to it
      // directly.
      structSoldeFen.AppendChild(elecFeatures);

      // move items
      ScaledXML.Element outerElement = ConversionXvUtils.GoToGroupItemsElement(doc, xvDoc, "ELE");
      // The solar panel move below also depends on this element, so without "ELE" items the HS
      // section is left unchanged.
      if (outerElement != null)
      {
        ScaledXML.Element extItem = outerElement.GetFirstChildByTag(ConversionXvUtils.TAG_ITEM);
        while (extItem != null)
        {
          // get items
          SumItemDoc sumDoc = null;
          string qtyStr;
          if (GetSumItemDoc(xvDoc, extItem, out sumDoc, out qtyStr))
          {
            string cat = sumDoc.Cat;
            string sel = sumDoc.Sel;
            string catsel = cat + sel;
            int qty;
            if (!string.IsNullOrEmpty(qtyStr) && SysConvert.StringToInt(qtyStr, out qty) && qty > 0)
            {
              if (!string.IsNullOrEmpty(catsel))
              {
                // Example: key "ELEMETR>>" gives tag "400"; keys not listed give "" and are
                // skipped.
                string tag = GetElectricalFeatureItemTag(catsel);
                if (!string.IsNullOrEmpty(tag))
                {
                  ScaledXML.Element featureVar = ConversionXvUtils.CreateXpertVar(doc, tag, "Integer", qtyStr);
                  if (featureVar != null)
                  {
                    elecFeatures.AppendChild(featureVar);
                  }
                }
              }
            }
          }

          // next item
          extItem = extItem.GetNextSibByTag(ConversionXvUtils.TAG_ITEM);
        }

        // Move Solar Panels - Electric to Electrical Features
        ScaledXML.Element hvacSection = ConversionXvUtils.GoToStructSOLDEFEN(doc);
        // Looks up the HS section by value; without it the electrical items are kept but SP stays
        // in HS.
        if (hvacSection != null)
        {
          hvacSection = ConversionXvUtils.GetFirstXpertVarByName(hvacSection, "SECTION");
          while (hvacSection != null && hvacSection.GetAttributeValue(ConversionXvUtils.ATTR_VALUE) != "HS")
          {
            hvacSection = ConversionXvUtils.GetNextXpertVarByName(hvacSection, "SECTION");
          }
        }

        if (hvacSection == null)
        {
          return;
        }

        string[] solarTags = new[] { "SP" };
        string[] solarDescs = new[] { "Solar Panels - Electric" };
        // Moves SP from HS to ELF and marks ELF edited.
        MoveXpertVarsToNewParent(doc, ref hvacSection, ref elecFeatures, "ELF", solarTags, solarDescs);
      }
    }

    // -----------------------------------------------------------------------
    // GetElectricalFeatureItemTag 
    // -----------------------------------------------------------------------
    private static string GetElectricalFeatureItemTag([NotNull]string catSel)
    {
      string tag = "";

      // Only these three keys are recognised; every other key returns an empty tag.
      switch (catSel)
      {
        case "ELEMETR<":
          tag = "100";
          break;
        case "ELEMETR":
          tag = "200";
          break;
        case "ELEMETR>>":
          tag = "400";
          break;
      }

      return tag;
    }

    // -----------------------------------------------------------------------
    // GetSumItemDoc 
    // -----------------------------------------------------------------------
    private static bool GetSumItemDoc([NotNull]ProjectDoc xvDoc, [NotNull]ScaledXML.Element item, out SumItemDoc sumItemDoc, out string qtyStr)
    {
      // Outputs are reset first so a false return always leaves both null.
      sumItemDoc = null;
      qtyStr = null;

      ScaledXML.Element itemElement = item.GetFirstChildByTag(ConversionXvUtils.TAG_SUMMARY_REF);
      if (itemElement != null)
      {
        string sumStr = itemElement.GetAttributeValue(ConversionXvUtils.ATTR_SUM_REF); // E.g. value of SUM312, need 312
        if (!string.IsNullOrEmpty(sumStr))
        {
          // Values without the prefix are parsed as they are, so "312" works too; a value that is
          // not numeric after stripping fails.
          if (sumStr.Contains("SUM"))
          {
            sumStr = sumStr.Replace("SUM", "");
          }

          int sumKey;
          // The quantity is read only after the key resolves in the project, so a true return
          // means sumItemDoc is set; qtyStr may still be null.
          if (SysConvert.StringToInt(sumStr, out sumKey) && xvDoc.Get(sumKey, out sumItemDoc))
          {
            qtyStr = itemElement.GetAttributeValue(ConversionXvUtils.ATTR_QTY);
            return true;
          }
        }
      }

      return false;
    }
  }
}
